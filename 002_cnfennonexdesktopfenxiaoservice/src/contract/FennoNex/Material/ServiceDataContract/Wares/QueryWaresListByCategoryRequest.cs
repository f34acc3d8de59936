/*
 * Paged request for one category's items; paging starts at page 1 with 20 per page, and CategoryId
 * starts at 0.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>按类别查询在售商品</summary>
    public class QueryWaresListByCategoryRequest
    {
        public string UserName { get; set; }
        public string Token { get; set; }
        public int CategoryId { get; set; }
        public int PageNo { get; set; } = 1;
        public int PageSize { get; set; } = 20;
    }
}
