namespace FennoNex.Material.ServiceDataContract.Message
{
    /// <summary>
    /// 发送私信的结果
    /// </summary>
    public class SendMessagesResponse
    {
        /// <summary>新消息的编号</summary>
        public int MsgID { get; set; }
    }
}
