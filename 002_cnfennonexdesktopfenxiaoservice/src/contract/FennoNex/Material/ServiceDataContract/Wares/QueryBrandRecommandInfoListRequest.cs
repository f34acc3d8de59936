/*
 * Pages through recommended brands for the MType category; PageNo defaults to 1 and PageSize to
 * 20.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>推荐品牌的查询</summary>
    public class QueryBrandRecommandInfoListRequest
    {
        public string UserName { get; set; }
        public string Token { get; set; }
        public int MType { get; set; }
        public int PageNo { get; set; } = 1;
        public int PageSize { get; set; } = 20;
    }
}
