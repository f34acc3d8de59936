namespace cn.fennonex.desktop.fenxiao.service.model.activecode
{
    /// <summary>
    /// 激活码的使用状态
    /// </summary>
    public enum ActiveCodeStatus
    {
        /// <summary>
        /// 未知
        /// </summary>
        [ActiveCodeStatusAttribute(-1, "未知状态")]
        UNKNOWN = -1,

        /// <summary>
        /// 未使用
        /// </summary>
        [ActiveCodeStatusAttribute(0, "激活码未被使用")]
        FRESH = 0,

        /// <summary>
        /// 已使用
        /// </summary>
        [ActiveCodeStatusAttribute(1, "激活码已经使用")]
        USED = 1
    }
}
