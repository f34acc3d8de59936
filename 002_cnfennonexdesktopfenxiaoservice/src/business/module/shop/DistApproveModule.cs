/*
 * Lets a supplier approve or reject distribution applications. The module reads the
 * ApproveDistributionRequest stored under "request", passes its ids, status and remark to
 * DistApproveRequest with the current user's id and token, and runs it. On an error status it
 * reports "statusinfo" and "status"; otherwise it reports the service's fields plus an empty
 * "response". Exceptions after the context check go to OnException.
 */
using System;
using System.Collections.Generic;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.protocol.request.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
using FennoNex.Material.ServiceDataContract.Wares;

namespace cn.fennonex.desktop.fenxiao.service.business.module.shop
{
    /// <summary>
    /// 供货商审核分销申请（cn.fennonex.api.distapprove）：读参数 "request" 中的 ApproveDistributionRequest，
    /// 结果 "response"
    /// </summary>
    [BusinessModule(Name = "APPROVEDISTRIBUTION", UserLevel = UserLevel.LOGON, Description = "审核分销申请", BlockType = typeof(ShopBlock))]
    public class DistApproveModule : BusinessModule
    {
        /// <summary>
        /// Runs with a BusinessModuleExecuteContext and reports through OnExecuted or OnException.
        /// </summary>
        protected override void Execute(object context)
        {
            try
            {
                // A wrong context throws here, and the empty outer catch takes it, so neither
                // OnExecuted nor OnException runs.
                if (context == null || !(context is BusinessModuleExecuteContext)) { throw new InvalidOperationException("Invalid Context"); }
                BusinessModuleExecuteContext bmContext = (BusinessModuleExecuteContext)context;
                try
                {
                    OnExecute(bmContext);
                    Dictionary<string, object> output = new Dictionary<string, object>();
                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;
                    // If the value is not an ApproveDistributionRequest, approve is null and the
                    // next member access throws, which ends in OnException.
                    var approve = bmContext.CurrentParameters["request"] as ApproveDistributionRequest;
                    // Ids and Status are passed as given; only Remark goes through DistJoin.Blank
                    // first.
                    var request = new DistApproveRequest
                    {
                        UserId = bmContext.CurrentContext.UserId, Token = bmContext.CurrentContext.Token,
                        Ids = approve.DistributionDetailsIds, Status = approve.ApproveStatus, Remark = DistJoin.Blank(approve.Remark)
                    };
                    DistApproveResponse response = request.Execute(bmContext.CurrentConfig);
                    // These keys are the ones the screens read for the error text and code.
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        output.Add("statusinfo", response.StatusInformation.Description);
                        output.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        // On success, the service's fields become the output, and "response" is
                        // set with the indexer, so an existing entry is replaced.
                        output = response.Fields;
                        // The response object is created empty; nothing from the service is copied
                        // into it.
                        output["response"] = new ApproveDistributionResponse();
                    }
                    OnExecuted(bmContext, result, output);
                }
                catch (Exception ex) { OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), bmContext); }
            }
            catch (Exception) { }
        }
    }
}
