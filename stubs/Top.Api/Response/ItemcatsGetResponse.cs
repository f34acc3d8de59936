// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): the answer of taobao.itemcats.get.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Top.Api.Domain;

namespace Top.Api.Response
{
    [XmlRoot("itemcats_get_response")]
    public class ItemcatsGetResponse : TopResponse
    {
        [XmlArray("item_cats"), XmlArrayItem("item_cat")]
        public List<ItemCat> ItemCats { get; set; } = new List<ItemCat>();
    }
}
