/*
 * Holds the fundinfo XML reply of a funds call that returns a page address in returl. The numeric
 * Status is read back as a FundsResponseStatusCode.
 */
using System;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using System.Xml.Serialization;
namespace cn.fennonex.desktop.fenxiao.service.protocol.response.funds
{
    [Serializable()]
    [XmlRoot("fundinfo")]
    public class NetdirectResponse : MireVoResponse<FundsResponseStatusCode>
    {
        /// <summary>
        /// 页面接口
        /// </summary>
        [MireVoResponseField("returl")]
        public string Returl { get; set; }

        public override FundsResponseStatusCode GetStatusCode()
        {
            return (FundsResponseStatusCode)Status;
        }
    }
}
