namespace cn.fennonex.desktop.fenxiao.service.protocol.request.shop
{
    using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

    /// <summary>
    /// 搜索推荐商品.
    /// cn.fennonex.api.getbrand.
    /// </summary>
    [MireVoRequest("cn.fennonex.api.getbrand", "搜索推荐商品")]
    public class HotBrandRequest : MireVoRequest<HotBrandResponse, ShopResponseStatusCode>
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
        /// 接口模式.
        /// mtype.
        /// </summary>
        private int mType;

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
        /// Gets or sets 接口模式.
        /// mtype.
        /// </summary>
        [MireVoRequestParameter("mtype", typeof(int), 1, 2, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public int MType
        {
            // The length is declared as 1 to 2, so values up to two digits are covered, from 0 to
            // 99.
            get { return mType; }
            set { mType = value; }
        }
    }
}
