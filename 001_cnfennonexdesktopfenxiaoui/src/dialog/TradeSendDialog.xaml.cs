/*
 * Collects a transfer id and transfer code for one trade, submits them to BusinessEngine as the
 * TRADE/TRADESEND module, and reacts to the engine's start, finish and exception events for that
 * module. The constructor attaches the attributed handler methods, and DeatchHandlers detaches
 * them again. Each handler queues its work onto the UI thread with Dispatcher.BeginInvoke, and the
 * UI changes run only when the event's CurrentExecutor is this dialog. The start event disables
 * the window and shows progress. Success, failure and exception each re-enable it and show a
 * message. Closing passes back true only if a successful run has been reported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Markup;

using cn.fennonex.desktop.fenxiao.ui.control;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// TradeSendDialog.xaml 的交互逻辑
    /// </summary>
    public partial class TradeSendDialog : Window, IBusinessEventHandler
    {

        /// <summary>
        /// Backs TradeId, which has an empty-string default. TradeIdChanged copies each new
        /// non-null string into the order id text box.
        /// </summary>
        public static DependencyProperty TradeIdProperty = DependencyProperty.Register("TradeIdProperty",
                                                    typeof(string), typeof(TradeSendDialog),
                                                    new PropertyMetadata(string.Empty, new PropertyChangedCallback(TradeIdChanged)));
        /// <summary>
        /// Backs TransferId. Its change callback writes the value to OrigialText of the out-sid
        /// box, not to Text.
        /// </summary>
        public static DependencyProperty TransferIdProperty = DependencyProperty.Register("TransferIdProperty",
                                                    typeof(string), typeof(TradeSendDialog),
                                                    new PropertyMetadata(string.Empty, new PropertyChangedCallback(TransferIdChanged)));
        /// <summary>
        /// Backs Transfer. Its change callback writes the value to OrigialText of the company-code
        /// box.
        /// </summary>
        public static DependencyProperty TransferProperty = DependencyProperty.Register("TransferProperty",
                                                    typeof(string), typeof(TradeSendDialog),
                                                    new PropertyMetadata(string.Empty, new PropertyChangedCallback(TransferChanged)));


        /// <summary>
        /// Stays null until a success event arrives, and is handed to DialogResult when the inner
        /// frame closes.
        /// </summary>
        private bool? _DialogResultValue = null;
        public TradeSendDialog()
        {
            InitializeComponent();

            // Progress starts hidden. The start-of-execution handler shows it.
            this.progressCycle.Close();

            // Registers the BusinessEventHandler-attributed methods below with the engine.
            // DeatchHandlers undoes this registration.
            BusinessEngine.Default.AutoAttachHandler(this);

        }


        /// <summary>
        /// Passing this as the executor lets each handler recognise events from its own run through
        /// CurrentExecutor.
        /// </summary>
        private void visualStateButtonConfirm_Click(object sender, RoutedEventArgs e)
        {
            // Assigning the property fires TransferIdChanged, which sets OrigialText on the same
            // box the value was read from.
            this.TransferId = this.visualStateTextBoxOut_sid.Text;
            this.Transfer = this.visualStateTextBoxCompany_code.Text;
            // The engine receives the keys TradeId, TransferId and Transfer.
            Dictionary<string, object> dictParameter = new Dictionary<string, object>();
            dictParameter.Add("TradeId", TradeId);
            dictParameter.Add("TransferId", this.TransferId);
            dictParameter.Add("Transfer", Transfer);
            BusinessEngine.Default.Execute("TRADE", "TRADESEND", dictParameter, this);
        }
        

        /// <summary>
        /// Reports an exception thrown by the module and undoes the busy state set by
        /// TRADE_TRADESEND_ExecuteHandler.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADESEND", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADESEND_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // The event may be raised off the UI thread, so the control access is queued to the
            // dispatcher.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(
                (obj, arg) =>
                {
                    // The engine delivers events for every TRADESEND run, so only this dialog's
                    // own run is acted on.
                    if(arg.CurrentExecutor == this)
                    {
                        FennonexMessageBoxBig msg = new FennonexMessageBoxBig();
                        msg.Title = "提示";
                        msg.Message = string.Format("发送顺丰电子面单失败，请联系客服。错误原因：{0}", arg.TraceException.Message);
                        StudioExtension.ShowDialog(msg, Window.GetWindow(this), false, false);
                        this.IsEnabled = true;
                        this.progressCycle.Close();
                    }
                }), sender, args);
        }
        /// <summary>
        /// Splits on the module result. SUCCESS shows a saved-file or printed message, and any
        /// other result shows the engine's MessageText.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADESEND", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADESEND_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {

                if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
                {
                    this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                      (obj, arg) =>
                      {
                          // This is set before the executor check, so any successful TRADESEND
                          // event makes the dialog close with true.
                          _DialogResultValue = true;
                          if (arg.CurrentExecutor == this)
                          {
                              this.IsEnabled = true;
                              this.progressCycle.Close();

                              // Missing keys fall back to an empty string. ExpressOrderId holds a
                              // saved file path when Type is "file".
                              String id = arg.Results.GetValueOrDefault("ExpressOrderId", "").ToString();
                              String type = arg.Results.GetValueOrDefault("Type", "").ToString();
                              FennonexMessageBox msg = new FennonexMessageBox();
                              msg.Title = "丰巢面单";
                              if (type == "file")
                              {
                                  msg.Message = String.Format("文件已保存到{0}", id);
                                  StudioExtension.ShowDialog(msg, Window.GetWindow(this), false, false);
                              }
                              else
                              {
                                  // The success image is resolved relative to the application base
                                  // directory.
                                  msg.ImgAddr = Path.Combine( System.AppDomain.CurrentDomain.BaseDirectory, "images/orderok.png");
                                  msg.Message = String.Format("面单打印成功");
                                  StudioExtension.ShowDialog(msg, Window.GetWindow(this), false, false);
                                  
                              }
                          }
                      }), sender, args);
                }
                else
                {
                    this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                        (obj, arg) =>
                        {
                            // The confirm button is re-enabled for every failed run, before the
                            // executor check.
                            this.visualStateButtonConfirm.IsEnabled = true;
                            if (arg.CurrentExecutor == this)
                            {
                                FennonexMessageBox msg = new FennonexMessageBox();
                                // If the result carries no MessageText, the fixed failure phrase
                                // is inserted into the sentence instead.
                                msg.Message = string.Format("发送顺丰电子面单信息失败，{0}。请联系客服。", arg.Results.GetValueOrDefault("MessageText", "发送顺丰电子面单信息失败"));
                                msg.Title = "提示";
                                StudioExtension.ShowDialog(msg, Window.GetWindow(this), false, false);
                                this.IsEnabled = true;
                                this.progressCycle.Close();
                            }
                        }), sender, args);
                }
        }

        /// <summary>
        /// Marks the start of this dialog's run by disabling the whole window and showing progress
        /// until a finish or exception event restores it.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADESEND", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADESEND_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(
                (obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.IsEnabled = false;
                        this.progressCycle.Show();
                    }
                }), sender, args);
        }

        /// <summary>
        /// 在窗口被关闭后调用，用于注销在AutoAttachHandler中关联的方法
        /// </summary>
        /// <remarks>
        /// 一般应在 System.Windows.Window.Closed 事件中调用
        /// </remarks>
        public void DeatchHandlers()
        {
            // Without this, the engine keeps calling this dialog's handlers after it closes.
            BusinessEngine.Default.AutoDetachHandler(this);
        }


        /// <summary>
        /// Setting this fills the order id text box through TradeIdChanged, and its value is sent
        /// as the TradeId parameter on confirm.
        /// </summary>
        public string TradeId
        {
            get { return this.GetValue(TradeIdProperty) as string; }
            set { this.SetValue(TradeIdProperty, value); }
        }
        /// <summary>
        /// For example, setting TradeId to "123" puts "123" into visualStateTextBoxOrderId.Text.
        /// Non-string or null values leave the box unchanged.
        /// </summary>
        static void TradeIdChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is TradeSendDialog)
            {
                TradeSendDialog window = obj as TradeSendDialog;
                if (args.NewValue != null && args.NewValue is string)
                {
                    string strText = args.NewValue as string;
                    window.visualStateTextBoxOrderId.Text = strText;
                }
            }
        }

        /// <summary>
        /// Overwritten from visualStateTextBoxOut_sid.Text on each confirm click.
        /// </summary>
        public string TransferId
        {
            get { return this.GetValue(TransferIdProperty) as string; }
            set { this.SetValue(TransferIdProperty, value); }
        }
        /// <summary>
        /// A null new value is ignored, so the box keeps its previous OrigialText.
        /// </summary>
        static void TransferIdChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is TradeSendDialog)
            {
                TradeSendDialog window = obj as TradeSendDialog;
                if (args.NewValue != null && args.NewValue is string)
                {
                    string strText = args.NewValue as string;
                    window.visualStateTextBoxOut_sid.OrigialText = strText;
                }
            }
        }

        /// <summary>
        /// Overwritten from visualStateTextBoxCompany_code.Text on each confirm click.
        /// </summary>
        public string Transfer
        {
            get { return this.GetValue(TransferProperty) as string; }
            set { this.SetValue(TransferProperty, value); }
        }
        static void TransferChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is TradeSendDialog)
            {
                TradeSendDialog window = obj as TradeSendDialog;
                if (args.NewValue != null && args.NewValue is string)
                {
                    string strText = args.NewValue as string;
                    window.visualStateTextBoxCompany_code.OrigialText = strText;
                }
            }
        }

        /// <summary>
        /// Returns true after a reported success and null otherwise. A failure never produces
        /// false.
        /// </summary>
        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            this.DialogResult = _DialogResultValue;
            this.Close();
        }
    }
}
