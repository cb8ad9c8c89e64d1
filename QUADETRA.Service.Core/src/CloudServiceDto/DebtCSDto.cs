/*
 * Describes one page of debt results: DebtCSDto carries a Paging block and a list of ItemItem
 * entries, and each entry pairs a COrder with a COrderDebt. COrderDebt keeps its own order_id next
 * to the id of the COrder in the same entry, and its price, member_id and active values are
 * strings like everything else here.
 */
using System.Collections.Generic;

namespace LorveZo.Service.Core.CloudServiceDto
{
    /// <summary>
    /// Paging
    /// </summary>
    public class Paging
    {
        /// <summary>
        /// The int fields default to 0 when not set, so a page of 0 cannot be told apart from a
        /// page that was never filled in; prevPage and nextPage are strings and stay null instead.
        /// </summary>
        public int page { get; set; }
        public int current { get; set; }
        public int count { get; set; }
        public string prevPage { get; set; }
        public string nextPage { get; set; }
        public int pageCount { get; set; }
        public string order { get; set; }
        public int limit { get; set; }
        public List<string> options { get; set; }
        public string paramType { get; set; }
    }

    /// <summary>
    /// COrder
    /// </summary>
    public class COrder
    {
        public string id { get; set; }
        public string order_type { get; set; }
    }

    /// <summary>
    /// COrderDebt
    /// </summary>
    public class COrderDebt
    {
        public string id { get; set; }
        public string order_id { get; set; }
        public string staff_id { get; set; }
        public string mobile { get; set; }
        public string name { get; set; }
        public string price { get; set; }
        public string active { get; set; }
        public string created { get; set; }
        public string updated { get; set; }
        public string member_id { get; set; }
    }

    public class ItemItem
    {
        public COrder COrder { get; set; }
        public COrderDebt COrderDebt { get; set; }

    }
    public class DebtCSDto
    {
        public Paging paging { get; set; }
        public List<ItemItem> item { get; set; }
    }
}
