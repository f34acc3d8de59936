using System.Collections.Generic;
using FennoNex.Material.DomainModule.Fund;

namespace FennoNex.Material.ServiceDataContract.Funds
{
    /// <summary>
    /// 资金明细对账查询的结果：所请求的一页
    /// </summary>
    public class GetFundsListResponse
    {
        /// <summary>本页的款项</summary>
        public List<FundInfo> FundsList { get; set; }
    }
}
