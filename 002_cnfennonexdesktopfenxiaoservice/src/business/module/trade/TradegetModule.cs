/*
 * Fetches the details of one order for a logged-on user and reports the outcome through the
 * module's events. Execute checks the context and raises OnExecute. It then copies the ids from a
 * screen's GetOrderInfoRequest into the shared parameter dictionary and builds a TradegetRequest
 * from those parameters plus the session's user id and token. It sends the request with the
 * current config. An error status becomes ERROR_STATUS with error fields; otherwise the response
 * fields, plus a converted order info under "responseItem", go to OnExecuted.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.trade
{
    using System;
    using System.Collections.Generic;
    using FennoNex.Material.ServiceDataContract.Order;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.trade;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;
    using cn.fennonex.desktop.fenxiao.service.business;
    
    /// <summary>
    /// 查看单笔订单详情模块，BlockType为 TradeBlock；
    /// </summary>
    [BusinessModuleAttribute(Name = "TRADEGET", UserLevel = UserLevel.LOGON,
        Description = "查看单笔订单详情",
        BlockType=typeof(business.block.TradeBlock))]
    public class TradegetModule : business.module.BusinessModule
    {
        /// <summary>
        /// 执行操作
        /// </summary>
        /// <param name="context">BusinessModuleExecuteContext 实例</param>
        protected override void Execute(object context)
        {
            try
            {
                // A null or wrongly typed context throws here, but the outer empty catch swallows
                // it, so no event at all is raised for it.
                if (context == null || !(context is BusinessModuleExecuteContext))
                {
                    throw new System.InvalidOperationException("Invalid Context");
                }

                // Context
                BusinessModuleExecuteContext bizContext = (BusinessModuleExecuteContext)context;

                try
                {
                    // OnExecute
                    this.OnExecute(bizContext);

                    Dictionary<string, object> fields = new Dictionary<string, object>();
                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;

                    // Do execute
                    TradegetRequest request = new TradegetRequest();
                    // The screens put a GetOrderInfoRequest under "requestItem".
                    GetOrderInfoRequest item = bizContext.CurrentParameters.GetValueOrDefault("requestItem", null) as GetOrderInfoRequest;
                    if (item != null)
                    {
                        // These writes change the context's own parameter dictionary, and they
                        // must come before AutoApply so the request picks the ids up.
                        bizContext.CurrentParameters["orderid"] = TradeContractJoin.Text(item.OrderId);
                        bizContext.CurrentParameters["tid"] = TradeContractJoin.Text(item.TaobaoOrderId);
                    }
                    request.AutoApply(bizContext.CurrentParameters);
                    // User id and token are assigned after AutoApply, so they win over anything
                    // AutoApply set on those properties.
                    request.UserId = bizContext.CurrentContext.UserId;
                    request.Token = bizContext.CurrentContext.Token;

                    var response = request.Execute(bizContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        TradeContractJoin.AddError(fields, response.StatusInformation.Description, response.StatusInformation.StatusCode, "message");
                    }
                    else
                    {
                        // On success the response's own Fields dictionary is reused;
                        // Dictionary.Add throws if it already has a "responseItem" key, and the
                        // inner catch then reports that through OnException.
                        fields = response.Fields;
                        fields.Add("responseItem", new GetOrderInfoResponse { orderInfo = TradeContractJoin.ToOrderInfo(response) });
                    }

                    // OnExecuted
                    OnExecuted(bizContext, result, fields);
                }
                catch (System.Exception ex)
                {
                    // Any failure after the context check, such as a send or conversion error,
                    // goes to OnException with the block type and module name instead of
                    // OnExecuted.
                    this.OnException(ex,
                        string.Format("Block {0} Module {1} occurred exception {2}",
                            this.ModuleInfo.BlockType, this.ModuleInfo.Name, ex.Message), 
                        bizContext);
                }
            }
            catch (System.Exception)
            {

            }
        }
    }
}
