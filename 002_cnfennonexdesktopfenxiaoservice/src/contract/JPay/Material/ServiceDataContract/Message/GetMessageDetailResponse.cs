namespace JPay.Material.ServiceDataContract.Message
{
    /// <summary>
    /// 消息内容
    /// </summary>
    public class GetMessageDetailResponse
    {
        /// <summary>内容（HTML）</summary>
        public string Content { get; set; }
    }
}
