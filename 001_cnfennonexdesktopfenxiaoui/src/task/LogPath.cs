/*
 * Trace-log categories for resetting the logon password and the pay password by verification code.
 */
namespace cn.fennonex.desktop.fenxiao.ui.task
{
    /// <summary>
    /// 操作日志（LogHelper.WriteTraceLog）的类别
    /// </summary>
    public static class LogPath
    {
        public const string ResetLogonPWDLogPath = "USER/RESETLOGONPWD";

        public const string ResetPayPWDLogPath = "USER/RESETPAYPWD";
    }
}
