/*
 * Holds a funds list reply read from a "fundinfo" root: a download link, the list items and a date
 * range. Each date appears twice under the same field name. One is a string form that XML
 * serialization uses and that has SkipOutput set. The other is a DateTime form marked XmlIgnore
 * that converts from and to that string.
 */
using System;
using System.Web;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.ObjectModel;

using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.model.fund;
using cn.fennonex.desktop.fenxiao.service.protocol;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.funds
{
    [Serializable]
    [XmlRoot("fundinfo")]
    public class FundListResponse : MireVoResponse<FundsResponseStatusCode>, IFundsList
    {
        [MireVoResponseField("downurl", typeof(string), false, false, "", false, false, false, AllowNull = true)]
        public string DownloadUrl { get; set; }
        
        [MireVoResponseListField("fundlists", false, false)]
        [XmlArrayItem(Type = typeof(FundListItem), ElementName = "fundlist")]
        public ObservableCollection<FundListItem> FundsList { get; set; }
        
        [MireVoResponseField("startdate", typeof(string), false, false, "", false, false, false, AllowNull = true, SkipOutput = true)]
        public string StartDateString { get; set; }

        [XmlIgnore]
        [MireVoResponseField("startdate", typeof(DateTime), false, false, "", false, false, false, AllowNull = true)]
        public DateTime StartDate {
            get {
                DateTime result;
                // TryParse uses the current culture, and a null, empty or unreadable string gives
                // DateTime.MinValue instead of throwing.
                if (DateTime.TryParse(StartDateString, out result)) {
                    return result;
                } else {
                    return DateTime.MinValue;
                }
            } set {
                // Writing the DateTime stores it as year-month-day and 24-hour time text with no
                // fractions of a second, so reading it back returns the value cut to whole
                // seconds.
                this.StartDateString = value.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }
        
        [MireVoResponseField("enddate", typeof(string), false, false, "", false, false, false, AllowNull = true, SkipOutput = true)]
        public string EndDateString { get; set; }
        [MireVoResponseField("enddate", typeof(DateTime), false, false, "", false, false, false, AllowNull = true)]
        [XmlIgnore]
        public DateTime EndDate
        {
            get {
                DateTime result;
                if (DateTime.TryParse(EndDateString, out result)) {
                    return result;
                } else {
                    return DateTime.MinValue;
                }
            } set {
                this.EndDateString = value.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        public override FundsResponseStatusCode GetStatusCode()
        {
            // Reads the inherited Status as this response's funds status code type.
            return (FundsResponseStatusCode)this.Status;
        }
    }
}
