/*
 * Maps an item search reply with the root element shopinfo: a ShopItem list under shoplists and a
 * total under total_results. The raw text total may be null and is skipped on output. TotalResults
 * parses it on each read and stores its text form on set.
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
    /// 关键词    爆款商品查询接口(v1) - PC后台应答类
    /// </summary>
    [XmlRoot("shopinfo")]
    [Serializable]
    public class ItemsearchResponse : MireVoResponse<ShopResponseStatusCode>
    {
		#region 响应字段列表
		#region 分销商品列表数据 
		/// <summary> 
		/// 分销商品列表数据
		/// </summary>
		[XmlArrayItem("shoplist",typeof(ShopItem))]
		[MireVoResponseListField("shoplists",false,false)]
		public ObservableCollection<ShopItem> ShopList {get; set;}
		#endregion
		#region 商品总数（转换后）
        /// <summary> 
        /// 商品总数（字符型）
        /// </summary>
        [MireVoResponseField("total_results",typeof(string),false,false,"",false,false,false,AllowNull=true,SkipOutput=true)]
	    public string TotalResultsString {get; set;}
        /// <summary> 
        /// 商品总数
        /// </summary>
        [XmlIgnore]
	    [MireVoResponseField("total_results",typeof(int),false,false,"",false,false,false)]
	    public int TotalResults
	    {
	        get
	        {
	            int iRet = 0;
	            int currentRet = 0;
	            // Any total_results that does not parse falls back to 0: "7" gives 7, while null
	            // or "abc" give 0.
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
            // Casts the inherited Status to ShopResponseStatusCode for status checks.
            return (ShopResponseStatusCode)Status;
        }
    }
}
