/*
 * Runs the BUYTBCOUNT purchase for a logged-on user. The pay password is copied from the caller's
 * request object into the shared parameter dictionary, and a BuyTbCountRequest is built from that
 * dictionary. The request is given the session's user id and token, executed against the current
 * config, and its outcome is reported through OnExecuted. OnExecute runs before the request is
 * built and OnExecuted after the response is mapped, while an exception raised between them goes
 * to OnException instead.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.user
{
    using System;
    using System.Collections.Generic;
    using FennoNex.Material.ServiceDataContract.User;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
    using FennoNex.Material.ServiceDataContract;

    /// <summary>
    /// 购买淘宝会员名的换绑次数。TaoBaoPaiPaiManagementControl 把 BuyBindCountRequest 放在
    /// BusinessFactor.SERVICE_INPUT 下，失败时从 "USER_BUYBUNTBPP_RESPONSE_MESSAGE" 读回原因。
    /// </summary>
    [BusinessModuleAttribute(Name = "BUYTBCOUNT", UserLevel = UserLevel.LOGON,
        Description = "购买淘宝会员名绑定次数",
        BlockType = typeof(business.block.UserBlock))]
    public class BuyTbCountModule : business.module.BusinessModule
    {
        protected override void Execute(object context)
        {
            try
            {
                // A null context or one of another type throws here, and the outer empty catch
                // takes that exception, so the call returns without OnExecute, OnExecuted or
                // OnException being called.
                if (context == null || !(context is BusinessModuleExecuteContext))
                {
                    throw new InvalidOperationException("Invalid Context");
                }

                BusinessModuleExecuteContext bizContext = (BusinessModuleExecuteContext)context;

                try
                {
                    this.OnExecute(bizContext);

                    Dictionary<string, object> fields = new Dictionary<string, object>();
                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;

                    // A missing key or an object of another type gives null, and then no password
                    // is copied, so the request is built only from what CurrentParameters already
                    // holds.
                    BuyBindCountRequest input = bizContext.CurrentParameters.GetValueOrDefault(BusinessFactor.SERVICE_INPUT, null) as BuyBindCountRequest;
                    if (input != null)
                    {
                        // The password goes into the shared dictionary rather than onto the
                        // request, before AutoApply is handed that dictionary, and the entry stays
                        // in CurrentParameters after this call.
                        bizContext.CurrentParameters["paypwd"] = input.Paypwd;
                    }

                    BuyTbCountRequest request = new BuyTbCountRequest();
                    request.AutoApply(bizContext.CurrentParameters);
                    // These are set after AutoApply, so the session's user id and token are what
                    // the request carries even if AutoApply assigned these properties too.
                    request.UserId = bizContext.CurrentContext.UserId;
                    request.Token = bizContext.CurrentContext.Token;

                    BuyTbCountResponse response = request.Execute(bizContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        // On a service error the description is stored twice: once under
                        // statusinfo, and once under the failure-reason key below.
                        fields.Add("statusinfo", response.StatusInformation.Description);
                        fields.Add("status", response.StatusInformation.StatusCode);
                        fields.Add("USER_BUYBUNTBPP_RESPONSE_MESSAGE", response.StatusInformation.Description);
                    }
                    else
                    {
                        // On success the response's own field dictionary becomes the result
                        // unchanged, with no extra entry added.
                        fields = response.Fields;
                    }

                    this.OnExecuted(bizContext, result, fields);
                }
                catch (Exception ex)
                {
                    this.OnException(ex,
                       string.Format("Block {0} Module {1} occurred exception {2}",
                       this.ModuleInfo.BlockType, this.ModuleInfo.Name, ex.Message),
                       bizContext);
                }
            }
            catch (Exception)
            { }
        }
    }
}
