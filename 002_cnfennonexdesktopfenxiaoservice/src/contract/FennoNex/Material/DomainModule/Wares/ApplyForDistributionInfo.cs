/*
 * One ware a distributor applies to sell, with supplier name, two category levels, and purchase
 * and sale prices.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.DomainModule.Wares
{
    /// <summary>申请分销的一件商品</summary>
    public class ApplyForDistributionInfo
    {
        public string WaresId { get; set; }
        public string WaresName { get; set; }
        public string SupplierName { get; set; }
        public int Category { get; set; }
        public int CategoryII { get; set; }
        /// <summary>
        /// Decimal prices; nothing here ties SalePrice to PurchasePrice.
        /// </summary>
        public decimal PurchasePrice { get; set; }
        public decimal SalePrice { get; set; }
    }
}
