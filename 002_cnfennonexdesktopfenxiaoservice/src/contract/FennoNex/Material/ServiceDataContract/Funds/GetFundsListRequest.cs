using System;

namespace FennoNex.Material.ServiceDataContract.Funds
{
    /// <summary>
    /// 资金明细对账查询的请求
    /// </summary>
    public class GetFundsListRequest
    {
        /// <summary>用户名</summary>
        public string UserName { get; set; }

        /// <summary>登录口令</summary>
        public string Token { get; set; }

        /// <summary>款项类型</summary>
        public int FundType { get; set; }

        /// <summary>起始日期</summary>
        public DateTime StartDate { get; set; }

        /// <summary>截止日期</summary>
        public DateTime EndDate { get; set; }

        /// <summary>页码（从 1 起）</summary>
        public int PageNo { get; set; }

        /// <summary>每页条数</summary>
        public int PageSize { get; set; }
    }
}
