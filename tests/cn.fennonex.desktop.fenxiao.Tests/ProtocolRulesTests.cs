/*
 * Checks the protocol request and response classes directly, with no server involved. Reading a
 * request's Parameters builds, encodes, hashes and validates its fields, and AutoApply fills a
 * request from a key/value map. MireVoXmlParser turns an XML body into a typed response, whose
 * StatusInformation and Fields are then read. The only shared state is the thread culture, which
 * one test changes and restores.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using cn.fennonex.desktop.fenxiao.service.model.shop;
using cn.fennonex.desktop.fenxiao.service.model.soft;
using cn.fennonex.desktop.fenxiao.service.protocol.parser;
using cn.fennonex.desktop.fenxiao.service.protocol.request.funds;
using cn.fennonex.desktop.fenxiao.service.protocol.request.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.request.user;
using cn.fennonex.desktop.fenxiao.service.protocol.response.soft;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
using Xunit;

namespace cn.fennonex.desktop.fenxiao.Tests
{
    /// <summary>
    /// The rules every request and response rests on: how parameters are built and checked, and how
    /// answers are parsed and read.
    /// </summary>
    public class ProtocolRulesTests
    {
        /// <summary>
        /// Recomputes the expected password hash so the tests need not hard-code it.
        /// </summary>
        private static string Md5Part(string value)
        {
            using (var md5 = MD5.Create())
            {
                // MD5 gives 16 bytes, and "X2" writes each byte as two uppercase hex digits, so
                // hex is 32 characters long.
                string hex = string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(value)).Select(b => b.ToString("X2")));
                // Takes characters 8 to 23, the middle sixteen of the 32-character hex string.
                return hex.Substring(8, 16);
            }
        }

        [Fact]
        public void Parameters_EncodeHashAndHonourCheckSkipAndOverride()
        {
            var request = new UserLogonRequest { UserName = "张三 a", PassWord = "secret1", Version = "1.0" };
            Dictionary<string, string> p = request.Parameters;
            // The name is compared with HttpUtility.UrlEncode's output, so the Chinese characters
            // and the space must come out exactly as that encoder writes them.
            Assert.Equal(System.Web.HttpUtility.UrlEncode("张三 a"), p["username"]);
            // The plain password never goes out as is; the password entry holds the middle part of
            // its MD5 hex.
            Assert.Equal(Md5Part("secret1"), p["password"]);
            Assert.Equal("1.0", p["version"]);

            // A saved MD5 password is sent as it is and takes the place of the hashed one.
            request.PassWordMD5 = "0123456789ABCDEF";
            Assert.Equal("0123456789ABCDEF", request.Parameters["password"]);

            // Amounts go out and are read with a '.' on a machine whose culture writes a decimal comma.
            var culture = Thread.CurrentThread.CurrentCulture;
            // de-DE formats 12.5m as "12,5", so a plain ToString() here would not give the
            // expected "12.5".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var payIn = new AlipayInRequest { UserId = "1", Token = new string('a', 32), Amount = 12.5m };
                // The amount must come out with a '.' even though the current culture writes a
                // comma.
                Assert.Equal("12.5", payIn.Parameters["amount"]);
                // Checks the reverse direction: a price string with a '.' still parses to 12.5
                // under de-DE.
                Assert.Equal(12.5m, new ShopItem { InPriceString = "12.5" }.InPrice);
            }
            finally
            {
                // Restored in finally so a failed assert cannot leave the thread in de-DE and
                // change later tests on it.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Parameters_RejectNullLengthAndPattern()
        {
            // A missing required field surfaces as NullReferenceException when Parameters is read,
            // not when the property is set.
            Assert.Throws<NullReferenceException>(() => new UserLogonRequest { PassWord = "secret1", Version = "1.0" }.Parameters);
            // A one-character user name is outside the allowed length; only the message text is
            // checked, not the exception type.
            Exception tooShort = Assert.ThrowsAny<Exception>(() => new UserLogonRequest { UserName = "a", Version = "1.0" }.Parameters);
            Assert.Contains("not in range", tooShort.Message);

            var regist = new RegistUserRequest
            {
                UserName = "user01", PassWord = "secret1", TrueName = "张三", IdCard = "12345678901234567A",
                Mobile = "13800000000", Email = "someone@qq.com", PayPass = "paypass1"
            };
            // The ID card ending in 'A' fails the pattern check, while the same digits ending in
            // 'X' pass on the next lines.
            Exception pattern = Assert.ThrowsAny<Exception>(() => regist.Parameters);
            Assert.Contains("regular expressions", pattern.Message);
            regist.IdCard = "12345678901234567X";
            Assert.Equal("12345678901234567X", regist.Parameters["idcard"]);
        }

        [Fact]
        public void Parameters_LeaveOutInt32Null()
        {
            // -1 marks an Int32 field as unset: Cid, IsShelves, Examine and Reason are all -1
            // here.
            var search = new ItemDimSearchRequest { UserId = "1", Token = new string('a', 32), Title = "衬衫", Cid = -1, PageNo = 2, IsShelves = -1, Examine = -1, Reason = -1 };
            Dictionary<string, string> p = search.Parameters;
            // cid is left out entirely rather than sent as "-1", while PageNo 2 goes out as "2".
            Assert.False(p.ContainsKey("cid"));
            Assert.Equal("2", p["page_no"]);
        }

        [Fact]
        public void AutoApply_FillsByKeyAndAlias()
        {
            var request = new UserLogonRequest();
            // Keys are matched case-insensitively to properties, and "passwordmd5" reaches
            // PassWordMD5 by its alias.
            request.AutoApply(new Dictionary<string, object> { { "username", "user01" }, { "passwordmd5", "0123456789ABCDEF" }, { "version", "2.0" } });
            Assert.Equal("user01", request.UserName);
            Assert.Equal("0123456789ABCDEF", request.PassWordMD5);
            // Only the MD5 field is filled; PassWord stays null, so Parameters will take the saved
            // hash.
            Assert.Null(request.PassWord);
            Assert.Equal("2.0", request.Version);
        }

        [Fact]
        public void Parser_ReadsGoodBodyAndFieldsDecodeListItems()
        {
            // urladr is empty and content is percent-encoded UTF-8, so the parser must cope with
            // empty elements and decode text.
            string body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><softinfo><status>1</status><noticelists>" +
                          "<noticelist><num>1</num><content>%E5%85%AC%E5%91%8A</content><urladr></urladr><hlight>1</hlight></noticelist>" +
                          "</noticelists></softinfo>";
            NoticeResponse response = new MireVoXmlParser<NoticeResponse, SoftResponseStatusCode>().Parse(body);
            Assert.Equal(SoftResponseStatusCode.REQUEST_SUCCESS, response.GetStatusCode());
            Assert.False(response.StatusInformation.IsError);
            // A list field is stored under its container element's name as an enumerable of the
            // list item type.
            var notices = (IEnumerable<Notice>)response.Fields["noticelists"];
            // The single notice's Content must come back percent-decoded.
            Assert.Equal("公告", notices.Single().Content);
        }

        [Fact]
        public void Parser_RejectsBrokenBodies()
        {
            var parser = new MireVoXmlParser<UserLogonResponse, UserResponseStatusCode>();
            // Text that is not XML makes Parse throw.
            Assert.ThrowsAny<Exception>(() => parser.Parse("no markup at all"));
            // A body whose root element is never closed does not throw: Parse returns null
            // instead.
            Assert.Null(parser.Parse("<userinfo><status>1</status>"));
        }

        [Fact]
        public void StatusInformation_MapsStatusToItsAttribute()
        {
            var response = new UserLogonResponse { Status = (int)UserResponseStatusCode.PASSWORD_INCORRECT };
            Assert.True(response.StatusInformation.IsError);
            // StatusInformation comes from the attribute on the matching enum member;
            // PASSWORD_INCORRECT is expected to carry error code 7.
            Assert.Equal(7, response.StatusInformation.StatusCode);
            response.Status = 999;
            // 999 matches no UserResponseStatusCode member, so there is no attribute to read and
            // the result is null.
            Assert.Null(response.StatusInformation);
        }

        [Fact]
        public void Fields_RefuseNullInRequiredField()
        {
            var response = new UserLogonResponse { Status = 1, UserId = "1", UserLevel = 2 };
            // Token is required, so building Fields with it null throws NullReferenceException.
            Assert.Throws<NullReferenceException>(() => response.Fields);
            response.Token = new string('a', 32);
            // Once Token is set the dictionary builds, and values are keyed by lowercase field
            // names.
            Assert.Equal("1", response.Fields["userid"]);
        }
    }
}
