// Stand-in for the Taobao open platform (its sign-in and the TOP API), which can't be had: its
// state, in memory. Each seller who signs in gets a shop: items, delivery templates, pictures,
// seller categories and the trades its buyers made. The marketplace categories come from Seed.xml.
// Everything runs under StubState.Sync.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Top.Api.Domain;
using TopItem = Top.Api.Domain.Item;
using TopTrade = Top.Api.Domain.Trade;

namespace MireVoServer
{
    public class TopState
    {
        /// <summary>
        /// The secret the platform shares with this application for the sign-in callback; the
        /// client verifies top_sign with it (MireVoWebUtils.ValidateFallbackUrl).
        /// </summary>
        internal const string SessionSecret = "YOUR_SESSION_SECRET";

        internal readonly List<TopShop> Shops = new List<TopShop>();
        internal readonly Dictionary<string, TopShop> Sessions = new Dictionary<string, TopShop>();
        internal readonly List<ItemCat> ItemCats = new List<ItemCat>();
        /// <summary>The seller information each platform user saved after a Taobao sign-in (cn.fennonex.api.addtaobaoinfo), by user id.</summary>
        internal readonly Dictionary<string, string> SellerDetails = new Dictionary<string, string>();
        private readonly object sync;
        private long nextId = 1000001;

        internal TopState(object sync)
        {
            this.sync = sync;
            using (Stream seed = typeof(TopState).Assembly.GetManifestResourceStream("MireVoServer.Seed.xml"))
            {
                foreach (XElement c in XDocument.Load(seed).Root.Elements("itemcat"))
                {
                    ItemCats.Add(new ItemCat { Cid = (long)c.Attribute("cid"), ParentCid = (long)c.Attribute("parent"), Name = (string)c.Attribute("name"), IsParent = (string)c.Attribute("isparent") == "true", Status = "normal" });
                }
            }
        }

        internal long NewId()
        {
            return nextId++;
        }

        internal TopShop Shop(string nick)
        {
            TopShop shop = Shops.FirstOrDefault(s => s.Nick == nick);
            if (shop == null)
            {
                shop = new TopShop { UserId = NewId(), Nick = nick };
                Shops.Add(shop);
            }
            return shop;
        }

        // ---- For tests only: nothing in the server calls these. ----

        /// <summary>
        /// A buyer buys num of an item of the seller's shop on the marketplace and pays: the trade
        /// waits for the seller to send (WAIT_SELLER_SEND_GOODS). Returns its tid.
        /// </summary>
        public long Buy(string sellerNick, long numIid, int num, string buyerNick, string receiverName, string receiverState, string receiverCity, string receiverAddress, string receiverMobile)
        {
            lock (sync)
            {
                TopShop shop = Shop(sellerNick);
                TopItem item = shop.Items.First(i => i.NumIid == numIid);
                decimal price = decimal.Parse(item.Price, CultureInfo.InvariantCulture);
                var trade = new TopTrade
                {
                    Tid = NewId(), Status = "WAIT_SELLER_SEND_GOODS", Title = item.Title, SellerNick = shop.Nick, BuyerNick = buyerNick,
                    Created = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), PicPath = item.PicUrl, NumIid = item.NumIid, Price = item.Price, Num = num,
                    TotalFee = (price * num).ToString("0.00", CultureInfo.InvariantCulture), PostFee = "0.00", ShippingType = "express",
                    ReceiverName = receiverName, ReceiverState = receiverState, ReceiverCity = receiverCity, ReceiverDistrict = string.Empty,
                    ReceiverAddress = receiverAddress, ReceiverZip = string.Empty, ReceiverMobile = receiverMobile
                };
                trade.Orders.Add(new Order { NumIid = item.NumIid, Title = item.Title, Num = num, Price = item.Price, OuterIid = item.OuterId });
                item.Num -= num;
                shop.Trades.Add(trade);
                return trade.Tid;
            }
        }

        /// <summary>The seller information a platform user saved, or null.</summary>
        public string SellerDetail(string userId)
        {
            lock (sync)
            {
                string detail;
                return SellerDetails.TryGetValue(userId, out detail) ? detail : null;
            }
        }

        /// <summary>The status of a trade of the seller's shop, e.g. WAIT_BUYER_CONFIRM_GOODS once sent.</summary>
        public string TradeStatus(string sellerNick, long tid)
        {
            lock (sync)
            {
                return Shop(sellerNick).Trades.First(t => t.Tid == tid).Status;
            }
        }
    }

    internal class TopShop
    {
        public long UserId;
        public string Nick;
        public readonly List<TopItem> Items = new List<TopItem>();
        public readonly List<TopTrade> Trades = new List<TopTrade>();
        public readonly List<DeliveryTemplate> Templates = new List<DeliveryTemplate>();
        public readonly List<SellerCat> SellerCats = new List<SellerCat>();
        public readonly Dictionary<long, byte[]> Pictures = new Dictionary<long, byte[]>();
    }
}
