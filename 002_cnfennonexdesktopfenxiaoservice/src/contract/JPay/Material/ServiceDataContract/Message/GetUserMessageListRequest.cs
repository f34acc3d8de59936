namespace JPay.Material.ServiceDataContract.Message
{
    /// <summary>
    /// 查询系统消息的请求
    /// </summary>
    public class GetUserMessageListRequest
    {
        /// <summary>页码，从 1 开始</summary>
        public int PageIndex { get; set; }

        /// <summary>每页条数</summary>
        public int PageSize { get; set; }

        /// <summary>阅读状态：空 全部，1 未阅读，2 已阅读</summary>
        public string HasRead { get; set; }

        /// <summary>分类：空 全部，1 系统，2 业务</summary>
        public string Module { get; set; }

        /// <summary>发送人</summary>
        public string Sender { get; set; }

        /// <summary>标题</summary>
        public string Title { get; set; }

        /// <summary>登录口令</summary>
        public string Token { get; set; }

        /// <summary>用户名</summary>
        public string UserName { get; set; }
    }
}
