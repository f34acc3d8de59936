using System;
using System.Collections.Generic;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>审核分销申请的结果</summary>
    public class ApproveDistributionResponse
    {
    }
}
