/*
 * Runs the QUERYALLCODE query. A QueryAllCodeRequest is built from the request parameters plus the
 * context's user id and token, and either the response fields or its error status are passed to
 * OnExecuted.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.soft {
    using System;
    using System.Collections.Generic;
    using cn.fennonex.desktop.fenxiao.service.business.block;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.soft;
    using cn.fennonex.desktop.fenxiao.service.model;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.soft;

    /// <summary>
    /// Declared as QUERYALLCODE in SoftBlock with UserLevel.LOGON.
    /// </summary>
    [BusinessModule(Name = "QUERYALLCODE", UserLevel = UserLevel.LOGON, Description = "查询所有未使用的激活码", BlockType = typeof(SoftBlock))]
    public class QueryAllCodeModule : BusinessModule {

        protected override void Execute(object context) {
            try {
                if (context == null || !(context is BusinessModuleExecuteContext)) { throw new InvalidOperationException("Invalid Context"); }
                BusinessModuleExecuteContext bmContext = (BusinessModuleExecuteContext)context;
                try {
                    OnExecute(bmContext);
                    Dictionary<string, object> output = new Dictionary<string, object>();
                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;
                    QueryAllCodeRequest request = new QueryAllCodeRequest();
                    // Parameters are applied as given, with no mapping from a screen object as
                    // some other modules do.
                    request.AutoApply(bmContext.CurrentParameters);
                    request.UserId = bmContext.CurrentContext.UserId;
                    request.Token = bmContext.CurrentContext.Token;
                    QueryAllCodeResponse response = request.Execute(bmContext.CurrentConfig);
                    // On an error status the output holds only "statusinfo" and "status".
                    // Otherwise it is replaced by response.Fields.
                    if (response.StatusInformation.IsError) {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        output.Add("statusinfo", response.StatusInformation.Description);
                        output.Add("status", response.StatusInformation.StatusCode);
                    } else {
                        output = response.Fields;
                    }
                    // Reports ERROR_STATUS or SUCCESS. Exceptions thrown earlier reach OnException
                    // with the block and module names in the message.
                    OnExecuted(bmContext, result, output);
                } catch (Exception ex) { OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), bmContext); }
            } catch (Exception) { }
        }
    }
}
