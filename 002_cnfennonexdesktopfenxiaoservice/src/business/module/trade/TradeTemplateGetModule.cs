/*
 * Fetches the freight templates available to the logged-on user. The TradeTemplateGetRequest
 * carries only the session's user id and token, so no parameters are read. On success the response
 * fields are passed on with the template list and its count added. On error only "statusinfo" and
 * "status" are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.model.shop;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.protocol.request.trade;
using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;

namespace cn.fennonex.desktop.fenxiao.service.business.module.trade
{
    /// <summary>
    /// 查询用户可用的运费模板（cn.fennonex.api.tradetemplateget）：结果 "CurrentUserTemplateList"（模板）与
    /// "RESULT"（模板数）；参数不用
    /// </summary>
    [BusinessModule(Name = "TRADETEMPLATEGET", UserLevel = UserLevel.LOGON, Description = "查询运费模板", BlockType = typeof(TradeBlock), AllowMultipleInstance = true)]
    public class TradeTemplateGetModule : BusinessModule
    {
        protected override void Execute(object context)
        {
            try
            {
                if (context == null || !(context is BusinessModuleExecuteContext)) { throw new InvalidOperationException("Invalid Context"); }
                BusinessModuleExecuteContext bmContext = (BusinessModuleExecuteContext)context;
                try
                {
                    OnExecute(bmContext);
                    Dictionary<string, object> output = new Dictionary<string, object>();
                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;
                    // Built without AutoApply, so nothing in CurrentParameters affects the query.
                    var request = new TradeTemplateGetRequest { UserId = bmContext.CurrentContext.UserId, Token = bmContext.CurrentContext.Token };
                    TradeTemplateGetResponse response = request.Execute(bmContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        output.Add("statusinfo", response.StatusInformation.Description);
                        output.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        output = response.Fields;
                        // ToList copies the templates once, so the count below matches the stored
                        // list. A null Templates would make it throw into OnException.
                        List<TemplateItem> templates = response.Templates.ToList();
                        // The indexer overwrites keys the response fields may already hold, where
                        // Add would throw. With 3 templates, "RESULT" is 3.
                        output["CurrentUserTemplateList"] = templates;
                        output["RESULT"] = templates.Count;
                    }
                    // A failed call still passes through OnExecuted with ERROR_STATUS, so handlers
                    // see the status keys rather than an exception.
                    OnExecuted(bmContext, result, output);
                }
                catch (Exception ex) { OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), bmContext); }
            }
            catch (Exception) { }
        }
    }
}
