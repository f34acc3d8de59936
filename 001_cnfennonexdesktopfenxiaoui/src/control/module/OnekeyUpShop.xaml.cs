/*
 * Lists distributable wares in a paged grid and uploads them as new items to a Taobao shop through
 * the TOP API. Searches and pager buttons go through bind, which disables the control, shows
 * waitdiv and runs BindData through the dispatcher. BindData queries OneKeyUpModule.getAllShop
 * with the current filters and page, then fills the grid and the pager totals. Both upload buttons
 * need a bound Taobao name, an authorization dialog whose session is kept in trade for later
 * clicks, a matching nick and a confirmed warning before they fetch wares for ProcessUpload.
 * ProcessUpload sends one batch distribution request, converts and posts each ware, reports
 * per-ware results back and rebinds page 1.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.common.tbapihelper;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module.shop;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using cn.fennonex.desktop.fenxiao.service.model.stat.shop;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using FennoNex.Material.DomainModule.Wares;
using FennoNex.Material.ServiceDataContract.Wares;
using Top.Api.Domain;
using System.Windows.Controls;
using WaresInfo = FennoNex.Material.DomainModule.Wares.WaresInfo;
using WaresSkuInfo = FennoNex.Material.DomainModule.Wares.WaresSkuInfo;
using ComboBox = System.Windows.Controls.ComboBox;
using ComboBoxItem = System.Windows.Controls.ComboBoxItem;
using MessageBox = System.Windows.MessageBox;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// OnekeyUpShop.xaml 的交互逻辑
    /// </summary>
    public partial class OnekeyUpShop
    {
        #region 全局变量列表      
        /// <summary>
        /// 授权窗口
        /// </summary>
        private RequestTaoBaoSessionDialog trade = null;
        /// <summary>
        /// Shared helper used here only for the prompt and summary message boxes.
        /// </summary>
        GlobalHelper helper = new GlobalHelper();
        
        #endregion


        /// <summary>
        /// 初始化
        /// </summary>
        public OnekeyUpShop()
        {
            InitializeComponent();
            // The pager's buttons and page-size selector are wired in code so that every paging
            // action ends in bind with the new page number.
            pagerControl.visualStateButtonFirst.Click += visualStateButtonFirst_Click;
            pagerControl.visualStateButtonNext.Click += visualStateButtonNext_Click;
            pagerControl.visualStateButtonPre.Click += visualStateButtonPre_Click;
            pagerControl.visualStateButtonLast.Click += visualStateButtonLast_Click;
            pagerControl.visualStateButtonGoTo.Click += visualStateButtonGoTo_Click;
            pagerControl.setpagesize.SelectionChanged += setpagesize_SelectionChanged;
        }

        /// <summary>
        /// Copies the select-all checkbox state onto the Back_IsSelected flag of each row; rows of
        /// any other type are skipped.
        /// </summary>
        private void checkBoxSelectAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (var item in dataGridOnOfferShopItemList.Items)
            {
                if (item is WaresWithTemplateInfo)
                    ((WaresWithTemplateInfo)item).waresInfo.Back_IsSelected =
                            checkBoxSelectAll.IsChecked.GetValueOrDefault(false);
            }
            // Refresh makes the grid re-read its rows so the row checkboxes show the flags that
            // were just set.
            dataGridOnOfferShopItemList.Items.Refresh();
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Serach_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A new search always starts again from the first page.
            bind(1);
           
        }
        /// <summary>
        /// Delegate type that lets getdata be handed to Dispatcher.Invoke together with the page
        /// number.
        /// </summary>
        private delegate void dg(int currengpage);
        private void bind(int currengpage)
        {
            // The control stays disabled and waitdiv stays visible until BindData re-enables and
            // hides them at its end.
            this.IsEnabled = false;
            waitdiv.Visibility = System.Windows.Visibility.Visible;
            // Invoking getdata through the dispatcher at SystemIdle priority lets queued work of
            // higher priority, such as drawing waitdiv, run before the blocking load starts.
            waitdiv.Dispatcher.Invoke(
             new dg(getdata),
            System.Windows.Threading.DispatcherPriority.SystemIdle,
            new Object[] { currengpage }
            );

        }
        private void getdata(int currentpage)
        {
            BindData(currentpage);
            
        }

        #region  一件上架支持多店操作
        /// <summary>
        /// 一键上架
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void manyup_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Set to true as soon as any row is found selected; the loop stops at the first hit.
            bool isexital = false;
            //判断是否多选
            for (int i = 0; i < dataGridOnOfferShopItemList.Items.Count; i++)
            {
                // Each row is cast directly, so the grid is expected to hold only
                // WaresWithTemplateInfo rows here.
                if (((WaresWithTemplateInfo)dataGridOnOfferShopItemList.Items[i]).waresInfo.Back_IsSelected)
                {
                    isexital = true;
                    break;
                }
            }
            if (!isexital)
            {
                helper.showMsg("请选择要上架的商品！", "提示");
                return;
            }
            if (string.IsNullOrEmpty(BusinessEngine.Default.CurrentContext.User.TaobaoName))
            {
                helper.showMsg("请先绑定淘宝店铺！", "提示");
            }
            else
            {
                // A new authorization dialog is shown only when none exists yet or the last one
                // produced no session; otherwise the stored session is reused for this upload.
                if (trade == null || (trade != null && trade.Top_Session == null))
                {
                    trade = new RequestTaoBaoSessionDialog();
                    var isdr = trade.ShowDialog(Window.GetWindow(this), false, false);

                    // The upload runs only when the dialog closes with a true result; cancelling
                    // or closing it leaves nothing uploaded.
                    if (isdr.GetValueOrDefault(false))
                    {
                        UpItem();
                    }
                }
                else
                {
                    UpItem();
                }
            }
        }

        /// <summary>
        /// 一键上架
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void onekeyup_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(BusinessEngine.Default.CurrentContext.User.TaobaoName))
            {
                helper.showMsg("请先绑定淘宝店铺！", "提示");
            }
            else
            {
                // Same authorization reuse as the selected-wares upload: a kept session skips the
                // dialog.
                if (trade == null || (trade != null && trade.Top_Session == null))
                {
                    trade = new RequestTaoBaoSessionDialog();
                    var isok = trade.ShowDialog(Window.GetWindow(this), false, false);

                    if (isok.GetValueOrDefault(false))
                    {
                        onkey_function();
                    }
                }
                else
                {
                    onkey_function();
                }
            }
        }


        private void onkey_function()
        {
            #region  一件上架支持多店操作

            // The authorized Taobao nick must equal the bound TaobaoName, so items cannot be
            // posted to a shop other than the logged-in user's.
            if (!trade.Top_VisitorNick.Equals(BusinessEngine.Default.CurrentContext.User.TaobaoName))
            {
                helper.showMsg("当前授权账户与登录用户不符合，请重新授权操作？", "提示");
                return;
            }

            var warning = new FxWarning();
			
            // Nothing is queried or uploaded unless the warning dialog returns true.
            if (warning.ShowDialog(Window.GetWindow(this), false, false).GetValueOrDefault(false))
            {

                this.IsEnabled = false;
                int total = 0;
                int size = 0;
                var request = new getShopParmeter();
                // The filters are read from the same combo boxes BindData uses, so this upload
                // covers what the current search shows, not only the current page.
                request.Category = Convert.ToInt32(   ((ComboBoxItem)comboBoxSearchType.SelectedItem).Tag);
                request.CategoryII = Convert.ToInt32(((ComboBoxItem)categoryII.SelectedItem).Tag);
                request.IsNeedWaresDetail = "1";
                request.IsOfficialRecommended = "1";
              
                // Only the first page is fetched, holding at most 300 wares; anything beyond that
                // is not uploaded in one click.
                request.PageIndex = 1;
                request.PageSize = 300;
                request.Username = BusinessEngine.Default.CurrentContext.User.UserName;
                // An empty id list means no restriction by ware id, only by category and name.
                request.WaresIdStr = "";
                request.WaresName = shopname.Text.Trim();
           
                var result = OneKeyUpModule.getAllShop(ref total, ref size, request);         
                ProcessUpload(result);

            }
            #endregion
        }

        /// <summary>
        /// Uploads only the rows currently selected in the grid, after the same nick check and
        /// warning confirmation as the one-click upload.
        /// </summary>
        public void UpItem()
        {
            if (!trade.Top_VisitorNick.Equals(BusinessEngine.Default.CurrentContext.User.TaobaoName))
            {
                helper.showMsg("当前授权账户与登录用户不符合，请重新授权操作？", "提示");
                return;
            }

            var warning = new FxWarning();
            if (warning.ShowDialog(Window.GetWindow(this), false, false).GetValueOrDefault(false))
            {
                this.IsEnabled = false;
                string selectshopitem = "";
                for (int i = 0; i < dataGridOnOfferShopItemList.Items.Count; i++)
                {
                    if (((WaresWithTemplateInfo)dataGridOnOfferShopItemList.Items[i]).waresInfo.Back_IsSelected)
                    {
                        // Builds a comma-joined id list with a trailing comma, e.g. selected ids
                        // A1 and B2 give "A1,B2,".
                        selectshopitem += ((WaresInfo)((WaresWithTemplateInfo)dataGridOnOfferShopItemList.Items[i]).waresInfo).WaresId + ",";
                    }
                }
                var request = new getShopParmeter();
                request.Category =Convert.ToInt32( ((ComboBoxItem)comboBoxSearchType.SelectedItem).Tag);
                request.CategoryII = Convert.ToInt32(((ComboBoxItem)categoryII.SelectedItem).Tag);
                request.IsNeedWaresDetail = "1";
                request.PageIndex = 1;
                // The page size follows the pager's selector, so the refetch can return as many
                // wares as the grid can show.
                request.PageSize = Convert.ToInt32(((ComboBoxItem)pagerControl.setpagesize.SelectedItem).Content);
                request.Username = BusinessEngine.Default.CurrentContext.User.UserName;
                // Drops the trailing comma, turning "A1,B2," into "A1,B2"; manyup_Click has
                // already ensured at least one row is selected, so the string is not empty here.
                request.WaresIdStr = selectshopitem.Substring(0, selectshopitem.Length - 1);
                request.WaresName = shopname.Text.Trim();
                int total = 0;
                int size = 0;
                var result = OneKeyUpModule.getAllShop(ref total, ref size, request);
                
               
             
                ProcessUpload(result);
            }
        }
        #endregion


        #region Top公共函数
        /// <summary>
        ///商品设置
        /// </summary>
        /// <returns></returns>
        private Item setVal(WaresWithTemplateInfo shopitem)
        {
            // Maps one ware onto a TOP Item: category, properties, title, description, price,
            // location, stock, picture, outer id, shipping fees and SKUs.
            Item item = new Item();

            Location location = new Location();
            item.Cid = shopitem.waresInfo.TaobaoCategory;
            item.Props = shopitem.waresInfo.PropIdStrs;
            item.InputPids = shopitem.waresInfo.InputPropIdStrs;
            item.InputStr = shopitem.waresInfo.InputPropStrs;
            item.PropertyAlias = shopitem.waresInfo.InputPropAliasStrs;
            item.PropsName = shopitem.waresInfo.PropNameValueStrs;
            int titleNumber = 0;
            // titleNumber comes back from CheckForm.checkStr alongside the title limited against
            // 60, and decides below whether the fixed prefix is added.
            item.Title = CheckForm.checkStr(shopitem.waresInfo.Title.Trim(), 60, out titleNumber);
            if (titleNumber < 54)
            {
                // When titleNumber is below 54, a fixed text is prepended to the title.
                item.Title = "C话费特价手慢无1折秒杀" + item.Title;
            }

            item.Desc = CheckForm.checkStr(shopitem.waresInfo.Description, 24999);
            // The description is passed through GetImagePath with the authorized visitor id,
            // session and title, so trade must already hold a session before setVal runs.
            item.Desc = CheckForm.GetImagePath(item.Desc, trade.Top_VisitorId, trade.Top_Session, item.Title);
            // A description of fewer than 5 characters gets a fixed paragraph appended so the item
            // is not posted with an almost empty body.
            if (item.Desc.Length < 5)
            {
                item.Desc = item.Desc + "<p>正品保障，请放心购买</p>";
            }
            // The sale price is rounded to two decimals before becoming a string, e.g. 19.996
            // becomes 20.
            item.Price = Math.Round(shopitem.waresInfo.OutPrice, 2).ToString();
            
            location.City = shopitem.waresInfo.City;
            location.State = shopitem.waresInfo.Province;
            item.Location = location;
            item.Num = shopitem.waresInfo.Stock;

            item.PicUrl = shopitem.waresInfo.ImageUrl;

            // The ware id is stored as the item's outer id, tying the posted item back to its
            // ware.
            item.OuterId = shopitem.waresInfo.WaresId;

            //获取邮费信息
            string[] fee = shopitem.waresInfo.ShipFee.Split('|');
            // ShipFee is split on '|': "10|20|5" sets express 10, EMS 20 and post fee 5; "10|20"
            // leaves the post fee unset; a value without '|' sets no fees at all.
            if (fee.Length > 1)
            {
                item.ExpressFee = fee[0];
                item.EmsFee = fee[1];
                if (fee.Length > 2)
                    item.PostFee = fee[2];
            }

            //多规格处理
            if (shopitem.waresInfo.WaresSkuList.Count > 0)
            {

                // SKUs are built only when the ware has at least one; otherwise the item keeps its
                // single price and stock.
                List<Sku> skulist = new List<Sku>();
                string pvid = string.Empty;
                string pid = string.Empty;
                string name = string.Empty;
                string alise = string.Empty;


                foreach (var item1 in shopitem.waresInfo.WaresSkuList)
                {
                    Sku sku = new Sku();
                    sku.Properties = item1.SkuPropId;
                    // Stock goes through a string into long, so each SKU quantity is the same
                    // number as SkuStock.
                    sku.Quantity = long.Parse(item1.SkuStock.ToString());
                    sku.Price = item1.SalePrice.ToString();
                    // SKU outer ids are left empty; only the item carries the ware id.
                    sku.OuterId = "";

                    skulist.Add(sku);
                }
                item.Skus = skulist;

            }
            return item;
        }
        #endregion


        #region 分页控件

        /// <summary>
        /// Loads one page of wares for the current filters, labels each row with its first-level
        /// category name, updates the pager totals and binds the grid, then ends the wait state
        /// that bind started.
        /// </summary>
        private void BindData(int currentpage)
        {

            pagerControl.CurrentPage = currentpage;
            // Clearing select-all keeps the header checkbox from claiming a selection on a freshly
            // loaded page.
            checkBoxSelectAll.IsChecked = false;

            var req = new getShopParmeter();
            
            // The category is read from the selected item's Tag, so InitCategoryComboBox must have
            // selected an item before the first load.
            req.Category = Convert.ToInt32(((ComboBoxItem) comboBoxSearchType.SelectedItem).Tag);
            req.CategoryII = Convert.ToInt32(((ComboBoxItem)categoryII.SelectedItem).Tag);
            req.IsNeedWaresDetail = "1";
            req.IsOfficialRecommended = "1";
            req.PageIndex = pagerControl.CurrentPage;
            req.PageSize = Convert.ToInt32(((ComboBoxItem)pagerControl.setpagesize.SelectedItem).Content); 
            req.Username = BusinessEngine.Default.CurrentContext.User.UserName ;
            req.WaresIdStr = "";
            req.WaresName = shopname.Text.Trim();

            int total = 0;
            int size = 0;
            // total and size come back by reference and are used below as the pager's page count
            // and item count.
            List <WaresWithTemplateInfo >  directoryInfo = OneKeyUpModule.getAllShop(ref total, ref size, req);


            directoryInfo.ForEach(disDetailInfo =>
            {
                // Looks up the ware's CategoryOne id among the level-one categories; a miss labels
                // the row with a fixed placeholder instead of a name.
                var resultset= StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelOne.ToList().Find(item=> item.ID == disDetailInfo.waresInfo.CategoryOne );
                if(resultset!=null)
                {
                    disDetailInfo.waresInfo.Back_Remark = resultset.Name ;
                }
                else
                {
                    disDetailInfo.waresInfo.Back_Remark ="无";
                }
                                   
               
            });


            pagerControl.TotalPage = total;
            pagerControl.TotalSize = size ;           

            ObservableCollection<WaresWithTemplateInfo> items = new ObservableCollection<WaresWithTemplateInfo>(directoryInfo);



            // The upload buttons are enabled whenever rows come back; an empty result clears the
            // grid.
            if (items.Count > 0)
            {
                manyup.IsEnabled = true;
                onekeyup.IsEnabled = true;


                dataGridOnOfferShopItemList.ItemsSource = items;
            }
            else
            {
                dataGridOnOfferShopItemList.ItemsSource = null;
               
            }
            // Re-enabling here pairs with the disabling in bind and in the upload paths, which end
            // by calling BindData.
            this.IsEnabled = true;
            waitdiv.Visibility = System.Windows.Visibility.Hidden;

        }


        /// <summary>
        /// Fills the search-type box with a single pre-selected entry whose Tag "1" becomes the
        /// Category filter value 1.
        /// </summary>
        private void InitCategoryComboBox()
        {
            comboBoxSearchType.Items.Clear();
            ComboBoxItem comboboxItem = new ComboBoxItem();
            comboboxItem.Content = "在售宝贝";
            comboboxItem.Tag = "1";
            comboboxItem.IsSelected = true;
            comboBoxSearchType.Items.Add(comboboxItem);
        }

        #endregion

        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The combo box is filled first because bind reads its selected item.
            InitCategoryComboBox();
            
            bind(1);
           
        }

        private void TextBlock_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var shopItemInfoDialog = new ShopItemInformationDialog();

            // The clicked TextBlock's Tag carries the ware id that the detail dialog loads; the
            // dialog opens non-modally.
            shopItemInfoDialog.ShopItemWId = ((sender as TextBlock).Tag).ToString();

            shopItemInfoDialog.Show();
        }

		#region 公共

        /// <summary>
        /// Runs the whole upload for the given wares and reports the outcome; it ends by rebinding
        /// page 1, which also hides waitdiv and enables the control again.
        /// </summary>
        private void ProcessUpload(List<WaresWithTemplateInfo> toUploadWaresList)
        {
            // The progress bar maximum equals the ware count, so each loop step advances it by
            // one; an empty list shows a summary of 0 wares and no failure reasons.
            InitAndShowUploadProcess(toUploadWaresList.Count);

            int intProcess = 0;
            string strResult = "";
            int successCount = 0;

            // The distribution request for all wares is sent once, before any item is posted.
            ApplyForDistribution(toUploadWaresList);

            List<DistributionWaresCallBackInfo> distCBInfoList = new List<DistributionWaresCallBackInfo>();

            for (int i = 0; i < toUploadWaresList.Count; i++)
            {
                SetCurrentUploadProcess(++intProcess);

                var distCBInfo = new DistributionWaresCallBackInfo();
                var disDetailInfo = toUploadWaresList[i];

                Item itemAdd = setVal(disDetailInfo);
				
                // Wares with ShipType 2 are posted through checkTemplate with their template
                // details; a missing template marks the ware as failed without any remote call.
                if (disDetailInfo.waresInfo.ShipType == 2)
                {
                #region
                    if (disDetailInfo.templateWithDetailsInfo != null)
                    {
                        bool isok = top_item_add.checkTemplate(disDetailInfo.templateWithDetailsInfo,
                            trade.Top_Session, disDetailInfo.waresInfo.City, itemAdd, 2, out strResult);

                        if (isok)//if remote update success...
                        {
                            successCount++;
                            distCBInfo.DistributionStatus = "成功";
                            distCBInfo.WaresId = disDetailInfo.waresInfo.WaresId;
                        }
                        else
                        {
                            distCBInfo.DistributionStatus = "失败";
                            distCBInfo.WaresId = disDetailInfo.waresInfo.WaresId;
                            distCBInfo.DistributionRemark = strResult;
                        }
                    }
                    else
                    {
                        distCBInfo.DistributionStatus = "失败";
                        distCBInfo.WaresId = disDetailInfo.waresInfo.WaresId;
                        distCBInfo.DistributionRemark = "发货方式选择了多态运费模板，但是没有指定模板信息";
                    }
                #endregion
                }
                else
                {
                    // All other ship types go straight to Item_Add with the ware's ship type;
                    // strResult carries the failure text that is stored as the remark.
                    if (top_item_add.Item_Add(itemAdd, disDetailInfo.waresInfo.ShipType, trade.Top_Session, out strResult))//if remote update success...
                    {
                        successCount++;
                        distCBInfo.DistributionStatus = "成功";
                        distCBInfo.WaresId = disDetailInfo.waresInfo.WaresId;
                    }
                    else
                    {
                        distCBInfo.DistributionStatus = "失败";
                        distCBInfo.WaresId = disDetailInfo.waresInfo.WaresId;
                        distCBInfo.DistributionRemark = strResult;
                    }
                }
                // Every ware gets exactly one result entry, success or failure, in upload order.
                distCBInfoList.Add(distCBInfo);
            }
            // All per-ware results are reported back in a single call after the loop.
            OneKeyUpModule.CallBackInfo(distCBInfoList);

            HideUploadProcess();

            string reason = "";

            // The possible-causes text is added only when at least one ware failed.
            if (successCount < toUploadWaresList.Count)
            {
                reason = "，未上传成功的原因可能有：\r\n网络连接问题（可检查网络后重试）\r\n淘宝已存在相同商品（可手动检查后再尝试）";
            }
            // E.g. 10 wares with 7 successes report 10 total, 7 uploaded and 3 failed, followed by
            // the causes.
            helper.showMsg(string.Format(@"上传完成，共有{0}个商品，成功上传数{1}个，失败数{2}个{3}。",
                                                                    toUploadWaresList.Count,
                                                                    successCount,
                                                                    toUploadWaresList.Count - successCount, reason));
            this.IsEnabled = true;
            BindData(1);
        }

        /// <summary>
        /// 批量申请
        /// </summary>
        /// <param name="toUploadWaresList"></param>
        private void ApplyForDistribution(List<WaresWithTemplateInfo> toUploadWaresList)
        {
            List<ApplyForDistributionInfo> applyForDistributionInfoList = new List<ApplyForDistributionInfo>();

            for (int i = 0; i < toUploadWaresList.Count; i++)
            {
                WaresWithTemplateInfo disDetailInfo = toUploadWaresList[i];
                ApplyForDistributionInfo applyInfo = new ApplyForDistributionInfo();
                applyInfo.SupplierName = disDetailInfo.waresInfo.Owner;
                applyInfo.Category = disDetailInfo.waresInfo.Category;
                // The request's CategoryII is filled from the ware's CategoryOne field.
                applyInfo.CategoryII = disDetailInfo.waresInfo.CategoryOne;
                applyInfo.WaresId = disDetailInfo.waresInfo.WaresId;
                applyInfo.WaresName = disDetailInfo.waresInfo.Title;
                applyInfo.PurchasePrice = disDetailInfo.waresInfo.InPrice;
                applyInfo.SalePrice = disDetailInfo.waresInfo.OutPrice;
                applyForDistributionInfoList.Add(applyInfo);
            }
            OneKeyUpModule.SendAplayWares(applyForDistributionInfoList);
        }

        #region 进度条以及提示
        private void InitAndShowUploadProcess(int maxProcessPos)
        {
            progressBarUpload.Visibility = Visibility.Visible;
            progressBarUpload.Maximum = maxProcessPos;
            progressBarUpload.Value = 0;
        }
        private void IntAndShowWait()
        {
            waitdiv.Visibility = Visibility.Visible;
        }
        private void SetCurrentUploadProcess(int curPos)
        {
            // The value is set through the dispatcher at Background priority so the bar can redraw
            // between the blocking uploads.
            progressBarUpload.Dispatcher.Invoke(new Action<DependencyProperty, object>(progressBarUpload.SetValue),
                                                                                       System.Windows.Threading.DispatcherPriority.Background,
                                                                                       new object[] { ProgressBar.ValueProperty, (double)curPos });
        }

        private void HideUploadProcess()
        {
            progressBarUpload.Visibility = Visibility.Hidden;
        }

        #endregion
        #endregion

        #region 分页事件
        private void visualStateButtonGoTo_Click(object sender, RoutedEventArgs e)
        {

            int gotoPageNumber = 1;
            // Input above TotalPage is clamped, e.g. 9 with 5 pages loads page 5.
            int.TryParse(pagerControl.visualStateTextBoxPageNum.Text, out gotoPageNumber);
            pagerControl.CurrentPage = gotoPageNumber > pagerControl.TotalPage ? pagerControl.TotalPage : gotoPageNumber;
            this.bind(pagerControl.CurrentPage);
        }

        void visualStateButtonLast_Click(object sender, RoutedEventArgs e)
        {
            // Jumps to the page count reported by the last BindData.
            pagerControl.CurrentPage = pagerControl.TotalPage;
            this.bind(pagerControl.CurrentPage);
        }

        private void visualStateButtonNext_Click(object sender, RoutedEventArgs e)
        {
            pagerControl.CurrentPage = pagerControl.CurrentPage + 1;
            this.bind(pagerControl.CurrentPage);
        }

        private void visualStateButtonPre_Click(object sender, RoutedEventArgs e)
        {
            pagerControl.CurrentPage = pagerControl.CurrentPage - 1;
            this.bind(pagerControl.CurrentPage);
        }

        private void visualStateButtonFirst_Click(object sender, RoutedEventArgs e)
        {
            pagerControl.CurrentPage = 1;
            this.bind(pagerControl.CurrentPage);
        }

        /// <summary>
        /// A new page size changes which rows each page holds, so paging restarts at page 1.
        /// </summary>
        private void setpagesize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            pagerControl.CurrentPage = 1;
            this.bind(pagerControl.CurrentPage);
        }
        #endregion
    }
}
