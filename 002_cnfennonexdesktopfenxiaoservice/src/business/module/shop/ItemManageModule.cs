/*
 * Applies one manage action to a comma-separated list of the logged-on user's items. Execute
 * splits the ids and calls Manage for each one in order; Manage sends the matching request for
 * that single item and returns its status. The first error stops the loop and is reported with the
 * failing id. The ids handled before it are always returned under "wid", so a caller can tell how
 * far the batch got.
 */
using System;
using System.Collections.Generic;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.protocol.request.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.response;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using FennoNex.Common.FennoNexEnum;
using FennoNex.Material.ServiceDataContract.Wares;

namespace cn.fennonex.desktop.fenxiao.service.business.module.shop
{
    /// <summary>
    /// 管理商品：对 ManageWaresRequest 中逗号分隔的每个商品编号执行其操作——上架、下架（itemupdown）、
    /// 提交授权（itemau）、删除（itemdelete）；遇到第一个错误即停止。服务器没有设置分销申请方式的服务，
    /// 这几种操作答以“非法操作”。
    /// </summary>
    [BusinessModule(Name = "MANAGEWARES", UserLevel = UserLevel.LOGON, Description = "管理商品", BlockType = typeof(ShopBlock))]
    public class ItemManageModule : BusinessModule
    {
        protected override void Execute(object context)
        {
            try
            {
                if (context == null || !(context is BusinessModuleExecuteContext))
                {
                    throw new InvalidOperationException("Invalid Context");
                }
                BusinessModuleExecuteContext bmContext = (BusinessModuleExecuteContext)context;
                try
                {
                    OnExecute(bmContext);
                    Dictionary<string, object> output = new Dictionary<string, object>();
                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;
                    // If the parameter is missing, this gives null and the Split below throws into
                    // OnException.
                    ManageWaresRequest manage = bmContext.CurrentParameters["MANAGEWARES_REQUEST"] as ManageWaresRequest;
                    List<string> done = new List<string>();
                    // Empty entries are dropped, so "a,,b," handles a and b; an empty id list
                    // sends nothing and reports success with an empty wid.
                    foreach (string wid in manage.WaresIdStrs.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        // The numeric WaresManageType is cast to the enum; a value with no
                        // matching case falls to Manage's default error.
                        MireVoResponseStatusCodeAttribute status = Manage(bmContext, (WaresManageType)manage.WaresManageType, wid);
                        if (status.IsError)
                        {
                            result = BusinessModuleExecuteResult.ERROR_STATUS;
                            output.Add("statusinfo", status.Description);
                            output.Add("status", status.StatusCode);
                            // This message names the failing id: for id 1002 it is the description
                            // followed by （1002）.
                            output.Add("BussinessErrorMessage", string.Format("{0}（{1}）", status.Description, wid));
                            break;
                        }
                        // Only ids that succeeded reach this line; the failing id is left out of
                        // wid.
                        done.Add(wid);
                    }
                    output.Add("wid", string.Join(",", done));
                    OnExecuted(bmContext, result, output);
                }
                catch (Exception ex) { OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), bmContext); }
            }
            catch (Exception) { }
        }

        /// <summary>Sends the request of one manage type for one item; returns its status.</summary>
        private static MireVoResponseStatusCodeAttribute Manage(BusinessModuleExecuteContext c, WaresManageType type, string wid)
        {
            string userId = c.CurrentContext.UserId, token = c.CurrentContext.Token;
            switch (type)
            {
                case WaresManageType.UpPost:
                case WaresManageType.DownPost:
                    // Putting up and taking down share one request and are told apart by Mtype, 1
                    // for up and 0 for down.
                    return new ItemUpdownRequest { UserId = userId, Token = token, WId = wid, Mtype = type == WaresManageType.UpPost ? 1 : 0 }.Execute(c.CurrentConfig).StatusInformation;
                case WaresManageType.Examine:
                    return new ItemAuRequest { UserId = userId, Token = token, WId = wid }.Execute(c.CurrentConfig).StatusInformation;
                case WaresManageType.Delete:
                    // Delete sends the id as OuterId rather than WId.
                    return new ItemDeleteResquest { UserId = userId, Token = token, OuterId = wid }.Execute(c.CurrentConfig).StatusInformation;
                default:
                    // Any other type gets an error status built here without calling the server,
                    // so the batch stops at its first id.
                    return new MireVoResponseStatusCodeAttribute(true, (int)ShopResponseStatusCode.OPERATION_ILLEGALITY, "非法操作");
            }
        }
    }
}
