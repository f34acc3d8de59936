/*
 * Updates user information. If an UpdateUserInfoRequest sits under BusinessFactor.SERVICE_INPUT,
 * its pay password, mobile and email are copied into the paypwd, mobile and email parameters. An
 * UpdateInfoRequest is then built from the parameters and the context's user id and token, and its
 * fields or error status go to OnExecuted.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.user {
    using System;
    using System.Collections.Generic;
    using cn.fennonex.desktop.fenxiao.service.business.block;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.user;
    using cn.fennonex.desktop.fenxiao.service.model;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
    using FennoNex.Material.ServiceDataContract;
    using JPay.Material.ServiceDataContract.User;

    /// <summary>
    /// Declared as UPDATEINFO in UserBlock with UserLevel.LOGON.
    /// </summary>
    [BusinessModule(Name = "UPDATEINFO", UserLevel = UserLevel.LOGON, Description = "修改用户信息接口", BlockType = typeof(UserBlock))]
    public class UpdateInfoModule : BusinessModule {

        protected override void Execute(object context) {
            try {
                if (context == null || !(context is BusinessModuleExecuteContext)) { throw new InvalidOperationException("Invalid Context"); }
                BusinessModuleExecuteContext bmContext = (BusinessModuleExecuteContext)context;
                try {
                    OnExecute(bmContext);
                    Dictionary<string, object> output = new Dictionary<string, object>();
                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;
                    UpdateUserInfoRequest update = bmContext.CurrentParameters.GetValueOrDefault(BusinessFactor.SERVICE_INPUT, null) as UpdateUserInfoRequest;
                    // All three values are copied even when null, replacing earlier entries under
                    // those keys. Without the object, the existing parameters are used as they
                    // are.
                    if (update != null) {
                        bmContext.CurrentParameters["paypwd"] = update.PayPwd;
                        bmContext.CurrentParameters["mobile"] = update.Mobile;
                        bmContext.CurrentParameters["email"] = update.Email;
                    }
                    UpdateInfoRequest request = new UpdateInfoRequest();
                    // Runs after the copy above, so the request sees the copied values.
                    request.AutoApply(bmContext.CurrentParameters);
                    request.UserId = bmContext.CurrentContext.UserId;
                    request.Token = bmContext.CurrentContext.Token;
                    UpdateInfoResponse response = request.Execute(bmContext.CurrentConfig);
                    // On error the output holds "statusinfo" and "status". On success it is
                    // response.Fields.
                    if (response.StatusInformation.IsError) {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        output.Add("statusinfo", response.StatusInformation.Description);
                        output.Add("status", response.StatusInformation.StatusCode);
                    } else {
                        output = response.Fields;
                    }
                    // Any exception in the steps above skips this call and reaches OnException.
                    OnExecuted(bmContext, result, output);
                } catch (Exception ex) { OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), bmContext); }
            } catch (Exception) { }
        }
    }
}
