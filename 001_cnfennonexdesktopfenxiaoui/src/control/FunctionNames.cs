/*
 * Module name of the single-item query; WaresParameterNames holds its parameter keys.
 */
namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// 业务模块名
    /// </summary>
    public static class FunctionNames
    {
        public const string ItemQueryFunctionName = "QUERY";
    }
}
