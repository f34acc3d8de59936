/*
 * Maps one freight template from a list reply through MireVo attributes and also serializes as a
 * template XML element. Its fee rules come from the nested details list, where each entry is a
 * detail element read as a TemplateInfo. The rule list starts empty rather than null, so code
 * iterating it needs no null check when no rules were set.
 */
namespace cn.fennonex.desktop.fenxiao.service.model.shop
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using cn.fennonex.desktop.fenxiao.service.protocol.response;

    /// <summary>
    /// 运费模板：编号、名称、来源、计价方式（0 件数、1 份数、2 重量）及各运送方式与地区的运费
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "template")]
    public class TemplateItem : IMireVoResponseListFieldItem
    {
        [MireVoResponseField("tempid", typeof(string), false)]
        public string TempId { get; set; }

        [MireVoResponseField("tempname", typeof(string), false, NeedUrlDecode = true)]
        public string TempName { get; set; }

        /// <summary>来源："TOP" 为从淘宝取得</summary>
        [MireVoResponseField("tempsource", typeof(string), false, AllowNull = true)]
        public string TempSource { get; set; }

        [MireVoResponseField("tempvaluation", typeof(int), false)]
        public int TempValuation { get; set; }

        [XmlArrayItem("detail", typeof(TemplateInfo))]
        [MireVoResponseListField("details", true, false)]
        public List<TemplateInfo> TemplateInfoList { get; set; } = new List<TemplateInfo>();
    }
}
