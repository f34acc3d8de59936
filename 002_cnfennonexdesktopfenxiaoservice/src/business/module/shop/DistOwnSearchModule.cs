/*
 * Lists the logged-on distributor's own applications. Execute asks the list service (role 2) for
 * every matching application in one call and converts each with DistJoin.ToPublished. It then
 * filters by sub-category, apply date and put-up state, stamps the counts and stores one page
 * under the response key. Because paging comes after these local filters, RecordCount and
 * PageCount describe the filtered list and not what the server returned.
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
    /// 分销商查询自己的分销申请（cn.fennonex.api.distlist，role 2）：读参数 "Shop.SearchOnApplyOfficial.Request"
    /// 中的 GetDistributionDetailListRequest，结果 "Shop.SearchOnApplyOfficial.Response"
    /// </summary>
    [BusinessModule(Name = "SEARCHONAPPLYOFFICIAL", UserLevel = UserLevel.LOGON, Description = "查询自己的分销申请", BlockType = typeof(ShopBlock), AllowMultipleInstance = true)]
    public class DistOwnSearchModule : BusinessModule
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
                    var condition = bmContext.CurrentParameters["Shop.SearchOnApplyOfficial.Request"] as GetDistributionDetailListRequest;
                    // processing (approved, not put up yet), success and failure are the put-up states of approved applications.
                    string[] published = { "processing", BizObjectConst.DISTRIBUTION_STATUS_Normal, BizObjectConst.DISTRIBUTION_STATUS_Exception };
                    // A put-up state is not sent to the server. In that case the server is asked
                    // for approved applications, and the exact state is matched below against the
                    // status ToPublished derived. A null or any other status is sent as the server
                    // filter, with an empty string sent as null.
                    bool byPublish = published.Contains(condition.DistributionStatus);
                    // A category that is not above zero is sent as -1, and the paging fields are
                    // -1 because the page is cut locally after filtering.
                    var request = new DistListRequest
                    {
                        UserId = bmContext.CurrentContext.UserId, Token = bmContext.CurrentContext.Token, Role = 2,
                        Status = byPublish ? ApproveStatus.APPROVED_OK : DistJoin.Blank(condition.DistributionStatus),
                        Supplier = DistJoin.Blank(condition.SupplierName), Title = DistJoin.Blank(condition.WaresName),
                        Cid = condition.Category > 0 ? condition.Category : -1, PageNo = -1, PageSize = -1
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
                        // The response's own field dictionary becomes the output, and the result
                        // entry is added to it.
                        output = response.Fields;
                        var found = response.DistList.Select(d => DistJoin.ToPublished(d))
                            .Where(d => (condition.CategoryII <= 0 || d.CategoryII == condition.CategoryII) && DistJoin.Within(d.CreateTime, condition.ApplyDateFrom, condition.ApplyDateTo)
                                && (!byPublish || d.DistributionStatus == condition.DistributionStatus)).ToList();
                        // Every item carries the whole filtered count: 23 found at page size 10
                        // gives RecordCount 23 and PageCount 3 on each item.
                        found.ForEach(d => { d.RecordCount = found.Count; d.PageCount = DistJoin.Pages(found.Count, condition.PageSize); });
                        // With those 23 items, PageIndex 3 returns items 21 to 23; a PageIndex or
                        // PageSize below 1 returns every item found.
                        output["Shop.SearchOnApplyOfficial.Response"] = new GetDistributionDetailListResponse
                        {
                            DistributionDetailList = DistJoin.Page(found, condition.PageIndex, condition.PageSize).ToList(),
                            PageCount = DistJoin.Pages(found.Count, condition.PageSize)
                        };
                    }
                    OnExecuted(bmContext, result, output);
                }
                catch (Exception ex) { OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), bmContext); }
            }
            catch (Exception) { }
        }
    }
}
