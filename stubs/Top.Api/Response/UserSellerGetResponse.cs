// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): the answer of taobao.user.seller.get.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Top.Api.Domain;

namespace Top.Api.Response
{
    [XmlRoot("user_seller_get_response")]
    public class UserSellerGetResponse : TopResponse
    {
        [XmlElement("user")]
        public User User { get; set; }
    }
}
