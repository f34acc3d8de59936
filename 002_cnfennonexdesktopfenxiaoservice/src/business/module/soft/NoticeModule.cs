/*
 * Fetches notices for a logged-on user through a NoticeRequest and reports them via OnExecuted. An
 * error reply is reported as status fields. A good reply is reported as its own fields plus a
 * GetNoticeListResponse wrapping the notice list. After the report, a reply flagged TokenReset
 * runs the engine's USER LOGOUT module, so the result is handed over before logout starts. A bad
 * context, or an exception escaping OnException, is swallowed by the outer catch.
 */
using System;
using System.Collections.Generic;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.protocol.request.soft;
using cn.fennonex.desktop.fenxiao.service.protocol.response;
using cn.fennonex.desktop.fenxiao.service.protocol.response.soft;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
using FennoNex.Material.ServiceDataContract;
using FennoNex.Material.ServiceDataContract.User;

namespace cn.fennonex.desktop.fenxiao.service.business.module.soft
{
    [BusinessModule(
        Name = "NOTICE",
        UserLevel = UserLevel.LOGON,
        Description = "查看公告信息",
        BlockType = typeof(SoftBlock))]
    public class NoticeModule : BusinessModule
    {
        protected override void Execute(object context)
        {
            try
            {
                if (context == null || !(context is BusinessModuleExecuteContext))
                {
                    throw new InvalidOperationException("Invalid Context");
                }

                BusinessModuleExecuteContext currentContext = (BusinessModuleExecuteContext)context;

                try
                {
                    OnExecute(currentContext);

                    IDictionary<string, object> parameters = new Dictionary<string, object>();

                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;

                    #region MODULE EXECUTE CODE HERE
                    NoticeRequest request = new NoticeRequest();

                    // The session's user id and token are assigned after AutoApply, so they
                    // replace any values AutoApply set for those properties.
                    request.AutoApply(currentContext.CurrentParameters);
                    request.UserId = currentContext.CurrentContext.UserId;
                    request.Token = currentContext.CurrentContext.Token;

                    NoticeResponse response = request.Execute(currentContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        parameters.Add("statusinfo", response.StatusInformation.Description);
                        parameters.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        // From here on, parameters refers to the reply's field dictionary, so the
                        // Add below writes into it. Under the IDictionary contract, an existing
                        // SERVICE_RESPONSE key there makes Add throw, and the call ends in
                        // OnException.
                        parameters = response.Fields;
                        // The List constructor copies the notice references, so later changes to
                        // NoticesList do not alter the reported list. A null NoticesList makes the
                        // constructor throw, which also routes to OnException.
                        parameters.Add(BusinessFieldName.SERVICE_RESPONSE, new GetNoticeListResponse { NoticeInfo = new List<cn.fennonex.desktop.fenxiao.service.model.soft.Notice>(response.NoticesList) });
                    }
                    #endregion

                    OnExecuted(currentContext, result, parameters);

                    // TokenReset is checked whether or not the reply was an error. LOGOUT receives
                    // the engine's shared empty parameter set.
                    if (response.StatusInformation.TokenReset) currentContext.CurrentEngine.Execute("USER", "LOGOUT",
                                                                                                     BusinessEngine.EmptyParameters,
                                                                                                     null);
                }
                catch (Exception ex)
                {
                    OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), currentContext);
                }
            }
            catch(Exception)
            {
            }
        }
    }
}
