/*
 * Reply for adding a shop item, read from XML under shopinfo; GetStatusCode casts the base Status
 * value to ShopResponseStatusCode.
 */
using System;
using System.Xml.Serialization;

using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.shop
{
    [Serializable]
    [XmlRoot("shopinfo")]
    public class ItemaddResponse : MireVoResponse<ShopResponseStatusCode>
    {
        public override ShopResponseStatusCode GetStatusCode()
        {
            return (ShopResponseStatusCode)Status;
        }
    }
}
