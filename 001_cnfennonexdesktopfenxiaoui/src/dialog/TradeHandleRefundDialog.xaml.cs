/*
 * A WPF window that lets the user agree to or refuse a refund on one order, showing the refund's
 * details and the order's refund list. The constructor attaches the window to
 * BusinessEngine.Default, and DeatchHandlers detaches it. Button clicks usually ask for a pay
 * password, then build a request dictionary keyed by a BusinessParameters constant and start a
 * TRADE module, passing this window as the executor. The engine then raises start, finished and
 * exception events, which the attributed handlers queue onto the UI thread. The start event
 * disables the window and shows progressCycle; the finished and exception events show a message
 * box, re-enable the window and close the progress. The nullable flag given to the constructor and
 * the refund's status decide which agree and refuse paths are offered.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using FennoNex.Material.DomainModule.Order;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// TradeHandleRefundDialog.xaml 的交互逻辑
    /// </summary>
    public partial class TradeHandleRefundDialog : Window,IBusinessEventHandler
    {
        /// <summary>
        /// Refund record that the Loaded handler renders into the message text box. It must be set
        /// before the window loads, because it is read only once; when it is null, the details and
        /// the Agree button's label are left as they are.
        /// </summary>
        public RefundInfo TraderfItem;

        //交易退款申请业务时，用于判断同意和拒绝展现的界面
        private Boolean? _Received;

        /// <summary>
        /// 当前支付方式操作的交易
        /// </summary>
        public static DependencyProperty TradeItemProperty = DependencyProperty.Register("HandleTradeItem", typeof(OrderInfo), typeof(TradeEditRefundTreatyDialog),
            new PropertyMetadata(default(OrderInfo), new PropertyChangedCallback((obj, args) =>
            {
                // The callback acts only when the target is a TradeEditRefundTreatyDialog, the
                // owner type passed to Register. It casts the new value only when that value is a
                // non-null OrderInfo, and ignores any other value.
                if (obj is TradeEditRefundTreatyDialog)
                {
                    TradeEditRefundTreatyDialog dialog = obj as TradeEditRefundTreatyDialog;
                    if (args.NewValue != null && args.NewValue is OrderInfo)
                    {
                        OrderInfo tradeItem = args.NewValue as OrderInfo;

                    }
                }
            })));
        /// <summary>
        /// 当前交易操作的订单
        /// </summary>
        public OrderInfo HandleTradeItem
        {
            get
            {
                // `as` yields null when the property is unset. Every request builder reads OrderId
                // from this value, so callers must set HandleTradeItem before the window loads;
                // the Loaded handler already starts a query with it.
                return GetValue(TradeItemProperty) as OrderInfo;
            }
            set
            {
                SetValue(TradeItemProperty, value);
            }
        }
        /// <summary>
        /// received picks the flow. True sends agree to AgreeRefundTreaty or AgreeRefund depending
        /// on the Agree label, and sends refuse to RefuseRefundTreaty. False disables the refuse
        /// button and sends agree to AgreeRefund. Null makes the agree and confirm clicks send no
        /// request.
        /// </summary>
        public TradeHandleRefundDialog(Boolean? received)
        {
            // The named controls used by the handlers (progressCycle, the buttons and the text
            // boxes) exist only after InitializeComponent has run.
            InitializeComponent();
            //注册业务事件处理程序
            BusinessEngine.Default.AutoAttachHandler(this);
            // Nothing reads _Received until the Loaded handler or a button click, so storing it
            // after attaching is enough.
            _Received = received;
        }
        //在窗口关闭的时候，需要调用此函数以便从业务平台卸载交易处理程序
        public void DeatchHandlers()
        {
            // Pairs with AutoAttachHandler in the constructor. The comment above asks for this
            // call when the window closes, so that engine events stop reaching this window.
            BusinessEngine.Default.AutoDetachHandler(this);
        }
        #region 业务事件处理程序
        #region 交易拒绝(不同意申请退款)
        /// <summary>
        ///　交易拒绝(不同意申请退款) 业务模块执行错误
        /// </summary>
        [BusinessEventHandlerAttribute("TRADE", "DisAgreeApplyRefund", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_DisAgreeApplyRefund_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // Engine events are handled through the Dispatcher, so all control access happens on
            // the UI thread. BeginInvoke returns at once and later calls the lambda with sender
            // and args as obj and arg.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                //现判断是否当前事件的执行者
                if (arg.CurrentExecutor == this)
                {
                    // Exceptions are shown in the larger box, and only TraceException.Message is
                    // displayed. The box is given this window as its owner.
                    FennonexMessageBoxBig msgbox = new FennonexMessageBoxBig();
                    msgbox.Title = "交易拒绝(不同意申请退款)异常";
                    msgbox.Message = string.Format("交易拒绝(不同意申请退款)执行过程中出现异常,异常信息:\n{0}", arg.TraceException.Message);
                    // The box is modal. Until the user dismisses it, the window stays disabled and
                    // progressCycle stays shown; after that, both are restored.
                    msgbox.ShowDialog(Window.GetWindow(this), false, false);
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }
        /// <summary>
        /// 交易拒绝(不同意申请退款) 业务模块执行结束
        /// </summary>
        [BusinessEventHandlerAttribute("TRADE", "DisAgreeApplyRefund", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_DisAgreeApplyRefund_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // args.Result is tested on the raising thread, before anything is queued. SUCCESS
            // leads to the success box; any other result leads to a box showing the platform's
            // Message entry.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    //判断是否为当前交易
                    if (arg.CurrentExecutor == this)
                    {
                        // ShowSuccessMessage blocks until it is dismissed. Only then are the
                        // window re-enabled and the progress closed.
                        ShowSuccessMessage();
                        this.IsEnabled = true;
                        this.progressCycle.Close();
                    }
                }), sender, args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        // Failures reported by the platform use the smaller FennonexMessageBox,
                        // unlike the larger box used for exceptions.
                        FennonexMessageBox msgbox = new FennonexMessageBox();
                        msgbox.Title = "交易拒绝(不同意申请退款)时交易系统返回的错误信息";
                        // GetValueOrDefault on Results falls back to the text "unknown" when the
                        // platform returned no Message entry.
                        msgbox.Message = string.Format("交易平台返回以下错误信息: {0}", arg.Results.GetValueOrDefault("Message", "unknown"));
                        msgbox.ShowDialog(Window.GetWindow(this), false, false);
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
        }
        /// <summary>
        /// 交易拒绝(不同意申请退款) 业务模块开始执行
        /// </summary>
        [BusinessEventHandlerAttribute("TRADE", "DisAgreeApplyRefund", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_DisAgreeApplyRefund_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            // Start event. Disabling the whole window stops the user from firing another request
            // while this one runs, and progressCycle shows that work is in progress.
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                // The engine raises these events for executions that may have been started by
                // another executor. Only the execution this window started, with this as executor,
                // is handled here.
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    this.progressCycle.Show();
                }
            }), sender, args);
        }
        #endregion

        #region 交易拒绝(不同意申请退款)系统发起的退款确定申请
        /// <summary>
        ///　交易拒绝(不同意系统发起的退款申请) 业务模块执行错误
        /// </summary>
        [BusinessEventHandlerAttribute("TRADE", "TRADEREFUSE", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADEREFUSE_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // These handlers are bound to the TRADEREFUSE module by their attributes. Their flow
            // is the same as DisAgreeApplyRefund's, and the exception box uses the same title.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                //现判断是否当前事件的执行者
                if (arg.CurrentExecutor == this)
                {
                    FennonexMessageBoxBig msgbox = new FennonexMessageBoxBig();
                    msgbox.Title = "交易拒绝(不同意申请退款)异常";
                    msgbox.Message = string.Format("交易拒绝(不同意申请退款)执行过程中出现异常,异常信息:\n{0}", arg.TraceException.Message);
                    msgbox.ShowDialog(Window.GetWindow(this), false, false);
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }
        /// <summary>
        /// 交易拒绝(不同意系统发起的退款申请) 业务模块执行结束
        /// </summary>
        [BusinessEventHandlerAttribute("TRADE", "TRADEREFUSE", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADEREFUSE_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // Success shows the shared success box. Any other result shows the platform's Message
            // text with the TRADEREFUSE title.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    //判断是否为当前交易
                    if (arg.CurrentExecutor == this)
                    {
                        ShowSuccessMessage();
                        this.IsEnabled = true;
                        this.progressCycle.Close();
                    }
                }), sender, args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        FennonexMessageBox msgbox = new FennonexMessageBox();
                        // Only the title differs from the DisAgreeApplyRefund failure box.
                        msgbox.Title = "交易拒绝(不同意系统发起的退款申请)时交易系统返回的错误信息";
                        msgbox.Message = string.Format("交易平台返回以下错误信息: {0}", arg.Results.GetValueOrDefault("Message", "unknown"));
                        msgbox.ShowDialog(Window.GetWindow(this), false, false);
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
        }
        /// <summary>
        /// 交易拒绝(不同意系统发起的退款申请) 业务模块开始执行
        /// </summary>
        [BusinessEventHandlerAttribute("TRADE", "TRADEREFUSE", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADEREFUSE_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            // Disables the window and shows progressCycle, exactly like the other start handlers.
            // The finished and exception handlers undo both.
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    this.progressCycle.Show();
                }
            }), sender, args);
        }
        #endregion
        #region 交易拒绝(不同意同类型时发布留言)
        /// <summary>
        ///　交易拒绝(不同意同类型时发布留言) 业务模块执行错误
        /// </summary>
        [BusinessEventHandlerAttribute("TRADE", "TRADEREFUSEPUBLISH", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADEREFUSEPUBLISH_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // Handlers for publishing a refusal message. They are started by
            // RefusePublishLeaveMessage, which sends no pay password.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                //现判断是否当前事件的执行者
                if (arg.CurrentExecutor == this)
                {
                    FennonexMessageBoxBig msgbox = new FennonexMessageBoxBig();
                    msgbox.Title = "交易拒绝(不同意同类型时发布留言)异常";
                    msgbox.Message = string.Format("交易拒绝(不同意同类型时发布留言)执行过程中出现异常,异常信息:\n{0}", arg.TraceException.Message);
                    msgbox.ShowDialog(Window.GetWindow(this), false, false);
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }
        /// <summary>
        /// 交易拒绝(不同意同类型时发布留言) 业务模块执行结束
        /// </summary>
        [BusinessEventHandlerAttribute("TRADE", "TRADEREFUSEPUBLISH", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADEREFUSEPUBLISH_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // The success branch differs from the other modules: after the box is dismissed, the
            // refund list is queried again.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    //判断是否为当前交易
                    if (arg.CurrentExecutor == this)
                    {
                        ShowSuccessMessage();
                        //重新查询操作结果
                        GetTradeRfList();
                        // The window is re-enabled right after the re-query is started. The
                        // TRADERFLIST start handler, which runs through the Dispatcher, may
                        // disable it again until the list arrives.
                        this.IsEnabled = true;
                        this.progressCycle.Close();
                    }
                }), sender, args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        FennonexMessageBox msgbox = new FennonexMessageBox();
                        msgbox.Title = "交易拒绝(不同意同类型时发布留言)时交易系统返回的错误信息";
                        msgbox.Message = string.Format("交易平台返回以下错误信息: {0}", arg.Results.GetValueOrDefault("Message", "unknown"));
                        msgbox.ShowDialog(Window.GetWindow(this), false, false);
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
        }
        /// <summary>
        /// 交易拒绝(不同意同类型时发布留言) 业务模块开始执行
        /// </summary>
        [BusinessEventHandlerAttribute("TRADE", "TRADEREFUSEPUBLISH", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADEREFUSEPUBLISH_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    this.progressCycle.Show();
                }
            }), sender, args);
        }
        #endregion
        #region 交易批准(同意申请退款)
        /// <summary>
        ///　交易批准(同意申请退款) 业务模块执行错误
        /// </summary>
        [BusinessEventHandlerAttribute("TRADE", "TRADEAGREE", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_AgreeApplyRefund_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // Handlers bound to TRADEAGREE. The method names refer to AgreeApplyRefund, but the
            // attribute's module string decides which events reach them.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                //现判断是否当前事件的执行者
                if (arg.CurrentExecutor == this)
                {
                    FennonexMessageBoxBig msgbox = new FennonexMessageBoxBig();
                    msgbox.Title = "交易批准(同意申请退款)异常";
                    msgbox.Message = string.Format("交易批准(同意申请退款)执行过程中出现异常,异常信息:\n{0}", arg.TraceException.Message);
                    msgbox.ShowDialog(Window.GetWindow(this), false, false);
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }
        /// <summary>
        /// 交易批准(同意申请退款) 业务模块执行结束
        /// </summary>
        [BusinessEventHandlerAttribute("TRADE", "TRADEAGREE", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_AgreeApplyRefund_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // On success, the agree and refuse buttons are disabled before the box appears, so the
            // same refund cannot be acted on again from this window.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    //判断是否为当前交易
                    if (arg.CurrentExecutor == this)
                    {
                        this.visualStateButtonAgree.IsEnabled = false;
                        this.visualStateButtonRefuse.IsEnabled = false;
                        FennonexMessageBox msgbox = new FennonexMessageBox();
                        // The title and icon differ from the refusal success box; the message
                        // names the executed action through visualStateButtonConfirm.Content.
                        msgbox.Title = "退款成功,请至冻结账户款项发起付款完成交易";
                        msgbox.ImgAddr = "/images/msg.png";
                        // visualStateButtonConfirm.Content holds the Agree button's label, which
                        // the agree click copied into it. The message therefore reads either
                        // "立即退款" or "同意" followed by the success text.
                        msgbox.Message = string.Format("交易已完成,\n{0}成功执行!", visualStateButtonConfirm.Content);
                        // The window is re-enabled and progressCycle closed only when the box
                        // returns true. A false or null result (GetValueOrDefault gives false)
                        // leaves the window disabled and the progress shown.
                        if (msgbox.ShowDialog(Window.GetWindow(this), false, false).GetValueOrDefault())
                        {
                            // visualStateButtonAgree was already disabled before the box was
                            // shown; this sets it again.
                            this.visualStateButtonAgree.IsEnabled = false;
                            this.IsEnabled = true;
                            this.progressCycle.Close();
                        }
                    }
                }), sender, args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        FennonexMessageBox msgbox = new FennonexMessageBox();
                        msgbox.Title = "交易批准(同意申请退款)时交易系统返回的错误信息";
                        msgbox.Message = string.Format("交易平台返回以下错误信息: {0}", arg.Results.GetValueOrDefault("Message", "unknown"));
                        msgbox.ShowDialog(Window.GetWindow(this), false, false);
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
        }
        /// <summary>
        /// 交易批准(同意申请退款) 业务模块开始执行
        /// </summary>
        [BusinessEventHandlerAttribute("TRADE", "TRADEAGREE", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_AgreeApplyRefund_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    this.progressCycle.Show();
                }
            }), sender, args);
        }
        #endregion
        #region 交易同意(同意系统发起的申请退款)
        /// <summary>
        ///　交易同意(同意系统发起的申请退款) 业务模块执行错误
        /// </summary>
        [BusinessEventHandlerAttribute("TRADE", "TRADEREFUSETREATY", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADEREFUSETREATY_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // Handlers bound to TRADEREFUSETREATY. AgreeRefundTreaty starts this module when the
            // Agree button reads "立即退款".
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                //现判断是否当前事件的执行者
                if (arg.CurrentExecutor == this)
                {
                    FennonexMessageBoxBig msgbox = new FennonexMessageBoxBig();
                    msgbox.Title = "交易同意(同意系统发起的申请退款)异常";
                    msgbox.Message = string.Format("交易同意(同意系统发起的申请退款)执行过程中出现异常,异常信息:\n{0}", arg.TraceException.Message);
                    msgbox.ShowDialog(Window.GetWindow(this), false, false);
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }
        /// <summary>
        /// 交易同意(同意系统发起的申请退款) 业务模块执行结束
        /// </summary>
        [BusinessEventHandlerAttribute("TRADE", "TRADEREFUSETREATY", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADEREFUSETREATY_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // The success path matches TRADEAGREE: it disables both decision buttons, shows the
            // completion box and restores the window only on a true result.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    //判断是否为当前交易
                    if (arg.CurrentExecutor == this)
                    {
                        this.visualStateButtonAgree.IsEnabled = false;
                        this.visualStateButtonRefuse.IsEnabled = false;
                        FennonexMessageBox msgbox = new FennonexMessageBox();
                        msgbox.Title = "退款成功,请至冻结账户款项发起付款完成交易";
                        msgbox.ImgAddr = "/images/msg.png";
                        msgbox.Message = string.Format("交易已完成,\n{0}成功执行!", visualStateButtonConfirm.Content);
                        if (msgbox.ShowDialog(Window.GetWindow(this), false, false).GetValueOrDefault())
                        {
                            this.visualStateButtonAgree.IsEnabled = false;
                            this.IsEnabled = true;
                            this.progressCycle.Close();
                        }
                    }
                }), sender, args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        FennonexMessageBox msgbox = new FennonexMessageBox();
                        msgbox.Title = "交易同意(同意系统发起的申请退款)时交易系统返回的错误信息";
                        msgbox.Message = string.Format("交易平台返回以下错误信息: {0}", arg.Results.GetValueOrDefault("Message", "unknown"));
                        msgbox.ShowDialog(Window.GetWindow(this), false, false);
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
        }
        /// <summary>
        /// 交易同意(同意系统发起的申请退款) 业务模块开始执行
        /// </summary>
        [BusinessEventHandlerAttribute("TRADE", "TRADEREFUSETREATY", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADEREFUSETREATY_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    this.progressCycle.Show();
                }
            }), sender, args);
        }
        #endregion
        #region 交易退款查询
        /// <summary>
        ///　交易退款查询 业务模块执行错误
        /// </summary>
        [BusinessEventHandlerAttribute("TRADE", "TRADERFLIST", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADERFLIST_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // Handlers for the refund-list query, which is started on load and again after a
            // message is published.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                //现判断是否当前事件的执行者
                if (arg.CurrentExecutor == this)
                {
                    FennonexMessageBoxBig msgbox = new FennonexMessageBoxBig();
                    msgbox.Title = "交易退款查询异常";
                    msgbox.Message = string.Format("交易退款查询执行过程中出现异常,异常信息:\n{0}", arg.TraceException.Message);
                    msgbox.ShowDialog(Window.GetWindow(this), false, false);
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }
        /// <summary>
        /// 交易退款查询 业务模块执行结束
        /// </summary>
        [BusinessEventHandlerAttribute("TRADE", "TRADERFLIST", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADERFLIST_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // Only a SUCCESS result reads the data entry. Any other result shows the platform's
            // Message text instead, and leaves the grid as it was.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    //判断是否为当前交易
                    if (arg.CurrentExecutor == this)
                    {
                        // The entry under DATA_PARAMETER_TRADE_REFUND_INFO is cast with `as` to
                        // GetMessageInfoListResponse, and its RefundInfoList is used as the rows.
                        List<RefundInfo> dataCount = ((arg.Results[BusinessParameters.DATA_PARAMETER_TRADE_REFUND_INFO]) as FennoNex.Material.ServiceDataContract.Order.GetMessageInfoListResponse).RefundInfoList;
                        if (dataCount.Count > 0)
                        {
                            // The ObservableCollection constructor copies the list's items. The
                            // grid shows one row per RefundInfo; for example, three records give
                            // three rows.
                            this.dataGridFundList.ItemsSource = new System.Collections.ObjectModel.ObservableCollection<RefundInfo>(dataCount);
                        }
                        else 
                        {
                            // An empty list sets ItemsSource to null instead of an empty
                            // collection, which clears rows left over from an earlier query.
                            this.dataGridFundList.ItemsSource = null;
                        }
                        this.IsEnabled = true;
                        this.progressCycle.Close();
                    }
                }), sender, args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        FennonexMessageBox msgbox = new FennonexMessageBox();
                        msgbox.Title = "交易退款查询时交易系统返回的错误信息";
                        msgbox.Message = string.Format("交易平台返回以下错误信息: {0}", arg.Results.GetValueOrDefault("Message", "unknown"));
                        msgbox.ShowDialog(Window.GetWindow(this), false, false);
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
        }
        /// <summary>
        /// 交易退款查询 业务模块开始执行
        /// </summary>
        [BusinessEventHandlerAttribute("TRADE", "TRADERFLIST", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADERFLIST_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    this.progressCycle.Show();
                }
            }), sender, args);
        }
        #endregion
        #endregion

        #region 私有函数
        /// <summary>
        /// 拒绝申请退款
        /// </summary>
        private void RefuseRefundTreaty()
        {
            // The pay-password dialog guards every money action. If it returns false or null,
            // nothing is sent and the window stays enabled.
            RequestPayPWDDialog dialog = new RequestPayPWDDialog();
            if (dialog.ShowDialog(Window.GetWindow(this), false, false).GetValueOrDefault())
            {
                Dictionary<string, Object> request = new Dictionary<string, object>();
                FennoNex.Material.ServiceDataContract.Order.DisAgreeApplyRefundRequest disAgreeApplyRefundRequest = new FennoNex.Material.ServiceDataContract.Order.DisAgreeApplyRefundRequest();
                // OrderId comes from HandleTradeItem, the order this window was opened for.
                disAgreeApplyRefundRequest.OrderId = HandleTradeItem.OrderId;
                // The value exposed by RequestPayPWDDialog as PayPasswordMd5 is sent as the
                // request's PayPwd.
                disAgreeApplyRefundRequest.PayPwd = dialog.PayPasswordMd5;
                // The reason text is taken as typed, and an empty text box sends an empty Explain.
                // The refuse click relabels the group box as "拒绝原因" for this input.
                disAgreeApplyRefundRequest.Explain = visualStateTextBoxExplain.Text;
                request.Add(BusinessParameters.DATA_PARAMETER_TRADE_DISAGREEAPPLYREFUND_REQUEST, disAgreeApplyRefundRequest);
                // The request is passed as the dictionary built above, with this window as
                // executor; the handlers' CurrentExecutor checks match against that argument.
                // Completion is reported only through the attributed handlers above.
                BusinessEngine.Default.Execute(BusinessParameters.BUSINESS_TRADE, BusinessParameters.BUSINESS_MODULE_TRADE_DISAGREEAPPLYREFUND, request, this);
            }
        }

        /// <summary>
        /// 拒绝同类型申请，发布留言信息
        /// </summary>
        private void RefusePublishLeaveMessage()
        {
            // Unlike the other actions, publishing a message asks for no pay password. It sends
            // only OrderId and the reason text.
            Dictionary<string, Object> request = new Dictionary<string, object>();
            FennoNex.Material.ServiceDataContract.Order.SendMessageRequest sendMessageRequest = new FennoNex.Material.ServiceDataContract.Order.SendMessageRequest();
            sendMessageRequest.OrderId = HandleTradeItem.OrderId;
            sendMessageRequest.Explain = visualStateTextBoxExplain.Text;
            request.Add(BusinessParameters.DATA_PARAMETER_TRADE_TRADEREFUSEPUBLISH_REQUEST, sendMessageRequest);
            // Its finished handler re-queries the refund list, so the grid shows the published
            // message.
            BusinessEngine.Default.Execute(BusinessParameters.BUSINESS_TRADE, BusinessParameters.BUSINESS_MODULE_TRADE_TRADE_REFUSE_PUBLISH, request, this);
        }

        /// <summary>
        /// 获取交易对应的退款信息
        /// </summary>
        private void GetTradeRfList()
        {
            //查询该订单的退款列表
            Dictionary<string, Object> request = new Dictionary<string, object>();
            // A GetMessageInfoListRequest is used to fetch the refund records. The finished
            // handler reads the matching GetMessageInfoListResponse.
            FennoNex.Material.ServiceDataContract.Order.GetMessageInfoListRequest trInfoRequest = new FennoNex.Material.ServiceDataContract.Order.GetMessageInfoListRequest();
            // Only OrderId is sent, so the platform decides which refund records belong to the
            // order.
            trInfoRequest.OrderId = HandleTradeItem.OrderId;
            request.Add(BusinessParameters.DATA_PARAMETER_TRADE_TRADERFLIST_REQUEST, trInfoRequest);
            // This runs from the Loaded handler without a password prompt. Its start handler
            // disables the window until the list arrives.
            BusinessEngine.Default.Execute(BusinessParameters.BUSINESS_TRADE, BusinessParameters.BUSINESS_MODULE_TRADE_TRADERFLIST, request, this);
        }

        /// <summary>
        /// 同意申请退款
        /// </summary>
        private void AgreeRefund()
        {
            RequestPayPWDDialog dialog = new RequestPayPWDDialog();
            if (dialog.ShowDialog(Window.GetWindow(this), false, false).GetValueOrDefault())
            {
                Dictionary<string, Object> request = new Dictionary<string, object>();
                // The agreement request carries no explanation text, only OrderId and PayPwd.
                FennoNex.Material.ServiceDataContract.Order.AgreeRefundRequest agreeRefundRequest = new FennoNex.Material.ServiceDataContract.Order.AgreeRefundRequest();
                agreeRefundRequest.OrderId = HandleTradeItem.OrderId;
                agreeRefundRequest.PayPwd = dialog.PayPasswordMd5;
                request.Add(BusinessParameters.DATA_PARAMETER_TRADE_AGREEAPPLYREFUND_REQUEST, agreeRefundRequest);
                // Its events arrive at the TRADEAGREE handlers, which disable both decision
                // buttons on success.
                BusinessEngine.Default.Execute(BusinessParameters.BUSINESS_TRADE, BusinessParameters.BUSINESS_MODULE_TRADE_AGREEAPPLYREFUND, request, this);
            }
        }

        /// <summary>
        /// 同意系统提交的申请退款
        /// </summary>
        private void AgreeRefundTreaty()
        {
            RequestPayPWDDialog dialog = new RequestPayPWDDialog();
            if (dialog.ShowDialog(Window.GetWindow(this), false, false).GetValueOrDefault())
            {
                Dictionary<string, Object> request = new Dictionary<string, object>();
                // Uses AgreeApplyRefundRequest, stored under the TRADEREFUSETREATY request key and
                // sent to the REFUSETREATY module.
                FennoNex.Material.ServiceDataContract.Order.AgreeApplyRefundRequest agreeRefundRequest = new FennoNex.Material.ServiceDataContract.Order.AgreeApplyRefundRequest();
                agreeRefundRequest.OrderId = HandleTradeItem.OrderId;
                agreeRefundRequest.PayPwd = dialog.PayPasswordMd5;
                request.Add(BusinessParameters.DATA_PARAMETER_TRADE_TRADEREFUSETREATY_REQUEST, agreeRefundRequest);
                BusinessEngine.Default.Execute(BusinessParameters.BUSINESS_TRADE, BusinessParameters.BUSINESS_MODULE_TRADE_TRADE_REFUSETREATY, request, this);
            }
        }

        /// <summary>
        /// 拒绝同类型退款
        /// </summary>
        private void RefuseRefund()
        {
            RequestPayPWDDialog dialog = new RequestPayPWDDialog();
            if (dialog.ShowDialog(Window.GetWindow(this), false, false).GetValueOrDefault())
            {
                Dictionary<string, Object> request = new Dictionary<string, object>();
                // The refusal used when received is false. Its events are not bound to any handler
                // attribute in this class.
                FennoNex.Material.ServiceDataContract.Order.DisAgreeRefundRequest disAgreeRefundRequest = new FennoNex.Material.ServiceDataContract.Order.DisAgreeRefundRequest();
                disAgreeRefundRequest.OrderId = HandleTradeItem.OrderId;
                disAgreeRefundRequest.PayPwd = dialog.PayPasswordMd5;
                // The explanation goes into the property spelled Explan on this request type.
                disAgreeRefundRequest.Explan = visualStateTextBoxExplain.Text;
                request.Add(BusinessParameters.DATA_PARAMETER_TRADE_REFUSERFUND_REQUEST, disAgreeRefundRequest);
                BusinessEngine.Default.Execute(BusinessParameters.BUSINESS_TRADE, BusinessParameters.BUSINESS_MODULE_TRADE_REFUSERFUND, request, this);
            }
        }
        /// <summary>
        /// 显示成功的提示框，并且关闭页面
        /// </summary>
        private void ShowSuccessMessage()
        {
            // Shared success box for the refusal and publish flows. It returns after the user
            // dismisses it, and the calling handler then re-enables the window and closes
            // progressCycle.
            FennonexMessageBox msgbox = new FennonexMessageBox();
            msgbox.Title = "拒绝退款成功成功";
            msgbox.ImgAddr = "/images/msg.png";
            msgbox.Message = string.Format("交易已完成,\n{0}成功执行!",visualStateButtonConfirm.Content, MessageBoxButton.OK, MessageBoxImage.Information);
            msgbox.ShowDialog(Window.GetWindow(this), false, false).GetValueOrDefault();
        }
        #endregion

        private void dialogInnerFrameControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (TraderfItem != null)
            {
                // TraderfHelper turns the refund type, status and reason codes into display text
                // for the summary.
                String orderTypeDescribe = TraderfHelper.GetOrdertypeDescribe(TraderfItem.RefundType);
                String statusDescribe = TraderfHelper.GetRf_statusDescribe(TraderfItem.Status);
                String reasonDescribe = TraderfHelper.GetReasonDescribe(TraderfItem.RefundReason.ToString());
                string format = "下单时间:{0}\n退款类型:{1}\n状态:{2}\n退款金额:{3}\n退款原因:{4}\n退款简述:{5}";
                // Addtime is cast to DateTime?, and a missing value becomes DateTime.MinValue.
                // Every "00:00:00" in the formatted text is removed, so a midnight time printed
                // that way shows only the date.
                string content = string.Format(format
                          , ((DateTime?)TraderfItem.Addtime).GetValueOrDefault().ToString().Replace("00:00:00", ""), orderTypeDescribe, statusDescribe, TraderfItem.RefundAmount.ToString()
                          , reasonDescribe, TraderfItem.Explain);
                // The return-goods lines (address, courier, waybill number) are appended only when
                // RefundAddress is non-empty.
                if (!String.IsNullOrEmpty(TraderfItem.RefundAddress))
                {
                    string textAdd = "{0}\n退货地址:{1}\n快递公司:{2}\n运单号:{3}";
                    content = string.Format(textAdd, content, TraderfItem.RefundAddress, TraderfItem.PostCompany, TraderfItem.PostId);
                }
                this.visualStateTextBoxMessage.Text = content;
                //交易退款请求
                if (_Received.GetValueOrDefault(false) && _Received != null && (TraderfItem.Status == 1 || TraderfItem.Status == 2))
                {
                    visualStateButtonAgree.Content = "立即退款";
                }
                else 
                {
                    visualStateButtonAgree.Content = "同意";
                }
            }
            //交易拒绝
            if (!_Received.GetValueOrDefault()&& _Received != null) 
            {
                visualStateButtonRefuse.IsEnabled= false;
            }
            // The refund-list query runs even when TraderfItem is null. It needs HandleTradeItem
            // to be set.
            GetTradeRfList();
        }

        /// <summary>
        /// 确定批准
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonAgree_Click(object sender, RoutedEventArgs e)
        {
            //button的content决定了执行的业务类型
            this.visualStateButtonConfirm.Content = this.visualStateButtonAgree.Content;
            // Agree acts at once: it relabels the group box and sends the request without waiting
            // for the confirm button.
            GroupBoxName.Header = "批准原因";
            // The Agree label set on load decides the module: "立即退款" goes to AgreeRefundTreaty,
            // and any other label goes to AgreeRefund.
            if (_Received.GetValueOrDefault()&& _Received != null) 
            {
                if (visualStateButtonAgree.Content.ToString() == "立即退款")
                {
                    this.AgreeRefundTreaty();
                }
                else
                {
                    this.AgreeRefund();
                }
            }
            else if (!_Received.GetValueOrDefault()&& _Received != null)
            {
                // With received false, agree always sends AgreeRefund. With received null, neither
                // branch runs and no request is sent.
                this.AgreeRefund();
            }
        }

        /// <summary>
        /// 拒绝退款
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonRefuse_Click(object sender, RoutedEventArgs e)
        {
            //button的content决定了执行的业务类型
            this.visualStateButtonConfirm.Content = "拒绝退款";
            // Refuse only prepares the decision. The confirm button reads the "拒绝退款" label set
            // above and sends the request.
            GroupBoxName.Header = "拒绝原因";
        }

        /// <summary>
        /// 确定批准或者拒绝
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonConfirm_Click(object sender, RoutedEventArgs e)
        {
            //发布留言
            if (visualStateButtonConfirm.Content.ToString() == "拒绝,并发布留言")
            {
                // Confirm dispatches on the exact label text, so these strings must match what the
                // clicks write into visualStateButtonConfirm.
                this.RefusePublishLeaveMessage();
            }
            else if (visualStateButtonConfirm.Content.ToString() == "拒绝退款")
            {
                //拒绝退款申请
                if (_Received.GetValueOrDefault()&& _Received != null)
                {
                    // When received is true, a refusal goes through the DisAgreeApplyRefund
                    // request with its explanation.
                    this.RefuseRefundTreaty();
                }
                else if (!_Received.GetValueOrDefault()&& _Received != null)
                {

                    // When received is false, a refusal goes through RefuseRefund. A null received
                    // sends nothing.
                    this.RefuseRefund();
                }
            }
        }

        /// <summary>
        /// 关闭按钮按键消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            // WPF allows setting DialogResult only on a window opened with ShowDialog, and throws
            // InvalidOperationException otherwise. Setting it also closes the window and returns
            // true to the caller.
            this.DialogResult = true;
            this.Close();
        }
    }
}
