/*
 * Describes one system message for the MireVoResponseField reader. It adds EffectDate, which
 * parses the text in EffectDateString each time it is read.
 */
using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response;

namespace cn.fennonex.desktop.fenxiao.service.model.user
{
    /// <summary>
    /// 系统消息列表中的一条
    /// </summary>
    [XmlRoot("messagelist")]
    [Serializable]
    public class Message : IMireVoResponseListFieldItem
    {
        /// <summary>
        /// The only field whose attribute declares int; every other field here is a string.
        /// </summary>
        [MireVoResponseField("msgid", typeof(int))]
        public int MsgId { get; set; }

        [MireVoResponseField("title", typeof(string), NeedUrlDecode = true)]
        public string Title { get; set; }

        [MireVoResponseField("sender", typeof(string), NeedUrlDecode = true)]
        public string Sender { get; set; }

        /// <summary>
        /// 1 已阅读，0 未阅读
        /// </summary>
        [MireVoResponseField("hasread", typeof(string))]
        public string HasRead { get; set; }

        /// <summary>
        /// 发送时间，yyyy-MM-dd HH:mm:ss
        /// </summary>
        [MireVoResponseField("effectdate", typeof(string))]
        public string EffectDateString { get; set; }

        /// <summary>
        /// XmlIgnore keeps this computed value out of XML. It has no setter and is derived anew on
        /// each read.
        /// </summary>
        [XmlIgnore]
        public DateTime EffectDate
        {
            get
            {
                DateTime value;
                // Null or unparsable text gives DateTime.MinValue instead of throwing. TryParse
                // uses the current culture's date rules.
                return DateTime.TryParse(EffectDateString, out value) ? value : DateTime.MinValue;
            }
        }
    }
}
