/*
 * Serves the funds statement query by running a FundListRequest against the service and returning
 * its fields. When the statement screen passes a GetFundsListRequest, the screen's fund type and
 * dates first become request parameters, and afterwards one page is cut out of the returned list.
 * An unknown screen fund type ends the call early with an empty list and no service request.
 * OnExecute and OnExecuted bracket the work, and failures inside go to OnException.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.funds {
    using System;
    using System.Collections.Generic;
    using cn.fennonex.desktop.fenxiao.service.business.block;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.funds;
    using cn.fennonex.desktop.fenxiao.service.model;
    using cn.fennonex.desktop.fenxiao.service.model.fund;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.funds;
    using System.Linq;
    using FennoNex.Material.DomainModule.Fund;
    using FennoNex.Material.ServiceDataContract.Funds;

    /// <summary>
    /// Declares the module as FUNDLIST in FundsBlock, requiring UserLevel.LOGON.
    /// </summary>
    [BusinessModule(Name = "FUNDLIST", UserLevel = UserLevel.LOGON, Description = "资金明细对账查询", BlockType = typeof(FundsBlock))]
    public class FundListMoudule : BusinessModule {

        /// <summary>
        /// The statement screen offers another version's codes: 全部 (28), 充值 (12) and 提款 (13) name
        /// the service's types (0 lists every type); its other codes name none and list nothing.
        /// </summary>
        private static readonly Dictionary<int, int> ScreenFundTypes = new Dictionary<int, int> {
            { 28, 0 }, { 12, (int)FundListType.DEPOSIT }, { 13, (int)FundListType.WITHDRAW }
        };

        protected override void Execute(object context) {
            try {
                // A missing or wrong context is thrown here and swallowed by the outer empty
                // catch, so neither OnExecuted nor OnException runs.
                if (context == null || !(context is BusinessModuleExecuteContext)) { throw new InvalidOperationException("Invalid Context"); }
                BusinessModuleExecuteContext bmContext = (BusinessModuleExecuteContext)context;
                try {
                    OnExecute(bmContext);
                    Dictionary<string, object> output = new Dictionary<string, object>();
                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;
                    FundListRequest request = new FundListRequest();
                    GetFundsListRequest fundsListRequest = bmContext.CurrentParameters.GetValueOrDefault("GetFundsListRequest", null) as GetFundsListRequest;
                    if (fundsListRequest != null) {
                        int fundType;
                        // Example: a screen code absent from ScreenFundTypes returns an empty
                        // FundsList with SUCCESS and skips the service call.
                        if (!ScreenFundTypes.TryGetValue(fundsListRequest.FundType, out fundType)) {
                            output.Add("GetFundsListResponse", new GetFundsListResponse { FundsList = new List<FundInfo>() });
                            OnExecuted(bmContext, result, output);
                            return;
                        }
                        // These writes must come before AutoApply below, which reads the
                        // parameters into the request. They overwrite any entries already under
                        // these keys.
                        bmContext.CurrentParameters["fundtype"] = fundType;
                        bmContext.CurrentParameters["startdate"] = fundsListRequest.StartDate;
                        bmContext.CurrentParameters["enddate"] = fundsListRequest.EndDate;
                    }
                    request.AutoApply(bmContext.CurrentParameters);
                    // Assigned after AutoApply, so the logged-in context's id and token replace
                    // whatever AutoApply set.
                    request.UserId = bmContext.CurrentContext.UserId;
                    request.Token = bmContext.CurrentContext.Token;
                    FundListResponse response = request.Execute(bmContext.CurrentConfig);
                    if (response.StatusInformation.IsError) {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        output.Add("statusinfo", response.StatusInformation.Description);
                        output.Add("status", response.StatusInformation.StatusCode);
                    } else {
                        // On success the response's own Fields dictionary becomes the output, so
                        // the page added below is written into it.
                        output = response.Fields;
                    }
                    // The screen reads one page of the statement; every row carries the count of the whole list.
                    if (fundsListRequest != null) {
                        // This runs even after an error status, and a null FundsList yields an
                        // empty page. Example: with 25 rows, PageNo 2 and PageSize 10 skip 10 and
                        // take rows 11 to 20, each with RecordCount 25.
                        List<FundListItem> all = response.FundsList == null ? new List<FundListItem>() : response.FundsList.ToList();
                        output.Add("GetFundsListResponse", new GetFundsListResponse {
                            FundsList = all.Skip((fundsListRequest.PageNo - 1) * fundsListRequest.PageSize).Take(fundsListRequest.PageSize).Select(i => new FundInfo {
                                Sid = i.Sid, FundTypeInt = i.FundTypeInt, Amount = i.Amount, AddTimeString = i.AddTimeString, Balance = i.Balance, RecordCount = all.Count
                            }).ToList()
                        });
                    }
                    OnExecuted(bmContext, result, output);
                } catch (Exception ex) { OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), bmContext); }
            } catch (Exception) { }
        }
    }
}
