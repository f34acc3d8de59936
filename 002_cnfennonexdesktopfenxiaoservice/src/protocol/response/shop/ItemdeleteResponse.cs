/*
 * An item deletion reply read from a "shopinfo" root. It declares no fields of its own and only
 * exposes the inherited Status as a ShopResponseStatusCode.
 */
using System;
using System.Web;
using System.Xml.Schema;
using System.Xml.Serialization;

using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.protocol;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.shop
{
    [Serializable]
    [XmlRoot("shopinfo")]
    public class ItemdeleteResponse : MireVoResponse<ShopResponseStatusCode>
    {
        public override ShopResponseStatusCode GetStatusCode()
        {
            return (ShopResponseStatusCode)this.Status;
        }
    }
}
