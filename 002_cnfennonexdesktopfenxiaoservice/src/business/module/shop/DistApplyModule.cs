/*
 * Sends a distributor's application for other sellers' wares. The module reads the
 * ApplyForDistributionRequest stored under "request", joins its ware ids into one DistApplyRequest
 * and runs it with the current user's id and token. On an error status it reports "statusinfo" and
 * "status"; otherwise it reports the service's fields plus "response". Exceptions after the
 * context check go to OnException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.protocol.request.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
using FennoNex.Material.ServiceDataContract.Wares;

namespace cn.fennonex.desktop.fenxiao.service.business.module.shop
{
    /// <summary>
    /// 分销商申请分销他人在售的商品（cn.fennonex.api.distapply）：读参数 "request" 中的
    /// ApplyForDistributionRequest，结果 "response"（受理的商品编号）
    /// </summary>
    [BusinessModule(Name = "APPLYDISTRIBUTION", UserLevel = UserLevel.LOGON, Description = "申请分销商品", BlockType = typeof(ShopBlock))]
    public class DistApplyModule : BusinessModule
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
                    // If the value is not an ApplyForDistributionRequest, apply is null and the
                    // next member access throws, which ends in OnException.
                    var apply = bmContext.CurrentParameters["request"] as ApplyForDistributionRequest;
                    // Ware ids 12 and 34 become "12,34"; an empty list gives "".
                    var request = new DistApplyRequest
                    {
                        UserId = bmContext.CurrentContext.UserId, Token = bmContext.CurrentContext.Token,
                        WIds = string.Join(",", apply.ApplyForDistributionList.Select(a => a.WaresId))
                    };
                    DistApplyResponse response = request.Execute(bmContext.CurrentConfig);
                    // These keys are the ones the screens read for the error text and code.
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        output.Add("statusinfo", response.StatusInformation.Description);
                        output.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        // On success, the service's fields become the output; the indexer below
                        // adds "response" or replaces an existing entry without throwing.
                        output = response.Fields;
                        // A null WIds gives an empty list, and "12,,34," gives ["12","34"] because
                        // empty parts are dropped.
                        output["response"] = new ApplyForDistributionResponse { waresIdList = (response.WIds ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList() };
                    }
                    OnExecuted(bmContext, result, output);
                }
                catch (Exception ex) { OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), bmContext); }
            }
            catch (Exception) { }
        }
    }
}
