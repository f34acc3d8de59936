/*
 * Returns one page of the distributor's applications together with a PageCount int; the list
 * starts empty.
 */
using System;
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Wares;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>自己的分销申请</summary>
    public class GetDistributionDetailListResponse
    {
        public List<DistributionDetailInfo> DistributionDetailList { get; set; } = new List<DistributionDetailInfo>();
        public int PageCount { get; set; }
    }
}
