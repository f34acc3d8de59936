/*
 * Lists the applications the logged-on supplier has received, grouped by distributor. Execute
 * fetches every matching application from the list service (role 1) in one call. It filters here
 * by sub-category, apply range and approve range, groups what remains by distributor name and
 * pages the groups rather than the applications. Each group carries all of its applications, its
 * latest apply time and the total group count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.protocol.request.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
using FennoNex.Material.DomainModule.Wares;
using FennoNex.Material.ServiceDataContract.Wares;

namespace cn.fennonex.desktop.fenxiao.service.business.module.shop
{
    /// <summary>
    /// 供货商查询收到的分销申请（cn.fennonex.api.distlist，role 1），按分销商归组后分页：读参数 "QueryCondition"
    /// 中的 GetDistributionListRequest，结果 "GetDistributionListResponse"
    /// </summary>
    [BusinessModule(Name = "SEARCHSUPPLIERSHOP", UserLevel = UserLevel.LOGON, Description = "查询收到的分销申请", BlockType = typeof(ShopBlock), AllowMultipleInstance = true)]
    public class DistSupplierSearchModule : BusinessModule
    {
        protected override void Execute(object context)
        {
            try
            {
                if (context == null || !(context is BusinessModuleExecuteContext)) { throw new InvalidOperationException("Invalid Context"); }
                BusinessModuleExecuteContext bmContext = (BusinessModuleExecuteContext)context;
                try
                {
                    OnExecute(bmContext);
                    Dictionary<string, object> output = new Dictionary<string, object>();
                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;
                    // If the parameter is missing or has another type, this gives null and the
                    // next member access throws into OnException.
                    var condition = bmContext.CurrentParameters["QueryCondition"] as GetDistributionListRequest;
                    // An empty status or distributor filter is sent as null and a category that is
                    // not above zero as -1. Paging is -1 here because the page is cut from the
                    // grouped list below.
                    var request = new DistListRequest
                    {
                        UserId = bmContext.CurrentContext.UserId, Token = bmContext.CurrentContext.Token, Role = 1, Status = DistJoin.Blank(condition.Status),
                        Distributor = DistJoin.Blank(condition.DistributorName), Cid = condition.Category > 0 ? condition.Category : -1, PageNo = -1, PageSize = -1
                    };
                    DistListResponse response = request.Execute(bmContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        output.Add("statusinfo", response.StatusInformation.Description);
                        output.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        output = response.Fields;
                        // GroupBy keeps the groups in the order in which their first application
                        // appears. An application with no parsable approve time fails the approve
                        // filter whenever either of its bounds is set.
                        var groups = response.DistList.Select(d => DistJoin.ToDetail(d, 0, 0))
                            .Where(d => (condition.CategoryII <= 0 || d.CategoryII == condition.CategoryII)
                                && DistJoin.Within(d.CreateTime, condition.ApplyStartTime, condition.ApplyEndTime)
                                && DistJoin.Within(d.ApproveTime, condition.AppoveStartTime, condition.AppoveEndTime))
                            .GroupBy(d => d.DistributorName).ToList();
                        // Counts are taken over groups: 12 distributors at page size 5 give
                        // RecordCount 12 and PageCount 3, with 2 groups on page 3, however many
                        // applications each group holds. ApplyTime is the latest CreateTime in the
                        // group, and is DateTime.MinValue only if none of them parsed.
                        var list = DistJoin.Page(groups, condition.PageIndex, condition.PageSize).Select(g => new DistributionWithDetailsInfo
                        {
                            DistributorName = g.Key, ApplyTime = g.Max(d => d.CreateTime), DistributionDetailInfoList = g.ToList(),
                            RecordCount = groups.Count, PageCount = DistJoin.Pages(groups.Count, condition.PageSize)
                        }).ToList();
                        output["GetDistributionListResponse"] = new GetDistributionListResponse { DistributionList = list };
                    }
                    OnExecuted(bmContext, result, output);
                }
                catch (Exception ex) { OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), bmContext); }
            }
            catch (Exception) { }
        }
    }
}
