/*
 * Sends a reply to a system message. The parent message id, receivers, title and content from the
 * caller's SendMessagesRequest are copied into the shared parameters. A SendMessageRequest built
 * from those parameters runs with the session's user id and token, and the id of the new message
 * comes back in a SendMessagesResponse under SERVICE_RESPONSE. Hooks run in the order OnExecute,
 * then OnExecuted with SUCCESS or ERROR_STATUS, or OnException if a step throws.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.user
{
    using System;
    using System.Collections.Generic;
    using FennoNex.Material.ServiceDataContract.Message;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
    using FennoNex.Material.ServiceDataContract;

    /// <summary>
    /// 回复系统消息。SysteSendMsg 把 SendMessagesRequest 放在 BusinessFactor.SERVICE_INPUT 下，
    /// 从结果的 BusinessFieldName.SERVICE_RESPONSE 读回 SendMessagesResponse。
    /// </summary>
    [BusinessModuleAttribute(Name = "SENDMESSAGES", UserLevel = UserLevel.LOGON,
        Description = "发送私信",
        BlockType = typeof(business.block.UserBlock))]
    public class SendMessageModule : business.module.BusinessModule
    {
        protected override void Execute(object context)
        {
            try
            {
                // An invalid context throws into the outer empty catch, so the call returns
                // without calling any hook.
                if (context == null || !(context is BusinessModuleExecuteContext))
                {
                    throw new InvalidOperationException("Invalid Context");
                }

                BusinessModuleExecuteContext bizContext = (BusinessModuleExecuteContext)context;

                try
                {
                    this.OnExecute(bizContext);

                    Dictionary<string, object> fields = new Dictionary<string, object>();
                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;

                    // With no SendMessagesRequest under SERVICE_INPUT, nothing is copied, and the
                    // request is built from the parameters as they already are.
                    SendMessagesRequest input = bizContext.CurrentParameters.GetValueOrDefault(BusinessFactor.SERVICE_INPUT, null) as SendMessagesRequest;
                    if (input != null)
                    {
                        // These four entries remain in CurrentParameters after this call.
                        bizContext.CurrentParameters["pmsgid"] = input.PMsgID;
                        // PersonalReceivers is stored under receiver as it is, with no formatting
                        // done here.
                        bizContext.CurrentParameters["receiver"] = input.PersonalReceivers;
                        bizContext.CurrentParameters["title"] = input.Title;
                        bizContext.CurrentParameters["content"] = input.Content;
                    }

                    SendMessageRequest request = new SendMessageRequest();
                    request.AutoApply(bizContext.CurrentParameters);
                    request.UserId = bizContext.CurrentContext.UserId;
                    // These are set after AutoApply, so the session's user id and token override
                    // any that AutoApply set.
                    request.Token = bizContext.CurrentContext.Token;

                    SendMessageResponse response = request.Execute(bizContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        fields.Add("statusinfo", response.StatusInformation.Description);
                        // On error the result holds only statusinfo and status, with no
                        // SERVICE_RESPONSE entry.
                        fields.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        fields = response.Fields;
                        // Only the new message id is passed back. If the response's dictionary
                        // already held SERVICE_RESPONSE, Add throws and the call goes to
                        // OnException.
                        fields.Add(BusinessFieldName.SERVICE_RESPONSE, new SendMessagesResponse { MsgID = response.MsgId });
                    }

                    this.OnExecuted(bizContext, result, fields);
                }
                catch (Exception ex)
                {
                    this.OnException(ex,
                       string.Format("Block {0} Module {1} occurred exception {2}",
                       this.ModuleInfo.BlockType, this.ModuleInfo.Name, ex.Message),
                       bizContext);
                }
            }
            catch (Exception)
            { }
        }
    }
}
