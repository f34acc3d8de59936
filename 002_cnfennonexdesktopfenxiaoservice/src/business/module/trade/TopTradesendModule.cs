/*
 * Marks a Taobao trade as shipped by sending the company code and waybill number through a
 * LogisticsOnlineSendRequest with the user's session. A DefaultTopClient is built on each call
 * from the app key and secret in GlobalParameters. The outcome comes back in "sendresult", with
 * the platform's error text under "statusinfo" when the call fails.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.trade
{
    using System;
    using System.Collections.Generic;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.utils;
    using Top.Api;
    using Top.Api.Request;
    using Top.Api.Response;

    /// <summary>
    /// 把平台订单的物流信息发到淘宝（淘宝订单标为已发货）：参数 "tid"（淘宝交易号）、"companycode"、
    /// "outsid"、"session"（淘宝会话）；结果 "sendresult"（bool），未发出时 "statusinfo" 为原因.
    /// </summary>
    [BusinessModuleAttribute(Name = "TOP_TRADESEND", UserLevel = UserLevel.LOGON,
        Description = "淘宝订单发货",
        BlockType = typeof(business.block.TradeBlock))]
    public class TopTradesendModule : BusinessModule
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
                    IDictionary<string, object> parameters = bizContext.CurrentParameters;
                    var results = new Dictionary<string, object>();
                    ITopClient client = new DefaultTopClient(GlobalParameters.TAOBAO_API_URL, GlobalParameters.MIREVO_TAOBAO_APPKEY, GlobalParameters.MIREVO_TAOBAO_APPSECRET);
                    var request = new LogisticsOnlineSendRequest();
                    // A missing "tid" gives 0, and a non-numeric text makes Convert.ToInt64 throw,
                    // so the run ends in OnException.
                    request.Tid = Convert.ToInt64(parameters.GetValueOrDefault("tid", 0));
                    request.CompanyCode = parameters.GetValueOrDefault("companycode", null) as string;
                    request.OutSid = parameters.GetValueOrDefault("outsid", null) as string;
                    // A missing or non-string "session" reaches the client as null.
                    LogisticsOnlineSendResponse response = client.Execute(request, parameters.GetValueOrDefault("session", null) as string);
                    if (response.IsError)
                    {
                        results.Add("sendresult", false);
                        results.Add("statusinfo", string.IsNullOrEmpty(response.SubErrMsg) ? response.ErrMsg : response.SubErrMsg);
                    }
                    else
                    {
                        // When the call has no error, "sendresult" is the platform's own success
                        // flag, so it can still be false.
                        results.Add("sendresult", response.Shipping.IsSuccess);
                    }
                    // The module result is SUCCESS even when the platform reports an error, so
                    // callers must read "sendresult" to learn whether the trade was shipped.
                    OnExecuted(bizContext, BusinessModuleExecuteResult.SUCCESS, results);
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
