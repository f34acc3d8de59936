/*
 * Complete ware record: pricing, stock, origin, shipping, category levels, raw property strings,
 * SKUs in raw and parsed form, an optional freight template and back-office selection state.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.DomainModule.Wares
{
    /// <summary>商品的全部信息</summary>
    public class WaresFullInfo
    {
        public string WaresId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public decimal InPrice { get; set; }
        public decimal OutPrice { get; set; }
        public int Stock { get; set; }
        public string ImageUrl { get; set; }
        public string Province { get; set; }
        public string City { get; set; }
        public string Scontact { get; set; }
        /// <summary>
        /// Shipping mode code; the freight template applies when it is 2.
        /// </summary>
        public int ShipType { get; set; }
        /// <summary>
        /// Text form of the shipping fee, kept apart from the three decimal per-method fees that
        /// follow.
        /// </summary>
        public string ShipFee { get; set; }
        public decimal PostFee { get; set; }
        public decimal ExpressFee { get; set; }
        public decimal EmsFee { get; set; }
        public int Category { get; set; }
        public int CategoryOne { get; set; }
        public int CategoryTwo { get; set; }
        public int CategoryThree { get; set; }
        public string TaobaoCategory { get; set; }
        public string Owner { get; set; }
        public string OuterId { get; set; }
        public string PropIdStrs { get; set; }
        public string InputPropIdStrs { get; set; }
        public string InputPropStrs { get; set; }
        public string InputPropAliasStrs { get; set; }
        public string PropNameValueStrs { get; set; }
        public int Volume { get; set; }
        /// <summary>
        /// Both SKU members start non-null, so a ware without SKUs has empty collections.
        /// </summary>
        public List<WaresSkuInfo> WaresSkuList { get; set; } = new List<WaresSkuInfo>();
        public ParsedWaresSkuInfo ParsedWaresSku { get; set; } = new ParsedWaresSkuInfo();
        /// <summary>商品的运费模板（ShipType 2）</summary>
        public FennoNex.Material.DomainModule.Template.TemplateWithDetailsInfo TemplateWithDetails { get; set; }

        public bool Back_IsSelected { get; set; }
        public string Back_Remark { get; set; }
    }
}
