/*
 * Request for one item by WaresId, sent with the caller's credentials; ShelvesStatus is -1 unless
 * the caller sets it.
 */
using System;
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Wares;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>按编号查询一个商品</summary>
    public class QueryWaresByIdRequest
    {
        public string UserName { get; set; }
        public string Token { get; set; }
        public string WaresId { get; set; }
        public int ShelvesStatus { get; set; } = -1;
    }
}
