/*
 * Answer to a postage-template query, read under a tradeinfo root. It holds a collection of
 * TemplateItem from the shop model.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.model.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.trade
{
    /// <summary>
    /// 运费模板的查询结果
    /// </summary>
    [Serializable]
    [XmlRoot("tradeinfo")]
    public class TradeTemplateGetResponse : MireVoResponse<TradeResponseStatusCode>
    {
        /// <summary>
        /// Entries are template elements inside a Templates wrapper, named after the property,
        /// since no XmlArray attribute renames it.
        /// </summary>
        [XmlArrayItem("template", typeof(TemplateItem))]
        [MireVoResponseListField("templates", false, false)]
        public ObservableCollection<TemplateItem> Templates { get; set; }

        public override TradeResponseStatusCode GetStatusCode()
        {
            return (TradeResponseStatusCode)Status;
        }
    }
}
