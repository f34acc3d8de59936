/*
 * Runs the Taobao-facing jobs through Jobs.Run and the helper classes against the fixture's
 * server, then checks both each job's results and the Taobao state the server records. Most tests
 * follow the same order: register and log on a platform user, which sets
 * BusinessEngine.Default.CurrentContext; sign a seller in to get a session; add Taobao items and
 * buy them through fixture.Server.State.Top; and only then run the job under test. Several helpers
 * switch the logged-on user, so the current account at each call matters. The last tests check
 * conversion and signing rules that need no server.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.common.tbapihelper;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.business.module.shop;
using cn.fennonex.desktop.fenxiao.service.model.shop;
using cn.fennonex.desktop.fenxiao.service.model.trade;
using FennoNex.Material.DomainModule.Order;
using FennoNex.Material.DomainModule.Template;
using FennoNex.Material.DomainModule.Wares;
using FennoNex.Material.ServiceDataContract.Wares;
using FennoNex.Material.ServiceDataContract.Order;
using cn.fennonex.desktop.fenxiao.service.utils;
using FennoNex.Material.ServiceDataContract;
using FennoNex.Material.ServiceDataContract.User;
using Top.Api;
using Top.Api.Domain;
using Top.Api.Request;
using Top.Api.Response;
using Top.Api.Util;
using Xunit;

namespace cn.fennonex.desktop.fenxiao.Tests
{
    /// <summary>
    /// The Taobao jobs, each called as its screen or helper calls it, against the stub server's
    /// Taobao side; and the rules those helpers compute.
    /// </summary>
    [Collection("engine")]
    public class TaobaoJobsTests
    {
        /// <summary>
        /// Shared through the "engine" collection; xUnit runs the tests of one collection one at a
        /// time, so the engine's single current context is never used by two tests at once.
        /// </summary>
        private readonly StubServerFixture fixture;

        public TaobaoJobsTests(StubServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Signs a seller in as RequestTaoBaoSessionDialog's browser does, and returns the callback
        /// URL the sign-in redirects to.
        /// </summary>
        public static Uri SignIn(string nick)
        {
            // The nick is escaped so Chinese or special characters survive in the query.
            var request = (HttpWebRequest)WebRequest.Create(GlobalParameters.TAOBAO_GETSESSION_URL + "&nick=" + Uri.EscapeDataString(nick));
            // Redirects stay off so the 302 response can be read and its Location header returned;
            // following it would lose the callback URL.
            request.AllowAutoRedirect = false;
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                return new Uri(response.Headers["Location"]);
            }
        }

        public static string Session(Uri callback)
        {
            // The session is only the top_session query value of the callback; no signature check
            // is made here.
            return MireVoWebUtils.GetQueryParametersFromUri(callback)["top_session"];
        }

        /// <summary>An item put on sale in the seller's Taobao shop; returns its num_iid.</summary>
        public static long AddTopItem(string session, string title, string price, long num, string outerId = null)
        {
            // A fixed-price new item located in 浙江/杭州; OuterId, when given, links the Taobao item
            // to a platform wid, as the trade tests use it.
            var request = new ItemAddRequest { Cid = 50010002, Title = title, Desc = "<p>desc</p>", Price = price, Num = num, LocationState = "浙江", LocationCity = "杭州", Type = "fixed", StuffStatus = "new", OuterId = outerId, PicPath = "http://127.0.0.1/img/item01.jpg" };
            var response = new DefaultTopClient(GlobalParameters.TAOBAO_API_URL, "YOUR_APP_KEY", "YOUR_APP_SECRET").Execute(request, session);
            // SubErrMsg is the assert message, so a refused item shows Taobao's reason.
            Assert.False(response.IsError, response.SubErrMsg);
            return response.Item.NumIid;
        }

        [Fact]
        public void SignIn_CallbackIsSignedAndDecodes()
        {
            Uri callback = SignIn("tb_seller1");
            // Both sides are upper-cased, so the prefix comparison ignores case.
            Assert.StartsWith(GlobalParameters.TAOBAO_FALLBACK_URL_HEAD.ToUpper(), callback.AbsoluteUri.ToUpper());
            Assert.True(MireVoWebUtils.ValidateFallbackUrl(callback));
            // The session handed back by sign-in is 32 characters long.
            Assert.Equal(32, MireVoWebUtils.GetQueryParametersFromUri(callback)["top_session"].Length);
            Dictionary<string, string> top = MireVoWebUtils.DecodeTopParameters(callback);
            Assert.Equal("tb_seller1", top["visitor_nick"]);
            Assert.True(long.Parse(top["visitor_id"]) > 0);

            // Putting an extra 'A' at the start of the signature value must make validation fail,
            // so the signature is really checked and not merely read.
            string forged = callback.AbsoluteUri.Replace("top_sign=", "top_sign=A");
            Assert.False(MireVoWebUtils.ValidateFallbackUrl(new Uri(forged)));
        }

        [Fact]
        public void AddTaobaoInfo_KeepsTheSellerInformation()
        {
            StartJobsTests.RegisterAndLogon("tb_info1");
            // UserDetail is sent with its XML escaped as entities, and the server must store that
            // string unchanged.
            var request = new AddUserTaobaoInfoRequest { Token = BusinessEngine.Default.CurrentContext.Token, UserName = "tb_info1", UserDetail = "&lt;User&gt;&lt;nick&gt;tb_seller1&lt;/nick&gt;&lt;/User&gt;" };
            var args = Jobs.Run("USER", "ADDTAOBAOINFO", new Dictionary<string, object> { { BusinessFactor.SERVICE_INPUT, request } });
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, args.Result);
            // The stored detail is looked up by the current platform user id, not by user name.
            Assert.Equal(request.UserDetail, fixture.Server.State.Top.SellerDetail(BusinessEngine.Default.CurrentContext.UserId));
        }
    

        [Fact]
        public void TopTradeGet_GivesTheReceiverOfATaobaoTrade()
        {
            StartJobsTests.RegisterAndLogon("tb_get1");
            string session = Session(SignIn("tb_seller2"));
            long numIid = AddTopItem(session, "连衣裙", "99.00", 5);
            // Buy creates a Taobao trade for one unit with the given buyer and receiver details
            // and returns its tid.
            long tid = fixture.Server.State.Top.Buy("tb_seller2", numIid, 1, "buyer_a", "李四", "浙江", "杭州", "文三路1号", "13900000001");

            var args = Jobs.Run("TRADE", "TOP_TRADE_GET", new Dictionary<string, object> { { "Session", session }, { "Tid", tid } });
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, args.Result);
            // The job returns a simplified trade, and the checks confirm that the receiver's name,
            // phone, city and buyer nick are copied across.
            var info = (TOPSimpleTradeItem)args.Results["TradeInfo"];
            Assert.Equal("李四", info.Consignee);
            Assert.Equal("13900000001", info.Telphone);
            Assert.Equal("杭州", info.City);
            Assert.Equal("buyer_a", info.BuyerWangWang);

            // Tid 0 names no trade; the job reports ERROR_STATUS with its message under
            // "errorMessage" and does not throw.
            var missing = Jobs.Run("TRADE", "TOP_TRADE_GET", new Dictionary<string, object> { { "Session", session }, { "Tid", 0L } });
            Assert.Equal(BusinessModuleExecuteResult.ERROR_STATUS, missing.Result);
            Assert.Contains("no trade", (string)missing.Results["errorMessage"]);
        }
    

        /// <summary>
        /// A supplier's item on the platform (SHOP/ADD, as the trade tests add one); then the
        /// distributor registered, logged on and paid in. Returns the item's wid.
        /// </summary>
        private string SupplierItemAndDistributor(string supplier, string distributor)
        {
            // RegisterAndLogon leaves the supplier logged on, so the SHOP/ADD that follows runs
            // under the supplier's account.
            StartJobsTests.RegisterAndLogon(supplier);
            var item = new Dictionary<string, object>
            {
                { "title", "纯棉连衣裙" }, { "inprice", 30m }, { "outprice", 59m }, { "num", 20 }, { "desc", "纯棉连衣裙，夏季新款，吊牌齐全" },
                { "cid", 1 }, { "image", "http://127.0.0.1/d.png" }, { "province", "浙江" }, { "city", "杭州" }, { "post_fee", 5m },
                { "color", "白色" }, { "size", "M" }, { "tb_cid", "100101" }, { "impprops", "1" }, { "saleprops", "1" },
                { "scontact", "旺旺sup" }, { "subclass", 1 }, { "posttype", 0 }, { "tempname", "" }, { "temptype", 0 }
            };
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("SHOP", "ADD", item).Result);
            // Every numeric filter is -1, which leaves it out of the request (see the Int32 rule
            // in the protocol tests), so the search returns all of the owner's items.
            var search = new Dictionary<string, object> { { "owner", supplier }, { "cid", -1 }, { "page_no", -1 }, { "shelves", -1 }, { "examine", -1 }, { "reason", -1 }, { "page_size", -1 } };
            string wid = ((IEnumerable<ShopItem>)Jobs.Run("SHOP", "SEARCH", search).Results["shoplists"]).First().WId;
            // From here on the distributor is the logged-on user, and the caller gets back with
            // the distributor current.
            StartJobsTests.RegisterAndLogon(distributor);
            // Paying in 1000 gives the distributor funds for the orders placed later.
            string returl = (string)Jobs.Run("FUNDS", "ALIPAYIN", new Dictionary<string, object> { { "amount", 1000m } }).Results["returl"];
            // The last path segment of the return URL is the pay-in order id, and marking it paid
            // on the server completes the deposit.
            Assert.True(fixture.Server.State.MarkOrderPaid(new Uri(returl).Segments.Last()));
            return wid;
        }

        /// <summary>The distributor orders the item for a Taobao trade (TRADEADD with the pay password, as the seller screen's 下单 does).</summary>
        private static string OrderFor(string wid, long tid)
        {
            // The pay password goes out as GlobalHelper.GetMd5Str of the plain text, and Tid ties
            // the platform order to the Taobao trade.
            var order = new AddOrderRequest
            {
                PayPwd = GlobalHelper.GetMd5Str("paysecret1"), Waresid = wid, Tid = tid.ToString(), Num = 1, Remark = "淘宝订单",
                LogisticsInfo = new Ord_LogisticsInfo { Province = "浙江", City = "杭州", Address = "文三路1号", Telphone = "13900000001", Consignee = "李四" }
            };
            var added = Jobs.Run("TRADE", "TRADEADD", new Dictionary<string, object> { { "Order", order } });
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, added.Result);
            // Returns the new platform order id that TRADEADD reports under "OrderID".
            return (string)added.Results["OrderID"];
        }

        private static void SendAsSupplier(string supplier, string orderId, string distributor)
        {
            // Sending goods needs the supplier's account, so the supplier logs on first.
            StartJobsTests.Logon(supplier, "secret1");
            var send = new SendGoodsRequest { OrderId = orderId, PostId = "123456789012", CompanyCode = "SF" };
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("TRADE", "TRADESEND", new Dictionary<string, object> { { "requestItem", send } }).Result);
            // Logs the distributor back on, because callers continue as the distributor.
            StartJobsTests.Logon(distributor, "secret1");
        }

        [Fact]
        public void ItemQueryByTid_FindsTheItemAndTheOrderOfTaobaoTrades()
        {
            string wid = SupplierItemAndDistributor("tb_sup1", "tb_dist1");
            string session = Session(SignIn("tb_shop1"));
            long numIid = AddTopItem(session, "纯棉连衣裙", "79.00", 5, wid);
            long ordered = fixture.Server.State.Top.Buy("tb_shop1", numIid, 1, "buyer_b", "李四", "浙江", "杭州", "文三路1号", "13900000001");
            long fresh = fixture.Server.State.Top.Buy("tb_shop1", numIid, 1, "buyer_c", "王五", "浙江", "杭州", "文三路2号", "13900000002");
            string orderId = OrderFor(wid, ordered);

            // The three comma lists line up by position, one entry per trade. The third entry
            // pairs tid 1 with an outid that is no platform item, so it should match nothing.
            var query = new Dictionary<string, object>
            {
                { "tid", ordered + "," + fresh + ",1" }, { "outid", wid + "," + wid + ",111111111111" }, { "numiid", numIid + "," + numIid + ",1" }
            };
            var args = Jobs.Run("TRADE", "ITEMQUERYBYTID", query);
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, args.Result);
            var list = (ObservableCollection<Tid_numidEntities>)args.Results["List"];
            // Only the first trade has a platform order, while both real trades resolve to the wid
            // through the Taobao item's outer id.
            Assert.Equal(new[] { orderId, null, null }, list.Select(e => e.OrderId));
            Assert.Equal(new[] { wid, wid, null }, list.Select(e => e.WaresId));
            // An order that has been placed but not sent shows "10", and entries with no order
            // show "0".
            Assert.Equal(new[] { "10", "0", "0" }, list.Select(e => e.FennonexOrderStatus));

            // Once the supplier sends the order, the seller screen shows 发货 for it ("20").
            SendAsSupplier("tb_sup1", orderId, "tb_dist1");
            list = (ObservableCollection<Tid_numidEntities>)Jobs.Run("TRADE", "ITEMQUERYBYTID", query).Results["List"];
            Assert.Equal(new[] { "20", "0", "0" }, list.Select(e => e.FennonexOrderStatus));
        }

        [Fact]
        public void TopTradeSoldGetAndSend_ListTheShopsTradesAndSendOne()
        {
            StartJobsTests.RegisterAndLogon("tb_send1");
            string session = Session(SignIn("tb_shop2"));
            long numIid = AddTopItem(session, "T恤", "39.00", 5);
            long tid = fixture.Server.State.Top.Buy("tb_shop2", numIid, 2, "buyer_d", "赵六", "江苏", "南京", "中山路1号", "13900000003");

            var sold = Jobs.Run("TRADE", "TOP_TRADESOLDGET", new Dictionary<string, object>
            {
                { "session", session }, { "status", "WAIT_SELLER_SEND_GOODS" }, { "pageno", 1 }, { "pagesize", 20 },
                { "starttime", DateTime.Now.AddDays(-1) }, { "endtime", DateTime.Now.AddDays(1) }
            });
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, sold.Result);
            // Only the one trade bought in this shop is waiting to be sent within the one-day
            // window on either side of now.
            var trade = ((List<Top.Api.Domain.Trade>)sold.Results["response"]).Single();
            Assert.Equal(tid, trade.Tid);
            // Two units at 39.00 give a total fee of 78.00.
            Assert.Equal("78.00", trade.TotalFee);
            Assert.Equal(1L, sold.Results["response_totalcount"]);

            var send = new Dictionary<string, object> { { "tid", tid.ToString() }, { "companycode", "SF" }, { "outsid", "123456789012" }, { "session", session } };
            var sent = Jobs.Run("TRADE", "TOP_TRADESEND", send);
            // The first send succeeds and moves the trade to the buyer-confirm state.
            Assert.True((bool)sent.Results["sendresult"]);
            Assert.Equal("WAIT_BUYER_CONFIRM_GOODS", fixture.Server.State.Top.TradeStatus("tb_shop2", tid));

            // Sending the same trade again is refused, and the refusal text names the state the
            // trade is now in.
            var again = Jobs.Run("TRADE", "TOP_TRADESEND", send);
            Assert.False((bool)again.Results["sendresult"]);
            Assert.Contains("WAIT_BUYER_CONFIRM_GOODS", (string)again.Results["statusinfo"]);
        }

        /// <summary>
        /// AutoHandleTaobaoOrders, run as the seller screen's timer runs it: of the shop's trades
        /// waiting to be sent, the one whose platform order is sent goes out on Taobao; the one with
        /// a platform item and no order gets an order, which the platform refuses without the pay
        /// password; the one already ordered but not yet sent and the one whose item names no
        /// platform item are left alone.
        /// </summary>
        [Fact]
        public void AutoHandleTaobaoOrders_SendsShippedTradesAndOrdersNewOnes()
        {
            string wid = SupplierItemAndDistributor("tb_sup2", "tb_dist2");
            string session = Session(SignIn("tb_shop3"));
            long numIid = AddTopItem(session, "纯棉连衣裙", "79.00", 5, wid);
            long other = AddTopItem(session, "帽子", "19.00", 5);
            long shipped = fixture.Server.State.Top.Buy("tb_shop3", numIid, 1, "buyer_e", "李四", "浙江", "杭州", "文三路1号", "13900000001");
            long fresh = fixture.Server.State.Top.Buy("tb_shop3", numIid, 1, "buyer_f", "王五", "浙江", "杭州", "文三路2号", "13900000002");
            long unknown = fixture.Server.State.Top.Buy("tb_shop3", other, 1, "buyer_g", "赵六", "浙江", "杭州", "文三路3号", "13900000003");
            long ordered = fixture.Server.State.Top.Buy("tb_shop3", numIid, 1, "buyer_h", "钱七", "浙江", "杭州", "文三路4号", "13900000004");
            // This trade gets an order that is never sent, so the handler must leave it alone.
            OrderFor(wid, ordered);
            // The shipped trade's order is placed and then sent by the supplier; SendAsSupplier
            // ends with the distributor logged on again for the handler.
            SendAsSupplier("tb_sup2", OrderFor(wid, shipped), "tb_dist2");
            // The main window reads the user's information after the logon.
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("USER", "QUERYINFO", BusinessEngine.EmptyParameters).Result);

            var handler = new AutoHandleTaobaoOrders { Top_Session = session };
            // The log from before this run is kept so that only the lines this run adds are
            // checked.
            string before = handler.ReadLog();
            var done = new ManualResetEventSlim();
            Exception error = null;
            // The worker's error is captured before the event is signalled, so an exception inside
            // the handler fails the test instead of being lost on the worker thread.
            handler.backgroundWorker1.RunWorkerCompleted += (s, e) => { error = e.Error; done.Set(); };
            handler.backgroundWorker1.RunWorkerAsync();
            // Waits at most 60 seconds; a handler that never finishes fails the test instead of
            // hanging it.
            Assert.True(done.Wait(TimeSpan.FromSeconds(60)));

            Assert.Null(error);
            string log = handler.ReadLog();
            // If the log no longer starts with the earlier text, the whole log is checked instead.
            log = log.StartsWith(before) ? log.Substring(before.Length) : log;
            Assert.Equal("WAIT_BUYER_CONFIRM_GOODS", fixture.Server.State.Top.TradeStatus("tb_shop3", shipped));
            // The fresh trade stays waiting on Taobao, because its platform order failed.
            Assert.Equal("WAIT_SELLER_SEND_GOODS", fixture.Server.State.Top.TradeStatus("tb_shop3", fresh));
            Assert.Contains("已发货 1 单 tid:" + shipped + "|", log);
            Assert.Contains("下单失败 1 单 tid:" + fresh + "提交代发失败", log);
            // Neither the trade whose item has no platform wid nor the ordered-but-unsent trade
            // may appear in this run's log.
            Assert.DoesNotContain(unknown.ToString(), log);
            Assert.DoesNotContain(ordered.ToString(), log);
        }
    

        private static ITopClient Client
        {
            // Each read builds a new client, so no client state carries over between calls.
            get { return new DefaultTopClient(GlobalParameters.TAOBAO_API_URL, "YOUR_APP_KEY", "YOUR_APP_SECRET"); }
        }

        /// <summary>
        /// The upload of ApplyOnOfficialRecommandList / OnekeyUpShop: the item built by
        /// OnlineShopToTaoBaoHelper.setVal, published with its delivery template by
        /// top_item_add.checkTemplate (the template is added to Taobao once, then found by name).
        /// </summary>
        [Fact]
        public void UploadItem_AddsItsTemplateOnceAndPublishesTheItem()
        {
            Uri callback = SignIn("tb_shop4");
            string session = Session(callback);
            var wares = new WaresWithTemplateInfo
            {
                waresInfo = new WaresInfo
                {
                    WaresId = "20261213000000001", Title = "纯棉连衣裙", Description = "<p>纯棉</p>", OutPrice = 59.5m, Stock = 8, ImageUrl = "http://127.0.0.1/d.png",
                    Province = "浙江", City = "杭州", ShipType = 2, ShipFee = "", TaobaoCategory = "50010002", PropIdStrs = "20509:28314"
                },
                templateWithDetailsInfo = new TemplateWithDetailsInfo
                {
                    Name = "江浙包邮", Valuation = 0,
                    TemplateDetailList = new List<TemplateDetailsInfo> { new TemplateDetailsInfo { Service_type = "express", Destination = "310000", Start_standard = "1", Start_fee = 0m, Add_standard = "1", Add_fee = 2m } }
                }
            };
            string message;
            // The visitor id is read from the signed callback parameters; the second build just
            // below passes an empty one.
            Item item = OnlineShopToTaoBaoHelper.setVal(wares, MireVoWebUtils.DecodeTopParameters(callback)["visitor_id"], session);
            // ShipType 2 means the item goes through checkTemplate, which also sets the item's
            // PostageId to the template it adds or finds.
            Assert.True(top_item_add.checkTemplate(wares.templateWithDetailsInfo, session, "杭州", item, 2, out message), message);
            Item again = OnlineShopToTaoBaoHelper.setVal(wares, "", session);
            // Publishing the same wares again must find the template by its name instead of adding
            // a second one.
            Assert.True(top_item_add.checkTemplate(wares.templateWithDetailsInfo, session, "杭州", again, 2, out message), message);

            // Both items carry the same template id, and the Single() on the next line confirms
            // that only one template exists.
            Assert.Equal(item.PostageId, again.PostageId);
            DeliveryTemplate template = Client.Execute(new DeliveryTemplatesGetRequest { Fields = "template_id,name" }, session).DeliveryTemplates.Single();
            Assert.Equal(item.PostageId, template.TemplateId);
            // The detail's Add_fee of 2m is reported back by Taobao as "2.00".
            Assert.Equal("2.00", template.FeeList.Single().AddFee);
            List<Item> stock = Client.Execute(new ItemsInventoryGetRequest { Fields = "num_iid,title", PageNo = 1, PageSize = 20 }, session).Items;
            // Both publishes added an item, so the inventory holds two, each with the wares id as
            // its outer id.
            Assert.Equal(2, stock.Count);
            Assert.All(stock, i => Assert.Equal("20261213000000001", i.OuterId));
            // OutPrice 59.5m is published as "59.50".
            Assert.Equal("59.50", stock[0].Price);
        }

        /// <summary>
        /// OnekeyUpShop's 一键上架 as its ProcessUpload runs (the item built by OnlineShopToTaoBaoHelper.setVal, as
        /// 申请分销 builds it): the supplier's items of every class, applied for, each put up under the Taobao
        /// category of its class, the one sent with T0002 (two lines, one of three areas) with that template;
        /// then the put-up report, sent before the supplier approves.
        /// </summary>
        [Fact]
        public void OneKeyUp_PutsUpEveryClassWithItsTemplateAndReports()
        {
            ShopJobsTests.Logon("tb_one_sup");
            // Only the first item uses ShipType 2 with template T0002; the second takes the
            // default shipping path.
            ShopJobsTests.Add("一键上架的女装", 80, 1, categoryOne: 2, shipType: 2, shipFee: "T0002");
            ShopJobsTests.Add("一键上架的女鞋", 90, 2, categoryOne: 6);
            ShopJobsTests.Logon("tb_one_dis");
            Uri callback = SignIn("tb_shop7");
            string session = Session(callback);

            int total = 0, size = 0;
            // The wares-name filter "一键上架" matches both items added above, and PageSize 300
            // fetches them in one page.
            var request = new getShopParmeter { Category = 1, CategoryII = 0, IsNeedWaresDetail = "1", PageIndex = 1, PageSize = 300, Username = "tb_one_dis", WaresIdStr = "", WaresName = "一键上架" };
            // total and size are passed by ref, and the call fills them in along with the returned
            // list.
            List<WaresWithTemplateInfo> wares = OneKeyUpModule.getAllShop(ref total, ref size, request);
            Assert.Equal(2, wares.Count);
            // Each item is applied for using its owner, title and prices exactly as getAllShop
            // returned them.
            OneKeyUpModule.SendAplayWares(wares.Select(w => new ApplyForDistributionInfo { SupplierName = w.waresInfo.Owner, WaresId = w.waresInfo.WaresId, WaresName = w.waresInfo.Title, PurchasePrice = w.waresInfo.InPrice, SalePrice = w.waresInfo.OutPrice }).ToList());
            var reports = new List<DistributionWaresCallBackInfo>();
            foreach (WaresWithTemplateInfo w in wares)
            {
                string message;
                Item item = OnlineShopToTaoBaoHelper.setVal(w, MireVoWebUtils.DecodeTopParameters(callback)["visitor_id"], session);
                // ShipType decides the path: template items go through checkTemplate, and all
                // others through Item_Add with their ShipType.
                Assert.True(w.waresInfo.ShipType == 2 ? top_item_add.checkTemplate(w.templateWithDetailsInfo, session, w.waresInfo.City, item, 2, out message)
                    : top_item_add.Item_Add(item, w.waresInfo.ShipType, session, out message), message);
                reports.Add(new DistributionWaresCallBackInfo { WaresId = w.waresInfo.WaresId, DistributionStatus = "成功" });
            }
            OneKeyUpModule.CallBackInfo(reports); // throws when the report is refused

            List<Item> stock = Client.Execute(new ItemsInventoryGetRequest { Fields = "num_iid,cid", PageNo = 1, PageSize = 20 }, session).Items;
            // Each class's item is expected under its own Taobao category; the cids are sorted
            // because the inventory order is not relied on.
            Assert.Equal(new[] { "50010002", "50010006" }, stock.Select(i => i.Cid).OrderBy(c => c));
            DeliveryTemplate template = Client.Execute(new DeliveryTemplatesGetRequest { Fields = "template_id,name" }, session).DeliveryTemplates.Single();
            Assert.Equal("江浙沪包邮", template.Name);
            // Only the template-shipped item carries the new template's id as its PostageId.
            Assert.Equal(template.TemplateId, stock.Single(i => i.Cid == "50010002").PostageId);
            // The template's second fee line is expected to cover the listed destinations.
            Assert.Equal("31,32,33", template.FeeList[1].Destination);
        }

        /// <summary>CheckForm.UploadImg, as GetImagePath uploads a description's picture: the path it gives serves the bytes.</summary>
        [Fact]
        public void UploadImg_GivesThePathOfTheUploadedPicture()
        {
            string session = Session(SignIn("tb_shop5"));
            byte[] bytes = { 1, 2, 3, 4, 5 };
            // The returned path lies under the configured BASEURL and must serve exactly the
            // uploaded bytes.
            string path = CheckForm.UploadImg(1, new FileItem("a.jpg", bytes), "标题", "a.jpg", session);
            Assert.StartsWith(DefaultConfigUtils.Default.BASEURL + "/top/picture/", path);
            using (var web = new WebClient())
            {
                Assert.Equal(bytes, web.DownloadData(path));
            }
            // A session the server does not know makes UploadImg return an empty string instead of
            // throwing.
            Assert.Equal(string.Empty, CheckForm.UploadImg(1, new FileItem("a.jpg", bytes), "标题", "a.jpg", "no-session"));
        }

        /// <summary>
        /// TOPItemsImportDialog's import: the selected items read with taobao.items.list.get, each
        /// turned into an AddWaresRequest by top_item_add.downTbShop and added through SHOP/ADD
        /// under "wname"; the handler reads the title back under "wname".
        /// </summary>
        [Fact]
        public void ImportItems_AddsTheTaobaoItemsToTheUsersItems()
        {
            StartJobsTests.RegisterAndLogon("tb_imp1");
            // QUERYINFO is run after logon, as the main window does, before the import converts
            // items.
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("USER", "QUERYINFO", BusinessEngine.EmptyParameters).Result);
            string session = Session(SignIn("tb_shop6"));
            long numIid = AddTopItem(session, "纯棉女式衬衫", "100.00", 6);

            // NumIids takes a ';'-separated list, so one id is followed by a trailing ';'.
            ItemsListGetResponse rsp = Client.Execute(new ItemsListGetRequest { Fields = "num_iid,title,price,desc,pic_url,location,props,props_name", NumIids = numIid + ";" }, session);
            // Sign 0 with amount 30 takes 30 off the 100.00 price, giving 70.
            AddWaresRequest request = top_item_add.downTbShop(rsp.Items.Single(), 0, 30m);
            Assert.Equal(2, request.CategoryOne);
            var args = Jobs.Run("SHOP", "ADD", new Dictionary<string, object> { { "wname", request } });
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, args.Result);
            // The handler reports the added title back under the same "wname" key the request was
            // passed in.
            Assert.Equal("纯棉女式衬衫", args.Results["wname"]);

            var search = new Dictionary<string, object> { { "owner", "tb_imp1" }, { "cid", -1 }, { "page_no", -1 }, { "shelves", -1 }, { "examine", -1 }, { "reason", -1 }, { "page_size", -1 } };
            ShopItem added = ((IEnumerable<ShopItem>)Jobs.Run("SHOP", "SEARCH", search).Results["shoplists"]).Single();
            // The stored purchase price is the converted 70, and the stock of 6 is carried over
            // from Taobao.
            Assert.Equal(70m, added.InPrice);
            Assert.Equal(6, added.Num);
        }

        /// <summary>
        /// downTbShop's price and stock rules: sign 1 multiplies the price by the rate; otherwise the
        /// amount is taken off while it stays within half the price, else the item and its SKUs
        /// keep their price.
        /// </summary>
        [Fact]
        public void DownTbShop_ConvertsPricesAndStock()
        {
            StartJobsTests.RegisterAndLogon("tb_rule1");
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("USER", "QUERYINFO", BusinessEngine.EmptyParameters).Result);
            // A factory, so that each downTbShop call below starts from an identical fresh item.
            Func<Item> item = () => new Item
            {
                NumIid = 7, Cid = "50010002", Title = "t", Desc = "d", Price = "100.00", Num = 9, PicUrl = "http://img/x/a.jpg", FreightPayer = "seller",
                Location = new Location { State = "浙江", City = "杭州" },
                Skus = new List<Sku> { new Sku { Properties = "1:2", Price = "100.00", Quantity = 4 }, new Sku { Properties = "1:3", Price = "50.00", Quantity = 5 } }
            };

            // With sign 1 and rate 1.2, 100.00 becomes 120 and the 50.00 SKU becomes 60, while
            // stock counts stay as they are.
            AddWaresRequest rate = top_item_add.downTbShop(item(), 1, 1.2m);
            Assert.Equal(120m, rate.InPrice);
            Assert.Equal(new[] { 120m, 60m }, rate.WaresSkuList.Select(s => s.SkuPrice));
            Assert.Equal(new[] { 4, 5 }, rate.WaresSkuList.Select(s => s.SkuStock));
            Assert.Equal(9, rate.Stock);
            Assert.Equal("/a.jpg", rate.ImageUrl);
            Assert.Equal(3, rate.ShipType);
            // The Taobao num_iid 7 is kept as a string for the link back to Taobao.
            Assert.Equal("7", rate.TaobaoWaresId);

            AddWaresRequest less = top_item_add.downTbShop(item(), 0, 30m);
            // Taking 30 off 100 leaves 70, within half of 100. For the 50 SKU, 30 is more than
            // half (25), so that SKU keeps 50.
            Assert.Equal(70m, less.InPrice);
            Assert.Equal(new[] { 70m, 50m }, less.WaresSkuList.Select(s => s.SkuPrice));
            // 60 is more than half of 100, so the item keeps its full 100.
            Assert.Equal(100m, top_item_add.downTbShop(item(), 0, 60m).InPrice);
        }

        /// <summary>TopUtils' rule: the signature is Base64(MD5(parameters + secret)); the parameters decode escaped or not.</summary>
        [Fact]
        public void TopUtils_SignsAndDecodesTheCallbackParameters()
        {
            // top_parameters is the Base64 of a query string whose nick is percent-encoded UTF-8.
            string parameters = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("visitor_id=5&visitor_nick=%E5%BC%A0%E4%B8%89"));
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                Assert.Equal(Convert.ToBase64String(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(parameters + "k"))), TopUtils.Sign(parameters, "k"));
            }
            // DecodeTopParams accepts the URL-escaped Base64 and returns the nick decoded.
            Assert.Equal("张三", TopUtils.DecodeTopParams(Uri.EscapeDataString(parameters))["visitor_nick"]);
            string url = "http://h/cb?top_parameters=" + Uri.EscapeDataString(parameters) + "&top_sign=" + Uri.EscapeDataString(TopUtils.Sign(parameters, "k"));
            // The signature is checked against the given secret: the right secret passes and any
            // other fails.
            Assert.True(TopUtils.VerifyTopResponse(url, "k"));
            Assert.False(TopUtils.VerifyTopResponse(url, "other"));
        }
    }
}
