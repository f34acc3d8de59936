/*
 * One row in a ware list, with listing state, review flag and row selection. RecordCount and
 * PageCount repeat the query totals on every row.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.DomainModule.Wares
{
    /// <summary>商品列表中的一项（摘要）；RecordCount 与 PageCount 为整个查询的总记录数与总页数</summary>
    public class WaresSummaryInfo
    {
        public string WaresId { get; set; }
        public string Title { get; set; }
        public string OwnerUserName { get; set; }
        public decimal InPrice { get; set; }
        public decimal OutPrice { get; set; }
        public int Stock { get; set; }
        public string ImageUrl { get; set; }
        public int Category { get; set; }
        /// <summary>
        /// A plain int; compare it with the ShelvesStatus values Down 0 and Up 1.
        /// </summary>
        public int ShelvesStatus { get; set; }
        public int Examine { get; set; }
        public DateTime ShelvesDate { get; set; }
        public int RecordCount { get; set; }
        public int PageCount { get; set; }
        /// <summary>
        /// Starts false; set per row when the user selects it.
        /// </summary>
        public bool IsSelected { get; set; }
    }
}
