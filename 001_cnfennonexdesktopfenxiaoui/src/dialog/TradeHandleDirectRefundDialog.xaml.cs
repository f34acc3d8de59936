/*
 * A window for handling the refund of one trade item, offering two actions. The first sends an
 * explanation to refuse publication. The second agrees to the refund after a pay-password prompt.
 * Each action packs a request into a parameter dictionary and hands it to
 * BusinessEngine.Default.Execute, with this window as the executor. The engine's start, error and
 * finish events reach the attributed handlers below. Each handler queues its work onto the
 * window's dispatcher and ignores runs whose CurrentExecutor is another object. Start events lock
 * the window and show the progress ring, and error or finish events show a message box and undo
 * both. HandleDirectTradeItem must be set before either button is used.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.model.trade;
using cn.fennonex.desktop.fenxiao.service.business.module;
using FennoNex.Material.ServiceDataContract.Order;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// TradeHandleDirectRefundDialog.xaml 的交互逻辑
    /// </summary>
    public partial class TradeHandleDirectRefundDialog : Window, IBusinessEventHandler
    {
        #region 构造函数

        /// <summary>
        /// Registers this window with the default business engine right after the controls are
        /// built, so the attributed handler methods below can receive module events. Those handlers
        /// touch progressCycle and the buttons, so registration follows InitializeComponent. The
        /// window stays registered until DeatchHandlers is called.
        /// </summary>
        public TradeHandleDirectRefundDialog()
        {
            InitializeComponent();
            BusinessEngine.Default.AutoAttachHandler(this);
        }

        #endregion

        #region IBusinessEventHandler的实现

        /// <summary>
        /// Undoes the registration made in the constructor. Nothing in this class calls it, and
        /// closing the window through dialogInnerFrameControl_Close does not call it either, so
        /// whoever owns the window has to.
        /// </summary>
        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        #endregion
        #region 公共属性

        /// <summary>
        /// CLR wrapper over TradeItemProperty. Both request builders read Orderid from it without a
        /// null check, so a value must be assigned before the Agree or Confirm button is clicked.
        /// </summary>
        public TradeItem HandleDirectTradeItem
        {
            get
            {
                return (TradeItem)GetValue(TradeItemProperty);
            }
            set
            {
                SetValue(TradeItemProperty, value);
            }

        }

        #endregion

        #region TradeItemProperty

        /// <summary>
        /// Registered under the name "TradeItem" with a null default, so a freshly created dialog
        /// has no item until one is assigned.
        /// </summary>
        public static DependencyProperty TradeItemProperty =
        DependencyProperty.Register("TradeItem", typeof(TradeItem),
        typeof(TradeHandleDirectRefundDialog), new PropertyMetadata(null, new PropertyChangedCallback(OnTradeItemChanged)));

        private static void OnTradeItemChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is TradeHandleDirectRefundDialog)
            {
                TradeHandleDirectRefundDialog dialog = obj as TradeHandleDirectRefundDialog;
                if (args.NewValue != null && args.NewValue is TradeItem)
                {
                    TradeItem tradeItem = args.NewValue as TradeItem;
                }
            }
        }

        #endregion

        #region 业务事件	开始

        #region 拒绝发布模块的事件

        #region 业务模块执行错误
        /// <summary>
        /// 错误捕获页面反馈
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADEREFUSEPUBLISH", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADEREFUSEPUBLISH_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // The handler may be raised from any thread, while the body touches window controls.
            // BeginInvoke queues the body onto the window's UI thread and passes sender and args
            // through as the delegate's arguments, so this handler returns before the message is
            // shown.
            Dispatcher.BeginInvoke(
                new BusinessExceptionDelegate(delegate(object obj, BusinessExceptionEventArgs arg)
                {
                    // Every attached handler receives the module's events, so this check keeps the
                    // window from reacting to runs that another executor started, such as another
                    // open dialog.
                    if (arg.CurrentExecutor == this)
                    {
                        //错误结果反馈
                        FennonexMessageBoxBig messageWindow = new FennonexMessageBoxBig();
                        messageWindow.Title = "操作反馈";
                        // The \r characters split the text into three lines, with the exception
                        // message in the middle one.
                        messageWindow.Message = string.Format("拒绝发布操作执行失败:\r{0}\r请稍候再试。", arg.TraceException.Message);
                        // The dialog is re-enabled and the progress ring closed once the
                        // message box returns, whatever its result.
                        StudioExtension.ShowDialog(messageWindow, Window.GetWindow(this), false, false);
                        IsEnabled = true;
                        this.progressCycle.Close();
                    }
                }), sender, args);
        }

        #endregion
        #region 业务模块执行结束
        /// <summary>
        /// 业务模块执行结束
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [BusinessEventHandler("TRADE", "TRADEREFUSEPUBLISH", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADEREFUSEPUBLISH_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // The result is tested on the calling thread before anything is queued. Both branches
            // end the same way: a message box, then the window is re-enabled and the progress ring
            // closed.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                Dispatcher.BeginInvoke(
                    new BusinessModuleExecutedDelegate(delegate(object obj, BusinessModuleExecutedEventArgs arg)
                    {
                        if (arg.CurrentExecutor == this)
                        {
                            //成功结果反馈
                            FennonexMessageBox messageWindow = new FennonexMessageBox();
                            messageWindow.Title = "操作反馈";
                            messageWindow.ImgAddr = ApplicationConst.CorrectImgAddr;
                            messageWindow.Message = string.Format(
                                "{0}{1}{2}",
                                OperationTips.SendMessageSuccess,
                                MessageBoxButton.OK,
                                MessageBoxImage.Information
                                );
                            StudioExtension.ShowDialog(messageWindow, Window.GetWindow(this), false, false);
                            IsEnabled = true;
                            this.progressCycle.Close();
                        }
                    }), sender, args);

            }
            else
            {
                Dispatcher.BeginInvoke(
                 new BusinessModuleExecutedDelegate(delegate(object obj, BusinessModuleExecutedEventArgs arg)
                 {
                     if (arg.CurrentExecutor == this)
                     {
                         FennonexMessageBox messageWindow = new FennonexMessageBox();
                         messageWindow.Title = "操作反馈";
                         // The failure reason is looked up in the Results dictionary under
                         // BusinessExecuteFailMsgKey. When that key is absent, "未知错误" is shown
                         // instead.
                         messageWindow.Message = string.Format(
                             "拒绝发布失败:{0}",
                             arg.Results.GetValueOrDefault(BusinessExecuteResultKeys.BusinessExecuteFailMsgKey, "未知错误")
                             );
                         StudioExtension.ShowDialog(messageWindow, Window.GetWindow(this), false, false);
                         IsEnabled = true;
                         this.progressCycle.Close();
                     }
                 }), sender, args);
            }
        }

        #endregion
        #region 业务模块开始执行
        /// <summary>
        /// Start handler for the refuse-publish module. It is the counterpart of the two handlers
        /// above, which reverse exactly what it does here.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADEREFUSEPUBLISH", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADEREFUSEPUBLISH_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            Dispatcher.BeginInvoke(
                new BusinessModuleExecuteDelegate(delegate(object obj, BusinessModuleExecuteEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        // Disabling the whole window blocks a second click on either button while
                        // the module runs. It stays disabled until an error or finish event for
                        // this executor arrives.
                        this.IsEnabled = false;
                        this.progressCycle.Show();
                    }
                }), sender, args);
        }

        #endregion

        #endregion

        #region 拒绝接受模块的事件

        #region 业务模块执行错误
        /// <summary>
        /// The same error pattern as the refuse-publish module, but subscribed to the
        /// TRADE/TRADEAGREE module and with its own failure text.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADEAGREE", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADEREFUSETREATY_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            Dispatcher.BeginInvoke(
                new BusinessExceptionDelegate(delegate(object obj, BusinessExceptionEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        //错误结果反馈
                        FennonexMessageBoxBig messageWindow = new FennonexMessageBoxBig();
                        messageWindow.Title = "操作反馈";
                        messageWindow.Message = string.Format("拒绝接受操作执行失败:\r{0}\r请稍候再试。", arg.TraceException.Message);
                        StudioExtension.ShowDialog(messageWindow, Window.GetWindow(this), false, false);
                        IsEnabled = true;
                        this.progressCycle.Close();
                    }
                }), sender, args);
        }

        #endregion
        #region 业务模块执行结束

        /// <summary>
        /// 业务模块执行结束
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [BusinessEventHandler("TRADE", "TRADEAGREE", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADEREFUSETREATY_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // On success, only this module also disables visualStateButtonAgree. On failure the
            // button keeps its state, so the user can try again.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                Dispatcher.BeginInvoke(
                    new BusinessModuleExecutedDelegate(delegate(object obj, BusinessModuleExecutedEventArgs arg)
                    {
                        // On success the Agree button is disabled, so the same refund cannot be
                        // approved twice from this dialog. The window and progress reset follow
                        // once the message box below returns, whatever its result.
                        if (arg.CurrentExecutor == this)
                        {
                            ///按钮设置为不可用 
                            this.visualStateButtonAgree.IsEnabled = false;
                            //成功结果反馈
                            FennonexMessageBox messageWindow = new FennonexMessageBox();
                            messageWindow.Title = "操作反馈";
                            messageWindow.ImgAddr = ApplicationConst.CorrectImgAddr;
                            messageWindow.Message = string.Format(
                                "{0}{1}{2}",
                                OperationTips.SendMessageSuccess,
                                MessageBoxButton.OK,
                                MessageBoxImage.Information
                                );
                            StudioExtension.ShowDialog(messageWindow, Window.GetWindow(this), false, false);
                            IsEnabled = true;
                            this.progressCycle.Close();
                        }
                    }), sender, args);

            }
            else
            {
                Dispatcher.BeginInvoke(
                 new BusinessModuleExecutedDelegate(delegate(object obj, BusinessModuleExecutedEventArgs arg)
                 {
                     if (arg.CurrentExecutor == this)
                     {
                         FennonexMessageBox messageWindow = new FennonexMessageBox();
                         messageWindow.Title = "操作反馈";
                         // The failure reason comes from BusinessExecuteFailMsgKey, with "未知错误" as
                         // the fallback when the key is missing.
                         messageWindow.Message = string.Format(
                             "同意拒绝失败:{0}",
                             arg.Results.GetValueOrDefault(BusinessExecuteResultKeys.BusinessExecuteFailMsgKey, "未知错误")
                             );
                         // The window is re-enabled once this message box returns, whatever its result.
                         StudioExtension.ShowDialog(messageWindow, Window.GetWindow(this), false, false);
                         IsEnabled = true;
                         this.progressCycle.Close();
                     }
                 }), sender, args);
            }
        }

        #endregion
        #region 业务模块开始执行
        /// <summary>
        /// Start handler for TRADE/TRADEAGREE. It locks the window and shows the progress ring, in
        /// the same way as the refuse-publish start handler.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADEAGREE", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADEREFUSETREATY_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            Dispatcher.BeginInvoke(
                new BusinessModuleExecuteDelegate(delegate(object obj, BusinessModuleExecuteEventArgs arg)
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

        #endregion

        #region 业务事件 结束

        #region 主界面事件

        /// <summary>
        /// 拒绝发布留言
        /// </summary>
        private void RefusePublishLeaveMessage()
        {
            // Each call builds a fresh dictionary and request, so nothing is carried over between
            // clicks.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            SendMessageRequest request = new SendMessageRequest();
            request.OrderId = HandleDirectTradeItem.Orderid;
            // The explanation is taken as typed. An empty text box sends an empty Explain, with no
            // check made here.
            request.Explain = this.visualStateTextBoxExplain.Text;
            // The request object is stored under the AssistantClientRequestClassName key of the
            // parameter dictionary handed to Execute.
            parameters.Add(ClassnameOrMessageDefine.AssistantClientRequestClassName, request);
            // this is passed as the last argument, the same object the handlers compare
            // CurrentExecutor against. The window's lock and unlock therefore follow this call.
            BusinessEngine.Default.Execute(ClassNames.TradeClassName, ExecutorNames.TradeRefusePublishExecutorName, parameters, this);
        }
        /// <summary>
        /// 同意退款
        /// </summary>
        private void AgreeRefund()
        {
            // The password prompt is shown modally before any request is built. If it is
            // cancelled, the refund is never sent.
            RequestPayPWDDialog dialog = new RequestPayPWDDialog();
            // ShowDialog returns a nullable result here. GetValueOrDefault turns a null result
            // into false, so only an explicit true proceeds.
            if (StudioExtension.ShowDialog(dialog, Window.GetWindow(this), false, false).GetValueOrDefault())
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                AgreeRefundRequest request = new AgreeRefundRequest();
                request.OrderId = HandleDirectTradeItem.Orderid;
                // The password sent is read from the dialog's PayPasswordMd5 property after the
                // dialog has closed.
                request.PayPwd = dialog.PayPasswordMd5;
                parameters.Add(ClassnameOrMessageDefine.AssistantClientRequestClassName, request);
                // Runs the TradeRefuseTreatyExecutorName executor of the trade class, with this
                // window as the executor.
                BusinessEngine.Default.Execute(ClassNames.TradeClassName, ExecutorNames.TradeRefuseTreatyExecutorName, parameters, this);

            }
        }
        #endregion

        #region 主界面控件事件

        private void dialogInnerFrameControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// The Agree button starts the password prompt and refund request. Its enabled state is
        /// changed by the TRADEAGREE success handler.
        /// </summary>
        private void visualStateButtonAgree_Click(object sender, RoutedEventArgs e)
        {
            AgreeRefund();
        }

        /// <summary>
        /// The Confirm button sends the refuse-publish explanation from visualStateTextBoxExplain.
        /// </summary>
        private void visualStateButtonConfirm_Click(object sender, RoutedEventArgs e)
        {
            //执行留言操作
            RefusePublishLeaveMessage();
        }

        /// <summary>
        /// Closes only the window. The engine registration made in the constructor stays in place
        /// until DeatchHandlers is called.
        /// </summary>
        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #endregion

        #endregion

    }
}
