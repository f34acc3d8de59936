namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 查询公告列表的请求
    /// </summary>
    public class GetNoticeListRequest
    {
        /// <summary>登录口令</summary>
        public string Token { get; set; }

        /// <summary>用户名</summary>
        public string UserName { get; set; }
    }
}
