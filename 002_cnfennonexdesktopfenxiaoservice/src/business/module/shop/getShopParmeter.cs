/*
 * Holds the query conditions as plain settable properties: two category numbers, a page index and
 * size, and text filters. Nothing here checks them, so numbers left unset stay 0 and texts stay
 * null.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.shop
{
    /// <summary>
    /// OneKeyUpModule.getAllShop 的查询条件（可申请分销的商品）
    /// </summary>
    public class getShopParmeter
    {
        public int Category { get; set; }

        public int CategoryII { get; set; }

        public string IsNeedWaresDetail { get; set; }

        public string IsOfficialRecommended { get; set; }

        public int PageIndex { get; set; }

        public int PageSize { get; set; }

        public string Username { get; set; }

        public string WaresIdStr { get; set; }

        public string WaresName { get; set; }
    }
}
