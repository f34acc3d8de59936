/*
 * Holds the fundinfo XML reply to an Alipay deposit, exposing the returned returl value.
 * GetStatusCode casts the base Status to FundsResponseStatusCode.
 */
using System;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using System.Xml.Serialization;
namespace cn.fennonex.desktop.fenxiao.service.protocol.response.funds
{
    [Serializable()]
    [XmlRoot("fundinfo")]
    public class AlipayInResponse : MireVoResponse<FundsResponseStatusCode>
    {
        /// <summary>
        /// 支付宝生成的表单对象
        /// </summary>
        [MireVoResponseField("returl")]
        public string Returl { get; set; }

        public override FundsResponseStatusCode GetStatusCode()
        {
            return (FundsResponseStatusCode)Status;
        }
    }
}
