/*
 * Holds the reply for recommended brands, read from a shopinfo XML root: a list of BrandItem
 * entries and the remaining count of personal brands. The count arrives as text, and TotalResults
 * parses it on demand.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.response.shop
{
    using System;
    using System.Collections.ObjectModel;
    using cn.fennonex.desktop.fenxiao.service.model.shop;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

    /// <summary>
    /// 推荐热门品牌
    /// </summary>
    [Serializable, System.Xml.Serialization.XmlRoot("shopinfo")]
    public class HotBrandResponse : MireVoResponse<ShopResponseStatusCode>
    {
        private ObservableCollection<BrandItem> _shopList;
        /// <summary>
        /// 推荐品牌列表
        /// </summary>
        [MireVoResponseListField("shoplists", false, false), System.Xml.Serialization.XmlArrayItem("shoplist", typeof(BrandItem))]
        public ObservableCollection<BrandItem> ShopList
        {
            get { return _shopList; }
            set { _shopList = value; }
        }

        /// <summary>
        /// Both this property and TotalResults map to totalnum; this one holds the text the XML
        /// serializer fills, since TotalResults is XmlIgnore.
        /// </summary>
        private string _totalResultsString;
        /// <summary>
        /// 个人品牌剩余数量（数字文本）
        /// </summary>
        [MireVoResponseField("totalnum", typeof(string), false, false, "", false, false, false, SkipOutput = true, AllowNull = true)]
        public string TotalResultsString
        {
            get { return _totalResultsString; }
            set { _totalResultsString = value; }
        }

        /// <summary>
        /// 个人品牌剩余数量
        /// </summary>
        [MireVoResponseField("totalnum", typeof(int), false, false, "", false, false, false)]
        [System.Xml.Serialization.XmlIgnore]
        public int TotalResults
        {
            get
            {
                int ret;
                // Null, empty or non-numeric text yields 0; for example "3" gives 3 and "abc"
                // gives 0. The setter writes the number back as text.
                return (int.TryParse(TotalResultsString, out ret)) ? ret : 0;
            }
            set
            {
                TotalResultsString = value.ToString();
            }
        }

        public override ShopResponseStatusCode GetStatusCode()
        {
            // Casts the raw Status number straight to the enum; a number with no matching member
            // still casts without error.
            return (ShopResponseStatusCode)this.Status;
        }

    }
}
