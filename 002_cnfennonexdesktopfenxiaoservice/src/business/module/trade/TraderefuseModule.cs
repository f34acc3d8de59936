/*
 * Runs the TRADEREFUSE trade module. It checks the context, calls OnExecute, and copies the order
 * id, payment password and memo out of a refusal object in the parameters into plain parameter
 * keys. It then fills a TraderefuseRequest from those keys and the session, sends it and reports
 * through OnExecuted. On an error status the result is built by TradeContractJoin.AddError instead
 * of the plain statusinfo and status keys. On success it is the response's Fields.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Web;

using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.utils;
using cn.fennonex.desktop.fenxiao.service.protocol.response;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.protocol.request.trade;
using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;
using FennoNex.Material.ServiceDataContract.Order;
#endregion

namespace cn.fennonex.desktop.fenxiao.service.business.module.trade {
    [BusinessModule(Name = "TRADEREFUSE",
                    UserLevel = cn.fennonex.desktop.fenxiao.service.model.user.UserLevel.LOGON,
                    Description = "单笔订单拒绝退款",
                    BlockType = typeof(TradeBlock))]
    public class TraderefuseModule : BusinessModule {
        protected override void Execute(Object context) {
            try {
                // An invalid context is thrown and swallowed by the outer catch, so the call
                // returns without a report.
                if(context == null || !(context is BusinessModuleExecuteContext))
                    throw new InvalidOperationException("Invalid Context");

                var mContext = (BusinessModuleExecuteContext)context;

                // Do pre execute work
                try {
                    OnExecute(mContext);

                    // Initialize
                    var objResult = new Dictionary<string, object>();
                    var execResult = BusinessModuleExecuteResult.SUCCESS;

                    // build and execute request
                    var request = new TraderefuseRequest();
                    // The refund handling dialog puts a DisAgreeApplyRefundRequest or a
                    // DisAgreeRefundRequest under "request".
                    object refuse = mContext.CurrentParameters.GetValueOrDefault("request", null);
                    // The two refusal types expose the memo text under different names, Explain
                    // and Explan, so each is mapped separately. If "request" holds neither type or
                    // is missing, the parameters are left as they are and AutoApply uses whatever
                    // orderid, paypass and memo were already there.
                    if (refuse is DisAgreeApplyRefundRequest)
                    {
                        mContext.CurrentParameters["orderid"] = ((DisAgreeApplyRefundRequest)refuse).OrderId;
                        mContext.CurrentParameters["paypass"] = ((DisAgreeApplyRefundRequest)refuse).PayPwd;
                        mContext.CurrentParameters["memo"] = ((DisAgreeApplyRefundRequest)refuse).Explain;
                    }
                    else if (refuse is DisAgreeRefundRequest)
                    {
                        mContext.CurrentParameters["orderid"] = ((DisAgreeRefundRequest)refuse).OrderId;
                        mContext.CurrentParameters["paypass"] = ((DisAgreeRefundRequest)refuse).PayPwd;
                        mContext.CurrentParameters["memo"] = ((DisAgreeRefundRequest)refuse).Explan;
                    }
                    // AutoApply must come after the mapping above, since it reads the orderid,
                    // paypass and memo just written.
                    request.AutoApply(mContext.CurrentParameters);
                    request.UserId = mContext.CurrentContext.UserId;
                    request.Token = mContext.CurrentContext.Token;
                    var rsp = request.Execute(mContext.CurrentConfig);
                    if(rsp.StatusInformation.IsError)
                    {
                        execResult = BusinessModuleExecuteResult.ERROR_STATUS;
                        // Hands objResult to AddError together with the description, the status
                        // code and the key name "Message".
                        TradeContractJoin.AddError(objResult, rsp.StatusInformation.Description, rsp.StatusInformation.StatusCode, "Message");
                    }
                    else
                    {
                        objResult = rsp.Fields;
                    }

                    OnExecuted(mContext, execResult, objResult);
                } catch(Exception e) {
                    OnException(e, string.Format("Block {0} Module {1} occurred exception {2}",
                                                 ModuleInfo.BlockType, ModuleInfo.Name, e.Message), mContext);
                }
            } catch(Exception) {
            }
        }
    }
}
