/*
 * Models an activation code read from a server response and serialized to XML under the activelist
 * root. Each coded value is kept as the raw string the server sent, which is what XmlSerializer
 * writes. Beside it sits an XmlIgnore typed property that parses the string on every read and
 * rewrites it on every set. The type and status enums are further mapped through reflection to
 * attributes on their fields. ConvertQueryResponse builds an instance from a key/value map through
 * the typed setters.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using cn.fennonex.desktop.fenxiao.service.protocol.response;

namespace cn.fennonex.desktop.fenxiao.service.model.activecode
{
    /// <summary>
    /// 激活码状态
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class ActiveCodeStatusAttribute : Attribute
    {
        /// <summary>
        /// Holds the text shown for a status; CodeStatusInfo reaches it by finding the
        /// ActiveCodeStatus field that carries this attribute.
        /// </summary>
        public String Description
        {
            get;
            set;
        }

		public int StatusCode
		{
			get;
			set;
		}


        /// <summary>
        /// Both values are stored as given, with no check that StatusCode matches the value of the
        /// enum field it is attached to.
        /// </summary>
        public ActiveCodeStatusAttribute(int statusCode, String description)
        {
            this.StatusCode = statusCode;
            this.Description = description;
        }
    }

    /// <summary>
    /// Shown to XmlSerializer only through its public string properties, because every typed
    /// counterpart and both info properties carry XmlIgnore.
    /// </summary>
    [Serializable]
    [XmlRootAttribute("activelist")]
    public class ActiveCode
    {
        /// <summary>
        /// 激活码
        /// </summary>
        [MireVoResponseField("activecode", typeof(String), isRequired: false)]

        public String CodeString
        {
            get;
            set;
        }



        /// <summary>
        /// 激活码类型
        /// </summary>
        [MireVoResponseField("codetype", typeof(String), isRequired: false)]

        public String CodeTypeString
        {
            get;
            set;
        }
		/// <summary>
		/// 激活码类型
		/// </summary>
		[XmlIgnore]
        public ActiveCodeType CodeType
        {
            get
            {
                // Only the exact strings "1" and "2" map to a known type. Anything else stays
                // UNKNOWN, including null or "1" with spaces around it, since no trimming is done
                // here.
                ActiveCodeType value = ActiveCodeType.UNKNOWN;
                switch (this.CodeTypeString)
                {
                    case "1":
                        value = ActiveCodeType.SALE;
                        break;
                    case "2":
                        value = ActiveCodeType.SUPPLIY;
                        break;
                }

                return value;
            }
            set
            {
                // Stores the enum's underlying integer as text, which the getter then maps back
                // through its "1" and "2" cases.
                this.CodeTypeString = ((int)value).ToString();
            }
        }

        /// <summary>
        /// 激活码状态
        /// </summary>
        [MireVoResponseField("codestatus", typeof(String), isRequired: false, AllowNull = true)]

        public String CodeStatusString
        {
            get;
            set;
        }
		/// <summary>
		/// 激活码状态
		/// </summary>
        [XmlIgnore]
		public ActiveCodeStatus CodeStatus
        {
            get
            {
                ActiveCodeStatus value = ActiveCodeStatus.UNKNOWN;
                // Null is read as an empty string and surrounding spaces are trimmed, so " 1 "
                // gives USED while null or empty gives UNKNOWN.
                switch ((this.CodeStatusString ?? String.Empty).Trim())
                {
                    case "0":
                        value = ActiveCodeStatus.FRESH;
                        break;
                    case "1":
                        value = ActiveCodeStatus.USED;
                        break;
                }

                return value;
            }
            set
            {
                this.CodeStatusString = ((int)value).ToString();
            }
        }

        /// <summary>
        /// 激活该激活码的用户
        /// </summary>
        [MireVoResponseField("usemember", typeof(String), isRequired: false, AllowNull = true)]

        public String ActiveUser
        {
            get;
            set;
        }

        /// <summary>
        /// 激活该用户的时间
        /// </summary>
        [MireVoResponseField("usetime", typeof(String), isRequired: false, AllowNull = true)]

        public String ActiveDateString
        {
            get;
            set;
        }

		/// <summary>
		/// 激活该用户的时间
		/// </summary>
		[XmlIgnore]
		public DateTime ActiveDate
        {
            get
            {
                DateTime p;
                // Parsing follows the current culture and falls back to DateTime.MinValue for
                // null, empty or unparsable text, so no exception escapes and MinValue serves as
                // the not-set value.
                return DateTime.TryParse(this.ActiveDateString, out p) ? p : DateTime.MinValue;
            }
            set
            {
                // Writes year-first text on a 24-hour clock, such as 14:05:00 for the time part;
                // the DateTime Kind and any fraction of a second are lost.
                this.ActiveDateString = value.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }



        /// <summary>
        /// 获取激活码类型的信息
        /// </summary>
        [XmlIgnore]
        public ActiveCodeTypeAttribute CodeTypeInfo
        {
            get
            {
                // Scans the public fields of the enum type and skips each whose value differs from
                // the current CodeType. It returns the first ActiveCodeTypeAttribute found on the
                // matching field, or null when no field carries one.
                Type typeInfo = this.CodeType.GetType();
                foreach (var field in typeInfo.GetFields())
                {
                    if (!field.GetValue(this.CodeType).Equals(this.CodeType))
                    {
                        continue;
                    }

                    
                    foreach (var attrib in Attribute.GetCustomAttributes(field))
                    {
                        if (attrib is ActiveCodeTypeAttribute)
                        {
                            return attrib as ActiveCodeTypeAttribute;
                        }
                    }
                }

                return null;
            }
        }

		/// <summary>
		/// 获取激活码状态的信息
		/// </summary>
		[XmlIgnore]
		public ActiveCodeStatusAttribute CodeStatusInfo
        {
            get
            {
                // Same lookup as CodeTypeInfo, but for ActiveCodeStatusAttribute; an UNKNOWN
                // status yields null unless that enum field itself has the attribute.
                Type typeInfo = this.CodeStatus.GetType();
                foreach (var field in typeInfo.GetFields())
                {
                    if (!field.GetValue(this.CodeStatus).Equals(this.CodeStatus))
                    {
                        continue;
                    }


                    foreach (var attrib in Attribute.GetCustomAttributes(field))
                    {
                        if (attrib is ActiveCodeStatusAttribute)
                        {
                            return attrib as ActiveCodeStatusAttribute;
                        }
                    }
                }

                return null;
            }
        }





        public static ActiveCode ConvertQueryResponse(IDictionary<String, Object> queryResponse)
        {
            // Each key is read with a typed default and assigned through the typed setters, so the
            // raw string properties end up holding reformatted values; a stored date, for example,
            // is rewritten as yyyy-MM-dd HH:mm:ss text.
            ActiveCode item = new ActiveCode();
            item.CodeString = queryResponse.GetValueOrDefault("activecode", String.Empty) as String;
            item.CodeType = (ActiveCodeType)queryResponse.GetValueOrDefault("codetype",ActiveCodeType.UNKNOWN);
            item.CodeStatus = (ActiveCodeStatus)queryResponse.GetValueOrDefault("codestatus", ActiveCodeStatus.UNKNOWN);
            item.ActiveUser = queryResponse.GetValueOrDefault("usemember", String.Empty) as String;
            item.ActiveDate = (DateTime)queryResponse.GetValueOrDefault("usetime", DateTime.MinValue);
            return item;
        }
    }
}
