/*
 * Shows the message board for one order's refund and sends the user's actions on it to the
 * business engine. On load it renders the refund record in TraderfItem as text and requests the
 * message list. Its buttons send a message, reopen the refund agreement for editing, or submit
 * return-goods details. Every request goes through BusinessEngine.Default.Execute with this window
 * as executor. The results come back as engine events to the attribute-tagged handlers, one group
 * of start, finished and exception handlers per process. Those handlers switch to the UI thread,
 * act only for this window's own requests, and wrap each call in a disabled window plus the
 * progressCycle spinner.
 */
using cn.fennonex.desktop.fenxiao;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.ui.control;
using FennoNex.Material.DomainModule.Order;
using FennoNex.Material.ServiceDataContract.Order;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// 申请退款留言板
    /// </summary>
    public partial class TradePublishLeaveMessageDialog : Window, IBusinessEventHandler
    {
        /// <summary>
        /// 协议信息
        /// </summary>
        public string PreviousResult;

        /// <summary>
        /// Refund record rendered by GetTradeRf. While it is null, the message text and button
        /// states keep their XAML values. A successful GETTRADERF result replaces it.
        /// </summary>
        public RefundInfo TraderfItem;

        /// <summary>
        /// Registration with the engine happens during construction, so the handlers below can
        /// receive events before the window is shown.
        /// </summary>
        public TradePublishLeaveMessageDialog()
        {
            InitializeComponent();
            // Registers the BusinessEventHandlerAttribute methods of this instance with the
            // engine; DeatchHandlers undoes it.
            BusinessEngine.Default.AutoAttachHandler(this);
        }

        /// <summary>
        /// Removes the registration made in the constructor. Nothing in this class calls it, so
        /// whoever owns the dialog has to call it once the dialog is finished with.
        /// </summary>
        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        /// <summary>
        /// Order the dialog works on, stored in TradeItemProperty so that assigning it runs
        /// OnPropertyChangeHandle. GetTradeRfList, both send methods and ReturnCommodity read its
        /// OrderId without a null check, so it must be set before the window loads.
        /// </summary>
        public OrderInfo PublishLeaveMessageTradeItem
        {
            set
            {
                this.SetValue(TradeItemProperty, value);
            }
            get
            {
                return this.GetValue(TradeItemProperty) as OrderInfo;
            }
        }

        /// <summary>
        /// 路由TradeItem，用于动态显示
        /// </summary>
        public static readonly DependencyProperty TradeItemProperty =
        System.Windows.DependencyProperty.Register("PublishLeaveMessageTradeItem", typeof(OrderInfo), typeof(TradePublishLeaveMessageDialog),
        new PropertyMetadata(null, new PropertyChangedCallback(OnPropertyChangeHandle)));

        /// <summary>
        /// Sets the message button's caption from the current user's role on the new order. Both
        /// comparisons ignore case: Seller "abc" and user name "ABC" compare as 0. Buyer is checked
        /// second, so a user who matches both gets the buyer caption. A user who matches neither
        /// keeps the XAML caption.
        /// </summary>
        private static void OnPropertyChangeHandle(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is TradePublishLeaveMessageDialog)
            {
                TradePublishLeaveMessageDialog tradeDialog = obj as TradePublishLeaveMessageDialog;
                // A null value, such as clearing the property, changes nothing, so captions and
                // button states from an earlier order stay in place.
                if (args.NewValue != null &&
                     args.NewValue is OrderInfo)
                {
                    OrderInfo tradeInfo = args.NewValue as OrderInfo;
                    if (string.Compare(tradeInfo.Seller, BusinessEngine.Default.CurrentContext.UserName, true) == 0)
                    {
                        tradeDialog.visualStateButtonLeaveMessage.Content = UIConsts.TradeMessage_Button_Disagree;
                    }
                    if (string.Compare(tradeInfo.Buyer, BusinessEngine.Default.CurrentContext.UserName, true) == 0)
                    {
                        tradeDialog.visualStateButtonLeaveMessage.Content = UIConsts.TradeMessage_Button_Revanip;
                        // For a buyer, the return-goods button is disabled unless OrderStatus
                        // equals 2. Nothing in this class enables it again.
                        if (tradeInfo.OrderStatus != 2)
                        {
                            tradeDialog.visualStateButtonReturnCommodity.IsEnabled = false;
                        }
                    }
                }
            }
        }

        #region 业务事件处理
        #region 获取留言信息
        [BusinessEventHandlerAttribute(
                 "TRADE",
                 "TRADERFLIST",
                 typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADERFLIST_ExceptionHandler(Object sender, BusinessExceptionEventArgs args)
        {
            // The engine event is handled on the UI thread through the window's Dispatcher,
            // because the body touches controls and opens a modal box. BeginInvoke queues the work
            // and returns at once.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                // Every registered window gets the same events, so only requests started with this
                // window as executor are answered here.
                if (arg.CurrentExecutor == this)
                {
                    FennonexMessageBoxBig messageBox = new FennonexMessageBoxBig();
                    messageBox.Title = UIConsts.LeaveMessage_Title_Publish;
                    messageBox.Message = string.Format(UIConsts.TradeMessage_Body_Error, arg.TraceException.Message);
                    // The window is re-enabled and the spinner closed once the box returns,
                    // whatever its result.
                    messageBox.ShowDialog(Window.GetWindow(this));
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }

        [BusinessEventHandlerAttribute(
         "TRADE",
         "TRADERFLIST",
         typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADERFLIST_ExecutedHandler(Object sender, BusinessModuleExecutedEventArgs args)
        {
            // The success check runs before dispatching. Each branch then queues its own UI work.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        // The message list is read from the response stored under
                        // UIConsts.TradeMessage_List_Info in the results.
                        List<RefundInfo> planList = (arg.Results[UIConsts.TradeMessage_List_Info] as GetMessageInfoListResponse).RefundInfoList;
                        // A non-empty list is copied into a new ObservableCollection for the grid.
                        // An empty list clears ItemsSource, so the grid shows no rows instead of
                        // an empty bound collection.
                        if (planList.Count > 0)
                        {
                            this.dataGridFundList.ItemsSource = new ObservableCollection<RefundInfo>(planList);
                        }
                        else
                        {
                            this.dataGridFundList.ItemsSource = null;
                        }
                        // The window is re-enabled and the spinner closed only after the grid has
                        // been rebound.
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        FennonexMessageBox messageBox = new FennonexMessageBox();
                        messageBox.Title = UIConsts.InputPayPassword_Title_Prompt;
                        // When the results carry no object under BUSINESS_RESULT_OBJECT_PARAM, the
                        // fixed text for a failed message fetch is used in the error template
                        // instead.
                        messageBox.Message = string.Format(UIConsts.LeaveMessage_Body_Error, arg.Results.GetValueOrDefault(BusinessConsts.BUSINESS_RESULT_OBJECT_PARAM, UIConsts.LeaveMessage_Txt_GetMsgError));
                        messageBox.ShowDialog(Window.GetWindow(this));
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
        }

        [BusinessEventHandlerAttribute("TRADE",
        "TRADERFLIST",
        typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADERFLIST_ExecuteHandler(Object sender, BusinessModuleExecuteEventArgs args)
        {
            // Disables the whole window and shows the spinner while the list request runs. Every
            // finished or exception path for this process undoes both.
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    progressCycle.Show();
                }
            }), sender, args);
        }
        #endregion
        #region 发起留言
        [BusinessEventHandlerAttribute(
                 "TRADE",
                 "TRADEREFUNDPUBLISH",
                 typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADEREFUNDPUBLISH_ExceptionHandler(Object sender, BusinessExceptionEventArgs args)
        {
            // Same exception handling as the list request, here for sending a message from the
            // buyer's side.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    FennonexMessageBoxBig messageBox = new FennonexMessageBoxBig();
                    messageBox.Title = UIConsts.LeaveMessage_Title_Publish;
                    messageBox.Message = string.Format(UIConsts.TradeMessage_Body_Error, arg.TraceException.Message);
                    messageBox.ShowDialog(Window.GetWindow(this));
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }

        [BusinessEventHandlerAttribute(
         "TRADE",
         "TRADEREFUNDPUBLISH",
         typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADEREFUNDPUBLISH_ExecutedHandler(Object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                // On success the confirmation is shown first. It is modal, so the list reload
                // starts only after the user closes it.
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        ShowSuccessMessage();
                        // Starts a new TRADERFLIST request, so the list handlers will disable the
                        // window and show the spinner again. The two lines after this run right
                        // away, before that request reports back.
                        this.GetTradeRfList();
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        FennonexMessageBox messageBox = new FennonexMessageBox();
                        messageBox.Title = UIConsts.InputPayPassword_Title_Prompt;
                        // Falls back to the fixed text for a failed send when the results carry no
                        // error object.
                        messageBox.Message = string.Format(UIConsts.LeaveMessage_Body_Error, arg.Results.GetValueOrDefault(BusinessConsts.BUSINESS_RESULT_OBJECT_PARAM, UIConsts.LeaveMessage_Txt_PublishLmError));
                        messageBox.ShowDialog(Window.GetWindow(this));
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
        }

        [BusinessEventHandlerAttribute("TRADE",
        "TRADEREFUNDPUBLISH",
        typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADEREFUNDPUBLISH_ExecuteHandler(Object sender, BusinessModuleExecuteEventArgs args)
        {
            // Locks the window for the duration of the send request.
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    progressCycle.Show();
                }
            }), sender, args);
        }
        #endregion
        #region 拒绝留言
        [BusinessEventHandlerAttribute(
                 "TRADE",
                 "TRADEREFUSEPUBLISH",
                 typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADEREFUSEPUBLISH_ExceptionHandler(Object sender, BusinessExceptionEventArgs args)
        {
            // Exception path for the seller's message, which is sent by RefusePublishLeaveMessage.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    FennonexMessageBoxBig messageBox = new FennonexMessageBoxBig();
                    messageBox.Title = UIConsts.LeaveMessage_Title_Publish;
                    messageBox.Message = string.Format(UIConsts.TradeMessage_Body_Error, arg.TraceException.Message);
                    messageBox.ShowDialog(Window.GetWindow(this));
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }

        [BusinessEventHandlerAttribute(
         "TRADE",
         "TRADEREFUSEPUBLISH",
         typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADEREFUSEPUBLISH_ExecutedHandler(Object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                // Success follows the same sequence as the buyer's send: modal confirmation, then
                // a list reload, then unlocking.
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        ShowSuccessMessage();
                        this.GetTradeRfList();
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        FennonexMessageBox messageBox = new FennonexMessageBox();
                        messageBox.Title = UIConsts.InputPayPassword_Title_Prompt;
                        // Uses the same fallback text as the buyer's send when no error object is
                        // present.
                        messageBox.Message = string.Format(UIConsts.LeaveMessage_Body_Error, arg.Results.GetValueOrDefault(BusinessConsts.BUSINESS_RESULT_OBJECT_PARAM, UIConsts.LeaveMessage_Txt_PublishLmError));
                        messageBox.ShowDialog(Window.GetWindow(this));
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
        }

        [BusinessEventHandlerAttribute("TRADE",
        "TRADEREFUSEPUBLISH",
        typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADEREFUSEPUBLISH_ExecuteHandler(Object sender, BusinessModuleExecuteEventArgs args)
        {
            // Locks the window while the seller's message request runs.
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    progressCycle.Show();
                }
            }), sender, args);
        }
        #endregion
        #region 退货留言
        [BusinessEventHandlerAttribute(
                 "TRADE",
                 "TRADEREFUNDRERUTN",
                 typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADEREFUNDRERUTN_ExceptionHandler(Object sender, BusinessExceptionEventArgs args)
        {
            // Exception path for the return-goods request sent by ReturnCommodity.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    FennonexMessageBoxBig messageBox = new FennonexMessageBoxBig();
                    messageBox.Title = UIConsts.LeaveMessage_Title_Publish;
                    messageBox.Message = string.Format(UIConsts.TradeMessage_Body_Error, arg.TraceException.Message);
                    messageBox.ShowDialog(Window.GetWindow(this));
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }

        [BusinessEventHandlerAttribute(
         "TRADE",
         "TRADEREFUNDRERUTN",
         typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADEREFUNDRERUTN_ExecutedHandler(Object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                // Unlike the two message sends, a successful return shows its own confirmation and
                // does not reload the message list.
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        ((Button)visualStateButtonReturnCommodity).IsEnabled = false;
                        FennonexMessageBox messageBox = new FennonexMessageBox();
                        messageBox.Title = UIConsts.ReturnGoodsPublish_Title_Prompt;
                        messageBox.ImgAddr = ImageConst.MSGBOX_IMAGE;
                        // The success template is filled with the current caption of the message
                        // button.
                        messageBox.Message = string.Format(UIConsts.ReturnGoodsPublish_Body_Success, ((Button)visualStateButtonLeaveMessage).Content, MessageBoxButton.OK, MessageBoxImage.Information);
                        messageBox.ShowDialog(Window.GetWindow(this));
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        FennonexMessageBox messageBox = new FennonexMessageBox();
                        messageBox.Title = UIConsts.InputPayPassword_Title_Prompt;
                        // Falls back to the fixed text for a failed return when the results carry
                        // no error object.
                        messageBox.Message = string.Format(UIConsts.LeaveMessage_Body_Error, arg.Results.GetValueOrDefault(BusinessConsts.BUSINESS_RESULT_OBJECT_PARAM, UIConsts.LeaveMessage_Txt_ReturnGoodsError));
                        messageBox.ShowDialog(Window.GetWindow(this));
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
        }

        [BusinessEventHandlerAttribute("TRADE",
        "TRADEREFUNDRERUTN",
        typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADEREFUNDRERUTN_ExecuteHandler(Object sender, BusinessModuleExecuteEventArgs args)
        {
            // Locks the window while the return-goods request runs.
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    progressCycle.Show();
                }
            }), sender, args);
        }
        #endregion
        #region 通过订单编号获取交易退款信息
        [BusinessEventHandlerAttribute(
                 "TRADE",
                 "GETTRADERF",
                 typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_GETTRADERF_ExceptionHandler(Object sender, BusinessExceptionEventArgs args)
        {
            // Exception path for fetching the refund record after the agreement was edited.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    FennonexMessageBoxBig messageBox = new FennonexMessageBoxBig();
                    messageBox.Title = UIConsts.LeaveMessage_Title_Publish;
                    messageBox.Message = string.Format(UIConsts.TradeMessage_Body_Error, arg.TraceException.Message);
                    messageBox.ShowDialog(Window.GetWindow(this));
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }

        [BusinessEventHandlerAttribute(
         "TRADE",
         "GETTRADERF",
         typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_GETTRADERF_ExecutedHandler(Object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        // The spinner is closed before the record is re-rendered. The window stays
                        // disabled until the re-enable that follows the executor check.
                        this.IsEnabled = false;
                        progressCycle.Close();
                        // The record is applied only when the stored result is a
                        // GetRefundInfoResponse with a non-null RefundInfo. Otherwise TraderfItem
                        // and the displayed text stay as they were.
                        if (arg.Results[UIConsts.TradeMessage_List_Rf] is GetRefundInfoResponse)
                        {
                            RefundInfo refunInfo = (arg.Results[UIConsts.TradeMessage_List_Rf] as GetRefundInfoResponse).RefundInfo;
                            if (refunInfo != null)
                            {
                                TraderfItem = refunInfo;
                                // Re-renders the agreement text and recomputes the edit button and
                                // address field states from the new record.
                                this.GetTradeRf();
                            }
                        }
                    }
                    this.IsEnabled = true;
                    progressCycle.Close();
                }), sender, args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        FennonexMessageBox messageBox = new FennonexMessageBox();
                        messageBox.Title = UIConsts.InputPayPassword_Title_Prompt;
                        // Falls back to the fixed text for a failed refund-info fetch when the
                        // results carry no error object.
                        messageBox.Message = string.Format(UIConsts.LeaveMessage_Body_Error, arg.Results.GetValueOrDefault(BusinessConsts.BUSINESS_RESULT_OBJECT_PARAM, UIConsts.TradeEditRf_Txt_GetRfInfo));
                        messageBox.ShowDialog(Window.GetWindow(this));
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
        }

        [BusinessEventHandlerAttribute("TRADE",
        "GETTRADERF",
        typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_GETTRADERF_ExecuteHandler(Object sender, BusinessModuleExecuteEventArgs args)
        {
            // Locks the window while the refund record is fetched.
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    progressCycle.Show();
                }
            }), sender, args);
        }
        #endregion
        #endregion

        #region 显示申请成功信息
        /// <summary>
        /// Modal confirmation for a sent message. The caption of the message button is passed into
        /// the success template, so buyer and seller see their own action named. The call blocks
        /// until the box is closed.
        /// </summary>
        private void ShowSuccessMessage()
        {
            FennonexMessageBox messageBox = new FennonexMessageBox();
            messageBox.Title = UIConsts.InputPayPassword_Title_Prompt;
            messageBox.ImgAddr = ImageConst.MSGBOX_IMAGE;
            messageBox.Message = string.Format(UIConsts.LeaveMessage_Body_Success, ((Button)visualStateButtonLeaveMessage).Content, MessageBoxButton.OK, MessageBoxImage.Information);
            messageBox.ShowDialog(Window.GetWindow(this));
        }
        #endregion

        #region 拒绝留言
        /// <summary>
        /// Sends the seller's message. It puts the order id and the explanation text into a
        /// SendMessageRequest under TRADE_REQUEST_PARAM and runs the
        /// TRADE_REFUSEPUBLISH_PROCESS_NAME process with this window as executor. The engine's
        /// events then reach the matching handlers above.
        /// </summary>
        private void RefusePublishLeaveMessage(int type)
        {
            Dictionary<String, Object> leaveMessageParam = new Dictionary<String, Object>();
            SendMessageRequest leaveMessageRequest = new SendMessageRequest();
            leaveMessageRequest.OrderId = PublishLeaveMessageTradeItem.OrderId;
            leaveMessageRequest.Explain = this.visualStateTextBoxExplain.Text;
            leaveMessageParam.Add(BusinessConsts.TRADE_REQUEST_PARAM, leaveMessageRequest);
            cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.Execute(
                        BusinessConsts.TRADE_CATEGORY_NAME,
                        BusinessConsts.TRADE_REFUSEPUBLISH_PROCESS_NAME,
                        leaveMessageParam, this);
        }
        #endregion

        #region 发起留言
        /// <summary>
        /// Sends the buyer's message. The request has the same shape as the seller's, but it runs
        /// the TRADE_TRADEREFUGEPUBLISH_PROCESS_NAME process.
        /// </summary>
        private void RefundPublishLeaveMessage(int type)
        {
            Dictionary<String, Object> leaveMessageParam = new Dictionary<String, Object>();
            SendMessageRequest leaveMessageRequest = new SendMessageRequest();
            leaveMessageRequest.OrderId = PublishLeaveMessageTradeItem.OrderId;
            leaveMessageRequest.Explain = this.visualStateTextBoxExplain.Text;
            leaveMessageParam.Add(BusinessConsts.TRADE_REQUEST_PARAM, leaveMessageRequest);
            cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.Execute(
                        BusinessConsts.TRADE_CATEGORY_NAME,
                        BusinessConsts.TRADE_TRADEREFUGEPUBLISH_PROCESS_NAME,
                        leaveMessageParam, this);
        }
        #endregion

        #region 退货留言
        /// <summary>
        /// Submits the return-goods details only after the pay-password dialog returns true. A
        /// cancelled or null result becomes false through GetValueOrDefault, and nothing is sent.
        /// The request carries the order id, the PayPasswordMd5 value from that dialog, the
        /// shipping company and waybill text, and an address built from the selector and the
        /// free-text field.
        /// </summary>
        private void ReturnCommodity()
        {
            RequestPayPWDDialog payPWDDialog = new RequestPayPWDDialog();
            if (payPWDDialog.ShowDialog(Window.GetWindow(this)).GetValueOrDefault(false))
            {
                Dictionary<String, Object> leaveMessageParam = new Dictionary<String, Object>();
                ReturnGoodsRequest leaveMessageRequest = new ReturnGoodsRequest();
                leaveMessageRequest.OrderId = PublishLeaveMessageTradeItem.OrderId;
                leaveMessageRequest.PayPwd = payPWDDialog.PayPasswordMd5;
                leaveMessageRequest.PostCompany = this.visualStateCompanyCode.Text;
                leaveMessageRequest.PostId = this.visualStateOutSid.Text;
                // When province and city read the same, the province box is emptied. This changes
                // the visible selector, and the address then starts with a bare dash. With
                // province "A", city "A", district "B" and detail "C", the address becomes "-A-B
                // C".
                if (this.provinceCitySelectorControl1.comboBoxProvince.Text == this.provinceCitySelectorControl1.comboBoxCity.Text)
                {
                    this.provinceCitySelectorControl1.comboBoxProvince.Text = "";
                }
                // The address has the form province-city-district, then a space, then the detail
                // text. Empty parts are kept as empty slots between the dashes.
                leaveMessageRequest.RefundAddress = String.Format("{0}-{1}-{2} {3}", this.provinceCitySelectorControl1.comboBoxProvince.Text, this.provinceCitySelectorControl1.comboBoxCity.Text, this.provinceCitySelectorControl1.comboBoxDistrict.Text, this.visualStateTextBoxRetAddr.Text);
                leaveMessageParam.Add(BusinessConsts.TRADE_REQUEST_PARAM, leaveMessageRequest);
                cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.Execute(
                        BusinessConsts.TRADE_CATEGORY_NAME,
                        BusinessConsts.TRADE_TRADERETURNGOODS_PROCESS_NAME,
                        leaveMessageParam, this);
            }
        }
        #endregion

        #region 加载对话框
        /// <summary>
        /// Startup order: the label shows PreviousResult, the refund text is rendered synchronously
        /// from TraderfItem, and the message list is requested asynchronously. The list handlers
        /// fill the grid later.
        /// </summary>
        private void dialogInnerFrameControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.visualStateLabelPreviousResult.Content = PreviousResult;
            this.GetTradeRf();
            this.GetTradeRfList();
        }
        #endregion

        #region 获取留言信息列表
        /// <summary>
        /// Requests the messages for the current order. The TRADERFLIST handlers bind the result to
        /// dataGridFundList. It is called on load and after each successful message send.
        /// </summary>
        private void GetTradeRfList()
        {
            Dictionary<string, object> refundParam = new Dictionary<string, object>();
            GetMessageInfoListRequest refundRequest = new GetMessageInfoListRequest();
            refundRequest.OrderId = PublishLeaveMessageTradeItem.OrderId;
            refundParam.Add(BusinessConsts.TRADE_REQUEST_PARAM, refundRequest);
            cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.Execute(
                        BusinessConsts.TRADE_CATEGORY_NAME,
                        BusinessConsts.TRADE_TRADERFLIST_PROCESS_NAME,
                        refundParam, this);
        }
        #endregion

        #region 获取退货信息
        /// <summary>
        /// Renders TraderfItem into the message text box and sets the enabled state of the related
        /// controls. It does nothing at all while TraderfItem is null.
        /// </summary>
        private void GetTradeRf()
        {
            if (this.TraderfItem != null)
            {
                // TraderfHelper turns the refund type, status and reason codes into display text
                // for the agreement template.
                string typeStr = TraderfHelper.GetOrdertypeDescribe(this.TraderfItem.RefundType);
                string statusStr = TraderfHelper.GetRf_statusDescribe(this.TraderfItem.Status);
                string reasonStr = TraderfHelper.GetReasonDescribe(this.TraderfItem.RefundReason.ToString());
                string traderfmessage = UIConsts.LeaveMessageTrade_Body_RfAgreement;
                // The add time is formatted with the current culture's default ToString, and any
                // slashes are replaced by dashes.
                traderfmessage = String.Format(traderfmessage, this.TraderfItem.Addtime.ToString().Replace("/", "-")
                        , typeStr
                        , statusStr
                        , this.TraderfItem.RefundAmount
                        , reasonStr
                        , this.TraderfItem.Explain
                        );

                // With a refund address present, the agreement text so far becomes argument {0} of
                // a second template, which adds the address, the shipping company and the waybill
                // id.
                if (!String.IsNullOrEmpty(this.TraderfItem.RefundAddress))
                {
                    string messageBody = UIConsts.LeaveMessage_Body_RefundAddress;
                    traderfmessage = String.Format(messageBody, traderfmessage
                                                , this.TraderfItem.RefundAddress
                                                , this.TraderfItem.PostCompany
                                                , this.TraderfItem.PostId
                                                );
                }
                this.visualStateTextBoxMessage.Text = traderfmessage;

                // The edit-agreement button is enabled only for status 1 or 2. It is recomputed on
                // every render, so a new status after editing can turn it off.
                if (this.TraderfItem.Status != 1 &&
                    this.TraderfItem.Status != 2)
                {
                    ((Button)this.visualStateButtonEditRefundTreaty).IsEnabled = false;
                }
                else
                {
                    ((Button)this.visualStateButtonEditRefundTreaty).IsEnabled = true;
                }
                // Status 3 enables the return address, company and waybill inputs. Other statuses
                // leave them in whatever state they already had, because this method never
                // disables them.
                if (this.TraderfItem.Status == 3)
                {
                    this.provinceCitySelectorControl1.IsEnabled = true;
                    this.visualStateCompanyCode.IsEnabled = true;
                    this.visualStateOutSid.IsEnabled = true;
                    this.visualStateTextBoxRetAddr.IsEnabled = true;
                }
            }
        }
        #endregion

        # region 关闭对话框
        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult is only allowed on a window opened with ShowDialog; the
            // caller's ShowDialog then returns true.
            this.DialogResult = true;
            this.Close();
        }
        # endregion
        #region 留言
        /// <summary>
        /// Rejects an explanation that is empty or only whitespace with a warning box and sends
        /// nothing. Otherwise the current user is matched case-insensitively against the order. The
        /// seller goes through RefusePublishLeaveMessage and the buyer through
        /// RefundPublishLeaveMessage. A user who is both sends twice; a user who is neither sends
        /// nothing.
        /// </summary>
        private void visualStateButtonLeaveMessage_Click(object sender, RoutedEventArgs e)
        {
            if (this.visualStateTextBoxExplain.Text.Trim().Length == 0)
            {
                FennonexMessageBox messageBox = new FennonexMessageBox();
                messageBox.Title = UIConsts.LeaveMessage_Title_Publish;
                messageBox.Message = string.Format(UIConsts.LeaveMessage_Body_FillMessage, MessageBoxButton.OK, MessageBoxImage.Warning);
                messageBox.ShowDialog(Window.GetWindow(this));
                return;
            }
            else
            {
                if (string.Compare(PublishLeaveMessageTradeItem.Seller, cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.UserName, true) == 0)
                {
                    RefusePublishLeaveMessage(7);
                }
                if (string.Compare(PublishLeaveMessageTradeItem.Buyer, cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.UserName, true) == 0)
                {
                    RefundPublishLeaveMessage(3);
                }
            }
        }
        #endregion

        # region 修改退款协议
        /// <summary>
        /// Opens the agreement editor for the same order. Only when it returns true is the refund
        /// record fetched again, by TraderfItem.OrderId. The GETTRADERF handlers then replace
        /// TraderfItem and re-render the agreement.
        /// </summary>
        private void visualStateButtonEditRefundTreaty_Click(object sender, RoutedEventArgs e)
        {
            TradeEditRefundTreatyDialog refundTreatyDialog = new TradeEditRefundTreatyDialog(true);
            refundTreatyDialog.EditRefundTreatyTradeItem = PublishLeaveMessageTradeItem;
            if (refundTreatyDialog.ShowDialog(Window.GetWindow(this)).GetValueOrDefault(false))
            {
                Dictionary<string, object> postParam = new Dictionary<string, object>();
                GetRefundInfoRequest getRefundInfoRequest = new GetRefundInfoRequest();
                getRefundInfoRequest.OrderId = this.TraderfItem.OrderId;
                // This request is stored under the literal key "trade.GetTradeRF", not under
                // BusinessConsts.TRADE_REQUEST_PARAM as in the other requests.
                postParam.Add("trade.GetTradeRF", getRefundInfoRequest);
                cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.Execute(BusinessConsts.TRADE_CATEGORY_NAME,
                          BusinessConsts.TRADE_GETTRADERF_PROCESS_NAME,
                          postParam, this);
            }
        }
        #endregion

        #region 确认退货
        /// <summary>
        /// Hands off to ReturnCommodity, which asks for the pay password before anything is sent.
        /// </summary>
        private void visualStateButtonReturnCommodity_Click(object sender, RoutedEventArgs e)
        {
            ReturnCommodity();
        }
        #endregion
    }
}
