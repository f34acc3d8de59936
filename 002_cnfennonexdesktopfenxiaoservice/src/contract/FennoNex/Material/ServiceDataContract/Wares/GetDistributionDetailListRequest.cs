/*
 * Filters a distributor's own applications by category pair, supplier, product name, status and
 * apply-date window, one page at a time.
 */
using System;
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Wares;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>分销商查询自己的分销申请</summary>
    public class GetDistributionDetailListRequest
    {
        public string UserName { get; set; }
        public string Token { get; set; }
        public int Category { get; set; }
        public int CategoryII { get; set; }
        /// <summary>
        /// PageIndex defaults to 1 and PageSize to 20, so a request built without paging values
        /// still asks for the first page of 20.
        /// </summary>
        public int PageIndex { get; set; } = 1;
        public int PageSize { get; set; } = 20;
        public string SupplierName { get; set; }
        public string WaresName { get; set; }
        public string DistributionStatus { get; set; }
        /// <summary>
        /// The date bounds are nullable, so an unset bound is null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? ApplyDateFrom { get; set; }
        public DateTime? ApplyDateTo { get; set; }
    }
}
