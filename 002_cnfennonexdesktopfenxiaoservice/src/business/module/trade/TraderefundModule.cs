/*
 * Submits a refund application for a single order. The module is registered as TRADEREFUND in the
 * trade block for logged-on users. When the parameters carry an ApplyRefundRequest under the key
 * request, its values are copied into flat parameter keys before AutoApply fills the
 * TraderefundRequest; otherwise the existing parameters are used as they are. The request then
 * runs with the session's user id and token. Either an error entry built through
 * TradeContractJoin.AddError or the response fields go to OnExecuted, and exceptions go to
 * OnException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.protocol.request.trade;

using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;
using cn.fennonex.desktop.fenxiao.service.model.user;
using FennoNex.Material.ServiceDataContract.Order;

namespace cn.fennonex.desktop.fenxiao.service.business.module.trade
{
    /// <summary>
    /// 单笔订单申请退款
    /// </summary>
    [BusinessModule(Name = "TRADEREFUND",
                    UserLevel = UserLevel.LOGON,
                    BlockType = typeof(TradeBlock),
                    Description = "单笔订单申请退款")]
    public class TraderefundModule : BusinessModule
    {
#region 执行业务
        /// <summary>
        /// 执行业务
        /// </summary>
        /// <param name="context">执行上下文</param>
        protected override void Execute(object context)
        {
            try
            {
                //转换执行上下文
                if (context == null || !(context is BusinessModuleExecuteContext))
                {
                    // The outer catch receives and discards this, so an invalid context produces
                    // no callback at all.
                    throw new InvalidOperationException("Invalid Context");
                }

                BusinessModuleExecuteContext executeContext = (BusinessModuleExecuteContext)context;

                #region Try执行
                try
                {
                    OnExecute(executeContext);

                    Dictionary<string, object> fields = new Dictionary<string, object>();
                    //默认是成功
                    BusinessModuleExecuteResult execResult = BusinessModuleExecuteResult.SUCCESS;

                    //新建请求
                	TraderefundRequest request = new TraderefundRequest();

                    // The refund dialog puts an ApplyRefundRequest under "request".
                    ApplyRefundRequest apply = executeContext.CurrentParameters.GetValueOrDefault("request", null) as ApplyRefundRequest;
                    // The copy comes before AutoApply so the request is built from the overwritten
                    // values. When the request entry is absent or is not an ApplyRefundRequest,
                    // the as cast yields null and the keys are left as they were.
                    if (apply != null)
                    {
                        // Each assignment replaces any value already stored under that key. For
                        // example, a separate orderid parameter is overwritten by apply.OrderId.
                        executeContext.CurrentParameters["orderid"] = apply.OrderId;
                        executeContext.CurrentParameters["paypass"] = apply.Paypwd;
                        executeContext.CurrentParameters["recstate"] = apply.IsReceived;
                        executeContext.CurrentParameters["retstate"] = apply.RefundStatus;
                        executeContext.CurrentParameters["reason"] = apply.RefundReason;
                        executeContext.CurrentParameters["amount"] = apply.RefundAmount;
                        executeContext.CurrentParameters["explain"] = apply.Explain;
                    }
                	//使用参数
                	request.AutoApply(executeContext.CurrentParameters);
                    request.UserId = executeContext.CurrentContext.UserId;
                    request.Token = executeContext.CurrentContext.Token;

                    //执行获得返回
                    var response = request.Execute(executeContext.CurrentConfig);

                    //如果应答有问题
                    if (response.StatusInformation.IsError)
                    {
                        execResult = BusinessModuleExecuteResult.ERROR_STATUS;
                        // Unlike the shop delete and user activation modules, error details go
                        // through TradeContractJoin.AddError with the key name state, rather than
                        // being added as statusinfo and status directly.
                        TradeContractJoin.AddError(fields, response.StatusInformation.Description, response.StatusInformation.StatusCode, "state");
                    }
                    //正常的应答
                    else
                    {
                        fields = response.Fields;
                    }

                    OnExecuted(executeContext, execResult, fields);
                }
                catch (Exception ex)
                {
                    OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), executeContext);
                }
                #endregion
            }
            catch (Exception)
            {
                //多线程中的异常不在这里捕获
            }
        }
        #endregion
    }
}
