/*
 * Root-feature filter contract on PageCondDto with an int Id and FeatureId and a string Alias and
 * Name. Unsent strings are null and unsent ints are 0.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;
namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// 检索条件
    /// </summary>
    [DataContract]
    public class UserRootFeatureCondDto : PageCondDto
    {
        #region 属性
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Alias { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int FeatureId { get; set; }

        #endregion
    }
    }
