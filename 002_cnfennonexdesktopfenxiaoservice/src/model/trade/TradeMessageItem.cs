/*
 * Deserialization target for one message element of the refund message list; Addtime is kept as
 * text and not parsed.
 */
namespace cn.fennonex.desktop.fenxiao.service.model.trade
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// 订单退款单下的一条留言：查询留言列表（TraderflistResponse）的一行
    /// </summary>
    [XmlRoot("message")]
    [Serializable]
    public class TradeMessageItem
    {
        /// <summary>留言人用户名</summary>
        [XmlElement("username")]
        public string UserName { get; set; }

        /// <summary>
        /// No URL decoding is applied here, unlike the list items built on MireVoResponseField that
        /// set NeedUrlDecode.
        /// </summary>
        [XmlElement("content")]
        public string Content { get; set; }

        /// <summary>留言时间 yyyy-MM-dd HH:mm:ss</summary>
        [XmlElement("addtime")]
        public string Addtime { get; set; }
    }
}
