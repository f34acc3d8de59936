/*
 * Lets the signed-in user change either the logon or the pay password, chosen by two radio
 * buttons, and opens a reset dialog as an alternative. The confirm button's IsEnabled is bound to
 * the ReadyToUpdate values of all three password boxes. Confirming sends a USER/UPDATEPWD request
 * with MD5-hashed passwords to the shared business engine. The engine calls back the attributed
 * handlers, which queue UI work on the dispatcher to disable the control and show progress, report
 * errors, or on success offer to run USER/LOGOUT. A successful logout started here raises LogOut,
 * and DeatchHandlers undoes the registration made in the constructor.
 */
using FennoNex.Common;
using FennoNex.Material.ServiceDataContract.User;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.converter;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.utils;
using cn.fennonex.desktop.fenxiao.ui.dialog;

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// 修改用户密码的控件
    /// </summary>
    public partial class UserPasswordManagementControl : UserControl, IBusinessEventHandler
    {
        /// <summary>
        /// Raised only after a LOGOUT run started by this control succeeds; subscribers receive
        /// this control as sender and a new, empty RoutedEventArgs.
        /// </summary>
        public event EventHandler<RoutedEventArgs> LogOut;

        public UserPasswordManagementControl()
        {
            this.InitializeComponent();

            // Each binding reads the ReadyToUpdate attached value of one password box by element
            // name, and the converter reduces the three values to the single value used for
            // IsEnabled.
            MultiBinding updateReadyBinding = new MultiBinding()
            {
                Converter = new AnyFalseToFalseConverter(),
                Bindings = 
                {
                    new Binding(){ ElementName = this.passwordBoxOld.Name, Path = new PropertyPath(PasswordBoxValidateService.ReadyToUpdateProperty)},
                    new Binding(){ ElementName = this.passwordBoxNew.Name, Path = new PropertyPath(PasswordBoxValidateService.ReadyToUpdateProperty)},
                    new Binding(){ ElementName = this.passwordBoxNewConfirm.Name, Path = new PropertyPath(PasswordBoxValidateService.ReadyToUpdateProperty)},
                }
            };

            // Element-name bindings rely on the names and fields set up by InitializeComponent, so
            // this has to come after that call.
            this.visualStateButtonChangeLogonPWDConfirm.SetBinding(IsEnabledProperty, updateReadyBinding);

            // Registers this control's BusinessEventHandler-attributed methods, so the engine can
            // call them for USER/UPDATEPWD and USER/LOGOUT events.
            BusinessEngine.Default.AutoAttachHandler(this);
        }

        private void visualStateButtonChangePayPWDReset_Click(object sender, RoutedEventArgs e)
        {
            // Type code 1 means logon password and 2 pay password; an unchecked logon radio
            // button, or a null IsChecked, falls back to 2. The same code goes to the constructor
            // and to ResetPasswordType.
            ResetUserPasswordDialog rpwd = new ResetUserPasswordDialog(this.radioButtonLogon.IsChecked.GetValueOrDefault(false) ? 1 : 2)
            {
                Title = this.radioButtonLogon.IsChecked.GetValueOrDefault(false) ? "重置登录秘密" : "重置支付密码",
                ResetPasswordType = this.radioButtonLogon.IsChecked.GetValueOrDefault(false) ? 1 : 2,
            };

            rpwd.ShowDialog(Window.GetWindow(this));
        }

        private void visualStateButtonChangeLogonPWDConfirm_Click(object sender, RoutedEventArgs e)
        {
            Dictionary<string, object> Parameters = new Dictionary<string, object>();
            // PwdType follows the same 1/2 rule as the reset dialog; the old and new passwords are
            // sent only as GetMd5Str hashes, and the confirmation box is not read here, only
            // through the button's binding.
            UpdatePwdRequest request = new UpdatePwdRequest
            {
                PwdType = this.radioButtonLogon.IsChecked.GetValueOrDefault(false) ? 1 : 2,
                OldPwd = GlobalHelper.GetMd5Str(passwordBoxOld.Password),
                NewPwd = GlobalHelper.GetMd5Str(passwordBoxNew.Password),
            };

            Parameters.Add("RequestBody", request);

            // Passing this as the executor lets the callbacks compare arg.CurrentExecutor and
            // ignore UPDATEPWD runs started by other users of the shared engine.
            BusinessEngine.Default.Execute("USER", "UPDATEPWD", Parameters, this);

            // The trace entries are written as soon as Execute returns, without looking at the
            // outcome; if neither radio button is checked, no entry is written even though PwdType
            // is 2.
            if (this.radioButtonLogon.IsChecked.GetValueOrDefault())
            {
                LogHelper.WriteTraceLog("USER_ID", "OPT_OBJECT", "VALUE", "修改登录密码 时间：" + System.DateTime.Now.ToString(), BusinessEngine.Default.CurrentContext.User.UserName);
            }

            if (this.radioButtonPay.IsChecked.GetValueOrDefault())
            {
                LogHelper.WriteTraceLog("USER_ID", "OPT_OBJECT", "VALUE", "修改支付密码 时间：" + System.DateTime.Now.ToString(), BusinessEngine.Default.CurrentContext.User.UserName);
            }
        }

        #region 处理 修改密码 的业务操作

        /// <summary>
        /// 业务模块 修改密码 执行时出现异常时，调用此方法
        /// </summary>
        [BusinessEventHandler("USER", "UPDATEPWD", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void USER_UPDATEPWD_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // Every handler in these regions hands its work to this control's dispatcher with
            // BeginInvoke, so the callbacks that touch controls run on the UI thread rather than
            // where the engine raises the event.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(ExceptionOccuredCall), sender, args);
        }

        /// <summary>
        /// 业务模块 修改密码 执行结束时，调用此方法
        /// </summary>
        [BusinessEventHandler("USER", "UPDATEPWD", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void USER_UPDATEPWD_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // Any result other than SUCCESS is routed to UpdatedCallFailed.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(UpdatedCallSuccessful), sender, args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(UpdatedCallFailed), sender, args);
            }
        }

        /// <summary>
        /// 业务模块 修改密码 开始执行时，调用此方法
        /// </summary>
        [BusinessEventHandler("USER", "UPDATEPWD", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void USER_UPDATEPWD_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(ExecutingCall), sender, args);
        }

        #endregion

        #region 处理 退出登录 的业务操作

        /// <summary>
        /// 业务模块 退出登录 执行时出现异常时，调用此方法
        /// </summary>
        [BusinessEventHandler("USER", "LOGOUT", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void USER_LOGOUT_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(LOGOUT_ExceptionOccuredCall), sender, args);
        }

        /// <summary>
        /// 业务模块 退出登录 执行结束时，调用此方法
        /// </summary>
        [BusinessEventHandler("USER", "LOGOUT", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void USER_LOGOUT_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // Any result other than SUCCESS is routed to OnLogOutFailed.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(OnLogOutSuccessful), sender, args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(OnLogOutFailed), sender, args);
            }
        }

        /// <summary>
        /// 业务模块 退出登录 开始执行时，调用此方法
        /// </summary>
        [BusinessEventHandler("USER", "LOGOUT", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void USER_LOGOUT_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(LOGOUT_ExecutingCall), sender, args);
        }
   
        #endregion

        protected virtual void OnLogOut()
        {
            // Copying the delegate into a local before the null check means an unsubscribe between
            // the check and the call cannot leave a null to invoke.
            EventHandler<RoutedEventArgs> hanlder = this.LogOut;

            if (hanlder != null)
            {
                hanlder(this, new RoutedEventArgs());
            }
        }

        public void DeatchHandlers()
        {
            // Reverses the AutoAttachHandler call made in the constructor, so the engine stops
            // calling this control's handlers.
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        #region UI handlers

        /// <summary>
        /// Unlike the other update callbacks, this one does not check CurrentExecutor, so an
        /// exception from any UPDATEPWD run shows the box, re-enables this control and closes its
        /// progress ring.
        /// </summary>
        private void ExceptionOccuredCall(object obj, BusinessExceptionEventArgs arg)
        {
            FennonexMessageBoxBig msgBox = new FennonexMessageBoxBig()
            {
                Title = "执行修改密码时出现异常。",
                Message = string.Format("修改密码时出现异常，错误信息：\r\n{0}\r\n 请与系统管理员联系。", arg.TraceException.Message)
            };

            msgBox.ShowDialog(Window.GetWindow(this));
            this.IsEnabled = true;
            this.progressCycle.Close();
        }

        private void UpdatedCallSuccessful(object obj, BusinessModuleExecutedEventArgs arg)
        {
            if (arg.CurrentExecutor == this)
            {
                // Yes starts LOGOUT with this as executor and leaves the control disabled with the
                // progress ring open, so the LOGOUT callbacks handle what follows; No clears the
                // three boxes and restores the control.
                if (MessageBox.Show("修改密码成功，是否要退出重新登录？", "询问你", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    BusinessEngine.Default.Execute("USER", "LOGOUT", BusinessEngine.EmptyParameters, this);
                }
                else
                {
                    this.passwordBoxOld.Clear();
                    this.passwordBoxNew.Clear();
                    this.passwordBoxNewConfirm.Clear();
                    this.IsEnabled = true;
                    this.progressCycle.Close();
                }
            }
        }

        private void UpdatedCallFailed(object obj, BusinessModuleExecutedEventArgs arg)
        {
            if (arg.CurrentExecutor == this)
            {
                // The engine's message is read from the "statusinfo" entry of arg.Results.
                FennonexMessageBox msgBox = new FennonexMessageBox()
                {
                    Title = "修改密码操作失败",
                    Message = string.Format("修改密码失败，系统返回的错误信息为：\r\n{0}", arg.Results["statusinfo"]),
                };

                msgBox.ShowDialog(Window.GetWindow(this));
                this.IsEnabled = true;
                this.progressCycle.Close();
            }
        }

        private void ExecutingCall(object obj, BusinessModuleExecuteEventArgs arg)
        {
            if (arg.CurrentExecutor == this)
            {
                // Disabling the whole control keeps the confirm button from being clicked again
                // until one of the callbacks sets IsEnabled back to true.
                this.IsEnabled = false;
                this.progressCycle.Show();
            }
        }

        /// <summary>
        /// The LOGOUT exception and failure callbacks only set IsEnabled back to true, without a
        /// CurrentExecutor check and without touching progressCycle.
        /// </summary>
        private void LOGOUT_ExceptionOccuredCall(object obj, BusinessExceptionEventArgs arg)
        {
            this.IsEnabled = true;
        }

        private void OnLogOutSuccessful(object obj, BusinessModuleExecutedEventArgs arg)
        {
            if (arg.CurrentExecutor == this)
            {
                // Only a logout that this control started raises LogOut.
                this.OnLogOut();
            }
        }

        private void OnLogOutFailed(object obj, BusinessModuleExecutedEventArgs arg)
        {
            this.IsEnabled = true;
        }

        private void LOGOUT_ExecutingCall(object obj, BusinessModuleExecuteEventArgs arg)
        {
            // There is no CurrentExecutor check here, so the start of any LOGOUT run reported to
            // this control disables it.
            this.IsEnabled = false;
        }

        #endregion

    }
}
