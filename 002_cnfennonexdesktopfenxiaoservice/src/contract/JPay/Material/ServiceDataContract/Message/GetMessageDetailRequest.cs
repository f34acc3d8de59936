namespace JPay.Material.ServiceDataContract.Message
{
    /// <summary>
    /// 查看消息内容的请求
    /// </summary>
    public class GetMessageDetailRequest
    {
        /// <summary>消息编号</summary>
        public int MsgID { get; set; }

        /// <summary>登录口令</summary>
        public string Token { get; set; }

        /// <summary>用户名</summary>
        public string UserName { get; set; }
    }
}
