/*
 * Fetches the list of version-choice questions for a logged-on user. A
 * VersionSwitchQuestionListRequest is built from the shared parameters as they stand, given the
 * session's user id and token, and executed. On success only each question's Answer is kept.
 * Unlike the other modules in this folder, it copies nothing from an input object and returns a
 * bare list rather than a wrapper response type. OnExecute comes first and OnExecuted last, with
 * OnException taking any exception raised between them.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.user
{
    using System;
    using System.Collections.Generic;
    using FennoNex.Material.DomainModule;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
    using FennoNex.Material.ServiceDataContract;

    /// <summary>
    /// 查询版本选择问题。VersionSwitchHint 把 GetVersionSwitchQuestionListRequest 放在
    /// "Fennonex.Key.GetVersionSwitchQuestionListRequest" 下（它没有要传的字段），并从
    /// "Fennonex.Key.GetVersionSwitchQuestionListResponse" 读回问题列表。
    /// </summary>
    [BusinessModuleAttribute(Name = "GETVERSIONSWITCHQUESTIONLIST", UserLevel = UserLevel.LOGON,
        Description = "查询版本选择问题",
        BlockType = typeof(business.block.UserBlock))]
    public class VersionSwitchQuestionListModule : business.module.BusinessModule
    {
        protected override void Execute(object context)
        {
            try
            {
                // A wrong or null context throws into the outer empty catch, so the call returns
                // without any hook being called.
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

                    // No input object is read, so whatever already sits in CurrentParameters is
                    // what AutoApply receives.
                    VersionSwitchQuestionListRequest request = new VersionSwitchQuestionListRequest();
                    request.AutoApply(bizContext.CurrentParameters);
                    request.UserId = bizContext.CurrentContext.UserId;
                    // These are set after AutoApply, so the session's user id and token are the
                    // values sent.
                    request.Token = bizContext.CurrentContext.Token;

                    VersionSwitchQuestionListResponse response = request.Execute(bizContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        fields.Add("statusinfo", response.StatusInformation.Description);
                        // On error only statusinfo and status come back, and the response key is
                        // absent.
                        fields.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        // The response's field dictionary is reused, and the list is added into it
                        // below.
                        fields = response.Fields;
                        List<VersionSwitchQuestionInfo> questions = new List<VersionSwitchQuestionInfo>();
                        // A null QuestionList is treated as empty, giving an empty list rather
                        // than null.
                        foreach (VersionSwitchQuestion question in response.QuestionList ?? new System.Collections.ObjectModel.ObservableCollection<VersionSwitchQuestion>())
                        {
                            // Answer is the only property carried over from each question.
                            questions.Add(new VersionSwitchQuestionInfo { Answer = question.Answer });
                        }
                        // The value under this key is the list itself, not a response object. If
                        // the response's dictionary already held this key, Add throws and the call
                        // ends in OnException.
                        fields.Add("Fennonex.Key.GetVersionSwitchQuestionListResponse", questions);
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
