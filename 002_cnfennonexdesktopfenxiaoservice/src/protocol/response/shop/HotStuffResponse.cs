/*
 * Maps a shop hot-sales reply with the root element shopinfo: a list of ShopItem entries under
 * shoplists and a total count under totalnum. The count is stored raw in TotalResultsString, which
 * may be null and is skipped on output. TotalResults parses it on each read and writes its text
 * form back on set.
 */
#region Using
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.model.soft;
using cn.fennonex.desktop.fenxiao.service.model.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.response;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
#endregion

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.shop
{
    /// <summary> 
    /// 店铺宝贝热销数据应答类
    /// </summary>
    [XmlRoot("shopinfo")]
    [Serializable]
    public class HotStuffResponse : MireVoResponse<ShopResponseStatusCode>
    {
        #region 响应字段列表
        #region 分销商品列表数据 
        /// <summary> 
        /// 分销商品列表数据
        /// </summary>
        [XmlArrayItem("shoplist", typeof(ShopItem))]
        [MireVoResponseListField("shoplists", false, false)]
        public ObservableCollection<ShopItem> ShopList { get; set; }
        #endregion
        #region 商品总数（转换后）
        /// <summary> 
        /// 商品总数（字符型）
        /// </summary>
        [MireVoResponseField("totalnum", typeof(string), false, false, "", false, false, false, AllowNull = true, SkipOutput = true)]
        public string TotalResultsString { get; set; }
        /// <summary> 
        /// 商品总数
        /// </summary>
        [MireVoResponseField("totalnum", typeof(int), false, false, "", false, false, false)]
        [XmlIgnore]
        public int TotalResults
        {
            get
            {
                int iRet = 0;
                int currentRet = 0;
                // A missing or non-numeric totalnum leaves the result at 0: null or "n/a" give 0,
                // and "25" gives 25.
                if (int.TryParse(TotalResultsString, out currentRet))
                {
                    iRet = currentRet;
                }

                return iRet;
            }
            set
            {
                TotalResultsString = value.ToString();
            }
        }

        #endregion
        #endregion
        /// <summary>
        /// 根据应答中的状态码返回对应的状态码
        /// </summary>
        /// <returns></returns>
        public override ShopResponseStatusCode GetStatusCode()
        {
            // Casts the inherited raw Status value to ShopResponseStatusCode, so status checks use
            // the shop enum.
            return (ShopResponseStatusCode)Status;
        }
    }
}
