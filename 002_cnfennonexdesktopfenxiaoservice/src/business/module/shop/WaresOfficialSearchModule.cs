/*
 * Serves the SEARCHAPPLYOFFICIAL module. WaresJoin.ApplySearch turns the contract request into
 * search keys, an ItemSearchRequest runs with the current user's id and token, and
 * WaresJoin.AddSearchResults filters, pages and stores the contract response in the output. Items
 * on that page that use a postage template (ShipType 2) then get the template's details. These
 * come from one TradeTemplateGetRequest and are converted by TemplateGetByIdModule.ToDetails. A
 * failed call or an exception is handled as in TemplateGetByIdModule.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.shop {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using cn.fennonex.desktop.fenxiao.service.business.block;
    using cn.fennonex.desktop.fenxiao.service.model.shop;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.shop;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.trade;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
    using FennoNex.Material.DomainModule.Wares;

    /// <summary>
    /// 可申请分销的商品（他人在售的商品）：读参数 "SEARCHAPPLYOFFICIAL" 中的 GetOfficialRecommendedWaresListRequest，结果在同一键下（cn.fennonex.api.itemsearch）
    /// </summary>
    [BusinessModule(Name = "SEARCHAPPLYOFFICIAL", UserLevel = UserLevel.LOGON, Description = "查询可申请分销的商品", BlockType = typeof(ShopBlock), AllowMultipleInstance = true)]
    public class WaresOfficialSearchModule : BusinessModule {

        protected override void Execute(object context) {
            try {
                // A wrong context is thrown into the outer, empty catch, so the run ends silently.
                if (context == null || !(context is BusinessModuleExecuteContext)) { throw new InvalidOperationException("Invalid Context"); }
                BusinessModuleExecuteContext bmContext = (BusinessModuleExecuteContext)context;
                try {
                    OnExecute(bmContext);
                    Dictionary<string, object> output = new Dictionary<string, object>();
                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;
                    ItemSearchRequest request = new ItemSearchRequest();
                    // ApplySearch first writes the search keys into the same parameter dictionary
                    // that AutoApply is given.
                    WaresJoin.ApplySearch(bmContext.CurrentParameters, bmContext.CurrentContext);
                    request.AutoApply(bmContext.CurrentParameters);
                    // These are set after AutoApply, so the session's id and token are sent
                    // whatever the parameters contain.
                    request.UserId = bmContext.CurrentContext.UserId;
                    request.Token = bmContext.CurrentContext.Token;
                    ItemsearchResponse response = request.Execute(bmContext.CurrentConfig);
                    if (response.StatusInformation.IsError) {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        output.Add("statusinfo", response.StatusInformation.Description);
                        output.Add("status", response.StatusInformation.StatusCode);
                    } else {
                        output = response.Fields;
                        // Output is the response's field dictionary, and AddSearchResults adds the
                        // filtered, paged contract response to it under "SEARCHAPPLYOFFICIAL".
                        WaresJoin.AddSearchResults(bmContext.CurrentParameters, bmContext.CurrentContext, output, response.ShopList, response.TotalResults);
                        // Items sent with a postage template (ShipType 2; ShipFee is its id) carry it, as the upload puts it on Taobao with them.
                        List<WaresWithTemplateInfo> withTemplate = (output["SEARCHAPPLYOFFICIAL"] as FennoNex.Material.ServiceDataContract.Wares.GetOfficialRecommendedWaresListResponse).WaresInfoListPage.Where(w => w.waresInfo.ShipType == 2).ToList();
                        // Fields decodes the templates' names (TempName is URL-encoded), as TEMP_GET_BYID reads them.
                        var templates = withTemplate.Count == 0 ? null : (IEnumerable<TemplateItem>)new TradeTemplateGetRequest { UserId = bmContext.CurrentContext.UserId, Token = bmContext.CurrentContext.Token }.Execute(bmContext.CurrentConfig).Fields["templates"];
                        // Each such item's ShipFee holds its template id, put there by WaresJoin's
                        // ShipFee rule, and is matched against TempId; no match leaves the details
                        // null. templates is null only when withTemplate is empty, and then this
                        // ForEach has nothing to run.
                        withTemplate.ForEach(w => w.templateWithDetailsInfo = templates.Where(t => t.TempId == w.waresInfo.ShipFee).Select(TemplateGetByIdModule.ToDetails).FirstOrDefault());
                    }
                    // OnExecuted runs for both outcomes, carrying SUCCESS or ERROR_STATUS.
                    OnExecuted(bmContext, result, output);
                } catch (Exception ex) { OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), bmContext); }
            } catch (Exception) { }
        }
    }
}
