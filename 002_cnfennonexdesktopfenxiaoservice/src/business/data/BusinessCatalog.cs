namespace cn.fennonex.desktop.fenxiao.service.business.data
{
    /// <summary>
    /// 业务块名称
    /// </summary>
    public static class BusinessCatalog
    {
        /// <summary>资金业务块（FundsBlock）</summary>
        public const string FUNDS = "FUNDS";
    }
}
