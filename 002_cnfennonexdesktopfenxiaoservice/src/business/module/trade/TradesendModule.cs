/*
 * Ships one order for the logged-on user. Callers name the order, waybill and carrier in different
 * ways, so the module first rewrites them into the orderid, outsid and companycode parameters that
 * TradesendRequest reads. It then applies the parameters, sets the session id and token, and
 * executes the request. The outcome goes to OnExecuted, either as error details via
 * TradeContractJoin.AddError or as the response fields with state "ok" and a message, and
 * exceptions in the body are reported through OnException.
 */
using System;
using System.Web;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Reflection;
using System.Security;
using FennoNex.Material.ServiceDataContract.Order;

using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.utils;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.protocol;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.request.trade;
using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;

namespace cn.fennonex.desktop.fenxiao.service.business.module.trade
{
    [BusinessModuleAttribute
     (
      Name = "TRADESEND",
      UserLevel = UserLevel.LOGON,
      Description = "单笔订单发货",
      BlockType = typeof(TradeBlock)
     )]
    public class TradesendModule : BusinessModule
    {
        protected override void
        Execute(Object context)
        {
            try
            {
                if (context == null || !(context is BusinessModuleExecuteContext))
                {
                    throw new InvalidOperationException("Invalid Context");
                }
                var command = (BusinessModuleExecuteContext)context;
                try
                {
                    OnExecute(command);
                    var outputs = new Dictionary<string, Object>();
                    var result = BusinessModuleExecuteResult.SUCCESS;

                    var request = new TradesendRequest();
                    // The details dialog puts a SendGoodsRequest under "requestItem"; the send
                    // dialog gives TradeId, TransferId (the waybill) and Transfer (the carrier).
                    SendGoodsRequest send = command.CurrentParameters.GetValueOrDefault("requestItem", null) as SendGoodsRequest;
                    // A SendGoodsRequest takes precedence, and the TradeId form is used only when
                    // no such object is present. With neither, the parameters reach AutoApply
                    // unchanged.
                    if (send != null)
                    {
                        command.CurrentParameters["orderid"] = send.OrderId;
                        command.CurrentParameters["outsid"] = send.PostId;
                        command.CurrentParameters["companycode"] = send.CompanyCode;
                    }
                    else if (command.CurrentParameters.ContainsKey("TradeId"))
                    {
                        // TradeId is read by indexer because ContainsKey was just checked.
                        // TransferId and Transfer may be absent; they then fall back to null, and
                        // that null overwrites any outsid or companycode already present.
                        command.CurrentParameters["orderid"] = command.CurrentParameters["TradeId"];
                        command.CurrentParameters["outsid"] = command.CurrentParameters.GetValueOrDefault("TransferId", null);
                        command.CurrentParameters["companycode"] = command.CurrentParameters.GetValueOrDefault("Transfer", null);
                    }
                    // The rewrites must come before AutoApply, and they stay in the shared
                    // dictionary after this call returns.
                    request.AutoApply(command.CurrentParameters);
                    request.UserId = command.CurrentContext.UserId;
                    request.Token = command.CurrentContext.Token;

                    var response = request.Execute(command.CurrentConfig);

                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        // At this point the outputs are still the fresh, empty dictionary, so
                        // whatever AddError writes is all the caller receives on failure.
                        TradeContractJoin.AddError(outputs, response.StatusInformation.Description, response.StatusInformation.StatusCode, "message", "MessageText");
                    }
                    else
                    {
                        outputs = response.Fields;
                        outputs.Add("state", "ok");
                        // The status description is passed on as the message even on success, next
                        // to state "ok".
                        outputs.Add("message", response.StatusInformation.Description);
                    }

                    OnExecuted(command, result, outputs);
                }
                catch (Exception ex)
                {
                    OnException(ex, String.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), command);
                }
            }
            catch (Exception ex)
            {/* NEVER EXCEPTION */}
        }
    }
}
