/*
 * Sends an activation request built from a user name and pay password. The module is registered as
 * JYTUERACTIVE in the user block at UserLevel.NORMAL rather than LOGON. If the parameters hold an
 * ActivatesRequest under BusinessFactor.SERVICE_INPUT, its JYTUserName and JYTPayPwd are copied
 * into the username and password keys. JYTUserActiveRequest is then filled by AutoApply and
 * executed with the current config. The error status or the response fields go to OnExecuted, and
 * exceptions go to OnException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.protocol.request.user;
using cn.fennonex.desktop.fenxiao.service.protocol.request.shop;
using cn.fennonex.desktop.fenxiao.service.model.user;

using cn.fennonex.desktop.fenxiao.service.protocol.response.soft;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
using FennoNex.Material.ServiceDataContract;
using FennoNex.Material.ServiceDataContract.User;

namespace cn.fennonex.desktop.fenxiao.service.business.module.user
{
    /// <summary>
    /// 捷易通用户激活
    /// </summary>
    [BusinessModule(Name = "JYTUERACTIVE",
                    UserLevel = UserLevel.NORMAL,
                    BlockType = typeof(UserBlock),
                    Description = "捷易通用户激活")]
    public class JYTUserActiveModule : BusinessModule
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
                    // The outer catch receives and drops this, so no result or error callback
                    // follows an invalid context.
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
                    JYTUserActiveRequest request = new JYTUserActiveRequest();

                    //使用参数
                    var activates = executeContext.CurrentParameters.GetValueOrDefault(BusinessFactor.SERVICE_INPUT, null) as ActivatesRequest;
                    // When the input is missing or of another type, the as cast gives null and
                    // AutoApply gets the parameters unchanged.
                    if (activates != null)
                    {
                        executeContext.CurrentParameters["username"] = activates.JYTUserName;
                        executeContext.CurrentParameters["password"] = activates.JYTPayPwd;
                    }
                    // Unlike the shop and trade modules, no session UserId or Token is assigned to
                    // the request after AutoApply.
                    request.AutoApply(executeContext.CurrentParameters);

                    //执行获得返回
                    var response = request.Execute(executeContext.CurrentConfig);

                    //如果应答有问题
                    if (response.StatusInformation.IsError)
                    {
                        execResult = BusinessModuleExecuteResult.ERROR_STATUS;
                        // Errors are reported as statusinfo for the description and status for the
                        // code, the same keys the shop delete module uses.
                        fields.Add("statusinfo", response.StatusInformation.Description);
                        fields.Add("status", response.StatusInformation.StatusCode);
                    }
                    //正常的应答
                    else
                    {
                        fields = response.Fields;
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
