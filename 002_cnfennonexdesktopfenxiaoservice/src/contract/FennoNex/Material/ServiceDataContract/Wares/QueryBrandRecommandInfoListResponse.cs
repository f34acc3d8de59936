/*
 * Returns recommended brands as BrandRecommandInfo entries in a list that starts empty, with no
 * page count.
 */
using System;
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Wares;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>推荐品牌的结果</summary>
    public class QueryBrandRecommandInfoListResponse
    {
        public List<BrandRecommandInfo> BrandRecommandInfoList { get; set; } = new List<BrandRecommandInfo>();
    }
}
