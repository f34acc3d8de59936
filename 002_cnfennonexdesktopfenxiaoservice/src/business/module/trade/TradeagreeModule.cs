using System;
using System.Collections.Generic;
using cn.fennonex.desktop.fenxiao.service.protocol.request;
using cn.fennonex.desktop.fenxiao.service.protocol.response;
using cn.fennonex.desktop.fenxiao.service.protocol;
using cn.fennonex.desktop.fenxiao.service.utils.config;
using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;
using cn.fennonex.desktop.fenxiao.service.protocol.request.trade;
using cn.fennonex.desktop.fenxiao.service.model.user;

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
                    // Only the caller's parameters are applied; no token or user id is taken from
                    // the context here.
                    request.AutoApply(exeContext.CurrentParameters);

                    var response = request.Execute(exeContext.CurrentConfig);
                    // On an error status the result dictionary stays empty, so the caller gets
                    // ERROR_STATUS with no status code or description.
                    if (response.StatusInformation.IsError)
                    {
                        resultMessage = BusinessModuleExecuteResult.ERROR_STATUS;
                    }
                    else
                    {
                        resultParameters = response.Fields;
                    }
                    // Raised for both success and error status, so callers must check the result
                    // value.
                    OnExecuted(exeContext, resultMessage, resultParameters);
                }
                catch (Exception e)
                {
                    // A thrown exception bypasses OnExecuted and is reported only as an exception
                    // event.
                    OnException(e, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, e.Message), exeContext);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
