/*
 * Lists the messages left on an order's refund and maps them to the screens' refund contract. The
 * order id is taken from a GetMessageInfoListRequest under "request" when one is there. A
 * TraderflistRequest is then filled from the parameters and the caller's session, and run. On
 * success the response fields gain a GetMessageInfoListResponse under "response". On failure
 * AddError fills the status keys plus "Message" and "message".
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
    [BusinessModule(Name = "TRADERFLIST",
                    UserLevel = cn.fennonex.desktop.fenxiao.service.model.user.UserLevel.LOGON,
                    Description = "查询退款单的留言",
                    BlockType = typeof(TradeBlock))]
    public class TraderflistModule : BusinessModule {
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

                    var request = new TraderflistRequest();
                    // The refund dialogs put a GetMessageInfoListRequest under "request".
                    GetMessageInfoListRequest list = mContext.CurrentParameters.GetValueOrDefault("request", null) as GetMessageInfoListRequest;
                    // Without a GetMessageInfoListRequest, the existing "orderid" parameter is
                    // used unchanged.
                    if (list != null)
                    {
                        mContext.CurrentParameters["orderid"] = list.OrderId;
                    }
                    // Runs after the override, so request.Orderid, which is read again below for
                    // every row, holds the id written above.
                    request.AutoApply(mContext.CurrentParameters);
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
                        // Add throws if the fields already hold "response", and the run then ends
                        // in OnException.
                        objResult.Add("response", new GetMessageInfoListResponse
                        {
                            RefundInfoList = (rsp.Messages ?? new System.Collections.ObjectModel.ObservableCollection<model.trade.TradeMessageItem>())
                                .Select(m => new RefundInfo { OrderId = request.Orderid, UserName = m.UserName, Explain = m.Content, Addtime = TradeContractJoin.Time(m.Addtime) })
                                .ToList()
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
