/*
 * Searches items. WaresJoin.ApplySearch prepares the parameters from the request parameters and
 * the user context, then an ItemSearchRequest is executed with the context's user id and token. On
 * success WaresJoin.AddSearchResults adds the returned shop list and total to the output. Errors
 * produce only the status description and code.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.shop {
    using System;
    using System.Collections.Generic;
    using cn.fennonex.desktop.fenxiao.service.business.block;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.shop;
    using cn.fennonex.desktop.fenxiao.service.model;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;

    /// <summary>
    /// Declared as SEARCH in ShopBlock with UserLevel.LOGON. AllowMultipleInstance is set, unlike
    /// the other modules shown here.
    /// </summary>
    [BusinessModule(Name = "SEARCH", UserLevel = UserLevel.LOGON, Description = "搜索指定商品信息", BlockType = typeof(ShopBlock), AllowMultipleInstance = true)]
    public class ItemSearchModule : BusinessModule {

        protected override void Execute(object context) {
            try {
                if (context == null || !(context is BusinessModuleExecuteContext)) { throw new InvalidOperationException("Invalid Context"); }
                BusinessModuleExecuteContext bmContext = (BusinessModuleExecuteContext)context;
                try {
                    OnExecute(bmContext);
                    Dictionary<string, object> output = new Dictionary<string, object>();
                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;
                    ItemSearchRequest request = new ItemSearchRequest();
                    // This must precede AutoApply, which copies the prepared parameters into the
                    // request.
                    WaresJoin.ApplySearch(bmContext.CurrentParameters, bmContext.CurrentContext);
                    request.AutoApply(bmContext.CurrentParameters);
                    request.UserId = bmContext.CurrentContext.UserId;
                    request.Token = bmContext.CurrentContext.Token;
                    ItemsearchResponse response = request.Execute(bmContext.CurrentConfig);
                    if (response.StatusInformation.IsError) {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        output.Add("statusinfo", response.StatusInformation.Description);
                        output.Add("status", response.StatusInformation.StatusCode);
                    } else {
                        output = response.Fields;
                        // Runs only on success. It is given the parameters, the context, the
                        // output (which is response.Fields), ShopList and TotalResults.
                        WaresJoin.AddSearchResults(bmContext.CurrentParameters, bmContext.CurrentContext, output, response.ShopList, response.TotalResults);
                    }
                    // Called on both paths, with SUCCESS or ERROR_STATUS. An exception before this
                    // point skips it and goes to OnException instead.
                    OnExecuted(bmContext, result, output);
                } catch (Exception ex) { OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), bmContext); }
            } catch (Exception) { }
        }
    }
}
