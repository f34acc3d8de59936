namespace cn.fennonex.desktop.fenxiao.service.model.activecode
{
    /// <summary>
    /// 激活码类型
    /// </summary>
    public enum ActiveCodeType
    {
        /// <summary>
        /// 激活码类型未知
        /// </summary>
        [ActiveCodeTypeAttribute(0, "类型未知")]
        UNKNOWN = 0,

        /// <summary>
        /// 分销商激活码
        /// </summary>
        [ActiveCodeTypeAttribute(0, "分销商激活码")]
        SALE = 1,

        /// <summary>
        /// 供应商激活码
        /// </summary>
        [ActiveCodeTypeAttribute(0, "供应商激活码")]
        SUPPLIY = 2
    }
}
