/*
 * Result keys a module fills: the failure cause under "statusinfo", and the freight-template count
 * under "RESULT".
 */
namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// 业务模块结果中的键：失败原因与运费模板数
    /// </summary>
    public static class ParamConstants
    {
        public const string CLIENT_FAIL_RETURN_CAUSE = "statusinfo";

        public const string CLIENT_SUCCESS_RETURN_TP_TRADE_TEMPLATE_GET_RESULT_ITEM_COUNT = "RESULT";
    }
}
