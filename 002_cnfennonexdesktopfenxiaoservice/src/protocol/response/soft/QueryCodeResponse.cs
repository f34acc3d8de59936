/*
 * Holds the softinfo XML reply that describes one activation code: its text, type, status, user
 * and use time. Each of the type, status and time fields is kept twice. The raw string is what XML
 * serialization reads and writes, but it is marked SkipOutput. A typed XmlIgnore property bound to
 * the same field name converts to and from that string, and it is the form used for output. The
 * typed setters write back into the raw strings, so the two forms stay in step.
 */
using System;
using cn.fennonex.desktop.fenxiao.service.model.activecode;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using System.Xml.Serialization;
namespace cn.fennonex.desktop.fenxiao.service.protocol.response.soft
{
    [Serializable()]
    [XmlRoot("softinfo")]
    public class QueryCodeResponse : MireVoResponse<SoftResponseStatusCode>
    {
        /// <summary>
        /// 激活码
        /// </summary>
        [MireVoResponseField("activecode")]
        public string Activecode { get; set; }

        /// <summary>
        /// 激活码类型
        /// </summary>
        [MireVoResponseField("codetype", SkipOutput = true)]
        public string CodeTypeString { get; set; }

        /// <summary>
        /// 激活码类型
        /// </summary>
        [XmlIgnore]
        [MireVoResponseField("codetype")]
        public ActiveCodeType CodeType
        {
            get
            {
                ActiveCodeType result = ActiveCodeType.UNKNOWN;
                // The text is not trimmed. Only exactly "1" maps to SALE and exactly "2" maps to
                // SUPPLIY. Null or any other text, such as " 1", gives UNKNOWN.
                switch (CodeTypeString)
                {
                    case "1":
                        result = ActiveCodeType.SALE;
                        break;
                    case "2":
                        result = ActiveCodeType.SUPPLIY;
                        break;
                }
                return result;
            }
            set
            {
                // Stores the enum's numeric value as text, so the getter maps it back only when
                // that number is 1 or 2.
                CodeTypeString = ((int)value).ToString();
            }
        }

        /// <summary>
        /// 激活码状态
        /// </summary>
        [MireVoResponseField("codestatus", SkipOutput = true, AllowNull = true)]
        public string CodeStatusString { get; set; }

        /// <summary>
        /// 激活码状态
        /// </summary>
        [XmlIgnore]
        [MireVoResponseField("codestatus")]
        public ActiveCodeStatus CodeStatus
        {
            get
            {
                ActiveCodeStatus result = ActiveCodeStatus.UNKNOWN;
                // Null becomes empty and surrounding spaces are trimmed, so " 1 " gives USED, "0"
                // gives FRESH, and empty or any other text gives UNKNOWN.
                switch ((CodeStatusString ?? string.Empty).Trim())
                {
                    case "0":
                        result = ActiveCodeStatus.FRESH;
                        break;
                    case "1":
                        result = ActiveCodeStatus.USED;
                        break;
                }
                return result;
            }
            set
            {
                CodeStatusString = ((int)value).ToString();
            }
        }

        /// <summary>
        /// 激活码使用人
        /// </summary>
        [MireVoResponseField("usemember")]
        public string UseMember { get; set; }

        /// <summary>
        /// 激活码使用时间
        /// </summary>
        [MireVoResponseField("usetime", SkipOutput = true)]
        public string UserTimeString { get; set; }

        /// <summary>
        /// 激活码使用时间
        /// </summary>
        [MireVoResponseField("usetime")]
        [XmlIgnore()]
        public DateTime UserTime
        {
            get
            {
                DateTime result;
                // DateTime.TryParse uses the current culture. Null, empty or unparsable text
                // returns DateTime.MinValue instead of throwing.
                if (DateTime.TryParse(UserTimeString, out result))
                {
                    return result;
                }
                else
                {
                    return DateTime.MinValue;
                }
            }
            set
            {
                // Writes a 24-hour, culture-independent layout with a dash-separated date and
                // seconds.
                UserTimeString = value.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }


        /// <summary>
        /// Reinterprets the inherited numeric Status as a SoftResponseStatusCode.
        /// </summary>
        public override SoftResponseStatusCode GetStatusCode()
        {
            return (SoftResponseStatusCode)Status;
        }

    }

}
