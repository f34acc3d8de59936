/*
 * Runs the SOFT/SIGN business module from a confirm button and shows its progress and outcome. The
 * constructor points the embedded browser at the USERSIGN resource URL and registers the
 * attributed handler methods with BusinessEngine.Default, and DeatchHandlers removes that
 * registration. A click sends a SignRequest built from the current token and user name. The
 * engine's start, executed and exception events are passed to handlers that move the UI work onto
 * the dispatcher: they disable the control and show the spinner, then report the result and close
 * it. Loaded picks the enabled confirm state or the disabled signed state from the user's IsSign
 * flag.
 */
namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    using cn.fennonex.desktop.fenxiao.common;
    using cn.fennonex.desktop.fenxiao.service.business;
    using cn.fennonex.desktop.fenxiao.service.business.module;
    using cn.fennonex.desktop.fenxiao.ui.dialog;
    using FennoNex.Material.ServiceDataContract.User;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    public partial class UserSignControl : UserControl, IBusinessEventHandler
    {
        private GlobalHelper helper;

        public UserSignControl()
        {
            this.helper = new GlobalHelper();
            this.InitializeComponent();
            this.webBrowser.URL = new Uri(cn.fennonex.desktop.fenxiao.Properties.Resources.USERSIGN);
            // The whole control is registered; each method's BusinessEventHandler attribute names
            // the module, action and event-args type it receives, and DeatchHandlers is the
            // matching removal call.
            BusinessEngine.Default.AutoAttachHandler(this);
        }

        [BusinessEventHandler("SOFT", "SIGN", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SOFT_SIGN_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // Control updates are queued through the dispatcher so they run on the UI thread
            // whichever thread raised the event; sender and args become the delegate's arguments.
            base.Dispatcher.BeginInvoke((BusinessExceptionDelegate) delegate (object obj, BusinessExceptionEventArgs arg) {
                FennonexMessageBoxBig box = new FennonexMessageBoxBig {
                    Title = "签到结果",
                    Message = string.Format("对不起，签到失败:{0}", arg.TraceException.Message)
                };
                // The control is re-enabled and the spinner closed once the message box returns,
                // whatever its result.
                box.ShowDialog(Window.GetWindow(this), false, false);
                base.IsEnabled = true;
                this.progressCycle.Close();
            }, new object[] { sender, args });
        }

        [BusinessEventHandler("SOFT", "SIGN", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SOFT_SIGN_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // The result is tested before queuing, so one of two delegates is sent. SUCCESS
            // reports success and leaves the control disabled. Any other result shows the text
            // stored in Results under ERROR_STATUS.ToString() and re-enables the control.
            base.Dispatcher.BeginInvoke(args.Result.Equals(BusinessModuleExecuteResult.SUCCESS) ? ((BusinessModuleExecutedDelegate) ((obj, arg) => {
                FennonexMessageBox box = new FennonexMessageBox {
                    Title = "签到结果",
                    ImgAddr = "../../../Resources/icons/yellow-tip50.png",
                    Message = string.Format("签到成功", new object[0])
                };
                if (box.ShowDialog(Window.GetWindow(this), false, false).GetValueOrDefault(false))
                {
                    base.IsEnabled = true;
                }
                this.progressCycle.Close();
                // Whatever the dialog returns, the control ends disabled with the signed-in label,
                // matching what Loaded shows when Issign is 1. The spinner closes once the message
                // box returns, whatever its result.
                base.IsEnabled = false;
                this.visualStateButtonConfirm.Content = "已签到";
            })) : ((BusinessModuleExecutedDelegate) ((obj, arg) => {
                FennonexMessageBox box = new FennonexMessageBox {
                    Title = "签到结果",
                    Message = string.Format("对不起，：{0}", arg.Results[BusinessModuleExecuteResult.ERROR_STATUS.ToString()])
                };
                box.ShowDialog(Window.GetWindow(this), false, false);
                base.IsEnabled = true;
                this.progressCycle.Close();
            })), new object[] { sender, args });
        }

        [BusinessEventHandler("SOFT", "SIGN", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SOFT_SIGN_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            // Disabling the whole control blocks further clicks while the module runs; the spinner
            // stays up until the executed or exception handler closes it.
            base.Dispatcher.BeginInvoke((BusinessModuleExecuteDelegate) delegate (object obj, BusinessModuleExecuteEventArgs arg) {
                base.IsEnabled = false;
                this.progressCycle.Show();
            }, new object[] { sender, args });
        }

        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // A null user is treated like one who has not signed, so the confirm button stays
            // usable.
            if ((BusinessEngine.Default.CurrentContext.User == null) || !BusinessEngine.Default.CurrentContext.User.IsSign)
            {
                base.IsEnabled = true;
                this.visualStateButtonConfirm.Content = "确认";
            }
            else
            {
                base.IsEnabled = false;
                this.visualStateButtonConfirm.Content = "已签到";
            }
        }

        private void visualStateButtonConfirm_Click(object sender, RoutedEventArgs e)
        {
            // Only the token and user name from the current context go into the request.
            SignRequest request = new SignRequest {
                Token = BusinessEngine.Default.CurrentContext.Token,
                UserName = BusinessEngine.Default.CurrentContext.UserName
            };
            // The request is passed to the engine in the parameter dictionary under the fixed key
            // "24749".
            Dictionary<string, object> dictionary = new Dictionary<string, object> {
                { 
                "24749", 
                request }
            };
            // No result is read from this call; the outcome reaches the UI only through the
            // SOFT/SIGN handlers above.
            BusinessEngine.Default.Execute("SOFT", "SIGN", dictionary, null);
        }

        private void webBrowser_BrowserContextMenuShowing(object sender, System.Windows.Forms.HtmlElementEventArgs e)
        {
            // Setting ReturnValue to false stops the embedded browser from showing its own context
            // menu.
            e.ReturnValue = false;
        }
    }
}
