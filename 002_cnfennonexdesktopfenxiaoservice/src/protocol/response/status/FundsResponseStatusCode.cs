/*
 * Maps the numeric status of funds calls to named members. Each attribute's first argument is
 * false only for REQUEST_SUCCESS and its second equals the member's value, and TOKEN_NOT_EXIST is
 * marked TokenReset.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.response.status
{
    /// <summary>
    /// 资金请求扩展
    /// </summary>
    public enum FundsResponseStatusCode
    {
        [MireVoResponseStatusCode(true, 0, "网络异常")]
        NETWORK_ERROR = 0,

        [MireVoResponseStatusCode(false, 1, "请求成功")]
        REQUEST_SUCCESS = 1,

        [MireVoResponseStatusCode(true, 2, "用户名（用户编号）不存在")]
        USERNAME_NOT_EXIST = 2,

        /// <summary>
        /// From here on the values are implicit and continue from 2, matching the attribute
        /// numbers; inserting or moving a member would shift them out of line.
        /// </summary>
        [MireVoResponseStatusCode(true, 3, "令牌不正确或已过期", TokenReset = true)]
        TOKEN_NOT_EXIST,

        [MireVoResponseStatusCode(true, 4, "储值金额超出限制")]
        FUNDS_OVERFLOW,

        [MireVoResponseStatusCode(true, 5, "支付宝直储系统维护")]
        FUNDS_SYSTEM_MAINTENANCE,

        [MireVoResponseStatusCode(true, 6, "提现金额超出限制")]
        CASH_OVERFLOW,

        [MireVoResponseStatusCode(true, 7, "支付宝提现系统维护")]
        CASH_SYSTEM_MAINTENANCE,

        [MireVoResponseStatusCode(true, 8, "无资金记录")]
        CASH_NOT_EXIST,

        [MireVoResponseStatusCode(true, 9, "提交数据异常")]
        SATA_EXCEPTION,

        [MireVoResponseStatusCode(true, 10, "钱包余额不足")]
        NO_MONEY,

        [MireVoResponseStatusCode(true, 11, "支付密码错误")]
        PAYPWD_ERROR
    }

}
