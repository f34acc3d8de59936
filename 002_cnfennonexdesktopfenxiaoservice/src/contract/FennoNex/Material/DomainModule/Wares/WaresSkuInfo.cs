/*
 * One SKU, with SkuPropId shaped like "1:2;3:4" and separate cost and sale prices. SkuPropDetail
 * starts as an empty map rather than null.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.DomainModule.Wares
{
    /// <summary>商品的一个 SKU：属性编号串（pid:vid;...）、属性名值串（pid:vid:属性名:值;...）、价格与库存</summary>
    public class WaresSkuInfo
    {
        public int SkuId { get; set; }
        public string SkuPropId { get; set; }
        public string SkuPropNameValue { get; set; }
        public decimal SkuPrice { get; set; }
        public decimal SalePrice { get; set; }
        public int SkuStock { get; set; }
        public Dictionary<string, SkuPropDetailInfo> SkuPropDetail { get; set; } = new Dictionary<string, SkuPropDetailInfo>();
    }
}
