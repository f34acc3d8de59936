/*
 * Reply carrying a user's full item records; the list starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Wares;

namespace FennoNex.Material.ServiceDataContract.Wares
{
    /// <summary>用户全部商品的结果</summary>
    public class QueryWaresFullInfoListResponse
    {
        public List<WaresFullInfo> WaresFullInfoList { get; set; } = new List<WaresFullInfo>();
    }
}
