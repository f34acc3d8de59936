namespace cn.fennonex.desktop.fenxiao.service.business.data
{
    /// <summary>
    /// 业务模块名称与参数键名
    /// </summary>
    public static class FennonexKeywords
    {
        /// <summary>业务模块名称</summary>
        public static class ProcessNames
        {
            /// <summary>钱包余额提现到支付宝（AlipayOutModule）</summary>
            public const string FUNDS_ALIPAYOUT = "ALIPAYOUT";
        }

        /// <summary>业务模块参数的键名</summary>
        public static class Parameters
        {
            /// <summary>提现请求（契约中的 AlipayOutRequest）的参数键</summary>
            public const string FUNDS_ALIPAYOUT_PARAMETER = "AlipayOutRequest";
        }
    }
}
