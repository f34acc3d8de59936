/*
 * Runs the start-up jobs (register, logon, auto logon, version check, user panel, notices, logout,
 * account activation and password reset) through `Jobs.Run` and checks the results and engine
 * context the screens read. The static `Register`, `Logon` and `RegisterAndLogon` helpers are
 * shared with the shop and trade tests, and each logon replaces the user in
 * `BusinessEngine.Default.CurrentContext`. The injected `StubServerFixture` lets tests seed or
 * read the stub server's state, such as payment accounts and the last verification code sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.model.user;
using UserLogonRequest = cn.fennonex.desktop.fenxiao.service.protocol.request.user.UserLogonRequest;
using UserLevel = cn.fennonex.desktop.fenxiao.service.model.user.UserLevel;
using FennoNex.Material.DomainModule;
using FennoNex.Material.ServiceDataContract;
using FennoNex.Material.ServiceDataContract.User;
using Xunit;

namespace cn.fennonex.desktop.fenxiao.Tests
{
    /// <summary>
    /// The jobs of the program's start, each called as its handler in the logon dialog, the main
    /// window or a widget calls it.
    /// </summary>
    [Collection("engine")]
    public class StartJobsTests
    {
        /// <summary>
        /// Used by tests that set up or read the stub server's state directly.
        /// </summary>
        private readonly StubServerFixture fixture;

        public StartJobsTests(StubServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Registers a user through JYTUserActiveDialog's REGIST call and logs on as the dialog does.
        /// </summary>
        public static BusinessModuleExecutedEventArgs RegisterAndLogon(string userName, string password = "secret1")
        {
            // The assert stops the test at a refused register, for example a name already taken,
            // before it tries to log on.
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Register(userName, password).Result);
            return Logon(userName, password);
        }

        public static BusinessModuleExecutedEventArgs Register(string userName, string password)
        {
            // The ID and mobile digits come from the name's hash masked to a non-negative int.
            // `D18` pads it to 18 digits, and `D8` then the first 8 characters give 8 digits after
            // "139". Within one run the same name gives the same digits, which the reset test
            // relies on when it rebuilds the mobile.
            var register = new RegisterUserRequest
            {
                UserName = userName, LoginPwd = GlobalHelper.GetMd5Str(password), TrueName = "张三",
                IdCardNo = (userName.GetHashCode() & 0x7fffffff).ToString("D18"), Mobile = "139" + (userName.GetHashCode() & 0x7fffffff).ToString("D8").Substring(0, 8),
                Email = userName + "@qq.com", PayPwd = GlobalHelper.GetMd5Str("pay" + password)
            };
            return Jobs.Run("USER", "REGIST", new Dictionary<string, object> { { BusinessFactor.SERVICE_INPUT, register } });
        }

        public static BusinessModuleExecutedEventArgs Logon(string userName, string password)
        {
            // Both the password here and the one in `Register` are hashed with `GetMd5Str` before
            // sending, so the stored and sent forms match.
            var login = new LoginRequest { UserName = userName, LoginPwd = GlobalHelper.GetMd5Str(password), VersionTag = 2 };
            return Jobs.Run("USER", "LOGON", new Dictionary<string, object> { { BusinessFieldName.USER_LOGON_REQUEST, login } });
        }

        [Fact]
        public void Logon_PutsTokenUserAndLevelIntoContext()
        {
            BusinessModuleExecutedEventArgs args = RegisterAndLogon("logon01");
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, args.Result);
            // After logon the context holds a 32-character token and the user name.
            Assert.Equal(32, BusinessEngine.Default.CurrentContext.Token.Length);
            Assert.Equal("logon01", BusinessEngine.Default.CurrentContext.UserName);
            // "PASSWORD" returns the MD5 the request sent, while "MD5PWD" is a separate
            // 16-character value. Auto logon accepts both.
            Assert.Equal(GlobalHelper.GetMd5Str("secret1"), args.Results["PASSWORD"]);
            Assert.Equal(16, ((string)args.Results["MD5PWD"]).Length);
            // A successful logon leaves the "SOFT" block in the engine, which the notice test
            // uses.
            Assert.True(BusinessEngine.Default.IsExistBlock("SOFT"));

            // The same name again is refused with the text and code the register dialog shows.
            BusinessModuleExecutedEventArgs again = Register("logon01", "secret1");
            // A duplicate name does not fail the job; it answers a message and 2 under
            // "InvitationCode".
            Assert.Equal("用户名已经存在", again.Results["message"]);
            Assert.Equal(2, again.Results["InvitationCode"]);

            // A wrong password returns an error status, not an exception.
            BusinessModuleExecutedEventArgs wrong = Logon("logon01", "wrongpw");
            Assert.Equal(BusinessModuleExecuteResult.ERROR_STATUS, wrong.Result);
            Assert.Equal("用户登录密码错误", wrong.Results["statusinfo"]);
        }

        [Fact]
        public void AutoLogon_WithTheSavedPassword()
        {
            BusinessModuleExecutedEventArgs first = RegisterAndLogon("auto01");
            // The logon handler saves Results["PASSWORD"] when "save password" is on, 系统设置 → 保存 saves
            // Results["MD5PWD"]; auto logon sends the saved value back as it is.
            foreach (string key in new[] { "PASSWORD", "MD5PWD" })
            {
                // The saved value goes back unchanged as `LoginPwd` and is not hashed again; no
                // `VersionTag` is set.
                var login = new LoginRequest { UserName = "auto01", LoginPwd = first.Results[key] as string };
                BusinessModuleExecutedEventArgs again = Jobs.Run("USER", "LOGON", new Dictionary<string, object> { { BusinessFieldName.USER_LOGON_REQUEST, login } });
                Assert.Equal(BusinessModuleExecuteResult.SUCCESS, again.Result);
            }
        }

        [Fact]
        public void Logon_WithEmptyUserNameFails()
        {
            var login = new LoginRequest { UserName = "", LoginPwd = GlobalHelper.GetMd5Str("secret1") };
            // An empty user name makes the run throw, not return an error status.
            Assert.Throws<JobFailedException>(() => Jobs.Run("USER", "LOGON", new Dictionary<string, object> { { BusinessFieldName.USER_LOGON_REQUEST, login } }));
        }

        [Fact]
        public void VersionCheck_AnswersTheCurrentVersion()
        {
            BusinessModuleExecutedEventArgs args = Jobs.Run("USER", "GETCURRENTVERSION", new Dictionary<string, object> { { BusinessFactor.SERVICE_INPUT, new GetCurrentVersionRequest() } });
            var response = (GetCurrentVersionResponse)args.Results[BusinessFieldName.SERVICE_RESPONSE];
            // The version check answers the version the client's default config holds.
            Assert.Equal(DefaultConfigUtils.Default.VERSION, response.VersionInfo.VersionNo);
        }

        [Fact]
        public void UserPanel_ReadsUserInfoAndLevelIntoContext()
        {
            RegisterAndLogon("panel01");
            var query = new QueryUserInfoRequest { UserName = BusinessEngine.Default.CurrentContext.UserName, Token = BusinessEngine.Default.CurrentContext.Token };
            BusinessModuleExecutedEventArgs args = Jobs.Run("USER", "QUERYINFO", new Dictionary<string, object> { { "queryUserInfoRequest", query } });
            // The user panel returns the `UserInfo` and also copies the user into the context. A
            // newly registered user has level 1 and the `TRIAL` flag, and is not signed.
            var info = (UserInfo)args.Results["USERINFO"];
            Assert.Equal("panel01", info.UserName);
            Assert.Equal(1, info.UserLevel);
            Assert.Equal("panel01", BusinessEngine.Default.CurrentContext.User.UserName);
            Assert.False(BusinessEngine.Default.CurrentContext.User.IsSign);
            Assert.True(BusinessEngine.Default.CurrentContext.UserLevel.HasFlag(UserLevel.TRIAL));
            Assert.Equal("体验用户", args.CurrentContext.UserTypeString);
        }

        [Fact]
        public void UserPanel_WithATokenReplacedElsewhereIsRefused()
        {
            RegisterAndLogon("token01");
            // The same user logs on from another client, so this client's token is no longer the live one.
            new UserLogonRequest { UserName = "token01", PassWord = GlobalHelper.GetMd5Str("secret1"), Version = DefaultConfigUtils.Default.VERSION }.Execute(DefaultConfigUtils.Default);
            // The logon above goes through the protocol request directly, not the engine, so the
            // engine's context still holds the token it replaced.
            BusinessModuleExecutedEventArgs args = Jobs.Run("USER", "QUERYINFO", new Dictionary<string, object> { { "queryUserInfoRequest", new QueryUserInfoRequest() } });
            Assert.Equal(BusinessModuleExecuteResult.ERROR_STATUS, args.Result);
            // A replaced token answers an `ERROR_STATUS` with status 16, not an exception.
            Assert.Equal(16, args.Results["status"]);
        }

        [Fact]
        public void Notices_ComeBackDecodedForTheBroadcast()
        {
            RegisterAndLogon("notice01");
            var request = new GetNoticeListRequest { UserName = "notice01", Token = BusinessEngine.Default.CurrentContext.Token };
            BusinessModuleExecutedEventArgs args = Jobs.Run("SOFT", "NOTICE", new Dictionary<string, object> { { "request", request } });
            var response = (GetNoticeListResponse)args.Results["response"];
            Assert.NotEmpty(response.NoticeInfo);
            // No notice content may still hold '%', which shows the text came back decoded.
            Assert.DoesNotContain(response.NoticeInfo, n => n.Content.Contains("%"));
        }

        [Fact]
        public void Logout_StopsTheTokenFromWorking()
        {
            RegisterAndLogon("logout01");
            var logout = new LogoutRequest { UserName = "logout01", Token = BusinessEngine.Default.CurrentContext.Token };
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("USER", "LOGOUT", new Dictionary<string, object> { { "request", logout } }).Result);
            // Logout clears the token from the context.
            Assert.Null(BusinessEngine.Default.CurrentContext.Token);
            // With no token, the user panel run throws, and its message names the user level it
            // needs.
            var refused = Assert.Throws<JobFailedException>(() => Jobs.Run("USER", "QUERYINFO", new Dictionary<string, object> { { "queryUserInfoRequest", new QueryUserInfoRequest() } }));
            Assert.Contains("higher User Level", refused.Message);
        }

        [Fact]
        public void Register_ActivateJytThenLogon()
        {
            RegisterAndLogon("jyt01");
            // Seeds the stub server with the payment account and pay password that activation
            // checks against.
            fixture.Server.State.AddJytAccount("jyt01", GlobalHelper.GetMd5Str("jytpay1"));
            var activate = new ActivatesRequest { JYTUserName = "jyt01", JYTPayPwd = GlobalHelper.GetMd5Str("jytpay1") };
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("USER", "JYTUERACTIVE", new Dictionary<string, object> { { "request", activate } }).Result);
            // Logging on again after activation gives a context with the `LOGON` flag.
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Logon("jyt01", "secret1").Result);
            Assert.True(BusinessEngine.Default.CurrentContext.UserLevel.HasFlag(UserLevel.LOGON));

            activate.JYTPayPwd = GlobalHelper.GetMd5Str("wrong1");
            // The same activation with a wrong pay password returns an error status.
            Assert.Equal(BusinessModuleExecuteResult.ERROR_STATUS, Jobs.Run("USER", "JYTUERACTIVE", new Dictionary<string, object> { { "request", activate } }).Result);
        }

        [Fact]
        public void ResetPassword_BySmsCodeThenLogonWithTheNewOne()
        {
            RegisterAndLogon("reset01");
            // The recipient is rebuilt the same way `Register` built the mobile, so it matches the
            // registered number.
            var send = new SendVcodeRequest { Recipient = "139" + ("reset01".GetHashCode() & 0x7fffffff).ToString("D8").Substring(0, 8), SendType = 1, UserName = "reset01" };
            BusinessModuleExecutedEventArgs sent = Jobs.Run("USER", "SENDVCODE", new Dictionary<string, object> { { "request", send } });
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, sent.Result);

            var reset = new UpdatePwdByVcodeRequest { UserName = "reset01", Vcode = "000000", NewPwd = GlobalHelper.GetMd5Str("newpass1"), PwdType = 1 };
            // The dialog passes itself, and its failure handler shows Results[BusinessFieldAlias.Message] for that executor only.
            BusinessModuleExecutedEventArgs wrongCode = Jobs.Run("USER", "VERIFICATIONVCODE", new Dictionary<string, object> { { "request", reset } }, this);
            Assert.Equal(BusinessModuleExecuteResult.ERROR_STATUS, wrongCode.Result);
            Assert.Same(this, wrongCode.CurrentExecutor);
            Assert.True(wrongCode.Results.ContainsKey(cn.fennonex.desktop.fenxiao.ui.task.BusinessFieldAlias.Message));

            // The real code is read from the stub server's record of what it sent.
            reset.Vcode = fixture.Server.State.LastVcode("reset01");
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Jobs.Run("USER", "VERIFICATIONVCODE", new Dictionary<string, object> { { "request", reset } }).Result);
            // After the reset, the old password is refused and the new one accepted.
            Assert.Equal(BusinessModuleExecuteResult.ERROR_STATUS, Logon("reset01", "secret1").Result);
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, Logon("reset01", "newpass1").Result);
        }
    }
}
