/*
 * Answer to a transfer, read under a fundinfo root. It declares no field of its own, and
 * GetStatusCode reads the inherited Status as a funds status code.
 */
using System;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using System.Xml.Serialization;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.funds
{
    [Serializable]
    [XmlRoot("fundinfo")]
    public class TransferResponse : MireVoResponse<FundsResponseStatusCode>
    {
        public override FundsResponseStatusCode GetStatusCode()
        {
            return (FundsResponseStatusCode)this.Status;
        }
    }
}
