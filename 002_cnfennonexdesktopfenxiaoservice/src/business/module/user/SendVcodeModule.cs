/*
 * Sends a SendVcodeRequest for the user block at UserLevel.NORMAL. A service-contract
 * SendVcodeRequest under the service input entry has its user name, send type and recipient copied
 * into the parameters before AutoApply. No user id or token is set, so the request carries only
 * what the parameters supply. Errors become ERROR_STATUS with statusinfo and status entries;
 * otherwise the response fields are the result.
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

namespace cn.fennonex.desktop.fenxiao.service.business.module.user
{
    /// <summary>
    /// 找回登录支付密码（发送验证码）
    /// </summary>
    [BusinessModule(Name = "SENDVCODE", UserLevel = UserLevel.NORMAL, Description = "找回登录支付密码（发送验证码）", BlockType = typeof(UserBlock))]
    public class SendVcodeModule : BusinessModule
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
                    var request = new SendVcodeRequest();
                    // The fully qualified name picks the service-contract type, distinct from the
                    // protocol SendVcodeRequest created above. The as cast yields null for
                    // anything else, leaving the parameters as passed.
                    var send = exeContext.CurrentParameters.GetValueOrDefault(BusinessFactor.SERVICE_INPUT, null) as FennoNex.Material.ServiceDataContract.User.SendVcodeRequest;
                    if (send != null)
                    {
                        // Indexer writes replace any username, mtype or recipient entries already
                        // in the parameters.
                        exeContext.CurrentParameters["username"] = send.UserName;
                        exeContext.CurrentParameters["mtype"] = send.SendType;
                        exeContext.CurrentParameters["recipient"] = send.Recipient;
                    }
                    request.AutoApply(exeContext.CurrentParameters);

                    var response = request.Execute(exeContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        resultMessage = BusinessModuleExecuteResult.ERROR_STATUS;
                        resultParameters.Add("statusinfo", response.StatusInformation.Description);
                        resultParameters.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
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
