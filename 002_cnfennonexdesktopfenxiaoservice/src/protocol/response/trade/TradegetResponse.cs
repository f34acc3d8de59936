/*
 * Maps a single-order reply under the root element tradeinfo into typed properties, one per
 * response field. Orderid, Num and the two status codes TradeStatus and Rfstatus are read as int.
 * The amounts and the two time fields Addtime and Dgtime are read as decimal. The seller, buyer
 * and tid strings carry no AllowNull flag, while the name, goods, receiver, waybill, carrier code
 * and memo strings set AllowNull = true. GetStatusCode turns the inherited Status into a
 * TradeResponseStatusCode.
 */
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
        #region 卖家用户名
	    /// <summary> 
	    /// 卖家用户名
	    /// </summary>
	    [MireVoResponseField("sellername",typeof(string),false,false,"",false,false,false, AllowNull = true)]
	    public string SellerName {get; set;}
	    #endregion
        #region 买家用户名
	    /// <summary> 
	    /// 买家用户名
	    /// </summary>
	    [MireVoResponseField("buyername",typeof(string),false,false,"",false,false,false, AllowNull = true)]
	    public string BuyerName {get; set;}
	    #endregion
        #region 商品编号
	    /// <summary> 
	    /// 商品编号
	    /// </summary>
	    [MireVoResponseField("waresid",typeof(string),false,false,"",false,false,false, AllowNull = true)]
	    public string Waresid {get; set;}
	    #endregion
        #region 商品标题
	    /// <summary> 
	    /// 商品标题
	    /// </summary>
	    [MireVoResponseField("title",typeof(string),false,false,"",false,false,false, AllowNull = true)]
	    public string Title {get; set;}
	    #endregion
        #region 商品图片
	    /// <summary> 
	    /// 商品图片
	    /// </summary>
	    [MireVoResponseField("image",typeof(string),false,false,"",false,false,false, AllowNull = true)]
	    public string Image {get; set;}
	    #endregion
        #region 订单总额
	    /// <summary> 
	    /// 订单总额
	    /// </summary>
	    [MireVoResponseField("total",typeof(decimal),false,false,"",false,false,false)]
	    public decimal Total {get; set;}
	    #endregion
        #region 交易状态：1 已付款，2 已发货，3 交易成功，4 交易撤销
	    /// <summary> 
	    /// 交易状态：1 已付款，2 已发货，3 交易成功，4 交易撤销
	    /// </summary>
	    [MireVoResponseField("tradestatus",typeof(int),false,false,"",false,false,false)]
	    public int TradeStatus {get; set;}
	    #endregion
        #region 退款状态：0 无，1 申请中，2 已拒绝，3 已同意
	    /// <summary> 
	    /// 退款状态：0 无，1 申请中，2 已拒绝，3 已同意
	    /// </summary>
	    [MireVoResponseField("rfstatus",typeof(int),false,false,"",false,false,false)]
	    public int Rfstatus {get; set;}
	    #endregion
        #region 收货人
	    /// <summary> 
	    /// 收货人
	    /// </summary>
	    [MireVoResponseField("receivername",typeof(string),false,false,"",false,false,false, AllowNull = true)]
	    public string ReceiverName {get; set;}
	    #endregion
        #region 收货地址
	    /// <summary> 
	    /// 收货地址
	    /// </summary>
	    [MireVoResponseField("receiveraddress",typeof(string),false,false,"",false,false,false, AllowNull = true)]
	    public string ReceiverAddress {get; set;}
	    #endregion
        #region 收货人手机
	    /// <summary> 
	    /// 收货人手机
	    /// </summary>
	    [MireVoResponseField("receivermobile",typeof(string),false,false,"",false,false,false, AllowNull = true)]
	    public string ReceiverMobile {get; set;}
	    #endregion
        #region 收货地点-省
	    /// <summary> 
	    /// 收货地点-省
	    /// </summary>
	    [MireVoResponseField("receiverstate",typeof(string),false,false,"",false,false,false, AllowNull = true)]
	    public string ReceiverState {get; set;}
	    #endregion
        #region 收货地点-市
	    /// <summary> 
	    /// 收货地点-市
	    /// </summary>
	    [MireVoResponseField("receivercity",typeof(string),false,false,"",false,false,false, AllowNull = true)]
	    public string ReceiverCity {get; set;}
	    #endregion
        #region 运单号
	    /// <summary> 
	    /// 运单号
	    /// </summary>
	    [MireVoResponseField("outsid",typeof(string),false,false,"",false,false,false, AllowNull = true)]
	    public string Outsid {get; set;}
	    #endregion
        #region 物流公司代码
	    /// <summary> 
	    /// 物流公司代码
	    /// </summary>
	    [MireVoResponseField("companycode",typeof(string),false,false,"",false,false,false, AllowNull = true)]
	    public string CompanyCode {get; set;}
	    #endregion
        #region 买家留言
	    /// <summary> 
	    /// 买家留言
	    /// </summary>
	    [MireVoResponseField("memo",typeof(string),false,false,"",false,false,false, AllowNull = true)]
	    public string Memo {get; set;}
	    #endregion
        #endregion
        /// <summary>
        /// 根据应答中的状态码返回对应的状态码
        /// </summary>
        /// <returns></returns>
        public override TradeResponseStatusCode GetStatusCode()
        {
            // Casts the inherited raw Status to TradeResponseStatusCode, so status checks use the
            // trade enum rather than the shop or user ones.
            return (TradeResponseStatusCode)Status;
        }
    }
}
