using System.Collections.Generic;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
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
            var register = new RegisterUserRequest
            {
                UserName = userName, LoginPwd = GlobalHelper.GetMd5Str(password), TrueName = "张三",
                IdCardNo = (userName.GetHashCode() & 0x7fffffff).ToString("D18"), Mobile = "139" + (userName.GetHashCode() & 0x7fffffff).ToString("D8").Substring(0, 8),
                Email = userName + "@qq.com", PayPwd = GlobalHelper.GetMd5Str("pay" + password)
            };
            var registered = Jobs.Run("USER", "REGIST", new Dictionary<string, object> { { BusinessFactor.SERVICE_INPUT, register } });
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, registered.Result);
            return Logon(userName, password);
        }

        public static BusinessModuleExecutedEventArgs Logon(string userName, string password)
        {
            var login = new LoginRequest { UserName = userName, LoginPwd = GlobalHelper.GetMd5Str(password), VersionTag = 2 };
            return Jobs.Run("USER", "LOGON", new Dictionary<string, object> { { BusinessFieldName.USER_LOGON_REQUEST, login } });
        }

        [Fact]
        public void Logon_PutsTokenUserAndLevelIntoContext()
        {
            BusinessModuleExecutedEventArgs args = RegisterAndLogon("logon01");
            Assert.Equal(BusinessModuleExecuteResult.SUCCESS, args.Result);
            Assert.Equal(32, BusinessEngine.Default.CurrentContext.Token.Length);
            Assert.Equal("logon01", BusinessEngine.Default.CurrentContext.UserName);
            Assert.Equal(GlobalHelper.GetMd5Str("secret1"), args.Results["PASSWORD"]);
            Assert.Equal(16, ((string)args.Results["MD5PWD"]).Length);
            Assert.True(BusinessEngine.Default.IsExistBlock("SOFT"));

            BusinessModuleExecutedEventArgs wrong = Logon("logon01", "wrongpw");
            Assert.Equal(BusinessModuleExecuteResult.ERROR_STATUS, wrong.Result);
            Assert.Equal("用户登录密码错误", wrong.Results["statusinfo"]);
        }
    }
}
