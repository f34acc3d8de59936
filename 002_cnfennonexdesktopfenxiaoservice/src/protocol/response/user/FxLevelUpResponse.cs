/*
 * Response of the level-up call, read from a userinfo XML root. It adds the returned user level
 * and exposes the base Status as a UserResponseStatusCode.
 */
using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.user
{
    /// <summary>
    /// 用户升级体验版接口响应
    /// </summary>
    [XmlRoot("userinfo")]
    [Serializable]
    public class FxLevelUpResponse :MireVoResponse<UserResponseStatusCode>
    {
        int _UserLevel;
        /// <summary>
        /// 获取或设置用户等级
        /// (0 体验版)
        /// </summary>
        [MireVoResponseField("userlevel", typeof(int))]
        public int UserLevel
        {
            get { return _UserLevel; }
            set { _UserLevel = value; }
        }

        /// <summary>
        /// 获取该 API 接口的返回状态码
        /// </summary>
        /// <returns></returns>
        public override UserResponseStatusCode GetStatusCode()
        {
            // A plain enum cast, so a Status with no matching member still converts to an unnamed
            // UserResponseStatusCode value.
            return (UserResponseStatusCode)Status;
        }
    }
}
