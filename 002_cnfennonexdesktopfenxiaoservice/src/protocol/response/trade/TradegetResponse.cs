#region Using
using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.model.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.response;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
#endregion

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.trade
{
    /// <summary> 
    /// 筹资易单笔订单批发 应答类
    /// </summary>
    [XmlRoot("tradeinfo")]
    [Serializable]
    public class TradegetResponse : MireVoResponse<TradeResponseStatusCode>
    {
                #region 响应字段列表
        #region 系统订单号
	    /// <summary> 
	    /// 系统订单号
	    /// </summary>
	    [MireVoResponseField("orderid",typeof(int),false,false,"",false,false,false)]
	    public int Orderid {get; set;}
	    #endregion
        #region 批发广告主ID
	    /// <summary> 
	    /// 批发广告主ID
	    /// </summary>
	    [MireVoResponseField("seller",typeof(string),false,false,"",false,false,false)]
	    public string Seller {get; set;}
	    #endregion
        #region 进货价
	    /// <summary> 
	    /// 进货价
	    /// </summary>
	    [MireVoResponseField("inprice",typeof(decimal),false,false,"",false,false,false)]
	    public decimal Inprice {get; set;}
	    #endregion
        #region 购买数量
	    /// <summary> 
	    /// 购买数量
	    /// </summary>
	    [MireVoResponseField("num",typeof(int),false,false,"",false,false,false)]
	    public int Num {get; set;}
	    #endregion
        #region 下单用户ID
	    /// <summary> 
	    /// 下单用户ID
	    /// </summary>
	    [MireVoResponseField("buyer",typeof(string),false,false,"",false,false,false)]
	    public string Buyer {get; set;}
	    #endregion
        #region 卖家预计发货时间
	    /// <summary> 
	    /// 卖家预计发货时间
	    /// </summary>
	    [MireVoResponseField("addtime",typeof(decimal),false,false,"",false,false,false)]
	    public decimal Addtime {get; set;}
	    #endregion
        #region 下单时间
	    /// <summary> 
	    /// 下单时间
	    /// </summary>
	    [MireVoResponseField("dgtime",typeof(decimal),false,false,"",false,false,false)]
	    public decimal Dgtime {get; set;}
	    #endregion
        #region 第三方交易码 
	    /// <summary> 
	    /// 第三方交易码
	    /// </summary>
	    [MireVoResponseField("tid",typeof(string),false,false,"",false,false,false)]
	    public string Tid {get; set;}
	    #endregion
        #endregion
        /// <summary>
        /// 根据应答中的状态码返回对应的状态码
        /// </summary>
        /// <returns></returns>
        public override TradeResponseStatusCode GetStatusCode()
        {
            // The cast does not check that Status is a defined TradeResponseStatusCode value. An
            // unknown code from the server passes through as a bare number, so callers comparing
            // against named members must allow for values outside the enum.
            return (TradeResponseStatusCode)Status;
        }
    }
}
