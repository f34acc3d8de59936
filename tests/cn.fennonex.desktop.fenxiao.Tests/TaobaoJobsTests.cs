using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.model.shop;
using cn.fennonex.desktop.fenxiao.service.model.trade;
using FennoNex.Material.DomainModule.Order;
using FennoNex.Material.ServiceDataContract.Order;
using cn.fennonex.desktop.fenxiao.service.utils;
using FennoNex.Material.ServiceDataContract;
using FennoNex.Material.ServiceDataContract.User;
using Top.Api;
using Top.Api.Request;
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
            var request = (HttpWebRequest)WebRequest.Create(GlobalParameters.TAOBAO_GETSESSION_URL + "&nick=" + Uri.EscapeDataString(nick));
            request.AllowAutoRedirect = false;
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                return new Uri(response.Headers["Location"]);
            }
        }

        public static string Session(Uri callback)
        {
            return MireVoWebUtils.GetQueryParametersFromUri(callback)["top_session"];
        }

        /// <summary>An item put on sale in the seller's Taobao shop; returns its num_iid.</summary>
        public static long AddTopItem(string session, string title, string price, long num, string outerId = null)
        {
            var request = new ItemAddRequest { Cid = 100101, Title = title, Desc = "<p>desc</p>", Price = price, Num = num, LocationState = "浙江", LocationCity = "杭州", Type = "fixed", StuffStatus = "new", OuterId = outerId };
            var response = new DefaultTopClient(GlobalParameters.TAOBAO_API_URL, "YOUR_APP_KEY", "YOUR_APP_SECRET").Execute(request, session);
            Assert.False(response.IsError, response.SubErrMsg);
            return response.Item.NumIid;
        }

        [Fact]
        public void SignIn_CallbackIsSignedAndDecodes()
        {
            Uri callback = SignIn("tb_seller1");
            Assert.StartsWith(GlobalParameters.TAOBAO_FALLBACK_URL_HEAD.ToUpper(), callback.AbsoluteUri.ToUpper());
            Assert.True(MireVoWebUtils.ValidateFallbackUrl(callback));
            Assert.Equal(32, MireVoWebUtils.GetQueryParametersFromUri(callback)["top_session"].Length);
            Dictionary<string, string> top = MireVoWebUtils.DecodeTopParameters(callback);
            Assert.Equal("tb_seller1", top["visitor_nick"]);
            Assert.True(long.Parse(top["visitor_id"]) > 0);

            string forged = callback.AbsoluteUri.Replace("top_sign=", "top_sign=A");
            Assert.False(MireVoWebUtils.ValidateFallbackUrl(new Uri(forged)));
        }

        [Fact]
        public void AddTaobaoInfo_KeepsTheSellerInformation()
        {
            StartJobsTests.RegisterAndLogon("tb_info1");
            var request = new AddUserTaobaoInfoRequest { Token = BusinessEngine.Default.CurrentContext.Token, UserName = "tb_info1", UserDetail = "&lt;User&gt;&lt;nick&gt;tb_seller1&lt;/nick&gt;&lt;/User&gt;" };
            var args = Jobs.Run("USER", "ADDTAOBAOINFO", new Dictionary<string, object> { { BusinessFactor.SERVICE_INPUT, request } });
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, args.Result);
            Assert.Equal(request.UserDetail, fixture.Server.State.Top.SellerDetail(BusinessEngine.Default.CurrentContext.UserId));
        }
    

        [Fact]
        public void TopTradeGet_GivesTheReceiverOfATaobaoTrade()
        {
            StartJobsTests.RegisterAndLogon("tb_get1");
            string session = Session(SignIn("tb_seller2"));
            long numIid = AddTopItem(session, "连衣裙", "99.00", 5);
            long tid = fixture.Server.State.Top.Buy("tb_seller2", numIid, 1, "buyer_a", "李四", "浙江", "杭州", "文三路1号", "13900000001");

            var args = Jobs.Run("TRADE", "TOP_TRADE_GET", new Dictionary<string, object> { { "Session", session }, { "Tid", tid } });
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, args.Result);
            var info = (TOPSimpleTradeItem)args.Results["TradeInfo"];
            Assert.Equal("李四", info.Consignee);
            Assert.Equal("13900000001", info.Telphone);
            Assert.Equal("杭州", info.City);
            Assert.Equal("buyer_a", info.BuyerWangWang);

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
            StartJobsTests.RegisterAndLogon(supplier);
            var item = new Dictionary<string, object>
            {
                { "title", "纯棉连衣裙" }, { "inprice", 30m }, { "outprice", 59m }, { "num", 20 }, { "desc", "纯棉连衣裙，夏季新款，吊牌齐全" },
                { "cid", 1 }, { "image", "http://127.0.0.1/d.png" }, { "province", "浙江" }, { "city", "杭州" }, { "post_fee", 5m },
                { "color", "白色" }, { "size", "M" }, { "tb_cid", "100101" }, { "impprops", "1" }, { "saleprops", "1" },
                { "scontact", "旺旺sup" }, { "subclass", 1 }, { "posttype", 0 }, { "tempname", "" }, { "temptype", 0 }
            };
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("SHOP", "ADD", item).Result);
            var search = new Dictionary<string, object> { { "owner", supplier }, { "cid", -1 }, { "page_no", -1 }, { "shelves", -1 }, { "examine", -1 }, { "reason", -1 }, { "page_size", -1 } };
            string wid = ((IEnumerable<ShopItem>)Jobs.Run("SHOP", "SEARCH", search).Results["shoplists"]).First().WId;
            StartJobsTests.RegisterAndLogon(distributor);
            string returl = (string)Jobs.Run("FUNDS", "ALIPAYIN", new Dictionary<string, object> { { "amount", 1000m } }).Results["returl"];
            Assert.True(fixture.Server.State.MarkOrderPaid(new Uri(returl).Segments.Last()));
            return wid;
        }

        /// <summary>The distributor orders the item for a Taobao trade (TRADEADD with the pay password, as the seller screen's 下单 does).</summary>
        private static string OrderFor(string wid, long tid)
        {
            var order = new AddOrderRequest
            {
                PayPwd = GlobalHelper.GetMd5Str("paysecret1"), Waresid = wid, Tid = tid.ToString(), Num = 1, Remark = "淘宝订单",
                LogisticsInfo = new Ord_LogisticsInfo { Province = "浙江", City = "杭州", Address = "文三路1号", Telphone = "13900000001", Consignee = "李四" }
            };
            var added = Jobs.Run("TRADE", "TRADEADD", new Dictionary<string, object> { { "Order", order } });
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, added.Result);
            return (string)added.Results["OrderID"];
        }

        private static void SendAsSupplier(string supplier, string orderId, string distributor)
        {
            StartJobsTests.Logon(supplier, "secret1");
            var send = new SendGoodsRequest { OrderId = orderId, PostId = "123456789012", CompanyCode = "SF" };
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("TRADE", "TRADESEND", new Dictionary<string, object> { { "requestItem", send } }).Result);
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

            var args = Jobs.Run("TRADE", "ITEMQUERYBYTID", new Dictionary<string, object>
            {
                { "tid", ordered + "," + fresh + ",1" }, { "outid", wid + "," + wid + ",111111111111" }, { "numiid", numIid + "," + numIid + ",1" }
            });
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, args.Result);
            var list = (ObservableCollection<Tid_numidEntities>)args.Results["List"];
            Assert.Equal(new[] { orderId, null, null }, list.Select(e => e.OrderId));
            Assert.Equal(new[] { wid, wid, null }, list.Select(e => e.WaresId));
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
            var trade = ((List<Top.Api.Domain.Trade>)sold.Results["response"]).Single();
            Assert.Equal(tid, trade.Tid);
            Assert.Equal("78.00", trade.TotalFee);
            Assert.Equal(1L, sold.Results["response_totalcount"]);

            var send = new Dictionary<string, object> { { "tid", tid.ToString() }, { "companycode", "SF" }, { "outsid", "123456789012" }, { "session", session } };
            var sent = Jobs.Run("TRADE", "TOP_TRADESEND", send);
            Assert.True((bool)sent.Results["sendresult"]);
            Assert.Equal("WAIT_BUYER_CONFIRM_GOODS", fixture.Server.State.Top.TradeStatus("tb_shop2", tid));

            var again = Jobs.Run("TRADE", "TOP_TRADESEND", send);
            Assert.False((bool)again.Results["sendresult"]);
            Assert.Contains("WAIT_BUYER_CONFIRM_GOODS", (string)again.Results["statusinfo"]);
        }

        /// <summary>
        /// AutoHandleTaobaoOrders, run as the seller screen's timer runs it: of the shop's trades
        /// waiting to be sent, the one whose platform order is sent goes out on Taobao; the one with
        /// a platform item and no order gets an order, which the platform refuses without the pay
        /// password; the one whose item names no platform item is left alone.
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
            SendAsSupplier("tb_sup2", OrderFor(wid, shipped), "tb_dist2");
            // The main window reads the user's information after the logon.
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("USER", "QUERYINFO", BusinessEngine.EmptyParameters).Result);

            var handler = new AutoHandleTaobaoOrders { Top_Session = session };
            string before = handler.ReadLog();
            var done = new ManualResetEventSlim();
            Exception error = null;
            handler.backgroundWorker1.RunWorkerCompleted += (s, e) => { error = e.Error; done.Set(); };
            handler.backgroundWorker1.RunWorkerAsync();
            Assert.True(done.Wait(TimeSpan.FromSeconds(60)));

            Assert.Null(error);
            string log = handler.ReadLog();
            log = log.StartsWith(before) ? log.Substring(before.Length) : log;
            Assert.Equal("WAIT_BUYER_CONFIRM_GOODS", fixture.Server.State.Top.TradeStatus("tb_shop3", shipped));
            Assert.Equal("WAIT_SELLER_SEND_GOODS", fixture.Server.State.Top.TradeStatus("tb_shop3", fresh));
            Assert.Contains("已发货 1 单 tid:" + shipped + "|", log);
            Assert.Contains("下单失败 1 单 tid:" + fresh + "提交代发失败", log);
            Assert.DoesNotContain(unknown.ToString(), log);
        }
    }
}
