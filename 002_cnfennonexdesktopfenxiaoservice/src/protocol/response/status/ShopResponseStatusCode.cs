/*
 * Status codes of shop and brand calls, used as the status type of the item search request and of
 * HotBrandResponse. Each attribute pairs a code with an error flag, false only for
 * REQUEST_SUCCESS, and a message. TOKEN_NOT_EXIST is the one member marked TokenReset.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.response.status
{
    /// <summary>
    /// 商品请求扩展
    /// </summary>
    public enum ShopResponseStatusCode
    {
        [MireVoResponseStatusCode(true, 0, "网络异常")]
        NETWORK_ERROR = 0,

        [MireVoResponseStatusCode(false, 1, "请求成功")]
        REQUEST_SUCCESS = 1,

        /// <summary>
        /// From here on the values are implicit and follow on from 1, so 2 through 16 line up with
        /// the attribute numbers only while the order stays unchanged.
        /// </summary>
        [MireVoResponseStatusCode(true, 2, "无此用户编号")]
        USERNAME_NOT_EXIST,

        [MireVoResponseStatusCode(true, 3, "令牌不正确或已过期", TokenReset = true)]
        TOKEN_NOT_EXIST,

        [MireVoResponseStatusCode(true, 4, "提交数据异常")]
        DATA_EXCEPTION,

        [MireVoResponseStatusCode(true, 5, "商品上架状态不正常")]
        SHOP_EXCEPTON,

        [MireVoResponseStatusCode(true, 6, "无此商品编号")]
        SHOP_NUM_NOt_EXIST,

        [MireVoResponseStatusCode(true, 7, "商品授权状态不正常")]
        SHOP_KEY_ERROR,

        [MireVoResponseStatusCode(true, 8, "非本人商品无操作权限")]
        SHOP_NO_LIMITS,

        [MireVoResponseStatusCode(true, 9, "品牌不存在")]
        BRAND_NOT_EXIST,

        [MireVoResponseStatusCode(true, 10, "个人品牌超限，仅限三个")]
        BRAND_REQUEST_LIMITS,

        [MireVoResponseStatusCode(true, 11, "品牌在推荐状态，无法修改")]
        BRAND_RECOMMEND,

        [MireVoResponseStatusCode(true, 12, "非法操作")]
        OPERATION_ILLEGALITY ,

        [MireVoResponseStatusCode(true, 13, "品牌已经存在")]
        BRAND_ALREADY_EXIST,

        [MireVoResponseStatusCode(true, 14, "品牌处于审核状态")]
        BRAND_UNDER_VERIFY,

        [MireVoResponseStatusCode(true, 15, "品牌已经处于推荐状态")]
        BRAND_ALREADY_RECOMMEND,

        [MireVoResponseStatusCode(true, 16, "支付密码错误")]
        PAY_PWD_ERROR
    }

}
