/*
 * Shows one order in a modal window and lets the user ship it, mark it finished, or request or
 * handle a refund, depending on TradeItemClass (1 seller view, 2 buyer view, 3 the save-time edit
 * box). Setting TradeId sends a TRADEGET request through BusinessEngine, and its success handler
 * assigns TradeItem, whose change callback fills the fields and decides which action buttons show.
 * The send button issues TRADESEND, and the refund button issues GETTRADERF, whose result opens a
 * refund sub-dialog. Every request has start, error and finish handlers that run on the
 * Dispatcher, react only when CurrentExecutor is this dialog, and disable the window and show
 * progressCycle until the request ends. TradeItemClass has to be set before TradeItem or TradeId,
 * because both callbacks read it, and _IsNeedRefresh is handed back as DialogResult when the
 * window closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.ui.control;
using FennoNex.Common.Util;
using FennoNex.Material.DomainModule.Order;
using FennoNex.Material.ServiceDataContract.Order;
using RefundType = cn.fennonex.desktop.fenxiao.dictionary.RefundType;


namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// TradeManagementDialog.xaml 的交互逻辑
    /// </summary>
    public partial class TradeManagementDialog : Window, IBusinessEventHandler
    {
        /// <summary>
        /// 交易项类型:卖家1,买家2,保存时的编辑框3
        /// </summary>
        public int TradeItemClass { get; set; }
        /// <summary>
        /// 状态描述
        /// </summary>
        public string StatusDesc { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string TaoBaoAddtime { get; set; }
        /// <summary>
        /// 收货人地址
        /// </summary>
        public string ReceiverAddress { get; set; }
        /// <summary>
        /// 买家姓名
        /// </summary>
        public string Buyer { get; set; }
        /// <summary>
        /// 买家真实姓名
        /// </summary>
        public string BuyerTrueName { get; set; }
        /// <summary>
        /// 买家旺旺
        /// </summary>
        public string BuyerWangwang { get; set; }
        /// <summary>
        /// 买家QQ
        /// </summary>
        public string BuyerQQ { get; set; }
        /// <summary>
        /// 收货人手机号
        /// </summary>
        public string ReceiverMobile { get; set; }
        /// <summary>
        /// 交易价格
        /// </summary>
        public double Inprice { get; set; }
        /// <summary>
        /// 交易图片
        /// </summary>
        public string Image { get; set; }
        /// <summary>
        /// 交易数量
        /// </summary>
        public int Num { get; set; }
        /// <summary>
        /// 交易名称
        /// </summary>
        public string TaobaoTitle { get; set; }
        /// <summary>
        /// 邮费
        /// </summary>
        public string PostFee { get; set; }
        /// <summary>
        /// 交易属性
        /// </summary>
        public string Propnames { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        public string Orderid { get; set; }
        /// <summary>
        /// 交易号
        /// </summary>
        public string Waresid { get; set; }
        /// <summary>
        /// 退款单对象
        /// </summary>
        private RefundInfo TraderfItem;
        /// <summary>
        /// Whether the caller should reload after this dialog closes. It becomes true after a
        /// successful send, takes the finish dialog's result, and is copied into DialogResult by
        /// the close handler and the send-success path.
        /// </summary>
        private bool? _IsNeedRefresh=false;

        public TradeManagementDialog()
        {
            InitializeComponent();
            // Registers this instance's [BusinessEventHandler] methods so the TRADE module results
            // below reach it; DeatchHandlers undoes this, and nothing in this class calls it.
            BusinessEngine.Default.AutoAttachHandler(this);
            // The company list feeds the combo box whose SelectedValue is later used as the
            // carrier code; TradeItem_Changed loads it again before selecting the order's carrier.
            comboBoxCompanies.ItemsSource = LogisticsHelper.GetCompanyInfoList();
        }

        /// <summary>
        /// 交易项
        /// </summary>
        public static DependencyProperty TradeItemProperty = DependencyProperty.Register(
            "TradeItem",
            typeof(OrderInfo),
            typeof(TradeManagementDialog),
            new PropertyMetadata(default(OrderInfo), TradeItem_Changed)
        );

        /// <summary>
        /// 交易项
        /// </summary>
        public OrderInfo TradeItem
        {
            // Assigning this property, as the TRADEGET success handler does, runs
            // TradeItem_Changed and rebuilds the whole display from the new order.
            get { return GetValue(TradeItemProperty) as OrderInfo; }
            set { this.SetValue(TradeItemProperty, value); }
        }

        /// <summary>
        /// 交易Id
        /// </summary>
        public static DependencyProperty TradeIdProperty = DependencyProperty.Register(
            "TradeId",
            typeof(string),
            typeof(TradeManagementDialog),
            new PropertyMetadata(default(string), TradeId_Changed)
        );

        /// <summary>
        /// 交易Id
        /// </summary>
        public string TradeId
        {
            // Assigning a non-null string runs TradeId_Changed, which starts the TRADEGET request
            // that later fills TradeItem.
            get { return GetValue(TradeIdProperty) as string; }
            set { this.SetValue(TradeIdProperty, value); }
        }

        /// <summary>
        /// Static change callback that copies the order into the controls and sets the button
        /// states; a null value is ignored. With TradeItemClass left at 0 or set to 3, neither role
        /// branch runs, so all three action buttons stay collapsed.
        /// </summary>
        private static void TradeItem_Changed(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (!(obj is TradeManagementDialog)) return;
            if ((args.NewValue == null) || !(args.NewValue is OrderInfo)) return;
            TradeManagementDialog control = obj as TradeManagementDialog;
            OrderInfo tradeInfo = args.NewValue as OrderInfo;
            bool IsDealerTrade = false;//判断是否零售商发出的交易
            // The order counts as the dealer's own when its Seller equals the logged-in user name.
            // The seller view (class 1) offers actions only when this is false, and the buyer view
            // (class 2) only when it is true.
            if (tradeInfo.Seller == BusinessEngine.Default.CurrentContext.UserName) IsDealerTrade = true;
            // Contact details always come from SellerInfo, whatever the view; when SellerInfo is
            // null both stay empty, which collapses the Wangwang and QQ controls further down.
            string Wangwang = "", QQ = "";
            if (tradeInfo.SellerInfo != null)
            {
                Wangwang = tradeInfo.SellerInfo.Wangwang;
                QQ = tradeInfo.SellerInfo.QQ;
            }
            control.comboBoxCompanies.ItemsSource = LogisticsHelper.GetCompanyInfoList();

            // The order object itself is changed so that the grid shows each property on its own
            // line, e.g. "a;b" becomes "a;\nb".
            if (tradeInfo.PropNames != "")
            {
                tradeInfo.PropNames = tradeInfo.PropNames.Replace(";", ";\n");
            }
            System.Windows.Controls.DataGrid dataGrid = control.dataGridTradeShopItemList;
            #region 加载交易列表
            // The grid is given a one-item collection holding just this order.
            var tradeItemList = new ObservableCollection<OrderInfo>() { tradeInfo };
            dataGrid.ItemsSource = tradeItemList;
            #endregion
            #region 加载交易信息
            // The name and phone default to the buyer's; the seller branch overwrites them with
            // the seller's values.
            control.visualStateTextBoxUserName.Text = tradeInfo.Buyer;
            control.visualStateTextTruename.Text = tradeInfo.Buyer;
            control.visualStateTextPhoneNum.Text = tradeInfo.Telphone;
            #region 旺旺状态判断
            control.wangWangButtonUser.WangWang = Wangwang;
            control.wwnum.Text = Wangwang;
            // The Wangwang button, label and number are collapsed when there is no number; nothing
            // in this class makes them visible again.
            if (string.IsNullOrEmpty(Wangwang))
            {
                control.wangWangButtonUser.Visibility = Visibility.Collapsed;
                control.visualStateLabelWangWang.Visibility = Visibility.Collapsed;
                control.wwnum.Visibility = Visibility.Collapsed;
            }
            #endregion

            #region QQ状态判断
            control.qQButtonUser.QQ = QQ;
            control.qqnum.Text = QQ;
            // Same rule for QQ: an empty number collapses its button, label and text.
            if (string.IsNullOrEmpty(QQ))
            {
                control.qQButtonUser.Visibility = Visibility.Collapsed;
                control.visualStateLabelQQ.Visibility = Visibility.Collapsed;
                control.qqnum.Visibility = Visibility.Collapsed;
            }
            #endregion
            control.visualStateTextBoxItemId.Text = tradeInfo.Waresid;            
            control.visualStateTextBoxStatus.Text = tradeInfo.OrderStatusName;            
            control.visualStateTextBoxOrder.Text = tradeInfo.TotalPrice.ToString();            
            control.visualStateTextBoxOrderId.Text = tradeInfo.OrderId;            
            // Formats the time as year, month and day with Chinese unit characters, followed by a
            // 24-hour time.
            control.visualStateTextBoxAddtime.Text = tradeInfo.AddTime.ToString("yyyy年MM月dd日 HH:mm");            
            control.visualStateTextBoxConsignee.Text = tradeInfo.Consignee;            
            control.visualStateTextBoxTelphone.Text = tradeInfo.Telphone;            
            control.visualStateTextBoxTBId.Text = tradeInfo.Tid;            
            control.visualStateTextBoxRevAddr.Text = tradeInfo.Address;            
            control.visualStateTextPostway.Text = tradeInfo.PostTypeNsame;            
            control.zip.Text = tradeInfo.Zip;
            // The same carrier string selects the combo box entry and fills the free-text carrier
            // box used for the "其他" choice.
            control.comboBoxCompanies.SelectedValue = tradeInfo.PostCompany;
            control.visualStateTextBoxTransfer.Text = tradeInfo.PostCompany;
            control.visualStateTextBoxTransferId.Text = tradeInfo.PostId;
            #endregion


            //设置按钮状态
            control.visualStateButtonFinish.Visibility = Visibility.Collapsed;
            // All three action buttons start collapsed, and only the role branches below make any
            // of them visible again.
            control.visualStateButtonRefuse.Visibility = Visibility.Collapsed;
            control.visualStateButtonSend.Visibility = Visibility.Collapsed;

            //依赖按钮状态
            if (control.TradeItemClass == 1)
            {
                #region 卖家
                // Seller view: the user block shows the seller's nickname and mobile (empty
                // without SellerInfo), and its header and label are relabelled to match.
                control.visualStateTextBoxUserName.Text = tradeInfo.Seller;
                control.visualStateTextTruename.Text = tradeInfo.Seller;
                control.visualStateTextPhoneNum.Text = tradeInfo.SellerInfo != null ? tradeInfo.SellerInfo.Mobile : "";
                control.userMessage.Header = "卖家信息";
                control.visualStateLabelUsername.Content = "卖家昵称";
                #region 卖家旺旺状态判断
                if (string.IsNullOrEmpty(Wangwang))
                {
                    control.wangWangButtonUser.Visibility = Visibility.Collapsed;
                    control.visualStateLabelWangWang.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // Sets the Wangwang number again even though the shared block above already
                    // assigned it.
                    control.wangWangButtonUser.WangWang = Wangwang;
                }
                #endregion
                #region 卖家QQ状态判断
                if (string.IsNullOrEmpty(QQ))
                {
                    control.qQButtonUser.Visibility = Visibility.Collapsed;
                    control.visualStateLabelQQ.Visibility = Visibility.Collapsed;
                }
                else
                {
                    control.qQButtonUser.QQ = QQ;
                }
                #endregion

                // The seller view cannot edit the carrier; the free-text carrier box is disabled
                // and hidden.
                control.comboBoxCompanies.IsEnabled = false;
                control.visualStateTextBoxTransfer.IsEnabled = false;
                control.visualStateTextBoxTransfer.Visibility = Visibility.Hidden;
                // Actions appear only when the order is not the dealer's own and its status is
                // neither 3 nor 4.
                if (!IsDealerTrade && tradeInfo.OrderStatus != 3 && tradeInfo.OrderStatus!=4)
                {
                    control.visualStateButtonRefuse.Visibility = Visibility.Visible;
                    // The button label drives ExecuteByCommand: with RefundStatus 0 it reads
                    // "退款申请" and opens the refund-treaty editor, otherwise it reads "处理退款" and
                    // fetches the existing refund record.
                    if (tradeInfo.RefundStatus == 0)
                    {
                        control.visualStateButtonRefuse.Content = "退款申请";
                    }
                    else
                    {
                        control.visualStateButtonRefuse.Content = "处理退款";
                    }
                    // Of the two statuses listed, only WAIT_SELLER_SEND_GOODS shows the finish
                    // button.
                    switch (tradeInfo.OrderStatus)
                    {
                        case (int)TradeStatus.WAIT_BUYER_PAY://等待买家付款
                            break;
                        case (int)TradeStatus.WAIT_SELLER_SEND_GOODS://等待卖家发货
                            control.visualStateButtonFinish.Visibility = Visibility.Visible;
                            break;
                    }
                }

                #endregion
            }
            else if (control.TradeItemClass == 2)
            {
                #region 买家
                // Buyer view: actions appear only for the dealer's own orders with a status other
                // than 3 or 4, and the refund button always reads "处理退款".
                if (IsDealerTrade && tradeInfo.OrderStatus != 3 && tradeInfo.OrderStatus != 4)
                {
                    control.visualStateButtonRefuse.Content = "处理退款";
                    // Without a refund (RefundStatus 0) the button is both disabled and hidden, so
                    // it cannot be clicked; any other status shows and enables it.
                    if (tradeInfo.RefundStatus == 0)
                    {
                        control.visualStateButtonRefuse.IsEnabled = false;
                        control.visualStateButtonRefuse.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        control.visualStateButtonRefuse.IsEnabled = true;
                        control.visualStateButtonRefuse.Visibility = Visibility.Visible;
                    }
                    switch (tradeInfo.OrderStatus)
                    {
                        // The send button becomes visible only in the WAIT_BUYER_PAY state;
                        // WAIT_SELLER_SEND_GOODS adds nothing.
                        case (int)TradeStatus.WAIT_BUYER_PAY://等待买家付款
                            //设置按钮状态
                            control.visualStateButtonSend.Visibility = Visibility.Visible;
                            break;
                        case (int)TradeStatus.WAIT_SELLER_SEND_GOODS://等待卖家发货
                            break;
                    }
                }
                #endregion
            }
        }
        /// <summary>
        /// 交易Id变更时触发
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        public static void TradeId_Changed(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // Static callback that turns a new TradeId into a TRADEGET request; null or non-string
            // values send nothing.
            if (!(obj is TradeManagementDialog)) return;
            TradeManagementDialog control = obj as TradeManagementDialog;
            if ((args.NewValue != null) && args.NewValue is string)
            {
                #region 获取交易信息
                string tradeId = args.NewValue as string;
                var data = new Dictionary<string, object>();
                GetOrderInfoRequest requestItem = new GetOrderInfoRequest();
                // The "tb--" prefix selects the other id field, e.g. "tb--12345" is sent as
                // TaobaoOrderId "12345", while any other value is sent unchanged as OrderId.
                if (tradeId.StartsWith("tb--")) requestItem.TaobaoOrderId = tradeId.Substring(4);
                else requestItem.OrderId = tradeId;
                // The dialog is passed as the executor, so the TRADEGET handlers, which check
                // CurrentExecutor, react only to this request.
                data.Add("requestItem", requestItem);
                // 输入交易查看中所需要数据：交易项
                BusinessEngine.Default.Execute(
                    "TRADE",
                    "TRADEGET",
                    data,
                    control
                );
                #endregion
            }
        }

        //加载后进行设置
        private void dialogInnerFrameControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The free-text carrier box starts hidden until "其他" is chosen; PreRender then applies
            // the role-specific editability and button visibility.
            visualStateTextBoxTransfer.Visibility = Visibility.Hidden;
            PreRender();
        }

        #region 发货操作

        /// <summary>
        /// 点击发货按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonSend_Click(object sender, RoutedEventArgs e)
        {
            // Sending needs a carrier, from either the combo box or the free-text box, plus a
            // non-blank tracking number; otherwise a warning is shown and nothing is sent.
            if (((visualStateTextBoxTransfer.Text.Trim().Length <= 0) && (comboBoxCompanies.SelectedValue == null))
                || (visualStateTextBoxTransferId.Text.Trim().Length <= 0))
            {
                MessageBox.Show("物流信息不能为空！", "警告", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            bool validateMailNo;
            try
            {
                // The tracking number is checked against the selected carrier code. Any exception,
                // including one from a null combo selection, produces the same "wrong number"
                // message as a failed check, and the send is abandoned.
                string companyCode = comboBoxCompanies.SelectedValue.ToString();

                //物流单号运单规则验证
                validateMailNo = LogisticsHelper.ValidateMailNo(companyCode, visualStateTextBoxTransferId.Text.Trim());
                if (!validateMailNo)
                {
                    MessageBox.Show("单号有误请检查后重新输入！", "警告", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("单号有误请检查后重新输入！", "警告", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            //发货操作
            var data = new Dictionary<string, object>();
            // Build the send request from the loaded order's id (or TradeId) and the trimmed
            // tracking number.
            SendGoodsRequest requestItem = new SendGoodsRequest();
            // The loaded order's id is sent as the order id; TradeId is used when no order is loaded.
            requestItem.OrderId = TradeItem != null ? TradeItem.OrderId : TradeId;
            requestItem.PostId = visualStateTextBoxTransferId.Text.Trim();

            //物流公司字母转换
            string CompanyCode = comboBoxCompanies.SelectedValue.ToString();
            // When "其他" is selected, the typed carrier text replaces the combo value as the
            // carrier code sent to the server.
            if (comboBoxCompanies.SelectedValue.ToString() == "其他")
            {
                CompanyCode = visualStateTextBoxTransfer.Text.Trim();
            }

            requestItem.CompanyCode = CompanyCode;
            // The dialog is the executor here too, so only its TRADESEND handlers react.
            data.Add("requestItem", requestItem);
            BusinessEngine.Default.Execute(
                "TRADE",
                "TRADESEND",
                data,
                this
            );

        }
        #endregion

        #region 已完成操作

        /// <summary>
        /// 点击已完成按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonFinish_Click(object sender, RoutedEventArgs e)
        {
            //已完成页面跳转
            TradeFinishDialog tradeFinishDialog = new TradeFinishDialog(TradeItem != null ? TradeItem.OrderId : TradeId);
            // The finish dialog's result overwrites _IsNeedRefresh. Only true disables and hides
            // the finish and refund buttons so the order cannot be acted on again.
            _IsNeedRefresh = tradeFinishDialog.ShowDialog(Window.GetWindow(this), false, false);
            if (_IsNeedRefresh == true)
            {
                visualStateButtonFinish.IsEnabled = false;
                visualStateButtonFinish.Visibility = Visibility.Hidden;
                visualStateButtonRefuse.IsEnabled = false;
                visualStateButtonRefuse.Visibility = Visibility.Hidden;
            }
        }
        #endregion

        #region 处理退款操作
        /// <summary>
        /// 点击处理退款按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonRefuse_Click(object sender, RoutedEventArgs e)
        {
            // The action depends on the button's current text, which TradeItem_Changed and
            // ExecuteByCommand set.
            ExecuteByCommand();
        }
        #endregion

        /// <summary>
        /// 选择物流公司时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection changes nothing. Choosing "其他" reveals the free-text carrier
            // box, and any other carrier hides it again.
            if (comboBoxCompanies.SelectedValue == null) return;
            if (comboBoxCompanies.SelectedValue.ToString() == "其他")
            {
                visualStateTextBoxTransfer.Visibility = Visibility.Visible;
            }
            else
            {
                visualStateTextBoxTransfer.Visibility = Visibility.Hidden;
            }
        }

        #region 关闭
        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            // Hands the refresh flag back to the opener as the dialog result before closing.
            this.DialogResult = _IsNeedRefresh;
            this.Close();
        }
        #endregion

        #region 拖动
        private void dialogInnerFrameControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the borderless window be moved by dragging with the left mouse button.
            this.DragMove();
        }
        #endregion

        #region 打开对话框（含切换处理）

        /// <summary>
        /// 打开对话框（含切换处理）
        /// </summary>
        /// <param name="received">是否已收到货</param>
        private void ShowDialog(bool? received)
        {
            //判断是否发布给卖家留言
            if (visualStateButtonRefuse.Content.ToString() == "留言")
            {
                // Opens the sub-dialog that matches the refund button's text and passes it the
                // order and the refund record fetched by GETTRADERF. With the text "留言" the
                // leave-message dialog opens; any text other than "留言" and "处理退款" opens nothing.
                TradePublishLeaveMessageDialog tradePublishLeaveMessageDialog = new TradePublishLeaveMessageDialog();
                //传交易项
                tradePublishLeaveMessageDialog.PublishLeaveMessageTradeItem = TradeItem;
                //传旧退款单对象
                tradePublishLeaveMessageDialog.TraderfItem = this.TraderfItem;
                bool? bol = tradePublishLeaveMessageDialog.ShowDialog(Window.GetWindow(this), false, false);
                if (bol == true)
                {
                    // A true result closes this window directly, without copying _IsNeedRefresh
                    // into DialogResult as the close handler does.
                    this.Close();
                }
            }
            //判断是否处理退款
            else if (visualStateButtonRefuse.Content.ToString() == "处理退款")
            {
                // received comes from the refund type in the GETTRADERF handler: false for 退货退款
                // and true for every other type.
                TradeHandleRefundDialog tradeHandleRefundDialog = new TradeHandleRefundDialog(received);
                //传交易项
                tradeHandleRefundDialog.HandleTradeItem = TradeItem;
                //传旧退款单对象
                tradeHandleRefundDialog.TraderfItem = this.TraderfItem;
                bool? bol = tradeHandleRefundDialog.ShowDialog(Window.GetWindow(this), false, false);
                if (bol == true)
                {
                    this.Close();
                }
            }
        }
        #endregion

        #region 通过命令执行动作

        /// <summary>
        /// 通过命令执行动作
        /// </summary>
        private void ExecuteByCommand()
        {
            //判断是否编辑退款协议
            if (visualStateButtonRefuse.Content.ToString() == "退款申请")
            {
                // "退款申请" opens the refund-treaty editor in its false mode. A true result relabels
                // the button "处理退款", so the next click fetches the refund record instead.
                TradeEditRefundTreatyDialog tradeEditRefundTreatyDialog = new TradeEditRefundTreatyDialog(false);
                //传交易项
                tradeEditRefundTreatyDialog.EditRefundTreatyTradeItem = TradeItem;
                bool? bol = tradeEditRefundTreatyDialog.ShowDialog(Window.GetWindow(this), false, false);
                if (bol == true)
                {
                    visualStateButtonRefuse.Content = "处理退款";
                }
            }
            //判断是否查看退款协议/判断是否处理退款
            else if (visualStateButtonRefuse.Content.ToString() == "看退款" ||
                visualStateButtonRefuse.Content.ToString() == "处理退款")
            {
                // "看退款" and "处理退款" both fetch the refund record; the request reads
                // TradeItem.OrderId directly, with no TradeId fallback, so it relies on a loaded
                // order.
                var data = new Dictionary<string, object>();
                GetRefundInfoRequest requestItem = new GetRefundInfoRequest();
                requestItem.OrderId = TradeItem.OrderId;
                data.Add("requestItem", requestItem);
                BusinessEngine.Default.Execute(
                    "TRADE",
                    "GETTRADERF",
                    data,
                    this
                );
            }
        }
        #endregion

        /// <summary>
        /// Runs on Loaded: the buyer view (2) makes the tracking number and free-text carrier
        /// editable, the edit-box mode (3) hides all three action buttons, and the seller view (1)
        /// changes nothing.
        /// </summary>
        private void PreRender()
        {
            if (this.TradeItemClass == 1)
            {
            }
            else if (this.TradeItemClass == 2)
            {
                #region 买家
                this.visualStateTextBoxTransferId.IsReadOnly = false;
                this.visualStateTextBoxTransfer.IsReadOnly = false;
                #endregion
            }
            else if (this.TradeItemClass == 3)
            {
                this.visualStateButtonSend.Visibility = Visibility.Hidden;
                this.visualStateButtonFinish.Visibility = Visibility.Hidden;
                this.visualStateButtonRefuse.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// 解除事件绑定
        /// </summary>
        public void DeatchHandlers()
        {
            // Removes the handlers registered in the constructor so BusinessEngine stops calling
            // this dialog.
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        //用来绑定和发生错误后用来停止加载中
        #region ExceptionHandler
        [BusinessEventHandler(
            "TRADE",
            "TRADEGET",
            typeof(BusinessExceptionEventArgs),
            "业务模块执行错误"
        )]
        public void TRADE_TRADEGET_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // Engine events can arrive off the UI thread, so the work is marshalled to the
            // Dispatcher; the executor check limits the reaction to requests this dialog started.
            Dispatcher.BeginInvoke(new BusinessExceptionDelegate(
                (obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        // The exception text is appended to the fixed network-fault message.
                        var message = new FennonexMessageBoxBig() { Title = "交易加载出错", Message = string.Format("处理过程中出现错误，可能是网络通信过程出现故障{0}", arg.TraceException.Message) };
                        message.ShowDialog(Window.GetWindow(this), false, false);
                        // The form is re-enabled and the spinner closed once the message box
                        // returns, whatever its result.
                        this.IsEnabled = true;
                        // Re-enables the window and closes the spinner that the TRADEGET start
                        // handler opened.
                        progressCycle.Close();
                    }
                }
            ), new object[] { sender, args });
        }
        #endregion
        //处理完成操作
        #region ExecutedHandler
        [BusinessEventHandler(
            "TRADE",
            "TRADEGET",
            typeof(BusinessModuleExecutedEventArgs),
            "业务模块执行结束"
        )]
        public void TRADE_TRADEGET_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // On success the response's orderInfo becomes TradeItem, which runs TradeItem_Changed;
            // the remark box is filled separately because the change callback does not set it.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                        (obj, arg) =>
                        {

                            if (arg.CurrentExecutor == this)
                            {
                                // A null response item leaves TradeItem unchanged, but the window
                                // is still re-enabled below.
                                if (arg.Results["responseItem"] != null)
                                {
                                    OrderInfo showItem = (arg.Results["responseItem"] as GetOrderInfoResponse).orderInfo;
                                    // In edit-box mode the buyer details come from this dialog's
                                    // own properties. BuyerContact joins Wangwang and QQ with
                                    // CRLF, e.g. "ww1" and "123" give "ww1\r\n123".
                                    if (TradeItemClass == 3)
                                    {
                                        showItem.Buyer = Buyer;
                                        showItem.BuyerContact = BuyerWangwang + "\r\n" + BuyerQQ;
                                        showItem.Telphone = ReceiverMobile;

                                    }
                                    TradeItem = showItem;
                                    this.visualStateTextBoxRemark.Text = showItem.Remark;

                                }
                                this.IsEnabled = true;
                                progressCycle.Close();
                            }
                        }
                ), new object[] { sender, args });
            }
            else
            {
                // On failure the edit-box mode (3) quietly shows a blank OrderInfo, while the
                // other modes report the server's "message" entry.
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                        (obj, arg) =>
                        {
                            if (arg.CurrentExecutor == this)
                            {
                                if (TradeItemClass == 3)
                                {
                                    TradeItem = new OrderInfo();
                                    this.IsEnabled = true;
                                    progressCycle.Close();
                                }
                                else
                                {
                                    // Falls back to "请重试！" when the results carry no "message"
                                    // entry.
                                    var result = new FennonexMessageBox() { Title = "程序错误", Message = string.Format("处理失败，{0}", arg.Results.GetValueOrDefault("message", "请重试！")) };
                                    result.ShowDialog(Window.GetWindow(this), false, false);
                                    this.IsEnabled = true;
                                    progressCycle.Close();
                                }
                            }
                        }
                ), new object[] { sender, args });
            }
        }
        #endregion

        //提交设置加载中
        #region ExecuteHandler
        [BusinessEventHandler(
            "TRADE",
            "TRADEGET",
            typeof(BusinessModuleExecuteEventArgs),
            "业务模块开始执行"
        )]
        public void TRADE_TRADEGET_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            // Before TRADEGET runs, the window is disabled and the spinner shown; the matching
            // error or finish handler undoes both.
            Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(
                (obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.IsEnabled = false;
                        progressCycle.Show();
                    }
                }
            ), new object[] { sender, args });
        }
        #endregion
        //用来绑定和发生错误后用来停止加载中
        #region ExceptionHandler

        [BusinessEventHandler(
            "TRADE",
            "TRADESEND",
            typeof(BusinessExceptionEventArgs),
            "业务模块执行错误"
        )]
        public void TRADE_TRADESEND_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // A send that throws shows the network-fault message with the exception text and
            // unlocks the window.
            Dispatcher.BeginInvoke(new BusinessExceptionDelegate(
                  (obj, arg) =>
                  {
                      if (arg.CurrentExecutor == this)
                      {
                          var message = new FennonexMessageBoxBig() { Title = "订单发货出错", Message = string.Format("处理过程中出现错误，可能是网络通信过程出现故障{0}", arg.TraceException.Message) };
                          message.ShowDialog(Window.GetWindow(this), false, false);
                          this.IsEnabled = true;
                          progressCycle.Close();
                      }
                  }
            ), new object[] { sender, args });
        }
        #endregion

        //处理完成发货成功
        #region ExecutedHandler

        [BusinessEventHandler(
            "TRADE",
            "TRADESEND",
            typeof(BusinessModuleExecutedEventArgs),
            "业务模块执行结束"
        )]
        public void TRADE_TRADESEND_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // A successful send sets _IsNeedRefresh to true before any message is shown, so the
            // caller reloads however the window is later closed.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                        (obj, arg) =>
                        {
                            if (arg.CurrentExecutor == this)
                            {
                                _IsNeedRefresh = true;
                                this.IsEnabled = true;
                                progressCycle.Close();
                                string msg = arg.Results.GetValueOrDefault("message", "").ToString();
                                string state = arg.Results.GetValueOrDefault("state", "").ToString();
                                var result = new FennonexMessageBox() { Title = "订单发货成功" };
                                // The state value decides the message: "ok" shows the server's
                                // message, and anything else, including a missing value (""),
                                // shows a warning image and a fixed notice that the logistics data
                                // is not recognised.
                                if (state == "ok")
                                {
                                    result.Message = string.Format("{0}", msg);

                                }
                                else
                                {
                                    result.ImgAddr = "../../resource/img/ces.png";
                                    result.Message = "发货不符合淘宝的规则\r\n意味着是不被淘宝所承认的物流信息\r\n卖家需要通过打印分销或其他平台的电子面单才能保证物流信息有效\r\n建议询问一下客服填写单号的正确性";
                                }
                                bool? dialogResult = result.ShowDialog(Window.GetWindow(this), false, false);
                                // Only a true result from the message box closes this window with
                                // the refresh flag as its DialogResult; otherwise the window stays
                                // open.
                                if (dialogResult == true)
                                {
                                    this.DialogResult = _IsNeedRefresh;
                                    this.Close();
                                }

                            }
                        }
                ), new object[] { sender, args });
            }
            else
            {
                // The send button is re-enabled and shown before the executor check, so this
                // happens for every failed TRADESEND that reaches this handler; the message and
                // unlocking are limited to this dialog's own request.
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                        (obj, arg) =>
                        {
                            visualStateButtonSend.IsEnabled = true;
                            visualStateButtonSend.Visibility = Visibility.Visible;
                            if (arg.CurrentExecutor == this)
                            {
                                // Falls back to "请重新发货！" when the results carry no "message"
                                // entry.
                                var result = new FennonexMessageBox() { Title = "订单发货失败", Message = string.Format("发货失败，{0}", arg.Results.GetValueOrDefault("message", "请重新发货！")) };
                                result.ShowDialog(Window.GetWindow(this), false, false);
                                this.IsEnabled = true;
                                progressCycle.Close();
                            }
                        }
                ), new object[] { sender, args });
            }
        }
        #endregion

        //提交设置加载中
        #region ExecuteHandler
        [BusinessEventHandler(
            "TRADE",
            "TRADESEND",
            typeof(BusinessModuleExecuteEventArgs),
            "业务模块开始执行"
        )]
        public void TRADE_TRADESEND_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            // Locks the window and shows the spinner while the send request runs.
            Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(
                (obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.IsEnabled = false;
                        progressCycle.Show();
                    }
                }
            ), new object[] { sender, args });
        }
        #endregion
        //用来绑定和发生错误后用来停止加载中
        #region ExceptionHandler

        [BusinessEventHandler(
            "TRADE",
            "GETTRADERF",
            typeof(BusinessExceptionEventArgs),
            "业务模块执行错误"
        )]
        public void TRADE_GETTRADERF_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // A refund-record fetch that throws reports the exception text and unlocks the window.
            Dispatcher.BeginInvoke(new BusinessExceptionDelegate(
                 (obj, arg) =>
                 {
                     if (arg.CurrentExecutor == this)
                     {
                         var message = new FennonexMessageBoxBig() { Title = "获取退款单出错", Message = string.Format("处理过程中出现错误，可能是网络通信过程出现故障{0}", arg.TraceException.Message) };
                         message.ShowDialog(Window.GetWindow(this), false, false);
                         this.IsEnabled = true;
                         progressCycle.Close();
                     }
                 }
            ), new object[] { sender, args });
        }
        #endregion

        //获取退款单成功
        #region ExecutedHandler

        [BusinessEventHandler(
            "TRADE",
            "GETTRADERF",
            typeof(BusinessModuleExecutedEventArgs),
            "业务模块执行结束"
        )]
        public void TRADE_GETTRADERF_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // On success the spinner closes first, then the refund record is stored for the
            // sub-dialogs; the record starts as an empty RefundInfo and is replaced only when a
            // response item exists.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                        (obj, arg) =>
                        {
                            if (arg.CurrentExecutor == this)
                            {
                                this.IsEnabled = true;
                                progressCycle.Close();
                                TraderfItem = new RefundInfo();
                                if (arg.Results["responseItem"] != null)
                                {
                                    TraderfItem = (arg.Results["responseItem"] as GetRefundInfoResponse).RefundInfo;
                                    //判断是否显示退款协议页
                                    bool? received = null;
                                    // 退货退款 maps to received = false and every other refund type to
                                    // true; ShowDialog passes this to the handle-refund dialog.
                                    if (TraderfItem.RefundType == (int)RefundType.退货退款)
                                    {
                                        received = false;//未收货
                                    }
                                    else
                                    {
                                        received = true;//退款
                                    }
                                    // What opens depends on the refund button's text, so a fetch
                                    // started from "看退款" stores the record but opens no dialog.
                                    ShowDialog(received);
                                }
                            }
                        }
                ), new object[] { sender, args });
            }
            else
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                        (obj, arg) =>
                        {
                            if (arg.CurrentExecutor == this)
                            {
                                // Falls back to "请重新进入！" when the results carry no "message"
                                // entry.
                                var result = new FennonexMessageBox() { Title = "获取退款单失败", Message = string.Format("退货失败，{0}", arg.Results.GetValueOrDefault("message", "请重新进入！")) };
                                result.ShowDialog(Window.GetWindow(this), false, false);
                                this.IsEnabled = true;
                                progressCycle.Close();
                            }
                        }
                ), new object[] { sender, args });
            }
        }
        #endregion

        //提交设置加载中
        #region ExecuteHandler
        [BusinessEventHandler(
            "TRADE",
            "GETTRADERF",
            typeof(BusinessModuleExecuteEventArgs),
            "业务模块开始执行"
        )]
        public void TRADE_GETTRADERF_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            // Locks the window and shows the spinner while the refund record is fetched.
            Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(
                (obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.IsEnabled = false;
                        progressCycle.Show();
                    }
                }
            ), new object[] { sender, args });
        }
        #endregion
    }
}
