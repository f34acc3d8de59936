/*
 * Translates between the wares modules and the screens' contract objects in both directions. The
 * Apply methods, called before a module builds its request as WaresOfficialSearchModule shows,
 * look for a contract request in the parameter dictionary. When one is found, they write flat keys
 * such as cid, owner, title and page_no into that same dictionary. The Add...Results methods run
 * after a successful call and add contract responses under the keys each screen reads. They use
 * the To... converters, which share ShipFee, SetFees and OwnerName so shipping fields and owner
 * names match across all results.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.shop
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using cn.fennonex.desktop.fenxiao.service.model;
    using cn.fennonex.desktop.fenxiao.service.model.shop;
    using cn.fennonex.desktop.fenxiao.service.model.stat;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
    using FennoNex.Material.DomainModule.Wares;
    using FennoNex.Material.ServiceDataContract.Wares;

    /// <summary>
    /// 商品模块与界面契约（FennoNex.Material.*.Wares）的对接：把界面放入参数的契约请求换成 MireVo 请求的参数键，
    /// 把应答中的商品换成界面读取的契约对象
    /// </summary>
    internal static class WaresJoin
    {
        /// <summary>服务器一页的默认商品数</summary>
        public const int PageSize = 20;

        /// <summary>SEARCH 的契约请求：按条件、按类别、用户自己的商品、用户全部商品</summary>
        public static void ApplySearch(IDictionary<string, object> p, Context context)
        {
            // Each lookup is null when the key is missing or holds another type, so only requests
            // of the expected class take effect.
            var condition = p.GetValueOrDefault("QueryWarseByConditionListRequest", null) as QueryWarseByConditionListRequest;
            var category = p.GetValueOrDefault("QueryWaresListByCategoryRequest", null) as QueryWaresListByCategoryRequest;
            var own = p.GetValueOrDefault("QUERYUSERWARESLIST_REQUEST", null) as QueryUserWaresListRequest;
            var all = p.GetValueOrDefault("request", null) as QueryWaresFullInfoListRequest;
            var official = p.GetValueOrDefault("SEARCHAPPLYOFFICIAL", null) as GetOfficialRecommendedWaresListRequest;
            // With none of them present, the dictionary is left exactly as the caller built it.
            if (condition == null && category == null && own == null && all == null && official == null)
            {
                return;
            }
            // -1 stands for no filter in these six keys. The blocks below overwrite only what
            // their request sets, and they run in this order, so a later request wins a shared
            // key, e.g. own's owner replaces condition's.
            p["cid"] = -1;
            p["page_no"] = -1;
            p["page_size"] = -1;
            p["shelves"] = -1;
            p["examine"] = -1;
            p["reason"] = -1;
            if (condition != null)
            {
                // Blank turns empty strings into null, so the key exists but carries no value
                // instead of an empty filter.
                p["wid"] = Blank(condition.WaresId);
                p["title"] = Blank(condition.TitleKeyWords);
                p["owner"] = Blank(condition.OwnerUserName);
                p["cid"] = condition.CategoryId > 0 ? condition.CategoryId : -1;
                p["shelves"] = condition.ShelvesStatus;
                p["examine"] = condition.Examine;
                // Invariant culture keeps the dot as the decimal separator, e.g. 12.5 becomes
                // "12.5" under any locale. Zero or less sends null.
                p["minprice"] = condition.MinPrice > 0 ? condition.MinPrice.ToString(CultureInfo.InvariantCulture) : null;
                p["maxprice"] = condition.MaxPrice > 0 ? condition.MaxPrice.ToString(CultureInfo.InvariantCulture) : null;
                p["province"] = Blank(condition.Province);
                p["city"] = Blank(condition.City);
                p["orderby"] = Blank(condition.OrderBy);
                p["page_no"] = condition.PageNo;
                p["page_size"] = condition.PageSize;
            }
            if (category != null)
            {
                p["cid"] = category.CategoryId > 0 ? category.CategoryId : -1;
                // A category listing is fixed to shelves 1 and examine 2, the same pair the
                // official search uses below.
                p["shelves"] = 1;
                p["examine"] = 2;
                p["page_no"] = category.PageNo;
                p["page_size"] = category.PageSize;
            }
            if (own != null)
            {
                // An empty owner falls back to the logged-on user's name.
                p["owner"] = Blank(own.OwnerUserName) ?? context.UserName;
                p["wid"] = Blank(own.WaresId);
                p["title"] = Blank(own.TitleKeyWords);
                p["cid"] = own.Category > 0 ? own.Category : -1;
                p["shelves"] = own.ShelvesStatus;
                p["page_no"] = own.PageNo;
                p["page_size"] = own.PageSize;
            }
            if (all != null)
            {
                p["owner"] = context.UserName;
                // ShelvesStatus is remapped: 2 becomes 1, 1 becomes 0, and any other value becomes
                // -1, meaning no filter.
                p["shelves"] = all.ShelvesStatus == 2 ? 1 : all.ShelvesStatus == 1 ? 0 : -1;
            }
            if (official != null)
            {
                // Paged here, not by the server: the user's own items and the ids not asked for are left out first.
                p["owner"] = Blank(official.SupplierName);
                // page_no and page_size stay at -1. WaresIdStr, CategoryII, PageIndex and PageSize
                // are not copied here; AddSearchResults applies them to the returned list.
                p["title"] = Blank(official.WaresName);
                p["cid"] = official.Category > 0 ? official.Category : -1;
                p["shelves"] = 1;
                p["examine"] = 2;
            }
        }

        /// <summary>Adds the contract results that the SEARCH callers read, beside the module's own fields.</summary>
        public static void AddSearchResults(IDictionary<string, object> p, Context context, IDictionary<string, object> results, IEnumerable<ShopItem> items, int total)
        {
            // The summaries' page size is page_size when that is a positive int, otherwise 20. The
            // official search leaves -1 there, so it falls back to 20.
            int pageSize = p.GetValueOrDefault("page_size", -1) is int && (int)p["page_size"] > 0 ? (int)p["page_size"] : PageSize;
            List<WaresSummaryInfo> list = (items ?? Enumerable.Empty<ShopItem>()).Select(i => ToSummary(i, context, total, pageSize)).ToList();
            // Condition and category callers read different keys, so both responses are written
            // and share one list.
            if (p.ContainsKey("QueryWarseByConditionListRequest") || p.ContainsKey("QueryWaresListByCategoryRequest"))
            {
                results["QueryWarseByConditionListResponse"] = new QueryWarseByConditionListResponse { WaresInfoList = list };
                results["QueryWaresListByCategoryResponse"] = new QueryWaresListByCategoryResponse { WaresList = list };
            }
            if (p.ContainsKey("QUERYUSERWARESLIST_REQUEST"))
            {
                results["QUERYUSERWARESLIST_RESPONSE"] = list;
            }
            if (p.GetValueOrDefault("request", null) is QueryWaresFullInfoListRequest)
            {
                results["response"] = new QueryWaresFullInfoListResponse { WaresFullInfoList = (items ?? Enumerable.Empty<ShopItem>()).Select(i => ToFullInfo(i, context)).ToList() };
            }
            var official = p.GetValueOrDefault("SEARCHAPPLYOFFICIAL", null) as GetOfficialRecommendedWaresListRequest;
            if (official != null)
            {
                // Empty entries are dropped, e.g. "a,,b," gives two ids. No ids means no id
                // filter.
                string[] wids = (official.WaresIdStr ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // OwnerName turns the user's own id into the user's name, so the user's items are
                // excluded whichever form Owner holds. A CategoryII of 0 or less accepts any
                // subclass.
                List<WaresWithTemplateInfo> found = (items ?? Enumerable.Empty<ShopItem>())
                    .Where(i => OwnerName(i.Owner, context) != context.UserName && (wids.Length == 0 || wids.Contains(i.WId)) && (official.CategoryII <= 0 || i.SubClass == official.CategoryII))
                    .Select(i => new WaresWithTemplateInfo { waresInfo = ToWaresInfo(i, context) }).ToList();
                // Every kept item carries the same totals, e.g. 45 items at PageSize 20 give
                // RecordCount 45 and PageCount (45+19)/20 = 3. The divisor is at least 1.
                found.ForEach(w => { w.RecordCount = found.Count; w.PageCount = (found.Count + official.PageSize - 1) / Math.Max(official.PageSize, 1); });
                results["SEARCHAPPLYOFFICIAL"] = new GetOfficialRecommendedWaresListResponse
                {
                    WaresInfoListPage = wids.Length > 0 ? found : found.Skip((Math.Max(official.PageIndex, 1) - 1) * official.PageSize).Take(official.PageSize).ToList(),
                    PageCount = found.Count == 0 ? 0 : found[0].PageCount
                };
            }
        }

        /// <summary>HOTBRAND: the QueryBrandRecommandInfoListRequest of the ad ("Request") or brand ("REQUEST") control.</summary>
        public static void ApplyBrand(IDictionary<string, object> p)
        {
            // "Request" is tried first; "REQUEST" is used only when "Request" is missing or null.
            var brand = (p.GetValueOrDefault("Request", null) ?? p.GetValueOrDefault("REQUEST", null)) as QueryBrandRecommandInfoListRequest;
            if (brand != null)
            {
                p["mtype"] = brand.MType;
            }
        }

        public static void AddBrandResults(IDictionary<string, object> p, IDictionary<string, object> results, IEnumerable<BrandItem> brands)
        {
            var brand = (p.GetValueOrDefault("Request", null) ?? p.GetValueOrDefault("REQUEST", null)) as QueryBrandRecommandInfoListRequest;
            if (brand == null)
            {
                return;
            }
            var response = new QueryBrandRecommandInfoListResponse
            {
                BrandRecommandInfoList = (brands ?? Enumerable.Empty<BrandItem>()).Select(b => ToBrand(b, brand.MType)).ToList()
            };
            // Both keys get the same object, so either control finds it under its own spelling.
            // Each brand's Mtype comes from the request, not from the brand row.
            results["Response"] = response;
            results["RESPONSE"] = response;
        }

        public static BrandRecommandInfo ToBrand(BrandItem b, int mtype)
        {
            return new BrandRecommandInfo { Company = b.Company, UserName = b.UserName, ImageUrl = b.Image, Mtype = mtype };
        }

        /// <summary>
        /// Shows the current user as a name instead of an id and passes ShipFee through the shared
        /// ShipFee rule. TaobaoCategory is the default of TOPID's type when no level-one row
        /// matches SubClass.
        /// </summary>
        public static WaresInfo ToWaresInfo(ShopItem i, Context context)
        {
            return new WaresInfo
            {
                WaresId = i.WId, Title = i.Title, Owner = OwnerName(i.Owner, context), InPrice = i.InPrice, OutPrice = i.OutPrice, Stock = i.Num, ImageUrl = i.Image,
                Province = i.Province, City = i.City, ShipType = i.PostType, ShipFee = ShipFee(i.PostType, i.PostFee, i.TempName), Category = i.Cid, CategoryOne = i.SubClass, Description = i.Desc,
                // The Taobao category of the item's class, as the Taobao import maps it back.
                TaobaoCategory = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelOne.Where(r => r.ID == i.SubClass).Select(r => r.TOPID).FirstOrDefault()
            };
        }

        /// <summary>
        /// PageCount is a rounded-up division, e.g. total 45 at pageSize 20 gives 3, and total 0
        /// gives 0. pageSize must be positive, which AddSearchResults ensures.
        /// </summary>
        public static WaresSummaryInfo ToSummary(ShopItem i, Context context, int total, int pageSize)
        {
            return new WaresSummaryInfo
            {
                WaresId = i.WId,
                Title = i.Title,
                OwnerUserName = OwnerName(i.Owner, context),
                InPrice = i.InPrice,
                OutPrice = i.OutPrice,
                Stock = i.Num,
                ImageUrl = i.Image,
                Category = i.Cid,
                ShelvesStatus = i.Shelves,
                Examine = i.Examine,
                RecordCount = total,
                PageCount = (total + pageSize - 1) / pageSize
            };
        }

        public static WaresFullInfo ToFullInfo(ShopItem i, Context context)
        {
            var info = new WaresFullInfo
            {
                WaresId = i.WId,
                Title = i.Title,
                Description = i.Desc,
                InPrice = i.InPrice,
                OutPrice = i.OutPrice,
                Stock = i.Num,
                ImageUrl = i.Image,
                Province = i.Province,
                City = i.City,
                Scontact = i.SContact ?? string.Empty,
                ShipType = i.PostType,
                ShipFee = ShipFee(i.PostType, i.PostFee, i.TempName),
                Category = i.Cid,
                CategoryOne = i.SubClass,
                Owner = OwnerName(i.Owner, context),
                OuterId = i.WId
            };
            // SetFees must follow ShipFee, since it splits the "express|ems|post" string that
            // ShipFee builds.
            SetFees(info);
            return info;
        }

        /// <summary>The item that cn.fennonex.api.itemquery answered, as the QUERY callers read it.</summary>
        public static WaresFullInfo ToFullInfo(ItemQueryResponse r, Context context)
        {
            var info = new WaresFullInfo
            {
                WaresId = r.WId,
                Title = r.Title,
                Description = r.Desc,
                InPrice = r.InPrice,
                OutPrice = r.OutPrice,
                Stock = r.Num,
                ImageUrl = r.Image,
                Province = r.Province,
                City = r.City,
                Scontact = r.SContact ?? string.Empty,
                ShipType = r.PostType,
                ShipFee = ShipFee(r.PostType, r.PostFee, r.TempName),
                Category = r.Cid,
                CategoryOne = r.SubClass,
                Owner = OwnerName(r.Owner, context),
                OuterId = r.WId
            };
            SetFees(info);
            return info;
        }

        /// <summary>SHOP/ADD: the AddWaresRequest of the add screen ("ADD-REQUEST"), of the import ("waresInfo") or of the Taobao import ("wname").</summary>
        public static void ApplyAdd(IDictionary<string, object> p)
        {
            // The first of the three keys holding a non-null value decides. If that value is not
            // an AddWaresRequest, nothing is applied even when a later key holds one.
            var add = (p.GetValueOrDefault("ADD-REQUEST", null) ?? p.GetValueOrDefault("waresInfo", null) ?? p.GetValueOrDefault("wname", null)) as AddWaresRequest;
            if (add == null)
            {
                return;
            }
            ApplyWares(p, add.Title, add.Description, add.InPrice, add.OutPrice, add.Stock, add.ImageUrl, add.Province, add.City,
                add.Scontact, add.ShipType, add.ShipFee, add.Category, add.CategoryOne, add.WaresSkuList);
            // An add sends one number here: the first decimal found in ShipFee, e.g. "fee 12.50"
            // gives 12.50. Text without digits gives 0.
            p["post_fee"] = FirstNumber(add.ShipFee);
            p["tb_cid"] = Blank(add.TaobaoCategory) ?? "0";
            // The second and third category levels are sent together as "two:three", e.g. 5 and 7
            // give "5:7".
            p["impprops"] = string.Format("{0}:{1}", add.CategoryTwo, add.CategoryThree);
            // SKU property ids are joined with semicolons and cut to 20 characters; no SKUs gives
            // "0".
            p["saleprops"] = Cut(string.Join(";", (add.WaresSkuList ?? new List<WaresSkuInfo>()).Select(s => s.SkuPropId)), "0");
        }

        /// <summary>SHOP/UPDATE: the UpdateWaresRequest the edit dialog put under its key.</summary>
        public static void ApplyUpdate(IDictionary<string, object> p)
        {
            // The request is found by type under any key. If several values are
            // UpdateWaresRequest, the dictionary's enumeration order picks one.
            var update = p.Values.OfType<UpdateWaresRequest>().FirstOrDefault();
            if (update == null)
            {
                return;
            }
            ApplyWares(p, update.Title, update.Description, update.InPrice, update.OutPrice, update.Stock, update.ImageUrl, update.Province, update.City,
                update.Scontact, update.ShipType, update.ShipFee, update.Category, update.CategoryOne, update.WaresSkuList);
            p["wid"] = update.WaresId;
            // Unlike an add, the update sends ShipFee as it is, with "0" when it is empty.
            p["post_fee"] = Blank(update.ShipFee) ?? "0";
        }

        private static void ApplyWares(IDictionary<string, object> p, string title, string desc, decimal inPrice, decimal outPrice, int stock,
            string image, string province, string city, string contact, int shipType, string shipFee, int category, int categoryOne, List<WaresSkuInfo> skus)
        {
            skus = skus ?? new List<WaresSkuInfo>();
            p["title"] = title;
            p["desc"] = desc;
            p["inprice"] = inPrice;
            p["outprice"] = outPrice;
            // With SKUs, the stock is their sum and the stock argument is ignored, e.g. SKUs of 3
            // and 5 give 8.
            p["num"] = skus.Count > 0 ? skus.Sum(s => s.SkuStock) : stock;
            p["image"] = image;
            p["province"] = province;
            p["city"] = city;
            p["scontact"] = contact;
            p["cid"] = category;
            p["subclass"] = categoryOne;
            p["posttype"] = shipType;
            // Only ShipType 2 sends a template: ShipFee, which holds the template id, cut to 10
            // characters. Other types send an empty name.
            p["tempname"] = shipType == 2 ? Cut(shipFee, string.Empty, 10) : string.Empty;
            p["temptype"] = shipType;
            // The first and second sale properties of the SKUs become color and size, each cut to
            // 20 characters, or "-" when none is set.
            p["color"] = Cut(PropValues(skus, 0), "-");
            p["size"] = Cut(PropValues(skus, 1), "-");
        }

        /// <summary>The values of the n-th sale property of the SKUs (pid:vid:name:value;...), joined by commas.</summary>
        private static string PropValues(IEnumerable<WaresSkuInfo> skus, int n)
        {
            // Each SKU's SkuPropNameValue is split on ';', the n-th part is split on ':', and the
            // fourth field is kept. For example, "1:2:color:red;3:4:size:L" and
            // "1:5:color:blue;3:4:size:L" give "red,blue" for n 0 and "L" for n 1.
            return string.Join(",", skus.Select(s => (s.SkuPropNameValue ?? string.Empty).Split(';'))
                .Where(parts => parts.Length > n).Select(parts => parts[n].Split(':'))
                .Where(parts => parts.Length > 3 && parts[3].Length > 0).Select(parts => parts[3]).Distinct());
        }

        /// <summary>ShipType 1 carries the express, EMS and post fees in ShipFee ("express|ems|post").</summary>
        private static void SetFees(WaresFullInfo info)
        {
            // Other ship types, or a null fee, leave the three fee fields untouched.
            if (info.ShipType != 1 || info.ShipFee == null)
            {
                return;
            }
            // For example, "10|15|8" gives express 10, EMS 15 and post 8; a missing or non-numeric
            // part gives 0.
            string[] fees = info.ShipFee.Split('|');
            info.ExpressFee = Number(fees, 0);
            info.EmsFee = Number(fees, 1);
            info.PostFee = Number(fees, 2);
        }

        /// <summary>
        /// ShipFee as the screens split it: ShipType 2 gives the template id (tempname), ShipType 1 the fees
        /// "express|ems|post" (an add sends one fee, which then stands for all three).
        /// </summary>
        private static string ShipFee(int postType, string postFee, string tempName)
        {
            // ShipType 2 shows the template id. ShipType 1 with a single fee repeats it, e.g. "10"
            // becomes "10|10|10". Everything else passes postFee unchanged.
            return postType == 2 ? tempName : postType == 1 && postFee != null && !postFee.Contains("|") ? string.Join("|", postFee, postFee, postFee) : postFee;
        }

        private static decimal Number(string[] values, int index)
        {
            decimal value;
            // Invariant culture with NumberStyles.Number accepts a sign, a dot and thousands
            // separators in any locale.
            return values.Length > index && decimal.TryParse(values[index], NumberStyles.Number, CultureInfo.InvariantCulture, out value) ? value : 0M;
        }

        private static decimal FirstNumber(string text)
        {
            // The pattern takes no sign, so "-5" gives 5.
            Match m = Regex.Match(text ?? string.Empty, @"\d+(\.\d+)?");
            return m.Success ? decimal.Parse(m.Value, CultureInfo.InvariantCulture) : 0M;
        }

        private static string OwnerName(string owner, Context context)
        {
            // Only the logged-on user's id is replaced by a name; other owners keep the value the
            // server sent.
            return owner != null && owner == context.UserId ? context.UserName : owner;
        }

        private static string Blank(string value)
        {
            return string.IsNullOrEmpty(value) ? null : value;
        }

        private static string Cut(string value, string empty, int max = 20)
        {
            // Keeps at most max characters, 20 by default, and returns the given fallback for null
            // or empty input.
            return string.IsNullOrEmpty(value) ? empty : value.Length > max ? value.Substring(0, max) : value;
        }
    }
}
