namespace cn.fennonex.desktop.fenxiao.ui.task
{
    /// <summary>
    /// 业务模块参数与结果中的键名
    /// </summary>
    public static class BusinessFieldAlias
    {
        /// <summary>验证码相关请求（SendVcodeRequest、UpdatePwdByVcodeRequest）的参数键</summary>
        public const string RequestVCode = "request";

        /// <summary>模块失败时错误说明的结果键，即模块写入的 "statusinfo"</summary>
        public const string Message = "statusinfo";
    }
}
