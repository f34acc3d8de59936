/*
 * Checks the client version at startup. A CurrentVersionRequest is built from the shared
 * parameters and stamped with the VERSION value from the current config. On success, the service's
 * version number and download URL are handed back wrapped in a GetCurrentVersionResponse under
 * SERVICE_RESPONSE. Unlike the logged-on modules, it runs at the NORMAL user level and puts no
 * user id or token on the request, so it can be called before a session exists.
 */
using System;
using System.Collections.Generic;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.protocol.request.user;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
using FennoNex.Material.DomainModule;
using FennoNex.Material.ServiceDataContract;
using FennoNex.Material.ServiceDataContract.User;

namespace cn.fennonex.desktop.fenxiao.service.business.module.user
{
    /// <summary>
    /// 启动时检查软件版本
    /// </summary>
    [BusinessModule(Name = "GETCURRENTVERSION", UserLevel = UserLevel.NORMAL, Description = "查询客户端当前版本", BlockType = typeof(UserBlock))]
    public class CurrentVersionModule : BusinessModule
    {
        protected override void Execute(object context)
        {
            try
            {
                // An invalid context throws into the outer empty catch, so the method returns
                // without calling OnExecute or OnExecuted.
                if (context == null || !(context is BusinessModuleExecuteContext))
                {
                    throw new InvalidOperationException("Invalid Context");
                }

                BusinessModuleExecuteContext currentContext = (BusinessModuleExecuteContext)context;

                try
                {
                    // OnExecute is called before the request is built, and OnExecuted or
                    // OnException closes the run.
                    OnExecute(currentContext);

                    IDictionary<string, object> parameters = new Dictionary<string, object>();
                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;

                    CurrentVersionRequest request = new CurrentVersionRequest();
                    request.AutoApply(currentContext.CurrentParameters);
                    // Set after AutoApply, so the configured client version is what gets sent even
                    // if the parameters carried a version entry.
                    request.Version = currentContext.CurrentConfig.VERSION;

                    CurrentVersionResponse response = request.Execute(currentContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        parameters.Add("statusinfo", response.StatusInformation.Description);
                        // On error the result has only statusinfo and status, with no
                        // SERVICE_RESPONSE entry for readers to pick up.
                        parameters.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        // The response's field dictionary is reused and extended rather than
                        // copied.
                        parameters = response.Fields;
                        // VersionNo and DownloadURL are copied as received, and no comparison with
                        // the local version happens here.
                        parameters.Add(BusinessFieldName.SERVICE_RESPONSE, new GetCurrentVersionResponse { VersionInfo = new VersionInfo { VersionNo = response.VersionNo, DownloadURL = response.DownloadURL } });
                    }

                    OnExecuted(currentContext, result, parameters);
                }
                catch (Exception ex)
                {
                    OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), currentContext);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
