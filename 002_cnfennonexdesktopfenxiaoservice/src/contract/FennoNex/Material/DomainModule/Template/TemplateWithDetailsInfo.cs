/*
 * A freight template with its rule rows and a parsed map from province to cities. Both collections
 * start empty rather than null. Because TemplateProvinceInfo has no equality override, a lookup
 * needs the same instance that was stored.
 */
using System.Collections.Generic;

namespace FennoNex.Material.DomainModule.Template
{
    /// <summary>
    /// 运费模板及其明细
    /// </summary>
    public class TemplateWithDetailsInfo
    {
        /// <summary>模板编号（导入的淘宝模板为淘宝的 template_id）</summary>
        public string Tid { get; set; }

        public string Name { get; set; }

        /// <summary>来源："TOP" 为从淘宝取得</summary>
        public string Source { get; set; }

        /// <summary>计价方式：0 按件</summary>
        public int Valuation { get; set; }

        public int Userid { get; set; }

        public List<TemplateDetailsInfo> TemplateDetailList { get; set; } = new List<TemplateDetailsInfo>();

        /// <summary>可达的省份及其城市</summary>
        public Dictionary<TemplateProvinceInfo, List<TemplateCityInfo>> ParsedTemplateDetail { get; set; } = new Dictionary<TemplateProvinceInfo, List<TemplateCityInfo>>();
    }
}
