/*
 * Reads one trade from the Taobao open platform and reduces it to a TOPSimpleTradeItem for the
 * screens. A DefaultTopClient is built on each call with the app key and secret from
 * GlobalParameters. A TradeFullinfoGetRequest is then sent with the user's session. The result is
 * SUCCESS with "TradeInfo", or ERROR_STATUS with "errorMessage" taken from the platform's error
 * texts.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.trade
{
    using System;
    using System.Collections.Generic;
    using cn.fennonex.desktop.fenxiao.service.model.trade;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.utils;
    using Top.Api;
    using Top.Api.Domain;
    using Top.Api.Request;
    using Top.Api.Response;

    /// <summary>
    /// 按淘宝交易号取得淘宝订单（收货信息），参数 "Session"（淘宝会话）、"Tid"（long）；
    /// 结果 "TradeInfo"（TOPSimpleTradeItem），出错时 "errorMessage".
    /// </summary>
    [BusinessModuleAttribute(Name = "TOP_TRADE_GET", UserLevel = UserLevel.LOGON,
        Description = "取得淘宝订单",
        BlockType = typeof(business.block.TradeBlock))]
    public class TopTradeGetModule : BusinessModule
    {
        protected override void Execute(object context)
        {
            try
            {
                if (context == null || !(context is BusinessModuleExecuteContext))
                {
                    throw new InvalidOperationException("Invalid Context");
                }
                var bizContext = (BusinessModuleExecuteContext)context;
                try
                {
                    OnExecute(bizContext);
                    var results = new Dictionary<string, object>();
                    var result = BusinessModuleExecuteResult.SUCCESS;
                    ITopClient client = new DefaultTopClient(GlobalParameters.TAOBAO_API_URL, GlobalParameters.MIREVO_TAOBAO_APPKEY, GlobalParameters.MIREVO_TAOBAO_APPSECRET);
                    var request = new TradeFullinfoGetRequest();
                    // The platform returns only the listed fields, so each property read below
                    // needs its field named here or it comes back unset.
                    request.Fields = "tid,status,buyer_nick,buyer_message,created,num_iid,num,price,total_fee,post_fee,shipping_type,receiver_name,receiver_state,receiver_city,receiver_district,receiver_address,receiver_zip,receiver_mobile,orders";
                    // A missing "Tid" gives 0L, and a text that is not a number makes
                    // Convert.ToInt64 throw, which ends in OnException.
                    request.Tid = Convert.ToInt64(bizContext.CurrentParameters.GetValueOrDefault("Tid", 0L));
                    // A missing "Session" becomes the empty string and a non-string value becomes
                    // null; either way the call goes out without a usable session.
                    TradeFullinfoGetResponse response = client.Execute(request, bizContext.CurrentParameters.GetValueOrDefault("Session", string.Empty) as string);
                    if (response.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        // The sub-error message is the more specific one and is preferred; ErrMsg
                        // is used only when it is null or empty.
                        results.Add("errorMessage", string.IsNullOrEmpty(response.SubErrMsg) ? response.ErrMsg : response.SubErrMsg);
                    }
                    else
                    {
                        Trade trade = response.Trade;
                        // BuyerWangWang repeats the buyer nick and BuyerQQ is always empty. Only
                        // province, city and district turn null into an empty string; the other
                        // texts may stay null.
                        results.Add("TradeInfo", new TOPSimpleTradeItem
                        {
                            Tid = trade.Tid.ToString(),
                            Buyer = trade.BuyerNick,
                            BuyerWangWang = trade.BuyerNick,
                            BuyerQQ = string.Empty,
                            BuyerMemo = trade.BuyerMessage,
                            Consignee = trade.ReceiverName,
                            Telphone = trade.ReceiverMobile,
                            Province = trade.ReceiverState ?? string.Empty,
                            City = trade.ReceiverCity ?? string.Empty,
                            District = trade.ReceiverDistrict ?? string.Empty,
                            ShortAddress = trade.ReceiverAddress,
                            Zip = trade.ReceiverZip,
                            Num_iid = trade.NumIid.ToString(),
                            Num = (int)trade.Num
                        });
                    }
                    OnExecuted(bizContext, result, results);
                }
                catch (Exception e)
                {
                    OnException(e, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, e.Message), bizContext);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
