/*
 * Returns received applications as DistributionWithDetailsInfo entries; the list starts empty, and
 * there is no page count.
 */
using System;
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Wares;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>收到的分销申请</summary>
    public class GetDistributionListResponse
    {
        public List<DistributionWithDetailsInfo> DistributionList { get; set; } = new List<DistributionWithDetailsInfo>();
    }
}
