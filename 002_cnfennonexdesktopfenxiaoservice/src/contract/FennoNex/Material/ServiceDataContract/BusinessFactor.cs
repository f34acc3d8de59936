namespace FennoNex.Material.ServiceDataContract
{
    /// <summary>
    /// 业务模块的输入要素
    /// </summary>
    public static class BusinessFactor
    {
        /// <summary>服务请求（契约中的 ...Request）的参数键</summary>
        public const string SERVICE_INPUT = "request";
    }
}
