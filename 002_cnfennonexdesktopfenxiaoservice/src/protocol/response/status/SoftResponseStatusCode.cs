/*
 * Status codes for software and activation-code calls. Every code except REQUEST_SUCCESS is
 * flagged as an error in its attribute, and TOKEN_NOT_EXIST is marked TokenReset.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.response.status
{

    /// <summary>
    /// 软件请求状态码
    /// </summary>
    public enum SoftResponseStatusCode
    {
        [MireVoResponseStatusCode(true, 0, "网络异常")]
        NETWORK_ERROR = 0,

        [MireVoResponseStatusCode(false, 1, "请求成功")]
        REQUEST_SUCCESS = 1,

        /// <summary>
        /// Values after REQUEST_SUCCESS are implicit, counting on from 1 up to OTHER_WRONG at 11,
        /// so reordering would break the match with the attribute numbers.
        /// </summary>
        [MireVoResponseStatusCode(true, 2, "用户名（用户编号）不存在")]
        USERNAME_NOT_EXIST,

        [MireVoResponseStatusCode(true, 3, "令牌不正确或已过期", TokenReset = true)]
        TOKEN_NOT_EXIST,

        [MireVoResponseStatusCode(true, 4, "体验版不可分销软件")]
        NO_DISTRIBUTION,

        [MireVoResponseStatusCode(true, 5, "未签署分销协议")]
        DISTRIBUTION_AGREEMENT_NOT_EXIST,

        [MireVoResponseStatusCode(true, 6, "分销版不可采购供货版激活码")]
        DISTRIBUTION_NO_KEY,

        [MireVoResponseStatusCode(true, 7, "用户余额不足以采购激活码")]
        NO_MONEY_NO_KEY,

        [MireVoResponseStatusCode(true, 8, "用户安全密码不正确")]
        PASSWORD_NOT_RIGHT,

        [MireVoResponseStatusCode(true, 9, "激活码不存在或错误")]
        KEY_NOT_EXIST,

        [MireVoResponseStatusCode(true, 10, "没有可使用的激活码")]
        NO_KEY,

        [MireVoResponseStatusCode(true, 11, "其它错误")]
        OTHER_WRONG
    }

}
