/*
 * Stores the Taobao seller profile a user has authorised, sent as one encoded XML string beside
 * the login token and user name.
 */
namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 保存用户授权的淘宝卖家信息的请求
    /// </summary>
    public class AddUserTaobaoInfoRequest
    {
        public string Token { get; set; }

        public string UserName { get; set; }

        /// <summary>淘宝卖家信息（XML，经 HTML 编码）</summary>
        public string UserDetail { get; set; }
    }
}
