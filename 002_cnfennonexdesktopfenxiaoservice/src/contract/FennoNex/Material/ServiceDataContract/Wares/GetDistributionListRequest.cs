/*
 * Lets a supplier filter incoming applications by category pair, distributor, status, and separate
 * apply and approve time windows, one page at a time.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>供货商查询收到的分销申请（按分销商归组）</summary>
    public class GetDistributionListRequest
    {
        public string UserName { get; set; }
        public string Token { get; set; }
        public int Category { get; set; }
        public int CategoryII { get; set; }
        /// <summary>
        /// Paging defaults to page 1 with 20 rows when the sender sets nothing.
        /// </summary>
        public int PageIndex { get; set; } = 1;
        public int PageSize { get; set; } = 20;
        public string DistributorName { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// All four time bounds are nullable DateTime values, null until set.
        /// </summary>
        public DateTime? ApplyStartTime { get; set; }
        public DateTime? ApplyEndTime { get; set; }
        public DateTime? AppoveStartTime { get; set; }
        public DateTime? AppoveEndTime { get; set; }
    }
}
