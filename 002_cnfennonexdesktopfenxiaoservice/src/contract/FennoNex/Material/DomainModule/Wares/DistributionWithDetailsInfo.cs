/*
 * Groups one distributor's applications with paging totals. The list starts empty, so it can be
 * appended to without a null check.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.DomainModule.Wares
{
    /// <summary>一个分销商的分销申请</summary>
    public class DistributionWithDetailsInfo
    {
        public string DistributorName { get; set; }
        public DateTime ApplyTime { get; set; }
        public List<DistributionDetailInfo> DistributionDetailInfoList { get; set; } = new List<DistributionDetailInfo>();
        public int RecordCount { get; set; }
        public int PageCount { get; set; }
    }
}
