/*
 * Status codes for order and trade calls. Unlike the shop, funds and software enums, every member
 * has an explicit value equal to its attribute number, so reordering does not change any code.
 * Only REQUEST_SUCCESS is not flagged as an error, and TOKEN_NOT_EXIST is marked TokenReset.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.response.status
{

    /// <summary>
    /// 商户请求状态码
    /// </summary>
    public enum TradeResponseStatusCode
    {
        [MireVoResponseStatusCode(true, 0, "网络异常")]
        NETWORK_ERROR = 0,

        [MireVoResponseStatusCode(false, 1, "请求成功")]
        REQUEST_SUCCESS = 1,

        [MireVoResponseStatusCode(true, 2, "用户名（用户编号）不存在")]
        USERNAME_NOT_EXIST = 2,

        [MireVoResponseStatusCode(true, 3, "令牌不正确或已过期", TokenReset = true)]
        TOKEN_NOT_EXIST = 3,

        [MireVoResponseStatusCode(true, 4, "支付密码错误")]
        PAYPWD_ERROR = 4,

        [MireVoResponseStatusCode(true, 5, "订单编号或淘宝订单不存在")]
        ORDER_NUM_NOT_EXIST = 5,

        [MireVoResponseStatusCode(true, 6, "查询无数据")]
        DATA_NOT_EXIST = 6,

        [MireVoResponseStatusCode(true, 7, "订单状态异常")]
        ORDER_EXCEPTION = 7,

        [MireVoResponseStatusCode(true, 8, "用户资金异常(供货方)")]
        FUND__EXCEPTION = 8,

        [MireVoResponseStatusCode(true, 9, "供货商不存在")]
        SUPPLER_NOT_EXSIST = 9,

        [MireVoResponseStatusCode(true, 10, "钱包余额不足")]
        NO_MONEY = 10,

        [MireVoResponseStatusCode(true, 11, "不能购买自己的商品")]
        SELF_ITEM = 11,

       /// <summary>
       /// UNKNOWN is the server-reported code 12, not a default; an unset value of this enum is
       /// NETWORK_ERROR, 0.
       /// </summary>
       [MireVoResponseStatusCode(true, 12, "未知错误")]
        UNKNOWN = 12,

        [MireVoResponseStatusCode(true, 13, "库存不足")]
        EMPTY_STORE = 13,

        [MireVoResponseStatusCode(true, 14, "商品状态异常")]
        ITEM_STATUS_ERROR = 14,

        [MireVoResponseStatusCode(true, 15, "非法操作")]
        OPERATION_ILLEGALITY = 15

    }

}
