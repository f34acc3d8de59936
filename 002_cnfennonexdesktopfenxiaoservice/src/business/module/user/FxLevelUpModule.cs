/*
 * Handles the FXLWVWLUP command of the user block for callers at the SALE level. It fills an
 * FxlevelupRequest from the parameters, stamps it with the session's user id and token, and runs
 * it against the current config. A success forwards the response fields to OnExecuted. A failure
 * yields ERROR_STATUS with the status code and description. OnException receives any exception
 * raised after OnExecute, tagged with the block type and module name.
 */
using System;
using System.Collections.Generic;
using System.Web.Security;
using cn.fennonex.desktop.fenxiao.service.protocol.request.user;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
namespace cn.fennonex.desktop.fenxiao.service.business.module.user
{
    [BusinessModuleAttribute(
        Name = "FXLWVWLUP",
        UserLevel = UserLevel.SALE,
        Description = "分销版用户升级接口",
        BlockType = typeof(UserBlock))]
    public class FxLevelUpModule : BusinessModule
    {
        protected override void Execute(object context)
        {
            // Exceptions escaping this outer try, including the invalid-context check and failures
            // inside OnException, are dropped silently.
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
                    FxlevelupRequest request = new FxlevelupRequest();
                    request.AutoApply(executeContext.CurrentParameters);
                    request.UserId = executeContext.CurrentContext.UserId;
                    // Assigned after AutoApply, so the session's identity wins over any userid or
                    // token values in the parameters.
                    request.Token = executeContext.CurrentContext.Token;
                    FxLevelUpResponse response = request.Execute(executeContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        executeResult = BusinessModuleExecuteResult.ERROR_STATUS;
                        responseFields.Add("statusinfo", response.StatusInformation.Description);
                        responseFields.Add("status", response.StatusInformation.StatusCode);
                        // Error replies carry the description twice, under statusinfo and
                        // MODULEERROR, alongside the numeric code under status.
                        responseFields.Add("MODULEERROR", response.StatusInformation.Description);
                    }
                    else
                    {
                        responseFields = response.Fields;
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
