/*
 * A ware as shown in distribution lists. It is a lighter field set than WaresFullInfo, without the
 * per-method fees, volume, parsed SKUs or template.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.DomainModule.Wares
{
    /// <summary>商品信息（分销列表中的商品）</summary>
    public class WaresInfo
    {
        public string WaresId { get; set; }
        public string Title { get; set; }
        public string Owner { get; set; }
        public decimal InPrice { get; set; }
        public decimal OutPrice { get; set; }
        public int Stock { get; set; }
        public string ImageUrl { get; set; }
        public string Province { get; set; }
        public string City { get; set; }
        /// <summary>
        /// Shipping mode code; ShipFee beside it holds the fee as text.
        /// </summary>
        public int ShipType { get; set; }
        public string ShipFee { get; set; }
        public int Category { get; set; }
        public int CategoryOne { get; set; }
        public string TaobaoCategory { get; set; }
        public string Description { get; set; }
        public string PropIdStrs { get; set; }
        public string InputPropIdStrs { get; set; }
        public string InputPropStrs { get; set; }
        public string InputPropAliasStrs { get; set; }
        public string PropNameValueStrs { get; set; }
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        public List<WaresSkuInfo> WaresSkuList { get; set; } = new List<WaresSkuInfo>();
        public bool Back_IsSelected { get; set; }
        public string Back_Remark { get; set; }
    }
}
