/*
 * Pairs a ware with its freight template plus paging totals. Both nested objects stay null until
 * assigned.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.DomainModule.Wares
{
    /// <summary>可申请分销的商品（官方推荐商品）</summary>
    public class WaresWithTemplateInfo
    {
        public WaresInfo waresInfo { get; set; }
        /// <summary>商品的运费模板（ShipType 2）</summary>
        public FennoNex.Material.DomainModule.Template.TemplateWithDetailsInfo templateWithDetailsInfo { get; set; }
        public string Back_Remark { get; set; }
        public bool Back_IsSelected { get; set; }
        public int RecordCount { get; set; }
        public int PageCount { get; set; }
    }
}
