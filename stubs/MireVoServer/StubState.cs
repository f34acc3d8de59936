// Stand-in for the platform server (the MireVo API), which can't be had: its state, in memory.
// Users, tokens, verification codes, items, trades, pay-in orders and fund movements. Every
// handler runs under Sync; the public methods below take it too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web.Security;
using System.Xml.Linq;

namespace MireVoServer
{
    public class StubState
    {
        /// <summary>Bind changes a new user may make per shop platform.</summary>
        public const int BindChanges = 3;

        /// <summary>Personal brands a user may hold (see ShopResponseStatusCode.BRAND_REQUEST_LIMITS).</summary>
        public const int BrandLimit = 3;

        public readonly object Sync = new object();

        internal readonly List<User> Users = new List<User>();
        internal readonly List<Item> Items = new List<Item>();
        internal readonly List<Trade> Trades = new List<Trade>();
        internal readonly List<PayOrder> Orders = new List<PayOrder>();
        internal readonly List<Move> Moves = new List<Move>();
        internal readonly Dictionary<string, string> JytAccounts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        internal readonly List<NoticeSeed> Notices = new List<NoticeSeed>();
        internal readonly List<BrandSeed> Brands = new List<BrandSeed>();
        internal readonly List<Dist> Dists = new List<Dist>();
        /// <summary>The Taobao open platform's side (TopState.cs).</summary>
        public readonly TopState Top;
        internal readonly List<MessageEntry> Messages = new List<MessageEntry>();
        internal readonly List<string> QuestionAnswers = new List<string>();
        internal readonly List<CouponEntry> Coupons = new List<CouponEntry>();
        internal readonly Random Random = new Random();
        private int nextUser = 10001, nextTrade = 10001, nextOrder = 1, nextMove = 1, nextItem = 1;
        private int nextMessage = 1, nextJyt = 800001, nextCoupon = 1;

        public StubState()
        {
            Top = new TopState(Sync);
            using (Stream seed = typeof(StubState).Assembly.GetManifestResourceStream("MireVoServer.Seed.xml"))
            {
                XElement root = XDocument.Load(seed).Root;
                foreach (XElement n in root.Elements("notice"))
                {
                    Notices.Add(new NoticeSeed { Content = n.Value.Trim(), Url = (string)n.Attribute("url") ?? string.Empty, Highlight = (string)n.Attribute("hlight") == "1" });
                }
                foreach (XElement b in root.Elements("brand"))
                {
                    Brands.Add(new BrandSeed { Class = (int)b.Attribute("class"), Company = (string)b.Attribute("company"), Image = (string)b.Attribute("image") ?? string.Empty, UserName = (string)b.Attribute("username") });
                }
                foreach (XElement m in root.Elements("message"))
                {
                    NewMessage(null, (string)m.Attribute("sender"), (string)m.Attribute("title"), m.Value.Trim(), (string)m.Attribute("module"));
                }
                foreach (XElement q in root.Elements("question"))
                {
                    QuestionAnswers.Add((string)q.Attribute("answer"));
                }
            }
        }

        /// <summary>http://127.0.0.1:port, set by the server; return URLs of pay-in orders start with it.</summary>
        public string BaseUrl { get; internal set; }

        // ---- For tests only: nothing in the server calls these. ----

        /// <summary>
        /// Marks a pay-in order (AlipayIn, Netdirect; the id is the last segment of its returl)
        /// paid and credits the balance. False when the order is unknown or already paid.
        /// </summary>
        public bool MarkOrderPaid(string orderId)
        {
            lock (Sync)
            {
                PayOrder order = Orders.FirstOrDefault(o => o.Id == orderId);
                if (order == null || order.Paid)
                {
                    return false;
                }
                order.Paid = true;
                Move(FindById(order.UserId), 1, order.Amount);
                return true;
            }
        }

        /// <summary>Sets a user's level (1 trial, 2 sale, 3 supply), which the server's paid level-ups never do.</summary>
        public void SetUserLevel(string userId, int level)
        {
            lock (Sync)
            {
                FindById(userId).Level = level;
            }
        }

        /// <summary>Adds an account of the JYT platform, which JYTUserActive checks against.</summary>
        public void AddJytAccount(string userName, string password)
        {
            lock (Sync)
            {
                JytAccounts[userName] = Md5(password);
            }
        }

        /// <summary>The last verification code sent for a user name (it is also printed on the console).</summary>
        public string LastVcode(string userName)
        {
            lock (Sync)
            {
                User user = FindByName(userName);
                return user == null ? null : user.Vcode;
            }
        }

        /// <summary>Issues a coupon (type 1 merchant, 2 ticket, 3 hotel, 4 travel) to a user; nothing in the server issues one.</summary>
        public string AddCoupon(string userId, int type, string details)
        {
            lock (Sync)
            {
                var coupon = new CouponEntry { Code = "C" + DateTime.Now.ToString("yyyyMMdd") + (nextCoupon++).ToString("D6"), Owner = userId, Type = type, Details = details, Issued = DateTime.Now };
                Coupons.Add(coupon);
                return coupon.Code;
            }
        }

        public decimal Balance(string userId)
        {
            lock (Sync)
            {
                return FindById(userId).Money;
            }
        }

        // ---- Used by the handlers, under Sync. ----

        /// <summary>The form the client sends for IsMD5 values: 16 upper-case hex characters of MD5.</summary>
        internal static string Md5(string plain)
        {
            return FormsAuthentication.HashPasswordForStoringInConfigFile(plain, "MD5").ToUpper().Substring(8, 16);
        }

        /// <summary>A pay password sent in clear (the trade requests) or in MD5 form.</summary>
        internal static bool PayPassMatches(User user, string sent)
        {
            return sent != null && (sent == user.PayPass || Md5(sent) == user.PayPass);
        }

        internal User FindById(string id)
        {
            return Users.FirstOrDefault(u => u.Id == id);
        }

        internal User FindByName(string name)
        {
            return Users.FirstOrDefault(u => string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        internal User AddUser(string name, string password)
        {
            var user = new User { Id = (nextUser++).ToString(), Name = name, Password = password, Level = 1, AddTime = DateTime.Now, TbChanges = BindChanges, PpChanges = BindChanges };
            Users.Add(user);
            return user;
        }

        internal static string NewToken()
        {
            return Guid.NewGuid().ToString("N");
        }

        internal string NewVcode()
        {
            return Random.Next(0, 1000000).ToString("D6");
        }

        /// <summary>17 characters, the shortest a wid may be (17 to 25).</summary>
        internal string NewWid()
        {
            return DateTime.Now.ToString("yyyyMMddHHmm") + (nextItem++).ToString("D5");
        }

        /// <summary>A message to one user (receiver is a user id), to every user (null), or to the platform ("").</summary>
        internal MessageEntry NewMessage(string receiver, string sender, string title, string content, string module)
        {
            var message = new MessageEntry { Id = nextMessage++, Receiver = receiver, Sender = sender, Title = title, Content = content, Module = module, Time = DateTime.Now };
            Messages.Add(message);
            return message;
        }

        internal int NewJytUserId()
        {
            return nextJyt++;
        }

        internal int NewTradeId()
        {
            return nextTrade++;
        }

        internal PayOrder NewOrder(User user, string kind, decimal amount)
        {
            var order = new PayOrder { Id = "P" + (nextOrder++).ToString("D6"), UserId = user.Id, Kind = kind, Amount = amount, Time = DateTime.Now };
            Orders.Add(order);
            return order;
        }

        internal string DescribeOrder(string orderId)
        {
            lock (Sync)
            {
                PayOrder order = Orders.FirstOrDefault(o => o.Id == orderId);
                return order == null
                    ? "No such order."
                    : string.Format(CultureInfo.InvariantCulture, "Order {0} ({1}) of user {2}, amount {3}: {4}.", order.Id, order.Kind, order.UserId, order.Amount, order.Paid ? "paid" : "unpaid");
            }
        }

        /// <summary>Changes a balance and records the movement (types of model.fund.FundListType).</summary>
        internal void Move(User user, int type, decimal amount)
        {
            user.Money += amount;
            Moves.Add(new Move { Sid = "F" + (nextMove++).ToString("D8"), UserId = user.Id, Type = type, Amount = amount, Time = DateTime.Now, Balance = user.Money });
        }
    }

    internal class User
    {
        public string Id, Name, Password, PayPass, TrueName = string.Empty, IdCard = string.Empty, Mobile = string.Empty, Email = string.Empty;
        public string Token, LastIP = string.Empty, TaobaoName = string.Empty, PaipaiName = string.Empty, Company = string.Empty;
        public string Vcode;
        public DateTime VcodeTime;
        public int Level, TbChanges, PpChanges, JytUserId;
        public decimal Money;
        public DateTime AddTime, LastTime;
        public bool IsSign, IsJYT;
    }

    internal class Item
    {
        public string Wid, Owner, Title, Desc, Image, Province, City, PostFee, Color, Size, TbCid, Impprops, Saleprops, SContact, TempName;
        public decimal InPrice, OutPrice;
        public int Num, Cid, SubClass, PostType, TempType, Sold;
        /// <summary>1 on sale, 0 hidden; examine 2 is passed; reason 1 sold out, 2 taken down by the owner.</summary>
        public int Shelves = 1, Examine = 2, Reason = -1;
        public DateTime AddTime;
        public readonly HashSet<string> Authorized = new HashSet<string>();
    }

    internal enum TradeState
    {
        Paid = 1,
        Sent = 2,
        Finished = 3,
        Revoked = 4
    }

    internal enum RefundState
    {
        None,
        Asked,
        Refused,
        Agreed
    }

    internal class Trade
    {
        public int Id;
        public string Wid, Buyer, Seller, Tid, Memo, ReceiverName, ReceiverAddress, ReceiverMobile, ReceiverState, ReceiverCity;
        public string OutSid, CompanyCode, RefundExplain, RefuseMemo;
        public decimal InPrice, Total, RefundAmount;
        public int Num;
        /// <summary>The refund asked for: reason, goods received (recstate) and returned (retstate), as the client numbers them.</summary>
        public int RefundReason, RefundRecState, RefundRetState;
        public DateTime RefundTime;
        /// <summary>What buyer and seller wrote under the refund, in order.</summary>
        public readonly List<TradeMessage> Messages = new List<TradeMessage>();
        public TradeState State = TradeState.Paid;
        public RefundState Refund = RefundState.None;
        public DateTime OrderTime, SendTime;
    }

    internal class TradeMessage
    {
        public string UserId, Content;
        public DateTime Time;
    }

    internal class PayOrder
    {
        public string Id, UserId, Kind;
        public decimal Amount;
        public bool Paid;
        public DateTime Time;
    }

    internal class Move
    {
        public string Sid, UserId;
        public int Type;
        public decimal Amount, Balance;
        public DateTime Time;
    }

    /// <summary>A distributor's application to sell a supplier's item; Status WAITCHECK, APPROVED_OK or APPROVED_ERROR.</summary>
    internal class Dist
    {
        public int Id;
        public string Wid, Supplier, Distributor, Status = "WAITCHECK", Remark = string.Empty, Publish, PublishRemark;
        public DateTime ApplyTime, ApproveTime;
    }

    internal class NoticeSeed
    {
        public string Content, Url;
        public bool Highlight;
    }

    internal class MessageEntry
    {
        public int Id;
        public string Receiver, Sender, Title, Content, Module;
        public DateTime Time;
        public readonly HashSet<string> ReadBy = new HashSet<string>();
    }

    internal class CouponEntry
    {
        public string Code, Owner, Details;
        public int Type;
        public DateTime Issued;
        public DateTime? UseTime;
    }

    internal class BrandSeed
    {
        public int Class;
        public string Company, Image, UserName;
    }
}
