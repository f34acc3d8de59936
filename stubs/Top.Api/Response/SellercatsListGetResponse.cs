// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): the answer of taobao.sellercats.list.get.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Top.Api.Domain;

namespace Top.Api.Response
{
    [XmlRoot("sellercats_list_get_response")]
    public class SellercatsListGetResponse : TopResponse
    {
        [XmlArray("seller_cats"), XmlArrayItem("seller_cat")]
        public List<SellerCat> SellerCats { get; set; } = new List<SellerCat>();
    }
}
