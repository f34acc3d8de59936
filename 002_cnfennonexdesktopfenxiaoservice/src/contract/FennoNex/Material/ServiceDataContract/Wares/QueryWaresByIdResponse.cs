/*
 * Reply to a single-item lookup; WaresInfo has no initializer, so it stays null until something
 * sets it.
 */
using System;
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Wares;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>按编号查询商品的结果</summary>
    public class QueryWaresByIdResponse
    {
        public WaresFullInfo WaresInfo { get; set; }
    }
}
