/*
 * The parameter key under which a screen puts its contract request, and the result key from which
 * it reads the contract response.
 */
namespace cn.fennonex.desktop.fenxiao.ui.control.common
{
    /// <summary>
    /// 界面放入业务模块参数的契约请求与读取的契约应答的键
    /// </summary>
    public static class UIModelUtil
    {
        public const string REQUEST_ID = "request";

        public const string RESULT_ID = "response";
    }
}
