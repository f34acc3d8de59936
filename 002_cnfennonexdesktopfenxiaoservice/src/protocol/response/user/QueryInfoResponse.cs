/*
 * Maps the full userinfo reply into an object that also serves as an IUser. Most fields map one to
 * one. The two timestamps and jytuserid are each declared twice under the same field name: once as
 * raw text marked SkipOutput, and once as a typed XmlIgnore property that converts to and from
 * that text. XmlSerializer therefore fills only the string members, and the typed values are
 * computed on every read.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.response.user
{
    using cn.fennonex.desktop.fenxiao.service.protocol.response;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
    using System;
    using System.Xml.Serialization;
    
/**
 * 获取用户信息的响应类
 */
    [Serializable, XmlRoot("userinfo")]
    public class QueryInfoResponse : MireVoResponse<UserResponseStatusCode>, cn.fennonex.desktop.fenxiao.service.model.user.IUser
    {
        [MireVoResponseField("userid", typeof(string))]
        public string UserId {set;get;}
        /// <summary>
        /// username, truename, taobaoname, paipainame and company are flagged for URL decoding; the
        /// ids, mobile, email and session strings are not.
        /// </summary>
        [MireVoResponseField("username", typeof(string), NeedUrlDecode = true)]
        public string UserName {set;get;}
        [MireVoResponseField("userlevel", typeof(int))]
        public int UserLevel {set;get;}
        [MireVoResponseField("money", typeof(decimal))]
        public decimal Money {set;get;}
        [MireVoResponseField("fmoney", typeof(decimal))]
        public decimal FMoney {set;get;}
        [MireVoResponseField("truename", typeof(string), NeedUrlDecode = true)]
        public string TrueName {set;get;}
        [MireVoResponseField("idcard", typeof(string))]
        public string IdCard {set;get;}
        [MireVoResponseField("mobile", typeof(string))]
        public string Mobile {set;get;}
        [MireVoResponseField("email", typeof(string))]
        public string Email {set;get;}
        [MireVoResponseField("addtime", typeof(string), SkipOutput = true)]
        public string AddTimeString {set;get;}
        [MireVoResponseField("addtime", typeof(DateTime))]
        [XmlIgnore]
        public DateTime AddTime {
            get {
                DateTime dateTime;
                // TryParse uses the current culture. Null or unparseable text gives
                // DateTime.MinValue rather than an exception, so MinValue here means the time was
                // missing or unreadable.
                return DateTime.TryParse(AddTimeString, out dateTime) ? dateTime : DateTime.MinValue;
            }
            set {
                // Setting writes the fixed yyyy-MM-dd HH:mm:ss form, which drops fractions of a
                // second. A set followed by a get therefore returns the value cut to whole
                // seconds.
                AddTimeString = value.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }
        [MireVoResponseField("lasttime", typeof(string), SkipOutput = true)]
        public string LastTimeString {set;get;}
        [XmlIgnore]
        [MireVoResponseField("lasttime", typeof(DateTime))]
        public DateTime LastTime {
            get {
                DateTime dateTime;
                return DateTime.TryParse(LastTimeString, out dateTime) ? dateTime : DateTime.MinValue;
            }
            set {
                LastTimeString = value.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }
        /// <summary>
        /// Only lastip and the two jytuserid members are marked AllowNull.
        /// </summary>
        [MireVoResponseField("lastip", typeof(string), AllowNull = true)]
        public string LastIP {set;get;}
        [MireVoResponseField("taobaoname", typeof(string), NeedUrlDecode = true)]
        public string TaobaoName {set;get;}
        [MireVoResponseField("tbsession", typeof(string))]
        public string TaobaoSession {set;get;}
        [MireVoResponseField("tbcount", typeof(int))]
        public int TbCount {set;get;}
        [MireVoResponseField("paipainame", typeof(string), NeedUrlDecode = true)]
        public string PaipaiName {set;get;}
        [MireVoResponseField("ppcount", typeof(int))]
        public int PpCount {set;get;}
        [MireVoResponseField("issign", typeof(bool))]
        public bool IsSign {set;get;}
        [MireVoResponseField("isjyt", typeof(bool))]
        public bool IsJYT {set;get;}
        [MireVoResponseField("company", typeof(string), NeedUrlDecode = true)]
        public string Company {set;get;}
        /// <summary>
        /// The raw "jytuserid" text: the number of the user's JYT account, absent while none is bound.
        /// </summary>
        [MireVoResponseField("jytuserid", typeof(string), AllowNull = true, SkipOutput = true)]
        public string JytUserIdString {set;get;}
        [MireVoResponseField("jytuserid", typeof(int), AllowNull = true)]
        [XmlIgnore]
        public int? Jytuserid {
            get {
                int id;
                // Text such as "42" gives 42; empty, missing or non-numeric text gives null, not
                // 0.
                return int.TryParse(JytUserIdString, out id) ? id : (int?)null;
            }
            set {
                // Setting null clears the stored text to null, so the next read returns null
                // again.
                JytUserIdString = value.HasValue ? value.Value.ToString() : null;
            }
        }
        /// <summary>
        /// IsAdvUser carries no MireVoResponseField and is ignored by XmlSerializer.
        /// </summary>
        [XmlIgnore]
        public string IsAdvUser {set;get;}
        public override UserResponseStatusCode GetStatusCode() {
            return (UserResponseStatusCode) this.Status;
        }
    }
}
