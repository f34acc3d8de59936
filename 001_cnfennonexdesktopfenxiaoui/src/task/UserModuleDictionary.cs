/*
 * Block USER and its two modules: one sends a verification code for a lost password, the other
 * resets the password with that code.
 */
namespace cn.fennonex.desktop.fenxiao.ui.task
{
    /// <summary>
    /// 用户业务块及其模块的名称
    /// </summary>
    public static class UserModuleDictionary
    {
        public const string UserModule = "USER";

        /// <summary>找回密码时发送验证码</summary>
        public const string SendVCodeByResetPWD = "SENDVCODE";

        /// <summary>凭验证码重设密码</summary>
        public const string VerificationVCode = "VERIFICATIONVCODE";
    }
}
