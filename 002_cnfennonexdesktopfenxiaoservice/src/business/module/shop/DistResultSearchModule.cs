/*
 * Lists, for the logged-on supplier, the applications that were approved. Execute asks the list
 * service (role 1, approved status) for every application matching the distributor, title and
 * category. It keeps those whose apply and approve times fall in the requested ranges and maps one
 * page of them to DistributionedWaresInfo under the "response" key. The counts on each row come
 * from the locally filtered list, so they agree with the paging.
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
    /// 供货商查询审核通过的分销商品（cn.fennonex.api.distlist，role 1，APPROVED_OK）：读参数 "request" 中的
    /// GetDistributionedWaresListRequest，结果 "response"
    /// </summary>
    [BusinessModule(Name = "SEARCHSUPPLIERAPPLYRESULT", UserLevel = UserLevel.LOGON, Description = "查询审核通过的分销商品", BlockType = typeof(ShopBlock), AllowMultipleInstance = true)]
    public class DistResultSearchModule : BusinessModule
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
                    var condition = bmContext.CurrentParameters["request"] as GetDistributionedWaresListRequest;
                    // Empty name filters are sent as null and a category that is not above zero as
                    // -1. The paging fields are -1 because the page is cut below, after the date
                    // filters.
                    var request = new DistListRequest
                    {
                        UserId = bmContext.CurrentContext.UserId, Token = bmContext.CurrentContext.Token, Role = 1, Status = ApproveStatus.APPROVED_OK,
                        Distributor = DistJoin.Blank(condition.DistributorName), Title = DistJoin.Blank(condition.WaresName),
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
                        // The response's own field dictionary becomes the output, and the page is
                        // added to it under "response".
                        output = response.Fields;
                        // ToDetail makes an unparsable apply time DateTime.MinValue and leaves an
                        // unparsable approve time null. Such rows drop out once an apply from
                        // bound is set, or once either approve bound is set.
                        var found = response.DistList.Select(d => DistJoin.ToDetail(d, 0, 0))
                            .Where(d => DistJoin.Within(d.CreateTime, condition.ApplyDateFrom, condition.ApplyDateTo) && DistJoin.Within(d.ApproveTime, condition.ApproveDateFrom, condition.ApproveDateTo)).ToList();
                        // Each row repeats the full filtered total: 14 found at page size 5 gives
                        // RecordCount 14 and PageCount 3 on each row, and PageIndex 3 holds rows
                        // 11 to 14.
                        var list = DistJoin.Page(found, condition.PageIndex, condition.PageSize).Select(d => new DistributionedWaresInfo
                        {
                            WId = d.WaresId, WaresName = d.WaresName, SupplierName = d.SupplierName, DistributorName = d.DistributorName, PurchasePrice = d.PurchasePrice,
                            SalePrice = d.SalePrice, ApplyTime = d.CreateTime, ApproveTime = d.ApproveTime, RecordCount = found.Count, PageCount = DistJoin.Pages(found.Count, condition.PageSize)
                        }).ToList();
                        output["response"] = new GetDistributionedWaresListResponse { DistributionedWaresInfoList = list };
                    }
                    OnExecuted(bmContext, result, output);
                }
                catch (Exception ex) { OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), bmContext); }
            }
            catch (Exception) { }
        }
    }
}
