/*
 * Returns one page of products as WaresWithTemplateInfo entries plus a PageCount int; the list
 * starts empty.
 */
using System;
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Wares;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>可申请分销的商品</summary>
    public class GetOfficialRecommendedWaresListResponse
    {
        public List<WaresWithTemplateInfo> WaresInfoListPage { get; set; } = new List<WaresWithTemplateInfo>();
        public int PageCount { get; set; }
    }
}
