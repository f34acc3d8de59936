/*
 * Publishes a new item. WaresJoin.ApplyAdd first adjusts the shop parameters, then an
 * ItemAddRequest carrying the context's user id and token is executed, and its fields or error
 * status go to OnExecuted. On error the description is also placed where the add screen reads it.
 * An AddWaresRequest found under the "wname" parameter has its Title echoed back.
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
    /// Declared as ADD in ShopBlock with UserLevel.LOGON.
    /// </summary>
    [BusinessModule(Name = "ADD", UserLevel = UserLevel.LOGON, Description = "发布一个新商品", BlockType = typeof(ShopBlock))]
    public class ItemAddModule : BusinessModule {

        protected override void Execute(object context) {
            try {
                if (context == null || !(context is BusinessModuleExecuteContext)) { throw new InvalidOperationException("Invalid Context"); }
                BusinessModuleExecuteContext bmContext = (BusinessModuleExecuteContext)context;
                try {
                    OnExecute(bmContext);
                    Dictionary<string, object> output = new Dictionary<string, object>();
                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;
                    ItemAddRequest request = new ItemAddRequest();
                    // ApplyAdd must run before AutoApply so that its changes to the parameters
                    // reach the request.
                    WaresJoin.ApplyAdd(bmContext.CurrentParameters);
                    request.AutoApply(bmContext.CurrentParameters);
                    request.UserId = bmContext.CurrentContext.UserId;
                    request.Token = bmContext.CurrentContext.Token;
                    ItemaddResponse response = request.Execute(bmContext.CurrentConfig);
                    if (response.StatusInformation.IsError) {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        output.Add("statusinfo", response.StatusInformation.Description);
                        output.Add("status", response.StatusInformation.StatusCode);
                        // The add screen shows the refusal under "Description".
                        output.Add("Description", response.StatusInformation.Description);
                    } else {
                        // Success output is the response's Fields dictionary itself, which the
                        // "wname" write below then modifies.
                        output = response.Fields;
                    }
                    // The Taobao import reads back the title of the item it put under "wname".
                    var imported = bmContext.CurrentParameters.GetValueOrDefault("wname", null) as FennoNex.Material.ServiceDataContract.Wares.AddWaresRequest;
                    // The indexer adds or replaces "wname", so the title overwrites any value the
                    // response gave that key. Nothing changes when the parameter is absent or of
                    // another type.
                    if (imported != null) output["wname"] = imported.Title;
                    OnExecuted(bmContext, result, output);
                } catch (Exception ex) { OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), bmContext); }
            } catch (Exception) { }
        }
    }
}
