/*
 * Reply with one page of item summaries for a category; WaresList starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Wares;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>按类别查询商品的结果</summary>
    public class QueryWaresListByCategoryResponse
    {
        public List<WaresSummaryInfo> WaresList { get; set; } = new List<WaresSummaryInfo>();
    }
}
