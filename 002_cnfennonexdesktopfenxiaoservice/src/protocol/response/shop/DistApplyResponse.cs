/*
 * Answer to a distribution application, read under a shopinfo root. Its one field holds the
 * accepted item ids as comma-separated text, which may be null.
 */
using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.shop
{
    /// <summary>
    /// 申请分销的应答：wids 为受理的商品编号（逗号分隔；已申请过的不再受理）
    /// </summary>
    [Serializable]
    [XmlRoot("shopinfo")]
    public class DistApplyResponse : MireVoResponse<ShopResponseStatusCode>
    {
        [MireVoResponseField("wids", typeof(string), false, AllowNull = true)]
        public string WIds { get; set; }

        public override ShopResponseStatusCode GetStatusCode()
        {
            // A plain cast, so a code the enum does not name comes through as an unnamed value,
            // not an error.
            return (ShopResponseStatusCode)Status;
        }
    }
}
