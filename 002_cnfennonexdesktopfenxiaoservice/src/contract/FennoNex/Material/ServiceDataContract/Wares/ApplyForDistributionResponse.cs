/*
 * Lists, as strings, the ids of the products accepted from an application batch; the list starts
 * empty.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>申请分销的结果：受理的商品编号</summary>
    public class ApplyForDistributionResponse
    {
        public List<string> waresIdList { get; set; } = new List<string>();
    }
}
