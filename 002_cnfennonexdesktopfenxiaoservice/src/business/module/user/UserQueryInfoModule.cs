/*
 * Loads the logged-on user's profile with a QueryInfoRequest. On success it publishes the profile
 * as a UserInfo under "USERINFO", stores the reply as the session's User and refreshes the
 * engines. Error replies yield only status fields and leave the session untouched. The result goes
 * to OnExecuted before a TokenReset flag, on either kind of reply, runs the engine's USER LOGOUT
 * module. Exceptions during the work reach OnException, and anything thrown outside that block,
 * including the one for a bad context, is swallowed.
 */
using System;
using System.Collections.Generic;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.protocol.request.user;
using cn.fennonex.desktop.fenxiao.service.protocol.response;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
using FennoNex.Material.DomainModule;

namespace cn.fennonex.desktop.fenxiao.service.business.module.user
{
    [BusinessModule(
        Name = "QUERYINFO",
        UserLevel = UserLevel.LOGON,
        Description = "获取用户信息",
        BlockType = typeof(UserBlock))]
    public class UserQueryInfoModule : BusinessModule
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
                    QueryInfoRequest request = new QueryInfoRequest();

                    // The session's user id and token are set after AutoApply, so they take
                    // precedence over anything the parameters supplied.
                    request.AutoApply(currentContext.CurrentParameters);
                    request.UserId = currentContext.CurrentContext.UserId;
                    request.Token = currentContext.CurrentContext.Token;

                    QueryInfoResponse response = request.Execute(currentContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        parameters.Add("statusinfo", response.StatusInformation.Description);
                        parameters.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        parameters = response.Fields;
                        // Each field is copied straight from the reply. Jytuserid is nullable
                        // there, and GetValueOrDefault turns a missing value into the default of
                        // its underlying type.
                        parameters.Add("USERINFO", new UserInfo
                        {
                            UserName = response.UserName, UserLevel = response.UserLevel, Money = response.Money,
                            UserID = response.UserId, TrueName = response.TrueName, Idcard = response.IdCard, Mobile = response.Mobile, Email = response.Email,
                            Addtime = response.AddTime, Lasttime = response.LastTime, Lastip = response.LastIP, Jytuserid = response.Jytuserid.GetValueOrDefault(),
                            TaobaoName = response.TaobaoName, Tbcount = response.TbCount, PaipaiName = response.PaipaiName, Ppcount = response.PpCount
                        });

                        // The session takes the new reply before either refresh below runs.
                        currentContext.CurrentContext.User = response;

                        // For example, a session level of 1 and a reply level of 2 sets the
                        // session to 2 and refreshes BusinessEngine.Default. Equal levels skip
                        // both steps.
                        if (currentContext.CurrentContext.UserLevelInt != response.UserLevel)
                        {
                            currentContext.CurrentContext.UserLevelInt = response.UserLevel;

                            BusinessEngine.Default.RefreshEngine();
                        }

                        // Runs on every successful reply, whether or not the level changed. If the
                        // current engine is the default engine and the level changed, that engine
                        // is refreshed twice.
                        currentContext.CurrentEngine.RefreshEngine();
                    }
                    #endregion

                    OnExecuted(currentContext, result, parameters);

                    if (response.StatusInformation.TokenReset) currentContext.CurrentEngine.Execute("USER", "LOGOUT",
                                                                                                     BusinessEngine.EmptyParameters,
                                                                                                     null);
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
