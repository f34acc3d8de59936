// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): the answer of taobao.item.add.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Top.Api.Domain;

namespace Top.Api.Response
{
    [XmlRoot("item_add_response")]
    public class ItemAddResponse : TopResponse
    {
        [XmlElement("item")]
        public Item Item { get; set; }
    }
}
