namespace cn.fennonex.desktop.fenxiao.service.business.module.trade {
    using System;
    using System.Collections.Generic;
    using cn.fennonex.desktop.fenxiao.service.business.block;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.trade;
    using cn.fennonex.desktop.fenxiao.service.model;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;

    /// <summary>
    /// Registered under the name "TRADESEARCH" in TradeBlock. It runs only for contexts holding the
    /// LOGON flag.
    /// </summary>
    [BusinessModule(Name = "TRADESEARCH", UserLevel = UserLevel.LOGON, Description = "查询当前用户的所有订单", BlockType = typeof(TradeBlock))]
    public class TradesearchModule : BusinessModule {

        /// <summary>
        /// Queries the current user's orders. It reports the result through OnExecuted, or through
        /// OnException if anything inside throws.
        /// </summary>
        protected override void Execute(object context) {
            try {
                // An invalid context ends the call silently, because the outer catch is empty and
                // OnException needs a context.
                if (context == null || !(context is BusinessModuleExecuteContext)) { throw new InvalidOperationException("Invalid Context"); }
                BusinessModuleExecuteContext bmContext = (BusinessModuleExecuteContext)context;
                try {
                    OnExecute(bmContext);
                    Dictionary<string, object> output = new Dictionary<string, object>();
                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;
                    TradesearchRequest request = new TradesearchRequest();
                    // Caller parameters are applied first. The assignments below then force the id
                    // and token from the logged-in context.
                    request.AutoApply(bmContext.CurrentParameters);
                    request.UserId = bmContext.CurrentContext.UserId;
                    request.Token = bmContext.CurrentContext.Token;
                    TradesearchResponse response = request.Execute(bmContext.CurrentConfig);
                    // On an error status, this module passes on the still-empty output dictionary,
                    // with only the result set to ERROR_STATUS.
                    if (response.StatusInformation.IsError) {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                    } else {
                        // The reply's Fields replace the output dictionary as a whole.
                        output = response.Fields;
                    }
                    OnExecuted(bmContext, result, output);
                } catch (Exception ex) { OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), bmContext); }
            } catch (Exception) { }
        }
    }
}
