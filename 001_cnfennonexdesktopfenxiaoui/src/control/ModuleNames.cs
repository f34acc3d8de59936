/*
 * Block name that the item query and the other shop calls go to.
 */
namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// 业务块名
    /// </summary>
    public static class ModuleNames
    {
        public const string SHOP = "SHOP";
    }
}
