/*
 * Answer to approving or refusing distribution applications, read under a shopinfo root. It
 * declares no field of its own, and GetStatusCode reads the inherited Status as a shop status
 * code.
 */
using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.shop
{
    /// <summary>
    /// 审核分销申请的应答
    /// </summary>
    [Serializable]
    [XmlRoot("shopinfo")]
    public class DistApproveResponse : MireVoResponse<ShopResponseStatusCode>
    {
        public override ShopResponseStatusCode GetStatusCode()
        {
            return (ShopResponseStatusCode)Status;
        }
    }
}
