/*
 * Every list starts empty. The first, second and third value lists match the entries of SkuPidList
 * in order, so a ware with two properties leaves ThirdSkuDetailList empty.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.DomainModule.Wares
{
    /// <summary>商品的 SKU 按属性拆开：至多三个属性（SkuPidList）及各属性的可选值</summary>
    public class ParsedWaresSkuInfo
    {
        public List<SkuPropDetailInfo> SkuPidList { get; set; } = new List<SkuPropDetailInfo>();
        public List<SkuPropDetailInfo> FirstSkuDetailList { get; set; } = new List<SkuPropDetailInfo>();
        public List<SkuPropDetailInfo> SecondSkuDetailList { get; set; } = new List<SkuPropDetailInfo>();
        public List<SkuPropDetailInfo> ThirdSkuDetailList { get; set; } = new List<SkuPropDetailInfo>();
    }
}
