/*
 * Shows the current user's wares in a paged grid, lets the user search them, and offers row and
 * bulk actions: delete, send for review, put on offer, and edit. Every query and action goes
 * through BusinessEngine.Default.Execute under module "SHOP", with either "SEARCH" or
 * "MANAGEWARES". The engine's start, finish and error events come back to attributed handlers,
 * which queue the real work onto the UI dispatcher. While a request runs the control is disabled
 * and a progress indicator shows; the finish or error handler re-enables it and closes the
 * indicator. Pager buttons and each successful ware action call RefreshItems, which reissues the
 * stored search at the pager's current page. Each row button decides whether it is wired,
 * relabelled or disabled when its DataContext changes.
 */
using System.Windows.Controls.Primitives;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    using FennoNex.Material.DomainModule.Wares;
    using FennoNex.Material.ServiceDataContract.Wares;
    using System.Windows.Controls;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;

    using cn.fennonex.desktop.fenxiao.ui.control;
    using cn.fennonex.desktop.fenxiao.ui.dialog;
    using cn.fennonex.desktop.fenxiao.service.business.module;
    using cn.fennonex.desktop.fenxiao.service.business;
    using FennoNex.Material.DomainModule;

    public partial class ShopItemUnderOfferManagementControl : UserControl, IBusinessEventHandler
    {
        /// <summary>
        /// Mirrors the grid's ItemsSource after each successful search: a new collection when rows
        /// came back, null when the result was empty.
        /// </summary>
        private ObservableCollection<WaresSummaryInfo> _ShopItemList;
        /// <summary>
        /// The last search request, reused by RefreshItems so paging keeps its filter; null means
        /// an unfiltered list of the user's wares.
        /// </summary>
        private QueryUserWaresListRequest _SearchRequest;

        /// <summary>
        /// Registers with the business engine, sets the pager to 20 rows per page with no rows yet,
        /// and wires the pager's navigation buttons; the first load comes from the Loaded handler.
        /// </summary>
        public ShopItemUnderOfferManagementControl()
        {
            this.InitializeComponent();
            // Registers this control with the engine, whose BusinessEventHandler-marked methods
            // below receive the SHOP events; DeatchHandlers undoes this.
            BusinessEngine.Default.AutoAttachHandler(this);
            this.pagerControl.TotalSize = 0;
            this.pagerControl.PageSize = 20;
            this.pagerControl.visualStateButtonFirst.Click += new RoutedEventHandler(this.visualStateButtonFirst_Click);
            this.pagerControl.visualStateButtonPre.Click += new RoutedEventHandler(this.visualStateButtonPre_Click);
            this.pagerControl.visualStateButtonNext.Click += new RoutedEventHandler(this.visualStateButtonNext_Click);
            this.pagerControl.visualStateButtonLast.Click += new RoutedEventHandler(this.visualStateButtonLast_Click);
            this.pagerControl.visualStateButtonGoTo.Click += new RoutedEventHandler(this.visualStateButtonGoTo_Click);
        }

        /// <summary>
        /// Jumps to the page typed in the pager box. For example, "abc" goes to page 1, and "50"
        /// with 7 total pages goes to page 7, because values above the page count are clamped.
        /// </summary>
        private void visualStateButtonGoTo_Click(object sender, RoutedEventArgs e)
        {
            int targetPage = 1;
            if (!int.TryParse(this.pagerControl.visualStateTextBoxPageNum.Text, out targetPage))
            {
                targetPage = 1;
            }
            this.pagerControl.CurrentPage = targetPage > this.pagerControl.TotalPage ? this.pagerControl.TotalPage : targetPage;
            this.RefreshItems();
        }

        private void visualStateButtonLast_Click(object sender, RoutedEventArgs e)
        {
            // Moves to the pager's TotalPage and reloads that page with the stored filter.
            this.pagerControl.CurrentPage = this.pagerControl.TotalPage;
            this.RefreshItems();
        }

        private void visualStateButtonNext_Click(object sender, RoutedEventArgs e)
        {
            // Only moves the pager's page number; RefreshItems then reads CurrentPage to build the
            // request.
            this.pagerControl.CurrentPage++;
            this.RefreshItems();
        }

        private void visualStateButtonPre_Click(object sender, RoutedEventArgs e)
        {
            this.pagerControl.CurrentPage--;
            this.RefreshItems();
        }

        private void visualStateButtonFirst_Click(object sender, RoutedEventArgs e)
        {
            this.pagerControl.CurrentPage = 1;
            this.RefreshItems();
        }

        /// <summary>
        /// Reissues the stored search for the pager's current page. For example, after a title
        /// search, pressing Next keeps TitleKeyWords and sends PageNo 2 with PageSize 20.
        /// </summary>
        private void RefreshItems()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // The last search's title or ID stays for paging and refreshing.
            var request = _SearchRequest ?? new QueryUserWaresListRequest();
            request.ShelvesStatus = 0;
            request.OwnerUserName = BusinessEngine.Default.CurrentContext.User.UserName;
            request.PageNo = this.pagerControl.CurrentPage;
            request.PageSize = this.pagerControl.PageSize;
            parameters.Add("QUERYUSERWARESLIST_REQUEST", request);

            // Passing this as the executor lets the handlers tell this control's searches apart
            // from others through CurrentExecutor.
            BusinessEngine.Default.Execute("SHOP", "SEARCH", parameters, this);
        }

        /// <summary>
        /// The engine may raise this outside the UI thread, so the work is queued on the control's
        /// Dispatcher before any dialog or grid is touched.
        /// </summary>
        [BusinessEventHandler("SHOP", "SEARCH", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SHOP_QUERYUSERWARES_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(this.SHOP_QUERYUSERWARES_ExceptionHandlerImpl), new object[] { sender, args });
        }

        [BusinessEventHandler("SHOP", "SEARCH", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SHOP_QUERYUSERWARES_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // A finished search that did not succeed goes to the _Failed variant, which shows the
            // business error message instead of filling the grid.
            if (args.Result.Equals(BusinessModuleExecuteResult.Succeed))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(this.SHOP_QUERYUSERWARES_ExecutedHandlerImpl), new object[] { sender, args });
                return;
            }
            this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(this.SHOP_QUERYUSERWARES_ExecutedHandlerImpl_Failed), new object[] { sender, args });
        }

        /// <summary>
        /// Runs when a search starts; the queued implementation disables the control and shows the
        /// progress indicator.
        /// </summary>
        [BusinessEventHandler("SHOP", "SEARCH", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SHOP_QUERYUSERWARES_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(this.SHOP_QUERYUSERWARES_ExecuteHandlerImpl), new object[] { sender, args });
        }

        /// <summary>
        /// Starts a new search from the text box, using the combo box's selected item Tag to choose
        /// between title keywords and ware ID.
        /// </summary>
        private void visualStateButtonItemQuery_Click(object sender, RoutedEventArgs e)
        {
            // A new search starts from the first page, so paging and refreshes follow it.
            this.pagerControl.CurrentPage = 1;
            if (this.visualStateTextBoxOuterId.Text.Equals(""))
            {
                _SearchRequest = null;
                RefreshItems();
            }

            // The selected item must be a ComboBoxItem whose Tag is "TITLE" or "ID"; any other tag
            // sends no request.
            if ((((ComboBoxItem)this.comboBoxSearchType.SelectedItem).Tag.ToString()) == "TITLE")
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                var request = new QueryUserWaresListRequest();
                // Title keywords are trimmed, while the ID branch below passes its text as typed.
                request.TitleKeyWords = this.visualStateTextBoxOuterId.Text.Trim();
                request.ShelvesStatus = 0;
                request.OwnerUserName = BusinessEngine.Default.CurrentContext.User.UserName;
                request.PageNo = 1;
                request.PageSize = this.pagerControl.PageSize;

                parameters.Add("QUERYUSERWARESLIST_REQUEST", request);
                // Stored so that paging and post-action refreshes reuse this title filter.
                _SearchRequest = request;

                BusinessEngine.Default.Execute("SHOP", "SEARCH", parameters, this);
            }
            
            ///按ID搜索
            else if ((((ComboBoxItem)this.comboBoxSearchType.SelectedItem).Tag.ToString()) == "ID")
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                var request = new QueryUserWaresListRequest();
                // The ID search goes through SHOP/SEARCH, so its results fill the grid
                // through the same handlers as paging.
                request.WaresId = this.visualStateTextBoxOuterId.Text;
                request.ShelvesStatus = 0;
                request.OwnerUserName = BusinessEngine.Default.CurrentContext.User.UserName;
                request.PageNo = 1;
                request.PageSize = this.pagerControl.PageSize;
                parameters.Add("QUERYUSERWARESLIST_REQUEST", request);
                // Stored so that paging and post-action refreshes repeat the ID filter.
                _SearchRequest = request;

                BusinessEngine.Default.Execute("SHOP", "SEARCH", parameters, this);
            }
        }

        #region MANAGEWARES 管理商品

        /// <summary>
        /// Shares the Dispatcher pattern of the search handlers, but the implementations for
        /// MANAGEWARES do not check CurrentExecutor.
        /// </summary>
        [BusinessEventHandler("SHOP", "MANAGEWARES", typeof(BusinessExceptionEventArgs), "管理商品业务模块执行错误")]
        public void MANAGEWARES_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(this.MANAGEWARES_ExceptionHandlerImpl), new object[] { sender, args });
        }

        [BusinessEventHandler("SHOP", "MANAGEWARES", typeof(BusinessModuleExecutedEventArgs), "管理商品业务模块执行结束")]
        public void MANAGEWARES_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // On success the queued implementation reloads the current page, so the grid reflects
            // the change made by the action.
            if (args.Result.Equals(BusinessModuleExecuteResult.Succeed))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(this.MANAGEWARES_ExecutedHandlerImpl), new object[] { sender, args });
                return;
            }
            this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(this.MANAGEWARES_ExecutedHandlerImpl_Failed), new object[] { sender, args });
        }

        /// <summary>
        /// Runs when a ware action starts; the queued implementation disables the control and shows
        /// progress until the finish or error handler runs.
        /// </summary>
        [BusinessEventHandler("SHOP", "MANAGEWARES", typeof(BusinessModuleExecuteEventArgs), "管理商品业务模块开始执行")]
        public void MANAGEWARES_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(this.MANAGEWARES_ExecuteHandlerImpl), new object[] { sender, args });
        }

        #endregion MANAGEWARES 管理单品







        /// <summary>
        /// Wires the row's delete button when it is bound to a ware and a user is logged in;
        /// otherwise the button is disabled.
        /// </summary>
        private void DeleteShopItemDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null && e.NewValue is WaresSummaryInfo)
            {
                VisualStateButton button = sender as VisualStateButton;
                if (BusinessEngine.Default.CurrentContext.User != null)
                {
                    // A single handler stays attached and reads the row's current item at click
                    // time. The message box text and the request both use that item.
                    button.Click -= new RoutedEventHandler(visualStateButtonDeleteShopItem_ItemClick);
                    button.Click += new RoutedEventHandler(visualStateButtonDeleteShopItem_ItemClick);
                }
                else
                {
                    // With no current user the button is disabled rather than wired, so clicking
                    // it cannot send a request.
                    button.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Reads the ware from the clicked button's DataContext, asks for confirmation, and sends a
        /// single-ID MANAGEWARES request with type 4, the same type used by the bulk delete.
        /// </summary>
        private void visualStateButtonDeleteShopItem_ItemClick(object obj, RoutedEventArgs arg)
        {
            WaresSummaryInfo tempShopItem = (obj as Button).DataContext as WaresSummaryInfo;
            if (tempShopItem == null)
            {
                return;
            }
            // Only OK sends the request; Cancel just marks the click handled.
            if (MessageBox.Show(Window.GetWindow(this), string.Format("您确定要删除商品ID为：[{0}],名为：[{1}] 的商品吗？", tempShopItem.WaresId, tempShopItem.Title), "确认消息", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                var parameters = new Dictionary<string, object>();
                var request = new ManageWaresRequest();
                request.WaresIdStrs = tempShopItem.WaresId;
                request.WaresManageType = 4;
                parameters.Add("MANAGEWARES_REQUEST", request);

                BusinessEngine.Default.Execute("SHOP", "MANAGEWARES", parameters, this);
            }
            // Marking the click handled stops the routed event from bubbling further up, for
            // example to the grid row.
            arg.Handled = true;
        }

        /// <summary>
        /// The edit button is wired only when the logged-in user owns the ware (user names compared
        /// ignoring case) and Examine is not 1.
        /// </summary>
        private void ItemModifyDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null && e.NewValue is WaresSummaryInfo)
            {
                WaresSummaryInfo tempShopItem = e.NewValue as WaresSummaryInfo;
                VisualStateButton button = sender as VisualStateButton;
                if (BusinessEngine.Default.CurrentContext.User != null && string.Compare(BusinessEngine.Default.CurrentContext.User.UserName, tempShopItem.OwnerUserName, true) == 0 && tempShopItem.Examine != 1)
                {
                    // Removing before adding keeps one handler when a recycled row button gets a
                    // new ware.
                    button.Click -= new RoutedEventHandler(visualStateButtonItemModify_ItemClick);
                    button.Click += new RoutedEventHandler(visualStateButtonItemModify_ItemClick);
                }
                else
                {
                    button.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Opens the edit dialog for the row's ware and reloads the current page only if the dialog
        /// returns true.
        /// </summary>
        private void visualStateButtonItemModify_ItemClick(object obj, RoutedEventArgs arg)
        {
            WaresSummaryInfo tempShopItem = (obj as Button).DataContext as WaresSummaryInfo;
            if (tempShopItem == null)
            {
                return;
            }
            // A ware without an ID cannot be edited, so a notice is shown and the control is
            // returned to its enabled, idle state.
            if (string.IsNullOrEmpty(tempShopItem.WaresId))
            {
                var messageBox = new FennonexMessageBox();
                messageBox.Title = "提示";
                messageBox.Message = string.Format("暂无商品信息无法编辑！");
                messageBox.ShowDialog(Window.GetWindow(this)).GetValueOrDefault();
                this.IsEnabled = true;
                this.progressCycle.Close();
                arg.Handled = true;
                return;
            }
            var editDialog = new ShopItemEditDialog();
            // The dialog receives the ware ID with "0" appended.
            editDialog.ShopItemWId = tempShopItem.WaresId+"0" ;
            if (editDialog.ShowDialog(Window.GetWindow(this)).GetValueOrDefault())
            {
                this.RefreshItems();
            }

            arg.Handled = true;
        }

        /// <summary>
        /// Wires the review-request button only for the owner's wares with Examine 0; any other
        /// ware gets a status label from the switch below and a disabled button.
        /// </summary>
        private void RequestVerifyDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null && e.NewValue is WaresSummaryInfo)
            {
                WaresSummaryInfo tempShopItem = e.NewValue as WaresSummaryInfo;
                VisualStateButton button = sender as VisualStateButton;
                if (BusinessEngine.Default.CurrentContext.User != null && string.Compare(BusinessEngine.Default.CurrentContext.User.UserName, tempShopItem.OwnerUserName, true) == 0 && tempShopItem.Examine == 0)
                {
                    button.Click -= new RoutedEventHandler(visualStateButtonRequestVerify_ItemClick);
                    button.Click += new RoutedEventHandler(visualStateButtonRequestVerify_ItemClick);
                }
                else
                {
                    // Examine 1, 2 and 3 get their own labels; every other value, including 0 for
                    // a ware the user does not own, falls to the default label.
                    switch (tempShopItem.Examine)
                    {
                        case 3:
                            button.Content = "未通过审核";
                            break;
                        case 1:
                            button.Content = "审核中";
                            break;
                        case 2:
                            button.Content = "审核通过";
                            break;
                        default:
                            button.Content = "已上架";
                            break;
                    }
                    button.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Sends one MANAGEWARES request with type 3 for the row's ware; the success handler then
        /// reloads the page.
        /// </summary>
        private void visualStateButtonRequestVerify_ItemClick(object obj, RoutedEventArgs arg)
        {
            WaresSummaryInfo tempShopItem = (obj as Button).DataContext as WaresSummaryInfo;
            if (tempShopItem == null)
            {
                return;
            }
            var parameters = new Dictionary<string, object>();
            var request = new ManageWaresRequest();
            request.WaresIdStrs = tempShopItem.WaresId;
            request.WaresManageType = 3;
            parameters.Add("MANAGEWARES_REQUEST", request);

            BusinessEngine.Default.Execute("SHOP", "MANAGEWARES", parameters, this);
            arg.Handled = true;
        }

        /// <summary>
        /// The on-offer button exists only for wares with Examine 2; for all others it is disabled
        /// and collapsed so it takes no space in the row.
        /// </summary>
        private void OnOfferDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null && e.NewValue is WaresSummaryInfo)
            {
                WaresSummaryInfo tempShopItem = e.NewValue as WaresSummaryInfo;
                VisualStateButton button = sender as VisualStateButton;
                if (tempShopItem.Examine == 2)
                {
                    button.Click -= new RoutedEventHandler(visualStateButtonOnOffer_ItemClick);
                    button.Click += new RoutedEventHandler(visualStateButtonOnOffer_ItemClick);
                }
                else
                {
                    button.IsEnabled = false;
                    button.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Sends type 1 for the row's ware. Unlike the other row clicks, it does not mark the event
        /// handled.
        /// </summary>
        private void visualStateButtonOnOffer_ItemClick(object obj, RoutedEventArgs arg)
        {
            WaresSummaryInfo tempShopItem = (obj as Button).DataContext as WaresSummaryInfo;
            if (tempShopItem == null)
            {
                return;
            }
            var parameters = new Dictionary<string, object>();
            var request = new ManageWaresRequest();
            request.WaresIdStrs = tempShopItem.WaresId;
            request.WaresManageType = 1;
            parameters.Add("MANAGEWARES_REQUEST", request);

            BusinessEngine.Default.Execute("SHOP", "MANAGEWARES", parameters, this);
        }

        /// <summary>
        /// Undoes the AutoAttachHandler registration made in the constructor, so the engine stops
        /// routing SHOP events to this control.
        /// </summary>
        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }


        /// <summary>
        /// Copies the header checkbox state to every ware in the grid, treating an indeterminate
        /// state as false. The grid's item list is then redrawn so the row checkboxes show the new
        /// values.
        /// </summary>
        private void checkBoxSelectAll_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in this.dataGridUnderOfferShopItemList.Items)
            {
                if (item is WaresSummaryInfo)
                {
                    (item as WaresSummaryInfo).IsSelected = this.checkBoxSelectAll.IsChecked.GetValueOrDefault(false);
                }
            }
            this.dataGridUnderOfferShopItemList.Items.Refresh();
        }

        /// <summary>
        /// Deletes all selected wares in one request by joining their IDs with commas. For example,
        /// selected "A1" and "B2" build "A1,B2,", which splits into 3 parts; the trailing comma is
        /// then cut to send "A1,B2".
        /// </summary>
        private void visualStateButtonDelAll_Click(object sender, RoutedEventArgs e)
        {
            string waresidStr = "";
            foreach (var item in this.dataGridUnderOfferShopItemList.Items)
            {
                if (item is WaresSummaryInfo && ((WaresSummaryInfo)item).IsSelected)
                {
                    waresidStr = waresidStr + ((WaresSummaryInfo)item).WaresId + ",";
                }
            }
            // With nothing selected, the string is empty and splits into one empty part, so the
            // "select a ware first" notice is shown instead.
            if (waresidStr.Split(new char[] { ',' }).Length > 1)
            {
                var parameters = new Dictionary<string, object>();
                var request = new ManageWaresRequest();
                request.WaresIdStrs = waresidStr.Substring(0, waresidStr.Length - 1);
                request.WaresManageType = 4;
                parameters.Add("MANAGEWARES_REQUEST", request);

                BusinessEngine.Default.Execute("SHOP", "MANAGEWARES", parameters, this);
            }
            else
            {
                this.showMsg("提示", "请先选择一个商品");
                return;
            }
            // Reached only after a request is sent; the empty-selection branch returns early and
            // leaves the header checkbox as it was.
            this.checkBoxSelectAll.IsChecked = false;
        }

        /// <summary>
        /// Same ID-joining as the bulk delete, but sends type 3, the value used by the single-row
        /// review request.
        /// </summary>
        private void visualStateButtonAuAll_Click(object sender, RoutedEventArgs e)
        {
            string waresidStr = "";
            foreach (var item in this.dataGridUnderOfferShopItemList.Items)
            {
                if (item is WaresSummaryInfo && ((WaresSummaryInfo)item).IsSelected)
                {
                    waresidStr = waresidStr + ((WaresSummaryInfo)item).WaresId + ",";
                }
            }
            if (waresidStr.Split(new char[] { ',' }).Length > 1)
            {
                var parameters = new Dictionary<string, object>();
                var request = new ManageWaresRequest();
                request.WaresIdStrs = waresidStr.Substring(0, waresidStr.Length - 1);
                request.WaresManageType = 3;
                parameters.Add("MANAGEWARES_REQUEST", request);

                BusinessEngine.Default.Execute("SHOP", "MANAGEWARES", parameters, this);
            }
            else
            {
                this.showMsg("提示", "请先选择一个商品");
                return;
            }
            this.checkBoxSelectAll.IsChecked = false;
        }

        /// <summary>
        /// Collects only selected wares with Examine 2, so selected wares in any other state are
        /// silently skipped; the request uses type 1, like the single-row on-offer button.
        /// </summary>
        private void visualStateButtonOnSaleAll_Click(object sender, RoutedEventArgs e)
        {
            string waresidStr = "";
            int selectCount = 0;
            foreach (var item in this.dataGridUnderOfferShopItemList.Items)
            {
                //选中并且为已通过审核
                if (item is WaresSummaryInfo && ((WaresSummaryInfo)item).IsSelected && ((WaresSummaryInfo)item).Examine == 2)
                {
                    waresidStr = waresidStr + ((WaresSummaryInfo)item).WaresId + ",";
                    selectCount++;
                }
            }
            // If no selected ware qualifies, the notice tells the user to choose approved wares.
            if (waresidStr.Split(new char[] { ',' }).Length > 1)
            {
                var parameters = new Dictionary<string, object>();
                var request = new ManageWaresRequest();
                request.WaresIdStrs = waresidStr.Substring(0, waresidStr.Length - 1);
                request.WaresManageType = 1;
                parameters.Add("MANAGEWARES_REQUEST", request);

                BusinessEngine.Default.Execute("SHOP", "MANAGEWARES", parameters, this);
            }
            else
            {
                this.showMsg("提示", "请选择审核状态为【已通过审核的商品】，且至少选择一个商品");
            }
            // Runs on both branches, so the header checkbox is cleared even when nothing was sent.
            this.checkBoxSelectAll.IsChecked = false;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The first load happens here, with no stored search and the pager on its initial
            // page.
            this.RefreshItems();
        }

        /// <summary>
        /// When a cell in this template column is copied, the ware ID is put on the clipboard
        /// directly from the row's item.
        /// </summary>
        private void DataGridTemplateColumn_CopyingCellClipboardContent(object sender, System.Windows.Controls.DataGridCellClipboardEventArgs e)
        {
            if (e.Item != null && e.Item is WaresSummaryInfo)
            {
                Clipboard.SetText((e.Item as WaresSummaryInfo).WaresId);
            }
        }



        /// <summary>
        /// Returns the grid's wares whose WaresId is not a substring of result, in their grid
        /// order. Because the check is a substring match, an ID contained in a longer listed ID is
        /// also dropped.
        /// </summary>
        private List<WaresSummaryInfo> Refersh(string result)
        {
            List<WaresSummaryInfo> tempWaresSummaryInfos = new List<WaresSummaryInfo>();
            for (int i = 0; i < this.dataGridUnderOfferShopItemList.Items.Count; i++)
            {
                if (!result.Contains(((this.dataGridUnderOfferShopItemList.Items[i]) as WaresSummaryInfo).WaresId))
                {
                    tempWaresSummaryInfos.Add((this.dataGridUnderOfferShopItemList.Items[i]) as WaresSummaryInfo);
                }
            }
            return tempWaresSummaryInfos;
        }

        /// <summary>
        /// Shows a modal notice owned by this control's window, then re-enables the control.
        /// </summary>
        private void showMsg(string title, string message)
        {
            var msgbox = new FennonexMessageBox();
            msgbox.Title = title;
            msgbox.Message = message;
            msgbox.ShowDialog(Window.GetWindow(this));
            this.IsEnabled = true;
        }

        private void visualStateButton1_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The error dialog appears only for this control's own searches, but the control is
        /// re-enabled and progress closed for any search error it receives.
        /// </summary>
        private void SHOP_QUERYUSERWARES_ExceptionHandlerImpl(object obj, BusinessExceptionEventArgs arg)
        {
            if (arg.CurrentExecutor == this)
            {
                var messageBox = new FennonexMessageBoxBig();
                messageBox.Title = "提示";
                messageBox.Message = string.Format("请求处理失败，错误信息：{0}", arg.TraceException.Message);
                messageBox.ShowDialog(Window.GetWindow(this)).GetValueOrDefault();
            }
            this.IsEnabled = true;
            this.progressCycle.Close();
        }

        /// <summary>
        /// Fills the grid from the response list for this control's searches. Each row's
        /// RecordCount holds the total across pages, so the first row's value feeds the pager's
        /// TotalSize.
        /// </summary>
        private void SHOP_QUERYUSERWARES_ExecutedHandlerImpl(object obj, BusinessModuleExecutedEventArgs arg)
        {
            if (arg.CurrentExecutor == this)
            {
                List<WaresSummaryInfo> result = arg.Results["QUERYUSERWARESLIST_RESPONSE"] as List<WaresSummaryInfo>;
                // An empty page clears the grid and sets the pager total to 0, instead of keeping
                // the previous rows.
                if (result.Count == 0)
                {
                    this.pagerControl.TotalSize = 0;
                    this.dataGridUnderOfferShopItemList.ItemsSource = null;
                    this._ShopItemList = null;
                }
                else
                {
                    this.pagerControl.TotalSize = result[0].RecordCount;
                    ObservableCollection<WaresSummaryInfo> observableCollection;
                    this.dataGridUnderOfferShopItemList.ItemsSource = observableCollection = new ObservableCollection<WaresSummaryInfo>(result);
                    this._ShopItemList = observableCollection;
                }
                // A freshly loaded page has no row selected in the header sense, so the select-all
                // box is reset.
                this.checkBoxSelectAll.IsChecked = new bool?(false);
            }
            this.IsEnabled = true;
            this.progressCycle.Close();
        }

        private void SHOP_QUERYUSERWARES_ExecutedHandlerImpl_Failed(object obj, BusinessModuleExecutedEventArgs arg)
        {
            if (arg.CurrentExecutor == this)
            {
                var messageBox = new FennonexMessageBox();
                messageBox.Title = "提示";
                // Falls back to a fixed "reason unknown" text when the results carry no
                // BussinessErrorMessage entry.
                messageBox.Message = string.Format("处理失败，错误信息：{0}", arg.Results.GetValueOrDefault("BussinessErrorMessage", "失败的原因为：不详"));
                messageBox.ShowDialog(Window.GetWindow(this)).GetValueOrDefault();
            }
            this.IsEnabled = true;
            this.progressCycle.Close();
        }

        /// <summary>
        /// Locks the control only for searches it started itself; the finish and error
        /// implementations above unlock it.
        /// </summary>
        private void SHOP_QUERYUSERWARES_ExecuteHandlerImpl(object obj, BusinessModuleExecuteEventArgs arg)
        {
            if (arg.CurrentExecutor == this)
            {
                this.IsEnabled = false;
                this.progressCycle.Show();
            }
        }

        /// <summary>
        /// Shows the exception message for any MANAGEWARES error routed here, then restores the
        /// enabled, idle state.
        /// </summary>
        private void MANAGEWARES_ExceptionHandlerImpl(object obj, BusinessExceptionEventArgs arg)
        {
            var messageBox = new FennonexMessageBoxBig();
            messageBox.Title = "提示";
            messageBox.Message = string.Format("请求处理失败，错误信息：{0}", arg.TraceException.Message);
            messageBox.ShowDialog(Window.GetWindow(this));
            this.IsEnabled = true;
            this.progressCycle.Close();
        }

        /// <summary>
        /// After a successful action the current page is reloaded with the stored filter, so
        /// deleted or changed wares update in the grid.
        /// </summary>
        private void MANAGEWARES_ExecutedHandlerImpl(object obj, BusinessModuleExecutedEventArgs arg)
        {
            string waresidStr = (arg.Parameters["MANAGEWARES_REQUEST"] as ManageWaresRequest).WaresIdStrs;
            this.RefreshItems();
            this.progressCycle.Close();
            this.IsEnabled = true;
        }

        /// <summary>
        /// Shows the business error message, or the fixed fallback text, and unlocks the control;
        /// the grid is not reloaded.
        /// </summary>
        private void MANAGEWARES_ExecutedHandlerImpl_Failed(object obj, BusinessModuleExecutedEventArgs arg)
        {
            var messageBox = new FennonexMessageBox();
            messageBox.Title = "提示";
            messageBox.Message = string.Format("处理失败，错误信息：{0}", arg.Results.GetValueOrDefault("BussinessErrorMessage", "失败的原因为：不详"));
            messageBox.ShowDialog(Window.GetWindow(this));
            this.IsEnabled = true;
            this.progressCycle.Close();
        }

        /// <summary>
        /// Locks the control while a ware action runs; whichever finish or error implementation
        /// follows unlocks it.
        /// </summary>
        private void MANAGEWARES_ExecuteHandlerImpl(object obj, BusinessModuleExecuteEventArgs arg)
        {
            this.progressCycle.Show();
            this.IsEnabled = false;
        }
    }
}
