/*
 * Runs the UPDOWN shop module: it checks the context, calls OnExecute, fills an ItemUpdownRequest
 * from the current parameters and session, sends it with the current config and passes the outcome
 * to OnExecuted. On an error status the result holds only statusinfo and status. On success it is
 * the response's Fields with the caller's wid added back.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Web;

using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.utils;
using cn.fennonex.desktop.fenxiao.service.protocol.response;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.protocol.request.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;

#endregion

namespace cn.fennonex.desktop.fenxiao.service.business.module.shop {
    [BusinessModule(Name = "UPDOWN",
                    UserLevel = cn.fennonex.desktop.fenxiao.service.model.user.UserLevel.LOGON,
                    Description = "商品上下架",
                    BlockType = typeof(ShopBlock))]
    public class ItemUpdownModule : BusinessModule {
        protected override void Execute(Object context) {
            try {
                // A null or wrong-typed context is thrown and swallowed by the outer catch, so
                // nothing is reported.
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
                    var request = new ItemUpdownRequest();
                    request.AutoApply(mContext.CurrentParameters);
                    // Assigned after AutoApply so the session's userid and token replace any
                    // values in the parameters.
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
                        // wid is read from the parameters only after the request has succeeded.
                        // Add throws if Fields already has a wid key; that exception goes to
                        // OnException, so OnExecuted is skipped even though the request succeeded.
                        objResult.Add("wid", mContext.CurrentParameters["wid"]);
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
