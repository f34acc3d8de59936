/*
 * Lists the trades a Taobao shop has sold, one page at a time, through a TradesSoldGetRequest with
 * the user's session. Filters and paging come from the parameters, with defaults where they are
 * missing. A DefaultTopClient is built on each call from GlobalParameters. On success the page of
 * trades and the total count are returned; on error the result is ERROR_STATUS with the platform's
 * message.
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
    /// 淘宝店铺卖出的交易：参数 "session"（淘宝会话）、"status"（淘宝交易状态，空为全部）、"pageno"、
    /// "pagesize"、"starttime"、"endtime"（DateTime）；结果 "response"（List&lt;Top.Api.Domain.Trade&gt;）
    /// 与 "response_totalcount"，出错时 "statusinfo".
    /// </summary>
    [BusinessModuleAttribute(Name = "TOP_TRADESOLDGET", UserLevel = UserLevel.LOGON,
        Description = "淘宝卖出的交易",
        BlockType = typeof(business.block.TradeBlock))]
    public class TopTradesoldgetModule : BusinessModule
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
                    var result = BusinessModuleExecuteResult.SUCCESS;
                    ITopClient client = new DefaultTopClient(GlobalParameters.TAOBAO_API_URL, GlobalParameters.MIREVO_TAOBAO_APPKEY, GlobalParameters.MIREVO_TAOBAO_APPSECRET);
                    var request = new TradesSoldGetRequest();
                    // Only the named fields are filled in the returned Top.Api.Domain.Trade
                    // objects, so readers of "response" must not rely on any other field.
                    request.Fields = "tid,status,title,created,pic_path,num_iid,price,num,total_fee,post_fee,shipping_type,buyer_nick,buyer_message,receiver_name,receiver_state,receiver_city,receiver_district,receiver_address,receiver_zip,receiver_mobile,orders";
                    // Becomes null when "status" is missing or is not a string.
                    request.Status = parameters.GetValueOrDefault("status", null) as string;
                    // Missing values default to page 1 and 20 per page, and a non-numeric text
                    // makes Convert.ToInt64 throw into OnException.
                    request.PageNo = Convert.ToInt64(parameters.GetValueOrDefault("pageno", 1));
                    request.PageSize = Convert.ToInt64(parameters.GetValueOrDefault("pagesize", 20));
                    // The "as DateTime?" cast turns a missing value, or any value that is not a
                    // DateTime (a date text, for example), into null.
                    request.StartCreated = parameters.GetValueOrDefault("starttime", null) as DateTime?;
                    request.EndCreated = parameters.GetValueOrDefault("endtime", null) as DateTime?;
                    TradesSoldGetResponse response = client.Execute(request, parameters.GetValueOrDefault("session", null) as string);
                    if (response.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        results.Add("statusinfo", string.IsNullOrEmpty(response.SubErrMsg) ? response.ErrMsg : response.SubErrMsg);
                    }
                    else
                    {
                        // Trades and TotalResults are stored as the platform returned them. With
                        // 45 trades in all and a pagesize of 20, page 3 holds 5 trades while
                        // "response_totalcount" stays 45.
                        results.Add("response", response.Trades);
                        results.Add("response_totalcount", response.TotalResults);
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
