/*
 * Holds one entry of a software notice list, read from the response fields num, content, urladr
 * and hlight, with content marked for URL decoding. The raw values are kept as strings. The typed
 * properties Num and HLight convert those strings on each read and write, and are marked XmlIgnore
 * so only the string forms serialize. FormatedContent and HasUrl are worked out on each read for
 * display.
 */
#region Using
using System;
using cn.fennonex.desktop.fenxiao.service.protocol.response;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using System.Xml.Serialization;
#endregion

namespace cn.fennonex.desktop.fenxiao.service.model.soft
{
    /// <summary> 
    /// 软件公告列表响应类
    /// </summary>
    [XmlRoot("noticelist")]
    [Serializable]
    public class Notice : IMireVoResponseListFieldItem
    {
        #region 软件公告响应字段列表
        #region 序号
        /// <summary> 
        /// 序号（字符型）
        /// </summary>
        [MireVoResponseField("num", typeof(string), false, false, "", false, false, false)]
        public string NumString { get; set; }
        /// <summary> 
        /// 序号
        /// </summary>
        [XmlIgnore]
        public int Num
        {
            get
            {
                int iRet = -1;
                // TryParse writes 0 to iRet on failure, so the ternary puts -1 back. "12" gives
                // 12, while null, empty or "abc" give -1.
                iRet = int.TryParse(NumString, out iRet) ? iRet : -1;

                return iRet;
            }
            set
            {
                NumString = value.ToString();
            }
        }
        #endregion
        #region 公告内容
        /// <summary> 
        /// 单个公告
        /// </summary>
        [MireVoResponseField("content", typeof(string), false, false, "", false, false, false, NeedUrlDecode=true)]
        public string Content { get; set; }
        #endregion
        #region URL地址
        /// <summary> 
        /// URL地址
        /// </summary>
        [MireVoResponseField("urladr", typeof(string), false, false, "", false, false, false)]
        public string UrlAdr { get; set; }

        #endregion
        #region 是否加亮
        /// <summary> 
        /// 是否加亮（字符型）"0"/"1"
        /// </summary>
        [MireVoResponseField("hlight", typeof(string), false, false, "", false, false, false)]
        public string HLightString { get; set; }
        /// <summary> 
        /// 是否加亮
        /// </summary>
        [XmlIgnore]
        public bool HLight //1表示加亮显示，不填即为0为普通显示。
        {
            get
            {
                bool bRet = false;

                // Only the exact string "1" counts as highlighted; null, empty, "0" or "true" all
                // read as false.
                if (string.Compare(HLightString, "1") == 0)
                {
                    bRet = true;
                }

                return bRet;
            }
            set
            {
                HLightString = value == true ? "1" : "0";
            }
        }

        #endregion


        #region 格式化内容 
        /// <summary> 
        /// 格式化内容
        /// </summary>
        [XmlIgnore]
        public string FormatedContent
        {
            get
            {
                // Puts the number before the content with an ideographic comma. For example, Num 3
                // and Content "hello" give "3、hello", and an unparsable number shows as -1.
                return string.Format("{0}、{1}", Num, Content);
            }
        }
        #endregion


        #region 是否有URL 
        /// <summary> 
        /// 是否有有效的URL
        /// </summary>
        [XmlIgnore]
        public bool HasUrl
        {
            get
            {
                // Requires a well-formed absolute URI, so a relative path such as /news, or a bare
                // host name with no scheme, gives false.
                return !string.IsNullOrEmpty(UrlAdr)
                        && !string.IsNullOrWhiteSpace(UrlAdr)
                        && Uri.IsWellFormedUriString(UrlAdr, UriKind.Absolute);
            }
        }
        #endregion

        #endregion
    }
}
