/*
 * Runs an ItemQueryByidRequest filled from the parameters and the caller's session. On success the
 * response's fields become the result as they are. On failure only "statusinfo" and "status" are
 * set, because AddError gets no extra keys. A thrown exception goes to OnException instead of
 * OnExecuted.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.trade
{
    using System;
    using System.Collections.Generic;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.trade;

    /// <summary>
    /// 按淘宝交易号查询对应的平台商品与平台订单（参数 tid、outid、numiid，逗号分隔；结果 "List"）
    /// </summary>
    [BusinessModuleAttribute(Name = "ITEMQUERYBYTID", UserLevel = UserLevel.LOGON,
        Description = "按淘宝交易号查询平台商品与订单",
        BlockType = typeof(business.block.TradeBlock))]
    public class ItemQueryByTidModule : BusinessModule
    {
        protected override void Execute(object context)
        {
            try
            {
                if (context == null || !(context is BusinessModuleExecuteContext))
                {
                    throw new InvalidOperationException("Invalid Context");
                }
                var bizContext = (BusinessModuleExecuteContext)context;
                try
                {
                    OnExecute(bizContext);
                    var fields = new Dictionary<string, object>();
                    var result = BusinessModuleExecuteResult.SUCCESS;
                    var request = new ItemQueryByidRequest();
                    // AutoApply runs first, so the user id and token set next override any values
                    // it gave these properties.
                    request.AutoApply(bizContext.CurrentParameters);
                    request.UserId = bizContext.CurrentContext.UserId;
                    request.Token = bizContext.CurrentContext.Token;
                    var response = request.Execute(bizContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        TradeContractJoin.AddError(fields, response.StatusInformation.Description, response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        // The response's own dictionary is handed on, so every field it holds
                        // reaches the caller and nothing is added.
                        fields = response.Fields;
                    }
                    OnExecuted(bizContext, result, fields);
                }
                catch (Exception e)
                {
                    // Errors in the request or in the response handling end here, and OnExecuted
                    // is then not called for this run.
                    OnException(e, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, e.Message), bizContext);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
