/*
 * Sends a TradeagreeRequest for the trade block. The order id and pay password of a
 * refund-agreement contract found under "request" are copied into the parameter dictionary. The
 * request is then filled from that dictionary and given the context's user id and token. A service
 * error becomes ERROR_STATUS, with the error written by TradeContractJoin.AddError; otherwise the
 * response fields are the result.
 */
using System;
using System.Collections.Generic;
using cn.fennonex.desktop.fenxiao.service.protocol.request;
using cn.fennonex.desktop.fenxiao.service.protocol.response;
using cn.fennonex.desktop.fenxiao.service.protocol;
using cn.fennonex.desktop.fenxiao.service.utils.config;
using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;
using cn.fennonex.desktop.fenxiao.service.protocol.request.trade;
using cn.fennonex.desktop.fenxiao.service.model.user;
using FennoNex.Material.ServiceDataContract.Order;

namespace cn.fennonex.desktop.fenxiao.service.business.module.trade
{
    /// <summary>
    /// 单笔订单同意退款
    /// </summary>
    [BusinessModule(Name = "TRADEAGREE", UserLevel = UserLevel.LOGON, Description = "单笔订单同意退款", BlockType = typeof(block.TradeBlock))]
    public class TradeagreeModule : BusinessModule
    {
        protected override void Execute(object context)
        {
            try
            {
                BusinessModuleExecuteContext exeContext;
                // Any other context type throws here and ends in the outer catch with no event
                // raised.
                if (context != null && context is BusinessModuleExecuteContext)
                {
                    exeContext = (BusinessModuleExecuteContext)context;
                }
                else
                {
                    throw new InvalidOperationException("Invalid Context");
                }
                try
                {
                    OnExecute(exeContext);
                    Dictionary<string, object> resultParameters = new Dictionary<string, object>();
                    BusinessModuleExecuteResult resultMessage = BusinessModuleExecuteResult.SUCCESS;
                    var request = new TradeagreeRequest();
                    // The refund handling dialogs put an AgreeRefundRequest or an
                    // AgreeApplyRefundRequest under "request".
                    object agree = exeContext.CurrentParameters.GetValueOrDefault("request", null);
                    // If "request" holds neither contract type, nothing is copied and the
                    // parameters reach AutoApply unchanged.
                    if (agree is AgreeRefundRequest)
                    {
                        // The indexer adds or overwrites orderid and paypass, so the contract's
                        // values win over any the caller passed under those keys.
                        exeContext.CurrentParameters["orderid"] = ((AgreeRefundRequest)agree).OrderId;
                        exeContext.CurrentParameters["paypass"] = ((AgreeRefundRequest)agree).PayPwd;
                    }
                    else if (agree is AgreeApplyRefundRequest)
                    {
                        exeContext.CurrentParameters["orderid"] = ((AgreeApplyRefundRequest)agree).OrderId;
                        exeContext.CurrentParameters["paypass"] = ((AgreeApplyRefundRequest)agree).PayPwd;
                    }
                    request.AutoApply(exeContext.CurrentParameters);
                    // Assigned after AutoApply, so the context's user id and token take precedence
                    // over parameter entries with those names.
                    request.UserId = exeContext.CurrentContext.UserId;
                    request.Token = exeContext.CurrentContext.Token;

                    var response = request.Execute(exeContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        resultMessage = BusinessModuleExecuteResult.ERROR_STATUS;
                        // Here the error goes through TradeContractJoin.AddError with a "Message"
                        // argument, instead of the fixed statusinfo and status keys the other
                        // modules add.
                        TradeContractJoin.AddError(resultParameters, response.StatusInformation.Description, response.StatusInformation.StatusCode, "Message");
                    }
                    else
                    {
                        resultParameters = response.Fields;
                    }
                    OnExecuted(exeContext, resultMessage, resultParameters);
                }
                catch (Exception e)
                {
                    // Request and handler failures are reported with the execute context;
                    // ModuleInfo.BlockType is formatted as the full type name.
                    OnException(e, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, e.Message), exeContext);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
