/*
 * Logs a user on for the LOGON command of the user block. Credentials come either from a typed
 * LoginRequest or from plain username and password parameters. They are sent, with the configured
 * version, as a UserLogonRequest. On success, the returned token, user id and level, plus the user
 * name, are stored in the shared session context, the engine is refreshed, and a password digest
 * is added to the reply. On failure, an error status is returned, and a LOGOUT is first run
 * through the engine when the response asks for a token reset.
 */
using System;
using System.Collections.Generic;
using System.Web.Security;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.protocol.request.user;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
using FennoNex.Material.ServiceDataContract;
using FennoNex.Material.ServiceDataContract.User;
namespace cn.fennonex.desktop.fenxiao.service.business.module.user
{
    [BusinessModuleAttribute(
      Name = "LOGON",
      UserLevel = UserLevel.NORMAL,
      Description = "用户登录",
      BlockType = typeof(UserBlock))]
    public class UserLogonModule : BusinessModule
    {
        protected override void Execute(object context)
        {
            try
            {

                if (context == null || (!(context is BusinessModuleExecuteContext)))
                    throw new InvalidOperationException("Invalid Context");

                BusinessModuleExecuteContext executeContext = (BusinessModuleExecuteContext)context;

                try
                {
                    OnExecute(executeContext);
                    Dictionary<string, object> responseFields = new Dictionary<string, object>();
                    BusinessModuleExecuteResult executeResult = BusinessModuleExecuteResult.SUCCESS;
                    UserLogonRequest userLogonRequest = new UserLogonRequest();
                    // A typed LoginRequest found under USER_LOGON_REQUEST has its name and
                    // password copied into the parameter map before AutoApply, overwriting any
                    // plain values.
                    LoginRequest loginRequest = executeContext.CurrentParameters.GetValueOrDefault(BusinessFieldName.USER_LOGON_REQUEST, null) as LoginRequest;
                    if (loginRequest != null)
                    {
                        executeContext.CurrentParameters["username"] = loginRequest.UserName;
                        executeContext.CurrentParameters["password"] = loginRequest.LoginPwd;
                    }
                    userLogonRequest.AutoApply(executeContext.CurrentParameters);
                    // Assigned after AutoApply, so the configured VERSION always replaces a
                    // version supplied by the caller.
                    userLogonRequest.Version = executeContext.CurrentConfig.VERSION;
                    UserLogonResponse userLogonResponse = userLogonRequest.Execute(executeContext.CurrentConfig);
                    if (userLogonResponse.StatusInformation.IsError)
                    {
                        executeResult = BusinessModuleExecuteResult.ERROR_STATUS;
                        if (userLogonResponse.StatusInformation.TokenReset)
                        {
                            // Runs the user block's LOGOUT through the same engine, with the same
                            // parameters and executor, before the error fields are filled.
                            executeContext.CurrentEngine.Execute("USER", "LOGOUT", executeContext.CurrentParameters, executeContext.CurrentExecutor);
                        }
                        responseFields.Add("statusinfo", userLogonResponse.StatusInformation.Description);
                        responseFields.Add("status", userLogonResponse.StatusInformation.StatusCode);
                    }
                    else
                    {
                        // The session is filled before RefreshEngine, so a refresh that reads the
                        // context sees the logged-on user.
                        executeContext.CurrentContext.Token = userLogonResponse.Token;
						executeContext.CurrentContext.UserId = userLogonResponse.UserId;
                        executeContext.CurrentContext.UserLevelInt = userLogonResponse.UserLevel;
                        executeContext.CurrentContext.UserName = userLogonRequest.UserName;
                        responseFields = userLogonResponse.Fields;
                        executeContext.CurrentEngine.RefreshEngine();
                        // A caller-supplied passwordmd5 is echoed back. Otherwise the plain
                        // password is MD5-hashed to 32 uppercase hex characters, and Substring(8,
                        // 16) keeps characters 8 through 23. Dictionary.Add throws if the response
                        // fields already hold this key, and the catch below passes that to
                        // OnException.
                        if (executeContext.CurrentParameters.ContainsKey("passwordmd5"))
                        {
                            responseFields.Add("passwordmd5", executeContext.CurrentParameters["passwordmd5"]);
                        }
                        else
                        {
                            responseFields.Add("passwordmd5", FormsAuthentication.HashPasswordForStoringInConfigFile(executeContext.CurrentParameters["password"] as string, "MD5").ToUpper().Substring(8, 16));
                        }
                        if (loginRequest != null)
                        {
                            // Both keys receive the same LoginPwd value, and only when the typed
                            // LoginRequest was used.
                            responseFields.Add("MD5PWD", loginRequest.LoginPwd);
                            responseFields.Add("PASSWORD", loginRequest.LoginPwd);
                        }
                    }
                    OnExecuted(executeContext, executeResult, responseFields);
                }
                catch (Exception ex)
                {
                    OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}",
                        ModuleInfo.BlockType,
                        ModuleInfo.Name, ex.Message), executeContext);
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
