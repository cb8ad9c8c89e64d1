/*
 * Holds one combined group of seat models in a single list that callers read, fill or replace.
 */
using System.Collections.Generic;
using LorveZo.SqlServiceHelper.Model;

namespace WpfClient.Modules.HallModule.ViewModel
{
    /// <summary>
    /// 台位组合
    /// </summary>
    public class DeskCombined
    {
        /// <summary>
        /// 台位集合
        /// </summary>
        public List<SeatModel> List
        {
            get;
            set;
        }

        /// <summary>
        /// 台位组合
        /// </summary>
        public DeskCombined()
        {
            // Starts empty, so seats can be added to a new instance without a null check.
            List = new List<SeatModel>();
        }

    }
}
