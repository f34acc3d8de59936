/*
 * Lists wares on distribution applications and lets the user put selected ones up for sale in a
 * Taobao shop. bind builds a filtered, paged search request and hands it to BusinessEngine,
 * tagging this control as executor. The three attribute-tagged handlers react on the UI thread
 * when that search starts, fails or finishes. The finishing handler fills the grid and pager. The
 * upload button first makes sure a Taobao session exists, then UpItem fetches full ware data for
 * the selected rows, ProcessUpload adds each item, reports every outcome back in one call, and
 * reloads page 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FennoNex.Material.DomainModule.Wares;
using FennoNex.Material.ServiceDataContract;
using FennoNex.Material.ServiceDataContract.Wares;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.common.tbapihelper;
using cn.fennonex.desktop.fenxiao.service;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.business.module.shop;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using cn.fennonex.desktop.fenxiao.service.model.stat.shop;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using System.Windows.Controls;
using Top.Api.Domain;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// ApplyOnOfficialRecommandList.xaml 的交互逻辑
    /// </summary>
    public partial class ApplyOnOfficialRecommandList : UserControl, IBusinessEventHandler
    {
        /// <summary>
        /// Shows message boxes; passing progressCycle lets it close the busy indicator along with
        /// the message.
        /// </summary>
        private GlobalHelper helper = new GlobalHelper();

        /// <summary>
        /// 阿里销售平台对应的set类
        /// </summary>
        private RequestTaoBaoSessionDialog trade = null;

        public ApplyOnOfficialRecommandList()
        {
            InitializeComponent();
            // Registers this control with the engine so the attribute-tagged handlers below
            // receive SEARCHONAPPLYOFFICIAL events; DeatchHandlers reverses this.
            BusinessEngine.Default.AutoAttachHandler(this);
            // The pager buttons and page-size box belong to pagerControl, so their handlers are
            // wired here rather than in XAML.
            pagerControl.visualStateButtonFirst.Click +=
                new System.Windows.RoutedEventHandler(this.visualStateButtonFirst_Click);
            pagerControl.visualStateButtonNext.Click +=
                new System.Windows.RoutedEventHandler(this.visualStateButtonNext_Click);
            pagerControl.visualStateButtonPre.Click +=
                new System.Windows.RoutedEventHandler(this.visualStateButtonPre_Click);
            pagerControl.visualStateButtonLast.Click +=
                new System.Windows.RoutedEventHandler(this.visualStateButtonLast_Click);
            pagerControl.visualStateButtonGoTo.Click +=
                new System.Windows.RoutedEventHandler(this.visualStateButtonGoTo_Click);
            pagerControl.setpagesize.SelectionChanged +=
                new SelectionChangedEventHandler(setpagesize_SelectionChanged);
        }

        #region IBusinessModule接口实现函数

        /// <summary>
        /// 程序异常时，呈现异常信息
        /// </summary>	
        [BusinessEventHandler("SHOP", "SEARCHONAPPLYOFFICIAL", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SEARCHAPPLYOFFICIAL_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // Engine events may come from another thread, so the work is queued on the dispatcher
            // before touching any control.
            this.Dispatcher.BeginInvoke(
                new BusinessExceptionDelegate((obj, arg) =>
                    {
                        // The engine reports every SEARCHONAPPLYOFFICIAL run to all attached
                        // handlers; only runs this control started (bind passes this as executor)
                        // are handled.
                        if (arg.CurrentExecutor == this)
                        {
                            this.helper.showMsg("出现异常", string.Format("错误信息：{0}", arg.TraceException.Message), progressCycle);
                            // Re-enables the control that the start handler disabled, so a failed
                            // search does not leave it locked.
                            this.IsEnabled = true;
                        }
                    }), sender, args);
        }

        /// <summary>
        /// 程序逻辑执行完后，将结果呈现至界面
        /// </summary>	
        [BusinessEventHandler("SHOP", "SEARCHONAPPLYOFFICIAL", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SEARCHAPPLYOFFICIAL_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            this.Dispatcher.BeginInvoke(
                new BusinessModuleExecutedDelegate(
                    (obj, arg) =>
                    {
                        if (arg.CurrentExecutor == this)
                        {

                            // The result is read under a fixed key; a missing or differently typed
                            // value gives null and is treated like an empty result.
                            GetDistributionDetailListResponse response = arg.Results["Shop.SearchOnApplyOfficial.Response"] as GetDistributionDetailListResponse;
                            if (response != null && response.DistributionDetailList.Count > 0)
                            {
                                this.pagerControl.Visibility = System.Windows.Visibility.Visible;
                                response.DistributionDetailList.ForEach(
                                    disDetailInfo =>
                                    {
                                        // Only rows still in the "processing" state are enabled.
                                        // Back_IsEnabled later decides, together with
                                        // Back_IsSelected, which rows count for upload.
                                        if (disDetailInfo.DistributionStatus.Equals("processing"))
                                        {
                                            disDetailInfo.Back_IsEnabled = true;
                                        }
                                        else
                                            disDetailInfo.Back_IsEnabled = false;

                                        // Back_Remark shows the name of the first ShopItemLevelOne
                                        // entry whose ID equals the row's CategoryII, or is empty
                                        // when none matches.
                                        var shopItemLevelOneRows = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelOne.Where(item => item.ID == disDetailInfo.CategoryII).ToList();
                                        if (shopItemLevelOneRows.Count > 0)
                                        {
                                            disDetailInfo.Back_Remark = shopItemLevelOneRows[0].Name;
                                        }
                                        else
                                            disDetailInfo.Back_Remark = string.Empty;
                                    });
                                this.dataGridOnOfferShopItemList.ItemsSource = new System.Collections.ObjectModel.ObservableCollection<DistributionDetailInfo>(response.DistributionDetailList);
                                // The total record count is taken from the first row, as every row
                                // of the response carries it; the list is known to be non-empty
                                // here.
                                this.pagerControl.TotalSize = response.DistributionDetailList[0].RecordCount;
                                this.pagerControl.TotalPage = response.PageCount;
                                this.pagerControl.lblinfo.Content = string.Format(" 共搜到 {0} 个宝贝  当前页数 {1}/{2} 页", this.pagerControl.TotalSize, this.pagerControl.CurrentPage, this.pagerControl.TotalPage);
                            }
                            else
                            {
                                // With no rows the grid is cleared and the pager hidden, so stale
                                // results from an earlier page do not stay visible.
                                this.dataGridOnOfferShopItemList.ItemsSource = null;
                                this.pagerControl.Visibility = System.Windows.Visibility.Collapsed;
                            }
                            this.IsEnabled = true;
                            // The busy indicator opened by the start handler is closed only here
                            // or through showMsg in the exception handler.
                            progressCycle.Close();
                        }
                    }), sender, args);
        }

        /// <summary>
        /// 程序逻辑开始执行时，执行界面的初始工作
        /// </summary>	
        [BusinessEventHandler("SHOP", "SEARCHONAPPLYOFFICIAL", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SEARCHAPPLYOFFICIAL_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(
                new BusinessModuleExecuteDelegate(
                    (obj, arg) =>
                    {
                        if (arg.CurrentExecutor == this)
                        {
                            // Disabling the whole control blocks new searches and uploads until
                            // the executed or exception handler re-enables it.
                            this.IsEnabled = false;
                            progressCycle.Show();
                        }
                    }), sender, args);
        }

        /// <summary>
        /// 反关联业务模块时需要执行的操作
        /// </summary>
        public void DeatchHandlers()
        {
            // Must be called when the control is discarded; otherwise the engine keeps sending
            // events to it.
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        #endregion

        /// <summary>
        /// 选中当前页面的所有商品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxSelectAll_Click(object sender, RoutedEventArgs e)
        {
            // Sets the flag on every row of the current page, including rows that are not enabled;
            // those are still skipped at upload because Back_IsEnabled is also checked.
            foreach (var item in this.dataGridOnOfferShopItemList.Items)
            {
                if (item is DistributionDetailInfo)
                    (item as DistributionDetailInfo).Back_IsSelected = this.checkBoxSelectAll.IsChecked.GetValueOrDefault(false);
            }
            // Refresh redraws the rows so their checkboxes show the flags just set in code.
            this.dataGridOnOfferShopItemList.Items.Refresh();
        }

        private void Serach_Click(object sender, RoutedEventArgs e)
        {
            // A new search always starts at page 1.
            bind(1);
        }

        /// <summary>
        /// 绑定搜索列表
        /// </summary>
        /// <param name="currenpage"></param>
        private void bind(int currenpage)
        {
            // CurrentPage is set before the request is sent because the executed handler shows it
            // in the pager label.
            pagerControl.CurrentPage = currenpage;
            // Selection is per page, so select-all is cleared whenever a new page is requested.
            this.checkBoxSelectAll.IsChecked = false;
            // The distribution status filter comes from the Tag of the selected status item.
            string distributionStatus = (this.fxstatus.SelectedItem as ComboBoxItem).Tag.ToString();

            GetDistributionDetailListRequest reques = new GetDistributionDetailListRequest();
            // Both category filters are optional; each is sent only when a category is chosen.
            if (this.categoryControl1.categoryone.SelectedItem != null)
            {
                reques.Category = Convert.ToInt32(this.categoryControl1.categoryone.SelectedValue.ToString());
            }
            if (this.categoryControl1.categorytwo.SelectedItem != null)
            {
                reques.CategoryII = Convert.ToInt32(this.categoryControl1.categorytwo.SelectedValue.ToString());
            }
            reques.PageIndex = currenpage;
            // Page size is the displayed number of the selected page-size item.
            reques.PageSize = Convert.ToInt32((this.pagerControl.setpagesize.SelectedItem as ComboBoxItem).Content);
            reques.Token = BusinessEngine.Default.CurrentContext.Token;
            reques.UserName = BusinessEngine.Default.CurrentContext.UserName;

            reques.SupplierName = this.SuplierName.Text.Trim();
            reques.WaresName = this.shopname.Text.Trim();

            // Start and end dates are optional and each is sent only when picked.
            if (this.timeRangeSelectorControl1.datePickerStart.SelectedDate != null)
                reques.ApplyDateFrom = Convert.ToDateTime(this.timeRangeSelectorControl1.datePickerStart.SelectedDate.ToString());
            if (this.timeRangeSelectorControl1.datePickerEnd.SelectedDate != null)
                reques.ApplyDateTo = Convert.ToDateTime(this.timeRangeSelectorControl1.datePickerEnd.SelectedDate);

            reques.DistributionStatus = distributionStatus;
            var para = new Dictionary<string, object>();
            para.Add(BusinessParameters.PARA_SHOP_CLASS, reques);
            // Runs asynchronously through the engine; the results arrive in
            // SEARCHAPPLYOFFICIAL_ExecutedHandler, matched to this control by the last argument.
            BusinessEngine.Default.Execute(AppDefinition.MODULE_SHOP, BusinessDefines.ACTION_SEARCHONAPPLYOFFICIAL, para, this);
        }

        /// <summary>
        /// 下一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonNext_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Advances the pager's page number and reloads from it.
            pagerControl.CurrentPage += 1;
            this.bind(pagerControl.CurrentPage);
        }

        /// <summary>
        /// 上一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonPre_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Steps the pager's page number back by one and reloads.
            pagerControl.CurrentPage -= 1;
            this.bind(pagerControl.CurrentPage);
        }

        /// <summary>
        /// 首页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonFirst_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.bind(1);
        }

        /// <summary>
        /// 分页大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void setpagesize_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Changing the page size changes the page count, so the list restarts at page 1.
            bind(1);
        }

        /// <summary>
        /// 尾页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonLast_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // TotalPage comes from the last search response.
            pagerControl.CurrentPage = pagerControl.TotalPage;
            this.bind(pagerControl.CurrentPage);
        }

        /// <summary>
        /// 跳转页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonGoTo_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            int currentpage = 1;
            int.TryParse(pagerControl.visualStateTextBoxPageNum.Text, out currentpage);
            // Pages above the known total are clamped; for example entering 9 with 5 pages loads
            // page 5.
            pagerControl.CurrentPage = currentpage > pagerControl.TotalPage ? pagerControl.TotalPage : currentpage;
            this.bind(pagerControl.CurrentPage);
        }

        /// <summary>
        ///  查看商品详情 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBlock_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ShopItemInformationDialog shopItemInformationDialog = new ShopItemInformationDialog();
                // The TextBlock's Tag holds the ware id passed to the detail dialog.
                shopItemInformationDialog.ShopItemWId = (sender as TextBlock).Tag.ToString();
                shopItemInformationDialog.Show();
            }
            catch (Exception)
            {
                // Any failure while opening the dialog is reported with a general message.
                this.helper.showMsg("出现异常", "信息:点击事件 ", progressCycle);
            }
        }

        /// <summary>
        /// 开始一键上架
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButton1_Click(object sender, RoutedEventArgs e)
        {
            // Upload needs at least one row that is both selected and enabled; UpItem relies on
            // this to build a non-empty id list.
            bool isSelect = false;
            for (int i = 0; i < this.dataGridOnOfferShopItemList.Items.Count; i++)
            {
                if ((this.dataGridOnOfferShopItemList.Items[i] as DistributionDetailInfo).Back_IsSelected && (this.dataGridOnOfferShopItemList.Items[i] as DistributionDetailInfo).Back_IsEnabled == true)
                {
                    isSelect = true;
                    break;
                }
            }
            if (!isSelect)
            {
                this.helper.showMsg("提示", "请选择要上架的商品");
                return;
            }
            // Upload needs a Taobao account name bound to the current user; UpItem compares the
            // session's nick against it.
            if (string.IsNullOrEmpty(BusinessEngine.Default.CurrentContext.User.TaobaoName))
            {
                this.helper.showMsg("提示", "您还没有绑定淘宝账号");
                return;
            }

            // A new session dialog is shown only when there is no session yet; UpItem runs only if
            // the dialog returns true.
            if (this.trade == null || (this.trade != null && this.trade.Top_Session == null))
            {
                this.trade = new RequestTaoBaoSessionDialog();
                if (trade.ShowDialog(Window.GetWindow(this), false, false).GetValueOrDefault(false))
                {
                    UpItem();
                }
            }
            else
            {
                // An existing session is reused without asking again.
                UpItem();
            }
        }

        /// <summary>
        /// 上架商品处理
        /// </summary>
        public void UpItem()
        {
            // The authorised Taobao nick must equal the bound account name exactly, or nothing is
            // uploaded.
            if (!this.trade.Top_VisitorNick.Equals(BusinessEngine.Default.CurrentContext.User.TaobaoName))
            {
                this.helper.showMsg("提示", "当前授权的登陆淘宝帐号不是您之前绑定的登陆淘宝帐号，请登陆正确的淘宝账号在进行授权");
            }
            else
            {
                // The FxWarning dialog must be confirmed before anything changes.
                FxWarning fxWarningDialog = new FxWarning();
                if (fxWarningDialog.ShowDialog(Window.GetWindow(this), false, false).GetValueOrDefault(false))
                {
                    this.IsEnabled = false;
                    // Ids of the selected enabled rows are joined with commas, e.g. "A1,B2," for
                    // two rows; the trailing comma is removed below.
                    string waresIdStr = "";
                    for (int i = 0; i < this.dataGridOnOfferShopItemList.Items.Count; i++)
                    {
                        if ((this.dataGridOnOfferShopItemList.Items[i] as DistributionDetailInfo).Back_IsSelected && (this.dataGridOnOfferShopItemList.Items[i] as DistributionDetailInfo).Back_IsEnabled == true)
                        {
                            waresIdStr += (this.dataGridOnOfferShopItemList.Items[i] as DistributionDetailInfo).WaresId + ",";
                        }
                    }
                    // Re-fetches the chosen wares with details and freight templates; PageSize 300
                    // is the most returned in this single call.
                    GetOfficialRecommendedWaresListRequest request = new GetOfficialRecommendedWaresListRequest
                    {
                        Token = BusinessEngine.Default.CurrentContext.Token,
                        UserName = BusinessEngine.Default.CurrentContext.UserName,
                        PageIndex = 1,
                        PageSize = 300,
                        IsNeedWaresDetail = true,
                        WaresIdStr = waresIdStr.Substring(0, waresIdStr.Length - 1)
                    };
                    // This call runs synchronously on the UI thread.
                    GetOfficialRecommendedWaresListResponse resp = OneKeyUpModule.GetOfficialRecommendedWaresList(request);
                    var shopitems = resp.WaresInfoListPage;

                    if (shopitems.Count > 0)
                    {
                        ProcessUpload(shopitems);
                    }
                    else
                    {
                        // When none of the selected ids come back, nothing is uploaded and the
                        // control is re-enabled here; on the other path ProcessUpload re-enables
                        // it.
                        this.helper.showMsg("提示", "选中的商品与语音云的官方推荐商品不匹配，无法进行上架");
                        this.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// 上架商品   真正的上架过程
        /// </summary>
        /// <param name="toUploadWaresList"></param>
        private void ProcessUpload(List<WaresWithTemplateInfo> toUploadWaresList)
        {
            // The progress bar maximum is the number of wares, and each loop pass moves it by one.
            this.InitAndShowUploadProcess(toUploadWaresList.Count);
            int currentUploadPos = 0;
            string msg = "";
            // Counts successful uploads for the summary message.
            int contin = 0;

            List<DistributionWaresCallBackInfo> callBackInfos = new List<DistributionWaresCallBackInfo>();
            for (int i = 0; i < toUploadWaresList.Count; i++)
            {
                // Progress is advanced before each ware is handled, so the bar reaches the maximum
                // while the last ware is processed.
                this.SetCurrentUploadProcess(++currentUploadPos);

                DistributionWaresCallBackInfo callBackInfo = new DistributionWaresCallBackInfo();
                WaresWithTemplateInfo withTmp = toUploadWaresList[i];

                // Builds the Taobao item from the ware; setVal also reads the session stored in
                // trade.
                Top.Api.Domain.Item item = setVal(withTmp);

                // Wares with ShipType 2 are added through the freight-template path, which needs
                // templateWithDetailsInfo; any other ship type goes straight to Item_Add.
                if (withTmp.waresInfo.ShipType == 2)
                {
                    if (withTmp.templateWithDetailsInfo != null)
                    {
                        bool flag = top_item_add.checkTemplate(withTmp.templateWithDetailsInfo, trade.Top_Session, withTmp.waresInfo.City, item, 2, out msg);
                        if (flag)
                        {
                            contin++;
                            callBackInfo.DistributionStatus = "success";
                            callBackInfo.WaresId = withTmp.waresInfo.WaresId;
                        }
                        else
                        {
                            callBackInfo.DistributionStatus = "failure";
                            callBackInfo.WaresId = withTmp.waresInfo.WaresId;
                            callBackInfo.DistributionRemark = msg;
                        }
                    }
                    else
                    {
                        callBackInfo.DistributionStatus = "failure";
                        callBackInfo.WaresId = withTmp.waresInfo.WaresId;
                        // A ware of ship type 2 without template data is recorded as a failure
                        // without calling Taobao.
                        callBackInfo.DistributionRemark = "运费收费模板信息缺失";
                    }
                }
                else
                {
                    if (top_item_add.Item_Add(item, withTmp.waresInfo.ShipType, trade.Top_Session, out msg))
                    {
                        contin++;
                        callBackInfo.DistributionStatus = "success";
                        callBackInfo.WaresId = withTmp.waresInfo.WaresId;
                    }
                    else
                    {
                        callBackInfo.DistributionStatus = "failure";
                        callBackInfo.WaresId = withTmp.waresInfo.WaresId;
                        callBackInfo.DistributionRemark = msg;
                    }
                }
                // Every ware gets exactly one callback entry, success or failure, with its
                // WaresId.
                callBackInfos.Add(callBackInfo);
            }
            // All outcomes are reported back in one call after the loop, not per ware.
            OneKeyUpModule.CallBackInfo(callBackInfos);
            this.HideUploadProcess();
            string fail = "";
            // The extra hint about failure reasons is added only when at least one ware failed.
            if (contin < toUploadWaresList.Count)
            {
                fail = "失败原因详见分销状态，失败原因。";
            }
            // For example 5 wares with 3 successes reads as 5 put up, 3 succeeded, 2 failed, plus
            // the hint.
            this.helper.showMsg(string.Format("上架了{0}个宝贝，成功上架{1}个宝贝，有{2}个宝贝上架失败，{3}官方数据如果未成功修改，可去语音云后台勾选一键上架重试。", toUploadWaresList.Count.ToString(), contin.ToString(), (toUploadWaresList.Count - contin).ToString(), fail));
            // Reloads page 1 so the rows show their updated distribution status.
            this.bind(1);
            this.IsEnabled = true;
        }

        /// <summary>
        /// 设置当前上架进度
        /// </summary>
        /// <param name="curPos"></param>
        private void SetCurrentUploadProcess(int curPos)
        {
            // Sets Value through the dispatcher at Background priority, letting pending render
            // work run first so the bar can repaint while the synchronous upload loop holds the UI
            // thread.
            progressBarUpload.Dispatcher.Invoke(new Action<DependencyProperty, object>(this.progressBarUpload.SetValue),
                System.Windows.Threading.DispatcherPriority.Background, new object[] { System.Windows.Controls.Primitives.RangeBase.ValueProperty, (double)curPos });
        }

        /// <summary>
        /// 显示进度条
        /// </summary>
        /// <param name="maxProcessPos"></param>
        private void InitAndShowUploadProcess(int maxProcessPos)
        {
            this.progressBarUpload.Visibility = Visibility.Visible;
            this.progressBarUpload.Maximum = maxProcessPos;
            this.progressBarUpload.Value = 0;
        }

        /// <summary>
        /// 隐藏进度条
        /// </summary>
        private void HideUploadProcess()
        {
            // Hidden keeps the bar's layout space, so the surrounding layout does not shift.
            this.progressBarUpload.Visibility = Visibility.Hidden;
        }

        /// <param name="shopitem"></param>
        /// <returns></returns>
        private Top.Api.Domain.Item setVal(WaresWithTemplateInfo shopitem)
        {
            Top.Api.Domain.Item item = new Top.Api.Domain.Item();
            Location location = new Location();

            item.Cid = shopitem.waresInfo.TaobaoCategory;

            item.Props = shopitem.waresInfo.PropIdStrs;
            item.InputPids = shopitem.waresInfo.InputPropIdStrs;
            item.InputStr = shopitem.waresInfo.InputPropStrs;
            item.PropertyAlias = shopitem.waresInfo.InputPropAliasStrs;

            item.PropsName = shopitem.waresInfo.PropNameValueStrs;
            int titleNumber = 0;
            // checkStr limits the title to 60 and reports a count in titleNumber; the promotional
            // prefix is added only when that count is below 54.
            item.Title = CheckForm.checkStr(shopitem.waresInfo.Title.Trim(), 60, out titleNumber);
            if (titleNumber < 54)
            {
                item.Title = "【疯狂抢购】" + item.Title;
            }
            // The description is limited to 24999 before GetImagePath processes it with the
            // session, visitor id and title.
            item.Desc = CheckForm.checkStr(shopitem.waresInfo.Description, 24999);
            item.Desc = CheckForm.GetImagePath(item.Desc, trade.Top_VisitorId, trade.Top_Session, item.Title);
            // A description shorter than 5 characters gets a fixed sentence appended.
            if (item.Desc.Length < 5)
            {
                item.Desc = item.Desc + "宝贝详情尽在我们店铺的描述页。";
            }
            // Price is rounded to two decimals before conversion to text, e.g. 19.987 becomes
            // "19.99".
            item.Price = Math.Round(shopitem.waresInfo.OutPrice, 2).ToString();
            location.City = shopitem.waresInfo.City;
            location.State = shopitem.waresInfo.Province;
            item.Location = location;
            item.Num = shopitem.waresInfo.Stock;
            item.PicUrl = shopitem.waresInfo.ImageUrl;
            item.OuterId = shopitem.waresInfo.WaresId;

            // ShipFee holds express, EMS and post fees separated by "|", in that order, e.g.
            // "10|20|5". The fees are set only when the split gives more than one part, and the
            // post fee only when there is a third part.
            string[] feeArr = shopitem.waresInfo.ShipFee.Split('|');
            if (feeArr.Length > 1)
            {
                item.ExpressFee = feeArr[0];
                item.EmsFee = feeArr[1];
                if (feeArr.Length > 2)
                    item.PostFee = feeArr[2];
            }

            // SKUs are set only when the ware has any; each keeps its property id, stock and sale
            // price, with an empty OuterId.
            if (shopitem.waresInfo.WaresSkuList.Count > 0)
            {
                List<Sku> skus = new List<Sku>();

                foreach (var sku in shopitem.waresInfo.WaresSkuList)
                {
                    Sku taobaosku = new Sku();
                    taobaosku.Properties = sku.SkuPropId;
                    // The stock is converted to text and parsed back into the long that Quantity
                    // needs.
                    taobaosku.Quantity = long.Parse(sku.SkuStock.ToString());
                    taobaosku.Price = sku.SalePrice.ToString();
                    taobaosku.OuterId = "";
                    skus.Add(taobaosku);
                }
                item.Skus = skus;
            }

            return item;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The first page is loaded as soon as the control is shown, using the filters' initial
            // values.
            this.bind(1);
        }
    }
}
