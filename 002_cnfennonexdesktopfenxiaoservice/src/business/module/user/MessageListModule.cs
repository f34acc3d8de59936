/*
 * Pages through a user's system messages. Filter and paging values from the caller's
 * GetUserMessageListRequest are copied into the shared parameters. A MessageListRequest built from
 * those parameters runs with the session's user id and token, and each returned Message becomes a
 * MessageInfo. The list is returned inside a GetUserMessageListResponse, and the response's total
 * count is not returned on its own: it is copied into every item as RecordCount. An empty page
 * therefore carries no total at all.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.user
{
    using System;
    using System.Collections.Generic;
    using JPay.Material.DomainModule.Message;
    using JPay.Material.ServiceDataContract.Message;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
    using FennoNex.Material.ServiceDataContract;

    /// <summary>
    /// 查询系统消息。SystemMsg 把 GetUserMessageListRequest 放在 BusinessFactor.SERVICE_INPUT 下，
    /// 从结果的 "BusinessResult" 读回 GetUserMessageListResponse。
    /// </summary>
    [BusinessModuleAttribute(Name = "GETSYSTEMMSG", UserLevel = UserLevel.LOGON,
        Description = "查询系统消息",
        BlockType = typeof(business.block.UserBlock))]
    public class MessageListModule : business.module.BusinessModule
    {
        protected override void Execute(object context)
        {
            try
            {
                // A null or mistyped context throws, and the outer empty catch swallows it, so no
                // hook runs.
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

                    // A null input writes nothing, leaving the request to be built from the
                    // existing contents of CurrentParameters.
                    GetUserMessageListRequest input = bizContext.CurrentParameters.GetValueOrDefault(BusinessFactor.SERVICE_INPUT, null) as GetUserMessageListRequest;
                    if (input != null)
                    {
                        // Six entries are written: page index, page size, read state, module,
                        // sender and title. A null property is stored as a null entry rather than
                        // left out, and all six stay in CurrentParameters afterwards.
                        bizContext.CurrentParameters["pageindex"] = input.PageIndex;
                        bizContext.CurrentParameters["pagesize"] = input.PageSize;
                        bizContext.CurrentParameters["hasread"] = input.HasRead;
                        bizContext.CurrentParameters["module"] = input.Module;
                        bizContext.CurrentParameters["sender"] = input.Sender;
                        bizContext.CurrentParameters["title"] = input.Title;
                    }

                    MessageListRequest request = new MessageListRequest();
                    request.AutoApply(bizContext.CurrentParameters);
                    request.UserId = bizContext.CurrentContext.UserId;
                    // The user id and token are assigned after AutoApply, so the session's values
                    // are the ones sent.
                    request.Token = bizContext.CurrentContext.Token;

                    MessageListResponse response = request.Execute(bizContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        fields.Add("statusinfo", response.StatusInformation.Description);
                        // On error the result has statusinfo and status but no "BusinessResult"
                        // entry.
                        fields.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        // The response's field dictionary is reused, and the wrapped list is added
                        // into it below.
                        fields = response.Fields;
                        List<MessageInfo> messages = new List<MessageInfo>();
                        // A null MessageList is treated as empty, which yields an empty
                        // MessageList in the wrapper rather than null.
                        foreach (Message message in response.MessageList ?? new System.Collections.ObjectModel.ObservableCollection<Message>())
                        {
                            // Only the exact string "1" gives the read label 已阅读. Any other
                            // HasRead value, including null or "0", gives the unread label 未阅读.
                            // Every item gets the same RecordCount: with a TotalCount of 45 and a
                            // page of 10, each of the 10 items carries 45.
                            messages.Add(new MessageInfo
                            {
                                MsgID = message.MsgId,
                                Title = message.Title,
                                Sender = message.Sender,
                                HasRead = message.HasRead,
                                HasReadName = message.HasRead == "1" ? "已阅读" : "未阅读",
                                EffectDate = message.EffectDate,
                                RecordCount = response.TotalCount
                            });
                        }
                        // If response.Fields already holds "BusinessResult", Add throws and the
                        // call ends in OnException.
                        fields.Add("BusinessResult", new GetUserMessageListResponse { MessageList = messages });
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
