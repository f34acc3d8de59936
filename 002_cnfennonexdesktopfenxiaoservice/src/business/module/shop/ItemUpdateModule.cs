/*
 * Runs the single-item update against the shop service when this module executes. Execute checks
 * the context and calls OnExecute. It then fills an ItemUpdateRequest from the current parameters
 * and the caller's user id and token, runs the request with the current config, and passes a
 * result code and output fields to OnExecuted. Any exception after the context check goes to
 * OnException with a formatted message.
 */
using System;
using System.Collections.Generic;
using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.protocol.request.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
using cn.fennonex.desktop.fenxiao.service.business.block;


namespace cn.fennonex.desktop.fenxiao.service.business.module.shop
{
    /// <summary>
    /// Registers the module as UPDATE inside ShopBlock, open to logged-on users.
    /// </summary>
    [BusinessModuleAttribute(Name = "UPDATE", UserLevel = UserLevel.LOGON, Description = "更新单个商品信息", BlockType = typeof(cn.fennonex.desktop.fenxiao.service.business.block.ShopBlock))]
    public class ItemUpdateModule : BusinessModule
    {
        protected override void Execute(object context)
        {
            try
            {

                BusinessModuleExecuteContext ctx;

                // A null or differently typed context throws here. The outer catch receives that
                // exception, so OnExecute, OnExecuted and OnException never run for it.
                if (context != null && context is BusinessModuleExecuteContext)
                {
                    ctx = (BusinessModuleExecuteContext)context;
                }
                else
                {
                    throw new InvalidOperationException("Invalid Context");
                }

                try
                {

                    this.OnExecute(ctx);

                    Dictionary<string, object> outputFields = new Dictionary<string, object>();

                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;

                    //配置Request
                    ItemUpdateRequest request = new ItemUpdateRequest();

                    // WaresJoin.ApplyUpdate gets the parameters first, and AutoApply receives the
                    // same parameters afterwards.
                    WaresJoin.ApplyUpdate(ctx.CurrentParameters);
                    request.AutoApply(ctx.CurrentParameters);

                    // UserId and Token are assigned after AutoApply, so the values from the
                    // current context replace any value AutoApply set.
                    request.UserId = ctx.CurrentContext.UserId;

                    request.Token = ctx.CurrentContext.Token;

                    //配置Response
                    ItemupdateResponse response = request.Execute(ctx.CurrentConfig);

                    // On an error status the result becomes ERROR_STATUS, and only the status
                    // description and code are returned, under the keys statusinfo and status.
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        outputFields.Add("statusinfo", response.StatusInformation.Description);
                        outputFields.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        // On success the response's own field dictionary replaces the empty one,
                        // and the result stays SUCCESS.
                        outputFields = response.Fields;
                    }

                    this.OnExecuted(ctx, result, outputFields);

                }
                catch (Exception e)
                {
                    this.OnException(e, string.Format("Block {0} Module {1} occurred exception {2}",
                                                        ModuleInfo.BlockType, ModuleInfo.Name, e.Message), ctx);
                }

            }
            catch (Exception)
            {
            }

        }
    }

}
