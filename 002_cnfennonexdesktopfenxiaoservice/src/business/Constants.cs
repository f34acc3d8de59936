/*
 * Block names on the service side; Businesses.SHOP_MANAGEMENT names the shop block.
 */
namespace cn.fennonex.desktop.fenxiao.service.business
{
    /// <summary>
    /// 业务块名
    /// </summary>
    public static class Constants
    {
        public static class Businesses
        {
            public const string SHOP_MANAGEMENT = "SHOP";
        }
    }
}
