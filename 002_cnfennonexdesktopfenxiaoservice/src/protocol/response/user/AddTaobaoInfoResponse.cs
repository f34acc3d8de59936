/*
 * Answer to saving Taobao seller details, read under a userinfo root. It declares no field of its
 * own, and GetStatusCode reads the inherited Status as a user status code.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.response.user
{
    using System;
    using System.Xml.Serialization;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

    /// <summary>
    /// 保存淘宝卖家信息接口应答（只有状态）.
    /// </summary>
    [Serializable]
    [XmlRoot("userinfo")]
    public class AddTaobaoInfoResponse : MireVoResponse<UserResponseStatusCode>
    {
        public override UserResponseStatusCode GetStatusCode()
        {
            return (UserResponseStatusCode)Status;
        }
    }
}
