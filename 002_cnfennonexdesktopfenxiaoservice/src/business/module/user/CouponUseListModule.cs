/*
 * Lists a user's coupon use records for a date range. The caller's GetCouponUseListRequest is read
 * from "GETCOUPONUSELIST_KEY" in the shared parameters and copied into named entries there. A
 * CouponListRequest is built from those entries with the session's user id and token, and on
 * success each returned Coupon becomes a CouponUseInfo. The converted list and the total count go
 * back in the result fields under the same key name the input was read from. OnExecute runs first,
 * then OnExecuted, or OnException if any step in between throws.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.user
{
    using System;
    using System.Collections.Generic;
    using JPay.Material.DomainModule;
    using JPay.Material.ServiceDataContract.User;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
    using FennoNex.Material.ServiceDataContract;

    /// <summary>
    /// 查询一段时间内的优惠券记录。CouponListManagementControl 把 GetCouponUseListRequest 放在
    /// "GETCOUPONUSELIST_KEY" 下，并从结果的同一个键读回 GetCouponUseListResponse。
    /// </summary>
    [BusinessModuleAttribute(Name = "COUPONLIST", UserLevel = UserLevel.LOGON,
        Description = "查询优惠券记录",
        BlockType = typeof(business.block.UserBlock))]
    public class CouponUseListModule : business.module.BusinessModule
    {
        protected override void Execute(object context)
        {
            try
            {
                // A wrong or null context throws into the outer empty catch, so the call ends
                // silently without any hook being called.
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

                    // If the key is absent or holds another type, input is null and no entries are
                    // written, so the request is built from whatever CurrentParameters already
                    // contains.
                    GetCouponUseListRequest input = bizContext.CurrentParameters.GetValueOrDefault("GETCOUPONUSELIST_KEY", null) as GetCouponUseListRequest;
                    if (input != null)
                    {
                        // The type entry is fixed at 0, while the input's type value is written as
                        // the status entry. Dates and paging pass through unchanged and remain in
                        // CurrentParameters after the call.
                        bizContext.CurrentParameters["type"] = 0;
                        bizContext.CurrentParameters["status"] = input.type;
                        bizContext.CurrentParameters["startdate"] = input.startdate;
                        bizContext.CurrentParameters["enddate"] = input.enddate;
                        bizContext.CurrentParameters["pageindex"] = input.PageIndex;
                        bizContext.CurrentParameters["pagesize"] = input.PageSize;
                    }

                    CouponListRequest request = new CouponListRequest();
                    request.AutoApply(bizContext.CurrentParameters);
                    request.UserId = bizContext.CurrentContext.UserId;
                    // The user id and token are assigned after AutoApply, so the session's values
                    // win over any the parameters supplied.
                    request.Token = bizContext.CurrentContext.Token;

                    CouponListResponse response = request.Execute(bizContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        fields.Add("statusinfo", response.StatusInformation.Description);
                        // On error only statusinfo and status are returned, and there is no
                        // GETCOUPONUSELIST_KEY entry in the result.
                        fields.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        // response.Fields is reused as the result, so the Add below writes into
                        // the response's dictionary. If that dictionary already held
                        // GETCOUPONUSELIST_KEY, Add throws and the call ends in OnException.
                        fields = response.Fields;
                        List<CouponUseInfo> uses = new List<CouponUseInfo>();
                        // A null CouponList is treated as empty, so the caller receives an empty
                        // list rather than null.
                        foreach (Coupon coupon in response.CouponList ?? new System.Collections.ObjectModel.ObservableCollection<Coupon>())
                        {
                            // Only the code, details and use time are carried over from each
                            // coupon.
                            uses.Add(new CouponUseInfo { CouponCode = coupon.Code, CouponDetails = coupon.Details, UseTime = coupon.UseTime });
                        }
                        // TotalCount is taken from the response as reported, independent of how
                        // many coupons this page contained.
                        fields.Add("GETCOUPONUSELIST_KEY", new GetCouponUseListResponse { TotalCount = response.TotalCount, CouponUseList = uses });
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
