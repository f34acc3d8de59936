/*
 * Changes a logged-on user's password and reports the outcome through the module's events. Execute
 * validates the context and raises OnExecute. It maps an optional password-change body found under
 * "RequestBody" onto the mtype, oldpass and newpass parameters. It then fills an UpdatePwdRequest
 * from those parameters and the session's user id and token, and sends it. An error status yields
 * ERROR_STATUS with "statusinfo" and "status" fields; success passes the response fields straight
 * to OnExecuted.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.user
{
    using System;
    using System.Collections.Generic;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.user;
    using PwdChange = FennoNex.Material.ServiceDataContract.User.UpdatePwdRequest;

    [BusinessModuleAttribute(Name = "UPDATEPWD", UserLevel = UserLevel.LOGON,
        Description = "修改用户密码",
        BlockType=typeof(business.block.UserBlock))]
    public class UpdatePwdModule : business.module.BusinessModule
    {
        /// <summary>
        /// 执行操作
        /// </summary>
        /// <param name="context">BusinessModuleExecuteContext 实例</param>
        protected override void Execute(object context)
        {
            try
            {
                // An invalid context is thrown and then caught by the outer empty catch, so the
                // caller receives no event.
                if (context == null || !(context is BusinessModuleExecuteContext))
                {
                    throw new System.InvalidOperationException("Invalid Context");
                }

                // Context
                BusinessModuleExecuteContext bizContext = (BusinessModuleExecuteContext)context;

                try
                {
                    this.OnExecute(bizContext);

                    Dictionary<string, object> fields = new Dictionary<string, object>();
                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;

                    // Do execute
                    PwdChange change = bizContext.CurrentParameters.GetValueOrDefault("RequestBody", null) as PwdChange;
                    // Without a body, whatever mtype, oldpass and newpass entries the parameters
                    // already hold are used unchanged.
                    if (change != null)
                    {
                        bizContext.CurrentParameters["mtype"] = change.PwdType;
                        bizContext.CurrentParameters["oldpass"] = change.OldPwd;
                        bizContext.CurrentParameters["newpass"] = change.NewPwd;
                    }
                    UpdatePwdRequest request = new UpdatePwdRequest();
                    request.AutoApply(bizContext.CurrentParameters);
                    // Add Token, UserId
                    request.UserId = bizContext.CurrentContext.UserId;
                    request.Token = bizContext.CurrentContext.Token;

                    // From here on, any exception, such as a failed send, is routed to OnException
                    // with the block and module names.
                    var response = request.Execute(bizContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        // The error path starts from an empty dictionary, so handlers see only
                        // these two keys and none of the response fields.
                        fields.Add("statusinfo", response.StatusInformation.Description);
                        fields.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        fields = response.Fields;
                    }

                    this.OnExecuted(bizContext, result, fields);
                }
                catch (System.Exception ex)
                {
                    this.OnException(ex,
                       string.Format("Block {0} Module {1} occurred exception {2}",
                       this.ModuleInfo.BlockType, this.ModuleInfo.Name, ex.Message),
                       bizContext);
                }
            }
            catch (System.Exception)
            { }
        }
    }
}
