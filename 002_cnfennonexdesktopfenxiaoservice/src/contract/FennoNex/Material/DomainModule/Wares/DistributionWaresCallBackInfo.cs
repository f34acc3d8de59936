/*
 * Upload result for one ware: a text status code, with DistributionRemark giving the details.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.DomainModule.Wares
{
    /// <summary>分销商品上传到网店的结果</summary>
    public class DistributionWaresCallBackInfo
    {
        public string WaresId { get; set; }
        public string DistributionStatus { get; set; }
        public string DistributionRemark { get; set; }
    }
}
