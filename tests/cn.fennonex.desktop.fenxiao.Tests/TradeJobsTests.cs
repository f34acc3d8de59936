/*
 * Runs the trade jobs through `Jobs.Run` as the trade screens do. Each test builds its own seller
 * and buyer with `SellerItemAndBuyer`, then switches users with `As`, because the engine's context
 * holds one user at a time. `SellerItemAndBuyer` leaves the buyer logged on with 1000 paid in,
 * `NewTrade` places an order as that buyer, and the tests then send, finish, search or refund it,
 * checking order status, messages and the stub server's balance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.model.shop;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using FennoNex.Material.DomainModule.Order;
using FennoNex.Material.ServiceDataContract.Order;
using FennoNex.Material.ServiceDataContract.Wares;
using Xunit;

namespace cn.fennonex.desktop.fenxiao.Tests
{
    /// <summary>
    /// The trade jobs, each called as the trade screens' handlers call it: add (TradeAddManagementControl),
    /// search (TradeSearchBuyer/SellerManagementControl), details and send (TradeManagementDialog),
    /// finish (TradeFinishDialog), refund (TradeEditRefundTreatyDialog), its handling and messages
    /// (TradeHandleRefundDialog, TradePublishLeaveMessageDialog).
    /// </summary>
    [Collection("engine")]
    public class TradeJobsTests
    {
        /// <summary>
        /// Used to mark payments as paid and read balances on the stub server.
        /// </summary>
        private readonly StubServerFixture fixture;

        public TradeJobsTests(StubServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>Logs on as the user: the engine's context holds one user at a time.</summary>
        private static void As(string userName)
        {
            // Only logs on; the user must already be registered, as `SellerItemAndBuyer` does.
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, StartJobsTests.Logon(userName, "secret1").Result);
        }

        private static string PayPwd
        {
            // The same MD5 pay password is used for every order, refund and agreement in this
            // file.
            get { return GlobalHelper.GetMd5Str("paysecret1"); }
        }

        /// <summary>
        /// A seller with one item on sale (added through SHOP/ADD with its own keys) and a buyer with
        /// money paid in (FUNDS/ALIPAYIN, marked paid by the test); logged on as the buyer. Returns the wid.
        /// </summary>
        private string SellerItemAndBuyer(string seller, string buyer)
        {
            // The item is added with the add job's flat keys, not an `AddWaresRequest`: an
            // `outprice` of 35 with `post_fee` 5.
            StartJobsTests.RegisterAndLogon(seller);
            var item = new Dictionary<string, object>
            {
                { "title", "纯棉短袖T恤" }, { "inprice", 20m }, { "outprice", 35m }, { "num", 10 }, { "desc", "纯棉短袖T恤，夏季新款" },
                { "cid", 1 }, { "image", "http://127.0.0.1/t.png" }, { "province", "浙江" }, { "city", "杭州" }, { "post_fee", 5m },
                { "color", "白色" }, { "size", "L" }, { "tb_cid", "50000436" }, { "impprops", "1" }, { "saleprops", "1" },
                { "scontact", "旺旺trd" }, { "subclass", 1 }, { "posttype", 0 }, { "tempname", "" }, { "temptype", 0 }
            };
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("SHOP", "ADD", item).Result);
            // Every filter and paging value is -1 except the owner, and the first row under
            // "shoplists" is this seller's only item.
            var search = new Dictionary<string, object> { { "owner", seller }, { "cid", -1 }, { "page_no", -1 }, { "shelves", -1 }, { "examine", -1 }, { "reason", -1 }, { "page_size", -1 } };
            string wid = ((IEnumerable<ShopItem>)Jobs.Run("SHOP", "SEARCH", search).Results["shoplists"]).First().WId;

            StartJobsTests.RegisterAndLogon(buyer);
            // The top-up returns a return URL, and its last path segment is the payment id the
            // stub server marks as paid, so the buyer's balance holds 1000.
            string returl = (string)Jobs.Run("FUNDS", "ALIPAYIN", new Dictionary<string, object> { { "amount", 1000m } }).Results["returl"];
            Assert.True(fixture.Server.State.MarkOrderPaid(new Uri(returl).Segments.Last()));
            return wid;
        }

        /// <summary>TradeAddManagementControl's TRADEADD call.</summary>
        private static BusinessModuleExecutedEventArgs AddTrade(string wid, string address = "西湖区文三路1号")
        {
            // Buys 2 of the item with an empty `Tid`. Only the address varies, so a test can send
            // an empty one.
            var order = new AddOrderRequest
            {
                PayPwd = PayPwd, Waresid = wid, Tid = "", Num = 2, SkuID = 0, BuyerContact = "trdww;12345678", Remark = "请尽快发货",
                LogisticsInfo = new Ord_LogisticsInfo
                {
                    PostType = 1, PostFee = 5m, Province = "浙江省", City = "杭州市", District = "西湖区", Zip = "310000",
                    Address = address, Telphone = "13900001111", Consignee = "李四"
                }
            };
            return Jobs.Run("TRADE", "TRADEADD", new Dictionary<string, object> { { "Order", order } });
        }

        /// <summary>The buyer's (or with seller set, the seller's) TRADESEARCH of the last month, first page.</summary>
        private static List<OrderInfo> Search(string buyer, string seller)
        {
            // The window runs from a month ago to one minute ahead, so orders placed a moment
            // earlier fall inside it. `OrderStatus` 0 is used to list the orders regardless of
            // status.
            var request = new GetOrderListRequest
            {
                OrderStatus = 0, Buyer = buyer, Seller = seller, PageIndex = 1, PageSize = 20,
                StartTime = DateTime.Now.AddMonths(-1), EndTime = DateTime.Now.AddMinutes(1)
            };
            BusinessModuleExecutedEventArgs args = Jobs.Run("TRADE", "TRADESEARCH", new Dictionary<string, object> { { "request", request } });
            // A search that finds nothing returns an error status, so this assert also requires at
            // least one order.
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, args.Result);
            return ((GetOrderListResponse)args.Results["response"]).OrderInfoList;
        }

        /// <summary>A trade bought by the buyer, which the test then handles as the seller or the buyer.</summary>
        private string NewTrade(string seller, string buyer)
        {
            BusinessModuleExecutedEventArgs added = AddTrade(SellerItemAndBuyer(seller, buyer));
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, added.Result);
            // The new order's id is returned under "OrderID".
            return (string)added.Results["OrderID"];
        }

        private static BusinessModuleExecutedEventArgs Send(string orderId, string postId)
        {
            // An empty `PostId` makes the send throw, as `Send_WithoutLogisticsNumber_IsRefused`
            // checks.
            var send = new SendGoodsRequest { OrderId = orderId, PostId = postId, CompanyCode = "SF" };
            return Jobs.Run("TRADE", "TRADESEND", new Dictionary<string, object> { { "requestItem", send } });
        }

        private static BusinessModuleExecutedEventArgs Refund(string orderId)
        {
            // Asks for 40 back with the goods marked not received; the same call is made again
            // after the seller refuses.
            var apply = new ApplyRefundRequest
            {
                OrderId = orderId, RefundReason = 1, Paypwd = PayPwd, RefundAmount = 40m, Explain = "尺码不合适",
                IsReceived = (int)TradeRefuseRecStatusType.TRADE_REFUSE_REC_NO, RefundStatus = (int)TradeRefusesStatusType.TRADE_REFUSESSTATUS_NO
            };
            return Jobs.Run("TRADE", "TRADEREFUND", new Dictionary<string, object> { { "request", apply } });
        }

        [Fact]
        public void AddTrade_PaysForTheItemAndShowsInTheBuyersSearch()
        {
            string orderId = NewTrade("trdsel1", "trdbuy1");

            OrderInfo order = Search("trdbuy1", null).Single();
            Assert.Equal(orderId, order.OrderId);
            Assert.Equal((int)TradeStatus.WAIT_BUYER_PAY, order.OrderStatus);
            Assert.Equal("trdsel1", order.Seller);
            Assert.Equal(40m, order.TotalPrice);
            Assert.Equal("李四", order.Consignee);
            Assert.Equal(1, order.RecordCount);
            // The order total is 40, taken from the 1000 paid in: 1000 − 40 = 960.
            Assert.Equal(960m, fixture.Server.State.Balance(BusinessEngine.Default.CurrentContext.UserId));
        }

        [Fact]
        public void AddTrade_OfNoItem_ReportsIt()
        {
            SellerItemAndBuyer("trdsel2", "trdbuy2");
            // A well-formed id that names no item returns `ERROR_STATUS` with the text under
            // "errorMessage".
            BusinessModuleExecutedEventArgs args = AddTrade("20990101000000001");
            Assert.Equal(BusinessModuleExecuteResult.ERROR_STATUS, args.Result);
            Assert.Equal("订单编号或淘宝订单不存在", args.Results["errorMessage"]);
        }

        [Fact]
        public void AddTrade_WithoutAddress_IsRefused()
        {
            string wid = SellerItemAndBuyer("trdsel3", "trdbuy3");
            Assert.Throws<JobFailedException>(() => AddTrade(wid, ""));
            // The refused order took nothing, so the balance is still the full 1000.
            Assert.Equal(1000m, fixture.Server.State.Balance(BusinessEngine.Default.CurrentContext.UserId));
        }

        /// <summary>TradeAddManagementControl's item search: SHOP/QUERY with a QueryWaresByIdRequest under "Request".</summary>
        [Fact]
        public void AddScreenItemSearch_GivesTheItem_OrTheMessageOfNoItem()
        {
            string wid = SellerItemAndBuyer("trdsel7", "trdbuy7");
            var query = new Dictionary<string, object> { { "Request", new QueryWaresByIdRequest { WaresId = wid, ShelvesStatus = 1 } } };
            var item = ((QueryWaresByIdResponse)Jobs.Run("SHOP", "QUERY", query).Results["response"]).WaresInfo;
            Assert.Equal("纯棉短袖T恤", item.Title);
            Assert.Equal(20m, item.InPrice);

            query["Request"] = new QueryWaresByIdRequest { WaresId = "20990101000000001", ShelvesStatus = 1 };
            BusinessModuleExecutedEventArgs none = Jobs.Run("SHOP", "QUERY", query);
            Assert.Equal(BusinessModuleExecuteResult.ERROR_STATUS, none.Result);
            // The same job with an unknown id returns an error status and the no-item text under
            // "errorMessage".
            Assert.Equal("无此商品编号", none.Results["errorMessage"]);
        }

        [Fact]
        public void GetSendAndFinish_MoveTheTradeOn()
        {
            string orderId = NewTrade("trdsel4", "trdbuy4");
            // The details and send are done as the seller.
            As("trdsel4");
            var get = new GetOrderInfoRequest { OrderId = orderId };
            OrderInfo details = ((GetOrderInfoResponse)Jobs.Run("TRADE", "TRADEGET", new Dictionary<string, object> { { "requestItem", get } }).Results["responseItem"]).orderInfo;
            Assert.Equal("trdbuy4", details.Buyer);
            Assert.Equal("西湖区文三路1号", details.Address);
            Assert.Equal("请尽快发货", details.Remark);

            BusinessModuleExecutedEventArgs sent = Send(orderId, "123456789012");
            // The send answers "ok" under "state", and the seller's search then shows the new
            // status and the logistics number.
            Assert.Equal("ok", sent.Results["state"]);
            OrderInfo order = Search(null, "trdsel4").Single();
            Assert.Equal((int)TradeStatus.WAIT_SELLER_SEND_GOODS, order.OrderStatus);
            Assert.Equal("123456789012", order.PostId);

            As("trdbuy4");
            var confirm = new ReceiveAndConfirmOrderRequest { OrderId = orderId, Paypwd = PayPwd };
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("TRADE", "TRADEFINISH", new Dictionary<string, object> { { "RequestService", confirm } }).Result);
            // After the buyer confirms receipt, the order's status is 3.
            Assert.Equal(3, Search("trdbuy4", null).Single().OrderStatus);

            BusinessModuleExecutedEventArgs late = Refund(orderId);
            // A refund asked for after the trade is finished returns an error status with the
            // status message under "state".
            Assert.Equal(BusinessModuleExecuteResult.ERROR_STATUS, late.Result);
            Assert.Equal("订单状态异常", late.Results["state"]);
        }

        /// <summary>
        /// TradeSearchSellerManagementControl's platform search: the chosen status row's ID (the
        /// combo's SelectedValue), a time range, the pager's page and size; none found is an error status.
        /// </summary>
        [Fact]
        public void SellerSearch_ListsTheChosenStatusInTheRangeByPage()
        {
            string wid = SellerItemAndBuyer("trdsel8", "trdbuy8");
            // Three orders for the same item; the first two are then sent.
            string[] ids = Enumerable.Range(0, 3).Select(i => (string)AddTrade(wid).Results["OrderID"]).ToArray();
            As("trdsel8");
            Send(ids[0], "123456789001");
            Send(ids[1], "123456789002");
            // The status ID comes from the static table's row whose Name matches the text, as the
            // combo's `SelectedValue` would. The page size is 1, so each page holds one order.
            Func<string, DateTime, int, BusinessModuleExecutedEventArgs> search = (status, end, page) => Jobs.Run("TRADE", "TRADESEARCH", new Dictionary<string, object>
            {
                { "request", new GetOrderListRequest
                    {
                        Seller = "trdsel8", OrderStatus = (int)StaticFieldsFactory.TradeItemInfoInstance.TradeStatus.Select("Name = '" + status + "'")[0]["ID"],
                        PageIndex = page, PageSize = 1, StartTime = DateTime.Now.AddMonths(-1), EndTime = end, mobile = "", orderid = "", waresid = "",
                        Token = BusinessEngine.Default.CurrentContext.Token, UserName = BusinessEngine.Default.CurrentContext.UserName
                    } }
            });

            List<OrderInfo> page2 = ((GetOrderListResponse)search("卖家已经发货", DateTime.Now.AddMinutes(1), 2).Results["response"]).OrderInfoList;
            // Two sent orders and a page size of 1: page 2 holds `ids[0]`, so `ids[1]` is on page
            // 1, and `RecordCount` still gives the total of 2.
            Assert.Equal(ids[0], page2.Single().OrderId);
            Assert.Equal(2, page2.Single().RecordCount);
            // Only the unsent third order is left in the paid status.
            Assert.Equal(ids[2], ((GetOrderListResponse)search("买家已经付款", DateTime.Now.AddMinutes(1), 1).Results["response"]).OrderInfoList.Single().OrderId);

            // An end time a day back leaves no order in range, which returns an error status with
            // "statusinfo" rather than an empty list.
            BusinessModuleExecutedEventArgs none = search("卖家已经发货", DateTime.Now.AddDays(-1), 1);
            Assert.Equal(BusinessModuleExecuteResult.ERROR_STATUS, none.Result);
            Assert.Equal("查询无数据", none.Results["statusinfo"]);
        }

        [Fact]
        public void Send_WithoutLogisticsNumber_IsRefused()
        {
            string orderId = NewTrade("trdsel5", "trdbuy5");
            As("trdsel5");
            Assert.Throws<JobFailedException>(() => Send(orderId, ""));
            // After the refused send, the order's status is still 1.
            Assert.Equal(1, Search(null, "trdsel5").Single().OrderStatus);
        }

        [Fact]
        public void Refund_IsAskedTalkedOverRefusedAndAgreed()
        {
            string orderId = NewTrade("trdsel6", "trdbuy6");
            // The refund and the message are sent as the buyer, who is still logged on from
            // `NewTrade`.
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Refund(orderId).Result);
            var message = new SendMessageRequest { OrderId = orderId, Explain = "买大了一号" };
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("TRADE", "TRADEREFUSEPUBLISH", new Dictionary<string, object> { { "request", message } }).Result);

            As("trdsel6");
            var getRefund = new GetRefundInfoRequest { OrderId = orderId };
            RefundInfo refund = ((GetRefundInfoResponse)Jobs.Run("TRADE", "GETTRADERF", new Dictionary<string, object> { { "requestItem", getRefund } }).Results["responseItem"]).RefundInfo;
            // The seller sees the refund with status 1, the 40 asked for and the buyer's reason,
            // and the order shows `RefundStatus` 1.
            Assert.Equal(1, refund.Status);
            Assert.Equal(40m, refund.RefundAmount);
            Assert.Equal("尺码不合适", refund.Explain);
            Assert.Equal(1, Search(null, "trdsel6").Single().RefundStatus);

            var refuse = new DisAgreeRefundRequest { OrderId = orderId, PayPwd = PayPwd, Explan = "商品无质量问题" };
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("TRADE", "TRADEREFUSE", new Dictionary<string, object> { { "request", refuse } }).Result);
            var list = new GetMessageInfoListRequest { OrderId = orderId };
            List<RefundInfo> messages = ((GetMessageInfoListResponse)Jobs.Run("TRADE", "TRADERFLIST", new Dictionary<string, object> { { "request", list } }).Results["response"]).RefundInfoList;
            // The message list holds the buyer's message and then the seller's refusal, in that
            // order.
            Assert.Equal(new[] { "trdbuy6:买大了一号", "trdsel6:商品无质量问题" }, messages.Select(m => m.UserName + ":" + m.Explain));

            As("trdbuy6");
            // The buyer asks again after the refusal, and the seller then agrees.
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Refund(orderId).Result);
            As("trdsel6");
            var agree = new AgreeRefundRequest { OrderId = orderId, PayPwd = PayPwd };
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("TRADE", "TRADEAGREE", new Dictionary<string, object> { { "request", agree } }).Result);
            // After the seller agrees, the order's status is 4.
            Assert.Equal(4, Search(null, "trdsel6").Single().OrderStatus);
        }
    }
}
