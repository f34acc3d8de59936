/*
 * Sends a TradefinishRequest for one order, built from the caller's parameters plus the session's
 * user id and token, and reports the outcome through OnExecuted. A ReceiveAndConfirmOrderRequest
 * found under "RequestService" supplies the order id and pay password before the parameters are
 * applied. Error replies become error fields through TradeContractJoin.AddError. Successful
 * replies pass their fields on unchanged. Exceptions during the work reach OnException, and
 * anything thrown outside that block is swallowed.
 */
using System;
using System.Collections.Generic;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.protocol.request.trade;
using cn.fennonex.desktop.fenxiao.service.protocol.response;
using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
using FennoNex.Material.ServiceDataContract.Order;

namespace cn.fennonex.desktop.fenxiao.service.business.module.trade
{
    [BusinessModule(
        Name = "TRADEFINISH",
        UserLevel = UserLevel.LOGON,
        Description = "单笔订单确认收货",
        BlockType = typeof(TradeBlock))]
    public class TradefinishModule : BusinessModule
    {
        protected override void Execute(object context)
        {
            try
            {
                if (context == null || !(context is BusinessModuleExecuteContext))
                {
                    throw new InvalidOperationException("Invalid Context");
                }

                BusinessModuleExecuteContext currentContext = (BusinessModuleExecuteContext)context;

                try
                {
                    OnExecute(currentContext);

                    IDictionary<string, object> parameters = new Dictionary<string, object>();

                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;

                    #region MODULE EXECUTE CODE HERE
                    cn.fennonex.desktop.fenxiao.service.protocol.request.trade.TradefinishRequest request = new cn.fennonex.desktop.fenxiao.service.protocol.request.trade.TradefinishRequest();

                    // The finish dialog puts a ReceiveAndConfirmOrderRequest under "RequestService".
                    ReceiveAndConfirmOrderRequest confirm = currentContext.CurrentParameters.GetValueOrDefault("RequestService", null) as ReceiveAndConfirmOrderRequest;
                    // The as-cast yields null both when the key is missing and when it holds
                    // another type. In either case the parameters reach AutoApply untouched.
                    if (confirm != null)
                    {
                        // These writes go into the caller's dictionary before AutoApply and
                        // overwrite any "orderid" or "paypass" entries already there.
                        currentContext.CurrentParameters["orderid"] = confirm.OrderId;
                        currentContext.CurrentParameters["paypass"] = confirm.Paypwd;
                    }
                    request.AutoApply(currentContext.CurrentParameters);
                    request.UserId = currentContext.CurrentContext.UserId;
                    request.Token = currentContext.CurrentContext.Token;

                    cn.fennonex.desktop.fenxiao.service.protocol.response.trade.TradefinishResponse response = request.Execute(currentContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        // AddError fills the still-empty local dictionary from the description,
                        // the status code and the key name "ResultMessage", while result stays
                        // ERROR_STATUS.
                        TradeContractJoin.AddError(parameters, response.StatusInformation.Description, response.StatusInformation.StatusCode, "ResultMessage");
                    }
                    else
                    {
                        // Success replaces the local dictionary with the reply's fields, so
                        // OnExecuted receives exactly what the service returned.
                        parameters = response.Fields;
                    }
                    #endregion

                    OnExecuted(currentContext, result, parameters);
                }
                catch (Exception ex)
                {
                    OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), currentContext);
                }
            }
            catch(Exception)
            {
            }
        }
    }
}
