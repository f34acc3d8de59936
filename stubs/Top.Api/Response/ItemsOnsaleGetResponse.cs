// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): the answer of taobao.items.onsale.get.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Top.Api.Domain;

namespace Top.Api.Response
{
    [XmlRoot("items_onsale_get_response")]
    public class ItemsOnsaleGetResponse : TopResponse
    {
        [XmlArray("items"), XmlArrayItem("item")]
        public List<Item> Items { get; set; } = new List<Item>();

        [XmlElement("total_results")]
        public long TotalResults { get; set; }
    }
}
