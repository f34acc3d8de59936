/*
 * Serves a coupon-list query for the logged-in user. Execute checks the context, runs the
 * OnExecute hook, copies filter and paging values from the caller's GetCouponListRequest into the
 * parameter map, builds a CouponListRequest from that map plus the session's user id and token,
 * and runs it against the current config. The outcome goes to OnExecuted: either error status
 * fields, or the response fields plus a converted coupon list. Any exception inside goes to
 * OnException.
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
    /// 查询下单时可用的优惠券。ViewCouponControl 把 GetCouponListRequest 放在 BusinessFactor.SERVICE_INPUT 下，
    /// 从结果的 BusinessFieldName.SERVICE_RESPONSE 读回 GetCouponListResponse。
    /// </summary>
    [BusinessModuleAttribute(Name = "VIEWCOUPON", UserLevel = UserLevel.LOGON,
        Description = "查询可用的优惠券",
        BlockType = typeof(business.block.UserBlock))]
    public class ViewCouponModule : business.module.BusinessModule
    {
        /// <summary>
        /// Returns nothing and reports only through OnExecuted or OnException. A bad context ends
        /// the call with neither, because its exception is swallowed by the outer catch.
        /// </summary>
        protected override void Execute(object context)
        {
            try
            {
                // A null context, or one of another type, throws here. The outer empty catch
                // absorbs that exception, so nothing is reported for this case.
                if (context == null || !(context is BusinessModuleExecuteContext))
                {
                    throw new InvalidOperationException("Invalid Context");
                }

                BusinessModuleExecuteContext bizContext = (BusinessModuleExecuteContext)context;

                // From here on, exceptions from the service call and the result conversion are
                // reported through OnException, with the block type and module name in the
                // message.
                try
                {
                    this.OnExecute(bizContext);

                    Dictionary<string, object> fields = new Dictionary<string, object>();
                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;

                    // The as cast yields null when the key is absent or holds another type. The
                    // keys below are then left untouched, and the page size passed to the
                    // conversion is 0.
                    GetCouponListRequest input = bizContext.CurrentParameters.GetValueOrDefault(BusinessFactor.SERVICE_INPUT, null) as GetCouponListRequest;
                    if (input != null)
                    {
                        // These keys must be written before the parameter map is handed to
                        // AutoApply, so the caller's filter and paging values take effect.
                        // Existing entries under the same keys are overwritten.
                        bizContext.CurrentParameters["type"] = input.couponType;
                        bizContext.CurrentParameters["status"] = input.Status;
                        bizContext.CurrentParameters["pageindex"] = input.PageIndex;
                        bizContext.CurrentParameters["pagesize"] = input.PageSize;
                    }

                    CouponListRequest request = new CouponListRequest();
                    request.AutoApply(bizContext.CurrentParameters);
                    // Set after AutoApply, so the identity comes from the current session context
                    // whatever the parameter map held.
                    request.UserId = bizContext.CurrentContext.UserId;
                    request.Token = bizContext.CurrentContext.Token;

                    CouponListResponse response = request.Execute(bizContext.CurrentConfig);
                    // On an error status, the service message and code become the only fields, and
                    // no coupon list is produced.
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        fields.Add("statusinfo", response.StatusInformation.Description);
                        fields.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        // fields now refers to whatever response.Fields returns, so the coupon
                        // list is added into that dictionary. If a response key is already
                        // present, Add throws and the call lands in OnException.
                        fields = response.Fields;
                        fields.Add(BusinessFieldName.SERVICE_RESPONSE, SpecialTicketModule.ToCouponList(response, input == null ? 0 : input.PageSize));
                    }

                    // Reached on both the error-status and success paths, but not after an
                    // exception.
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
