/*
 * Response to the shop item update call, read from XML rooted at shopinfo, carrying only the base
 * response's status.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.response.shop
{
    using System;
    using System.Xml.Serialization;
    using cn.fennonex.desktop.fenxiao.service.protocol.request;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

    /// <summary>
    /// 商品架上处理应答.
    /// Item update API Response.
    /// </summary>
    [Serializable]
    [XmlRoot("shopinfo")]
    public class ItemupdateResponse : MireVoResponse<ShopResponseStatusCode>
    {
        /// <summary>
        /// 实现应答基类对应答码的查询接口.
        /// </summary>
        /// <returns>应答代码.</returns>
        public override ShopResponseStatusCode GetStatusCode()
        {
            // Casts the base Status straight to ShopResponseStatusCode. A value with no named
            // member still converts and is returned as its number.
            return (ShopResponseStatusCode)Status;
        }
    }
}
