/*
 * Answer to a query by Taobao trade ids, read under an orderinfo root. It holds one
 * Tid_numidEntities entry for each trade.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.model.trade;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.trade
{
    /// <summary>
    /// One entry per Taobao trade asked for, in the order asked, under "List".
    /// </summary>
    [Serializable]
    [XmlRoot("orderinfo")]
    public class ItemQueryByidResponse : MireVoResponse<TradeResponseStatusCode>
    {
        /// <summary>
        /// The wrapper element takes the property name, List, and each entry is an item element.
        /// The list field attribute names the same List.
        /// </summary>
        [MireVoResponseListField("List", true, false)]
        [XmlArrayItem(Type = typeof(Tid_numidEntities), ElementName = "item")]
        public ObservableCollection<Tid_numidEntities> List { get; set; }

        public override TradeResponseStatusCode GetStatusCode()
        {
            return (TradeResponseStatusCode)this.Status;
        }
    }
}
