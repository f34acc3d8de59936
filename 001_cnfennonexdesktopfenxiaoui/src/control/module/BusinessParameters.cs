/*
 * Parameter key under which the SEARCHONAPPLYOFFICIAL module's request is placed.
 */
namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// 业务模块的参数键
    /// </summary>
    public static class BusinessParameters
    {
        public const string PARA_SHOP_CLASS = "Shop.SearchOnApplyOfficial.Request";
    }
}
