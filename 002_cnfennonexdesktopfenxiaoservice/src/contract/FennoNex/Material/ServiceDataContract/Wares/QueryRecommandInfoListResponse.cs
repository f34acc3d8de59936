/*
 * Returns the home-page recommendations as two separate lists, products and brands, each starting
 * empty so either can be read without a null check when the sender leaves it unset.
 */
using System;
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Wares;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>首页推荐的结果</summary>
    public class QueryRecommandInfoListResponse
    {
        public List<WaresRecommandInfo> WaresRecommandInfoList { get; set; } = new List<WaresRecommandInfo>();
        public List<BrandRecommandInfo> BrandRecommandInfoList { get; set; } = new List<BrandRecommandInfo>();
    }
}
