/*
 * Drives the shop screens' jobs through `Jobs.Run` (or straight through `IndexModule` and
 * `OneKeyUpModule`) and checks the results under the keys the screens read. Each test first logs
 * on as a new user with `Logon`, which sets the engine's shared
 * `BusinessEngine.Default.CurrentContext`. The `Add`, `OwnItems` and `Manage` helpers read that
 * context, so they only work after `Logon`. Tests build state in sequence (add, list, manage, list
 * again), and later steps depend on the context and stored items from earlier ones. The "engine"
 * collection keeps xUnit from running these tests in parallel with the others that share the same
 * engine context.
 */
using System.Collections.Generic;
using System.Linq;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.business.module.shop;
using cn.fennonex.desktop.fenxiao.service.model.shop;
using cn.fennonex.desktop.fenxiao.ui.control;
using cn.fennonex.desktop.fenxiao.ui.control.common;
using cn.fennonex.desktop.fenxiao.ui.control.module;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using FennoNex.Common.FennoNexEnum;
using FennoNex.Material.DomainModule.Wares;
using FennoNex.Material.ServiceDataContract.Template;
using FennoNex.Material.ServiceDataContract.User;
using FennoNex.Material.ServiceDataContract.Wares;
using Xunit;

namespace cn.fennonex.desktop.fenxiao.Tests
{
    /// <summary>
    /// The shop screens' jobs, each called with the block, module, parameter keys and contract
    /// request that the screen's handler uses, reading back what the handler reads.
    /// </summary>
    [Collection("engine")]
    public class ShopJobsTests
    {
        /// <summary>Registers and logs on, then reads the user panel (USER/QUERYINFO) as the main window does.</summary>
        internal static void Logon(string userName)
        {
            // `RegisterAndLogon` asserts the register succeeded, so each test needs a user name no
            // other test uses.
            StartJobsTests.RegisterAndLogon(userName);
            // `QUERYINFO` fills `CurrentContext.User`, which `OwnItems` reads for `OwnerUserName`,
            // so skipping this call would leave that lookup without a user.
            Jobs.Run("USER", "QUERYINFO", new Dictionary<string, object> { { "queryUserInfoRequest", new QueryUserInfoRequest() } });
        }

        /// <summary>SHOP/ADD as ShopItemAddManagementControl sends it.</summary>
        internal static BusinessModuleExecutedEventArgs Add(string title, decimal outPrice, int category = 1, int categoryOne = 1, int shipType = 3, string shipFee = "", int stock = 5)
        {
            // Reads the user name and token from the context set by the last logon. The purchase
            // price is always 10 below the sale price: an `outPrice` of 90 gives an `InPrice` of
            // 80.
            var request = new AddWaresRequest
            {
                UserName = BusinessEngine.Default.CurrentContext.UserName, Token = BusinessEngine.Default.CurrentContext.Token,
                Owner = BusinessEngine.Default.CurrentContext.UserName, Title = title, InPrice = outPrice - 10, OutPrice = outPrice, Stock = stock,
                Description = "一件用于测试的商品描述", ImageUrl = "http://127.0.0.1/a.jpg", Province = "浙江", City = "杭州",
                TaobaoCategory = "50010001", Scontact = "wang:12345", ShipType = shipType, ShipFee = shipFee, Category = category, CategoryOne = categoryOne
            };
            // The add screen's key is "ADD-REQUEST"; the import test sends the same job under
            // "waresInfo" instead.
            return Jobs.Run("SHOP", "ADD", new Dictionary<string, object> { { "ADD-REQUEST", request } });
        }

        /// <summary>The user's own items as the on-offer (1) and under-offer (0) screens list them.</summary>
        private static List<WaresSummaryInfo> OwnItems(int shelves)
        {
            // Only the first page of 20 is read, so a test that adds more than 20 items would not
            // see them all.
            var request = new QueryUserWaresListRequest { ShelvesStatus = shelves, OwnerUserName = BusinessEngine.Default.CurrentContext.User.UserName, PageNo = 1, PageSize = 20 };
            var args = Jobs.Run(ShopConsts.MID, ShopConsts.WareSummaryQuery, new Dictionary<string, object> { { ShopConsts.QueryUserWaresListRequestInParameterName, request } });
            // The `as` cast gives null instead of throwing if the result under that key is not a
            // `List<WaresSummaryInfo>`.
            return args.Results[ShopConsts.ResultWaresSummaryListName] as List<WaresSummaryInfo>;
        }

        /// <summary>
        /// `wids` is one id or several joined with commas, and the manage type goes into the
        /// request as its int value.
        /// </summary>
        private static BusinessModuleExecutedEventArgs Manage(string wids, WaresManageType type)
        {
            var request = new ManageWaresRequest { WaresIdStrs = wids, WaresManageType = (int)type };
            return Jobs.Run(ShopConsts.MID, ShopConsts.ManageWares, new Dictionary<string, object> { { ShopConsts.ManageWarePara, request } });
        }

        [Fact]
        public void AddThenSearchWithConditionsOrderAndPaging()
        {
            Logon("shop_srch1");
            // The first two items share the keyword and category 1, and the third goes in category
            // 2. The condition search below should match only the first two.
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Add("条件搜索 连衣裙甲", 90).Result);
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Add("条件搜索 连衣裙乙", 60).Result);
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Add("条件搜索 衬衫", 70, 2).Result);

            // HotStuffControl.Search
            var request = new QueryWarseByConditionListRequest
            {
                Examine = 2, OwnerUserName = "shop_srch1", PageNo = 1, PageSize = 20, ShelvesStatus = 1, MinPrice = 50, MaxPrice = 100,
                TitleKeyWords = "连衣裙", CategoryId = 1, OrderBy = "asc"
            };
            // Tracing the filters: all three prices (90, 60, 70) fall in 50–100. The 70 item is in
            // category 2, so category 1 with the keyword leaves 90 and 60, and "asc" orders them
            // 60 then 90, giving the expected title order.
            var args = Jobs.Run("SHOP", "SEARCH", new Dictionary<string, object> { { "QueryWarseByConditionListRequest", request } });
            var list = (args.Results["QueryWaresListByCategoryResponse"] as QueryWaresListByCategoryResponse).WaresList;
            Assert.Equal(new[] { "条件搜索 连衣裙乙", "条件搜索 连衣裙甲" }, list.Select(w => w.Title));
            // `RecordCount` on a row carries the total match count, here the two dresses, not the
            // page size.
            Assert.Equal(2, list[0].RecordCount);

            // HotStuffControl.ResetModule of class 2, and the title search button (IndexModule)
            var byCategory = new QueryWaresListByCategoryRequest { CategoryId = 2, PageNo = 1, PageSize = 20 };
            // The category-only search uses the same job and response key but a different request
            // type under its own key. The screen tells the two searches apart by that key.
            args = Jobs.Run("SHOP", "SEARCH", new Dictionary<string, object> { { "QueryWaresListByCategoryRequest", byCategory } });
            Assert.Contains((args.Results["QueryWaresListByCategoryResponse"] as QueryWaresListByCategoryResponse).WaresList, w => w.Title == "条件搜索 衬衫");
            // `CategoryId` -1 with a title fragment; no owner or page size is set. `Single`
            // expects the fragment to match only the shirt.
            var byTitle = IndexModule.QueryByIdOrName(new QueryWarseByConditionListRequest { CategoryId = -1, Examine = 2, PageNo = 1, ShelvesStatus = 1, TitleKeyWords = "条件搜索 衬" });
            Assert.Equal("条件搜索 衬衫", byTitle.WaresInfoList.Single().Title);
        }

        [Fact]
        public void QueryThenUpdateAnItem()
        {
            Logon("shop_edit1");
            Add("修改前的标题", 50);
            // `Single` relies on this user having exactly the one item just added.
            string wid = OwnItems(1).Single().WaresId;

            // ShopItemEditDialog: QUERY, then UPDATE, under the dialog's key
            var query = new Dictionary<string, object> { { ShopItemEditWindow.SHOP_REQ_PARAM_SHOPITEMEDITDIALOG_SHOP, new QueryWaresByIdRequest { WaresId = wid, ShelvesStatus = 1 } } };
            // The edit dialog sends the request and reads the response under the same key.
            var item = (Jobs.Run(ShopItemEditWindow.MODULE_TYPE_SHOP, ShopItemEditWindow.MODULE_ACTION_SHOP_QUERY, query).Results[ShopItemEditWindow.SHOP_REQ_PARAM_SHOPITEMEDITDIALOG_SHOP] as QueryWaresByIdResponse).WaresInfo;
            Assert.Equal("修改前的标题", item.Title);
            // Copies the fields the dialog does not change from the queried item. `Scontact` and
            // `ShipFee` use '|' as separator, and fixed fees go in as three values with `ShipType`
            // 1.
            var update = new UpdateWaresRequest
            {
                WaresId = item.WaresId, Title = "修改后的标题", InPrice = 30, OutPrice = 55, Stock = 8, Description = item.Description, ImageUrl = item.ImageUrl,
                Province = item.Province, City = item.City, Scontact = "wang|12345", ShipType = 1, ShipFee = "10|20|5", Category = 1, CategoryOne = 2
            };
            var updated = Jobs.Run(ShopItemEditWindow.MODULE_TYPE_SHOP, ShopItemEditWindow.MODULE_ACTION_SHOP_UPDATE, new Dictionary<string, object> { { ShopItemEditWindow.SHOP_REQ_PARAM_SHOPITEMEDITDIALOG_SHOP, update } });
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, updated.Result);

            // The postage templates the add screen counts and TradeTemplateSelectorDialog lists
            var templates = Jobs.Run("TRADE", "TRADETEMPLATEGET", new Dictionary<string, object> { { "REQUEST", "Query" } });
            Assert.Equal(2, templates.Results["RESULT"]);
            Assert.Contains((IEnumerable<TemplateItem>)templates.Results["CurrentUserTemplateList"], t => t.TempName == "全国统一运费" && t.TemplateInfoList.Count == 2);

            // TemplateSelectedDialog (the details dialog's view of a template)
            var byId = Jobs.Run("SHOP", "TEMP_GET_BYID", new Dictionary<string, object> { { "QueryTemplateByIdRequest", new QueryTemplateByIdRequest { Tid = "T0002" } } });
            var template = (byId.Results["GetTemplateByIdResult"] as QueryTemplateByIdResponse).TemplateWithDetailsInfo;
            // The destination check wraps `Destination` in ",%" and "%,", so a code at the start
            // or end of the list matches the same pattern as one in the middle. For example, a
            // `Destination` of just "32" becomes ",%32%," itself.
            Assert.Equal("江浙沪包邮", template.Name);
            // CalcAndShowPostFee looks for ",%code%," in ",%" + Destination + "%,"
            Assert.Contains(",%32%,", ",%" + template.TemplateDetailList[1].Destination + "%,");

            // ShopItemInfoWidgetControl's query by item id
            var widget = Jobs.Run(ModuleNames.SHOP, FunctionNames.ItemQueryFunctionName, new Dictionary<string, object> { { WaresParameterNames.ITEM_ID, wid }, { WaresParameterNames.QUERY_TYPE, 1 } });
            // The widget's flat results reflect the update above: the new title and the `OutPrice`
            // of 55.
            Assert.Equal("修改后的标题", widget.Results["title"]);
            Assert.Equal(55M, widget.Results["outprice"]);
        }

        [Fact]
        public void TakeDownPutUpAndDeleteItems()
        {
            Logon("shop_mng1");
            Add("管理商品之一", 50);
            Add("管理商品之二", 60);
            string[] wids = OwnItems(1).Select(w => w.WaresId).ToArray();
            // Both items added must be listed as on offer before any are managed.
            Assert.Equal(2, wids.Length);

            // One `DownPost` call with both ids joined by a comma moves both from the on-offer
            // list (1) to the under-offer list (0). The ids are sorted because the list order is
            // not part of what is checked.
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Manage(string.Join(",", wids), WaresManageType.DownPost).Result);
            Assert.Empty(OwnItems(1));
            Assert.Equal(wids.OrderBy(w => w), OwnItems(0).Select(w => w.WaresId).OrderBy(w => w));

            // Putting up only the first item and deleting the second, which is still under offer,
            // leaves the on-offer list with one item and the under-offer list empty.
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Manage(wids[0], WaresManageType.UpPost).Result);
            Assert.Equal(wids[0], OwnItems(1).Single().WaresId);
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Manage(wids[1], WaresManageType.Delete).Result);
            Assert.Empty(OwnItems(0));
        }

        [Fact]
        public void ExportListsAllTheUsersItems()
        {
            Logon("shop_csv1");
            Add("导出的商品之一", 50);
            Add("导出的商品之二", 60);
            // `First` and `Last` come from two separate queries, so this relies on the list coming
            // back in the same order each time. Only the first item is then taken down.
            string down = OwnItems(1).First().WaresId, onSale = OwnItems(1).Last().WaresId;
            Manage(down, WaresManageType.DownPost);

            // ShopitemToCSV: 出售中 (2) and 仓库中 (1)
            foreach (int shelves in new[] { 2, 1 })
            {
                // The export numbers shelves differently from `OwnItems`: 2 is on sale and 1 is in
                // the warehouse, where `OwnItems` uses 1 and 0.
                var request = new QueryWaresFullInfoListRequest { ShelvesStatus = shelves };
                var args = Jobs.Run(Constants.Businesses.SHOP_MANAGEMENT, "SEARCHALLITEM", new Dictionary<string, object> { { UIModelUtil.REQUEST_ID, request } });
                // No owner is set in the request, yet `Single` expects one row per shelf, so the
                // export lists only the logged-on user's items.
                var item = (args.Results[UIModelUtil.RESULT_ID] as QueryWaresFullInfoListResponse).WaresFullInfoList.Single();
                Assert.Equal("shop_csv1", item.Owner);
                Assert.Equal(shelves == 2 ? onSale : down, item.WaresId);
            }
        }

        [Fact]
        public void HotBrandsAndRecommendations()
        {
            Logon("shop_hot1");
            // The item is added with category 3, which the recommendation row below is expected to
            // carry as `Mtype` 3.
            Add("热门推荐的商品", 50, 3);

            // ImageAdControl (MType = class + 12) and HotStuffBarControl (IndexModule)
            var brands = Jobs.Run("SHOP", "HOTBRAND", new Dictionary<string, object> { { "Request", new QueryBrandRecommandInfoListRequest { MType = 12, PageNo = 1, PageSize = 100 } } });
            // With `MType` 12 (class 0 plus 12), exactly one brand row is expected.
            Assert.Equal("示例男装", (brands.Results["Response"] as QueryBrandRecommandInfoListResponse).BrandRecommandInfoList.Single().Company);
            var hot = IndexModule.getClassShop(new QueryRecommandInfoListRequest { MType = 0 });
            // `MType` 0 on the recommendation list still returns the category-3 item.
            Assert.Contains(hot.WaresRecommandInfoList, w => w.Title == "热门推荐的商品" && w.Mtype == 3);
        }

        [Fact]
        public void DistributorAppliesAndSupplierApproves()
        {
            Logon("shop_sup1");
            Add("分销测试的商品", 80);
            // Logging on as a second new user replaces the supplier in the shared context; later
            // switches back use `StartJobsTests.Logon`, which does not register again.
            Logon("shop_dis1");

            // ApplyOfficialRecommandList: the wares others sell, then the application (both through OneKeyUpModule)
            var offered = OneKeyUpModule.GetOfficialRecommendedWaresList(new GetOfficialRecommendedWaresListRequest { SupplierName = "shop_sup1", PageIndex = 1, PageSize = 20 });
            // Each page entry wraps the ware in a `waresInfo` field, and `Single` expects only
            // this supplier's one item.
            WaresInfo ware = offered.WaresInfoListPage.Single().waresInfo;
            Assert.Equal("shop_sup1", ware.Owner);
            var apply = new ApplyForDistributionRequest();
            // The application copies the id, title, owner and both prices from the offered ware.
            apply.ApplyForDistributionList.Add(new ApplyForDistributionInfo { WaresId = ware.WaresId, WaresName = ware.Title, SupplierName = ware.Owner, PurchasePrice = ware.InPrice, SalePrice = ware.OutPrice });
            // The application answers with the ids it accepted, here only the one applied for.
            Assert.Equal(new[] { ware.WaresId }, OneKeyUpModule.ApplyForDistribution(apply).waresIdList);

            // ApplyOnOfficialRecommandList
            var mine = Jobs.Run(AppDefinition.MODULE_SHOP, BusinessDefines.ACTION_SEARCHONAPPLYOFFICIAL, new Dictionary<string, object> { { cn.fennonex.desktop.fenxiao.ui.control.module.BusinessParameters.PARA_SHOP_CLASS, new GetDistributionDetailListRequest { PageIndex = 1, PageSize = 20 } } });
            // Right after applying, the distributor's own application list shows the detail as
            // waiting for a check.
            Assert.Equal(ApproveStatus.WAITCHECK, (mine.Results["Shop.SearchOnApplyOfficial.Response"] as GetDistributionDetailListResponse).DistributionDetailList.Single().DistributionStatus);

            // SupplierApplyRecommandList, ShowSupplierShopDetailList's approval, SupplierApplyResultList
            StartJobsTests.Logon("shop_sup1", "secret1");
            // Once an application exists, the supplier's own listing of officially recommended
            // wares comes back empty.
            Assert.Empty(OneKeyUpModule.GetOfficialRecommendedWaresList(new GetOfficialRecommendedWaresListRequest { SupplierName = "shop_sup1", PageIndex = 1, PageSize = 20 }).WaresInfoListPage);
            var applied = Jobs.Run("SHOP", "SEARCHSUPPLIERSHOP", new Dictionary<string, object> { { "QueryCondition", new GetDistributionListRequest { Status = ApproveStatus.WAITCHECK, PageIndex = 1, PageSize = 20 } } });
            var byDistributor = (applied.Results["GetDistributionListResponse"] as GetDistributionListResponse).DistributionList.Single();
            Assert.Equal("shop_dis1", byDistributor.DistributorName);
            var detail = byDistributor.DistributionDetailInfoList.Single();
            // The approval takes detail ids as a string, here the single detail's numeric `ID`.
            OneKeyUpModule.ApproveDistribution(new ApproveDistributionRequest { DistributionDetailsIds = detail.ID.ToString(), ApproveStatus = ApproveStatus.APPROVED_OK, Remark = "" });
            var approved = Jobs.Run("SHOP", "SEARCHSUPPLIERAPPLYRESULT", new Dictionary<string, object> { { "request", new GetDistributionedWaresListRequest { PageIndex = 1, PageSize = 20 } } });
            var result = (approved.Results["response"] as GetDistributionedWaresListResponse).DistributionedWaresInfoList.Single();
            Assert.Equal("分销测试的商品", result.WaresName);
            Assert.Equal("shop_dis1", result.DistributorName);

            // OnekeyUpShop reports the put-up; ApplyOnOfficialRecommandList lists it as success
            StartJobsTests.Logon("shop_dis1", "secret1");
            // The put-up report carries the Chinese status text, while the query below filters on
            // "success". The test expects the detail to be found under that filter after the
            // report.
            OneKeyUpModule.CallBackInfo(new List<DistributionWaresCallBackInfo> { new DistributionWaresCallBackInfo { WaresId = ware.WaresId, DistributionStatus = "成功" } });
            mine = Jobs.Run(AppDefinition.MODULE_SHOP, BusinessDefines.ACTION_SEARCHONAPPLYOFFICIAL, new Dictionary<string, object> { { cn.fennonex.desktop.fenxiao.ui.control.module.BusinessParameters.PARA_SHOP_CLASS, new GetDistributionDetailListRequest { DistributionStatus = "success", PageIndex = 1, PageSize = 20 } } });
            Assert.Equal(ware.WaresId, (mine.Results["Shop.SearchOnApplyOfficial.Response"] as GetDistributionDetailListResponse).DistributionDetailList.Single().WaresId);
        }

        [Fact]
        public void ImportAddsTheRowsItems()
        {
            Logon("shop_imp1");
            // InportData.InsertCsvData's request, sent under "waresInfo"
            var ware = new AddWaresRequest
            {
                Title = "导入的商品标题", Description = "从数据包导入的商品描述", ImageUrl = "http://127.0.0.1/b.jpg", City = "杭州", Province = "浙江",
                ShipType = 1, ShipFee = "10:1:5;1:8", InPrice = 30, OutPrice = 45, Stock = 7, Scontact = "客服QQ:12345", TaobaoCategory = "50010001",
                Owner = "shop_imp1", UserName = "shop_imp1", Token = BusinessEngine.Default.CurrentContext.Token, Category = 1, CategoryOne = 1
            };
            // The import sends the add request under "waresInfo", with its own `ShipFee` form and
            // the owner and token set directly. It expects the same `SUCCESS` as the add screen.
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("SHOP", "ADD", new Dictionary<string, object> { { "waresInfo", ware } }).Result);
            var item = OwnItems(1).Single();
            Assert.Equal("导入的商品标题", item.Title);
            // The listed stock is the 7 the import sent.
            Assert.Equal(7, item.Stock);
        }

        /// <summary>
        /// A refused add as the add screen reads it, and items sent with a template (ShipType 2) or fixed fees (1)
        /// as the trade add screen (SHOP/QUERY, its ShipFee opening TemplateSelectedDialog) and the export read them.
        /// </summary>
        [Fact]
        public void RefusedAddAndShipFeesAsTheScreensReadThem()
        {
            Logon("shop_fee1");
            // Stock 0 is refused as an `ERROR_STATUS` result, not an exception. The add screen can
            // read the same text under either "statusinfo" or "Description".
            var refused = Add("库存为零的商品", 50, stock: 0);
            Assert.Equal(BusinessModuleExecuteResult.ERROR_STATUS, refused.Result);
            Assert.Equal(refused.Results["statusinfo"], refused.Results["Description"]);

            // `ShipType` 2 sends a template id as `ShipFee`, and `ShipType` 1 sends fixed fees in
            // the script-like form.
            Add("按模板计运费的商品", 50, shipType: 2, shipFee: "T0002");
            Add("按固定运费的商品", 60, shipType: 1, shipFee: "funcOrder('5', '20', '10', function(ems, express, post)");
            string wid = OwnItems(1).Single(w => w.Title == "按模板计运费的商品").WaresId;
            var query = Jobs.Run("SHOP", "QUERY", new Dictionary<string, object> { { "Request", new QueryWaresByIdRequest { WaresId = wid, ShelvesStatus = 1 } } });
            // The trade add screen's `SHOP`/`QUERY` returns the template id unchanged in
            // `ShipFee`.
            Assert.Equal("T0002", (query.Results["response"] as QueryWaresByIdResponse).WaresInfo.ShipFee);
            var all = Jobs.Run(Constants.Businesses.SHOP_MANAGEMENT, "SEARCHALLITEM", new Dictionary<string, object> { { UIModelUtil.REQUEST_ID, new QueryWaresFullInfoListRequest { ShelvesStatus = 2 } } });
            var items = (all.Results[UIModelUtil.RESULT_ID] as QueryWaresFullInfoListResponse).WaresFullInfoList;
            Assert.Equal("T0002", items.Single(w => w.ShipType == 2).ShipFee);
            // The fixed fees come back from the export as three '|'-separated values, the same
            // shape the update test sends.
            Assert.Equal(3, items.Single(w => w.ShipType == 1).ShipFee.Split('|').Length);
        }

        [Fact]
        public void AddWithEmptyTitleFails()
        {
            Logon("shop_err1");
            // An empty title does not return an error status; the run throws `JobFailedException`
            // with "title" in its message.
            var failed = Assert.Throws<JobFailedException>(() => Add("", 50));
            Assert.Contains("title", failed.Message);
            // The failed add leaves the user with no items.
            Assert.Empty(OwnItems(1));
        }

        [Fact]
        public void ManagingAnItemThatIsNotThereFails()
        {
            Logon("shop_err2");
            // An id that names no item returns an `ERROR_STATUS` result instead of throwing, with
            // the message under "statusinfo".
            var args = Manage("20990101000000000", WaresManageType.Delete);
            Assert.Equal(BusinessModuleExecuteResult.ERROR_STATUS, args.Result);
            Assert.Equal("无此商品编号", args.Results["statusinfo"]);
        }
    }
}
