namespace cn.fennonex.desktop.fenxiao.service.protocol.request.soft
{
    using cn.fennonex.desktop.fenxiao.service.protocol.response.soft;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

    /// <summary>
    /// 查询所有未使用的激活码.
    /// cn.fennonex.api.queryallcode.
    /// </summary>
    [MireVoRequest("cn.fennonex.api.queryallcode", "查询所有未使用的激活码")]
    public class QueryAllCodeRequest : MireVoRequest<QueryAllCodeResponse, SoftResponseStatusCode>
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
        /// Gets or sets 用户ID.
        /// userid.
        /// </summary>
        [MireVoRequestParameter("userid", typeof(string), 1, 7, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public string UserId
        {
            // The parameter limits the id to a length of 1 to 7, so longer ids fall outside what
            // it declares.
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
            // The token is declared with both its minimum and maximum length set to 32, so it must
            // be exactly 32 characters long.
            get { return token; }
            set { token = value; }
        }
    }
}
