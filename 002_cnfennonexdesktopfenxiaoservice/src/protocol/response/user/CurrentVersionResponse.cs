/*
 * Answer to the version check, read under a userinfo root. It carries the current version number
 * and the download address of the new installer, which is marked for URL decoding and may be null.
 */
using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.user
{
    /// <summary>
    /// 客户端当前版本的响应类
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "userinfo")]
    public class CurrentVersionResponse : MireVoResponse<UserResponseStatusCode>
    {
        /// <summary>
        /// 当前版本号
        /// </summary>
        [MireVoResponseField("versionno", typeof(string))]
        public string VersionNo { get; set; }

        /// <summary>
        /// 新版安装包的下载地址
        /// </summary>
        [MireVoResponseField("downloadurl", typeof(string), AllowNull = true, NeedUrlDecode = true)]
        public string DownloadURL { get; set; }

        /// <summary>
        /// A plain cast, so a code the enum does not name passes through rather than failing.
        /// </summary>
        public override UserResponseStatusCode GetStatusCode()
        {
            return (UserResponseStatusCode)Status;
        }
    }
}
