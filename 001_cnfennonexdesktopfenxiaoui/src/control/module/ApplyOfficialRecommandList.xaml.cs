/*
 * A WPF control that lists wares for official recommendation, filtered by category, ware name,
 * supplier, recommended state and approval flag, with paging through pagerControl. Every search
 * goes through bind, which builds a request and passes it to BusinessEngine.Default.Execute as
 * SHOP/SEARCHAPPLYOFFICIAL. The engine then reports start, end and error to the three attributed
 * handlers, which act only when this control was the executor. Submitting selected rows calls
 * ApplyForDistribution, gets a Taobao session through a dialog, fetches the accepted wares again,
 * publishes each one and reports per-item status with CallBackInfo. The session dialog is kept in
 * trade, so later submissions reuse its session while Top_Session is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using cn.fennonex.desktop.fenxiao.service.business;
using System.Collections.ObjectModel;
using cn.fennonex.desktop.fenxiao.service.business.module.shop;
using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.model.stat.shop;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using cn.fennonex.desktop.fenxiao.common.tbapihelper;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using FennoNex.Material.ServiceDataContract.Wares;
using FennoNex.Material.ServiceDataContract;
using FennoNex.Material.DomainModule.Wares;
using cn.fennonex.desktop.fenxiao.common;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// 申请官方推荐
    /// </summary>
    public partial class ApplyOfficialRecommandList : UserControl, IBusinessEventHandler
    {
        /// <summary>
        /// Shared helper for the message boxes shown by this control; several calls also pass
        /// progressCycle to it.
        /// </summary>
        GlobalHelper helper = new GlobalHelper();
        /// <summary>
        /// Taobao session dialog, null until the first submission that reaches onLineShopToTaobao.
        /// UpItem and ProcessUpload read the visitor nick, visitor id and session from it, so it
        /// must be set before either runs.
        /// </summary>
        private RequestTaoBaoSessionDialog trade = null;
        public ApplyOfficialRecommandList()
        {
            this.InitializeComponent();
            // Attaches this control to the business engine so the SHOP/SEARCHAPPLYOFFICIAL
            // handlers below can receive events; DeatchHandlers undoes this.
            BusinessEngine.Default.AutoAttachHandler(this);
            // The pager's buttons belong to pagerControl, so they are wired here in code; each
            // handler adjusts CurrentPage and then calls bind.
            this.pagerControl.visualStateButtonFirst.Click += new RoutedEventHandler(visualStateButtonFirst_Click);
            this.pagerControl.visualStateButtonNext.Click += new RoutedEventHandler(visualStateButtonNext_Click);
            this.pagerControl.visualStateButtonPre.Click += new RoutedEventHandler(visualStateButtonPre_Click);
            this.pagerControl.visualStateButtonLast.Click += new RoutedEventHandler(visualStateButtonLast_Click);
            this.pagerControl.visualStateButtonGoTo.Click += new RoutedEventHandler(visualStateButtonGoTo_Click);
            this.pagerControl.setpagesize.SelectionChanged += new SelectionChangedEventHandler(setpagesize_SelectionChanged);
        }

        private void Serach_Click(object sender, RoutedEventArgs e)
        {
            // A new search starts again at page 1, so the old page number is not used against a
            // result set of a different size.
            bind(1);
        }

        #region 业务事件处理程序
        /// <summary>
        /// 业务执行出现错误
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        [BusinessEventHandler(
          "SHOP",
          "SEARCHAPPLYOFFICIAL",
          typeof(cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SEARCHAPPLYOFFICIAL_ExceptionHandler(object sender, cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionEventArgs args)
        {

            // BeginInvoke queues the body on the control's dispatcher thread and returns at once.
            // The CurrentExecutor check ignores events from runs that another executor started,
            // because bind passes this control as the executor.
            Dispatcher.BeginInvoke(new cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.helper.showMsg("错误！", string.Format("错误原因: {0}", arg.TraceException.Message),this.progressCycle);
                    // Re-enables the control that the start handler disabled, so the user can
                    // retry after the error.
                    this.IsEnabled = true;
                }
            }), new object[] { sender, args });
        }

        /// <summary>
        /// 业务执行结束
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        [BusinessEventHandler(
          "SHOP",
          "SEARCHAPPLYOFFICIAL",
          typeof(cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SEARCHAPPLYOFFICIAL_ExecutedHandler(object sender, cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedEventArgs args)
        {
            Dispatcher.BeginInvoke(new cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    // The result is read under the same key that bind used for the request
                    // parameter; any other type gives null and falls into the empty branch.
                    var resp = arg.Results["SEARCHAPPLYOFFICIAL"] as GetOfficialRecommendedWaresListResponse;
                    // A null response or an empty page clears the grid and hides the pager instead
                    // of showing stale rows.
                    if (resp != null && resp.WaresInfoListPage.Count > 0)
                    {
                        this.pagerControl.Visibility = System.Windows.Visibility.Visible;
                        resp.WaresInfoListPage.ForEach(disDetailInfo =>
                        {
                            // Maps each row's first-level category id to its name for the
                            // Back_Remark column. Ids with no match in ShopItemLevelOne show as
                            // "其他".
                            var shopIws = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelOne.ToList().Find(item => item.ID == disDetailInfo.waresInfo.CategoryOne);
                                    if (shopIws != null)
                                    {
                                        disDetailInfo.Back_Remark = shopIws.Name;
                                    }
                                    else
                                    {
                                        disDetailInfo.Back_Remark = "其他";
                                    }
                        });
                        this.dataGridOnOfferShopItemList.ItemsSource = new ObservableCollection<WaresWithTemplateInfo>(resp.WaresInfoListPage);
                        // The total record count is taken from the first row's RecordCount. This
                        // is safe to read only because the branch already requires at least one
                        // row.
                        this.pagerControl.TotalSize = resp.WaresInfoListPage[0].RecordCount;
                        this.pagerControl.TotalPage = resp.PageCount;
                        // Next is enabled unless the current page is the last, and Pre unless it
                        // is the first. For example, page 1 of 3 enables Next and leaves Pre as it
                        // was. With a single page neither button is touched here.
                        if (resp.PageCount > 1)
                        {
                            if (this.pagerControl.CurrentPage != this.pagerControl.TotalPage)
                                this.pagerControl.visualStateButtonNext.IsEnabled = true;
                            if (this.pagerControl.CurrentPage != 1)
                                this.pagerControl.visualStateButtonPre.IsEnabled = true;
                        }
                        // Status label reading total records, current page and page count, taken
                        // from the pager values set just above.
                        this.pagerControl.lblinfo.Content = string.Format("总计{0}条记录，当前第{1}页，共{2}页", this.pagerControl.TotalSize, this.pagerControl.CurrentPage, this.pagerControl.TotalPage);
                    }
                    else
                    {
                        this.dataGridOnOfferShopItemList.ItemsSource = null;
                        this.pagerControl.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    // Runs on both branches, so the control is always re-enabled and the progress
                    // indicator closed once a matching result arrives.
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), new object[] { sender, args });

            return;
        }

        /// <summary>
        /// 业务执行开始
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        [BusinessEventHandler(
          "SHOP", "SEARCHAPPLYOFFICIAL",
          typeof(cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SEARCHAPPLYOFFICIAL_ExecuteHandler(object sender, cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteEventArgs args)
        {
            Dispatcher.BeginInvoke(new cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    // Disables the whole control while the query runs. Only the executed or error
                    // handler turns it back on.
                    this.IsEnabled = false;
                    progressCycle.Show();
                }
            }), new object[] { sender, args }); return;
        }
        #endregion

        /// <summary>
        /// Detaches the handlers attached in the constructor.
        /// </summary>
        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        private void checkBoxSelectAll_Click(object sender, RoutedEventArgs e)
        {
            // Only WaresWithTemplateInfo rows are marked. An unset check box counts as false,
            // which clears every row.
            foreach (var item in this.dataGridOnOfferShopItemList.Items)
            {
                if (item is WaresWithTemplateInfo)
                {
                    (item as WaresWithTemplateInfo).Back_IsSelected = this.checkBoxSelectAll.IsChecked.GetValueOrDefault(false);
                }
            }
            // Refresh re-reads the items so the row check boxes show the changed Back_IsSelected
            // values.
            this.dataGridOnOfferShopItemList.Items.Refresh();
        }

        private void visualStateButtonNext_Click(object sender, RoutedEventArgs e)
        {
            // Moves forward one page; bind stores the same value in CurrentPage again before
            // building the request.
            this.pagerControl.CurrentPage = this.pagerControl.CurrentPage + 1;
            bind(this.pagerControl.CurrentPage);
        }
        private void visualStateButtonPre_Click(object sender, RoutedEventArgs e)
        {
            this.pagerControl.CurrentPage = this.pagerControl.CurrentPage - 1;
            bind(this.pagerControl.CurrentPage);
        }
        private void visualStateButtonFirst_Click(object sender, RoutedEventArgs e)
        {
            bind(1);
        }
        /// <summary>
        /// A new page size restarts at page 1, because the old page index was counted with the old
        /// size.
        /// </summary>
        private void setpagesize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bind(1);
        }
        private void visualStateButtonLast_Click(object sender, RoutedEventArgs e)
        {
            this.pagerControl.CurrentPage = this.pagerControl.TotalPage;
            bind(this.pagerControl.CurrentPage);
        }
        private void visualStateButtonGoTo_Click(object sender, RoutedEventArgs e)
        {
            int currenpage = 1;
            // Text that does not parse, or is below 1, becomes page 1. A value above TotalPage is
            // clamped on the next line. With TotalPage 5: "9" gives 5, "abc" gives 1, "0" gives 1.
            if (!int.TryParse(this.pagerControl.visualStateTextBoxPageNum.Text, out currenpage) || currenpage < 1)
            {
                currenpage = 1;
            }
            this.pagerControl.CurrentPage = (currenpage > this.pagerControl.TotalPage ? this.pagerControl.TotalPage : currenpage);
            bind(this.pagerControl.CurrentPage);
        }

        /// <summary>
        /// Builds the search request from the current filters and starts the asynchronous
        /// SEARCHAPPLYOFFICIAL run. Results arrive later in the handlers above, not as a return
        /// value.
        /// </summary>
        private void bind(int currenpage)
        {
            this.pagerControl.CurrentPage = currenpage;
            // Clears the select-all box because the reloaded rows come with their own selection
            // flags.
            this.checkBoxSelectAll.IsChecked = false;
            // The approval filter is the Tag of the selected combo item, sent as a string in
            // IsNeedApprove.
            string isreview = ((this.isreviewCombobx.SelectedItem as ComboBoxItem).Tag).ToString();
            GetOfficialRecommendedWaresListRequest request = new GetOfficialRecommendedWaresListRequest();
            // Category filters are set only when a level is chosen; otherwise the request keeps
            // its default value for that field.
            if (this.categoryControl1.categoryone.SelectedItem != null)
            {
                request.Category = Convert.ToInt32((this.categoryControl1.categoryone.SelectedValue).ToString());
            }
            if (this.categoryControl1.categorytwo.SelectedItem != null)
            {
                request.CategoryII = Convert.ToInt32((this.categoryControl1.categorytwo.SelectedValue).ToString());
            }
            request.IsNeedWaresDetail = false;
            request.PageIndex = this.pagerControl.CurrentPage;
            // Page size is the numeric Content of the selected item in the pager's size combo.
            request.PageSize = Convert.ToInt32((this.pagerControl.setpagesize.SelectedItem as ComboBoxItem).Content);
            request.Token = BusinessEngine.Default.CurrentContext.Token;
            request.UserName = BusinessEngine.Default.CurrentContext.UserName;
            // Name and supplier filters are trimmed and sent only when their boxes are not empty.
            if (!string.IsNullOrEmpty(this.shopname.Text))
            {
                request.WaresName = this.shopname.Text.Trim();
            }
            if (!string.IsNullOrEmpty(this.supplieName.Text))
            {
                request.SupplierName = this.supplieName.Text.Trim();
            }

            // radioButton2 requests non-recommended wares and radioButton1 recommended ones. If
            // neither is checked, IsOfficialRecommended keeps its default.
            if (this.radioButton2.IsChecked.Value)
            {
                request.IsOfficialRecommended = false;
            }
            if (this.radioButton1.IsChecked.Value)
            {
                request.IsOfficialRecommended = true;
            }
            request.IsNeedApprove = isreview;
            var paramarter = new Dictionary<string, object>();
            paramarter.Add("SEARCHAPPLYOFFICIAL", request);
            // Passing this as executor is what lets the handlers recognise their own run.
            cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.Execute("SHOP", "SEARCHAPPLYOFFICIAL", paramarter, this);
        }

        private void TextBlock_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Opens the detail dialog for the ware id stored in the clicked TextBlock's Tag. Any
            // exception, for example a missing Tag, shows the local-data error instead.
            try
            {
                ShopItemInformationDialog shopItemInformation = new ShopItemInformationDialog();
                shopItemInformation.ShopItemWId = (sender as TextBlock).Tag.ToString();
                shopItemInformation.Show();
            }
            catch (Exception)
            {
                this.helper.showMsg("错误", "商品本地数据有问题", this.progressCycle);
            }
        }

        /// <summary>
        /// 提交官方推荐审核
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sendCheck_Click(object sender, RoutedEventArgs e)
        {
            // First pass only checks that at least one row is selected, so nothing is sent when
            // there is no selection.
            bool isCheck = false;
            for (int i = 0; i < this.dataGridOnOfferShopItemList.Items.Count; i++)
            {
                if ((this.dataGridOnOfferShopItemList.Items[i] as WaresWithTemplateInfo).Back_IsSelected)
                {
                    isCheck = true;
                    break;
                }
            }
            if (!isCheck)
            {
                this.helper.showMsg("警告", "至少选择一条进行提交操作");
                return;
            }
            // Second pass copies each selected row into an apply entry. CategoryII is filled from
            // waresInfo.CategoryOne, and the supplier name from Owner.
            var toApplyOfficialList = new List<ApplyForDistributionInfo>();
            for (int i = 0; i < this.dataGridOnOfferShopItemList.Items.Count; i++)
            {
                if ((this.dataGridOnOfferShopItemList.Items[i] as WaresWithTemplateInfo).Back_IsSelected)
                {
                    ApplyForDistributionInfo apply = new ApplyForDistributionInfo();
                    apply.Category = (this.dataGridOnOfferShopItemList.Items[i] as WaresWithTemplateInfo).waresInfo.Category;
                    apply.CategoryII = (this.dataGridOnOfferShopItemList.Items[i] as WaresWithTemplateInfo).waresInfo.CategoryOne;
                    apply.PurchasePrice = (this.dataGridOnOfferShopItemList.Items[i] as WaresWithTemplateInfo).waresInfo.InPrice;
                    apply.SalePrice = (this.dataGridOnOfferShopItemList.Items[i] as WaresWithTemplateInfo).waresInfo.OutPrice;
                    apply.SupplierName = (this.dataGridOnOfferShopItemList.Items[i] as WaresWithTemplateInfo).waresInfo.Owner;
                    apply.WaresId = (this.dataGridOnOfferShopItemList.Items[i] as WaresWithTemplateInfo).waresInfo.WaresId;
                    apply.WaresName = (this.dataGridOnOfferShopItemList.Items[i] as WaresWithTemplateInfo).waresInfo.Title;
                    toApplyOfficialList.Add(apply);
                }
            }
            ApplyForDistributionRequest req = new ApplyForDistributionRequest();
            req.Token = BusinessEngine.Default.CurrentContext.Token;
            req.UserName = BusinessEngine.Default.CurrentContext.UserName;
            req.ApplyForDistributionList = toApplyOfficialList;
            try
            {
                // Synchronous call. waresIdList holds the ids the service accepted; an empty list
                // is reported as wares that may already be reviewed.
                ApplyForDistributionResponse resp = OneKeyUpModule.ApplyForDistribution(req);
                if (resp.waresIdList.Count > 0)
                {
                    // The selection count, not the accepted count, is passed on and later used as
                    // the "申请商品个数" figure in the final summary.
                    onLineShopToTaobao(resp.waresIdList, toApplyOfficialList.Count);
                }
                else
                {
                    this.helper.showMsg("警告", "申请" + toApplyOfficialList.Count + "个商品可能已经过审核," + "请检查商品状态！", this.progressCycle, true);
                }
                // Reloads page 1 after the Taobao step, or after the warning when nothing was
                // accepted.
                bind(1);
            }
            catch (Exception ex)
            {
                this.helper.showMsg("错误", "应用程序发生异常错误，" + ex.Message, this.progressCycle);
            }
        }



        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            bind(1);
        }

        private void onLineShopToTaobao(List<string> list, int apply)
        {
            // A session dialog is shown when none exists yet or the existing one has no session.
            // Any result other than true stops here, so the applications already submitted are not
            // published.
            if ((trade == null) || (trade != null && trade.Top_Session == null))
            {
                trade = new RequestTaoBaoSessionDialog();
                bool? hasTrade = trade.ShowDialog(Window.GetWindow(this), false, false);
                if (hasTrade == true)
                {
                    UpItem(list, apply);
                }
                else
                {
                    return;
                }
            }
            else
            {
                UpItem(list, apply);
            }
        }

        public void UpItem(List<string> list, int apply)
        {
            //淘宝账户不一致的情况下不予申请
            if (!trade.Top_VisitorNick.Equals(BusinessEngine.Default.CurrentContext.User.TaobaoName))
            {
                this.helper.showMsg("错误", "淘宝账户与网点账户授权的账户不一致，请确认授权");
            }
            else
            {
                FxWarning fxwarning = new FxWarning();
                // A second confirmation dialog; any result other than true stops without
                // publishing.
                bool? dialogresult = fxwarning.ShowDialog(Window.GetWindow(this), false, false);
                if (dialogresult == true)
                {
                    // Joins the accepted ids with commas and then drops the trailing comma. For
                    // ["a","b"], ids is "a,b," and WaresIdStr becomes "a,b". The caller only gets
                    // here with a non-empty list, so Substring has a comma to remove.
                    string ids = "";
                    for (int i = 0; i < list.Count; i++)
                    {
                        ids = ids + list[i] + ",";
                    }
                    var req = new GetOfficialRecommendedWaresListRequest();
                    req.Token = BusinessEngine.Default.CurrentContext.Token;
                    req.UserName = BusinessEngine.Default.CurrentContext.UserName;
                    req.PageIndex = 1;
                    // Page 1 with size 300 fetches the accepted wares in one call, but only up to
                    // 300 of them.
                    req.PageSize = 300;
                    req.IsNeedWaresDetail = false;
                    req.WaresIdStr = ids.Substring(0, ids.Length - 1);
                    var resp = OneKeyUpModule.GetOfficialRecommendedWaresList(req);
                    var listreq = resp.WaresInfoListPage;
                    // An empty result means the accepted ids were not found locally, so the user
                    // is asked to authorise and synchronise again.
                    if (listreq.Count > 0)
                    {
                        ProcessUpload(listreq, apply);
                    }
                    else
                    {
                        this.helper.showMsg("警告", "请检查本地商品是否同步,请点击连接按钮进行授权重新同步操作");
                    }
                }
                else
                {
                    return;
                }
            }

        }

        /// <summary>
        /// Publishes each ware to Taobao one by one, advancing progressBarUpload per item. Each
        /// ware gets one callback entry with Normal or Exception status and a remark on failure,
        /// and all entries are sent together after the loop.
        /// </summary>
        private void ProcessUpload(List<WaresWithTemplateInfo> toUploadWaresList, int apply)
        {
            OnlineShopToTaoBaoHelper.InitAndShowUploadProcess(toUploadWaresList.Count, this.progressBarUpload);
            int current = 0;
            string warmingmsg = "";
            int sucess = 0;
            List<DistributionWaresCallBackInfo> callback = new List<DistributionWaresCallBackInfo>();
            for (int i = 0; i < toUploadWaresList.Count; i++)
            {
                OnlineShopToTaoBaoHelper.SetCurrentUploadProcess((++current), this.progressBarUpload);
                var backobj = new DistributionWaresCallBackInfo();
                var waresWithTemplateInfo = toUploadWaresList[i];
                // Builds the Taobao item from the ware using the session's visitor id and session
                // key.
                var item = OnlineShopToTaoBaoHelper.setVal(waresWithTemplateInfo, trade.Top_VisitorId, trade.Top_Session);
                // Wares with ShipType 2 go through checkTemplate with their template rather than
                // Item_Add. Without a template they are marked Exception with no Taobao call.
                if (waresWithTemplateInfo.waresInfo.ShipType == 2)
                {
                    if (waresWithTemplateInfo.templateWithDetailsInfo != null)
                    {
                        //check tempate
                        bool checkTemOk = top_item_add.checkTemplate(waresWithTemplateInfo.templateWithDetailsInfo,
                            trade.Top_Session, waresWithTemplateInfo.waresInfo.City, item, 2, out warmingmsg);

                        if (checkTemOk)
                        {
                            // sucess counts only wares whose check or add returned true; it drives
                            // the summary figures.
                            sucess++;
                            backobj.DistributionStatus = BizObjectConst.DISTRIBUTION_STATUS_Normal;
                            backobj.WaresId = waresWithTemplateInfo.waresInfo.WaresId;
                        }
                        else
                        {
                            backobj.DistributionStatus = BizObjectConst.DISTRIBUTION_STATUS_Exception;
                            backobj.WaresId = waresWithTemplateInfo.waresInfo.WaresId;
                            backobj.DistributionRemark = warmingmsg;
                        }
                    }
                    else
                    {
                        backobj.DistributionStatus = BizObjectConst.DISTRIBUTION_STATUS_Exception;
                        backobj.WaresId = waresWithTemplateInfo.waresInfo.WaresId;
                        backobj.DistributionRemark = "模板数据获取不完全，请检查该商品是否配置模板";
                    }
                }
                else
                {
                    // All other ship types are sent through Item_Add with their ShipType;
                    // warmingmsg carries the failure text into the remark.
                    if ((top_item_add.Item_Add(item, waresWithTemplateInfo.waresInfo.ShipType,
                           trade.Top_Session, out warmingmsg) == true))
                    {
                        sucess++;
                        backobj.DistributionStatus = BizObjectConst.DISTRIBUTION_STATUS_Normal;
                        backobj.WaresId = waresWithTemplateInfo.waresInfo.WaresId;
                    }
                    else
                    {
                        backobj.DistributionStatus = BizObjectConst.DISTRIBUTION_STATUS_Exception;
                        backobj.WaresId = waresWithTemplateInfo.waresInfo.WaresId;
                        backobj.DistributionRemark = warmingmsg;
                    }
                }
                callback.Add(backobj);
            }
            //调用批量SOA接口更新分销状态
            OneKeyUpModule.CallBackInfo(callback);
            OnlineShopToTaoBaoHelper.HideUploadProcess(this.progressBarUpload);
            string serviceMsg = "";
            // The repeat-application note is added whenever fewer wares succeeded than were
            // uploaded.
            if (sucess < toUploadWaresList.Count)
            {
                serviceMsg = "已经申请的商品不能重复申请";
            }
            // Failures are counted as apply minus sucess. For example, 5 selected and 3 published
            // reads "没有提交成功申请个数为：2". Because apply counts the selected rows, wares not accepted or
            // not fetched also count as failures.
            this.helper.showMsg("上架完成提示", "申请商品个数：" + apply + "" + "  没有提交成功申请个数为：" + (apply - sucess) + "  发布成功个数为：" + sucess + " 。" + serviceMsg, true);
            // Reloads page 1 so the grid shows the new states, then re-enables the control.
            bind(1);
            this.IsEnabled = true;
        }
    }
}
