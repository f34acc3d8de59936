/*
 * Saves the Taobao seller details the user has authorised. Execute copies the detail from an
 * AddUserTaobaoInfoRequest under BusinessFactor.SERVICE_INPUT into the "detail" parameter. It then
 * fills an AddTaobaoInfoRequest from the parameters and the caller's session, and runs it. Only
 * errors produce result entries; success returns an empty dictionary.
 */
using System;
using System.Collections.Generic;
using cn.fennonex.desktop.fenxiao.service.protocol.request.user;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.business.block;
using FennoNex.Material.ServiceDataContract;

namespace cn.fennonex.desktop.fenxiao.service.business.module.user
{
    /// <summary>
    /// 保存用户授权的淘宝卖家信息（淘宝授权对话框在取得会话后调用）
    /// </summary>
    [BusinessModule(Name = "ADDTAOBAOINFO", UserLevel = UserLevel.LOGON, Description = "保存淘宝卖家信息", BlockType = typeof(UserBlock))]
    public class AddTaobaoInfoModule : BusinessModule
    {
        protected override void Execute(object context)
        {
            try
            {
                if (context == null || !(context is BusinessModuleExecuteContext))
                {
                    throw new InvalidOperationException("Invalid Context");
                }
                var exeContext = (BusinessModuleExecuteContext)context;
                try
                {
                    OnExecute(exeContext);
                    var resultParameters = new Dictionary<string, object>();
                    BusinessModuleExecuteResult resultMessage = BusinessModuleExecuteResult.SUCCESS;
                    var info = exeContext.CurrentParameters.GetValueOrDefault(BusinessFactor.SERVICE_INPUT, null) as FennoNex.Material.ServiceDataContract.User.AddUserTaobaoInfoRequest;
                    // Without that request object, an existing "detail" parameter is sent as
                    // given. With one, it is overwritten even when UserDetail is null.
                    if (info != null)
                    {
                        exeContext.CurrentParameters["detail"] = info.UserDetail;
                    }
                    var request = new AddTaobaoInfoRequest();
                    // Called after the copy, so "detail" is among the parameters it reads.
                    request.AutoApply(exeContext.CurrentParameters);
                    // Set after AutoApply, so the session's token and user id take the place of
                    // whatever it put in these properties.
                    request.Token = exeContext.CurrentContext.Token;
                    request.UserId = exeContext.CurrentContext.UserId;
                    var response = request.Execute(exeContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        resultMessage = BusinessModuleExecuteResult.ERROR_STATUS;
                        // On failure the status text and code go under "statusinfo" and "status",
                        // with ERROR_STATUS as the result.
                        resultParameters.Add("statusinfo", response.StatusInformation.Description);
                        resultParameters.Add("status", response.StatusInformation.StatusCode);
                    }
                    // On success nothing from the response is passed on, so callers learn only
                    // that the save succeeded.
                    OnExecuted(exeContext, resultMessage, resultParameters);
                }
                catch (Exception e)
                {
                    OnException(e, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, e.Message), exeContext);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
