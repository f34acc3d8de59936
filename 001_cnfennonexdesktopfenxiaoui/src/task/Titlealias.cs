/*
 * Titles of the two password-reset dialogs and of their message boxes for sending a code, failure
 * and success.
 */
namespace cn.fennonex.desktop.fenxiao.ui.task
{
    /// <summary>
    /// 对话框与提示框的标题文字
    /// </summary>
    public static class Titlealias
    {
        public const string ResetUserPasswordDialogTitle = "登录密码重置";

        public const string ResetUserPayPWDDialogTitle = "支付密码重置";

        /// <summary>
        /// Title shown for a system error.
        /// </summary>
        public const string ExecuteErrorTitle = "系统错误";

        public const string ResetPasswordSendVCodeTitle = "验证码已发送";

        public const string ResetPasswordSendVCodeFailTitle = "验证码发送失败";

        public const string UserROPasswordFailTitle = "密码重置失败";

        public const string SuccessExitTitle = "操作成功";

        /// <summary>验证码发送成功时提示框的图片</summary>
        public const string SendVCodeMessageImgAddr = "\\Images\\login\\dui.jpg";
    }
}
