/*
 * Runs the Alipay pay-in for a logged-on user: it turns the request parameters into an
 * AlipayInRequest, executes it against the current configuration and reports either the status
 * error or the response fields through OnExecuted. If the caller supplied a RedeemRequest under
 * "Request", its amount is copied in first, and a RedeemResponse carrying the returned Returl is
 * added to the outputs. Exceptions in the body are reported through OnException, and the outer
 * catch keeps anything from leaving Execute.
 */
using System;
using System.Web;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Reflection;
using System.Security;

using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.utils;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.protocol;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.request.funds;
using cn.fennonex.desktop.fenxiao.service.protocol.response.funds;
using FennoNex.Material.ServiceDataContract.Funds;

namespace cn.fennonex.desktop.fenxiao.service.business.module.funds
{
    [BusinessModuleAttribute
     (
      Name = "ALIPAYIN",
      UserLevel = UserLevel.LOGON,
      Description = "用支付宝为平台储值",
      BlockType = typeof(FundsBlock)
     )]
    public class AlipayInModule : BusinessModule
    {
        protected override void
        Execute(Object context)
        {
            try
            {
                // A null or differently typed context is rejected here; the throw lands in the
                // outer, empty catch, so this case reports nothing at all.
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

                    var request = new AlipayInRequest();
                    var redeemRequest = command.CurrentParameters.GetValueOrDefault("Request", null) as RedeemRequest;
                    if (redeemRequest != null)
                    {
                        // This must run before AutoApply so that the RedeemRequest's Money wins
                        // over any "amount" already in the shared parameter dictionary.
                        command.CurrentParameters["amount"] = redeemRequest.Money;
                    }
                    request.AutoApply(command.CurrentParameters);
                    // These are set after AutoApply, so the session's id and token override any
                    // same-named values taken from the parameters.
                    request.UserId = command.CurrentContext.UserId;
                    request.Token = command.CurrentContext.Token;

                    var response = request.Execute(command.CurrentConfig);

                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        outputs.Add("statusinfo", response.StatusInformation.Description);
                        outputs.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        // On success the outputs become the response's own Fields dictionary, so
                        // entries added below also go into that dictionary.
                        outputs = response.Fields;
                    }
                    if (redeemRequest != null)
                    {
                        // The pay-in screen reads the payment page here; none on a refusal.
                        outputs.Add("Response", new RedeemResponse { Returl = response.Returl });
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
