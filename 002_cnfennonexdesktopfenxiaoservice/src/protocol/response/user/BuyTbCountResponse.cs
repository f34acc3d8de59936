/*
 * Answer to buying binding counts, read under a userinfo root. It carries the remaining count as
 * an int next to the user status code.
 */
using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.user
{
    /// <summary>
    /// 购买绑定次数的应答：淘宝会员名剩余的换绑次数
    /// </summary>
    [Serializable, XmlRoot("userinfo")]
    public class BuyTbCountResponse : MireVoResponse<UserResponseStatusCode>
    {
        [MireVoResponseField("tbcount", typeof(int))]
        public int TbCount { get; set; }

        public override UserResponseStatusCode GetStatusCode()
        {
            // A plain cast, so a code the enum does not name comes through as an unnamed value.
            return (UserResponseStatusCode)Status;
        }
    }
}
