/*
 * Publishes shop items to Taobao through the TOP API and turns Taobao items into AddWaresRequest
 * objects for the local ware store. Publishing copies an Item into an ItemAddRequest, adds freight
 * and optional SKU fields, and reports failure through an out message. The checkTemplate overloads
 * list the session's delivery templates and look one up by name. On a match they store its id in
 * item.PostageId and call Item_Add; with no match they hand off to top_template_add. The
 * conversion methods walk the cached category tables in StaticFieldsFactory and apply a price rule
 * chosen by sign. Every TOP call creates its own client and passes the caller's session string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Top.Api.Request;
using Top.Api.Response;
using Top.Api;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using cn.fennonex.desktop.fenxiao.service.model.stat.shop;
using Top.Api.Domain;
using cn.fennonex.desktop.fenxiao.service.model.shop;
using cn.fennonex.desktop.fenxiao.service.utils;
using FennoNex.Material.DomainModule.Wares;
using FennoNex.Material.ServiceDataContract.Wares;

namespace cn.fennonex.desktop.fenxiao.common.tbapihelper
{
    public partial class top_item_add
    {
        /// <summary>
        /// Returns true when TOP accepts the item and sets errmessage to the empty string. Returns
        /// false with the sub-error and error text when the response is an error. Exceptions from
        /// parsing or from the client are not caught here and reach the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Item_Add(Item shop, int post_type, String tbsession, out String errmessage)
        {
            // A new client is built on every call from the gateway URL in GlobalParameters, so no
            // client state is shared between calls.
            ITopClient client = new DefaultTopClient(GlobalParameters.TAOBAO_API_URL, "YOUR_APP_KEY", "YOUR_APP_SECRET");
            ItemAddRequest req = new ItemAddRequest();
            // Cid is a string on Item and is parsed here, so a non-numeric or empty Cid throws
            // before any request is sent.
            req.Cid = long.Parse(shop.Cid);
            req.Props = shop.Props;
            req.InputPids = shop.InputPids;
            req.InputStr = shop.InputStr;
            req.PropertyAlias = shop.PropertyAlias;
            req.Propnames = shop.PropsName;
            req.Title = shop.Title;
             req.Desc = shop.Desc;
            req.Price = shop.Price;
            // Location must be non-null, because both city and state are read from it directly.
            req.LocationCity = shop.Location.City;
            req.LocationState = shop.Location.State;
            req.Num = shop.Num;
            req.PicPath = shop.PicUrl;
            req.OuterId = shop.OuterId;
            // These three values are fixed. Every item sent here goes out as new and fixed-price
            // with approve status instock, whatever the source item says.
            req.StuffStatus = "new";
            req.Type = "fixed";
            req.ApproveStatus = "instock";
            // post_type picks the freight mode: 1 is buyer pays with explicit fees, 2 is buyer
            // pays through the template in PostageId, 3 is seller pays. Any other value sets no
            // freight field at all.
            switch (post_type)
            {
                case 1:
                    {

                        req.FreightPayer = "buyer";
                        // An empty fee or one below 0.01 is sent as "0.00". For example, "0.005"
                        // becomes "0.00" and "12" is passed through as "12". A non-numeric fee
                        // makes double.Parse throw.
                        req.PostFee = string.IsNullOrEmpty(shop.PostFee) || double.Parse(shop.PostFee) < 0.01 ? "0.00" : shop.PostFee;
                        req.ExpressFee = string.IsNullOrEmpty(shop.ExpressFee) || double.Parse(shop.ExpressFee) < 0.01 ? "0.00" : shop.ExpressFee;
                        req.EmsFee = string.IsNullOrEmpty(shop.EmsFee) || double.Parse(shop.EmsFee) < 0.01 ? "0.00" : shop.EmsFee;
                    }
                    break;
                case 2:
                    {
                        req.FreightPayer = "buyer";
                        // PostageId must already hold a template id. checkTemplate sets it just
                        // before calling here.
                        req.PostageId = shop.PostageId;
                    }
                    break;
                case 3:
                    {
                        req.FreightPayer = "seller";
                    }
                    break;
            }
            // The four SKU lists are sent as parallel comma-separated strings, so position i in
            // each list belongs to the same SKU.
            String skuPropertiesStr = "";
            String skuQuantitiesStr = "";
            String skuPricesStr = "";
            String skuOuterIdsStr = "";
            if (shop.Skus != null && shop.Skus.Count > 0)
            {

                for (int i = 0; i < shop.Skus.Count; i++)
                {
                    // Each value gets a trailing comma. For two SKUs with quantities 5 and 3 this
                    // gives "5,3," before trimming.
                    skuPropertiesStr = skuPropertiesStr + shop.Skus[i].Properties + ",";
                    skuQuantitiesStr = skuQuantitiesStr + shop.Skus[i].Quantity + ",";
                    skuPricesStr = skuPricesStr + shop.Skus[i].Price + ",";
                    // The outer-id list is filled from each SKU's SkuId.
                    skuOuterIdsStr = skuOuterIdsStr + shop.Skus[i].SkuId.ToString() + ",";
                }


                // Drops the final comma. The enclosing Count > 0 check keeps the string non-empty,
                // so Substring never gets a negative length.
                req.SkuProperties = skuPropertiesStr.Substring(0, skuPropertiesStr.Length - 1);
                req.SkuQuantities = skuQuantitiesStr.Substring(0, skuQuantitiesStr.Length - 1);
                req.SkuPrices = skuPricesStr.Substring(0, skuPricesStr.Length - 1);
                req.SkuOuterIds = skuOuterIdsStr.Substring(0, skuOuterIdsStr.Length - 1);
            }

            // tbsession is the user's session key. Without a valid one TOP answers with an error
            // response, and the method returns false.
            ItemAddResponse response = client.Execute(req, tbsession);
            if (response.IsError)
            {
               // The sub-error comes first because it usually holds the more specific reason, and
               // CRLF separates the two parts for display.
               errmessage= response.SubErrMsg + "\r\n"+ response.ErrMsg;
                return false;
            }
            errmessage = "";
            return true;
        }
        /// <summary>
        /// Builds the same request as the other overload, with the same fixed values and freight
        /// rules, but sets no SKU fields. The response is handled the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Item_Add(Item shop, int post_type, String tbsession, out String errmessage,List<string> skulist)
        {
            ITopClient client = new DefaultTopClient(GlobalParameters.TAOBAO_API_URL, "YOUR_APP_KEY", "YOUR_APP_SECRET");
            ItemAddRequest req = new ItemAddRequest();
            req.Cid = long.Parse(shop.Cid);
            req.Props = shop.Props;
            req.InputPids = shop.InputPids;
            req.InputStr = shop.InputStr;
            req.PropertyAlias = shop.PropertyAlias;
            req.Propnames = shop.PropsName;
            req.Title = shop.Title;
            req.Desc = shop.Desc;
            req.Price = shop.Price;
            req.LocationCity = shop.Location.City;
            req.LocationState = shop.Location.State;
            req.Num = shop.Num;
            req.PicPath = shop.PicUrl;
            req.OuterId = shop.OuterId;
            req.StuffStatus = "new";
            req.Type = "fixed";
            req.ApproveStatus = "instock";

            switch (post_type)
            {
                case 1:
                    {

                        req.FreightPayer = "buyer";
                        req.PostFee = string.IsNullOrEmpty(shop.PostFee) || double.Parse(shop.PostFee) < 0.01 ? "0.00" : shop.PostFee;
                        req.ExpressFee = string.IsNullOrEmpty(shop.ExpressFee) || double.Parse(shop.ExpressFee) < 0.01 ? "0.00" : shop.ExpressFee;
                        req.EmsFee = string.IsNullOrEmpty(shop.EmsFee) || double.Parse(shop.EmsFee) < 0.01 ? "0.00" : shop.EmsFee;
                    }
                    break;
                case 2:
                    {
                        req.FreightPayer = "buyer";
                        req.PostageId = shop.PostageId;
                    }
                    break;
                case 3:
                    {
                        req.FreightPayer = "seller";
                    }
                    break;
            }
          

            ItemAddResponse response = client.Execute(req, tbsession);
            if (response.IsError)
            {
                errmessage = response.SubErrMsg + "\r\n" + response.ErrMsg;
                return false;
            }
            errmessage = "";
            return true;
        }

        /// <summary>
        /// Resolves a delivery template by name and then publishes the item. The service-model
        /// template is first converted into the domain TemplateWithDetailsInfo so the add-template
        /// path gets the same type as the other overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool checkTemplate(cn.fennonex.desktop.fenxiao.service.model.shop.TemplateItem template, String tbsession, String city, Item item, int posttype, out String message)
        {
            FennoNex.Material.DomainModule.Template.TemplateWithDetailsInfo twd = new FennoNex.Material.DomainModule.Template.TemplateWithDetailsInfo();
            FennoNex.Material.DomainModule.Template.TemplateInfo info = new FennoNex.Material.DomainModule.Template.TemplateInfo();
            List<FennoNex.Material.DomainModule.Template.TemplateDetailsInfo> model_list = new List<FennoNex.Material.DomainModule.Template.TemplateDetailsInfo>();
            twd.Name = template.TempName;
            twd.Tid = template.TempId;
            twd.Source = template.TempSource;
            twd.Valuation = template.TempValuation;
            // Each service-model detail row becomes one domain detail row, in the same order.
            foreach (cn.fennonex.desktop.fenxiao.service.model.shop.TemplateInfo td in template.TemplateInfoList)
            {
                FennoNex.Material.DomainModule.Template.TemplateDetailsInfo model = new FennoNex.Material.DomainModule.Template.TemplateDetailsInfo();
                // The fees are converted to decimal through their string form, so the value must
                // format as a number decimal.Parse accepts.
                model.Add_fee = decimal.Parse(td.Add_fee.ToString());
                model.Add_standard = td.AddStandardString;
                model.Destination = td.Destination;
                model.Service_type = td.Service_type;
                model.Start_fee = decimal.Parse(td.Staret_fee.ToString());
                model.Start_standard = td.StartStandardString;
                model_list.Add(model);
            }
          twd.TemplateDetailList=model_list;
            ITopClient client = new DefaultTopClient(GlobalParameters.TAOBAO_API_URL, "YOUR_APP_KEY", "YOUR_APP_SECRET");
            DeliveryTemplatesGetRequest req = new DeliveryTemplatesGetRequest();
            // Only template_id and name are requested, which is all the name lookup below needs.
            req.Fields = "template_id,name";
            DeliveryTemplatesGetResponse rsp = client.Execute(req, tbsession);
            if (!rsp.IsError)
            {
                List<Top.Api.Domain.DeliveryTemplate> list = rsp.DeliveryTemplates;
                long templateID = 0;
                if (template != null)
                {
                    // The search stops at the first template whose name matches exactly.
                    // string.Equals is case-sensitive, so "Default" does not match "default".
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (template.TempName.Equals(list[i].Name))
                        {
                            templateID = list[i].TemplateId;
                            break;
                        }
                    }
                }
                // A templateID of 0 means no name matched, so the template is created through
                // top_template_add, which also receives the item and post type. The message set
                // just before is overwritten by that call's out argument.
                if (templateID == 0 && template != null)
                {
                    string mes = "";
                    message = mes;
                    return top_template_add(twd, tbsession, city, item, posttype, out message);
                }
                else
                {
                    // With a null template, templateID stays 0. The item is then published with
                    // PostageId 0.
                    item.PostageId = templateID;

                    string mes = "";
                   
                    bool re = Item_Add(item, posttype, tbsession, out  mes);
                    message = mes;
                    return re;
                }
            }
            else
            {
              
                // When the template listing fails, the method returns false with an empty message,
                // so the caller cannot tell this failure apart by its text.
                message = "";
                return false;
            }
        }
        /// <summary>
        /// Works the same way as the overload above, but takes a domain template directly, so no
        /// conversion step is needed before the name lookup.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool checkTemplate(FennoNex.Material.DomainModule.Template.TemplateWithDetailsInfo template, String tbsession, String city, Item item, int posttype, out String message)
        {
            ITopClient client = new DefaultTopClient(GlobalParameters.TAOBAO_API_URL, "YOUR_APP_KEY", "YOUR_APP_SECRET");
            DeliveryTemplatesGetRequest req = new DeliveryTemplatesGetRequest();
            req.Fields = "template_id,name";
            DeliveryTemplatesGetResponse rsp = client.Execute(req,tbsession);
            if (!rsp.IsError)
            {
                List<Top.Api.Domain.DeliveryTemplate> list = rsp.DeliveryTemplates;
                long templateID = 0;
                if (template != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        // The match is exact and case-sensitive, and the first match wins, as in
                        // the other overload.
                        if (template.Name.Equals(list[i].Name))
                        {
                            templateID = list[i].TemplateId;
                            break;
                        }
                    }
                }
                if (templateID == 0 && template != null)
                {
                    string mes="";
                    message = mes;
                 return   top_template_add(template,tbsession, city, item, posttype,out message);
                }
                else
                {
                    // Writing PostageId here matters because Item_Add reads it only when posttype
                    // is 2.
                    item.PostageId = templateID;

                    string mes = "";
                    bool re = Item_Add(item, posttype, tbsession,out  mes);
                    message = mes;
                    return re;
                }

            }
            else
            {
               message="";
               return false;
            }
        }

        /// <summary>
        /// Converts a Taobao item into a request for the local ware store. Token, user name, owner
        /// and contact all come from the current business context, so a user must be logged in.
        /// sign chooses how inprice adjusts prices: 1 multiplies and any other value subtracts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AddWaresRequest downTbShop(Item wareinfo,int sign,decimal inprice)
        {
            AddWaresRequest wares=new AddWaresRequest();
            wares.Token = BusinessEngine.Default.CurrentContext.Token;
            wares.UserName = BusinessEngine.Default.CurrentContext.UserName;

            //====商品类目
           var topClassRow =StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelThree.ToList().Find(item => item.TOPID == wareinfo.Cid);
            // Cid is looked up from the deepest local category level upward. A hit at level three
            // fills CategoryThree and then each parent in turn. A parent is set only when its row
            // exists in the next table up.
            if (topClassRow != null)
            {
                wares.CategoryThree = topClassRow.ID;
                var test = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelTwo.ToList().Find(item => item.ID == topClassRow.LevelTwoID);
                if (test != null)
                {
                    wares.CategoryTwo = topClassRow.LevelTwoID;
                    var twoSum = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelOne.ToList().Find(item => item.ID == test.LevelOneID);
                    if (twoSum != null)
                    {
                        wares.CategoryOne = test.LevelOneID;
                        var twoClassRow = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevel.ToList().Find(item => item.ID == twoSum.LevelID);
                        if (twoClassRow != null)
                        {
                            wares.Category = twoSum.LevelID;
                        }
                    }
                }
            }
            else
            {
                // With no level-three match, CategoryThree is 0 and the same Cid is tried at level
                // two. For example, a Cid found only at level two gives CategoryThree 0 and
                // CategoryTwo equal to that row's ID. CategoryOne and Category are then filled
                // through its parents.
                wares.CategoryThree = 0;
                var threeClassRow = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelTwo.ToList().Find(item => item.TOPID == wareinfo.Cid);
                if (threeClassRow != null)
                {
                    wares.CategoryTwo = threeClassRow.ID;
                    var twoSum = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelOne.ToList().Find(item => item.ID == threeClassRow.LevelOneID);
                    if (twoSum != null)
                    {
                        wares.CategoryOne = threeClassRow.LevelOneID;
                        var tClassRow = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevel.ToList().Find(item => item.ID == twoSum.LevelID);
                        if (tClassRow != null)
                        {
                            wares.Category = twoSum.LevelID;
                        }
                    }
                }
                else
                {
                    // The level-one fallback works the same way, one level higher.
                    wares.CategoryTwo = 0;
                    var twoClassRow = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelOne.ToList().Find(item => item.TOPID == wareinfo.Cid);
                    if (twoClassRow != null)
                    {
                        wares.CategoryOne = twoClassRow.ID;
                        var tClassRow = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevel.ToList().Find(item => item.ID == twoClassRow.LevelID);
                        if (tClassRow != null)
                        {
                            wares.Category = twoClassRow.LevelID;
                        }
                    }
                    else
                    {
                        wares.CategoryOne = 0;
                        // As a last resort Cid is compared with the top-level row's own ID rather
                        // than a TOPID. If nothing matches, Category is left unset.
                        var tClassRow = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevel.ToList().Find(item => item.ID.ToString() == wareinfo.Cid);
                        if (tClassRow != null)
                        {
                            wares.Category = tClassRow.ID;
                        }
                    }
                }
            }
            wares.OuterId = wareinfo.OuterId;
            // Price must be a decimal string, or decimal.Parse throws.
            wares.OutPrice = decimal.Parse(wareinfo.Price);
            // The explicit cast to int does not range-check in the default unchecked context.
            wares.Stock = (int)wareinfo.Num;
            wares.Owner = BusinessEngine.Default.CurrentContext.UserName;
            wares.Title = wareinfo.Title;
            // Desc must be non-null. It is cut to at most 30000 characters, so a 35000-character
            // description keeps only its first 30000.
            wares.Description = wareinfo.Desc.Length > 30000 ? wareinfo.Desc.Substring(0, 30000) : wareinfo.Desc;
            // Only the part from the last slash on is kept, slash included. "img/a.jpg" becomes
            // "/a.jpg", and an empty URL becomes "".
            wares.ImageUrl = string.IsNullOrEmpty(wareinfo.PicUrl) ? "" : wareinfo.PicUrl.Substring(wareinfo.PicUrl.LastIndexOf("/"));
            wares.Province = wareinfo.Location.State;
            wares.City = wareinfo.Location.City;

            // FreightPayer must be non-null. "seller" maps to ShipType 3, as post_type 3 does in
            // Item_Add.
            if (wareinfo.FreightPayer.Equals("seller"))
            {
                wares.ShipType = 3;
            }
            if (wareinfo.FreightPayer.Equals("buyer"))
            {
                // For a buyer-paid item, PostageId 0 means explicit fees. ShipType 1 stores them
                // as "express;ems;post", for example "10;20;8". A non-zero PostageId stores the
                // template id under ShipType 2.
                if (wareinfo.PostageId == 0)
                {
                    wares.ShipType = 1;
                    wares.ShipFee = string.Format("{0};{1};{2}", wareinfo.ExpressFee, wareinfo.EmsFee, wareinfo.PostFee);
                }
                else
                {
                    wares.ShipType = 2;
                    wares.ShipFee = wareinfo.PostageId.ToString();
                }

            }
           
            wares.TaobaoCategory = wareinfo.Cid;
            wares.PropIdStrs = wareinfo.Props;
            wares.PropNameValueStrs = wareinfo.PropsName;
            wares.InputPropIdStrs = wareinfo.InputPids;
            wares.InputPropStrs = wareinfo.InputStr;
            wares.InputPropAliasStrs = wareinfo.PropertyAlias;
            // The contact is the current user's Taobao name with a fixed suffix appended.
            wares.Scontact = BusinessEngine.Default.CurrentContext.User.TaobaoName + "(淘宝)";

            List<WaresSkuInfo> wares_sku_list = new List<WaresSkuInfo>();
            // Skus must be non-null here, because its Count is read without a check.
            for (int i = 0; i < wareinfo.Skus.Count; i++)
            {
                WaresSkuInfo wares_sku = new WaresSkuInfo();
                if (sign == 1)
                {
                    // With sign 1, inprice acts as a multiplier. A SKU price of 100 with inprice
                    // 0.8 gives 80.
                    wares_sku.SkuPrice = decimal.Parse(wareinfo.Skus[i].Price) * inprice;
                }
                else
                {
                    // Otherwise inprice is subtracted, but only when it is at most half the SKU
                    // price. Price 100 with inprice 30 gives 70. Price 100 with inprice 60 keeps
                    // 100.
                    if (decimal.Parse(wareinfo.Skus[i].Price) - inprice >= 0 && inprice <= (decimal.Parse(wareinfo.Skus[i].Price) / 2))
                    {
                        wares_sku.SkuPrice = decimal.Parse(wareinfo.Skus[i].Price) - inprice;
                    }
                    else
                    {
                        wares_sku.SkuPrice = decimal.Parse(wareinfo.Skus[i].Price);
                    }

                }
                wares_sku.SkuPropId = wareinfo.Skus[i].Properties.ToString();
                wares_sku.SkuPropNameValue = wareinfo.Skus[i].PropertiesName;
                // Quantity goes through its string form, so a value outside int range makes
                // int.Parse throw rather than wrap.
                wares_sku.SkuStock = int.Parse(wareinfo.Skus[i].Quantity.ToString());
                wares_sku_list.Add(wares_sku);
            }
            if (sign == 1)
            {
                // The item-level InPrice uses the same sign rule as the SKU prices, applied to the
                // item's own Price.
                wares.InPrice = decimal.Parse(wareinfo.Price) * inprice;
            }
            else
            {
                // This test is stricter than the SKU one: the difference must be above zero. When
                // it fails, InPrice keeps the original price, as a SKU does.
                if ((decimal.Parse(wareinfo.Price)-inprice) > 0 && (decimal.Parse(wareinfo.Price)/2)>=inprice)
                {
                    wares.InPrice = decimal.Parse(wareinfo.Price)-inprice;
                }
                else
                {
                    wares.InPrice = decimal.Parse(wareinfo.Price);
                }
            }
            wares.WaresSkuList = wares_sku_list;
            // The Taobao numeric id is kept as a string to link the new ware back to its source
            // item.
            wares.TaobaoWaresId = wareinfo.NumIid.ToString();

            return wares;
        }

        /// <summary>
        /// Builds the same ware request as downTbShop, including freight, properties, SKUs and
        /// InPrice, for items read from a CSV. It sets no category fields, OuterId, Owner or Title,
        /// and the contact is the bare Taobao name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AddWaresRequest ImportCsvShoop(Item wareinfo, int sign, decimal inprice)
        {


            AddWaresRequest wares = new AddWaresRequest();
            wares.Token = BusinessEngine.Default.CurrentContext.Token;
            wares.UserName = BusinessEngine.Default.CurrentContext.UserName;

            wares.OutPrice = decimal.Parse(wareinfo.Price);
            // Num goes through its string form, so a value outside int range makes int.Parse
            // throw.
            wares.Stock = int.Parse(wareinfo.Num.ToString());
           wares.Description = wareinfo.Desc.Length > 30000 ? wareinfo.Desc.Substring(0, 30000) : wareinfo.Desc;
            // PicUrl must be non-null and contain a slash. With no slash, LastIndexOf returns -1
            // and Substring throws.
            wares.ImageUrl = wareinfo.PicUrl.Substring(wareinfo.PicUrl.LastIndexOf("/"));
            wares.Province = wareinfo.Location.State;
            wares.City = wareinfo.Location.City;

            // FreightPayer must be non-null. The ShipType mapping is the same as in downTbShop.
            if (wareinfo.FreightPayer.Equals("seller"))
            {
                wares.ShipType = 3;
            }
            if (wareinfo.FreightPayer.Equals("buyer"))
            {
                if (wareinfo.PostageId == 0)
                {
                    wares.ShipType = 1;
                    wares.ShipFee = string.Format("{0};{1};{2}", wareinfo.ExpressFee, wareinfo.EmsFee, wareinfo.PostFee);
                }
                else
                {
                    wares.ShipType = 2;
                    wares.ShipFee = wareinfo.PostageId.ToString();
                }

            }

            wares.TaobaoCategory = wareinfo.Cid;
            wares.PropIdStrs = wareinfo.Props;
            wares.PropNameValueStrs = wareinfo.PropsName;
            wares.InputPropIdStrs = wareinfo.InputPids;
            wares.InputPropStrs = wareinfo.InputStr;
            wares.InputPropAliasStrs = wareinfo.PropertyAlias;
            wares.Scontact = BusinessEngine.Default.CurrentContext.User.TaobaoName;

            List<WaresSkuInfo> wares_sku_list = new List<WaresSkuInfo>();
            for (int i = 0; i < wareinfo.Skus.Count; i++)
            {
                WaresSkuInfo wares_sku = new WaresSkuInfo();
                // The pricing rules are the same as in downTbShop. sign 1 multiplies, and any
                // other value subtracts inprice when it is at most half the price.
                if (sign == 1)
                {
                    wares_sku.SkuPrice = decimal.Parse(wareinfo.Skus[i].Price) * inprice;
                }
                else
                {
                    if (decimal.Parse(wareinfo.Skus[i].Price) - inprice >= 0 && inprice <= (decimal.Parse(wareinfo.Skus[i].Price) / 2))
                    {
                        wares_sku.SkuPrice = decimal.Parse(wareinfo.Skus[i].Price) - inprice;
                    }
                    else
                    {
                        wares_sku.SkuPrice = decimal.Parse(wareinfo.Skus[i].Price);
                    }

                }
                wares_sku.SkuPropId = wareinfo.Skus[i].Properties.ToString();
                wares_sku.SkuPropNameValue = wareinfo.Skus[i].PropertiesName;
                wares_sku.SkuStock = int.Parse(wareinfo.Skus[i].Quantity.ToString());
                wares_sku_list.Add(wares_sku);
            }
            // With sign other than 1, InPrice needs the difference to be above zero and inprice at
            // most half the price. Otherwise the original price is kept.
            if (sign == 1)
            {
                wares.InPrice = decimal.Parse(wareinfo.Price) * inprice;
            }
            else
            {
                if ((decimal.Parse(wareinfo.Price) - inprice) > 0 && (decimal.Parse(wareinfo.Price) / 2) >= inprice)
                {
                    wares.InPrice = decimal.Parse(wareinfo.Price) - inprice;
                }
                else
                {
                    wares.InPrice = decimal.Parse(wareinfo.Price);
                }
            }
            wares.WaresSkuList = wares_sku_list;
            wares.TaobaoWaresId = wareinfo.NumIid.ToString();

            return wares;
        }

        /// <summary>
        /// Runs only the category walk from downTbShop on a raw Taobao category id. It returns a
        /// request in which the category fields and the defaults of a new AddWaresRequest are the
        /// only values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AddWaresRequest MarryCategory(string TaobaoCategory)
        {


            AddWaresRequest wares = new AddWaresRequest();

            //====商品类目
            var topClassRow = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelThree.ToList().Find(item => item.TOPID == TaobaoCategory);
            if (topClassRow != null)
            {
                wares.CategoryThree = topClassRow.ID;
                var test = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelTwo.ToList().Find(item => item.ID == topClassRow.LevelTwoID);
                if (test != null)
                {
                    wares.CategoryTwo = topClassRow.LevelTwoID;
                    var twoSum = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelOne.ToList().Find(item => item.ID == test.LevelOneID);
                    if (twoSum != null)
                    {
                        wares.CategoryOne = test.LevelOneID;
                        var twoClassRow = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevel.ToList().Find(item => item.ID == twoSum.LevelID);
                        if (twoClassRow != null)
                        {
                            wares.Category = twoSum.LevelID;
                        }
                    }
                }
            }
            else
            {
                // With no level-three match, CategoryThree is 0 and the id is tried at level two.
                // Each parent level is filled only when its row exists.
                wares.CategoryThree = 0;
                var threeClassRow = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelTwo.ToList().Find(item => item.TOPID == TaobaoCategory);
                if (threeClassRow != null)
                {
                    wares.CategoryTwo = threeClassRow.ID;
                    var twoSum = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelOne.ToList().Find(item => item.ID == threeClassRow.LevelOneID);
                    if (twoSum != null)
                    {
                        wares.CategoryOne = threeClassRow.LevelOneID;
                        var tClassRow = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevel.ToList().Find(item => item.ID == twoSum.LevelID);
                        if (tClassRow != null)
                        {
                            wares.Category = twoSum.LevelID;
                        }
                    }
                }
                else
                {
                    // With no level-two match, CategoryTwo is 0 and the id is tried at level one,
                    // whose parent gives Category.
                    wares.CategoryTwo = 0;
                    var twoClassRow = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelOne.ToList().Find(item => item.TOPID == TaobaoCategory);
                    if (twoClassRow != null)
                    {
                        wares.CategoryOne = twoClassRow.ID;
                        var tClassRow = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevel.ToList().Find(item => item.ID == twoClassRow.LevelID);
                        if (tClassRow != null)
                        {
                            wares.Category = twoClassRow.LevelID;
                        }
                    }
                    else
                    {
                        wares.CategoryOne = 0;
                        // The top level is matched on its own ID in string form, not on a TOPID.
                        var tClassRow = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevel.ToList().Find(item => item.ID.ToString() == TaobaoCategory);
                        if (tClassRow != null)
                        {
                            wares.Category = tClassRow.ID;
                        }
                    }
                }
            }

            return wares;

        }

        /// <summary>
        /// 淘宝订单查询
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TradesSoldGetResponse getTaobaoTrade(string status, int pageNo, int pageSize, DateTime startCreated, DateTime endCreated, String tbsession)
        {
            // A new client is created for this call, as in the other methods, using the same
            // gateway URL.
            ITopClient client = new DefaultTopClient(GlobalParameters.TAOBAO_API_URL, "YOUR_APP_KEY", "YOUR_APP_SECRET");
            TradesSoldGetRequest req = new TradesSoldGetRequest();
            // This list sets which trade and order fields TOP fills in each returned trade. Any
            // field left out of it comes back empty.
            req.Fields = "adjust_fee,after_sale_id,alipay_id,alipay_no,available_confirm_fee,has_yfx,buyer_email,buyer_message,buyer_alipay_no,buyer_area,buyer_nick,buyer_flag,buyer_rate,buyer_message,cod_fee,cod_status,commission_fee,consign_time,cross_bondedness,created,discount_fee,discount_name,discount_fee,e_coupons_infos,end_time,guarantee_fee,has_buyer_message,has_postfee,int_cost,invoice_id,invoice_id,invoice_type,invoice_status,invoice_time,invoice_title,invoice_buyer_area,invoice_buyer_memo,invoice_seller_memo,invoice_serial_no,invoice_sum,invoice_taxpayer_identification_no,invoice_content,integral,is_part_consign,party_ID,pay_time,payment,pay_no,pic_path,post_fee,receiver_name,receiver_state,receiver_city,receiver_district,receiver_address,receiver_zip,receiver_mobile,receiver_phone,received_payment,refund_fee,refund_status,seller_can_rate,modified,modified,service_orders,service_status,service_autodelivery,shipping_type,status,tid,timeout_action_time,timeout_action_time,title,total_fee,cart_order_ids,track_id_list,trial_commission_rate,orders.oid,orders.alipay_no,orders.adjust_fee,orders.attribute,orders.commission_fee,orders.commission_rate,orders.consign_time,orders.auto_confirm_time,orders.order_tax_fee,orders.total_tax_fee,orders.lg_logistics_status,orders.sold_quantity,orders.cid,orders.num,orders.num_iid,orders.price,orders.item_meal_id,orders.payment,orders.outer_sku_id,orders.outer_sku_id,orders.outer_iid,orders.pic_path,orders.refund_status,orders.seller_nick,orders.buyer_nick,orders.refund_id,orders.seller_rate,orders.buyer_rate,orders.seller_type,orders.shipping_type,orders.sku_id,orders.total_fee,orders.est_con_time,orders.order_from,orders.seller_from,orders.logistics_company_name,orders.invoice_no,orders.sku_properties_name,orders.is_oversold,orders.is_overseas,orders.shipping_type,orders.buyer_payment,complaint_status,global_order_status";
            // status filters the trades by state. startCreated and endCreated bound their creation
            // time.
            req.Status = status;
            req.PageSize = 20;
            req.PageNo = pageNo;
            req.StartCreated = startCreated;
            req.EndCreated = endCreated;
            // The raw response is returned without checking IsError, so callers must inspect it
            // themselves.
            TradesSoldGetResponse response = client.Execute(req, tbsession);
            return response;
        }
    }
}
