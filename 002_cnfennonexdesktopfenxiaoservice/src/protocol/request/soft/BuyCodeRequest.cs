namespace cn.fennonex.desktop.fenxiao.service.protocol.request.soft
{
    using cn.fennonex.desktop.fenxiao.service.protocol.response.soft;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

    /// <summary>
    /// 采购软件激活码.
    /// cn.fennonex.api.buycode.
    /// </summary>
    [MireVoRequest("cn.fennonex.api.buycode", "采购软件激活码")]
    public class BuyCodeRequest : MireVoRequest<BuyCodeResponse, SoftResponseStatusCode>
    {
        /// <summary>
        /// 用户ID.
        /// userid.
        /// </summary>
        private string userId;

        /// <summary>
        /// 调用令牌.
        /// token.
        /// </summary>
        private string token;

        /// <summary>
        /// 支付密码.
        /// paypwd.
        /// </summary>
        private string paypwd;

        /// <summary>
        /// 采购激活码类型.
        /// codetype.
        /// </summary>
        private int codetype;

        /// <summary>
        /// Gets or sets 用户ID.
        /// userid.
        /// </summary>
        [MireVoRequestParameter("userid", typeof(string), 1, 7, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public string UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        /// <summary>
        /// Gets or sets 调用令牌.
        /// token.
        /// </summary>
        [MireVoRequestParameter("token", typeof(string), 32, 32, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public string Token
        {
            get { return token; }
            set { token = value; }
        }

        /// <summary>
        /// Gets or sets 支付密码.
        /// paypwd.
        /// </summary>
        [MireVoRequestParameter("paypwd", typeof(string), 6, 16, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue, IsMD5 = true)]
        public string Paypwd
        {
            // IsMD5 is set on this parameter, and the length rule declares 6 to 16 for it. The
            // property itself keeps the plain text that the caller assigns.
            get { return paypwd; }
            set { paypwd = value; }
        }

        /// <summary>
        /// Gets or sets 采购激活码类型.
        /// codetype.
        /// </summary>
        [MireVoRequestParameter("codetype", typeof(int), 1, 1, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public int Codetype
        {
            // The declared length is 1 to 1, so the type is limited to a single digit, from 0 to
            // 9.
            get { return codetype; }
            set { codetype = value; }
        }
    }
}
