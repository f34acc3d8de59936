/*
 * Maps the reply to a refund application under the root element tradeinfo. It covers the applying
 * user, order number, purchase and sale prices, quantity, image, province, postage, color and
 * size. Numeric fields are declared as int or decimal, and none of the fields sets AllowNull,
 * unlike most string fields of TradegetResponse. GetStatusCode converts the inherited Status to
 * TradeResponseStatusCode.
 */
#region Using
using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
#endregion

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.trade
{
    /// <summary> 
    /// 筹资易单笔订单申请退款 应答类
    /// </summary>
    [XmlRoot("tradeinfo")]
    [Serializable]
    public class TraderefundResponse : MireVoResponse<TradeResponseStatusCode>
    {
                #region 响应字段列表
        #region 申请用户ID
	    /// <summary> 
	    /// 申请用户ID
	    /// </summary>
	    [MireVoResponseField("userid",typeof(string),false,false,"",false,false,false)]
	    public string Userid {get; set;}
	    #endregion
        #region 订单编号
	    /// <summary> 
	    /// 订单编号
	    /// </summary>
	    [MireVoResponseField("orderid",typeof(int),false,false,"",false,false,false)]
	    public int Orderid {get; set;}
	    #endregion
        #region 进货价
	    /// <summary> 
	    /// 进货价
	    /// </summary>
	    [MireVoResponseField("inprice",typeof(decimal),false,false,"",false,false,false)]
	    public decimal Inprice {get; set;}
	    #endregion
        #region 出货价
	    /// <summary> 
	    /// 出货价
	    /// </summary>
	    [MireVoResponseField("outprice",typeof(decimal),false,false,"",false,false,false)]
	    public decimal Outprice {get; set;}
	    #endregion
        #region 入货数量
	    /// <summary> 
	    /// 入货数量
	    /// </summary>
	    [MireVoResponseField("num",typeof(int),false,false,"",false,false,false)]
	    public int Num {get; set;}
	    #endregion
        #region 展示图片
	    /// <summary> 
	    /// 展示图片
	    /// </summary>
	    [MireVoResponseField("image",typeof(string),false,false,"",false,false,false)]
	    public string Image {get; set;}
	    #endregion
        #region 收货地点-省
	    /// <summary> 
	    /// 收货地点-省
	    /// </summary>
	    [MireVoResponseField("province",typeof(string),false,false,"",false,false,false)]
	    public string Province {get; set;}
	    #endregion
        #region 运费
	    /// <summary> 
	    /// 运费
	    /// </summary>
	    [MireVoResponseField("postfee",typeof(decimal),false,false,"",false,false,false)]
	    public decimal Postfee {get; set;}
	    #endregion
        #region 颜色分类
	    /// <summary> 
	    /// 颜色分类
	    /// </summary>
	    [MireVoResponseField("color",typeof(string),false,false,"",false,false,false)]
	    public string color {get; set;}
	    #endregion
        #region 尺码
	    /// <summary> 
	    /// 尺码
	    /// </summary>
	    [MireVoResponseField("size",typeof(string),false,false,"",false,false,false)]
	    public string Size {get; set;}
	    #endregion
        #endregion
        /// <summary>
        /// 根据应答中的状态码返回对应的状态码
        /// </summary>
        /// <returns></returns>
        public override TradeResponseStatusCode GetStatusCode()
        {
            // Same cast as in TradegetResponse, giving the trade status enum.
            return (TradeResponseStatusCode)Status;
        }
    }
}
