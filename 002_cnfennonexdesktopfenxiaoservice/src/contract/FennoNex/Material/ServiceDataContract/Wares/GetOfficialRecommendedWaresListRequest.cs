/*
 * Filters products open for distribution by category pair, product name, supplier, an explicit id
 * list and several flags, one page at a time.
 */
using System;
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Wares;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>查询可申请分销的商品（他人在售的商品；WaresIdStr 为逗号分隔的商品编号时只查这些）</summary>
    public class GetOfficialRecommendedWaresListRequest
    {
        public string UserName { get; set; }
        public string Token { get; set; }
        public int Category { get; set; }
        public int CategoryII { get; set; }
        public int PageIndex { get; set; } = 1;
        public int PageSize { get; set; } = 20;
        public string WaresName { get; set; }
        public string SupplierName { get; set; }
        /// <summary>
        /// WaresIdStr is one joined string such as "501,502", not a list, so callers join the ids
        /// themselves.
        /// </summary>
        public string WaresIdStr { get; set; }
        /// <summary>
        /// IsNeedWaresDetail and IsOfficialRecommended are bools that default to false, while
        /// IsNeedApprove is a string.
        /// </summary>
        public bool IsNeedWaresDetail { get; set; }
        public bool IsOfficialRecommended { get; set; }
        public string IsNeedApprove { get; set; }
        public string Username { get; set; }
    }
}
