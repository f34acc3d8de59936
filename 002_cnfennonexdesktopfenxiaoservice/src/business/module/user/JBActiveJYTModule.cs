/*
 * Sends the activation request for a user when this module executes. After the context check and
 * OnExecute, a JBActiveJYTRequest is filled from the current parameters and given the caller's
 * user id and token. It runs with the current config, and its status decides what OnExecuted
 * receives. Failures past the context check are passed to OnException along with a formatted
 * message.
 */
using System;
using System.Collections.Generic;
using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.protocol.request.user;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
using cn.fennonex.desktop.fenxiao.service.business.block;

namespace cn.fennonex.desktop.fenxiao.service.business.module.user
{
    /// <summary>
    /// Registers the module as JBACTIVEJYT inside UserBlock at the NORMAL user level.
    /// </summary>
    [BusinessModuleAttribute(Name = "JBACTIVEJYT", UserLevel = UserLevel.NORMAL, Description = "示例平台用户激活捷易通", BlockType = typeof(cn.fennonex.desktop.fenxiao.service.business.block.UserBlock))]
    public class JBActiveJYTModule : BusinessModule
    {
        protected override void Execute(object context)
        {
            try
            {

                BusinessModuleExecuteContext ctx;

                // A missing or wrongly typed context throws, and only the outer catch sees it, so
                // no handler method is called.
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
                    JBActiveJYTRequest request = new JBActiveJYTRequest();

                    // Unlike the item update module, no step runs on the parameters before
                    // AutoApply.
                    request.AutoApply(ctx.CurrentParameters);

                    // Setting these after AutoApply means the current context always supplies the
                    // user id and token.
                    request.UserId = ctx.CurrentContext.UserId;

                    request.Token = ctx.CurrentContext.Token;

                    //配置Response
                    JBActiveJYTResponse response = request.Execute(ctx.CurrentConfig);

                    // An error status yields ERROR_STATUS with two output fields, statusinfo
                    // holding the description and status holding the code.
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;

                        outputFields.Add("statusinfo", response.StatusInformation.Description);
                        outputFields.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        // Otherwise the response's fields become the output as they are.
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
