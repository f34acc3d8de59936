/*
 * Queries the service with a HotStuffRequest for the shop block. It fills the request from the
 * caller's parameters plus the context's user id and token, sends it with the current config, and
 * reports the outcome through OnExecuted. A service error gives ERROR_STATUS with statusinfo and
 * status entries; otherwise the response fields are the result.
 */
using System;
using System.Collections.Generic;
using cn.fennonex.desktop.fenxiao.service.protocol.request;
using cn.fennonex.desktop.fenxiao.service.protocol.response;
using cn.fennonex.desktop.fenxiao.service.protocol;
using cn.fennonex.desktop.fenxiao.service.utils.config;
using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.request.shop;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.business.block;

namespace cn.fennonex.desktop.fenxiao.service.business.module.shop
{
    /// <summary>
    /// 查询推荐商品
    /// </summary>
    [BusinessModule(Name = "HOTSTUFF", UserLevel = UserLevel.LOGON, Description = "查询推荐商品", BlockType = typeof(ShopBlock), AllowMultipleInstance = true)]
    public class HotStuffModule : BusinessModule
    {
        protected override void Execute(object context)
        {
            try
            {
                BusinessModuleExecuteContext exeContext;
                // Only a BusinessModuleExecuteContext is accepted. Anything else throws here and
                // ends in the outer catch, without OnExecute or OnException being raised.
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
                    var request = new HotStuffRequest();
                    // Parameters are applied as given, with no mapping step. UserId and Token are
                    // assigned afterwards, so the context values win over any such entries.
                    request.AutoApply(exeContext.CurrentParameters);
                    request.UserId = exeContext.CurrentContext.UserId;
                    request.Token = exeContext.CurrentContext.Token;
                    var response = request.Execute(exeContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        resultMessage = BusinessModuleExecuteResult.ERROR_STATUS;
                        resultParameters.Add("statusinfo", response.StatusInformation.Description);
                        resultParameters.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        // On success the empty dictionary is replaced by the response's own Fields
                        // object.
                        resultParameters = response.Fields;
                    }
                    OnExecuted(exeContext, resultMessage, resultParameters);
                }
                catch (Exception e)
                {
                    // Failures from the request or from event handlers are reported together with
                    // the execute context. ModuleInfo.BlockType is formatted as the block's full
                    // type name.
                    OnException(e, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, e.Message), exeContext);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
