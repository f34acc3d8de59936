using System;
using System.Collections.Generic;
using System.Net;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.model.trade;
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
        public static long AddTopItem(string session, string title, string price, long num)
        {
            var request = new ItemAddRequest { Cid = 100101, Title = title, Desc = "<p>desc</p>", Price = price, Num = num, LocationState = "浙江", LocationCity = "杭州", Type = "fixed", StuffStatus = "new" };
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
    }
}
