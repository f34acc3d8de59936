/*
 * Answers a template-by-id query from item data. It searches the logged-on user's items with every
 * numeric filter at -1, the same no-filter value WaresJoin.ApplySearch uses, and builds the
 * response from the first matching item.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.shop
{
    using System.Linq;
    using cn.fennonex.desktop.fenxiao.service.model.shop;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.shop;
    using FennoNex.Material.DomainModule.Template;
    using FennoNex.Material.ServiceDataContract.Template;

    /// <summary>
    /// 运费模板的查询。平台的模板随商品保存（商品的 tempname 为模板编号、temptype 2）：
    /// 按编号查询即在用户的商品中找带该模板的一件.
    /// </summary>
    public static class TemlateModule
    {
        /// <summary>
        /// The template the user's items carry under that id (asked as the logged-on user), or a
        /// response without one.
        /// </summary>
        public static QueryTemplateByIdResponse getTemplateByTid(QueryTemplateByIdRequest request)
        {
            var search = new ItemSearchRequest
            {
                UserId = BusinessEngine.Default.CurrentContext.UserId, Token = request.Token, Owner = request.UserName,
                Cid = -1, PageNo = -1, IsShelves = -1, Examine = -1, Reason = -1, PageSize = -1
            };
            var found = search.Execute(BusinessEngine.Default.CurrentConfig);
            var response = new QueryTemplateByIdResponse();
            // A failed search or a missing list gives no item, so the caller gets an empty
            // response rather than an error.
            ShopItem item = found.StatusInformation.IsError || found.ShopList == null ? null
                : found.ShopList.FirstOrDefault(i => i.TempType == 2 && i.TempName == request.Tid);
            if (item != null)
            {
                // Only the id is known from the item, so it fills Name as well. int.Parse throws
                // if the context's UserId is not a number.
                response.TemplateWithDetailsInfo = new TemplateWithDetailsInfo { Tid = item.TempName, Name = item.TempName, Userid = int.Parse(search.UserId) };
            }
            return response;
        }
    }
}
