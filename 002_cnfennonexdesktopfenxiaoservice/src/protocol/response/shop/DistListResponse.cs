/*
 * A page of distribution applications plus a total, read under a shopinfo root. The total is kept
 * as text and read as a number through TotalResults.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.model.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.shop
{
    /// <summary>
    /// 分销申请的查询结果与总数
    /// </summary>
    [Serializable]
    [XmlRoot("shopinfo")]
    public class DistListResponse : MireVoResponse<ShopResponseStatusCode>
    {
        /// <summary>
        /// With no XmlArray attribute, the wrapper element takes the property name, DistList, and
        /// each entry is a distlist element.
        /// </summary>
        [XmlArrayItem("distlist", typeof(DistItem))]
        [MireVoResponseListField("distlists", false, false)]
        public ObservableCollection<DistItem> DistList { get; set; }

        /// <summary>
        /// XmlSerializer writes this string and skips TotalResults, which is marked XmlIgnore.
        /// </summary>
        [MireVoResponseField("total_results", typeof(string), false, AllowNull = true, SkipOutput = true)]
        public string TotalResultsString { get; set; }

        [MireVoResponseField("total_results", typeof(int), false)]
        [XmlIgnore]
        public int TotalResults
        {
            get
            {
                int ret;
                // Null, empty or non-numeric text gives 0: "12" reads as 12 and "abc" as 0. The
                // setter writes 5 back as "5".
                return int.TryParse(TotalResultsString, out ret) ? ret : 0;
            }
            set { TotalResultsString = value.ToString(); }
        }

        public override ShopResponseStatusCode GetStatusCode()
        {
            return (ShopResponseStatusCode)Status;
        }
    }
}
