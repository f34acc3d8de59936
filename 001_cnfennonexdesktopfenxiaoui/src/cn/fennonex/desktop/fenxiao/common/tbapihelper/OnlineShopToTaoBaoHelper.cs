/*
 * Converts a stored ware's waresInfo into a Top.Api Item for upload, and drives a WPF progress bar
 * during that upload. setVal copies categories, properties, title, description, price, location,
 * stock, image, fees and SKUs, with CheckForm limiting title and description length and rewriting
 * description images using the visitor id and session. The progress helpers run in order:
 * InitAndShowUploadProcess, then SetCurrentUploadProcess per step, then HideUploadProcess.
 */
using System;
using System.Collections.Generic;
using FennoNex.Material.DomainModule.Wares;
using Top.Api.Domain;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
namespace cn.fennonex.desktop.fenxiao.common.tbapihelper
{
    public class OnlineShopToTaoBaoHelper
    {
        public static Item setVal(WaresWithTemplateInfo shopitem, string top_visitorId, string top_session)
        {
            Item item = new Item();
            Location l = new Location();            

            //基础信息
            item.Cid = shopitem.waresInfo.TaobaoCategory;
            item.Props = shopitem.waresInfo.PropIdStrs;

            item.InputPids = shopitem.waresInfo.InputPropIdStrs;
            item.InputStr = shopitem.waresInfo.InputPropStrs;
            item.PropertyAlias = shopitem.waresInfo.InputPropAliasStrs;
            item.PropsName = shopitem.waresInfo.PropNameValueStrs;

            int titleNumber = 0;
            // Title is trimmed before the check, so a null Title throws here.
            item.Title = CheckForm.checkStr(shopitem.waresInfo.Title.Trim(), 60, out titleNumber);
            // The prefix is added only when titleNumber from checkStr is below 54.
            if (titleNumber < 54) item.Title = "真真真！ " + item.Title;

            //描述组装
            item.Desc = CheckForm.checkStr(shopitem.waresInfo.Description, 24999);
            // The title passed to GetImagePath already includes any prefix added above, and the
            // description is already limited to 24999.
            item.Desc = CheckForm.GetImagePath(item.Desc, top_visitorId, top_session, item.Title);
            // A description shorter than 5 characters after the image rewrite gets a fixed image
            // tag appended.
            if (item.Desc.Length < 5)
                item.Desc += "<img src=\"http://gi2.md.alicdn.com/imgextra/i2/16723555/T2ZCJXXd8pXXXXXXXX_!!16723555.png\" />";

            // Rounds to two places before formatting, e.g. 12.3456 becomes "12.35".
            item.Price = Math.Round(shopitem.waresInfo.OutPrice, 2).ToString();//批发价

            l.City = shopitem.waresInfo.City;
            l.State = shopitem.waresInfo.Province;

            item.Location = l;
            item.Num = (Int64)shopitem.waresInfo.Stock;

            item.PicUrl = shopitem.waresInfo.ImageUrl;
            item.OuterId = shopitem.waresInfo.WaresId;

            //运费相关
            var fees = shopitem.waresInfo.ShipFee.Split('|');
            if (fees.Length>1)
            {
                item.ExpressFee = fees[0];
                item.EmsFee = fees[1];
                if (fees.Length > 2)
                    item.PostFee= fees[2];
            }

            //SKU数据
            if (shopitem.waresInfo.WaresSkuList.Count > 0)
            {
                List<Sku> skus = new List<Sku>();
                foreach (WaresSkuInfo skuInfo in shopitem.waresInfo.WaresSkuList)
                {
                    Sku sku = new Sku();
                    sku.Properties = skuInfo.SkuPropId;
                    // Round-trips through a string, so a stock whose text is not an integer
                    // throws.
                    sku.Quantity = long.Parse(skuInfo.SkuStock.ToString());
                    sku.Price = skuInfo.SalePrice.ToString();
                    sku.OuterId = "";
                    skus.Add(sku);
                }
                item.Skus = skus;
            }

            return item;
        }


        //调整对应WPF控件的值到进度条
        public static void SetCurrentUploadProcess(int curPos, ProgressBar progressBarUpload)
        {
            // Invoke runs SetValue on the UI thread and blocks the caller until it finishes, so
            // worker threads can report progress.
            progressBarUpload.Dispatcher.Invoke(DispatcherPriority.Background, new Action<DependencyProperty, object>(progressBarUpload.SetValue),
               ProgressBar.ValueProperty, Convert.ToDouble(curPos));
        }
        //上传完成后隐藏进度条
        public static void HideUploadProcess(ProgressBar progressBarUpload)
        {
            // Sets the property directly, so it must be called on the UI thread, like
            // InitAndShowUploadProcess.
            progressBarUpload.Visibility = Visibility.Hidden;
        }
        public static void InitAndShowUploadProcess(int maxProcessPos, ProgressBar progressBarUpload)
        {
            //初始化窗口UI
            progressBarUpload.Visibility = Visibility.Visible;
            progressBarUpload.Maximum = maxProcessPos;
            progressBarUpload.Value = 0;
        }
    }
}
