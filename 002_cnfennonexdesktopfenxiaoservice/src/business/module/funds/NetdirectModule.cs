/*
 * Runs the NETDIRECT funds module in one pass: it checks the context, calls OnExecute, fills and
 * sends a NetdirectRequest, then passes a result code and a dictionary to OnExecuted. The request
 * takes its fields from the current parameters and session and is sent with the current config. On
 * an error status the dictionary carries only statusinfo and status; otherwise it is the
 * response's Fields.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Web;

using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.utils;
using cn.fennonex.desktop.fenxiao.service.protocol.response;
using cn.fennonex.desktop.fenxiao.service.protocol.request.funds;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.protocol.response.funds;

#endregion

namespace cn.fennonex.desktop.fenxiao.service.business.module.funds {
    [BusinessModule(Name = "NETDIRECT",
                    UserLevel = cn.fennonex.desktop.fenxiao.service.model.user.UserLevel.LOGON,
                    Description = "用支付宝为平台储值",
                    BlockType = typeof(FundsBlock))]
    public class NetdirectModule : BusinessModule {
        /// <summary>
        /// Bank top-up request; the signed-in identity wins over any userid or token in the parameters.
        /// </summary>
        protected override void Execute(Object context) {
            try {
                // A null or foreign context throws here, and the outer catch swallows it, so
                // neither OnExecuted nor OnException runs.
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
                    var request = new NetdirectRequest();
                    request.AutoApply(mContext.CurrentParameters);
                    // These two assignments must stay after AutoApply; placed before it, values
                    // from the parameters could overwrite them.
                    request.UserId = mContext.CurrentContext.UserId;
                    request.Token = mContext.CurrentContext.Token;
                    var rsp = request.Execute(mContext.CurrentConfig);
                    if(rsp.StatusInformation.IsError)
                    {
                        execResult = BusinessModuleExecuteResult.ERROR_STATUS;
                        objResult.Add("statusinfo", rsp.StatusInformation.Description);
                        objResult.Add("status", rsp.StatusInformation.StatusCode);
                    }
                    else
                    {
                        objResult = rsp.Fields;
                    }

                    OnExecuted(mContext, execResult, objResult);
                } catch(Exception e) {
                    // Any failure from OnExecute onward, including the request itself, ends here
                    // instead of in OnExecuted; the message reads like "Block X Module NETDIRECT
                    // occurred exception ...".
                    OnException(e, string.Format("Block {0} Module {1} occurred exception {2}",
                                                 ModuleInfo.BlockType, ModuleInfo.Name, e.Message), mContext);
                }
            } catch(Exception) {
            }
        }
    }
}
