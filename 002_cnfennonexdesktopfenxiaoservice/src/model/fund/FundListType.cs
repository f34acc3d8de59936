namespace cn.fennonex.desktop.fenxiao.service.model.fund
{
    /// <summary>
    /// 资金流水记录类型
    /// </summary>
    public enum FundListType
    {
        /// <summary>
        /// 平台储值
        /// </summary>
        [FundListTypeAttribute(1, "平台储值")]
        DEPOSIT = 1,

        /// <summary>
        /// 余额提现
        /// </summary>
        [FundListTypeAttribute(2, "余额提现")]
        WITHDRAW = 2,

        /// <summary>
        /// 采购激活码
        /// </summary>
        [FundListTypeAttribute(3, "采购激活码")]
        ACTIVE_CODE = 3,

        /// <summary>
        /// 商品下单
        /// </summary>
        [FundListTypeAttribute(4, "商品下单")]
        ORDER = 4,

        /// <summary>
        /// 收到货款
        /// </summary>
        [FundListTypeAttribute(5, "收到货款")]
        PAYMENT = 5,

        /// <summary>
        /// 系统调帐
        /// </summary>
        [FundListTypeAttribute(6, "系统调帐")]
        SYSTEM = 6
    }
}
