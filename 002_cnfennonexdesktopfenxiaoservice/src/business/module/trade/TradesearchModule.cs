/*
 * Searches the current user's orders. A GetOrderListRequest from the screens is flattened into
 * TradesearchRequest parameters, and the request runs with the context's user id and token. The
 * returned trades become OrderInfo objects, wrapped in a GetOrderListResponse under "response",
 * and each one carries the total record count and the page count. Errors are written through
 * TradeContractJoin.AddError instead.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.trade {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using FennoNex.Material.DomainModule.Order;
    using FennoNex.Material.ServiceDataContract.Order;
    using cn.fennonex.desktop.fenxiao.service.business.block;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.trade;
    using cn.fennonex.desktop.fenxiao.service.model;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;

    /// <summary>
    /// Declared as TRADESEARCH in TradeBlock with UserLevel.LOGON.
    /// </summary>
    [BusinessModule(Name = "TRADESEARCH", UserLevel = UserLevel.LOGON, Description = "查询当前用户的所有订单", BlockType = typeof(TradeBlock))]
    public class TradesearchModule : BusinessModule {

        protected override void Execute(object context) {
            try {
                if (context == null || !(context is BusinessModuleExecuteContext)) { throw new InvalidOperationException("Invalid Context"); }
                BusinessModuleExecuteContext bmContext = (BusinessModuleExecuteContext)context;
                try {
                    OnExecute(bmContext);
                    Dictionary<string, object> output = new Dictionary<string, object>();
                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;
                    TradesearchRequest request = new TradesearchRequest();
                    // The screens put a GetOrderListRequest under "request".
                    GetOrderListRequest search = bmContext.CurrentParameters.GetValueOrDefault("request", null) as GetOrderListRequest;
                    // Without such an object, the parameters already present are applied
                    // unchanged.
                    if (search != null)
                    {
                        bmContext.CurrentParameters["status"] = search.OrderStatus;
                        // Buyer and seller go through TradeContractJoin.Text before becoming
                        // parameters. The other fields are copied as they are and overwrite
                        // existing entries.
                        bmContext.CurrentParameters["buyer"] = TradeContractJoin.Text(search.Buyer);
                        bmContext.CurrentParameters["seller"] = TradeContractJoin.Text(search.Seller);
                        bmContext.CurrentParameters["starttime"] = search.StartTime;
                        bmContext.CurrentParameters["endtime"] = search.EndTime;
                        bmContext.CurrentParameters["pageno"] = search.PageIndex;
                        bmContext.CurrentParameters["pagesize"] = search.PageSize;
                    }
                    request.AutoApply(bmContext.CurrentParameters);
                    request.UserId = bmContext.CurrentContext.UserId;
                    request.Token = bmContext.CurrentContext.Token;
                    TradesearchResponse response = request.Execute(bmContext.CurrentConfig);
                    if (response.StatusInformation.IsError) {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        // AddError receives the description, the status code and the key
                        // "message". No "response" entry is added on this path.
                        TradeContractJoin.AddError(output, response.StatusInformation.Description, response.StatusInformation.StatusCode, "message");
                    } else {
                        output = response.Fields;
                        // A null Trades collection becomes an empty list, giving an empty
                        // OrderInfoList.
                        List<OrderInfo> orders = (response.Trades ?? new System.Collections.ObjectModel.ObservableCollection<model.trade.TradeInfoItem>()).Select(TradeContractJoin.ToOrderInfo).ToList();
                        // Uses the page size the request ended up with. If that is zero or less,
                        // the whole total counts as one page, with 1 as the floor so the division
                        // below never divides by zero.
                        int pageSize = request.PageSize > 0 ? request.PageSize : Math.Max(response.Total, 1);
                        foreach (OrderInfo order in orders)
                        {
                            order.RecordCount = response.Total;
                            // Ceiling division. Example: Total 45 and pageSize 20 give (45 + 19) /
                            // 20 = 3, and Total 0 gives 0.
                            order.PageCount = (response.Total + pageSize - 1) / pageSize;
                        }
                        output.Add("response", new GetOrderListResponse { OrderInfoList = orders });
                    }
                    OnExecuted(bmContext, result, output);
                } catch (Exception ex) { OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), bmContext); }
            } catch (Exception) { }
        }
    }
}
