// Stand-in for the Taobao open platform (its sign-in and the TOP API), which can't be had: the
// pages and calls under /top/ of this server.
//   GET  /top/container?appkey=K            the sign-in page (a plain stand-in: a seller name, no password)
//   GET  /top/container?appkey=K&nick=N     signs N in and redirects to the application's callback,
//        /top/getret.aspx?top_appkey=K&top_parameters=P&top_session=S&top_sign=G, where P and G
//        follow Top.Api.Util.TopUtils' rule under TopState.SessionSecret
//   GET  /top/getret.aspx                   the callback page
//   GET  /top/logout                        the sign-out page (the stand-in keeps no browser sign-in)
//   POST /top/router/rest                   the API calls (Top.Api.DefaultTopClient), answered from
//        the shop of the session with the Top.Api response classes, serialized with XmlSerializer
//   GET  /top/picture/<id>                  an uploaded picture
// and the platform services cn.fennonex.api.addtaobaoinfo, which keeps the seller information, and
// cn.fennonex.api.itemquerybytid, which finds the platform item and trade of Taobao trades.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;
using cn.fennonex.desktop.fenxiao.service.model.trade;
using Top.Api;
using Top.Api.Domain;
using TopItem = Top.Api.Domain.Item;
using TopTrade = Top.Api.Domain.Trade;
using TopUser = Top.Api.Domain.User;
using Top.Api.Response;
using Top.Api.Util;

namespace MireVoServer
{
    /// <summary>
    /// Plays the Taobao side of a seller's sign-in and API calls against in-memory shops held in
    /// S.Top. A container sign-in creates a random session mapped to the seller's shop and
    /// redirects with signed parameters, and each router call must carry that session. The router
    /// looks up the shop, dispatches on the method name and answers with a Top.Api response object
    /// serialized by XmlSerializer; a TopError thrown on the way, or an unknown method, becomes an
    /// error_response element instead. Uploaded pictures are kept per shop and served back under
    /// /top/picture. The two platform services store seller details and map Taobao trades to
    /// platform items and trades.
    /// </summary>
    internal class TopAnswer
    {
        public int Status = 200;
        public string ContentType = "text/html; charset=utf-8";
        public string Location;
        public byte[] Body = new byte[0];
    }

    internal class TopError : Exception
    {
        public TopError(string code, string message, string subMessage) : base(message)
        {
            Code = code;
            SubMessage = subMessage;
        }

        public string Code { get; private set; }

        public string SubMessage { get; private set; }
    }

    internal partial class Handlers
    {
        /// <summary>The platform keeps the seller information a user's Taobao sign-in gave.</summary>
        private AddTaobaoInfoResponse AddTaobaoInfo(Form f)
        {
            var r = new AddTaobaoInfoResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            if (f["detail"] == null)
            {
                return Set(r, UserResponseStatusCode.POST_DATA_INCORRECT);
            }
            S.Top.SellerDetails[user.Id] = f["detail"];
            return Set(r, UserResponseStatusCode.REQUEST_SUCCESS);
        }

        /// <summary>
        /// For each Taobao trade (tid, outid and numiid lists, position by position): the platform
        /// item its outer id names ("0" when it names none; empty without an outer id), the user's
        /// platform trade for that tid, and that trade's state ("0" none, "10" paid, "20" sent by the
        /// supplier, "60" finished, "-1" revoked).
        /// </summary>
        private ItemQueryByidResponse ItemQueryByTid(Form f)
        {
            var r = new ItemQueryByidResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            string[] tids = (f["tid"] ?? string.Empty).Split(','), outids = (f["outid"] ?? string.Empty).Split(',');
            r.List = new ObservableCollection<Tid_numidEntities>();
            for (int i = 0; i < tids.Length; i++)
            {
                string outid = i < outids.Length ? outids[i] : string.Empty;
                Trade trade = S.Trades.LastOrDefault(t => t.Buyer == user.Id && t.Tid == tids[i]);
                Item item = S.Items.FirstOrDefault(x => x.Wid == outid);
                r.List.Add(new Tid_numidEntities
                {
                    Tid = tids[i],
                    WaresId = outid.Length < 17 ? null : item == null ? "0" : item.Wid,
                    OrderId = trade == null ? null : trade.Id.ToString(),
                    FennonexOrderStatus = trade == null ? "0" : trade.State == TradeState.Finished ? "60" : trade.State == TradeState.Revoked ? "-1" : trade.State == TradeState.Paid ? "10" : "20"
                });
            }
            return Set(r, TradeResponseStatusCode.REQUEST_SUCCESS);
        }

        internal TopAnswer Top(string[] segments, NameValueCollection query, Dictionary<string, string> form)
        {
            TopState T = S.Top;
            switch (segments.Length > 1 ? segments[1] : string.Empty)
            {
                case "container":
                    string appKey = query["appkey"], nick = query["nick"];
                    if (string.IsNullOrEmpty(nick))
                    {
                        return Page("<form method=\"get\" action=\"container\"><input type=\"hidden\" name=\"appkey\" value=\"" + HttpUtility.HtmlAttributeEncode(appKey) +
                            "\" />淘宝会员名 <input name=\"nick\" /> <input type=\"submit\" value=\"授权\" /></form>");
                    }
                    TopShop shop = T.Shop(nick);
                    string session = Guid.NewGuid().ToString("N");
                    T.Sessions[session] = shop;
                    string parameters = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("visitor_id={0}&visitor_nick={1}&expires_in=86400", shop.UserId, Uri.EscapeDataString(nick))));
                    Console.WriteLine("Taobao sign-in: {0} (visitor {1})", nick, shop.UserId);
                    return new TopAnswer
                    {
                        Status = 302,
                        Location = string.Format("{0}/top/getret.aspx?top_appkey={1}&top_parameters={2}&top_session={3}&top_sign={4}", S.BaseUrl, Uri.EscapeDataString(appKey ?? string.Empty),
                            Uri.EscapeDataString(parameters), session, Uri.EscapeDataString(TopUtils.Sign(parameters, TopState.SessionSecret)))
                    };
                case "getret.aspx":
                    return Page("已授权，请关闭此页。");
                case "logout":
                    return Page("已退出。");
                case "picture":
                    long id;
                    byte[] bytes = long.TryParse(segments.Last(), out id) ? T.Shops.Where(s => s.Pictures.ContainsKey(id)).Select(s => s.Pictures[id]).FirstOrDefault() : null;
                    return bytes == null ? new TopAnswer { Status = 404 } : new TopAnswer { ContentType = "image/jpeg", Body = bytes };
                case "router":
                    return Xml(TopCall(form));
            }
            return new TopAnswer { Status = 404 };
        }

        private static TopAnswer Page(string html)
        {
            return new TopAnswer { Body = Encoding.UTF8.GetBytes("<html><head><meta charset=\"utf-8\" /></head><body>" + html + "</body></html>") };
        }

        private static TopAnswer Xml(object response)
        {
            using (var buffer = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(buffer, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                {
                    var error = response as TopError;
                    if (error != null)
                    {
                        writer.WriteStartElement("error_response");
                        writer.WriteElementString("code", error.Code);
                        writer.WriteElementString("msg", error.Message);
                        writer.WriteElementString("sub_msg", error.SubMessage);
                        writer.WriteEndElement();
                    }
                    else
                    {
                        new XmlSerializer(response.GetType()).Serialize(writer, response);
                    }
                }
                return new TopAnswer { ContentType = "text/xml; charset=utf-8", Body = buffer.ToArray() };
            }
        }

        private object TopCall(Dictionary<string, string> f)
        {
            string method = Value(f, "method");
            TopShop shop;
            if (!S.Top.Sessions.TryGetValue(Value(f, "session") ?? string.Empty, out shop))
            {
                return new TopError("27", "Invalid session", "session is missing or unknown");
            }
            try
            {
                object answer = TopCall(method, f, shop);
                Console.WriteLine("TOP {0} ({1})", method, shop.Nick);
                return answer ?? new TopError("22", "Invalid method", method);
            }
            catch (TopError e)
            {
                Console.WriteLine("TOP {0} ({1}) -> {2}", method, shop.Nick, e.SubMessage);
                return e;
            }
        }

        private object TopCall(string method, Dictionary<string, string> f, TopShop shop)
        {
            switch (method)
            {
                case "taobao.user.seller.get":
                    return new UserSellerGetResponse { User = new TopUser { UserId = shop.UserId, Nick = shop.Nick, Type = "C", HasShop = true } };
                case "taobao.itemcats.get":
                    long parent = Long(f, "parent_cid", 0);
                    return new ItemcatsGetResponse { ItemCats = S.Top.ItemCats.Where(c => c.ParentCid == parent).ToList() };
                case "taobao.sellercats.list.get":
                    string seller = Required(f, "nick");
                    return new SellercatsListGetResponse { SellerCats = S.Top.Shops.Where(s => s.Nick == seller).SelectMany(s => s.SellerCats).ToList() };
                case "taobao.items.onsale.get":
                    return ItemPage(shop, f, "onsale", r => new ItemsOnsaleGetResponse { Items = r.Item1, TotalResults = r.Item2 });
                case "taobao.items.inventory.get":
                    return ItemPage(shop, f, "instock", r => new ItemsInventoryGetResponse { Items = r.Item1, TotalResults = r.Item2 });
                case "taobao.items.list.get":
                    var ids = Required(f, "num_iids").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                    return new ItemsListGetResponse { Items = shop.Items.Where(i => ids.Contains(i.NumIid.ToString())).ToList() };
                case "taobao.item.add":
                    return new ItemAddResponse { Item = ItemAdd(shop, f) };
                case "taobao.delivery.templates.get":
                    return new DeliveryTemplatesGetResponse { DeliveryTemplates = shop.Templates.ToList(), TotalResults = shop.Templates.Count };
                case "taobao.delivery.template.get":
                    var tids = Required(f, "template_ids").Split(',');
                    List<DeliveryTemplate> found = shop.Templates.Where(t => tids.Contains(t.TemplateId.ToString())).ToList();
                    return new DeliveryTemplateGetResponse { DeliveryTemplates = found, TotalResults = found.Count };
                case "taobao.delivery.template.add":
                    return new DeliveryTemplateAddResponse { DeliveryTemplate = TemplateAdd(shop, f) };
                case "taobao.picture.upload":
                    long pid = S.Top.NewId();
                    shop.Pictures[pid] = Convert.FromBase64String(Required(f, "img"));
                    return new PictureUploadResponse { Picture = new Picture { PictureId = pid, PictureCategoryId = Long(f, "picture_category_id", 0), Title = Value(f, "title"), PicturePath = S.BaseUrl + "/top/picture/" + pid } };
                case "taobao.trades.sold.get":
                    DateTime start = Date(f, "start_created", DateTime.MinValue), end = Date(f, "end_created", DateTime.MaxValue);
                    string status = Value(f, "status");
                    List<TopTrade> trades = shop.Trades.Where(t => (status == null || t.Status == status) && DateTime.Parse(t.Created) >= start && DateTime.Parse(t.Created) <= end).ToList();
                    long size = Long(f, "page_size", 40), no = Math.Max(1, Long(f, "page_no", 1));
                    return new TradesSoldGetResponse { Trades = trades.Skip((int)((no - 1) * size)).Take((int)size).ToList(), TotalResults = trades.Count };
                case "taobao.trade.fullinfo.get":
                    return new TradeFullinfoGetResponse { Trade = FindTrade(shop, f) };
                case "taobao.logistics.online.send":
                    TopTrade trade = FindTrade(shop, f);
                    if (trade.Status != "WAIT_SELLER_SEND_GOODS")
                    {
                        throw new TopError("15", "Remote service error", "trade " + trade.Tid + " is " + trade.Status);
                    }
                    Required(f, "company_code");
                    Required(f, "out_sid");
                    // Only the trade's status changes here: company_code and out_sid are checked
                    // for presence but not kept, so later trade reads show no waybill, unlike the
                    // platform, which records the shipment.
                    trade.Status = "WAIT_BUYER_CONFIRM_GOODS";
                    return new LogisticsOnlineSendResponse { Shipping = new Shipping { IsSuccess = true } };
            }
            return null;
        }

        /// <summary>Items of one approve status, filtered by q (in the title), cid, seller_cids and the modified range, ordered by list time, one page.</summary>
        private static T ItemPage<T>(TopShop shop, Dictionary<string, string> f, string approve, Func<Tuple<List<TopItem>, long>, T> make)
        {
            string q = Value(f, "q"), sellerCids = Value(f, "seller_cids");
            long cid = Long(f, "cid", 0);
            DateTime start = Date(f, "start_modified", DateTime.MinValue), end = Date(f, "end_modified", DateTime.MaxValue);
            List<TopItem> items = shop.Items.Where(i => i.ApproveStatus == approve && (q == null || i.Title.Contains(q)) && (cid == 0 || i.Cid == cid.ToString())
                && (sellerCids == null || sellerCids.Split(',').Any(c => (i.SellerCids ?? string.Empty).Split(',').Contains(c)))
                && DateTime.Parse(i.Modified) >= start && DateTime.Parse(i.Modified) <= end).ToList();
            long size = Long(f, "page_size", 40), no = Math.Max(1, Long(f, "page_no", 1));
            return make(Tuple.Create(items.Skip((int)((no - 1) * size)).Take((int)size).ToList(), (long)items.Count));
        }

        /// <summary>Publishes an item: onsale unless approve_status is instock; sku_* are parallel comma-separated lists.</summary>
        private TopItem ItemAdd(TopShop shop, Dictionary<string, string> f)
        {
            decimal price;
            if (!decimal.TryParse(Required(f, "price"), NumberStyles.Number, CultureInfo.InvariantCulture, out price) || price <= 0)
            {
                throw new TopError("41", "Invalid arguments", "price must be a positive amount");
            }
            long postageId = Long(f, "postage_id", 0);
            if (postageId != 0 && !shop.Templates.Any(t => t.TemplateId == postageId))
            {
                throw new TopError("41", "Invalid arguments", "postage_id " + postageId + " is not a template of the seller");
            }
            var item = new TopItem
            {
                NumIid = S.Top.NewId(), Cid = Long(f, "cid", 0).ToString(), Title = Required(f, "title"), Desc = Value(f, "desc") ?? string.Empty,
                Price = price.ToString("0.00", CultureInfo.InvariantCulture), Num = Long(f, "num", 0), PicUrl = Value(f, "pic_path") ?? string.Empty, OuterId = Value(f, "outer_id"),
                Props = Value(f, "props"), PropsName = Value(f, "propnames"), InputPids = Value(f, "input_pids"), InputStr = Value(f, "input_str"), PropertyAlias = Value(f, "property_alias"),
                Location = new Location { State = Required(f, "location.state"), City = Required(f, "location.city") },
                FreightPayer = Value(f, "freight_payer") ?? "seller", PostFee = Value(f, "post_fee"), ExpressFee = Value(f, "express_fee"), EmsFee = Value(f, "ems_fee"), PostageId = postageId,
                ApproveStatus = Value(f, "approve_status") == "instock" ? "instock" : "onsale", Modified = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
            };
            if (item.Cid == "0")
            {
                throw new TopError("41", "Invalid arguments", "cid is missing");
            }
            string[] props = (Value(f, "sku_properties") ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string[] quantities = (Value(f, "sku_quantities") ?? string.Empty).Split(','), prices = (Value(f, "sku_prices") ?? string.Empty).Split(','), outers = (Value(f, "sku_outer_ids") ?? string.Empty).Split(',');
            if (props.Length > 0 && (quantities.Length != props.Length || prices.Length != props.Length))
            {
                throw new TopError("41", "Invalid arguments", "sku_properties, sku_quantities and sku_prices differ in length");
            }
            for (int i = 0; i < props.Length; i++)
            {
                item.Skus.Add(new Sku { SkuId = S.Top.NewId(), Properties = props[i], PropertiesName = props[i], Quantity = long.Parse(quantities[i]), Price = prices[i], OuterId = i < outers.Length ? outers[i] : string.Empty });
            }
            if (item.Skus.Count > 0)
            {
                item.Num = item.Skus.Sum(s => s.Quantity);
            }
            shop.Items.Add(item);
            return new TopItem { NumIid = item.NumIid, Modified = item.Modified };
        }

        /// <summary>Adds a delivery template: template_* are parallel lists, one fee line each, parted by "," (template_dests by "|", a line's areas by ",").</summary>
        private DeliveryTemplate TemplateAdd(TopShop shop, Dictionary<string, string> f)
        {
            string name = Required(f, "name");
            if (shop.Templates.Any(t => t.Name == name))
            {
                throw new TopError("41", "Invalid arguments", "a template named " + name + " exists");
            }
            string[] types = Required(f, "template_types").Split(','), dests = (Value(f, "template_dests") ?? string.Empty).Split('|'),
                startStandards = Required(f, "template_start_standards").Split(','), startFees = Required(f, "template_start_fees").Split(','),
                addStandards = Required(f, "template_add_standards").Split(','), addFees = Required(f, "template_add_fees").Split(',');
            if (new[] { dests, startStandards, startFees, addStandards, addFees }.Any(a => a.Length != types.Length))
            {
                throw new TopError("41", "Invalid arguments", "the template_* lists differ in length");
            }
            var template = new DeliveryTemplate { TemplateId = S.Top.NewId(), Name = name, Valuation = Long(f, "valuation", 0) };
            for (int i = 0; i < types.Length; i++)
            {
                template.FeeList.Add(new TopFee { ServiceType = types[i], Destination = dests[i], StartStandard = startStandards[i], StartFee = startFees[i], AddStandard = addStandards[i], AddFee = addFees[i] });
            }
            shop.Templates.Add(template);
            return new DeliveryTemplate { TemplateId = template.TemplateId, Name = template.Name };
        }

        private static TopTrade FindTrade(TopShop shop, Dictionary<string, string> f)
        {
            long tid = Long(f, "tid", 0);
            TopTrade trade = shop.Trades.FirstOrDefault(t => t.Tid == tid);
            if (trade == null)
            {
                throw new TopError("41", "Invalid arguments", "no trade " + tid + " in the shop");
            }
            return trade;
        }

        private static string Value(Dictionary<string, string> f, string key)
        {
            string value;
            return f.TryGetValue(key, out value) && value.Length > 0 ? value : null;
        }

        private static string Required(Dictionary<string, string> f, string key)
        {
            string value = Value(f, key);
            if (value == null)
            {
                throw new TopError("40", "Missing required arguments", key);
            }
            return value;
        }

        private static long Long(Dictionary<string, string> f, string key, long missing)
        {
            long value;
            return long.TryParse(Value(f, key), out value) ? value : missing;
        }

        private static DateTime Date(Dictionary<string, string> f, string key, DateTime missing)
        {
            DateTime value;
            return DateTime.TryParse(Value(f, key), out value) ? value : missing;
        }
    }
}
