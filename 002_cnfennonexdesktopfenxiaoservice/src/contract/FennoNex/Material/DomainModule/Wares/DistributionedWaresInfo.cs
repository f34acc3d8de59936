/*
 * One approved distribution row with ware id, parties, both prices, apply and approve times, and
 * paging totals.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.DomainModule.Wares
{
    /// <summary>审核通过的分销商品</summary>
    public class DistributionedWaresInfo
    {
        public string WId { get; set; }
        public string WaresName { get; set; }
        public string SupplierName { get; set; }
        public string DistributorName { get; set; }
        public decimal PurchasePrice { get; set; }
        public decimal SalePrice { get; set; }
        public DateTime ApplyTime { get; set; }
        /// <summary>
        /// Nullable, so a row without an approval time holds null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? ApproveTime { get; set; }
        public int RecordCount { get; set; }
        public int PageCount { get; set; }
    }
}
