/*
 * Filters a user's products by owner, product id, title keywords, shelf status, category pair and
 * a listing-date window, one page at a time.
 */
using System;
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Wares;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>查询用户自己的商品（上架或下架）</summary>
    public class QueryUserWaresListRequest
    {
        public string UserName { get; set; }
        public string Token { get; set; }
        public string OwnerUserName { get; set; }
        public string WaresId { get; set; }
        public string TitleKeyWords { get; set; }
        /// <summary>
        /// ShelvesStatus defaults to -1 rather than 0, so an unset status differs from an explicit
        /// 0.
        /// </summary>
        public int ShelvesStatus { get; set; } = -1;
        public int Category { get; set; }
        public int CategoryII { get; set; }
        public DateTime? BeginShelvesDate { get; set; }
        public DateTime? EndShelvesDate { get; set; }
        /// <summary>
        /// PageNo defaults to 1 and PageSize to 20, and the listing-date bounds above are nullable.
        /// </summary>
        public int PageNo { get; set; } = 1;
        public int PageSize { get; set; } = 20;
    }
}
