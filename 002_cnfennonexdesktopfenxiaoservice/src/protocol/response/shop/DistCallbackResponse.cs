/*
 * Answer to a report of upload results, read under a shopinfo root. It declares no field of its
 * own, and GetStatusCode reads the inherited Status as a shop status code.
 */
using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.shop
{
    /// <summary>
    /// 报告上传结果的应答
    /// </summary>
    [Serializable]
    [XmlRoot("shopinfo")]
    public class DistCallbackResponse : MireVoResponse<ShopResponseStatusCode>
    {
        public override ShopResponseStatusCode GetStatusCode()
        {
            return (ShopResponseStatusCode)Status;
        }
    }
}
