/*
 * Asks for home-page product and brand recommendations filtered by MType, with no paging fields.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>首页推荐（商品与品牌）的查询；MType 0 为全部类别</summary>
    public class QueryRecommandInfoListRequest
    {
        public string UserName { get; set; }
        public string Token { get; set; }
        public int MType { get; set; }
    }
}
