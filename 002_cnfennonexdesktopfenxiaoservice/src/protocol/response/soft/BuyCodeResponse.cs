/*
 * Holds the softinfo XML reply to an activation-code purchase, carrying the code and its type.
 * Unlike QueryCodeResponse, the type is bound directly as an int.
 */
using System;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using System.Xml.Serialization;
namespace cn.fennonex.desktop.fenxiao.service.protocol.response.soft
{
    [Serializable()]
    [XmlRoot("softinfo")]
    public class BuyCodeResponse : MireVoResponse<SoftResponseStatusCode>
    {

        [MireVoResponseField("codetype")]
        public int Codetype { get; set; }


        [MireVoResponseField("activecode")]
        public string Activecode { get; set; }



        public override SoftResponseStatusCode GetStatusCode()
        {
            return (SoftResponseStatusCode)Status;
        }



    }
}
