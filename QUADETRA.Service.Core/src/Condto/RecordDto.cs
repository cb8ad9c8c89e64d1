/*
 * Holds a Version string, with no DataContract attribute and no base class.
 */
using System;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    public class RecordDto
    {
        #region 字段

        public string Version { get; set; }

        #endregion
    }

}
