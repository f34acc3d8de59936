/*
 * Runs a dialog with two ways to set up an account: activating one from a user name and password
 * (module "USER", action "JYTUERACTIVE") or registering a new user (module "USER", action
 * "REGIST"). Each submit button's IsEnabled is bound to the validation flags of its own input
 * controls. A click builds a request, puts it in a parameter dictionary under the key "request"
 * and passes it to BusinessEngine.Default.Execute with this window as the executor. The attributed
 * handlers for the start, finish and error of each action are attached in the constructor and
 * detached when the window closes. Each handler switches to the UI thread and acts only when the
 * event's CurrentExecutor is this window: on start it shows progressCycle and disables the window,
 * and on finish or error it shows a message, then closes progressCycle and re-enables the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.ui.control;
using FennoNex.Material.ServiceDataContract.User;
using cn.fennonex.desktop.fenxiao.converter;
using cn.fennonex.desktop.fenxiao.Properties;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// JYTUserActiveDialog.xaml 的交互逻辑
    /// </summary>
    public partial class JYTUserActiveDialog : Window, IBusinessEventHandler
    {
        /// <summary>
        /// Used only by buttonRegist_Click, to show the missing activation code prompt.
        /// </summary>
        private GlobalHelper helper = new GlobalHelper();
       
        public JYTUserActiveDialog()
        {
            // This must run first, because the named controls used below, and by the ElementName
            // bindings, exist only after the XAML is loaded.
            InitializeComponent();
            // The address comes from the USERREGIST resource string; new Uri throws
            // UriFormatException if that string is not a valid absolute URI.
            this.webBrowser.URL = new Uri(cn.fennonex.desktop.fenxiao.Properties.Resources.USERREGIST);

            // The converter reduces the nine ReadyToUpdate values below to one IsEnabled value for
            // the register button, so a control left off this list has no effect on that button.
            MultiBinding registEnableBinding = new MultiBinding();
            registEnableBinding.Converter = new AnyFalseToFalseConverter();
            registEnableBinding.Bindings.Add(new Binding() { ElementName = "visualStateTextBoxUserName", Path = new PropertyPath(VisualStateTextBox.ReadyToUpdateProperty) });
            registEnableBinding.Bindings.Add(new Binding() { ElementName = "visualStateTextBoxEmail", Path = new PropertyPath(VisualStateTextBox.ReadyToUpdateProperty) });
            registEnableBinding.Bindings.Add(new Binding() { ElementName = "visualStateTextBoxMobile", Path = new PropertyPath(VisualStateTextBox.ReadyToUpdateProperty) });
            registEnableBinding.Bindings.Add(new Binding() { ElementName = "visualStateTextBoxIdCard", Path = new PropertyPath(VisualStateTextBox.ReadyToUpdateProperty) });
            registEnableBinding.Bindings.Add(new Binding() { ElementName = "visualStateTextBoxTrueName", Path = new PropertyPath(VisualStateTextBox.ReadyToUpdateProperty) });

            // The password boxes expose their flag through the attached ReadyToUpdateProperty of
            // PasswordBoxValidateService, so these paths name that property instead of the
            // VisualStateTextBox one.
            registEnableBinding.Bindings.Add(new Binding() { ElementName = "passwordBoxPassword", Path = new PropertyPath(PasswordBoxValidateService.ReadyToUpdateProperty) });
            registEnableBinding.Bindings.Add(new Binding() { ElementName = "passwordBoxPasswordConfirm", Path = new PropertyPath(PasswordBoxValidateService.ReadyToUpdateProperty) });
            registEnableBinding.Bindings.Add(new Binding() { ElementName = "passwordBoxPayPass", Path = new PropertyPath(PasswordBoxValidateService.ReadyToUpdateProperty) });
            registEnableBinding.Bindings.Add(new Binding() { ElementName = "passwordBoxPayPassConfirm", Path = new PropertyPath(PasswordBoxValidateService.ReadyToUpdateProperty) });
            this.buttonRegist.SetBinding(UIElement.IsEnabledProperty, registEnableBinding);


            // This is a separate binding for the activate button, so only the JYT user name and
            // password decide it and the registration fields have no influence.
            MultiBinding activateEnableBinding = new MultiBinding();
            activateEnableBinding.Converter = new AnyFalseToFalseConverter();
            activateEnableBinding.Bindings.Add(new Binding() { ElementName = "visualStateTextBoxJYTUserName", Path = new PropertyPath(VisualStateTextBox.ReadyToUpdateProperty) });
            activateEnableBinding.Bindings.Add(new Binding() { ElementName = "passwordBoxJYTPassword", Path = new PropertyPath(PasswordBoxValidateService.ReadyToUpdateProperty) });

            this.visualStateButtonActivate.SetBinding(UIElement.IsEnabledProperty, activateEnableBinding);

            // This pairs with AutoDetachHandler in activateUserDialog_Closed or DeatchHandlers, so
            // each window instance is attached for as long as it is open.
            BusinessEngine.Default.AutoAttachHandler(this);

        }
        private void activateUserDialog_Closed(object sender, EventArgs e)
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }
        private void visualStateButtonActivate_Click(object sender, RoutedEventArgs e)
        {
            this.Execute();
        }

        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// DragMove runs only from this left-button-down handler, because WPF throws
        /// InvalidOperationException when it is called without the left button pressed.
        /// </summary>
        private void activateUserDialog_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        [BusinessEventHandler("USER", "JYTUERACTIVE", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void USER_JYTUERACTIVE_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // BeginInvoke queues the lambda on the UI thread and returns right away, so the
            // controls are touched only on their own thread, whichever thread the engine raises
            // the event on.
            this.Dispatcher.BeginInvoke(
                (BusinessExceptionDelegate)((obj, arg) =>
                {
                    // Events for this action reach every attached handler, so the check drops
                    // executions started by another executor.
                    if (arg.CurrentExecutor == this)
                    {
                        FennonexMessageBoxBig msgbox = new FennonexMessageBoxBig();
                        msgbox.Title = "操作失败";
                        msgbox.Message = string.Format("激活用户失败，请检查网络是否异常~\r\n错误信息：{0}", arg.TraceException.Message);
                        msgbox.ShowDialog(Window.GetWindow(this));
                        // The window is re-enabled only after the modal box returns, so the form
                        // stays locked while the error is on screen.
                        this.IsEnabled = true;
                        this.progressCycle.Close();
                    }
                })
                , sender, args);
        }

        [BusinessEventHandler("USER", "JYTUERACTIVE", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void USER_JYTUERACTIVE_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            this.Dispatcher.BeginInvoke(
                (BusinessModuleExecutedDelegate)((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {

                        if (args.Result == BusinessModuleExecuteResult.Success)
                        {
                            FennonexMessageBox okbox = new FennonexMessageBox();
                            okbox.Title = "提示";
                            okbox.ImgAddr = "\\Images\\login\\dui.jpg";
                            okbox.Message = string.Format("激活用户成功");
                            okbox.ShowDialog(Window.GetWindow(this));
                            this.IsEnabled = true;
                            this.progressCycle.Close();
                            // WPF allows DialogResult only on a window opened with ShowDialog and
                            // throws InvalidOperationException otherwise; a caller gets true only
                            // on this success path.
                            this.DialogResult = true;
                            this.Close();
                            return;
                        }
                        // Any result other than Success reaches this point; the window stays open
                        // so the user can correct the name or password and submit again.
                        FennonexMessageBox msgbox = new FennonexMessageBox();
                        msgbox.Title = "提示";
                        msgbox.ImgAddr = "\\Images\\login\\tishi.jpg";
                        msgbox.Message = string.Format("激活用户失败，请确认异业通用户名和密码是否正确");
                        msgbox.ShowDialog(Window.GetWindow(this));
                        this.IsEnabled = true;
                        this.progressCycle.Close();
                    }
                })
                , sender, args);
        }

        [BusinessEventHandler("USER", "JYTUERACTIVE", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void USER_JYTUERACTIVE_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(
                (BusinessModuleExecuteDelegate)((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.progressCycle.Show();
                        this.IsEnabled = false;
                    }
                }), sender, args);
        }

        /// <summary>
        /// Starts activation; the finish or error handlers above report the outcome later, not this
        /// method.
        /// </summary>
        protected void Execute()
        {
            ActivatesRequest request = new ActivatesRequest();
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // The password is trimmed and hashed by GetMd5Str before it is sent, while the user
            // name is sent exactly as typed.
            request.JYTPayPwd = GlobalHelper.GetMd5Str(this.passwordBoxJYTPassword.Password.Trim());
            request.JYTUserName = this.visualStateTextBoxJYTUserName.Text;
            parameters.Add("request", request);
            BusinessEngine.Default.Execute("USER", "JYTUERACTIVE", parameters, this);
        }

     

        /// <summary>
        /// Lets other code detach this window's handlers without closing the window.
        /// </summary>
        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        private void buttonRegist_Click(object sender, RoutedEventArgs e)
        {
            // When have is checked, an activation code made only of spaces counts as empty, which
            // matches the Trim used when the code is sent in RegistUser_Execute.
            if ((bool)have.IsChecked && string.IsNullOrEmpty(code.Text.Trim()))
            {
                helper.showMsg("请输入激活码", "提示", false);
                return;
            }

            if (passwordBoxPayPass.Password.Equals(passwordBoxPassword.Password))
            {

                FennonexMessageBox msgbox = new FennonexMessageBox();
                msgbox.Title = "提示";
                msgbox.Message = "支付密码和登录密码不一致请重新输入";
                msgbox.ShowDialog(Window.GetWindow(this));
                return;
            }

            // Submits the registration; the result arrives through the USER/REGIST handlers below.
            this.RegistUser_Execute();

            //统计分析记录日志
            service.utils.LogHelper.WriteTraceLog("USER", "JYTUERACTIVE", "同步登陆信息到聚贝后台", "统计操作时间:" + System.DateTime.Now.ToString(), visualStateTextBoxUserName.Text);
        }

        /// <summary>
        /// Clears the registration fields only; the activation code and the JYT activation fields
        /// keep their values.
        /// </summary>
        private void buttonReset_Click(object sender, RoutedEventArgs e)
        {
            this.visualStateTextBoxUserName.Text = "";
            this.passwordBoxPassword.Password = "";
            this.passwordBoxPasswordConfirm.Password = "";
            this.visualStateTextBoxTrueName.Text = "";
            this.visualStateTextBoxIdCard.Text = "";
            this.visualStateTextBoxMobile.Text = "";
            this.visualStateTextBoxEmail.Text = "";
            this.passwordBoxPayPass.Password = "";
            this.passwordBoxPayPassConfirm.Password = "";
        }

        [BusinessEventHandler("USER", "REGIST", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void USER_REGIST_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // Same pattern as the activation error handler: the exception message is shown as is,
            // then the progress indicator is closed and the window is re-enabled.
            this.Dispatcher.BeginInvoke(
                (BusinessExceptionDelegate)((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        FennonexMessageBoxBig msgbox = new FennonexMessageBoxBig();
                        msgbox.Title = "操作失败";
                        msgbox.Message = args.TraceException.Message;
                        msgbox.ShowDialog(Window.GetWindow(this));
                        this.progressCycle.Close();
                        this.IsEnabled = true;
                    }
                })
                , sender, args);
        }

        [BusinessEventHandler("USER", "REGIST", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void USER_REGIST_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // The result is checked before dispatching and picks which of two lambdas is queued;
            // both still filter on CurrentExecutor.
            if (args.Result == BusinessModuleExecuteResult.SUCCESS)
            {
                this.Dispatcher.BeginInvoke(
                    (BusinessModuleExecutedDelegate)((obj, arg) =>
                    {
                        if (arg.CurrentExecutor == this)
                        {

                            FennonexMessageBox msgbox = new FennonexMessageBox();
                            msgbox.Title = "提示";
                            msgbox.ImgAddr = "\\Images\\login\\dui.jpg";
                            msgbox.Message = string.Format("激活用户成功");
                            // The progress indicator is closed and the window re-enabled only when
                            // the box returns true, but DialogResult and Close run either way.
                            if (msgbox.ShowDialog(Window.GetWindow(this)) == true)
                            {
                                this.IsEnabled = true;
                                this.progressCycle.Close();
                            }
                            this.DialogResult = true;
                            this.Close();
                        }
                    })
                    , sender, args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(
                    (BusinessModuleExecutedDelegate)((obj, arg) =>
                    {
                        if (arg.CurrentExecutor == this)
                        {
                            FennonexMessageBox msgbox = new FennonexMessageBox();
                            msgbox.Title = "提示";

                            // The Results dictionary decides the message. With "InvitationCode"
                            // present, message "m" and code "c" produce "激活用户失败，m,<p>错误码：c</p>".
                            // Otherwise the fixed text "激活码失效" is shown.
                            if (args.Results.ContainsKey("InvitationCode"))
                            {
                                msgbox.Message = string.Format("激活用户失败，{0},<p>错误码：{1}</p>",
                               args.Results["message"],
                               args.Results["InvitationCode"]
                               );
                                msgbox.ShowDialog(Window.GetWindow(this));

                            }
                            else
                            {
                                msgbox.Message = string.Format("激活码失效");
                                msgbox.ShowDialog(Window.GetWindow(this));
                            }


                            // Both failure messages leave the window open and re-enabled so the
                            // user can edit the form and register again.
                            this.IsEnabled = true;
                            this.progressCycle.Close();
                        }
                    })
                    , sender, args);
            }
        }

        [BusinessEventHandler("USER", "REGIST", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void USER_REGIST_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            // Marks the start of registration: it shows the progress indicator and disables the
            // whole window so the request cannot be submitted again while it is running.
            this.Dispatcher.BeginInvoke(
                (BusinessModuleExecuteDelegate)((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.progressCycle.Show();
                        this.IsEnabled = false;
                    }
                }), sender, args);
        }

        /// <summary>
        /// Copies the form into a RegisterUserRequest and submits it as USER/REGIST with this
        /// window as executor.
        /// </summary>
        protected void RegistUser_Execute()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            RegisterUserRequest request = new RegisterUserRequest();
            request.UserName = this.visualStateTextBoxUserName.Text;
            // The login and pay passwords are hashed without trimming, unlike the activation
            // password, so leading or trailing spaces become part of the hash.
            request.LoginPwd = GlobalHelper.GetMd5Str(this.passwordBoxPassword.Password);
            request.Email = this.visualStateTextBoxEmail.Text;
            request.IdCardNo = this.visualStateTextBoxIdCard.Text;
            request.Mobile = this.visualStateTextBoxMobile.Text;
            request.TrueName = this.visualStateTextBoxTrueName.Text;
            request.PayPwd = GlobalHelper.GetMd5Str(this.passwordBoxPayPass.Password);
            // The code is trimmed, so a code surrounded by spaces is sent without them; an
            // unchecked have leaves it empty, because radioButton1_Checked clears it.
            request.ActiveCode =this.code.Text.Trim();
            parameters.Add("request", request);
            BusinessEngine.Default.Execute("USER", "REGIST", parameters, this);
        }

        private void radioButton2_Checked(object sender, RoutedEventArgs e)
        {
            // Shows the activation code label and box so a code can be entered.
            this.codename.Visibility = System.Windows.Visibility.Visible;
            this.code.Visibility = System.Windows.Visibility.Visible;
        }

        private void radioButton1_Checked(object sender, RoutedEventArgs e)
        {
            // The null checks allow for Checked being raised while the XAML is still loading,
            // before later-named controls are assigned.
            if (this.codename != null)
            {
                this.codename.Visibility = System.Windows.Visibility.Hidden;
            }
            if (this.code != null)
            {
                // The text is cleared as well as hidden, so a code typed earlier is not sent in
                // RegistUser_Execute after switching back.
                this.code.Text="";
                this.code.Visibility = System.Windows.Visibility.Hidden;
            }
        }
    }
}
