/*
 * Fetches the refund record of one order and turns it into the screens' refund contract. Execute
 * takes the order id from whichever dialog request object is in the parameters, fills a
 * GettraderfRequest from the parameters and the caller's session, and runs it. On success the
 * response's fields are passed on with a GetRefundInfoResponse added under "responseItem". On
 * failure TradeContractJoin.AddError fills the status keys plus "Message" and "message". A valid
 * context ends in OnExecuted, or in OnException when a step throws.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;

using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.protocol.request.trade;
using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;
using FennoNex.Material.DomainModule.Order;
using FennoNex.Material.ServiceDataContract.Order;
#endregion

namespace cn.fennonex.desktop.fenxiao.service.business.module.trade {
    [BusinessModule(Name = "GETTRADERF",
                    UserLevel = cn.fennonex.desktop.fenxiao.service.model.user.UserLevel.LOGON,
                    Description = "查看订单的退款单",
                    BlockType = typeof(TradeBlock))]
    public class GettraderfModule : BusinessModule {
        /// <summary>
        /// Runs the request with the caller's user id and token. Any exception here is swallowed
        /// by the outer catch, so a bad context ends without a result.
        /// </summary>
        protected override void Execute(Object context) {
            try {
                if(context == null || !(context is BusinessModuleExecuteContext))
                    throw new InvalidOperationException("Invalid Context");

                var mContext = (BusinessModuleExecuteContext)context;

                try {
                    OnExecute(mContext);

                    var objResult = new Dictionary<string, object>();
                    var execResult = BusinessModuleExecuteResult.SUCCESS;

                    var request = new GettraderfRequest();
                    // The details dialog puts a GetRefundInfoRequest under "requestItem", the leave
                    // message dialog under "trade.GetTradeRF".
                    GetRefundInfoRequest refund = (mContext.CurrentParameters.GetValueOrDefault("requestItem", null)
                        ?? mContext.CurrentParameters.GetValueOrDefault("trade.GetTradeRF", null)) as GetRefundInfoRequest;
                    // A request object found under either key overrides any "orderid" already in
                    // the parameters; when neither key holds a GetRefundInfoRequest, the existing
                    // "orderid" is used unchanged.
                    if (refund != null)
                    {
                        mContext.CurrentParameters["orderid"] = refund.OrderId;
                    }
                    // Called after the override above, so the order id written there is among the
                    // parameters it reads.
                    request.AutoApply(mContext.CurrentParameters);
                    // Set after AutoApply, so the session's user id and token replace whatever
                    // AutoApply put in these properties.
                    request.UserId = mContext.CurrentContext.UserId;
                    request.Token = mContext.CurrentContext.Token;
                    var rsp = request.Execute(mContext.CurrentConfig);
                    if(rsp.StatusInformation.IsError)
                    {
                        execResult = BusinessModuleExecuteResult.ERROR_STATUS;
                        TradeContractJoin.AddError(objResult, rsp.StatusInformation.Description, rsp.StatusInformation.StatusCode, "Message", "message");
                    }
                    else
                    {
                        objResult = rsp.Fields;
                        // Dictionary.Add throws if the response fields already hold
                        // "responseItem"; that exception goes to OnException and nothing is sent
                        // through OnExecuted. Addtime goes through TradeContractJoin.Time, so a
                        // time that fails to parse, such as "0", becomes DateTime.MinValue.
                        objResult.Add("responseItem", new GetRefundInfoResponse
                        {
                            RefundInfo = new RefundInfo
                            {
                                OrderId = rsp.Orderid.ToString(), RefundType = rsp.Rftype, Status = rsp.Rfstatus, RefundReason = rsp.Reason,
                                RefundAmount = rsp.Amount, Explain = rsp.Explain, Addtime = TradeContractJoin.Time(rsp.Addtime)
                            }
                        });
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
