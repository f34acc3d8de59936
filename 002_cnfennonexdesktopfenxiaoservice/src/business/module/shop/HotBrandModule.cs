/*
 * Runs the HOTBRAND shop module. After checking the context and calling OnExecute, it lets
 * WaresJoin adjust the current parameters, fills a HotBrandRequest from them and the session,
 * sends it with the current config and reports through OnExecuted. On an error status the result
 * holds only statusinfo and status. On success it is the response's Fields plus whatever
 * WaresJoin.AddBrandResults adds from the shop list.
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
    [BusinessModule(Name = "HOTBRAND",
                    UserLevel = cn.fennonex.desktop.fenxiao.service.model.user.UserLevel.LOGON,
                    Description = "获取推荐品牌、供货商、轮播图URL",
                    BlockType = typeof(ShopBlock),
                    AllowMultipleInstance = true)]
    public class HotBrandModule : BusinessModule {
        protected override void Execute(Object context) {
            try {
                // An invalid context is thrown and silently caught below, so the module just
                // returns.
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
                    var request = new HotBrandRequest();
                    // ApplyBrand runs before AutoApply so that any change it makes to the
                    // parameters is picked up by the request.
                    WaresJoin.ApplyBrand(mContext.CurrentParameters);
                    request.AutoApply(mContext.CurrentParameters);
                    // Session identity is set after AutoApply, so it replaces any userid or token
                    // taken from the parameters.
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
                        // Runs only on success and receives the same parameters, the result
                        // dictionary about to go to OnExecuted, and rsp.ShopList.
                        WaresJoin.AddBrandResults(mContext.CurrentParameters, objResult, rsp.ShopList);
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
