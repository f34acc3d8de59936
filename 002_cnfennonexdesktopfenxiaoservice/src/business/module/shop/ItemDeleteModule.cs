/*
 * Sends a request to delete one shop item. The module is registered as DELETE in the shop block
 * and needs a logged-on user. Execute checks the context and calls OnExecute. It then builds an
 * ItemDeleteResquest from the current parameters plus the session's user id and token, and runs it
 * against the current config. Either the error status or the response fields go to OnExecuted, and
 * any exception from those steps goes to OnException with the block and module names in the
 * message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.protocol.request.shop;

using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
using cn.fennonex.desktop.fenxiao.service.model.user;

namespace cn.fennonex.desktop.fenxiao.service.business.module.shop
{
    /// <summary>
    /// 删除单个商品
    /// </summary>
    [BusinessModule(Name = "DELETE",
                    UserLevel = UserLevel.LOGON,
                    BlockType = typeof(ShopBlock),
                    Description = "删除单个商品")]
    public class ItemDeleteModule : BusinessModule
    {
#region 执行业务
        /// <summary>
        /// 执行业务
        /// </summary>
        /// <param name="context">执行上下文</param>
        protected override void Execute(object context)
        {
            try
            {
                //转换执行上下文
                if (context == null || !(context is BusinessModuleExecuteContext))
                {
                    // The outer catch below receives this and discards it, so a null or
                    // wrong-typed context ends the call without OnExecute, OnExecuted or
                    // OnException being reached.
                    throw new InvalidOperationException("Invalid Context");
                }

                BusinessModuleExecuteContext executeContext = (BusinessModuleExecuteContext)context;

                #region Try执行
                try
                {
                    OnExecute(executeContext);

                    Dictionary<string, object> fields = new Dictionary<string, object>();
                    //默认是成功
                    BusinessModuleExecuteResult execResult = BusinessModuleExecuteResult.SUCCESS;

                    //新建请求
                	ItemDeleteResquest request = new ItemDeleteResquest();

                	//使用参数
                	request.AutoApply(executeContext.CurrentParameters);
                    // These are assigned after AutoApply, so they decide the final UserId and
                    // Token whatever AutoApply put into the same properties.
                    request.UserId = executeContext.CurrentContext.UserId;
                    request.Token = executeContext.CurrentContext.Token;

                    //执行获得返回
                    var response = request.Execute(executeContext.CurrentConfig);

                    //如果应答有问题
                    if (response.StatusInformation.IsError)
                    {
                        // On an error status only the description and the code are passed on,
                        // under the keys statusinfo and status.
                        execResult = BusinessModuleExecuteResult.ERROR_STATUS;
                        fields.Add("statusinfo", response.StatusInformation.Description);
                        fields.Add("status", response.StatusInformation.StatusCode);
                    }
                    //正常的应答
                    else
                    {
                        fields = response.Fields;
                        // Adds the wid parameter to the result fields alongside the response's own
                        // fields.
                        fields.Add("wid",executeContext.CurrentParameters["wid"]);
                    }

                    OnExecuted(executeContext, execResult, fields);
                }
                catch (Exception ex)
                {
                    OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), executeContext);
                }
                #endregion
            }
            catch (Exception)
            {
                //多线程中的异常不在这里捕获
            }
        }
        #endregion
    }
}
