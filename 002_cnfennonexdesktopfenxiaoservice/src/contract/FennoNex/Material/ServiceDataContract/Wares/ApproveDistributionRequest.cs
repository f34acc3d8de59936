/*
 * Approves or rejects several distribution applications at once; the ids travel as one joined
 * string such as "11,12", and the single ApproveStatus and Remark go with all of them.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>审核分销申请（DistributionDetailsIds 为逗号分隔的申请编号）</summary>
    public class ApproveDistributionRequest
    {
        public string UserName { get; set; }
        public string Token { get; set; }
        public string DistributionDetailsIds { get; set; }
        public string ApproveStatus { get; set; }
        public string Remark { get; set; }
    }
}
