/*
 * A WPF control that searches the signed-in user's orders as buyer, filtered by status, date range
 * and an optional seller name, and shows them in a paged grid. Each pager button sets the pager's
 * current page and calls RefreshItems, which builds a GetOrderListRequest and passes it to the
 * business engine as TRADE/TRADESEARCH with this control as executor. The engine answers through
 * three attributed handlers. On start, the control is disabled and a progress indicator is shown.
 * On finish, the grid is filled or a message is shown, and on an exception an error dialog
 * appears. Each handler queues its work on the dispatcher and acts only when the executor is this
 * control. Detail buttons in the rows open a management dialog and search again when it returns
 * true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service;
using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using FennoNex.Material.ServiceDataContract.Order;
using FennoNex.Material.DomainModule.Order;
namespace cn.fennonex.desktop.fenxiao.ui.control.module {
    /// <summary>
    /// TradeSearchBuyerManagementControl.xaml 的交互逻辑
    /// </summary>
    public partial class TradeSearchBuyerManagementControl : UserControl, IBusinessEventHandler {
        private string _buyerOrSellerName=string.Empty;
        public TradeSearchBuyerManagementControl () {
            this.InitializeComponent ();
            // Registers this control with the engine so the attributed TRADESEARCH handlers below
            // receive events; DeatchHandlers is the matching detach call.
            BusinessEngine.Default.AutoAttachHandler (this);

            // The default search window is the last month up to now.
            this.timeRangeSelectorControl.Start = DateTime.Now.AddMonths (-1);
            this.timeRangeSelectorControl.End = DateTime.Now;

            this.comboBoxStatus.ItemsSource = StaticFieldsFactory.TradeItemInfoInstance.TradeStatus;

            // Selects the first status so that Convert.ToInt32 in RefreshItems has a value to
            // convert on the first search.
            this.comboBoxStatus.SelectedIndex = 0;
            // The name box is empty here, so this leaves the pager enabled.
            ValidateParameter ();
            this.pagerControl.TotalSize = 0;
            // This size is sent as the request's PageSize on every search.
            this.pagerControl.PageSize = 20;

            this.pagerControl.visualStateButtonFirst.Click += new System.Windows.RoutedEventHandler (this.visualStateButtonFirst_Click);
            this.pagerControl.visualStateButtonPre.Click += new System.Windows.RoutedEventHandler (this.visualStateButtonPre_Click);
            this.pagerControl.visualStateButtonNext.Click += new System.Windows.RoutedEventHandler (this.visualStateButtonNext_Click);
            this.pagerControl.visualStateButtonLast.Click += new System.Windows.RoutedEventHandler (this.visualStateButtonLast_Click);
            this.pagerControl.visualStateButtonGoTo.Click += new System.Windows.RoutedEventHandler (this.visualStateButtonGoTo_Click);
        }

        private void visualStateButtonGoTo_Click (object sender , RoutedEventArgs e) {
            int tempValue = 1;
            // When the text is not a number, TryParse sets tempValue to 0 rather than keeping 1.
            // The value is only clamped from above: entering 9 with 4 total pages gives page 4.
            int.TryParse (pagerControl.visualStateTextBoxPageNum.Text , out tempValue);
            pagerControl.CurrentPage = tempValue > pagerControl.TotalPage ? pagerControl.TotalPage : tempValue;
            RefreshItems ();
        }

        private void visualStateButtonLast_Click (object sender , RoutedEventArgs e) {
            pagerControl.CurrentPage = pagerControl.TotalPage;
            RefreshItems ();
        }

        private void visualStateButtonNext_Click (object sender , RoutedEventArgs e) {
            // No bounds check is done here; the page is one more than the current one.
            pagerControl.CurrentPage = pagerControl.CurrentPage + 1;
            RefreshItems ();
        }

        private void visualStateButtonPre_Click (object sender , RoutedEventArgs e) {
            pagerControl.CurrentPage = pagerControl.CurrentPage - 1;
            RefreshItems ();
        }

        private void visualStateButtonFirst_Click (object sender , RoutedEventArgs e) {
            pagerControl.CurrentPage = 1;
            RefreshItems ();
        }

        private void preNextButtonControl_Click (object sender , RoutedEventArgs e) {
            RefreshItems ();
        }
        /// <summary>
        /// Every edit re-runs the length rule that enables or disables the pager.
        /// </summary>
        private void visualStateTextBoxBuyerOrSellerName_TextChanged (object sender , TextChangedEventArgs e) {
            ValidateParameter ();
        }

        private void RefreshItems () {
            Dictionary<string , object> paramDic = new Dictionary<string , object> ();
            GetOrderListRequest tempRequest = new GetOrderListRequest ();
            tempRequest.OrderStatus =Convert.ToInt32(comboBoxStatus.SelectedValue);
            // Trimming means a name of only spaces adds no seller filter.
            string name = visualStateTextBoxBuyerOrSellerName.Text.Trim ();
                // The buyer is always the current user; the typed name only narrows results by
                // seller.
                tempRequest.Buyer = BusinessEngine.Default.CurrentContext.UserName;

                 if (!string.IsNullOrEmpty(name))
                {
                    tempRequest.Seller = name;
                }
           
            tempRequest.PageIndex = pagerControl.CurrentPage;
            tempRequest.StartTime = timeRangeSelectorControl.Start;
            tempRequest.EndTime = timeRangeSelectorControl.End;
            tempRequest.PageSize = pagerControl.PageSize;
            paramDic.Add ("request" , tempRequest);

           

            // Passing this as executor is what lets the handlers ignore TRADESEARCH events raised
            // by other controls.
            BusinessEngine.Default.Execute ("TRADE" , "TRADESEARCH" , paramDic , this);
        }

        [BusinessEventHandler ("TRADE" , "TRADESEARCH" , typeof (BusinessExceptionEventArgs) , "业务模块执行错误")]
        public void TRADE_TRADESEARCH_ExceptionHandler (object sender , BusinessExceptionEventArgs args) {
            // Queues the UI work on the control's dispatcher. The control is re-enabled and the
            // progress indicator closed, so a failed search does not leave the view locked.
            this.Dispatcher.BeginInvoke (new BusinessExceptionDelegate (delegate (object obj , BusinessExceptionEventArgs arg) {
                if (arg.CurrentExecutor == this) {
                    FennonexMessageBoxBig tempMsg = new FennonexMessageBoxBig ();
                    tempMsg.Title = "异常提示";
                    tempMsg.Message = string.Format ("查询御蜂币的返利失败\r\n\r\n请稍候重试\r\n\r\n{0}" , arg.TraceException.Message);
                    tempMsg.ShowDialog (Window.GetWindow (this));
                    this.IsEnabled = true;
                    progressCycle.Close ();
                }
            }) , sender , args);
        }

        [BusinessEventHandler ("TRADE" , "TRADESEARCH" , typeof (BusinessModuleExecutedEventArgs) , "业务模块执行结束")]
        public void TRADE_TRADESEARCH_ExecutedHandler (object sender , BusinessModuleExecutedEventArgs args) {
            // Any result other than SUCCESS goes to the message-box branch below.
            if (args.Result.Equals (BusinessModuleExecuteResult.SUCCESS)) {
                this.Dispatcher.BeginInvoke (new BusinessModuleExecutedDelegate (delegate (object obj , BusinessModuleExecutedEventArgs arg) {
                    if (arg.CurrentExecutor == this) {
                        GetOrderListResponse tempResponse = arg.Results["response"] as GetOrderListResponse;
                        List<OrderInfo> tempItems = tempResponse.OrderInfoList;
                        // Paging totals come from the first order's PageCount and RecordCount. An
                        // empty list resets both to 0 and clears the grid.
                        if (tempItems.Count > 0) {
                             this.pagerControl.TotalPage = tempItems[0].PageCount;
                                this.pagerControl.TotalSize = tempItems[0].RecordCount;
                            // The grid gets a new collection for each response, so earlier rows
                            // are replaced, not merged.
                            this.dataGridTrades.ItemsSource = new System.Collections.ObjectModel.ObservableCollection<OrderInfo> (tempItems);
                        } else {
                            this.pagerControl.TotalPage = 0;
                            this.pagerControl.TotalSize = 0;
                            this.dataGridTrades.ItemsSource =null;
                        }
                        this.IsEnabled = true;
                        progressCycle.Close ();
                    }
                }) , sender , args);
            } else {
                this.Dispatcher.BeginInvoke (new BusinessModuleExecutedDelegate (delegate (object obj , BusinessModuleExecutedEventArgs arg) {
                    if (arg.CurrentExecutor == this) {
                        FennonexMessageBox tempMsg = new FennonexMessageBox ();
                        tempMsg.Title = "获取返利记录失败";
                        // Uses the engine's "message" result when there is one, otherwise the
                        // fallback retry text.
                        tempMsg.Message = string.Format ("获取返利记录失败\r\n{0}" , arg.Results.GetValueOrDefault ("message" , "请稍候重试"));
                        tempMsg.ShowDialog (Window.GetWindow (this));
                        this.IsEnabled = true;
                        progressCycle.Close ();
                    }
                }) , sender , args);
            }
        }

        [BusinessEventHandler ("TRADE" , "TRADESEARCH" , typeof (BusinessModuleExecuteEventArgs) , "业务模块开始执行")]
        public void TRADE_TRADESEARCH_ExecuteHandler (object sender , BusinessModuleExecuteEventArgs args) {
            this.Dispatcher.BeginInvoke (new BusinessModuleExecuteDelegate (delegate (object obj , BusinessModuleExecuteEventArgs arg) {
                if (arg.CurrentExecutor == this) {
                    // Disabling the whole control during the search keeps the pager and buttons
                    // from starting another request until a handler re-enables it.
                    this.IsEnabled = false;
                    progressCycle.Show ();
                }
            }) , sender , args);
        }

        private void ValidateParameter () {
            // The pager is enabled when the untrimmed name is empty or has at least 5 characters.
            // For example, "abc" (3 characters) disables it and "abcde" enables it. Spaces count
            // toward the length.
            if (this.visualStateTextBoxBuyerOrSellerName.Text.Length == 0 ||(visualStateTextBoxBuyerOrSellerName.Text.Length >= 5)) {
                this.pagerControl.IsEnabled = true;
            } else {
                this.pagerControl.IsEnabled = false;
            }
           
        }

        /// <summary>
        /// Removes the engine registration made in the constructor so the control stops receiving
        /// TRADESEARCH events.
        /// </summary>
        public void DeatchHandlers () {
            BusinessEngine.Default.AutoDetachHandler (this);
        }

        private void UserControl_Loaded (object sender , RoutedEventArgs e) {
            // The first search runs on load, using the constructor's defaults and page state.
            RefreshItems ();
        }

        //交易详细
        private void visualStateButtonDetail_DataContextChanged (object sender , DependencyPropertyChangedEventArgs e) {
            // One handler stays attached, and it opens the dialog for the order the row shows
            // when clicked.
            if (sender != null && sender is Button && e.NewValue != null && e.NewValue is OrderInfo) {
                Button tempButton = sender as Button;
                tempButton.Click -= new RoutedEventHandler (visualStateButtonDetail_ItemClick);
                tempButton.Click += new RoutedEventHandler (visualStateButtonDetail_ItemClick);
            }
        }

        private void visualStateButtonDetail_ItemClick (object obj , RoutedEventArgs arg) {
            Button tempButton = obj as Button;
            // The order is read from the button's DataContext at click time, so a reused row opens
            // the order it shows now.
            OrderInfo tempItem = tempButton == null ? null : tempButton.DataContext as OrderInfo;
            if (tempItem == null) {
                return;
            }
            TradeManagementDialog tempSetCommisionDialog = new TradeManagementDialog ();
            tempSetCommisionDialog.TradeId = tempItem.OrderId;
            // The label text sets TradeItemClass: "卖家" gives 2 and "买家" gives 1. If both appear,
            // the later check wins with 1. If neither appears, the dialog's default is kept.
            if (this.visualStateLabelBuyerOrSeller.Content.ToString ().Contains("卖家"))
            {
                tempSetCommisionDialog.TradeItemClass = 2;
            }
             if (this.visualStateLabelBuyerOrSeller.Content.ToString().Contains("买家"))
            {
                tempSetCommisionDialog.TradeItemClass = 1;
            }
            // A false or null dialog result skips the refresh; only true triggers a new search of
            // the current page.
            if (tempSetCommisionDialog.ShowDialog(Window.GetWindow(tempButton)).GetValueOrDefault(false))
            {
                this.RefreshItems();
            }
            // Marks the click handled so it does not bubble further up the visual tree.
            arg.Handled = true;
        }
    }
}
