/*
 * Applies one management action, chosen by the WaresManageType code, to every product id in the
 * joined WaresIdStrs string in a single request.
 */
using System;
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Wares;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>管理商品：对逗号分隔的商品编号执行 WaresManageType 所指的操作</summary>
    public class ManageWaresRequest
    {
        public string UserName { get; set; }
        public string Token { get; set; }
        public string WaresIdStrs { get; set; }
        public int WaresManageType { get; set; }
    }
}
