/*
 * Reply to a condition search with item summaries; WaresInfoList starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Wares;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>按条件查询商品的结果</summary>
    public class QueryWarseByConditionListResponse
    {
        public List<WaresSummaryInfo> WaresInfoList { get; set; } = new List<WaresSummaryInfo>();
    }
}
