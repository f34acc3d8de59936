/*
 * Drives the funds jobs against the stub server, seeding and reading balances straight from
 * fixture.Server.State. Each test logs a new user on and runs USER/QUERYINFO first, because the
 * helpers build their requests from Ctx.User and Ctx.Token. Paying in only yields a payment URL,
 * so Fund completes the order in the stub before withdraw, transfer or statement tests depend on
 * money being there. The expected balances follow from these steps, for example 100 paid in then
 * 60 withdrawn leaves 40.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.data;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.business.module.funds;
using cn.fennonex.desktop.fenxiao.service.model;
using FennoNex.Material.ServiceDataContract.Funds;
using FennoNex.Material.ServiceDataContract.FundsTransaction;
using Xunit;

namespace cn.fennonex.desktop.fenxiao.Tests
{
    /// <summary>
    /// The jobs of the funds screens, each called as its handler calls it: pay in (PayInControl),
    /// the balance (QUERYINFO, as after the pay dialog), withdraw (AlipayOutManagementControl),
    /// transfer (JbOnPayMent) and the statement (FundListManagementControl).
    /// </summary>
    [Collection("engine")]
    public class FundsJobsTests
    {
        private readonly StubServerFixture fixture;

        public FundsJobsTests(StubServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// The engine's shared current context, which each logon replaces, so it must be read after
        /// the matching Start.
        /// </summary>
        private static Context Ctx
        {
            get { return BusinessEngine.Default.CurrentContext; }
        }

        /// <summary>Logs a new user on and loads its account, as the user information widget does.</summary>
        private static void Start(string userName)
        {
            StartJobsTests.RegisterAndLogon(userName);
            // The reload is what fills Ctx.User, which PayIn, Withdraw and FundList read for the
            // user id and name.
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("USER", "QUERYINFO", BusinessEngine.EmptyParameters).Result);
        }

        private static BusinessModuleExecutedEventArgs PayIn(decimal money)
        {
            // The job reads the request under "Request" and puts its RedeemResponse under
            // "Response".
            var request = new RedeemRequest { Money = money, PayType = 1, UserId = Ctx.User.UserId, Token = Ctx.Token, UserName = Ctx.User.UserName };
            return Jobs.Run("FUNDS", "ALIPAYIN", new Dictionary<string, object> { { "Request", request } });
        }

        /// <summary>Pays in and has the order paid by the test (billing is never paid by the program).</summary>
        private void Fund(decimal money)
        {
            string returl = ((RedeemResponse)PayIn(money).Results["Response"]).Returl;
            // The order key is the last path segment of the payment URL, which MarkOrderPaid
            // accepts; it returns false if the stub has no such order.
            Assert.True(fixture.Server.State.MarkOrderPaid(new Uri(returl).Segments.Last()));
        }

        private static BusinessModuleExecutedEventArgs Withdraw(decimal money)
        {
            var request = new AlipayOutRequest
            {
                UserId = Ctx.User.UserId, Account = "buyer@example.com", Money = money, PayPwd = GlobalHelper.GetMd5Str("paysecret1"),
                TrueName = "张三", Token = Ctx.Token, UserName = Ctx.User.UserName
            };
            // The constants resolve to the block, module and parameter names the withdraw screen
            // uses.
            return Jobs.Run(BusinessCatalog.FUNDS, FennonexKeywords.ProcessNames.FUNDS_ALIPAYOUT,
                new Dictionary<string, object> { { FennonexKeywords.Parameters.FUNDS_ALIPAYOUT_PARAMETER, request } });
        }

        /// <summary>The statement as FundListManagementControl asks for it; fundType is the screen's code (28 全部).</summary>
        private static BusinessModuleExecutedEventArgs FundList(DateTime start, DateTime end, int pageNo, int pageSize, int fundType = 28)
        {
            // A single amount of 100 under code 12 and of -30 under code 13 is what the
            // screen-code test expects for pay-in and withdraw.
            var request = new GetFundsListRequest
            {
                StartDate = start, EndDate = end, FundType = fundType, PageNo = pageNo, PageSize = pageSize, Token = Ctx.Token, UserName = Ctx.User.UserName
            };
            return Jobs.Run("FUNDS", "FUNDLIST", new Dictionary<string, object> { { "GetFundsListRequest", request } });
        }

        [Fact]
        public void PayIn_GivesPaymentPage_BalanceStaysUntilPaid()
        {
            Start("fund_pay1");
            BusinessModuleExecutedEventArgs args = PayIn(100m);
            string returl = ((RedeemResponse)args.Results["Response"]).Returl;
            Assert.StartsWith(DefaultConfigUtils.Default.BASEURL + "/pay/", returl);
            // Before payment the stub balance is 0; only after MarkOrderPaid and a reload does
            // Ctx.User.Money read 100.
            Assert.Equal(0m, fixture.Server.State.Balance(Ctx.UserId));

            Assert.True(fixture.Server.State.MarkOrderPaid(new Uri(returl).Segments.Last()));
            Jobs.Run("USER", "QUERYINFO", BusinessEngine.EmptyParameters);
            Assert.Equal(100m, Ctx.User.Money);
        }

        [Fact]
        public void PayIn_AmountEmpty_GivesNoPaymentPage()
        {
            Start("fund_pay2");
            BusinessModuleExecutedEventArgs args = PayIn(0m);
            // An amount of 0 is refused; the response object is still present, with a null Returl.
            Assert.Equal(BusinessModuleExecuteResult.ERROR_STATUS, args.Result);
            Assert.Null(((RedeemResponse)args.Results["Response"]).Returl);
        }

        [Fact]
        public void Withdraw_LowersBalance_MoreThanBalanceOrEmptyIsRefused()
        {
            Start("fund_out1");
            Fund(100m);
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Withdraw(60m).Result);
            Assert.Equal(40m, fixture.Server.State.Balance(Ctx.UserId));

            // With 40 left, asking for 50 is refused; asking for 0 fails the data check, and the
            // balance stays 40.
            BusinessModuleExecutedEventArgs over = Withdraw(50m);
            Assert.Equal(BusinessModuleExecuteResult.ERROR_STATUS, over.Result);
            Assert.Equal("钱包余额不足", over.Results["statusinfo"]);
            Assert.Equal("提交数据异常", Withdraw(0m).Results["statusinfo"]);
            Assert.Equal(40m, fixture.Server.State.Balance(Ctx.UserId));
        }

        [Fact]
        public void Transfer_MovesBalanceToReceiver()
        {
            Start("fund_tr2");
            // The receiver's id is captured before the second Start replaces the context with the
            // sender.
            string receiverId = Ctx.UserId;
            Start("fund_tr1");
            Fund(80m);
            var request = new TransferFundsRequest
            {
                Money = 30m, PayPwd = GlobalHelper.GetMd5Str("paysecret1"), Receiver = "fund_tr2", ReceiverTrueName = "张三",
                Token = Ctx.Token, UserName = Ctx.User.UserName
            };
            bool flag = false;
            // JbPayment is called directly, as the transfer screen calls it, and reports success
            // through the ref flag as well as the returned text. Of 80 paid in, 30 moves: the
            // sender keeps 50 and the receiver has 30.
            Assert.Equal("转账成功", JbPaymentModule.JbPayment(request, ref flag));
            Assert.True(flag);
            Assert.Equal(50m, fixture.Server.State.Balance(Ctx.UserId));
            Assert.Equal(30m, fixture.Server.State.Balance(receiverId));
        }

        [Fact]
        public void FundList_PagesTheMovementsOfPayInAndWithdraw()
        {
            Start("fund_list1");
            Fund(100m);
            Withdraw(30m);
            // With a page size of 1, page 1 holds the newest movement, the withdrawal of -30,
            // showing a running balance of 70 and a RecordCount of 2; page 2 holds the pay-in of
            // 100.
            BusinessModuleExecutedEventArgs args = FundList(DateTime.Now.AddMonths(-1), DateTime.Now, 1, 1);
            FennoNex.Material.DomainModule.Fund.FundInfo row = Assert.Single(((GetFundsListResponse)args.Results["GetFundsListResponse"]).FundsList);
            Assert.Equal(2, row.RecordCount);
            Assert.Equal(-30m, row.Amount);
            Assert.Equal(70m, row.Balance);

            row = Assert.Single(((GetFundsListResponse)FundList(DateTime.Now.AddMonths(-1), DateTime.Now, 2, 1).Results["GetFundsListResponse"]).FundsList);
            Assert.Equal(100m, row.Amount);
        }

        [Fact]
        public void FundList_ScreenCodesOfPayInAndWithdrawListTheirType_OthersListNothing()
        {
            Start("fund_list3");
            Fund(100m);
            Withdraw(30m);
            DateTime start = DateTime.Now.AddMonths(-1);
            Assert.Equal(100m, Assert.Single(((GetFundsListResponse)FundList(start, DateTime.Now, 1, 20, 12).Results["GetFundsListResponse"]).FundsList).Amount);
            Assert.Equal(-30m, Assert.Single(((GetFundsListResponse)FundList(start, DateTime.Now, 1, 20, 13).Results["GetFundsListResponse"]).FundsList).Amount);
            // Codes other than 12, 13 and 28 give an empty list, not an error, for this user's
            // movements.
            foreach (int code in new[] { 0, 5, 27 })
            {
                Assert.Empty(((GetFundsListResponse)FundList(start, DateTime.Now, 1, 20, code).Results["GetFundsListResponse"]).FundsList);
            }
        }

        [Fact]
        public void FundList_EndBeforeStart_IsRefusedWithAnEmptyList()
        {
            Start("fund_list2");
            // The end date lies a week before the start, so the job is refused, yet it still
            // returns a response whose list is empty rather than null.
            BusinessModuleExecutedEventArgs args = FundList(DateTime.Now, DateTime.Now.AddDays(-7), 1, 20);
            Assert.Equal(BusinessModuleExecuteResult.ERROR_STATUS, args.Result);
            Assert.Equal("提交数据异常", args.Results["statusinfo"]);
            Assert.Empty(((GetFundsListResponse)args.Results["GetFundsListResponse"]).FundsList);
        }
    }
}
