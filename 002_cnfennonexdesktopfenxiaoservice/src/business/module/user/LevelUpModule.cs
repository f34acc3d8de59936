/*
 * Runs the LEVELUP command of the user block for trial-level users. It accepts input in two
 * shapes: a typed UserUpgradeRequest stored under SERVICE_INPUT, or plain parameters. When the
 * typed object is present, its values are first copied into the parameter map. A LevelUpRequest is
 * then filled from that map and from the session's identity, and then executed. The result is
 * reported through OnExecuted as either the response fields or an error status, and OnException
 * handles anything thrown.
 */
using System;
using System.Collections.Generic;
using System.Web.Security;
using cn.fennonex.desktop.fenxiao.service.protocol.request.user;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
using FennoNex.Material.ServiceDataContract;
using FennoNex.Material.ServiceDataContract.User;
namespace cn.fennonex.desktop.fenxiao.service.business.module.user
{
    [BusinessModuleAttribute(
        Name = "LEVELUP",
        UserLevel = UserLevel.TRIAL,
        Description = "体验版用户升级",
        BlockType = typeof(UserBlock))]
    public class LevelUpModule : BusinessModule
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
                    // When SERVICE_INPUT is missing or holds another type, the as-cast yields null
                    // and the parameters are used unchanged.
                    UserUpgradeRequest upgrade = executeContext.CurrentParameters.GetValueOrDefault(BusinessFactor.SERVICE_INPUT, null) as UserUpgradeRequest;
                    if (upgrade != null)
                    {
                        // Written into the shared parameter map before AutoApply so the request
                        // picks them up. These writes replace any existing activecode and mtype
                        // entries and remain in the map after this module returns.
                        executeContext.CurrentParameters["activecode"] = upgrade.ActiveCode;
                        executeContext.CurrentParameters["mtype"] = upgrade.UpgradeType;
                    }
                    LevelUpRequest request = new LevelUpRequest();
                    request.AutoApply(executeContext.CurrentParameters);
                    // Set after AutoApply so the session's user id and token override whatever the
                    // parameters held.
                    request.UserId = executeContext.CurrentContext.UserId;
                    request.Token = executeContext.CurrentContext.Token;
                    LevelUpResponse response = request.Execute(executeContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        executeResult = BusinessModuleExecuteResult.ERROR_STATUS;
                        responseFields.Add("statusinfo", response.StatusInformation.Description);
                        responseFields.Add("status", response.StatusInformation.StatusCode);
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
