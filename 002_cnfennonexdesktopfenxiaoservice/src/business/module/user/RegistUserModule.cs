/*
 * Registers a new user. The module is declared at NORMAL level, and no session id or token is
 * attached to the request. If the caller passed a RegisterUserRequest under
 * BusinessFactor.SERVICE_INPUT, its fields are copied into the parameter names that
 * RegistUserRequest reads before AutoApply runs. An error status fills four output entries, while
 * success leaves the outputs empty and refreshes the engine before OnExecuted.
 */
using System;
using System.Web;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Reflection;
using System.Security;

using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.utils;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.protocol;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.request.user;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
using FennoNex.Material.ServiceDataContract;
using FennoNex.Material.ServiceDataContract.User;

namespace cn.fennonex.desktop.fenxiao.service.business.module.user
{
    [BusinessModuleAttribute
     (
      Name = "REGIST",
      UserLevel = UserLevel.NORMAL,
      Description = "新用户注册",
      BlockType = typeof(UserBlock)
     )]
    public class RegistUserModule : BusinessModule
    {
        protected override void
        Execute(Object context)
        {
            try
            {
                if (context == null || !(context is BusinessModuleExecuteContext))
                {
                    throw new InvalidOperationException("Invalid Context");
                }
                var command = (BusinessModuleExecuteContext)context;
                try
                {
                    OnExecute(command);
                    var outputs = new Dictionary<string, Object>();
                    var result = BusinessModuleExecuteResult.SUCCESS;

                    var request = new RegistUserRequest();
                    // The as cast yields null both when the entry is missing and when it holds
                    // another type, and in either case the raw parameters are used unchanged.
                    var register = command.CurrentParameters.GetValueOrDefault(BusinessFactor.SERVICE_INPUT, null) as RegisterUserRequest;
                    if (register != null)
                    {
                        // These assignments overwrite any same-named parameters and remain in the
                        // shared dictionary afterwards. Each field is copied as is, so a null
                        // field becomes a null parameter.
                        command.CurrentParameters["username"] = register.UserName;
                        command.CurrentParameters["password"] = register.LoginPwd;
                        command.CurrentParameters["truename"] = register.TrueName;
                        command.CurrentParameters["idcard"] = register.IdCardNo;
                        command.CurrentParameters["mobile"] = register.Mobile;
                        command.CurrentParameters["email"] = register.Email;
                        command.CurrentParameters["paypass"] = register.PayPwd;
                    }
                    request.AutoApply(command.CurrentParameters);

                    var response = request.Execute(command.CurrentConfig);

                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        outputs.Add("statusinfo", response.StatusInformation.Description);
                        outputs.Add("status", response.StatusInformation.StatusCode);
                        // On failure the caller gets the description under statusinfo and message,
                        // and the status code under both status and InvitationCode.
                        outputs.Add("message", response.StatusInformation.Description);
                        outputs.Add("InvitationCode", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        // The engine is refreshed before OnExecuted, and only on success. The
                        // response's Fields are not copied, so a successful run reports an empty
                        // outputs dictionary.
                        command.CurrentEngine.RefreshEngine();
                    }

                    OnExecuted(command, result, outputs);
                }
                catch (Exception ex)
                {
                    OnException(ex, String.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), command);
                }
            }
            catch (Exception ex)
            {/* NEVER EXCEPTION */}
        }
    }
}
