namespace cn.fennonex.desktop.fenxiao.service.model.shop
{
    using System.Collections.Generic;

    /// <summary>
    /// 用户的运费模板
    /// </summary>
    public class TemplateItem
    {
        public string TempId { get; set; }

        public string TempName { get; set; }

        /// <summary>来源："TOP" 为从淘宝取得</summary>
        public string TempSource { get; set; }

        public int TempValuation { get; set; }

        public List<TemplateInfo> TemplateInfoList { get; set; } = new List<TemplateInfo>();
    }
}
