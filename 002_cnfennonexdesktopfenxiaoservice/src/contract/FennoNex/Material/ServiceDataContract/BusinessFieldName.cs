namespace FennoNex.Material.ServiceDataContract
{
    /// <summary>
    /// 业务模块参数与结果中的键名
    /// </summary>
    public static class BusinessFieldName
    {
        /// <summary>登录请求（LoginRequest）的参数键</summary>
        public const string USER_LOGON_REQUEST = "request";

        /// <summary>用户名的参数键</summary>
        public const string USERNAME = "username";

        /// <summary>密码的参数键</summary>
        public const string PASSWORD = "password";

        /// <summary>服务应答（契约中的 ...Response）的结果键</summary>
        public const string SERVICE_RESPONSE = "response";
    }
}
