/*
 * XML-serializable fund record with sid, fundtype, amount, addtime and balance elements. The raw
 * int and string properties are the serialized form. FundType, FundInfo and AddTime are XmlIgnore
 * views derived from them on each read, so only the raw values round-trip.
 */
using System;

namespace cn.fennonex.desktop.fenxiao.service.model.fund
{
    #region Using Directives

    using System.Xml.Serialization;

    #endregion

    /// <summary>
    ///     用户账户往来款列表
    /// </summary>
    [XmlRoot("fundlist")]
    [Serializable]
    public class FundListItem
    {
        #region 交易号

        [XmlElement("sid", typeof (string))]
        public string Sid
        {
            get { return sid; }
            set { sid = value; }
        }

        private string sid;

        #endregion

        #region 款项类型表示

        [XmlElement("fundtype", typeof (int))]
        public int FundTypeInt
        {
            get { return fundType; }
            set { fundType = value; }
        }

        private int fundType;
        [XmlIgnore]
        public FundListType FundType
        {
            get
            {
                // A plain cast: an int with no matching FundListType member still yields a value;
                // it just has no name.
                return (FundListType) FundTypeInt;
            }
        }

        [XmlIgnore]
        public FundListTypeAttribute FundInfo
        {
            // Scans the enum's public fields for the one whose value equals FundType and returns
            // its first FundListTypeAttribute. The result is null when the value has no named
            // member or that member carries no such attribute; the reflection runs on every
            // access.
            get
            {
                var type = FundType.GetType();
                foreach (var field in type.GetFields())
                {
                    if (field.GetValue(FundType).Equals(FundType))
                    {
                        var objs = Attribute.GetCustomAttributes(field);
                        foreach (var obj in objs)
                        {
                            if (obj is FundListTypeAttribute)
                            {
                                return obj as FundListTypeAttribute;
                            }
                        }
                    }
                }

                return null;
            }
        }

        #endregion

        #region 金额

        [XmlElement("amount", typeof (decimal))]
        public decimal Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        private decimal amount;

        #endregion

        #region 款项产生时间

        [XmlElement("addtime", typeof (string))]
        public string AddTimeString
        {
            get { return addTimeString; }
            set { addTimeString = value; }
        }

        private string addTimeString;
        [XmlIgnore]
        public DateTime AddTime
        {
            get
            {
                DateTime tmpdate;
                // Parsed with DateTime.TryParse under the current culture; an empty or unparsable
                // addtime yields DateTime.MinValue rather than an exception.
                var date = !DateTime.TryParse(AddTimeString, out tmpdate) ? DateTime.MinValue : tmpdate;
                return date;
            }
            set
            {
                // Stores the 19-character "yyyy-MM-dd HH:mm:ss" form in AddTimeString, which is
                // what addtime serializes; fractional seconds are dropped.
                AddTimeString = value.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        #endregion

        #region 款项产生后账户余额

        [XmlElement("balance", typeof (decimal))]
        public decimal Balance
        {
            get { return balance; }
            set { balance = value; }
        }

        private decimal balance;

        #endregion
    }
}
