/*
 * The reply is bound under a userinfo root, and the inherited integer Status is cast to
 * UserResponseStatusCode, which StatusInformation uses to find the matching code attribute.
 */
using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.user
{
  [Serializable]
  [XmlRoot(ElementName = "userinfo")]
  public class SendVcodeResponse : MireVoResponse<UserResponseStatusCode>
  {
    public override UserResponseStatusCode GetStatusCode()
    {
      return (UserResponseStatusCode)Status;
    }
  }
}
