/*
 * Module name whose request goes under BusinessParameters.PARA_SHOP_CLASS, within block SHOP.
 */
namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// 业务模块名
    /// </summary>
    public static class BusinessDefines
    {
        public const string ACTION_SEARCHONAPPLYOFFICIAL = "SEARCHONAPPLYOFFICIAL";
    }
}
