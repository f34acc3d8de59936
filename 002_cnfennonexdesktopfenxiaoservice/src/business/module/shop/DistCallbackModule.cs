/*
 * Reports, for the logged-on user, whether items applied for distribution were put up in the shop.
 * Execute reads the callback list and joins it into one request with three parallel fields: ids
 * and states joined by commas, remarks joined by '|'. It sends the request with the user's id and
 * token and raises the executed event with either the error status or the response fields. The
 * i-th entry of each field belongs to the same item, so the three joins must keep the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.protocol.request.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
using FennoNex.Material.DomainModule.Wares;

namespace cn.fennonex.desktop.fenxiao.service.business.module.shop
{
    /// <summary>
    /// 分销商报告所申请分销的商品上传到网店的结果（cn.fennonex.api.distcallback）：读参数 "request" 中的
    /// DistributionWaresCallBackInfo 列表；状态“成功”与“失败”即 success 与 failure
    /// </summary>
    [BusinessModule(Name = "DISTRIBUTIONCALLBACK", UserLevel = UserLevel.LOGON, Description = "报告分销商品的上传结果", BlockType = typeof(ShopBlock))]
    public class DistCallbackModule : BusinessModule
    {
        protected override void Execute(object context)
        {
            try
            {
                // This throw sits inside the outer try, whose catch is empty, so an invalid
                // context ends the run without raising the executed or exception event.
                if (context == null || !(context is BusinessModuleExecuteContext)) { throw new InvalidOperationException("Invalid Context"); }
                BusinessModuleExecuteContext bmContext = (BusinessModuleExecuteContext)context;
                try
                {
                    OnExecute(bmContext);
                    Dictionary<string, object> output = new Dictionary<string, object>();
                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;
                    // If the parameter is missing or has another type, this gives null and the
                    // Select below throws, which ends in OnException.
                    var infos = bmContext.CurrentParameters["request"] as List<DistributionWaresCallBackInfo>;
                    // A remark's own '|' becomes a space and a null remark becomes empty, so the
                    // remark field splits back into exactly one entry per id; states other than 成功
                    // and 失败 pass through unchanged.
                    var request = new DistCallbackRequest
                    {
                        UserId = bmContext.CurrentContext.UserId, Token = bmContext.CurrentContext.Token,
                        WIds = string.Join(",", infos.Select(i => i.WaresId)),
                        States = string.Join(",", infos.Select(i => i.DistributionStatus == "成功" ? BizObjectConst.DISTRIBUTION_STATUS_Normal : i.DistributionStatus == "失败" ? BizObjectConst.DISTRIBUTION_STATUS_Exception : i.DistributionStatus)),
                        Remarks = string.Join("|", infos.Select(i => (i.DistributionRemark ?? string.Empty).Replace("|", " ")))
                    };
                    DistCallbackResponse response = request.Execute(bmContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        output.Add("statusinfo", response.StatusInformation.Description);
                        output.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        // On success the response's own field dictionary replaces the empty
                        // output.
                        output = response.Fields;
                    }
                    OnExecuted(bmContext, result, output);
                }
                catch (Exception ex) { OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), bmContext); }
            }
            catch (Exception) { }
        }
    }
}
