// Stand-in for the platform server (the MireVo API), which can't be had: the shop services and the postage templates items are sent with.
// Items belong to the user who adds them; there is no reviewer here, so a new item is passed
// (examine 2) and on sale (shelves 1). Others see an item only while it is on sale.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using cn.fennonex.desktop.fenxiao.service.model.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;
using Code = cn.fennonex.desktop.fenxiao.service.protocol.response.status.ShopResponseStatusCode;

namespace MireVoServer
{
    internal partial class Handlers
    {
        /// <summary>A 1×1 transparent PNG, served at /images/blank.png for the brands whose seed has no image.</summary>
        internal const string BlankPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==";

        /// <summary>Items a hot-stuff list holds at most.</summary>
        private const int HotStuffSize = 20;

        private static bool OnSale(Item item)
        {
            return item.Shelves == 1 && item.Examine == 2;
        }

        /// <summary>The item as list entries carry it; owner is the owner's user name.</summary>
        private ShopItem ToShopItem(Item i)
        {
            return new ShopItem
            {
                WId = i.Wid,
                Owner = Name(i.Owner),
                Title = Enc(i.Title),
                InPrice = i.InPrice,
                OutPrice = i.OutPrice,
                Num = i.Num,
                Desc = Enc(i.Desc),
                Cid = i.Cid,
                Image = i.Image,
                Province = Enc(i.Province),
                City = Enc(i.City),
                PostFee = i.PostFee,
                Color = Enc(i.Color),
                Size = i.Size,
                SContact = i.SContact,
                SubClass = i.SubClass,
                PostType = i.PostType,
                TempName = i.TempName,
                TempType = i.TempType,
                Shelves = i.Shelves,
                Examine = i.Examine
            };
        }

        /// <summary>Fills an item from the form; false, with nothing written, when a required value is missing or not a number.</summary>
        private static bool Fill(Item item, Form f)
        {
            decimal? inPrice = f.Dec("inprice"), outPrice = f.Dec("outprice");
            int num = f.Int("num", -1);
            if (f["title"] == null || f["desc"] == null || inPrice == null || outPrice == null || inPrice < 0 || outPrice < 0 || num < 0)
            {
                return false;
            }
            item.Title = f["title"];
            item.Desc = f["desc"];
            item.InPrice = inPrice.Value;
            item.OutPrice = outPrice.Value;
            item.Num = num;
            item.Cid = f.Int("cid", 0);
            item.Image = f["image"] ?? string.Empty;
            item.Province = f["province"] ?? string.Empty;
            item.City = f["city"] ?? string.Empty;
            item.PostFee = f["post_fee"] ?? "0";
            item.Color = f["color"] ?? string.Empty;
            item.Size = f["size"] ?? string.Empty;
            item.SContact = f["scontact"] ?? string.Empty;
            item.SubClass = f.Int("subclass", 0);
            item.PostType = f.Int("posttype", 0);
            item.TempName = f["tempname"] ?? string.Empty;
            item.TempType = f.Int("temptype", 0);
            item.TbCid = f["tb_cid"] ?? item.TbCid ?? string.Empty;
            item.Impprops = f["impprops"] ?? item.Impprops ?? string.Empty;
            item.Saleprops = f["saleprops"] ?? item.Saleprops ?? string.Empty;
            return true;
        }

        /// <summary>The user's own item that wid names, with the status set when there is none.</summary>
        private Item OwnItem(Form f, User user, out Code code)
        {
            Item item = S.Items.FirstOrDefault(i => i.Wid == f["wid"]);
            code = item == null ? Code.SHOP_NUM_NOt_EXIST : item.Owner != user.Id ? Code.SHOP_NO_LIMITS : Code.REQUEST_SUCCESS;
            return code == Code.REQUEST_SUCCESS ? item : null;
        }

        /// <summary>The filters that item search and fuzzy search share; -1 or a missing value leaves one out.</summary>
        private IEnumerable<Item> Visible(Form f, User user)
        {
            int cid = f.Int("cid", -1), shelves = f.Int("shelves", -1), examine = f.Int("examine", -1), reason = f.Int("reason", -1);
            return S.Items.Where(i => (i.Owner == user.Id || OnSale(i))
                && (cid == -1 || i.Cid == cid)
                && (shelves == -1 || i.Shelves == shelves)
                && (examine == -1 || i.Examine == examine)
                && (reason == -1 || i.Reason == reason))
                .OrderByDescending(i => i.AddTime);
        }

        private ItemaddResponse ItemAdd(Form f)
        {
            var r = new ItemaddResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            var item = new Item { Wid = S.NewWid(), Owner = user.Id, AddTime = DateTime.Now };
            if (!Fill(item, f) || item.Num < 1)
            {
                return Set(r, Code.DATA_EXCEPTION);
            }
            S.Items.Add(item);
            Console.WriteLine("Item {0} added by user {1}", item.Wid, user.Id);
            return Set(r, Code.REQUEST_SUCCESS);
        }

        private ItemupdateResponse ItemUpdate(Form f)
        {
            var r = new ItemupdateResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            Code code;
            Item item = OwnItem(f, user, out code);
            if (item == null)
            {
                return Set(r, code);
            }
            // Fill checks before it writes, so a refused update changes nothing.
            if (!Fill(item, f))
            {
                return Set(r, Code.DATA_EXCEPTION);
            }
            return Set(r, Code.REQUEST_SUCCESS);
        }

        private ItemdeleteResponse ItemDelete(Form f)
        {
            var r = new ItemdeleteResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            Code code;
            Item item = OwnItem(f, user, out code);
            if (item == null)
            {
                return Set(r, code);
            }
            S.Items.Remove(item);
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>mtype 1 puts the item on sale, 0 takes it down.</summary>
        private ItemUpdownResponse ItemUpdown(Form f)
        {
            var r = new ItemUpdownResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            int mtype = f.Int("mtype", -1);
            if (mtype != 0 && mtype != 1)
            {
                return Set(r, Code.DATA_EXCEPTION);
            }
            Code code;
            Item item = OwnItem(f, user, out code);
            if (item == null)
            {
                return Set(r, code);
            }
            if (mtype == 1 && (item.Examine != 2 || item.Num < 1))
            {
                return Set(r, Code.SHOP_EXCEPTON);
            }
            item.Shelves = mtype;
            item.Reason = mtype == 1 ? -1 : 2;
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>Authorizes the user to sell another user's item that is on sale.</summary>
        private ItemauResponse ItemAu(Form f)
        {
            var r = new ItemauResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            Item item = S.Items.FirstOrDefault(i => i.Wid == f["wid"]);
            if (item == null)
            {
                return Set(r, Code.SHOP_NUM_NOt_EXIST);
            }
            if (item.Owner == user.Id)
            {
                return Set(r, Code.OPERATION_ILLEGALITY);
            }
            if (!OnSale(item))
            {
                return Set(r, Code.SHOP_EXCEPTON);
            }
            item.Authorized.Add(user.Id);
            return Set(r, Code.REQUEST_SUCCESS);
        }

        private ItemQueryResponse ItemQuery(Form f)
        {
            var r = new ItemQueryResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            Item i = S.Items.FirstOrDefault(x => x.Wid == f["wid"]);
            if (i == null)
            {
                return Set(r, Code.SHOP_NUM_NOt_EXIST);
            }
            if (i.Owner != user.Id && !OnSale(i) && !i.Authorized.Contains(user.Id))
            {
                return Set(r, Code.SHOP_EXCEPTON);
            }
            r.WId = i.Wid;
            r.Title = Enc(i.Title);
            r.InPrice = i.InPrice;
            r.OutPrice = i.OutPrice;
            r.Num = i.Num;
            r.Desc = Enc(i.Desc);
            r.Cid = i.Cid;
            r.Image = i.Image;
            r.Province = Enc(i.Province);
            r.City = Enc(i.City);
            r.PostFee = i.PostFee;
            r.Color = Enc(i.Color);
            r.Size = i.Size;
            r.SContact = i.SContact;
            r.SubClass = i.SubClass;
            r.PostType = i.PostType;
            r.TempName = Enc(i.TempName);
            r.TempType = i.TempType;
            r.Owner = Name(i.Owner);
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>wid, owner (id or name), brand (the item's tempname), title, price range, province and city narrow the search when sent.</summary>
        private ItemsearchResponse ItemSearch(Form f)
        {
            var r = new ItemsearchResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            string wid = f["wid"], owner = f["owner"], brand = f["brand"], title = f["title"], province = f["province"], city = f["city"];
            decimal? minPrice = f.Dec("minprice"), maxPrice = f.Dec("maxprice");
            User ownerUser = owner == null ? null : S.FindByName(owner);
            List<Item> found = Order(Visible(f, user).Where(i => (wid == null || i.Wid == wid)
                && (owner == null || i.Owner == owner || (ownerUser != null && i.Owner == ownerUser.Id))
                && (brand == null || i.TempName.IndexOf(brand, StringComparison.OrdinalIgnoreCase) >= 0)
                && (title == null || i.Title.IndexOf(title, StringComparison.OrdinalIgnoreCase) >= 0)
                && (minPrice == null || i.OutPrice >= minPrice) && (maxPrice == null || i.OutPrice <= maxPrice)
                && (province == null || i.Province == province) && (city == null || i.City == city)), f["orderby"]).ToList();
            r.TotalResults = found.Count;
            r.ShopList = new ObservableCollection<ShopItem>(Page(found, f).Select(ToShopItem));
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>orderby: salevolum by items sold, charm by sellers authorized, asc/desc by price; else newest first.</summary>
        private static IEnumerable<Item> Order(IEnumerable<Item> items, string orderBy)
        {
            switch (orderBy)
            {
                case "salevolum": return items.OrderByDescending(i => i.Sold);
                case "charm": return items.OrderByDescending(i => i.Authorized.Count);
                case "asc": return items.OrderBy(i => i.OutPrice);
                case "desc": return items.OrderByDescending(i => i.OutPrice);
                default: return items;
            }
        }

        /// <summary>Items whose title holds the title sent.</summary>
        private ItemDimSearchResponse ItemDimSearch(Form f)
        {
            var r = new ItemDimSearchResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            string title = f["title"];
            if (title == null)
            {
                return Set(r, Code.DATA_EXCEPTION);
            }
            List<Item> found = Visible(f, user).Where(i => i.Title.IndexOf(title, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            r.TotalResults = found.Count;
            r.ShopList = new ObservableCollection<ShopItem>(Page(found, f).Select(ToShopItem));
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>The best-selling items on sale; mtype 0 takes every class, else the class (cid) it names.</summary>
        private HotStuffResponse HotStuff(Form f)
        {
            var r = new HotStuffResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            int mtype = f.Int("mtype", 0);
            List<Item> found = S.Items.Where(i => OnSale(i) && (mtype == 0 || i.Cid == mtype))
                .OrderByDescending(i => i.Sold).ThenByDescending(i => i.AddTime).ToList();
            r.TotalResults = found.Count;
            r.ShopList = new ObservableCollection<ShopItem>(found.Take(HotStuffSize).Select(ToShopItem));
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>The recommended brands of class mtype (seed file); totalnum is how many personal brands the user may still have.</summary>
        private HotBrandResponse HotBrand(Form f)
        {
            var r = new HotBrandResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            int mtype = f.Int("mtype", -1);
            r.ShopList = new ObservableCollection<BrandItem>(S.Brands.Where(b => b.Class == mtype)
                .Select(b => new BrandItem { Company = Enc(b.Company), Image = Enc(b.Image.Length > 0 ? b.Image : S.BaseUrl + "/images/blank.png"), UserName = Enc(b.UserName) }));
            r.TotalResults = StubState.BrandLimit - S.Brands.Count(b => string.Equals(b.UserName, user.Name, StringComparison.OrdinalIgnoreCase));
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>Applies to distribute other users' items that are on sale; wids already applied for by the user are left out of the answer.</summary>
        private DistApplyResponse DistApply(Form f)
        {
            var r = new DistApplyResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            var accepted = new List<string>();
            foreach (string wid in (f["wids"] ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Item item = S.Items.FirstOrDefault(i => i.Wid == wid);
                if (item == null)
                {
                    return Set(r, Code.SHOP_NUM_NOt_EXIST);
                }
                if (item.Owner == user.Id)
                {
                    return Set(r, Code.OPERATION_ILLEGALITY);
                }
                if (!OnSale(item))
                {
                    return Set(r, Code.SHOP_EXCEPTON);
                }
                if (S.Dists.Any(d => d.Wid == wid && d.Distributor == user.Id && d.Status != "APPROVED_ERROR"))
                {
                    continue;
                }
                S.Dists.Add(new Dist { Id = S.Dists.Count + 1, Wid = wid, Supplier = item.Owner, Distributor = user.Id, ApplyTime = DateTime.Now });
                accepted.Add(wid);
            }
            r.WIds = string.Join(",", accepted);
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>role 1: the applications for the user's items; role 2: the user's own applications. Newest first.</summary>
        private DistListResponse DistList(Form f)
        {
            var r = new DistListResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            int role = f.Int("role", 0), cid = f.Int("cid", -1);
            string status = f["status"], distributor = f["distributor"], supplier = f["supplier"], title = f["title"];
            List<Dist> found = S.Dists.Where(d => (role == 1 ? d.Supplier == user.Id : d.Distributor == user.Id)
                && (status == null || d.Status == status)
                && (distributor == null || Name(d.Distributor).IndexOf(distributor, StringComparison.OrdinalIgnoreCase) >= 0)
                && (supplier == null || Name(d.Supplier).IndexOf(supplier, StringComparison.OrdinalIgnoreCase) >= 0))
                .Select(d => new { d, i = S.Items.FirstOrDefault(i => i.Wid == d.Wid) })
                .Where(x => x.i != null && (title == null || x.i.Title.IndexOf(title, StringComparison.OrdinalIgnoreCase) >= 0) && (cid == -1 || x.i.Cid == cid))
                .Select(x => x.d).OrderByDescending(d => d.Id).ToList();
            r.TotalResults = found.Count;
            r.DistList = new ObservableCollection<DistItem>(Page(found, f).Select(d =>
            {
                Item i = S.Items.First(x => x.Wid == d.Wid);
                return new DistItem
                {
                    Id = d.Id, WId = d.Wid, Title = Enc(i.Title), Supplier = Enc(Name(d.Supplier)), Distributor = Enc(Name(d.Distributor)), Cid = i.Cid, SubClass = i.SubClass,
                    InPrice = i.InPrice, OutPrice = i.OutPrice, Status = d.Status, ApplyTime = Time(d.ApplyTime), ApproveTime = Time(d.ApproveTime), Remark = Enc(d.Remark),
                    Publish = d.Publish, PublishRemark = Enc(d.PublishRemark)
                };
            }));
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>The supplier approves (APPROVED_OK) or refuses (APPROVED_ERROR) applications for its items.</summary>
        private DistApproveResponse DistApprove(Form f)
        {
            var r = new DistApproveResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            string status = f["status"];
            if (status != "APPROVED_OK" && status != "APPROVED_ERROR")
            {
                return Set(r, Code.DATA_EXCEPTION);
            }
            var dists = new List<Dist>();
            foreach (string id in (f["ids"] ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Dist d = S.Dists.FirstOrDefault(x => x.Id.ToString() == id);
                if (d == null)
                {
                    return Set(r, Code.DATA_EXCEPTION);
                }
                if (d.Supplier != user.Id)
                {
                    return Set(r, Code.SHOP_NO_LIMITS);
                }
                dists.Add(d);
            }
            foreach (Dist d in dists)
            {
                d.Status = status;
                d.Remark = f["remark"] ?? string.Empty;
                d.ApproveTime = DateTime.Now;
                if (status == "APPROVED_OK")
                {
                    S.Items.First(i => i.Wid == d.Wid).Authorized.Add(d.Distributor);
                }
            }
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>
        /// The distributor reports how putting the items it applied for up to its shop went (states success or failure);
        /// the program reports right after applying, so the application need not be approved yet.
        /// </summary>
        private DistCallbackResponse DistCallback(Form f)
        {
            var r = new DistCallbackResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            string[] wids = (f["wids"] ?? string.Empty).Split(','), states = (f["states"] ?? string.Empty).Split(','), remarks = (f["remarks"] ?? string.Empty).Split('|');
            if (wids.Length != states.Length || states.Any(s => s != "success" && s != "failure"))
            {
                return Set(r, Code.DATA_EXCEPTION);
            }
            List<Dist> dists = wids.Select(w => S.Dists.LastOrDefault(x => x.Wid == w && x.Distributor == user.Id)).ToList();
            if (dists.Contains(null))
            {
                return Set(r, Code.SHOP_KEY_ERROR);
            }
            for (int n = 0; n < dists.Count; n++)
            {
                dists[n].Publish = states[n];
                dists[n].PublishRemark = n < remarks.Length ? remarks[n] : string.Empty;
            }
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>The postage templates of the seed file, which every user may choose.</summary>
        private TradeTemplateGetResponse TradeTemplateGet(Form f)
        {
            var r = new TradeTemplateGetResponse();
            if (Auth(f, r) == null)
            {
                return r;
            }
            r.Templates = new ObservableCollection<TemplateItem>(S.Templates.Select(t => new TemplateItem
            {
                TempId = (string)t.Attribute("id"), TempName = Enc((string)t.Attribute("name")), TempSource = string.Empty, TempValuation = (int)t.Attribute("valuation"),
                TemplateInfoList = t.Elements("detail").Select(d => new TemplateInfo
                {
                    Service_type = (string)d.Attribute("service"), Destination = (string)d.Attribute("destination"), StartStandardString = (string)d.Attribute("start"),
                    Staret_fee = (decimal)d.Attribute("startfee"), AddStandardString = (string)d.Attribute("add"), Add_fee = (decimal)d.Attribute("addfee")
                }).ToList()
            }));
            return Set(r, TradeResponseStatusCode.REQUEST_SUCCESS);
        }

        private string Name(string userId)
        {
            User u = S.FindById(userId);
            return u == null ? userId : u.Name;
        }
    }
}
