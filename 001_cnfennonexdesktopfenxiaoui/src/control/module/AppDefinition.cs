/*
 * Block name of the shop calls, the same text as ModuleNames.SHOP.
 */
namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// 业务块名
    /// </summary>
    public static class AppDefinition
    {
        public const string MODULE_SHOP = "SHOP";
    }
}
