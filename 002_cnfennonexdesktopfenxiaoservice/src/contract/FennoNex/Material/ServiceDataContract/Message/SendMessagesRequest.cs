namespace FennoNex.Material.ServiceDataContract.Message
{
    /// <summary>
    /// 发送私信（回复消息）的请求
    /// </summary>
    public class SendMessagesRequest
    {
        /// <summary>内容</summary>
        public string Content { get; set; }

        /// <summary>标题</summary>
        public string Title { get; set; }

        /// <summary>登录口令</summary>
        public string Token { get; set; }

        /// <summary>用户名</summary>
        public string UserName { get; set; }

        /// <summary>所回复消息的编号</summary>
        public int PMsgID { get; set; }

        /// <summary>收件人</summary>
        public string PersonalReceivers { get; set; }
    }
}
