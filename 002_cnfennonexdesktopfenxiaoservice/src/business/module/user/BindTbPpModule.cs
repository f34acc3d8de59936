/*
 * Sends a BindTbPpRequest for the user block. A BindTaobaoOrPaipaiRequest under the service input
 * entry has its shop type, shop name and pay password copied into the parameter dictionary before
 * AutoApply; otherwise the parameters are used as passed. The context's token and user id are set
 * last. On a service error the result carries the description twice, under statusinfo and
 * USER_BINDTBPP_RESPONSE_MESSAGE, plus the status code.
 */
using System;
using System.Collections.Generic;
using cn.fennonex.desktop.fenxiao.service.protocol.request;
using cn.fennonex.desktop.fenxiao.service.protocol.response;
using cn.fennonex.desktop.fenxiao.service.protocol;
using cn.fennonex.desktop.fenxiao.service.utils.config;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
using cn.fennonex.desktop.fenxiao.service.protocol.request.user;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.business.block;
using FennoNex.Material.ServiceDataContract;
using FennoNex.Material.ServiceDataContract.User;

namespace cn.fennonex.desktop.fenxiao.service.business.module.user
{
    /// <summary>
    /// 绑定(修改)淘宝拍拍接口
    /// </summary>
    [BusinessModule(Name = "BINDTBPP", UserLevel = UserLevel.LOGON, Description = "绑定(修改)淘宝拍拍接口", BlockType = typeof(UserBlock))]
    public class BindTbPpModule : BusinessModule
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
                    // The as cast gives null for a missing entry or any other type, which leaves
                    // the parameters untouched.
                    var bind = exeContext.CurrentParameters.GetValueOrDefault(BusinessFactor.SERVICE_INPUT, null) as BindTaobaoOrPaipaiRequest;
                    if (bind != null)
                    {
                        // Written through the indexer, so these values replace any type, name or
                        // paypwd entries already present.
                        exeContext.CurrentParameters["type"] = bind.DestShopType;
                        exeContext.CurrentParameters["name"] = bind.ShopName;
                        exeContext.CurrentParameters["paypwd"] = bind.Paypwd;
                    }
                    var request = new BindTbPpRequest();
                    request.AutoApply(exeContext.CurrentParameters);
                    // Set after AutoApply, so the context's token and user id take precedence over
                    // parameter entries.
                    request.Token = exeContext.CurrentContext.Token;
                    request.UserId = exeContext.CurrentContext.UserId;
                    var response = request.Execute(exeContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        resultMessage = BusinessModuleExecuteResult.ERROR_STATUS;
                        resultParameters.Add("statusinfo", response.StatusInformation.Description);
                        resultParameters.Add("status", response.StatusInformation.StatusCode);
                        resultParameters.Add("USER_BINDTBPP_RESPONSE_MESSAGE", response.StatusInformation.Description);
                    }
                    else
                    {
                        // On success the response Fields object itself becomes the result.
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
