/*
 * Status codes for user account calls such as registration, logon, password and pay-password
 * changes, JIEYITONG binding and activation codes. All members have explicit values equal to the
 * number in their attribute, and only REQUEST_SUCCESS is flagged as not an error. Token expiry
 * here is code 16, USER_TOKEN_INCORRECT, the one member marked TokenReset, whereas the other
 * status enums put it at 3.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.response.status
{
    
    public enum UserResponseStatusCode
    {
        [MireVoResponseStatusCode(true, 0, "网络异常")]
        NETWORK_ERROR = 0,

        [MireVoResponseStatusCode(false, 1, "请求成功")]
        REQUEST_SUCCESS = 1,

        /// <summary>
        /// Codes 2 to 5 report a duplicate of a field that must be unique: user name, ID card
        /// number, mobile or email.
        /// </summary>
        [MireVoResponseStatusCode(true, 2, "用户名已经存在")]
        USERNAME_ALREADY_EXIST = 2,
        
        [MireVoResponseStatusCode(true, 3, "身份证号重复")]
        ID_CARD_ALREADY_EXIST = 3,

        [MireVoResponseStatusCode(true, 4, "手机号码重复")]
        MOBILE_ALREADY_EXIST = 4,

        [MireVoResponseStatusCode(true, 5, "邮箱帐号重复")]
        EMAIL_ALREADY_EXIST = 5,

        [MireVoResponseStatusCode(true, 6, "用户名（用户编号）不存在")]
        USERNAME_NOT_EXIST = 6,

        [MireVoResponseStatusCode(true, 7, "用户登录密码错误")]
        PASSWORD_INCORRECT = 7,

        [MireVoResponseStatusCode(true, 8, "支付密码与登录密码不可一致")]
        PAY_PASSWORD_CANNOT_EQU_LOGON_PASS = 8,

        [MireVoResponseStatusCode(true, 9, "用户状态异常")]
        USER_STATUS_INCORRECT = 9,

        [MireVoResponseStatusCode(true, 10, "捷易通用户名不存在")]
        JIEYITONG_ACCOUNT_NOT_EXIST = 10,

        [MireVoResponseStatusCode(true, 11, "捷易通用户登录密码不正确")]
        JIEYITONG_PASSWORD_INCORRECT = 11,

        [MireVoResponseStatusCode(true, 12, "捷易通用户状态异常")]
        JIEYITONG_ACCOUNT_STATUS_INCORRECT = 12,

        [MireVoResponseStatusCode(true, 13, "手机号码不正确")]
        MOBILE_INCORRECT = 13,

        [MireVoResponseStatusCode(true, 14, "邮箱不正确")]
        EMAIL_INCORRECT = 14,

        [MireVoResponseStatusCode(true, 15, "验证码不正确")]
        CONFIRM_CODE_INCORRECT = 15,

        [MireVoResponseStatusCode(true, 16, "用户令牌不正确或者已经过期", TokenReset = true)]
        USER_TOKEN_INCORRECT = 16,

        [MireVoResponseStatusCode(true, 17, "激活码不正确")]
        ACTIVE_CODE_INCORRECT = 17,

        [MireVoResponseStatusCode(true, 18, "激活码已使用")]
        ACTIVE_CODE_BEEN_USED = 18,

        [MireVoResponseStatusCode(true, 19, "用户升级类型和所使用激活码不符")]
        ACTIVE_CODE_TYPE_NOT_EQU = 19,

        [MireVoResponseStatusCode(true, 20, "用户绑定淘宝/拍拍帐户修改次数满溢")]
        ACCOUNT_CHANGE_OVERLOAD = 20,

        /// <summary>
        /// Code 21 is a wrong old password, distinct from 7, a wrong logon password, and 23, a
        /// wrong pay password.
        /// </summary>
        [MireVoResponseStatusCode(true, 21, "原始密码错误")]
        ORIGINAL_PASSWORD_INCORRECT = 21,

        [MireVoResponseStatusCode(true, 22, "软件非最新版本")]
        SOFTWARE_VERSION_TIMEOUT = 22,

        [MireVoResponseStatusCode(true, 23, "用户支付密码不正确")]
        PAY_PASSWORD_INCORRECT = 23,

        [MireVoResponseStatusCode(true, 24, "提交数据异常")]
        POST_DATA_INCORRECT = 24,

        [MireVoResponseStatusCode(true, 25, "用户余额不足以升级")]
        BALANCE_NOT_ENOUGH_TO_UPGRADE = 25,

        [MireVoResponseStatusCode(true, 26, "未绑定淘宝帐号不可激活捷易通")]
        NO_TAOBAO_NO_JIEYITONG = 26,

        [MireVoResponseStatusCode(true, 27, "捷易通帐号已经存在")]
        JIEYITONG_ACCOUNT_ALREADY_EXIST = 27,

        [MireVoResponseStatusCode(true, 28, "体验版不可激活捷易通")]
        NO_ACTIVE_NO_JIEYITONG = 28,

        [MireVoResponseStatusCode(true, 29, "其他类型错误")]
        OTHER_ERROR = 29,

        /// <summary>
        /// A new code needs the same number in its value and in its attribute, for example 31 after
        /// BUY_NOT_PAID.
        /// </summary>
        [MireVoResponseStatusCode(true, 30, "购买未支付")]
        BUY_NOT_PAID = 30
    }
}
