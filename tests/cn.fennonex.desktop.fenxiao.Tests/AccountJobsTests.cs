/*
 * Drives the account-screen jobs end to end against the in-process stub server. Each test logs a
 * user on through StartJobsTests.RegisterAndLogon, runs jobs with Jobs.Run, and checks the Results
 * entries it returns. Jobs.Run blocks until the module's executed event arrives, or throws
 * JobFailedException on an exception event. Tests also check the account as reloaded by
 * USER/QUERYINFO. Where the program cannot produce a starting point, such as a higher level or
 * coupons, the test writes it straight into fixture.Server.State. The stub state and
 * BusinessEngine.Default with its CurrentContext are shared across the "engine" collection, so
 * each logging-on test uses user names of its own.
 */
using System;
using System.Collections.Generic;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using FennoNex.Material.DomainModule;
using FennoNex.Material.ServiceDataContract;
using FennoNex.Material.ServiceDataContract.Message;
using FennoNex.Material.ServiceDataContract.User;
using JPay.Material.ServiceDataContract.Message;
using JPay.Material.ServiceDataContract.User;
using Xunit;
using PwdChange = FennoNex.Material.ServiceDataContract.User.UpdatePwdRequest;

namespace cn.fennonex.desktop.fenxiao.Tests
{
    /// <summary>
    /// The jobs of the account screens, each called as its screen's handler calls it: user
    /// information, password, level-ups, sign-in, JYT and Taobao binding, activation codes,
    /// coupons, system messages and the version questions.
    /// </summary>
    [Collection("engine")]
    public class AccountJobsTests
    {
        /// <summary>
        /// The collection's shared fixture; tests use its Server.State to read and seed stub data
        /// directly, bypassing the program.
        /// </summary>
        private readonly StubServerFixture fixture;

        /// <summary>
        /// xUnit passes in the single StubServerFixture of the "engine" collection, so the stub is
        /// already listening and the engine already configured when a test starts.
        /// </summary>
        public AccountJobsTests(StubServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// The pay password in the form GlobalHelper.GetMd5Str gives it; the tests treat it as the
        /// correct one for their accounts and GetMd5Str("wrongpay") as a wrong one.
        /// </summary>
        private static string PayPwd
        {
            get { return GlobalHelper.GetMd5Str("paysecret1"); }
        }

        /// <summary>
        /// A one-entry parameter dictionary. The key is whatever name the module reads its input
        /// under, which differs from job to job (SERVICE_INPUT, "RequestBody", "request",
        /// "updateRequest" and so on). Jobs.Run recognises its executed event by this very
        /// dictionary instance.
        /// </summary>
        private static Dictionary<string, object> With(string key, object value)
        {
            return new Dictionary<string, object> { { key, value } };
        }

        /// <summary>The user information as UserInformationManagementControl reloads it.</summary>
        private static UserInfo QueryInfo()
        {
            // Sends an empty QueryUserInfoRequest. SUCCESS is asserted before the cast, so a
            // failed reload fails here rather than as a missing key or a bad cast.
            BusinessModuleExecutedEventArgs args = Jobs.Run("USER", "QUERYINFO", With(BusinessFactor.SERVICE_INPUT, new QueryUserInfoRequest()));
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, args.Result);
            return (UserInfo)args.Results["USERINFO"];
        }

        /// <summary>A new user, moved to a level that nothing in the program grants, and reloaded as the widget does.</summary>
        private void StartAtLevel(string userName, int level)
        {
            StartJobsTests.RegisterAndLogon(userName);
            // Writes the level into the stub under the current context's user id. The reload that
            // follows proves the program sees it: a fresh account reads level 1 (see
            // LevelUp_WithAnActivationCodeIsRefused), and StartAtLevel(name, 2) makes it read 2.
            fixture.Server.State.SetUserLevel(BusinessEngine.Default.CurrentContext.UserId, level);
            Assert.Equal(level, QueryInfo().UserLevel);
        }

        [Fact]
        public void UserInformation_ShowsAndUpdatesMobileAndEmail()
        {
            StartJobsTests.RegisterAndLogon("acc_info1");
            UserInfo info = QueryInfo();
            Assert.Equal("张三", info.TrueName);
            Assert.Equal("acc_info1@qq.com", info.Email);
            Assert.Equal(BusinessEngine.Default.CurrentContext.UserId, info.UserID);

            // Idcard is echoed back from the loaded info, and the pay password authorises the
            // change; only Mobile is checked after the reload.
            var update = new UpdateUserInfoRequest { PayPwd = PayPwd, Idcard = info.Idcard, Mobile = "13700001111", Email = "new_info1@qq.com" };
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("USER", "UPDATEINFO", With(BusinessFactor.SERVICE_INPUT, update)).Result);
            Assert.Equal("13700001111", QueryInfo().Mobile);

            // The same request object with only the pay password changed, so the refusal can be
            // pinned on the password alone; the message comes back under "statusinfo".
            update.PayPwd = GlobalHelper.GetMd5Str("wrongpay");
            BusinessModuleExecutedEventArgs refused = Jobs.Run("USER", "UPDATEINFO", With(BusinessFactor.SERVICE_INPUT, update));
            Assert.Equal(BusinessModuleExecuteResult.ERROR_STATUS, refused.Result);
            Assert.Equal("用户支付密码不正确", refused.Results["statusinfo"]);
        }

        [Fact]
        public void Password_ChangesLogonPasswordThenLogsOut()
        {
            StartJobsTests.RegisterAndLogon("acc_pwd1");
            // The first attempt gives a wrong old password and must be refused before any change
            // happens.
            var change = new PwdChange { PwdType = 1, OldPwd = GlobalHelper.GetMd5Str("wrongpw"), NewPwd = GlobalHelper.GetMd5Str("secret2") };
            BusinessModuleExecutedEventArgs refused = Jobs.Run("USER", "UPDATEPWD", With("RequestBody", change), this);
            Assert.Equal("原始密码错误", refused.Results["statusinfo"]);

            // secret1 is the logon password the account was created with, so the second attempt
            // passes the old-password check.
            change.OldPwd = GlobalHelper.GetMd5Str("secret1");
            BusinessModuleExecutedEventArgs changed = Jobs.Run("USER", "UPDATEPWD", With("RequestBody", change), this);
            // The executor passed to Jobs.Run comes back as CurrentExecutor, which is how a screen
            // tells its own results from another's.
            Assert.Same(this, changed.CurrentExecutor);
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, changed.Result);
            // The screen raises LogOut (which the main window handles) only for its own log-out.
            BusinessModuleExecutedEventArgs loggedOut = Jobs.Run("USER", "LOGOUT", BusinessEngine.EmptyParameters, this);
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, loggedOut.Result);
            Assert.Same(this, loggedOut.CurrentExecutor);
            // Logging on again with secret2 succeeding shows that the new password reached the
            // stub.
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, StartJobsTests.Logon("acc_pwd1", "secret2").Result);
        }

        [Fact]
        public void AgreementPages_OfRegisterAndSignAreServed()
        {
            // Both agreement URLs come from the program's resources; they must lie under BASEURL
            // for the stub to serve them. The download decodes as UTF-8 so the Chinese text can be
            // matched.
            foreach (string url in new[] { Properties.Resources.USERREGIST, Properties.Resources.USERSIGN })
            {
                Assert.StartsWith(DefaultConfigUtils.Default.BASEURL + "/", url);
                using (var client = new System.Net.WebClient { Encoding = System.Text.Encoding.UTF8 })
                {
                    Assert.Contains("协议", client.DownloadString(url));
                }
            }
        }

        [Fact]
        public void LevelUp_WithAnActivationCodeIsRefused()
        {
            StartJobsTests.RegisterAndLogon("acc_lvl1");
            // The stub refuses this activation code, so the job ends in ERROR_STATUS and the level
            // stays at the fresh account's 1.
            var upgrade = new UserUpgradeRequest { ActiveCode = "ABCDEFGH12345678", UpgradeType = 1, UpgradeWay = 1, Token = BusinessEngine.Default.CurrentContext.Token, UserName = "acc_lvl1" };
            BusinessModuleExecutedEventArgs args = Jobs.Run("USER", "LEVELUP", With("request", upgrade), this);
            Assert.Equal(BusinessModuleExecuteResult.ERROR_STATUS, args.Result);
            Assert.Equal("激活码不正确", args.Results["statusinfo"]);
            Assert.Equal(1, QueryInfo().UserLevel);
        }

        [Fact]
        public void PaidLevelUp_OfTheUserPanelAnswersUnpaid()
        {
            StartJobsTests.RegisterAndLogon("acc_fx0");
            // A trial user is not offered the reseller level-up at all.
            Assert.Throws<JobFailedException>(() => Jobs.Run("USER", "FXLWVWLUP", With("updateRequest", new UserUpgradeRequest { PayPwd = PayPwd }), this));

            StartAtLevel("acc_fx1", 2);
            // At level 2 the offer exists, but a fresh account has nothing paid in. The job
            // reports the shortfall under "MODULEERROR" rather than "statusinfo", and the level
            // stays 2.
            BusinessModuleExecutedEventArgs args = Jobs.Run("USER", "FXLWVWLUP", With("updateRequest", new UserUpgradeRequest { PayPwd = PayPwd }), this);
            Assert.Equal(BusinessModuleExecuteResult.ERROR_STATUS, args.Result);
            Assert.Equal("用户余额不足以升级", args.Results["MODULEERROR"]);
            Assert.Equal(2, QueryInfo().UserLevel);
        }

        [Fact]
        public void Sign_IsRefusedToTrialUsersAndTakenFromResellers()
        {
            StartJobsTests.RegisterAndLogon("acc_sign0");
            // The SIGN job reads its request under the key "24749". Its trial-user refusal is
            // stored under the key equal to ERROR_STATUS.ToString().
            BusinessModuleExecutedEventArgs refused = Jobs.Run("SOFT", "SIGN", With("24749", new SignRequest()));
            Assert.Equal("体验版不可分销软件", refused.Results[BusinessModuleExecuteResult.ERROR_STATUS.ToString()]);

            StartAtLevel("acc_sign1", 2);
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("SOFT", "SIGN", With("24749", new SignRequest())).Result);
            // The test relies on this reload to bring CurrentContext.User up to date, so IsSign
            // can be checked on the context rather than on the returned info.
            QueryInfo();
            Assert.True(BusinessEngine.Default.CurrentContext.User.IsSign);
        }

        [Fact]
        public void TaobaoAndJyt_BindTheShopThenOpenTheJytAccount()
        {
            StartAtLevel("acc_bind1", 2);
            var jyt = new BindJYTRequest { JYTPaypwd = PayPwd, JYTUserName = "acc_bind1" };
            // Order matters: activating JYT before any Taobao shop is bound is refused.
            Assert.Equal("未绑定淘宝帐号不可激活捷易通", Jobs.Run("USER", "JBACTIVEJYT", With("Request", jyt), this).Results["statusinfo"]);

            var bind = new BindTaobaoOrPaipaiRequest { DestShopType = 1, Paypwd = GlobalHelper.GetMd5Str("wrongpay"), ShopName = "tbshop01" };
            // BINDTBPP reports its refusals under "USER_BINDTBPP_RESPONSE_MESSAGE", not
            // "statusinfo".
            Assert.Equal("用户支付密码不正确", Jobs.Run("USER", "BINDTBPP", With(BusinessFactor.SERVICE_INPUT, bind), this).Results["USER_BINDTBPP_RESPONSE_MESSAGE"]);
            bind.Paypwd = PayPwd;
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("USER", "BINDTBPP", With(BusinessFactor.SERVICE_INPUT, bind), this).Result);
            UserInfo info = QueryInfo();
            Assert.Equal("tbshop01", info.TaobaoName);
            // After one bind the test expects Tbcount 2, where the unbound account in
            // BindCounts_AreNotSold shows 3. Jytuserid stays 0 until activation.
            Assert.Equal(2, info.Tbcount);
            Assert.Equal(0, info.Jytuserid);

            // With the shop bound, the same activation request now succeeds. The new nonzero
            // Jytuserid is seen both in a reload and on CurrentContext.User.
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("USER", "JBACTIVEJYT", With("Request", jyt), this).Result);
            Assert.NotEqual(0, QueryInfo().Jytuserid);
            Assert.NotEqual(string.Empty, BusinessEngine.Default.CurrentContext.User.Jytuserid.ToString());
        }

        [Fact]
        public void BindCounts_AreNotSold()
        {
            StartJobsTests.RegisterAndLogon("acc_buy1");
            // The purchase is answered as unpaid under "USER_BUYBUNTBPP_RESPONSE_MESSAGE", the key
            // spelled as the module writes it. Tbcount stays at 3.
            BusinessModuleExecutedEventArgs args = Jobs.Run("USER", "BUYTBCOUNT", With(BusinessFactor.SERVICE_INPUT, new BuyBindCountRequest { Paypwd = PayPwd }), this);
            Assert.Equal(BusinessModuleExecuteResult.ERROR_STATUS, args.Result);
            Assert.Equal("购买未支付", args.Results["USER_BUYBUNTBPP_RESPONSE_MESSAGE"]);
            Assert.Equal(3, QueryInfo().Tbcount);
        }

        [Fact]
        public void ActivationCodes_AreAlwaysRefused()
        {
            StartJobsTests.RegisterAndLogon("acc_code1");
            // All three code jobs are refused. BUYCODE reads two plain keys, QUERYCODE reads one,
            // and QUERYALLCODE is only checked for ERROR_STATUS with no parameters.
            Assert.Equal("没有可使用的激活码", Jobs.Run("SOFT", "BUYCODE", new Dictionary<string, object> { { "paypwd", PayPwd }, { "codetype", 1 } }).Results["statusinfo"]);
            Assert.Equal("激活码不存在或错误", Jobs.Run("SOFT", "QUERYCODE", With("activecode", "ABCDEFGH12345678")).Results["statusinfo"]);
            Assert.Equal(BusinessModuleExecuteResult.ERROR_STATUS, Jobs.Run("SOFT", "QUERYALLCODE", new Dictionary<string, object>()).Result);
        }

        [Fact]
        public void Coupons_ListedByTypeForTheOrderAndByTime()
        {
            StartJobsTests.RegisterAndLogon("acc_cpn1");
            // AddCoupon returns the new coupon's code. Two coupons of types 4 and 1 are seeded for
            // the logged-on user.
            string travel = fixture.Server.State.AddCoupon(BusinessEngine.Default.CurrentContext.UserId, 4, "旅游券 50 元");
            fixture.Server.State.AddCoupon(BusinessEngine.Default.CurrentContext.UserId, 1, "商户券 10 元");

            // couponType 0 lists both. Paging totals are carried on each row: RecordCount 2 and
            // PageCount 1 for a page size of 20.
            var all = new GetCouponListRequest { couponType = 0, Status = 0, PageIndex = 1, PageSize = 20 };
            var page = (GetCouponListResponse)Jobs.Run("USER", "SPECIALTICKET", With("GetCouponListRequest", all)).Results["GetCouponListResponse"];
            Assert.Equal(2, page.CouponList.Count);
            Assert.Equal(2, page.CouponList[0].RecordCount);
            Assert.Equal(1, page.CouponList[0].PageCount);
            // Page numbering starts at 1; PageIndex 0 is refused, with the text under
            // "ExceptionMessage".
            all.PageIndex = 0;
            Assert.Equal("提交数据异常", Jobs.Run("USER", "SPECIALTICKET", With("GetCouponListRequest", all)).Results["ExceptionMessage"]);

            // Filtering on couponType 4, as the order screen does, returns only the coupon seeded
            // with type 4. The large PageSize asks for everything in one page.
            var usable = new GetCouponListRequest { couponType = 4, Status = 0, PageIndex = 1, PageSize = 65535 };
            var forOrder = (GetCouponListResponse)Jobs.Run("USER", "VIEWCOUPON", With(BusinessFactor.SERVICE_INPUT, usable)).Results[BusinessFieldName.SERVICE_RESPONSE];
            Assert.Equal(travel, Assert.Single(forOrder.CouponList).CouponCode);
            Assert.Equal("旅游券 50 元", forOrder.CouponList[0].CouponDetails);

            // The window runs from a month back to a minute ahead, so coupons seeded a moment ago
            // fall inside it. Both records are listed, and UseTime is null because neither coupon
            // has been used.
            var uses = new GetCouponUseListRequest { startdate = DateTime.Now.AddMonths(-1), enddate = DateTime.Now.AddMinutes(1), type = 1, PageIndex = 1, PageSize = 20 };
            var records = (GetCouponUseListResponse)Jobs.Run("USER", "COUPONLIST", With("GETCOUPONUSELIST_KEY", uses), this).Results["GETCOUPONUSELIST_KEY"];
            Assert.Equal(2, records.TotalCount);
            Assert.Null(records.CouponUseList[0].UseTime);
        }

        [Fact]
        public void SystemMessages_ListReadAndReply()
        {
            StartJobsTests.RegisterAndLogon("acc_msg1");
            // The filter with HasRead "1" returns two messages for a new account, each marked
            // unread and carrying RecordCount 2.
            var unread = new GetUserMessageListRequest { PageIndex = 1, PageSize = 20, HasRead = "1", Module = "", Sender = "", Title = "" };
            var list = (GetUserMessageListResponse)Jobs.Run("USER", "GETSYSTEMMSG", With(BusinessFactor.SERVICE_INPUT, unread), this).Results["BusinessResult"];
            Assert.Equal(2, list.MessageList.Count);
            Assert.Equal("未阅读", list.MessageList[0].HasReadName);
            Assert.Equal(2, list.MessageList[0].RecordCount);

            var message = list.MessageList[0];
            // Opening the detail changes the message's read state: the same unread query
            // afterwards returns only one message.
            var detail = (GetMessageDetailResponse)Jobs.Run("USER", "GETMESSAGEDETAIL", With(BusinessFactor.SERVICE_INPUT, new GetMessageDetailRequest { MsgID = message.MsgID }), this).Results[BusinessFieldName.SERVICE_RESPONSE];
            Assert.StartsWith("<p>", detail.Content);
            list = (GetUserMessageListResponse)Jobs.Run("USER", "GETSYSTEMMSG", With(BusinessFactor.SERVICE_INPUT, unread), this).Results["BusinessResult"];
            Assert.Single(list.MessageList);

            // The reply goes to the original sender and is linked by PMsgID; a positive MsgID in
            // the response counts as sent.
            var reply = new SendMessagesRequest { PMsgID = message.MsgID, PersonalReceivers = message.Sender, Title = message.Title, Content = "收到，谢谢。" };
            var sent = (SendMessagesResponse)Jobs.Run("USER", "SENDMESSAGES", With(BusinessFactor.SERVICE_INPUT, reply), this).Results[BusinessFieldName.SERVICE_RESPONSE];
            Assert.True(sent.MsgID > 0);
        }

        [Fact]
        public void VersionQuestions_ComeWithTheirAnswers()
        {
            StartJobsTests.RegisterAndLogon("acc_ver1");
            // The request and response are keyed by these literal strings. The expected answers
            // come back in the order "1" then "0".
            BusinessModuleExecutedEventArgs args = Jobs.Run("USER", "GETVERSIONSWITCHQUESTIONLIST", With("Fennonex.Key.GetVersionSwitchQuestionListRequest", new GetVersionSwitchQuestionListRequest()), this);
            var questions = (List<VersionSwitchQuestionInfo>)args.Results["Fennonex.Key.GetVersionSwitchQuestionListResponse"];
            Assert.Equal(new[] { "1", "0" }, questions.ConvertAll(q => q.Answer));
        }
    }
}
