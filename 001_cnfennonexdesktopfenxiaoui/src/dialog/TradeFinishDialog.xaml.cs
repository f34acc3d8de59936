/*
 * Hosts a modal dialog that asks for the pay password and, on confirmation, submits a finish
 * request for one order through BusinessEngine.Default under the "TRADE"/"TRADEFINISH" module. The
 * constructor attaches the dialog to the engine, which then calls the three attributed handlers as
 * the module starts, finishes or fails. Each handler posts its UI work to the dialog's dispatcher
 * and acts only when the event's CurrentExecutor is this dialog. The start handler locks the
 * window and shows the progress indicator, and the end handlers unlock it and report the outcome.
 * _DialogResultValue carries success back to the caller when the dialog is closed, and
 * DeatchHandlers undoes the attachment.
 */
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using FennoNex.Material.ServiceDataContract.Order;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Annotations;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.Windows.Controls;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// 交易完成对话框
    /// </summary>
    public partial class TradeFinishDialog : Window, IBusinessEventHandler
    {
        /// <summary>
        /// Stays null until a successful finish sets it to true. The cancel and close handlers hand
        /// it to DialogResult, so the caller sees true only after success.
        /// </summary>
        private Nullable<bool> _DialogResultValue;

        public TradeFinishDialog(string orderId)
        {
            InitializeComponent();
            // Sets the confirm button's starting state from the two inputs. The same check runs
            // again on every password change.
            ValidateParameters();
            progressCycle.Close();
            visualStateTextBoxOrderId.Text = orderId;
            // Registers this dialog's attributed handlers with the engine. DeatchHandlers is the
            // matching removal.
            BusinessEngine.Default.AutoAttachHandler(this);
        }

        /// <summary>
        /// 点击确认按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonConfirm_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("确认此订单交易完成吗？", "提示", MessageBoxButton.YesNo,
                MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                Dictionary<String, Object> _DataContext = new Dictionary<string, object>();
                ReceiveAndConfirmOrderRequest _RequestService = new ReceiveAndConfirmOrderRequest();
                _RequestService.OrderId = visualStateTextBoxOrderId.Text;
                // The request carries the string from GlobalHelper.GetMd5Str, not the password as
                // typed.
                _RequestService.Paypwd = GlobalHelper.GetMd5Str(passwordBoxPayPassword.Password);
                _DataContext.Add("RequestService", _RequestService);
                // Passing this as the executor is what lets the handlers below tell this dialog's
                // run apart through CurrentExecutor.
                BusinessEngine.Default.Execute("TRADE", "TRADEFINISH", _DataContext, this);
            }
        }

        /// <summary>
        /// 支付密码改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void passwordBoxPayPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ValidateParameters();
        }

        /// <summary>
        /// 点击取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = _DialogResultValue;
            this.Close();
        }

        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            DialogResult = _DialogResultValue;
            this.Close();
        }

        /// <summary>
        /// 窗体拖动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tradeFinishDialog_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        #region IBusinessEventHandler 成员

        /// <summary>
        /// Binds this method to exceptions raised by the TRADE/TRADEFINISH module.
        /// </summary>
        [BusinessEventHandlerAttribute("TRADE", "TRADEFINISH", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADEFINISH_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // Queues the work on the dialog's dispatcher, so controls are touched on the UI thread
            // whichever thread raises the event.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(
                (obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        FennonexMessageBoxBig _FennonexMessageBox = new FennonexMessageBoxBig();
                        _FennonexMessageBox.Title = "错误";
                        _FennonexMessageBox.Message = string.Format("处理失败：{0}", arg.TraceException.Message);
                        _FennonexMessageBox.ShowDialog(Window.GetWindow(this), false);
                        // Undoes the lock applied by the start handler, so the user can retry.
                        this.IsEnabled = true;
                        progressCycle.Close();
                        visualStateButtonConfirm.IsEnabled = true;
                    }
                }), new object[] { sender, args });
        }

        [BusinessEventHandlerAttribute("TRADE", "TRADEFINISH", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADEFINISH_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // The outcome decides which branch runs. Success keeps the confirm button disabled,
            // and any other result re-enables it for another attempt.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                (obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        // A later cancel or close now returns true to the caller.
                        _DialogResultValue = true;

                        // Stays disabled so the same order cannot be submitted twice from this
                        // dialog.
                        visualStateButtonConfirm.IsEnabled = false;

                        FennonexMessageBox _FennonexMessageBox = new FennonexMessageBox();

                        _FennonexMessageBox.Title = "恭喜";

                        _FennonexMessageBox.ImgAddr = "/Images/messagebox/success32.png";

                        _FennonexMessageBox.Message = string.Format("处理成功");

                        _FennonexMessageBox.ShowDialog(Window.GetWindow(this), false);

                        // A missing "ResultMessage" becomes "", so the extra prompt below is
                        // skipped rather than failing.
                        String _ResultMessage = arg.Results.GetValueOrDefault("ResultMessage", "").ToString();

                        if (!string.IsNullOrEmpty(_ResultMessage))
                        {
                            _FennonexMessageBox = new FennonexMessageBox();
                            _FennonexMessageBox.Title = "提示";
                            _FennonexMessageBox.ImgAddr = "/Images/messagebox/confirm32.png";
                            _FennonexMessageBox.Message = _ResultMessage;
                            _FennonexMessageBox.ShowDialog(Window.GetWindow(this), false);
                        }
                    }
                    // These two lines sit outside the executor check, so they run for any executed
                    // event that reaches this branch.
                    this.IsEnabled = true;
                    progressCycle.Close();
                }), new object[] { sender, args });
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                (obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        visualStateButtonConfirm.IsEnabled = true;
                        FennonexMessageBox _FennonexMessageBox = new FennonexMessageBox();
                        _FennonexMessageBox.Title = "提示";
                        // Unlike the success path, this reads "ResultMessage" by direct index, so
                        // the failure result must contain that key.
                        _FennonexMessageBox.Message = string.Format("处理失败：{0}", arg.Results["ResultMessage"]);
                        _FennonexMessageBox.ShowDialog(Window.GetWindow(this), false);
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }), new object[] { sender, args });
            }
        }

        /// <summary>
        /// Runs as the module starts. It locks the whole window until the executed or exception
        /// handler unlocks it.
        /// </summary>
        [BusinessEventHandlerAttribute("TRADE", "TRADEFINISH", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADEFINISH_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(
                (obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.IsEnabled = false;
                        progressCycle.Show();
                    }
                }), new object[] { sender, args });
        }
        #endregion

        #region 内部方法
        /// <summary>
        /// 参数验证
        /// </summary>
        private void ValidateParameters()
        {
            // Enables confirm only when both the order id and the password are non-empty. For
            // example, a filled order id with an empty password leaves the button disabled.
            if (visualStateTextBoxOrderId.Text.Length > 0 && passwordBoxPayPassword.Password.Length > 0)
                visualStateButtonConfirm.IsEnabled = true;
            else
                visualStateButtonConfirm.IsEnabled = false;
        }

        /// <summary>
        /// Removes the engine registration made in the constructor. Once it is called, this
        /// dialog's handlers are no longer attached to the engine.
        /// </summary>
        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }
        #endregion
    }
}
