/*
 * Describes a new product for publishing: owner, title and text, buy-in and selling price, stock,
 * image, origin, contact, shipping rule, Taobao and platform categories, SKUs and Taobao property
 * strings, plus the Taobao product id when the product is imported.
 */
using System;
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Wares;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>发布新商品</summary>
    public class AddWaresRequest
    {
        public string UserName { get; set; }
        public string Token { get; set; }
        public string Owner { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// InPrice and OutPrice are decimals, so a price such as 19.90 stays exact.
        /// </summary>
        public decimal InPrice { get; set; }
        public decimal OutPrice { get; set; }
        public int Stock { get; set; }
        public string ImageUrl { get; set; }
        public string Province { get; set; }
        public string City { get; set; }
        public string Scontact { get; set; }
        public int ShipType { get; set; }
        /// <summary>
        /// ShipFee is text while ShipType is an int code; ShipType 2 pairs with the
        /// TemplateWithDetails property below.
        /// </summary>
        public string ShipFee { get; set; }
        public string TaobaoCategory { get; set; }
        public int Category { get; set; }
        public int CategoryOne { get; set; }
        public int CategoryTwo { get; set; }
        public int CategoryThree { get; set; }
        /// <summary>
        /// WaresSkuList starts as an empty list, so SKUs can be added without a null check, and a
        /// product with no SKUs sends an empty list unless something sets it to null.
        /// </summary>
        public List<WaresSkuInfo> WaresSkuList { get; set; } = new List<WaresSkuInfo>();
        public string OuterId { get; set; }
        public string PropIdStrs { get; set; }
        /// <summary>导入时从淘宝取得的运费模板（ShipType 2）</summary>
        public FennoNex.Material.DomainModule.Template.TemplateWithDetailsInfo TemplateWithDetails { get; set; }
        public string InputPropIdStrs { get; set; }
        public string InputPropStrs { get; set; }
        public string InputPropAliasStrs { get; set; }
        public string PropNameValueStrs { get; set; }
        public string TaobaoWaresId { get; set; }
    }
}
