/*
 * Maps an itemau reply with the root element shopinfo that carries no fields of its own. Only the
 * inherited status is read, and GetStatusCode casts it to ShopResponseStatusCode.
 */
#region Using
using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
#endregion

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.shop
{
    /// <summary> 
    /// 广告主一键代发应答类
    /// </summary>
    [XmlRoot("shopinfo")]
    [Serializable]
    public class ItemauResponse : MireVoResponse<ShopResponseStatusCode>
    {
        /// <summary>
        /// 根据应答中的状态码返回对应的状态码
        /// </summary>
        /// <returns></returns>
        public override ShopResponseStatusCode GetStatusCode()
        {
            return (ShopResponseStatusCode)Status;
        }
    }
}
