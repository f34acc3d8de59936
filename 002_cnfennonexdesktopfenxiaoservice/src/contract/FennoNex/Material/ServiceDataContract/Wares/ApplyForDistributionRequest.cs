/*
 * Sends one or more distribution applications in a single call; ApplyForDistributionList starts
 * empty, so an untouched request carries zero applications rather than null.
 */
using System;
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Wares;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>申请分销商品</summary>
    public class ApplyForDistributionRequest
    {
        public string UserName { get; set; }
        public string Token { get; set; }
        public List<ApplyForDistributionInfo> ApplyForDistributionList { get; set; } = new List<ApplyForDistributionInfo>();
    }
}
