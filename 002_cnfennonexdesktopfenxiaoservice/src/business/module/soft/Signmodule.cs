/*
 * Signs the software distribution agreement for the logged-on user by building a SignRequest from
 * the parameters and the session, executing it, and handing the result to OnExecuted. An invalid
 * context falls into the silent outer catch, while failures after that point go to OnException
 * with the block and module names.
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
using cn.fennonex.desktop.fenxiao.service.protocol.request.soft;
using cn.fennonex.desktop.fenxiao.service.protocol.response.soft;

namespace cn.fennonex.desktop.fenxiao.service.business.module.soft
{
    [BusinessModuleAttribute
     (
      Name = "SIGN",
      UserLevel = UserLevel.LOGON,
      Description = "签署软件分销协议",
      BlockType = typeof(SoftBlock)
     )]
    public class Signmodule : BusinessModule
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

                    var request = new SignRequest();
                    // AutoApply runs first, and UserId and Token are assigned after it, so the
                    // session's values win over same-named parameters.
                    request.AutoApply(command.CurrentParameters);
                    request.UserId = command.CurrentContext.UserId;
                    request.Token = command.CurrentContext.Token;

                    var response = request.Execute(command.CurrentConfig);

                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        outputs.Add("statusinfo", response.StatusInformation.Description);
                        outputs.Add("status", response.StatusInformation.StatusCode);
                        // Besides statusinfo and status, the description is stored a third time
                        // under the text form of ERROR_STATUS, so a lookup by the result's text
                        // also finds the message.
                        outputs.Add(BusinessModuleExecuteResult.ERROR_STATUS.ToString(), response.StatusInformation.Description);
                    }
                    else
                    {
                        // On success the response's Fields dictionary itself is passed on, with
                        // nothing added to it.
                        outputs = response.Fields;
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
