/*
 * One distribution application row: ware, parties, prices, review data, nested ware details and
 * paging totals. The Back_ fields hold selection, enablement and a remark.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.DomainModule.Wares
{
    /// <summary>一条分销申请：商品、供货商、分销商、价格与审核状态（WAITCHECK 待审核，APPROVED_OK 通过，APPROVED_ERROR 未通过）</summary>
    public class DistributionDetailInfo
    {
        public int ID { get; set; }
        public string WaresId { get; set; }
        public string WaresName { get; set; }
        public string SupplierName { get; set; }
        public string DistributorName { get; set; }
        public int Category { get; set; }
        public int CategoryII { get; set; }
        public decimal PurchasePrice { get; set; }
        public decimal SalePrice { get; set; }
        /// <summary>
        /// Holds an ApproveStatus string such as WAITCHECK.
        /// </summary>
        public string DistributionStatus { get; set; }
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// Nullable: null when no review time is recorded.
        /// </summary>
        public DateTime? ApproveTime { get; set; }
        public string Remark { get; set; }
        public WaresInfo waresInfo { get; set; }
        public int RecordCount { get; set; }
        public int PageCount { get; set; }
        public string Back_Remark { get; set; }
        public bool Back_IsSelected { get; set; }
        /// <summary>
        /// Starts true while Back_IsSelected starts false, so new rows are enabled and unselected
        /// until changed.
        /// </summary>
        public bool Back_IsEnabled { get; set; } = true;
    }
}
