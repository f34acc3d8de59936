/*
 * Returns approved distributed products as DistributionedWaresInfo entries in a list that starts
 * empty, with no page count.
 */
using System;
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Wares;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>审核通过的分销商品</summary>
    public class GetDistributionedWaresListResponse
    {
        public List<DistributionedWaresInfo> DistributionedWaresInfoList { get; set; } = new List<DistributionedWaresInfo>();
    }
}
