/*
 * Request for all of a user's items with full detail; ShelvesStatus starts at 2, the on-sale
 * value.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>查询用户的商品（含全部信息）；ShelvesStatus 2 为出售中，1 为仓库中</summary>
    public class QueryWaresFullInfoListRequest
    {
        public string UserName { get; set; }
        public string Token { get; set; }
        public int ShelvesStatus { get; set; } = 2;
    }
}
