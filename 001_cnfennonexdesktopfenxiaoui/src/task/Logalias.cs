/*
 * Titles and descriptions written to the trace log when a password is reset by verification code.
 */
namespace cn.fennonex.desktop.fenxiao.ui.task
{
    /// <summary>
    /// 操作日志（LogHelper.WriteTraceLog）中的文字
    /// </summary>
    public static class Logalias
    {
        public const string ResetLogonPWDLogTitle = "重置登录密码";

        public const string ResetLogonPWDLogDescription = "凭验证码重置登录密码";

        public const string ResetPayPWDLogTitle = "重置支付密码";

        public const string ResetPayPWDLogDescription = "凭验证码重置支付密码";

        /// <summary>
        /// Label placed before the reset time.
        /// </summary>
        public const string ResetTimeTitle = "重置时间：";
    }
}
