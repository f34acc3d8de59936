/*
 * Fetches all of the logged-on user's items for export. Execute lets WaresJoin prepare the search
 * parameters and fills an item search request from them. It sends the request with the user's id
 * and token, and on success hands the shop list and total count to WaresJoin, which adds them to
 * the response fields.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.shop {
    using System;
    using System.Collections.Generic;
    using cn.fennonex.desktop.fenxiao.service.business.block;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.shop;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;

    /// <summary>
    /// 用户自己的全部商品（含全部信息），供导出：读参数 "request" 中的 QueryWaresFullInfoListRequest，结果 "response"（cn.fennonex.api.itemsearch）
    /// </summary>
    [BusinessModule(Name = "SEARCHALLITEM", UserLevel = UserLevel.LOGON, Description = "查询用户的全部商品", BlockType = typeof(ShopBlock), AllowMultipleInstance = true)]
    public class ItemSearchAllModule : BusinessModule {

        protected override void Execute(object context) {
            try {
                if (context == null || !(context is BusinessModuleExecuteContext)) { throw new InvalidOperationException("Invalid Context"); }
                BusinessModuleExecuteContext bmContext = (BusinessModuleExecuteContext)context;
                try {
                    OnExecute(bmContext);
                    Dictionary<string, object> output = new Dictionary<string, object>();
                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;
                    ItemSearchRequest request = new ItemSearchRequest();
                    // ApplySearch runs before AutoApply, so anything it sets in the parameters is
                    // what the request reads.
                    WaresJoin.ApplySearch(bmContext.CurrentParameters, bmContext.CurrentContext);
                    request.AutoApply(bmContext.CurrentParameters);
                    // User id and token are assigned after AutoApply, so these values override any
                    // that the parameters carry.
                    request.UserId = bmContext.CurrentContext.UserId;
                    request.Token = bmContext.CurrentContext.Token;
                    ItemsearchResponse response = request.Execute(bmContext.CurrentConfig);
                    // On an error status the output holds only statusinfo and status, and the
                    // results step is skipped.
                    if (response.StatusInformation.IsError) {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        output.Add("statusinfo", response.StatusInformation.Description);
                        output.Add("status", response.StatusInformation.StatusCode);
                    } else {
                        // The response's own fields become the output, and AddSearchResults writes
                        // into that same dictionary.
                        output = response.Fields;
                        WaresJoin.AddSearchResults(bmContext.CurrentParameters, bmContext.CurrentContext, output, response.ShopList, response.TotalResults);
                    }
                    OnExecuted(bmContext, result, output);
                } catch (Exception ex) { OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), bmContext); }
            } catch (Exception) { }
        }
    }
}
