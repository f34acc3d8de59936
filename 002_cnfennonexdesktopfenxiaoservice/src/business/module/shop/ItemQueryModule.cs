/*
 * Queries one item for a logged-on user. The caller's parameters fill an ItemQueryRequest, which
 * is sent with the session's user id and token, and the outcome goes to OnExecuted. If any
 * parameter value is a QueryWaresByIdRequest, its id is fed in as "wid" and the reply is also
 * wrapped as a QueryWaresByIdResponse. Exceptions during the work reach OnException. Any other
 * exception, including the one for a bad context, is swallowed by the outer catch.
 */
using System;
using System.Collections.Generic;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.protocol.request.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.response;
using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
using System.Linq;
using FennoNex.Material.ServiceDataContract.Wares;

namespace cn.fennonex.desktop.fenxiao.service.business.module.shop
{
    [BusinessModule(
        Name = "QUERY",
        UserLevel = UserLevel.LOGON,
        Description = "查询单个商品信息(性能高)",
        BlockType = typeof(ShopBlock),
        AllowMultipleInstance = true)]
    public class ItemQueryModule : BusinessModule
    {
        #region IMPL
        protected override void Execute(object context)
        {
            try
            {
                if (context == null || ! (context is BusinessModuleExecuteContext))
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
                    ItemQueryRequest request = new ItemQueryRequest();

                    // FirstOrDefault over key/value pairs returns a default pair with a null Value
                    // when nothing matches, which is why the test below checks Value rather than
                    // the pair. If several entries hold such requests, the first in enumeration
                    // order is used.
                    var byId = currentContext.CurrentParameters.FirstOrDefault(kv => kv.Value is QueryWaresByIdRequest);
                    if (byId.Value != null)
                    {
                        // Written before AutoApply so the id sits under the same key as the
                        // request's "wid" parameter. This changes the caller's dictionary in
                        // place.
                        currentContext.CurrentParameters["wid"] = (byId.Value as QueryWaresByIdRequest).WaresId;
                    }
                    request.AutoApply(currentContext.CurrentParameters);
                    request.UserId = currentContext.CurrentContext.UserId;
                    request.Token = currentContext.CurrentContext.Token;

                    ItemQueryResponse response = request.Execute(currentContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        parameters.Add("statusinfo", response.StatusInformation.Description);
                        parameters.Add("status", response.StatusInformation.StatusCode);
                        parameters.Add("errorMessage", response.StatusInformation.Description);
                    }
                    else
                    {
                        // On success the reply's own field dictionary becomes the result, and the
                        // empty dictionary created above is dropped.
                        parameters = response.Fields;
                        if (byId.Value != null)
                        {
                            var found = new QueryWaresByIdResponse { WaresInfo = WaresJoin.ToFullInfo(response, currentContext.CurrentContext) };
                            // The by-id request is replaced by its response under the caller's
                            // original key, and the same object is also stored under "response".
                            // For example, a request passed under "RequestService" comes back as a
                            // QueryWaresByIdResponse under "RequestService".
                            parameters[byId.Key] = found;
                            parameters["response"] = found;
                        }
                    }
                    #endregion

                    OnExecuted(currentContext, result, parameters);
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
        #endregion
    }
}
