/*
 * Logs the user out by clearing the user, token, user id and level on the shared session context,
 * reporting success through OnExecuted and then refreshing the engine. No remote request is made.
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

namespace cn.fennonex.desktop.fenxiao.service.business.module.user
{
    [BusinessModuleAttribute
     (
      Name = "LOGOUT",
      UserLevel = UserLevel.LOGON,
      Description = "用户注销",
      BlockType = typeof(UserBlock)
     )]
    public class UserLogoutModule : BusinessModule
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

                    // Do clear
                    command.CurrentContext.User = null;
                    // Context must be a reference type for assignments through this property to
                    // compile, so these writes change the session object the caller holds, not a
                    // copy.
                    command.CurrentContext.Token = null;
                    command.CurrentContext.UserId = null;
                    command.CurrentContext.UserLevelInt = 0;

                    OnExecuted(command, result, outputs);

                    // The refresh comes after OnExecuted, so its handlers run first. If the
                    // refresh throws, OnException is called after success was already reported.
                    command.CurrentEngine.RefreshEngine();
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
