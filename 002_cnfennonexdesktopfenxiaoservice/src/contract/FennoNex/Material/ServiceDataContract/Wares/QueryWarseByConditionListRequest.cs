/*
 * Filter set for a paged item search, sent with the caller's credentials. CategoryId,
 * ShelvesStatus and Examine start at -1, and paging starts at page 1 with 20 per page. The string
 * filters and OrderBy have no initializer and start as null, and both price bounds start at 0.
 */
using System;
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Wares;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>按条件查询商品（标题关键字、编号、货主、类别、价格区间、地区、排序、分页）</summary>
    public class QueryWarseByConditionListRequest
    {
        public string UserName { get; set; }
        public string Token { get; set; }
        public string WaresId { get; set; }
        public string TitleKeyWords { get; set; }
        public string OwnerUserName { get; set; }
        public int CategoryId { get; set; } = -1;
        public int ShelvesStatus { get; set; } = -1;
        public int Examine { get; set; } = -1;
        public decimal MinPrice { get; set; }
        public decimal MaxPrice { get; set; }
        public string Province { get; set; }
        public string City { get; set; }
        public string OrderBy { get; set; }
        public int PageNo { get; set; } = 1;
        public int PageSize { get; set; } = 20;
    }
}
