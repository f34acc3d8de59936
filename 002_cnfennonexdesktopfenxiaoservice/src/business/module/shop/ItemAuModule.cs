/*
 * Submits one item for authorisation as the logged-on user. The parameters are applied to an
 * ItemAuRequest, the session's user id and token are set, and the request is executed with the
 * current configuration. An error status yields statusinfo and status outputs, while success
 * yields the response fields plus the caller's wid echoed back. Exceptions in the body go to
 * OnException, and the outer catch stops anything from escaping.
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
using cn.fennonex.desktop.fenxiao.service.protocol.request.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;

namespace cn.fennonex.desktop.fenxiao.service.business.module.shop
{
    [BusinessModuleAttribute
     (
      Name = "AU",
      UserLevel = UserLevel.LOGON,
      Description = "提交单个商品进行授权",
      BlockType = typeof(ShopBlock)
     )]
    public class ItemAuModule : BusinessModule
    {
        protected override void
        Execute(Object context)
        {
            try
            {
                // An invalid context throws into the outer, empty catch, so this case ends with no
                // OnExecuted or OnException call.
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

                    var request = new ItemAuRequest();
                    request.AutoApply(command.CurrentParameters);
                    request.UserId = command.CurrentContext.UserId;
                    request.Token = command.CurrentContext.Token;

                    var response = request.Execute(command.CurrentConfig);

                    if (response.StatusInformation.IsError)
                    {
                        // Here the outputs are still the fresh dictionary and hold only the two
                        // status entries added below.
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        outputs.Add("statusinfo", response.StatusInformation.Description);
                        outputs.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        outputs = response.Fields;
                        // The indexer needs a "wid" entry in the parameters; without one it
                        // throws, and the catch below reports it through OnException instead of
                        // OnExecuted.
                        outputs.Add("wid", command.CurrentParameters["wid"]);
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
