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
using cn.fennonex.desktop.fenxiao.service.protocol.request.trade;
using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;

namespace cn.fennonex.desktop.fenxiao.service.business.module.trade
{
    /// <summary>
    /// Module "TRADESEND" ships a single order and needs a signed-in user.
    /// </summary>
    [BusinessModuleAttribute
     (
      Name = "TRADESEND",
      UserLevel = UserLevel.LOGON,
      Description = "单笔订单发货",
      BlockType = typeof(TradeBlock)
     )]
    public class TradesendModule : BusinessModule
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

                    // Unlike the other session modules here, this one never copies UserId or Token
                    // from CurrentContext, so they must come through CurrentParameters.
                    var request = new TradesendRequest();
                    request.AutoApply(command.CurrentParameters);

                    var response = request.Execute(command.CurrentConfig);

                    // An error status is reported with empty outputs. The status description and
                    // code are not passed on here, unlike the other modules.
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                    }
                    else
                    {
                        // Success replaces the outputs with the response fields themselves, so
                        // OnExecuted receives that same dictionary.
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
