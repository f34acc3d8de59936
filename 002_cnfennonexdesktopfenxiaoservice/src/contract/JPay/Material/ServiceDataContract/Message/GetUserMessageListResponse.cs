using System.Collections.Generic;
using JPay.Material.DomainModule.Message;

namespace JPay.Material.ServiceDataContract.Message
{
    /// <summary>
    /// 系统消息的查询结果
    /// </summary>
    public class GetUserMessageListResponse
    {
        /// <summary>当前页的消息</summary>
        public List<MessageInfo> MessageList { get; set; }
    }
}
