/*
 * Filters a supplier's approved distribution products by category, distributor, product name, and
 * nullable apply and approve date windows, one page at a time.
 */
using System;
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Wares;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>供货商查询审核通过的分销商品</summary>
    public class GetDistributionedWaresListRequest
    {
        public string UserName { get; set; }
        public string Token { get; set; }
        /// <summary>
        /// Unlike the other distribution queries it has a single category field; paging defaults to
        /// page 1 with 20 rows.
        /// </summary>
        public int Category { get; set; }
        public int PageIndex { get; set; } = 1;
        public int PageSize { get; set; } = 20;
        public string DistributorName { get; set; }
        public string WaresName { get; set; }
        public DateTime? ApplyDateFrom { get; set; }
        public DateTime? ApplyDateTo { get; set; }
        public DateTime? ApproveDateFrom { get; set; }
        public DateTime? ApproveDateTo { get; set; }
    }
}
