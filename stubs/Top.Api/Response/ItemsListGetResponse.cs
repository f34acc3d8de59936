// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): the answer of taobao.items.list.get.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Top.Api.Domain;

namespace Top.Api.Response
{
    [XmlRoot("items_list_get_response")]
    public class ItemsListGetResponse : TopResponse
    {
        [XmlArray("items"), XmlArrayItem("item")]
        public List<Item> Items { get; set; } = new List<Item>();
    }
}
