/*
 * Lists the current user's trades in a paged data grid and acts on single rows. Some user types
 * pull sold trades from Taobao with a session taken from a login dialog; the others send an
 * order-list request to BusinessEngine.Default. Engine requests pass this control as executor, and
 * results come back through methods tagged with BusinessEventHandler attributes, which marshal
 * onto the UI dispatcher and act only when CurrentExecutor is this control. After Taobao rows are
 * shown, a per-Tid lookup colours each row and sets its buttons, and those buttons lead to detail,
 * order-placing and shipping-sync requests. A DispatcherTimer repeatedly starts a background
 * auto-handling worker, which shares the `trade` session dialog with the rest of the class.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.model.trade;
using FennoNex.Material.DomainModule.Order;
using FennoNex.Material.ServiceDataContract.Order;
using cn.fennonex.desktop.fenxiao.common;
using FennoNex.Common.Util;
using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using System.IO;
using System.Diagnostics;
using Top.Api.Response;
using Top.Api.Domain;
using System.Windows.Threading;
using Top.Api.Util;
using cn.fennonex.desktop.fenxiao.common.tbapihelper;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// TradeSearchSellerManagementControl.xaml 的交互逻辑
    /// </summary>
    public partial class TradeSearchSellerManagementControl : UserControl, IBusinessEventHandler
    {
        /// <summary>
        /// 卖家发货成功
        /// </summary>
        public bool  sendresult=true;
        public string ExpressInformation;
        private string _buyerOrSellerName = string.Empty;

        /// <summary>
        /// The Taobao login dialog and its session, kept across calls. It is null until a Taobao
        /// path first needs it; getTaobaoTrade resets it to null when it holds no session. The
        /// TRADEGET handler and the auto-handling timer read its Top_Session or
        /// _FallbackUrlParameters.
        /// </summary>
        private RequestTaoBaoSessionDialog trade=null;

        /// <summary>
        /// Timer that drives automatic handling. It is created on the first Loaded, gets its
        /// interval from configuration on every load, and is started and stopped by
        /// btnAutoHandleOrders_Click and dTimer_Tick.
        /// </summary>
        DispatcherTimer dTimer;
        /// <summary>
        /// Worker wrapper for automatic handling. It is built only when auto handling is first
        /// switched on, and each timer tick hands it the current session before starting its
        /// background worker.
        /// </summary>
        AutoHandleTaobaoOrders autoHandler;
        /// <summary>
        /// Helper whose showMsg overloads take the progress indicator, so an error box and closing
        /// the spinner happen in one call.
        /// </summary>
        GlobalHelper helper = new GlobalHelper();
        /// <summary>
        /// Wires the control up before any query runs. Handlers are registered with the engine, the
        /// filters get their defaults, and the pager buttons are hooked to handlers that all end in
        /// RefreshItems.
        /// </summary>
        public TradeSearchSellerManagementControl()
        {
            this.InitializeComponent();
            // Registers this control's attributed handlers with the engine; DeatchHandlers removes
            // them again through AutoDetachHandler. Without this call none of the result handlers
            // below would run.
            BusinessEngine.Default.AutoAttachHandler(this);
            // The default search window runs from one month back to the current moment.
            // getTaobaoTrade later trims both ends to whole days.
            this.timeRangeSelectorControl.Start = DateTime.Now.AddMonths(-1);
            this.timeRangeSelectorControl.End = DateTime.Now;
            this.comboBoxStatus.ItemsSource = cn.fennonex.desktop.fenxiao.service.model.stat.StaticFieldsFactory.TradeItemInfoInstance.TradeStatus;
            // Index 1 of the TradeStatus list is selected as the starting filter. The engine path
            // reads it through SelectedValue and the Taobao path through the shown Text.
            this.comboBoxStatus.SelectedIndex = 1;
            // Sets the pager's enabled state from the initial text of the buyer box before the
            // user types anything.
            this.ValidateParameter();

            pagerControl.TotalSize = 0;
            // The Taobao path uses this PageSize of 20. The engine path reads its page size from
            // the pager's setpagesize combo instead, so the two can differ.
            pagerControl.PageSize = 20;

            // The pager buttons are hooked here in code rather than in XAML. Each handler only
            // moves CurrentPage and then reloads through RefreshItems.
            pagerControl.visualStateButtonFirst.Click += new RoutedEventHandler(visualStateButtonFirst_Click);
            pagerControl.visualStateButtonPre.Click += new RoutedEventHandler(visualStateButtonPre_Click);
            pagerControl.visualStateButtonNext.Click += new RoutedEventHandler(visualStateButtonNext_Click);
            pagerControl.visualStateButtonLast.Click += new RoutedEventHandler(visualStateButtonLast_Click);
            pagerControl.visualStateButtonGoTo.Click += new RoutedEventHandler(visualStateButtonGoTo_Click);
        }


        /// <summary>
        /// Jumps to the typed page. When the text does not parse, TryParse writes 0 into
        /// goto_page_num, so the starting 1 is not kept. Only the upper end is capped: with
        /// TotalPage 5, typing 9 gives page 5.
        /// </summary>
        void visualStateButtonGoTo_Click(object sender, RoutedEventArgs e)
        {
            int goto_page_num = 1;
            int.TryParse(pagerControl.visualStateTextBoxPageNum.Text, out goto_page_num);
            // The page is capped at TotalPage before the reload, so asking beyond the last page
            // shows the last page.
            pagerControl.CurrentPage = goto_page_num > pagerControl.TotalPage ? pagerControl.TotalPage : goto_page_num;
            RefreshItems();
        }

        /// <summary>
        /// Jumps to TotalPage, which pagerControl derives from the TotalSize last stored by a
        /// result handler.
        /// </summary>
        void visualStateButtonLast_Click(object sender, RoutedEventArgs e)
        {
            pagerControl.CurrentPage = pagerControl.TotalPage;
            RefreshItems();
        }

        /// <summary>
        /// Steps one page forward. RefreshItems reads CurrentPage, so the new value must be stored
        /// before the reload.
        /// </summary>
        void visualStateButtonNext_Click(object sender, RoutedEventArgs e)
        {
            pagerControl.CurrentPage += 1;
            RefreshItems();
        }

        /// <summary>
        /// Steps one page back, then reloads in the same way as the Next button.
        /// </summary>
        void visualStateButtonPre_Click(object sender, RoutedEventArgs e)
        {
            pagerControl.CurrentPage -= 1;
            RefreshItems();
        }

        void visualStateButtonFirst_Click(object sender, RoutedEventArgs e)
        {
            // Returns to page 1 and reloads.
            pagerControl.CurrentPage = 1;
            RefreshItems();
        }

        /// <summary>
        /// Re-checks the buyer box on every keystroke, so the pager turns on and off while the user
        /// types.
        /// </summary>
        private void visualStateTextBoxBuyerOrSellerName_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.ValidateParameter();
        }


        #region  处理淘宝订单查询异步业务处理
        /// <summary>
        /// Fetches one page of sold trades straight from the Taobao API, synchronously on the
        /// calling thread, and maps each trade into a TOPSimpleTradeItem row. It needs `trade` to
        /// be non-null, which RefreshItems ensures before calling it. It ends by starting the
        /// per-Tid lookup that colours the rows.
        /// </summary>
        private void getTaobaoTrade()
        {

            //获取用于淘宝的session的时候返回错误信息，对应的处理内容
            if (trade != null)
            {
                // A dialog that returned without a session ends the query here. Clearing `trade`
                // makes the next RefreshItems open the login dialog again instead of reusing this
                // empty one.
                if (trade.Top_Session == null)
                {
                    // Reports the failed session lookup and closes the progress indicator in the
                    // same call.
                    helper.showMsg(BusinessStrings.TRADE_GET_TAOBAO_INFO_FAILED_TITLE, BusinessStrings.TRADE_GET_TAOBAO_INFO_FAILED, progressCycle);
                    trade = null;
                    return;
                }
            }
            // The empty status stays in place when the shown name has no code in
            // GetOrderStatusValue.
            string status = "";
            // The shown name is mapped: one not listed in GetOrderStatusValue maps to "0" and is
            // sent as an empty status. "全部" is sent as "-1".
            if (!GetOrderStatusValue(this.comboBoxStatus.Text).Equals("0"))
            {
                status = GetOrderStatusValue(this.comboBoxStatus.Text);
            }
            // The page number and size come from the pager, so the pager handlers only have to set
            // CurrentPage before calling here.
            int pageNo = pagerControl.CurrentPage;//当前页
            int pageSize = pagerControl.PageSize;
            // Both ends are cut to midnight. A start at 15:30 becomes 00:00 of that day, and the
            // end is moved one day forward before cutting, so the whole end day is included.
            DateTime startdate = Convert.ToDateTime(timeRangeSelectorControl.Start.ToString("yyyy-MM-dd 00:00:00"));
            DateTime endtdate = Convert.ToDateTime(timeRangeSelectorControl.End.AddDays(1).ToString("yyyy-MM-dd 00:00:00"));
            // Unlike the engine path, this call runs synchronously inside the click or load
            // handler, and its response is handled inline here rather than in a dispatched
            // handler.
            TradesSoldGetResponse trades = top_item_add.getTaobaoTrade(status, pageNo, pageSize, startdate, endtdate, trade.Top_Session);
            // The status display is shown on the Taobao path; the engine path collapses it again
            // in RefreshItems.
            orderstatusvalue.Visibility = System.Windows.Visibility.Visible;
            List<Trade> l = trades.Trades;
            // An empty page clears the grid and re-enables the control, but pagerControl.TotalSize
            // keeps its earlier value and no per-Tid lookup is sent.
            if (l.Count == 0)
            {
                this.dataGridTrades.ItemsSource = null;
                this.progressCycle.Close();
                this.IsEnabled = true;
            }
            else
            {
                TOPSimpleTradeItem tempItem = null;
                ObservableCollection<TOPSimpleTradeItem> db = new ObservableCollection<TOPSimpleTradeItem>();
                // Each Trade becomes one grid row. All fields are copied from the trade and its
                // orders; the lookup later adds status, colour and button visibility.
                foreach (Trade item in l)
                {
                    tempItem = new TOPSimpleTradeItem();

                    tempItem.Tid = item.Tid.ToString();
                    tempItem.OrderStatusName = GetTaoBaoOrderStatusValue(item.Status);
                    // When a trade has several orders, each one overwrites the title, property
                    // text and outer id, so the row shows the values of the last order.
                    foreach (Order order in item.Orders)
                    {
                        tempItem.WaresTitle = order.Title;
                        // A null SkuPropertiesName is stored as an empty string, so later string
                        // joins such as the order remark never insert "null".
                        if (order.SkuPropertiesName == null)
                        {
                            tempItem.Propnames = "";
                        }
                        else
                        {
                            tempItem.Propnames = order.SkuPropertiesName;
                        }
                        tempItem.Outer_iid = order.OuterIid;
                    }

                    tempItem.WaresImageUrl = item.PicPath;
                    tempItem.Inprice = Convert.ToDecimal(item.Price);
                    tempItem.Num = Convert.ToInt32(item.Num);
                    // The shipping type text is turned into a numeric post way; any text
                    // GetPostWay does not list becomes 0.
                    tempItem.PostType = GetPostWay(item.ShippingType);
                    tempItem.PostFee = Convert.ToDecimal(item.PostFee);
                    tempItem.Buyer = item.BuyerNick;
                    tempItem.BuyerQQ = "";
                    tempItem.BuyerWangWang = "";
                    tempItem.SellerQQ = "";
                    // The seller contact is the current user's Taobao name, not a value taken from
                    // the trade.
                    tempItem.SellerWangWang = cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.User.TaobaoName;
                    tempItem.Consignee = item.ReceiverName;
                    tempItem.AddTime = Convert.ToDateTime(item.Created);
                    tempItem.Province = item.ReceiverState;
                    tempItem.City = item.ReceiverCity;
                    tempItem.District = item.ReceiverDistrict;
                    tempItem.ShortAddress = item.ReceiverAddress;
                    tempItem.Telphone = item.ReceiverMobile;
                    // The total adds the post fee to TotalFee. A TotalFee of 100.00 and a PostFee
                    // of 10.00 give 110.00. The TOP_TRADESOLDGET handler stores TotalFee alone.
                    tempItem.TotalPrice = Convert.ToDecimal(item.TotalFee) + decimal.Parse(item.PostFee);
                    tempItem.Num_iid = item.NumIid.ToString();
                    // The SKU id comes only from the first order's OuterSkuId. "305" becomes 305,
                    // while a value that does not parse as an int, such as "A12", falls to 0
                    // through the catch.
                    if (!string.IsNullOrEmpty(item.Orders[0].OuterSkuId))
                    {
                        try
                        {
                            tempItem.SkuId = int.Parse(item.Orders[0].OuterSkuId);
                        }
                        catch (Exception ex)
                        {
                            tempItem.SkuId = 0;
                        }
                    }
                    else
                    {
                        tempItem.SkuId = 0;
                    }
                    

                    db.Add(tempItem);
                }
                // The rows are also published to ModelContainer.traditems, so other code that
                // reads that shared list sees the same row objects shown in the grid.
                this.dataGridTrades.ItemsSource = db;
                ModelContainer.traditems = db;
                // TotalSize comes from the response's TotalResults, which drives TotalPage for the
                // Last and GoTo buttons.
                pagerControl.TotalSize = int.Parse(trades.TotalResults.ToString());
                // The per-Tid lookup runs only after the grid holds rows, because
                // getItemQueryByTidList builds its request from dataGridTrades.Items.
                getItemQueryByTidList();
                // The control is re-enabled here; the ITEMQUERYBYTID start handler disables it
                // again once the lookup begins.
                this.IsEnabled = true;
                this.progressCycle.Close();
            }
        }
        #endregion

        /// <summary>
        /// Loads the current page by user type and version. Since &amp;&amp; binds tighter than ||,
        /// the Taobao path is taken for level 2 in any version, or for level 3 in the FX version.
        /// Level 3 in other versions uses the engine order list. Any other level, such as 1, loads
        /// nothing.
        /// </summary>
        private void RefreshItems()
        {
            //交易管理刷新触发
            if (cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.User.UserLevel.Equals(2) || //分销商账户
                DefaultConfigUtils.CurrentVersionTag == cn.fennonex.desktop.fenxiao.common.VersionTag.FX  //分销版
                && cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.User.UserLevel.Equals(3)) //卖家账户
            {
                // The first Taobao query opens the login dialog and queries only when it returns
                // true. The dialog stays in `trade` even after a cancel, and getTaobaoTrade resets
                // it if it then holds no session.
                if (trade == null)
                {
                    trade = new RequestTaoBaoSessionDialog();

                    if (trade.ShowDialog(Window.GetWindow(this)).GetValueOrDefault(false))   //弹窗输入淘宝帐户密码
                    {
                        getTaobaoTrade();
                    }
                }
                else
                {
                    getTaobaoTrade();
                }
                // The early return keeps the engine branch from also running for a level 3 user in
                // the FX version.
                return;
            }
            else if (cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.User.UserLevel.Equals(3))
            {
                // Builds the engine order-list request from the filter boxes. Its result arrives
                // later through the TRADESEARCH handlers.
                GetOrderListRequest request = new GetOrderListRequest();
                string buyerOrSellerName = visualStateTextBoxBuyerOrSellerName.Text.Trim();
                // The seller is always the current user; the buyer filter is added only when the
                // trimmed box is not empty.
                if (string.IsNullOrEmpty(buyerOrSellerName))
                {
                    request.Seller = cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.User.UserName;
                }
                else
                {
                    request.Seller = cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.User.UserName;
                    request.Buyer = buyerOrSellerName;
                }
                // The status display used by the Taobao path is collapsed on this path.
                orderstatusvalue.Visibility = System.Windows.Visibility.Collapsed;
                // On this path the combo value is the status row's ID (SelectedValuePath). The
                // Taobao path maps the shown name through GetOrderStatusValue instead.
                request.OrderStatus = int.Parse(comboBoxStatus.SelectedValue.ToString());
                request.PageIndex = pagerControl.CurrentPage;
                // The page size is read from the pager's page-size combo, so it follows the user's
                // choice rather than pagerControl.PageSize.
                request.PageSize = Convert.ToInt32(((this.pagerControl.setpagesize.SelectedItem as ComboBoxItem)).Content);
                // The raw picker times are sent without the midnight trimming done on the Taobao
                // path.
                request.StartTime = this.timeRangeSelectorControl.Start;
                request.EndTime = this.timeRangeSelectorControl.End;
                // The phone, trade id and goods id boxes are read even when setHind has collapsed
                // them; a collapsed box still holds its text.
                request.mobile = this.mobile.Text.Trim();
                request.orderid = this.tid.Text.Trim();
                request.Token = cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.Token;
                request.UserName = cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.UserName;
                request.waresid = this.shopid.Text.Trim();
                Dictionary<string, object> paras = new Dictionary<string, object>();

                paras.Add(BusinessParamKeys.BUSINESS_MODULE_TRADE_ADD_GETORDERLIST_REQUEST, request);

                // Passing `this` as executor is what lets the handlers below tell this control's
                // results apart from runs started elsewhere.
                BusinessEngine.Default.Execute(BusinessModuleGroupKeys.TRADE, BusinessModuleKeys.TRADE_GETORDERLIST, paras, this);
            }
          
        }

        #region 快码

        /// <summary>
        /// Reports an engine exception for the order-list run. The dispatcher hop puts the message
        /// box on the UI thread, and the executor check ignores runs this control did not start.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADESEARCH", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADESEARCH_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(
                delegate(object obj, BusinessExceptionEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        helper.showMsg(BusinessStrings.TRADE_SEARCH_FAILED, string.Format(BusinessStrings.ERROR_DETAIL, arg.TraceException.Message), this.progressCycle);
                        this.IsEnabled = true;
                    }
                }),
                new object[] {sender,args});
        }

        /// <summary>
        /// Handles the end of the order-list run. The success flag is tested on the engine's
        /// thread, and either branch then moves to the UI thread.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADESEARCH", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束"), ]
        public void TRADE_TRADESEARCH_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                    delegate(object obj, BusinessModuleExecutedEventArgs arg)
                    {
                        if (arg.CurrentExecutor == this)
                        {
                            // The response sits under the trade-info-list key as a
                            // GetOrderListResponse.
                            FennoNex.Material.ServiceDataContract.Order.GetOrderListResponse response = arg.Results[BusinessParamKeys.BUSINESS_MODULE_TRADE_RESULTS_TRADEINFOLIST] as FennoNex.Material.ServiceDataContract.Order.GetOrderListResponse;

                            //更新列表
                            if (response.OrderInfoList.Count > 0)
                            {
                                ObservableCollection<OrderInfo> orders = new ObservableCollection<OrderInfo>(response.OrderInfoList);
                                // The total record count is read from the first row, so each
                                // returned OrderInfo is taken to carry the full count in
                                // RecordCount.
                                this.pagerControl.TotalSize = orders[0].RecordCount;
                                this.dataGridTrades.ItemsSource = orders;

                                // Every engine row gets both its send and order buttons shown.
                                // Items.Refresh then re-reads the rows so the changed strings
                                // appear in the grid.
                                for (int i = 0; i < this.dataGridTrades.Items.Count; i++)
                                {
                                    (this.dataGridTrades.Items[i] as OrderInfo).Visibilitysend = "Visible";
                                    (this.dataGridTrades.Items[i] as OrderInfo).Visibilityorder = "Visible";
                                }
                                dataGridTrades.Items.Refresh();
                                // yushu is the page count, the record count divided by the page
                                // size and rounded up. For 45 records at 20 per page, 45 % 20 is
                                // 5, so the result is 45 / 20 + 1 = 3; for 40 records it is
                                // exactly 2.
                                int yushu = this.pagerControl.TotalSize % Convert.ToInt32(((this.pagerControl.setpagesize.SelectedItem as ComboBoxItem)).Content) == 0 ? this.pagerControl.TotalSize / Convert.ToInt32(((this.pagerControl.setpagesize.SelectedItem as ComboBoxItem)).Content) : this.pagerControl.TotalSize / Convert.ToInt32(((this.pagerControl.setpagesize.SelectedItem as ComboBoxItem)).Content) + 1;
                                // The pager label shows the total, the current page and the page
                                // count just worked out.
                                this.pagerControl.lblinfo.Content = string.Format(BusinessStrings.PAGER_INFO, this.pagerControl.TotalSize, this.pagerControl.CurrentPage, yushu);
                            }
                            else
                            {
                                //没有检索到记录
                                this.pagerControl.TotalSize = 0;
                                // With no rows, the grid and the total are reset, so the pager
                                // shows no pages.
                                this.dataGridTrades.ItemsSource = null;
                            }

                            this.IsEnabled = true;
                            this.progressCycle.Close();
                        }
                    }),
                    new object[] { sender, args });
            }
            else
            {
                // No trade of the chosen status comes as an error status (查询无数据).
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                    delegate(object obj, BusinessModuleExecutedEventArgs arg)
                    {
                        if (arg.CurrentExecutor == this)
                        {
                            // A failed run also clears the grid and total before the engine's
                            // error text, or an empty one, is shown.
                            this.pagerControl.TotalSize = 0;
                            this.dataGridTrades.ItemsSource = null;
                            helper.showMsg(BusinessStrings.TRADE_SEARCH_FAILED, string.Format(BusinessStrings.ERROR_DETAIL, arg.Results.GetValueOrDefault(BusinessParamKeys.BUSINESS_ERROR_MSG, "")), this.progressCycle);
                            this.IsEnabled = true;
                        }
                    }),
                    new object[] { sender, args });
            }
        }

        /// <summary>
        /// Disables the control and shows the spinner when this control's order-list run starts.
        /// The executed or exception handler undoes both.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADESEARCH", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADESEARCH_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(
                delegate(object obj, BusinessModuleExecuteEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.IsEnabled = false;
                        this.progressCycle.Show();
                    }
                }),
                new object[] { sender, args });
        }
        #endregion

        /// <summary>
        /// 买家名称为空或不少于5个字符时才允许翻页
        /// </summary>
        private void ValidateParameter()
        {
            // "abcd" (4 characters) disables the pager, while "" or "abcde" enables it. Only
            // paging is blocked; the search button still calls RefreshItems.
            if (visualStateTextBoxBuyerOrSellerName.Text.Length == 0 || visualStateTextBoxBuyerOrSellerName.Text.Length >= 5)
            {
                this.pagerControl.IsEnabled = true;
            }
            else
            {
                this.pagerControl.IsEnabled = false;
            }
        }

        #region 快码
        /// <summary>
        /// Handlers for the sold-trade module. Their success branch repeats the row mapping from
        /// getTaobaoTrade, reading the trade list from the engine results instead of a direct API
        /// call.
        /// </summary>
        [BusinessEventHandler("TRADE", "TOP_TRADESOLDGET", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_SEARCH_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(
                delegate(object obj, BusinessExceptionEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        helper.showMsg(BusinessStrings.TRADE_SEARCH_FAILED, string.Format(BusinessStrings.ERROR_DETAIL, arg.TraceException.Message), this.progressCycle);
                        this.IsEnabled = true;
                    }
                }),
                new object[] { sender, args });
        }

        [BusinessEventHandler("TRADE", "TOP_TRADESOLDGET", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束"), ]
        public void TRADE_SEARCH_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                    delegate(object obj, BusinessModuleExecutedEventArgs arg)
                    {
                        if (arg.CurrentExecutor == this)
                        {
                            // The trade list is read under the same trade-info-list key that the
                            // order-list handler uses, this time as List<Trade>.
                            List<Trade> l = arg.Results[BusinessParamKeys.BUSINESS_MODULE_TRADE_RESULTS_TRADEINFOLIST] as List<Trade>;
                            if (l.Count == 0)
                            {
                                this.dataGridTrades.ItemsSource = null;
                                this.progressCycle.Close();
                                this.IsEnabled = true;
                            }
                            else
                            {
                                TOPSimpleTradeItem tempItem = null;
                                ObservableCollection<TOPSimpleTradeItem> db = new ObservableCollection<TOPSimpleTradeItem>();
                                foreach (Trade item in l)
                                {
                                    tempItem = new TOPSimpleTradeItem();

                                    tempItem.Tid = item.Tid.ToString();
                                    tempItem.OrderStatusName = GetTaoBaoOrderStatusValue(item.Status);
                                    foreach (Order order in item.Orders)
                                    {
                                        tempItem.WaresTitle = order.Title;
                                        if (order.SkuPropertiesName == null)
                                        {
                                            tempItem.Propnames = "";
                                        }
                                        else
                                        {
                                            tempItem.Propnames = order.SkuPropertiesName;
                                        }
                                        tempItem.Outer_iid = order.OuterIid;
                                    }


                                    tempItem.WaresImageUrl = item.PicPath;
                                    tempItem.Inprice = Convert.ToDecimal(item.Price);
                                    tempItem.Num = Convert.ToInt32(item.Num);
                                    tempItem.PostType = GetPostWay(item.ShippingType);
                                    tempItem.PostFee = Convert.ToDecimal(item.PostFee);
                                    tempItem.Buyer = item.BuyerNick;
                                    tempItem.BuyerQQ = "";
                                    tempItem.BuyerWangWang = "";
                                    tempItem.SellerQQ = "";
                                    tempItem.SellerWangWang = cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.User.TaobaoName;
                                    tempItem.Consignee = item.ReceiverName;
                                    tempItem.AddTime = Convert.ToDateTime(item.Created);
                                    tempItem.Province = item.ReceiverState;
                                    tempItem.City = item.ReceiverCity;
                                    tempItem.District = item.ReceiverDistrict;
                                    tempItem.ShortAddress = item.ReceiverAddress;
                                    tempItem.Telphone = item.ReceiverMobile;
                                    // Here TotalPrice is TotalFee alone; with TotalFee 100.00 and
                                    // PostFee 10.00 the row shows 100.00, not 110.00. No SkuId is
                                    // set on this path.
                                    tempItem.TotalPrice = Convert.ToDecimal(item.TotalFee);
                                    tempItem.Num_iid = item.NumIid.ToString();

                                    db.Add(tempItem);
                                }
                                this.dataGridTrades.ItemsSource = db;
                                ModelContainer.traditems=db;
                                // The total count is stored under the list key with "_totalcount"
                                // appended, and 0 is used when it is missing.
                                this.pagerControl.TotalSize = Convert.ToInt32(arg.Results.GetValueOrDefault(BusinessParamKeys.BUSINESS_MODULE_TRADE_RESULTS_TRADEINFOLIST+"_totalcount", 0));
                                getItemQueryByTidList();
                                this.IsEnabled = true;
                                this.progressCycle.Close();
                            }
                        }
                    }),
                    new object[] { sender, args });
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                    delegate(object obj, BusinessModuleExecutedEventArgs arg)
                    {
                        if (arg.CurrentExecutor == this)
                        {
                            helper.showMsg(BusinessStrings.TRADE_SEARCH_FAILED, string.Format(BusinessStrings.ERROR_DETAIL, arg.Results.GetValueOrDefault(BusinessParamKeys.BUSINESS_ERROR_MSG, "")),this.progressCycle);
                            this.IsEnabled = true;
                        }
                    }),
                    new object[] { sender, args });
            }
        }

        [BusinessEventHandler("TRADE", "TOP_TRADESOLDGET", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_SEARCH_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(
                delegate(object obj, BusinessModuleExecuteEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.IsEnabled = false;
                        this.progressCycle.Show();
                    }
                }),
                new object[] { sender, args });
        }
        #endregion
        /// <summary>
        /// 根据淘宝订单，查询对应的商品和单个商品的快码状态：快码订单是否生成、发货状态
        /// </summary>
        private void getItemQueryByTidList()
        {
            // Sends one lookup for all rows on the page, giving three comma-joined lists aligned
            // by row index. Rows with Tids 11 and 22 give "11,22". Both callers invoke it only
            // after filling the grid with at least one row, so each list ends with a comma for
            // Substring to remove.
            string tids = "";
            string Outer_iids = "";
            string num_iids = "";
            int itemcount = dataGridTrades.Items.Count;//获取datagrid的总行数
            //添加datagirdTrades里面的tid
            for (int i = 0; i < dataGridTrades.Items.Count; i++)
            {
                tids += (dataGridTrades.Items[i] as TOPSimpleTradeItem).Tid + ",";
                // A null or empty Outer_iid is replaced by a fixed placeholder, so that list still
                // has one entry per row and its positions stay aligned with the Tids.
                Outer_iids += ((dataGridTrades.Items[i] as TOPSimpleTradeItem).Outer_iid == null || (dataGridTrades.Items[i] as TOPSimpleTradeItem).Outer_iid == "" ? "111111111111" : (dataGridTrades.Items[i] as TOPSimpleTradeItem).Outer_iid) + ",";
                num_iids += (dataGridTrades.Items[i] as TOPSimpleTradeItem).Num_iid + ",";
            }
            Dictionary<string, object> paras = new Dictionary<string, object>();
            paras.Add(ServiceParamKeys.SERVICE_WARESTRADEADD_TID, tids.Substring(0,tids.Length-1));
            paras.Add(ServiceParamKeys.SERVICE_WARESTRADEADD_OUTERIIDS, Outer_iids.Substring(0, Outer_iids.Length - 1));
            paras.Add(ServiceParamKeys.SERVICE_WARESTRADEADD_NUMIIDS, num_iids.Substring(0, num_iids.Length - 1));
            // The reply arrives in ITEMQUERYBYTID_ExecutedHandler, which indexes its result list
            // by row position.
            BusinessEngine.Default.Execute(BusinessModuleGroupKeys.TRADE, BusinessModuleKeys.ITEMQUERYBYTID, paras, this);
        }




      

        #region 快码
        /// <summary>
        /// Reports an exception in the per-Tid lookup and re-enables the control; the rows keep
        /// their fields from the mapping step.
        /// </summary>
        [BusinessEventHandler("TRADE", "ITEMQUERYBYTID", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void ITEMQUERYBYTID_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(
                delegate(object obj, BusinessExceptionEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        helper.showMsg(BusinessStrings.TRADE_SEARCH_FAILED, string.Format(BusinessStrings.ERROR_DETAIL, arg.TraceException.Message),this.progressCycle);
                        this.IsEnabled = true;
                    }
                }),
                new object[] { sender, args });
        }

        /// <summary>
        /// Applies the lookup result to each row: Status code, OrderId, Waresid, background colour
        /// and button visibility. The result list is read by the same index as the grid rows, so it
        /// needs at least as many entries as rows, in row order.
        /// </summary>
        [BusinessEventHandler("TRADE", "ITEMQUERYBYTID", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束"), ]
        public void ITEMQUERYBYTID_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                    delegate(object obj, BusinessModuleExecutedEventArgs arg)
                    {
                        if (arg.CurrentExecutor == this)
                        {
                            // A missing result key gives an empty collection here.
                            ObservableCollection<Tid_numidEntities> tids = arg.Results.GetValueOrDefault(ServiceParamKeys.SERVICE_WARESTRADEADD_TIDLIST, new ObservableCollection<Tid_numidEntities>()) as ObservableCollection<Tid_numidEntities>;
                            // color gets a new value on every pass through the loop, so no row
                            // keeps the previous row's colour.
                            string color = "White";
                            for (int i = 0; i < dataGridTrades.Items.Count; i++)
                            {
                                // The 下单 button shows only for paid rows unless an OrderId is
                                // found below. That text is what GetTaoBaoOrderStatusValue gives
                                // for WAIT_SELLER_SEND_GOODS.
                                string visibilityord = "Visible";
                                (dataGridTrades.Items[i] as TOPSimpleTradeItem).Status = "0";
                                if ((dataGridTrades.Items[i] as TOPSimpleTradeItem).OrderStatusName != "买家已付款，等待卖家发货")
                                {
                                    visibilityord = "Hidden";
                                }
                                // A positional entry with a real Waresid (not null and not the
                                // text "null") marks the row pale red when that value is "0" and
                                // pale yellow otherwise; with no goods id the row stays white.
                                if (tids[i].WaresId != null && !tids[i].WaresId.Equals("null"))
                                {
                                    (dataGridTrades.Items[i]as TOPSimpleTradeItem).Waresid = tids[i].WaresId;
                                    if (tids[i].Waresid.Equals("0"))
                                    {
                                        color = "#FF9797";   //淡红色
                                    }
                                    else
                                    {
                                        color = "#FFFF99";  //淡鹅黄
                                    }
                                }
                                else
                                {
                                    color = "#FFFFFF";  //白色
                                }
                                // Matching by Tid here is separate from the positional lookup
                                // above. Any result with the same Tid sets Status "1", and the
                                // first one whose OrderId is present and not "null" stores the
                                // OrderId, shows the 下单 button and stops the scan.
                                for (int j = 0; j < tids.Count; j++)
                                {
                                    if ((dataGridTrades.Items[i] as TOPSimpleTradeItem).Tid.Trim().ToString().Equals(tids[j].Tid.Trim().ToString()))
                                    {
                                        (dataGridTrades.Items[i] as TOPSimpleTradeItem).Status = "1";
                                        if (tids[j].OrderId != null)
                                        {
                                            if (!tids[j].OrderId.Equals("null"))
                                            {
                                                (dataGridTrades.Items[i]as TOPSimpleTradeItem).OrderId = tids[j].OrderId;
                                                visibilityord = "Visible";
                                                break;
                                            }
                                        }
                                       
                                    }
                                }
                                (dataGridTrades.Items[i] as TOPSimpleTradeItem).Visibilityorder = visibilityord;
                                (dataGridTrades.Items[i] as TOPSimpleTradeItem).BackgroundColor = color;
                                // The compared text is what GetTaoBaoOrderStatusValue gives for
                                // WAIT_BUYER_CONFIRM_GOODS (sent on Taobao). If that mapping
                                // changes, this check changes with it.
                                if (tids[i].FennonexOrderStatus.Equals("20"))
                                {
                                    (dataGridTrades.Items[i]as TOPSimpleTradeItem).Status = "2";
                                    if ((dataGridTrades.Items[i]as TOPSimpleTradeItem).OrderStatusName.Equals("卖家已经发货"))
                                    {
                                        (dataGridTrades.Items[i] as TOPSimpleTradeItem).Visibilitysend = "Hidden";
                                    }
                                    else
                                    {
                                        (dataGridTrades.Items[i] as TOPSimpleTradeItem).Visibilitysend = "Visible";
                                    }
                                }
                                else
                                {
                                    // Status codes: "2" for result status "20", "3" for "-1", "4"
                                    // for "-2". Any other value keeps "0" or "1" from above, and
                                    // outside the "20" case the send button is always hidden.
                                    if (tids[i].FennonexOrderStatus.Equals("-1"))
                                    {
                                        (dataGridTrades.Items[i] as TOPSimpleTradeItem).Status = "3";   //异常
                                    }
                                    if (tids[i].FennonexOrderStatus.Equals("-2"))
                                    {
                                        (dataGridTrades.Items[i] as TOPSimpleTradeItem).Status = "4";   //存在
                                    }
                                    (dataGridTrades.Items[i] as TOPSimpleTradeItem).Visibilitysend = "Hidden";
                                }
                                
                            }
                            // Refresh re-reads every row so the changed colours, statuses and
                            // visibilities appear at once, followed by the final enable and
                            // spinner close for the whole query chain.
                            dataGridTrades.Items.Refresh();
                            this.IsEnabled = true;
                            this.progressCycle.Close();
                        }
                    }),
                    new object[] { sender, args });
            }
            else
            {
                // A failed lookup shows the engine's error text in a modal box, leaving the rows
                // without status colouring.
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                    delegate(object obj, BusinessModuleExecutedEventArgs arg)
                    {
                        if (arg.CurrentExecutor == this)
                        {
                            // The control is re-enabled once the box returns, whatever its result.
                            FennonexMessageBox temp = new FennonexMessageBox();
                            temp.Title = BusinessStrings.TRADE_SEARCH_FAILED;
                            temp.Message = string.Format(BusinessStrings.ERROR_DETAIL, arg.Results.GetValueOrDefault(BusinessParamKeys.BUSINESS_ERROR_MSG, null));
                            temp.ShowDialog(Window.GetWindow(this));
                            this.IsEnabled = true;
                            this.progressCycle.Close();
                        }
                    }),
                    new object[] { sender, args });
            }
        }

        /// <summary>
        /// Disables the control and shows the spinner when the lookup starts; the executed and
        /// exception handlers reverse this.
        /// </summary>
        [BusinessEventHandler("TRADE", "ITEMQUERYBYTID", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void ITEMQUERYBYTID_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(
                delegate(object obj, BusinessModuleExecuteEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.IsEnabled = false;
                        this.progressCycle.Show();
                    }
                }),
                new object[] { sender, args });
        }
        #endregion

        /// <summary>
        /// Hooks the detail click only for engine rows, which are OrderInfo. Removing first and
        /// then adding keeps one handler per button even when the DataContext changes many times,
        /// because delegate equality compares target and method, not the instance.
        /// </summary>
        private void visualStateButtonDetail_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender != null && sender is Button)
            {
                if (e.NewValue != null && e.NewValue is OrderInfo)
                {
                    Button tempButton = sender as Button;
                    tempButton.Click -= new RoutedEventHandler(visualStateButtonDetail_ItemClick);
                    tempButton.Click += new RoutedEventHandler(visualStateButtonDetail_ItemClick);
                }
            }
        }

        /// <summary>
        /// Opens the detail dialog for the button's own row, not the grid selection. A level 3 user
        /// in the GH version gets TradeItemClass 2. A true result reloads the page, and Handled
        /// stops the click from routing further.
        /// </summary>
        private void visualStateButtonDetail_ItemClick(object obj, RoutedEventArgs arg)
        {
            Button tempButton = obj as Button;
            OrderInfo tempItem = tempButton == null ? null : tempButton.DataContext as OrderInfo;
            if (tempItem == null)
            {
                return;
            }
            TradeManagementDialog tradeManagementDialog = new TradeManagementDialog();
            tradeManagementDialog.TradeId = tempItem.OrderId;
            if (BusinessEngine.Default.CurrentContext.User.UserLevel.Equals(3) && DefaultConfigUtils.CurrentVersionTag == VersionTag.GH)
            {
                tradeManagementDialog.TradeItemClass = 2;
            }
            bool? result = tradeManagementDialog.ShowDialog(Window.GetWindow(tempButton));
            if (result.GetValueOrDefault(false))
            {
                this.RefreshItems();
            }
            arg.Handled = true;
        }


        /// <summary>
        /// 查询详细信息-角色：买家
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void visualStateButtonDetail_Click(object sender, RoutedEventArgs e)
        {
            // Opens the detail dialog for the selected grid row. In the FX version the row is a
            // Taobao TOPSimpleTradeItem; otherwise it is an engine OrderInfo. The dialog's result
            // is ignored, so nothing reloads afterwards.
            if (sender != null && sender is Button)
            {
                Button tempButton = sender as Button;
                TradeManagementDialog tradeManagementDialog = new TradeManagementDialog();
                if (DefaultConfigUtils.CurrentVersionTag == cn.fennonex.desktop.fenxiao.common.VersionTag.FX)
                {
                    //FX查看详情
                    TOPSimpleTradeItem taobaotempItem = (TOPSimpleTradeItem)this.dataGridTrades.SelectedItem;
                    // Visibilityorder is "Hidden" only for rows that ITEMQUERYBYTID marked as not
                    // paid and without an OrderId.
                    if (taobaotempItem.Visibilityorder == "Hidden")
                    {
                        helper.showMsg(BusinessStrings.ERROR_TITLE, "你已选择淘宝交易！");
                        this.IsEnabled = true;
                        return;
                    }
                    // TradeItemClass 3 is used for Taobao rows, and the buyer and contact fields
                    // are copied onto the dialog before it opens.
                    tradeManagementDialog.TradeItemClass = 3;
                    tradeManagementDialog.visualStateTextBoxRemark.Text = taobaotempItem.Remark;
                    tradeManagementDialog.Buyer = taobaotempItem.Buyer;
                    tradeManagementDialog.BuyerTrueName = taobaotempItem.BuyerTrueName;
                    tradeManagementDialog.BuyerWangwang = taobaotempItem.BuyerWangWang;
                    tradeManagementDialog.BuyerQQ = taobaotempItem.BuyerQQ;
                    tradeManagementDialog.qqnum.Text = taobaotempItem.BuyerQQ;
                    tradeManagementDialog.wwnum.Text = taobaotempItem.BuyerWangWang;
                    tradeManagementDialog.ReceiverMobile = taobaotempItem.Telphone;
                    tradeManagementDialog.ReceiverMobile = taobaotempItem.Telphone;
                    // A row with no OrderId has no placed order yet, so the dialog receives a
                    // stand-alone OrderInfo built from the row. Otherwise it gets only the
                    // OrderId.
                    if (string.IsNullOrEmpty(taobaotempItem.OrderId))
                    {
                        tradeManagementDialog.TradeItem = TaobaoItem2Order(taobaotempItem);
                    }
                    else
                    {
                        tradeManagementDialog.TradeId = taobaotempItem.OrderId;
                    }
                }
                else
                {
                    //GH查看详情
                    OrderInfo tempItem = this.dataGridTrades.SelectedItem  as OrderInfo;
                    // Engine rows always open with TradeItemClass 2 and their OrderId.
                    tradeManagementDialog.TradeItemClass = 2;
                    tradeManagementDialog.TradeId = tempItem.OrderId;
                    tradeManagementDialog.visualStateTextBoxRemark.Text = tempItem.Remark;
                }

                tradeManagementDialog.ShowDialog(Window.GetWindow(this));
            }
        }

        //转换taobaoItem到订单
        private OrderInfo TaobaoItem2Order(TOPSimpleTradeItem taobaotempItem)
        {
            // Copies a Taobao row into an OrderInfo for the detail dialog. The empty OrderId marks
            // it as not yet placed. OrderStatusName receives the row's Status code ("0" to "4")
            // from the lookup, not the Taobao status text.
            OrderInfo tempItem = new OrderInfo();

            tempItem.OrderId = string.Empty;
            tempItem.Tid = taobaotempItem.Tid;
            tempItem.Waresid = taobaotempItem.Waresid;
            tempItem.WaresTitle = taobaotempItem.WaresTitle;
            tempItem.WaresImageUrl = taobaotempItem.WaresImageUrl;
            tempItem.Inprice = taobaotempItem.Inprice;
            tempItem.Num = taobaotempItem.Num;
            tempItem.TotalPrice = taobaotempItem.TotalPrice;
            tempItem.PropNames = taobaotempItem.Propnames;
            tempItem.PostType = taobaotempItem.PostType;
            tempItem.PostFee = taobaotempItem.PostFee;
            tempItem.OrderStatusName = taobaotempItem.Status;
            tempItem.Seller = taobaotempItem.Seller;
            tempItem.Buyer = taobaotempItem.Buyer;
            // The two buyer contacts are joined with "/", so two empty contacts give "/".
            tempItem.BuyerContact = taobaotempItem.BuyerWangWang + "/" + taobaotempItem.BuyerQQ;
            tempItem.AddTime = taobaotempItem.AddTime;
            tempItem.PostCompany = taobaotempItem.PostCompany;
            tempItem.PostId = taobaotempItem.PostId;
            tempItem.Province = taobaotempItem.Province;
            tempItem.City = taobaotempItem.City;
            tempItem.District = taobaotempItem.District;
            // This copies Address, while the Taobao mappings above fill ShortAddress.
            tempItem.Address = taobaotempItem.Address;
            tempItem.Consignee = taobaotempItem.Consignee;
            tempItem.Telphone = taobaotempItem.Telphone;
            tempItem.Zip = taobaotempItem.Zip;
            tempItem.Remark = taobaotempItem.Remark;
            tempItem.SkuID = taobaotempItem.SkuId;
            return tempItem;
        }


        /// <summary>
        /// 代理下单,角色是买家
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void visualStateButtonOrder_Click(object sender, RoutedEventArgs e)
        {
            // Places an order for the selected Taobao row after asking for a pay password. Rows
            // with no Waresid from the per-Tid lookup are skipped here; the DataContext handler
            // deals with those.
            if (sender != null && sender is Button)
            {
                //淘宝订单实体

                TOPSimpleTradeItem taobaotempItem = (TOPSimpleTradeItem)this.dataGridTrades.SelectedItem;

                if (!string.IsNullOrEmpty(taobaotempItem.Waresid))
                {
                    RequestPayPWDDialog requestPayPWDDialog = new RequestPayPWDDialog();

                    // Nothing is sent unless the password dialog returns true.
                    if (requestPayPWDDialog.ShowDialog(Window.GetWindow(this)).GetValueOrDefault(false))
                    {
                        AddOrderRequest request = new AddOrderRequest();
                        Ord_LogisticsInfo logisticsInfo = new Ord_LogisticsInfo();
                        // The delivery address is the row's ShortAddress together with the
                        // receiver fields copied from the trade.
                        logisticsInfo.Address = taobaotempItem.ShortAddress;
                        logisticsInfo.City = taobaotempItem.City;
                        logisticsInfo.Consignee = taobaotempItem.Consignee;
                        logisticsInfo.District = taobaotempItem.District;
                        logisticsInfo.PostFee = taobaotempItem.PostFee;
                        logisticsInfo.PostType = taobaotempItem.PostType;
                        logisticsInfo.Province = taobaotempItem.Province;
                        logisticsInfo.Telphone = taobaotempItem.Telphone;
                        logisticsInfo.Zip = taobaotempItem.Zip;
                        request.LogisticsInfo = logisticsInfo;
                        request.Num = Convert.ToInt32(taobaotempItem.Num);
                        // The password goes into the request only after passing through
                        // GlobalHelper.GetMd5Str; the typed text itself is not put in the request.
                        request.PayPwd = cn.fennonex.desktop.fenxiao.common.GlobalHelper.GetMd5Str(requestPayPWDDialog.PayPassword);
                        // The remark joins the row remark and property text with "/"; "gift" and
                        // "color:red" give "gift/color:red/".
                        request.Remark = taobaotempItem.Remark + "/" + taobaotempItem.Propnames + "/";
                        request.SkuID = taobaotempItem.SkuId;
                        request.Tid = taobaotempItem.Tid;
                        request.Token = cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.Token;
                        request.UserName = cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.UserName;
                        request.Waresid = taobaotempItem.Waresid;
                        Dictionary<string, object> paras = new Dictionary<string, object>();
                        paras.Add(BusinessParamKeys.BUSINESS_MODULE_TRADE_ADD_ADDORDER_REQUEST, request);
                        // The reply arrives through the TRADEADD handlers, which reload the page
                        // on success.
                        BusinessEngine.Default.Execute(BusinessModuleGroupKeys.TRADE, BusinessModuleKeys.TRADE_ADD, paras, this);
                    }
                }
            }
        }




        #region 快码
        /// <summary>
        /// Reports an exception while placing an order and re-enables the control.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADEADD", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADEADD_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(
                delegate(object obj, BusinessExceptionEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        helper.showMsg(BusinessStrings.TRADE_ADD_FAILED, string.Format(BusinessStrings.ERROR_DETAIL, arg.TraceException.Message),this.progressCycle);
                        this.IsEnabled = true;
                    }
                }),
                new object[] { sender, args });
        }

        /// <summary>
        /// On success, shows a confirmation, then the new order id if the engine returned one, and
        /// reloads the page.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADEADD", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束"), ]
        public void TRADE_TRADEADD_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                    delegate(object obj, BusinessModuleExecutedEventArgs arg)
                    {
                        if (arg.CurrentExecutor == this)
                        {
                            FennonexMessageBox temp = new FennonexMessageBox();
                            temp.Title = BusinessStrings.TRADE_ADD_SUCCESS;
                            temp.ImgAddr = @"pack://application:,,,/fennonex.desktop.fenxiao.common;component/Images/success1.png";

                            temp.Message = string.Format(BusinessStrings.TRADE_ADD_SUCCESS);
                            temp.ShowDialog(Window.GetWindow(this));

                            // A missing ORDER_ID gives an empty string, so the second box is
                            // skipped.
                            string _orderid = arg.Results.GetValueOrDefault(BusinessParamKeys.ORDER_ID, "").ToString();
                            if (!string.IsNullOrEmpty(_orderid))
                            {
                                FennonexMessageBox temp1 = new FennonexMessageBox();
                                temp1.Title ="订单号获取成功" ;
                                temp1.ImgAddr = @"pack://application:,,,/fennonex.desktop.fenxiao.common;component/Images/success1.png";
                                temp1.Message = _orderid;
                                temp1.ShowDialog(Window.GetWindow(this));
                            }
                            
                            this.RefreshItems();
                        }
                        // These two lines sit outside the executor check, so they run for every
                        // successful result delivered to this handler.
                        this.IsEnabled = true;
                        this.progressCycle.Close();
                    }),
                    new object[] { sender, args });
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                    delegate(object obj, BusinessModuleExecutedEventArgs arg)
                    {
                        if (arg.CurrentExecutor == this)
                        {
                            // The failure text is read directly from the results under the error
                            // key.
                            helper.showMsg(BusinessStrings.TRADE_ADD_FAILED, string.Format(BusinessStrings.ERROR_DETAIL, arg.Results[BusinessParamKeys.BUSINESS_ERROR_MSG]),this.progressCycle);
                            this.IsEnabled = true;
                        }
                    }),
                    new object[] { sender, args });
            }
        }

        /// <summary>
        /// Disables the control and shows the spinner when this control's order placement starts.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADEADD", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADEADD_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(
                delegate(object obj, BusinessModuleExecuteEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.IsEnabled = false;
                        this.progressCycle.Show();
                    }
                }),
                new object[] { sender, args });
        }
        #endregion

        /// <summary>
        /// Wired in XAML on the 下单 button. For a row without Waresid the added handler opens
        /// ConfirmTidSend with the Tid, and visualStateButtonOrder_Click skips such rows. Each
        /// DataContext change keeps a single handler attached, which reads the row's current item.
        /// </summary>
        private void visualStateButtonOrder_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender != null && sender is Button)
            {
                if (e.NewValue != null && e.NewValue is TOPSimpleTradeItem)
                {
                    Button tempButton = sender as Button;
                    tempButton.Click -= new RoutedEventHandler(visualStateButtonOrder_ItemClick);
                    tempButton.Click += new RoutedEventHandler(visualStateButtonOrder_ItemClick);
                }
            }
        }

        /// <summary>
        /// Runs for rows that the per-Tid lookup left without a Waresid and shows their Tid in a
        /// ConfirmTidSend dialog. Only that case marks the event handled; rows with a Waresid let
        /// the click keep routing.
        /// </summary>
        private void visualStateButtonOrder_ItemClick(object obj, RoutedEventArgs arg)
        {
            Button tempButton = obj as Button;
            TOPSimpleTradeItem tempTOPSimpleTradeItem = tempButton == null ? null : tempButton.DataContext as TOPSimpleTradeItem;
            if (tempTOPSimpleTradeItem == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(tempTOPSimpleTradeItem.Waresid))
            {
                ConfirmTidSend dialog = new ConfirmTidSend();
                dialog.textBlock1.Text = tempTOPSimpleTradeItem.Tid;
                dialog.ShowDialog(Window.GetWindow(tempButton));
                arg.Handled = true;
            }
        }

        /// <summary>
        /// 买家代确认收货
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonSend_Click(object sender, RoutedEventArgs e)
        {
            // Starts the shipping sync for the selected Taobao row by first fetching the platform
            // order linked to its Tid. The TRADEGET handler then checks the tracking number and
            // sends it on.
            if (sender != null && sender is Button)
            {
                try
                {
                    // Only level 2 and level 3 users can send; other levels do nothing.
                    if (BusinessEngine.Default.CurrentContext.User.UserLevel.Equals(2) || BusinessEngine.Default.CurrentContext.User.UserLevel.Equals(3))
                    {
                        TOPSimpleTradeItem taobaotempItem = (TOPSimpleTradeItem)this.dataGridTrades.SelectedItem;
                        VisualStateButton senderButton = sender as VisualStateButton;
                        if (BusinessEngine.Default.CurrentContext.User != null)
                        {
                            GetOrderInfoRequest request = new GetOrderInfoRequest();
                            // The lookup key is the row's Tid, stored as TaobaoOrderId.
                            request.TaobaoOrderId = taobaotempItem.Tid;
                            request.Token = BusinessEngine.Default.CurrentContext.Token;
                            request.UserName = BusinessEngine.Default.CurrentContext.UserName;
                            Dictionary<string, object> paras = new Dictionary<string, object>();

                            paras.Add(BusinessParamKeys.BUSINESS_MODULE_TRADE_QUERY_REQUEST, request);

                            BusinessEngine.Default.Execute(BusinessModuleGroupKeys.TRADE, BusinessModuleKeys.TRADE_GET, paras, this);

                            // The clicked button stays disabled after the request is sent; this
                            // method does not enable it again.
                            senderButton.IsEnabled = false;
                        }

                    }
                }
                catch (Exception ex)
                {

                }
            }
        }


        #region 快码
        /// <summary>
        /// Reports an exception in the Taobao send. The local showMsg re-enables the control and
        /// closes the spinner after the box is dismissed.
        /// </summary>
        [BusinessEventHandler("TRADE", "TOP_TRADESEND", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TOP_TRADESEND_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(
                delegate(object obj, BusinessExceptionEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        showMsg(BusinessStrings.TOP_TRADE_SEND_FAILED, BusinessStrings.ERROR_DETAIL + arg.TraceException.Message, true);
                    }
                }),
                new object[] { sender, args });
        }

        /// <summary>
        /// Reads the send flag from the results, reports success or the error text, and reloads the
        /// page either way.
        /// </summary>
        [BusinessEventHandler("TRADE", "TOP_TRADESEND", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束"), ]
        public void TRADE_TOP_TRADESEND_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                    delegate(object obj, BusinessModuleExecutedEventArgs arg)
                    {
                        if (arg.CurrentExecutor == this)
                        {
                            // The send outcome is a flag in the results; a false flag still counts
                            // as a completed run, so the error text comes from the error key.
                            bool sendSuccess = Convert.ToBoolean(arg.Results[ServiceParamKeys.SERVICE_TOP_TRADESEND_RESULT]);
                            if (sendSuccess)
                            {
                                showMsg(BusinessStrings.TOP_TRADE_SEND_SUCCESS, BusinessStrings.TOP_TRADE_SEND_SUCCESS, true);
                            }
                            else
                            {
                                showMsg(BusinessStrings.TOP_TRADE_SEND_FAILED, BusinessStrings.TOP_TRADE_SEND_FAILED + arg.Results[BusinessParamKeys.BUSINESS_ERROR_MSG].ToString(), true);
                            }
                            this.RefreshItems();
                        }
                    }),
                    new object[] { sender, args });
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                    delegate(object obj, BusinessModuleExecutedEventArgs arg)
                    {
                        if (arg.CurrentExecutor == this)
                        {
                            // An engine-level failure shows the error text, or an empty one, with
                            // the failure title.
                            showMsg(BusinessStrings.TOP_TRADE_SEND_FAILED, arg.Results.GetValueOrDefault(BusinessParamKeys.BUSINESS_ERROR_MSG, "").ToString(), true);
                        }
                    }),
                    new object[] { sender, args });
            }
        }

        /// <summary>
        /// Disables the control and shows the spinner when the Taobao send starts.
        /// </summary>
        [BusinessEventHandler("TRADE", "TOP_TRADESEND", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TOP_TRADESEND_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(
                delegate(object obj, BusinessModuleExecuteEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.IsEnabled = false;
                        this.progressCycle.Show();
                    }
                }),
                new object[] { sender, args });
        }
        #endregion

        #region 快码
        /// <summary>
        /// Reports an exception while fetching the platform order for the send flow.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADEGET", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADEGET_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(
                delegate(object obj, BusinessExceptionEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        showMsg(BusinessStrings.TRADE_GETBYTID_ERROR, BusinessStrings.ERROR_DETAIL + arg.TraceException.Message, true);
                    }
                }),
                new object[] { sender, args });
        }

        /// <summary>
        /// Validates the fetched order's logistics data and, when it passes, sends the tracking
        /// details to Taobao. The send reuses the session in `trade`, so a Taobao session must
        /// already exist from a query or auto handling.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADEGET", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束"), ]
        public void TRADE_TRADEGET_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                    delegate(object obj, BusinessModuleExecutedEventArgs arg)
                    {
                        if (arg.CurrentExecutor == this)
                        {
                            OrderInfo orderInfo = (arg.Results[BusinessParamKeys.BUSINESS_MODULE_TRADE_RESULTS_TRADEINFOBYTID] as GetOrderInfoResponse).orderInfo;
                            try
                            {
                                // LogisticsHelper.ValidateMailNo checks the tracking number
                                // against the carrier code. A false result or an exception shows a
                                // message and stops, so nothing is sent.
                                bool checkedValue = LogisticsHelper.ValidateMailNo(orderInfo.PostCompany, orderInfo.PostId);
                                if (!checkedValue)
                                {
                                    this.showMsg(BusinessStrings.TRADE_GETBYTID_SUCCESS, "订单号对应的快递单号非法，请修改订单的物流信息后重试.校验条件:" + orderInfo.PostId, true);
                                    return;
                                }
                            }
                            catch (Exception ex)
                            {
                                this.showMsg(BusinessStrings.TRADE_GETBYTID_SUCCESS, ex.Message, true);
                                return;
                            }

                            // Sends only with a non-empty PostCompany and a non-null PostId.
                            if (orderInfo.PostCompany != null && orderInfo.PostCompany != "" && orderInfo.PostId != null && orderInfo.PostCompany != "")
                            {

                                Dictionary<string, object> paras = new Dictionary<string, object>();
                                paras.Add(ServiceParamKeys.SERVICE_TOP_TRADESEND_TID, orderInfo.Tid);
                                paras.Add(ServiceParamKeys.LOGISTICS_COMPANY_CODE, orderInfo.PostCompany);
                                paras.Add(ServiceParamKeys.LOGISTICS_ID,orderInfo.PostId);
                                // The session comes from the login dialog kept in `trade`.
                                paras.Add(ServiceParamKeys.SESSIONID, this.trade.Top_Session);
                                //执行同步到淘宝的接口
                                BusinessEngine.Default.Execute(BusinessModuleGroupKeys.TRADE, BusinessModuleKeys.TOP_TRADESEND, paras, this);

                            }
                            // The control is re-enabled right away; the TOP_TRADESEND start
                            // handler disables it again once the send begins.
                            this.IsEnabled = true;
                            this.progressCycle.Close();
                        }
                    }),
                    new object[] { sender, args });
            }
            else
            {
                // A failed fetch shows the engine's error text after the lookup-failed prefix.
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                    delegate(object obj, BusinessModuleExecutedEventArgs arg)
                    {
                        if (arg.CurrentExecutor == this)
                        {
                            showMsg(BusinessStrings.TRADE_GETBYTID_SUCCESS, BusinessStrings.TRADE_GETBYTID_FAILED + arg.Results.GetValueOrDefault(BusinessParamKeys.BUSINESS_ERROR_MSG, "").ToString(), true);
                        }
                    }),
                    new object[] { sender, args });
            }
        }

        /// <summary>
        /// Disables the control and shows the spinner when the order fetch starts.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADEGET", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADEGET_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(
                delegate(object obj, BusinessModuleExecuteEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.IsEnabled = false;
                        this.progressCycle.Show();
                    }
                }),
                new object[] { sender, args });
        }
        #endregion

        /// <summary>
        /// 获取taobao订单相关的状态获得对应的fxg值的方法
        /// </summary>
        /// <param name="Order_status"></param>
        /// <returns></returns>
        private string GetTaoBaoOrderStatusValue(string Order_status)
        {


            // Turns a Taobao status code into the display text stored in OrderStatusName.
            // "TRADE_FINISHED" gives "交易成功". Any code not listed, including null, gives "无法识别！".
            // The lookup handler compares against two of these texts, so they must stay the same.
            switch (Order_status)
            {
                case "TRADE_NO_CREATE_PAY":
                    Order_status = "拍下未付款";
                    break;
                case "WAIT_BUYER_PAY":
                    Order_status = "等待买家付款";
                    break;
                case "WAIT_SELLER_SEND_GOODS":
                    Order_status = "买家已付款，等待卖家发货";
                    break;
                case "WAIT_BUYER_CONFIRM_GOODS":
                    Order_status = "卖家已经发货";
                    break;
                case "TRADE_BUYER_SIGNED":
                    Order_status = "等待卖家确认,签收";
                    break;
                case "TRADE_FINISHED":
                    Order_status = "交易成功";
                    break;
                default:
                    Order_status = "无法识别！";
                    break;

            }
            return Order_status;
        }

        /// <summary>
        /// 获取传入类型对应的String
        /// </summary>
        /// <param name="Order_status"></param>
        /// <returns></returns>
        private string GetOrderStatusValue(string Order_status)
        {
            // Turns the status combo's shown name into the code sent to Taobao. "已付款" gives "2"
            // and "全部" gives "-1". Any other name gives "0", which getTaobaoTrade sends as an
            // empty status.
            switch (Order_status)
            {
                case "全部":
                    Order_status = "-1";
                    break;
                case "待付款":
                    Order_status = "1";
                    break;
                case "已付款":
                    Order_status = "2";
                    break;
                case "待发货":
                    Order_status = "3";
                    break;
                default:
                    Order_status = "0";
                    break;
            }
            return Order_status;
        }


        /// <summary>
        /// 获取传入类型对应的String
        ///  0
        /// 1 快捷
        /// 2 平邮
        /// 3 EMS
        /// 4 其它
        /// </summary>
        /// <param name="PostWayStr"></param>
        /// <returns></returns>
        private int GetPostWay(string PostWayStr)
        {
            // The input is the trade's ShippingType. Only the four listed texts give 1 to 4;
            // anything else, including null, gives 0.
            int PostWay = 0;
            switch (PostWayStr)
            {
                case "快捷":
                    PostWay = 1;
                    break;
                case "平邮":
                    PostWay = 2;
                    break;
                case "EMS":
                    PostWay = 3;
                    break;
                case "其它":
                    PostWay = 4;
                    break;
                default:
                    PostWay = 0;
                    break;
            }
            return PostWay;
        }

        /// <summary>
        /// 消息弹出框
        /// </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        private void showMsg(string title, string message, bool sign)
        {
            // Shows a modal box, then sets IsEnabled to sign and closes the spinner, so the
            // control stays blocked until the box is dismissed. Every call in this class passes
            // true.
            FennonexMessageBox showResultBox = new FennonexMessageBox();
            showResultBox.Title = title;
            showResultBox.Message = message;
            showResultBox.ShowDialog(Window.GetWindow(this));
            this.IsEnabled = sign;
            this.progressCycle.Close();
        }





        #region 快码
        /// <summary>
        /// Reports an exception from the goods trade-add module in the larger message box, then
        /// re-enables the control.
        /// </summary>
        [BusinessEventHandler("TRADE", "GETWARESTRADEADD", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_GETWARESTRADEADD_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(
                delegate(object obj, BusinessExceptionEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        FennonexMessageBoxBig  temp =   new FennonexMessageBoxBig();
                        temp.Title = BusinessStrings.TRADE_ADD_FAILED;

                        temp.Message = string.Format(BusinessStrings.TRADEADDERRORMSG_ERROR + "{0}", arg.TraceException.Message);
                        temp.ShowDialog(Window.GetWindow(this));
                        this.IsEnabled = true;
                        this.progressCycle.Close();
                    }
                }),
                new object[] { sender, args });
        }

        /// <summary>
        /// Confirms a successful trade-add and reloads the page.
        /// </summary>
        [BusinessEventHandler("TRADE", "GETWARESTRADEADD", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束"), ]
        public void TRADE_GETWARESTRADEADD_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                    delegate(object obj, BusinessModuleExecutedEventArgs arg)
                    {
                        if (arg.CurrentExecutor == this)
                        {
                            FennonexMessageBox temp = new FennonexMessageBox();
                            temp.Title = BusinessStrings.TRADE_ADD_SUCCESS;
                            temp.ImgAddr = @"pack://application:,,,/fennonex.desktop.fenxiao.common;component/Images/success1.png";

                            temp.Message = string.Format(BusinessStrings.TRADE_ADD_SUCCESS);
                            temp.ShowDialog(Window.GetWindow(this));
                        }
                        // The reload and re-enable sit outside the executor check, so they also
                        // run for results started by other executors.
                        this.RefreshItems();
                        this.IsEnabled = true;
                        this.progressCycle.Close();
                    }),
                    new object[] { sender, args });
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                    delegate(object obj, BusinessModuleExecutedEventArgs arg)
                    {
                        if (arg.CurrentExecutor == this)
                        {
                            FennonexMessageBox temp = new FennonexMessageBox();
                            temp.Title = BusinessStrings.TRADE_ADD_FAILED;
                            // The failure message uses the TRADEADDERRORMSG format with the
                            // engine's error text.
                            temp.Message = string.Format(BusinessStrings.TRADEADDERRORMSG, arg.Results[BusinessParamKeys.BUSINESS_ERROR_MSG]);
                            temp.ShowDialog(Window.GetWindow(this));
                            this.IsEnabled = true;
                            this.progressCycle.Close();
                        }
                    }),
                    new object[] { sender, args });
            }
        }

        /// <summary>
        /// Disables the control and shows the spinner when the trade-add run starts.
        /// </summary>
        [BusinessEventHandler("TRADE", "GETWARESTRADEADD", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_GETWARESTRADEADD_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(
                delegate(object obj, BusinessModuleExecuteEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.IsEnabled = false;
                        this.progressCycle.Show();
                    }
                }),
                new object[] { sender, args });
        }
        #endregion

        /// <summary>
        /// 自动处理订单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAutoHandleOrders_Click(object sender, RoutedEventArgs e)
        {
            // The button's Tag is its state: 0 idle, 1 running. Convert.ToInt32 turns a null Tag
            // into 0, so an unset Tag counts as idle. Starting needs dTimer, which
            // UserControl_Loaded creates.
            if (Convert.ToInt32(btnAutoHandleOrders.Tag) == 0)
            {
                // A fresh login dialog is needed when there is none or its _FallbackUrlParameters
                // are null. Auto handling starts only if that dialog returns true.
                if (trade == null || (trade != null && trade._FallbackUrlParameters == null))
                {
                    trade = new RequestTaoBaoSessionDialog();

                    if (trade.ShowDialog(Window.GetWindow(this)).GetValueOrDefault(false))   //弹窗输入淘宝帐户密码
                    {
                        // The worker wrapper is created once and reused on later starts.
                        if (autoHandler == null)
                            autoHandler = new AutoHandleTaobaoOrders();
                        btnAutoHandleOrders.Tag = 1;
                        btnAutoHandleOrders.Content = "自动处理ing...";
                        dTimer.Start();
                        // The last grid column is hidden while auto handling runs and shown again
                        // when it stops.
                        dataGridTrades.Columns[dataGridTrades.Columns.Count - 1].Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    // With a usable dialog already held, auto handling starts at once without
                    // asking for a login.
                    if (autoHandler == null)
                        autoHandler = new AutoHandleTaobaoOrders();
                    btnAutoHandleOrders.Tag = 1;
                    btnAutoHandleOrders.Content = "刷新ing...";
                    dTimer.Start();
                    dataGridTrades.Columns[dataGridTrades.Columns.Count - 1].Visibility = Visibility.Collapsed;
                }

            }
            else
            {
                // Stopping asks for confirmation first. The worker is asked to cancel, the timer
                // stops, and both shared sets of handled Tids are cleared so the next run starts
                // from empty.
                if (System.Windows.Forms.DialogResult.OK == System.Windows.Forms.MessageBox.Show("是否取消自动处理订单？", "提示", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question))
                {
                    autoHandler.backgroundWorker1.CancelAsync();
                    btnAutoHandleOrders.Tag = 0;
                    btnAutoHandleOrders.Content = "刷新";
                    dTimer.Stop();
                    dataGridTrades.Columns[dataGridTrades.Columns.Count - 1].Visibility = Visibility.Visible;
                    ModelContainer.haveHandledAddTids.Clear();
                    ModelContainer.haveHandledSendTids.Clear();

                    // Offers to open today's log, a .xls file in a fixed folder named by today's
                    // date in yyyyMMdd form. Process.Start opens it with the program the system
                    // links to .xls; a missing file gives a short notice.
                    if (System.Windows.Forms.DialogResult.OK == System.Windows.Forms.MessageBox.Show("是否查看当天的订单处理日志？", "提示", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question))
                    {
                        string FullPath;
                        FullPath = "C:\\MirevoData\\" + "Logs-" + System.DateTime.Now.ToString("yyyyMMdd") + ".xls";
                        if (File.Exists(FullPath))
                        {

                            Process.Start(FullPath);
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("今日还没有处理过的订单哦！");
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Each tick checks the session. When the dialog, its fallback parameters or its session is
        /// missing, the timer stops and a new login is asked for. Only a successful login restarts
        /// the timer; after a cancel the timer stays stopped while the button still shows the
        /// running state.
        /// </summary>
        void dTimer_Tick(object sender, EventArgs e)
        {
            if (trade==null || (trade != null && trade._FallbackUrlParameters == null) || (trade!=null && trade.Top_Session==null))
            {
                dTimer.Stop();
                trade = new RequestTaoBaoSessionDialog();
                if (trade.ShowDialog(Window.GetWindow(this)).GetValueOrDefault(false))   //弹窗输入淘宝帐户密码
                {
                    dTimer.Start();
                    autoHandler.Top_Session = trade.Top_Session;
                    // RunWorkerAsync throws while a BackgroundWorker is busy, so a tick that
                    // arrives during a long run is skipped rather than starting a second pass.
                    if (!autoHandler.backgroundWorker1.IsBusy)
                    {
                        autoHandler.backgroundWorker1.RunWorkerAsync();
                    }
                }
            }
            else
            {
                // The current session is handed to the worker on every tick, so a session replaced
                // by a new login is picked up on the next pass.
                autoHandler.Top_Session = trade.Top_Session;
                if (!autoHandler.backgroundWorker1.IsBusy)
                {
                    autoHandler.backgroundWorker1.RunWorkerAsync();
                }
            }
        }

        #region IBusinessEventHandler 成员

        /// <summary>
        /// Undoes the registration made in the constructor, so the engine stops calling this
        /// control's handlers.
        /// </summary>
        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        #endregion

        /// <summary>
        /// 查询订单信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearcheButton_Click(object sender, RoutedEventArgs e)
        {
            // The search button reloads the current page with the current filters; it is not
            // limited by the pager check in ValidateParameter.
            this.RefreshItems();
        }

        /// <summary>
        /// Sets which controls each user type sees, loads the first page and prepares the
        /// auto-handling timer. Level 1 sees neither the auto button nor the filters. Level 3 in
        /// the GH version, or an advanced user, sees the filters without the auto button. Other
        /// level 3 users and level 2 users keep the auto button with the filters hidden.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            //根据用户类型过滤
            if (cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.User.UserLevel.Equals(1))
            {
                //admin
                //自动处理
                btnAutoHandleOrders.Visibility = Visibility.Collapsed;
                setHind(Visibility.Collapsed);
            }
            else
            {
                 if (cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.User.UserLevel.Equals(3))
                {
                    if (DefaultConfigUtils.CurrentVersionTag == VersionTag.GH || cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.User.IsAdvUser == "Y")
                    {
                        //卖家
                        btnAutoHandleOrders.Visibility = Visibility.Collapsed;
                        setHind(Visibility.Visible);
                    }
                    else 
                    {
                        //分销:隐藏查询条件
                       
                        setHind(Visibility.Collapsed);
                       

                    }
                }
                else if (cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.User.UserLevel.Equals(2))
                {
                    setHind(Visibility.Collapsed);
                }
            }
            try
            {
                // Any exception from the first load is dropped, so the control still finishes
                // loading, and the timer below is still set up.
                RefreshItems();
            }
            catch (Exception ex)
            {

            }
            // Loaded fires again whenever the control is re-added to the visual tree, so the
            // timer is created only on the first load and kept after that.
            if (dTimer == null)
            {
                dTimer = new DispatcherTimer();
                dTimer.Tick += new EventHandler(dTimer_Tick);
            }
            // The interval is read from configuration on every load, so a changed setting applies
            // the next time the control loads.
            dTimer.Interval = cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentConfig.AUTOHANDLEORDERS;
        }

        /// <summary>
        /// 设置相关控件隐藏
        /// </summary>
        /// <param name="valu">隐藏关键字</param>
        private void setHind(Visibility valu)
        {
            // Shows or hides the four filter labels and their four input boxes together. Hidden
            // boxes keep their text, and the engine path still reads it.
            this.label1.Visibility = valu;
            this.label2.Visibility = valu;
            this.label3.Visibility = valu;
            this.label6.Visibility = valu;
            this.visualStateTextBoxBuyerOrSellerName.Visibility = valu;
            this.shopid.Visibility = valu;
            this.tid.Visibility = valu;
            this.mobile.Visibility = valu;
        }
    }
}
