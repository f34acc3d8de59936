#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Windows;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;

namespace cn.fennonex.desktop.fenxiao.ui.control.module {
    
    
    /// <summary>
    /// UserInformationManagementControl
    /// </summary>
    public class UserInformationManagementControl : System.Windows.Controls.UserControl, IBusinessEventHandler, System.Windows.Markup.IComponentConnector {
        
        private cn.fennonex.desktop.fenxiao.common.GlobalHelper helper = new cn.fennonex.desktop.fenxiao.common.GlobalHelper();
        
        private string mobile = "";
        
        private string email = "";
        
        private string idcard = "";
        
        private string userName = "";
        
        #line 53 "..\..\..\..\ui\control\module\UserInformationManagementControl.xaml"
        internal global::cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox textBoxUserName;
        
        #line default
        #line hidden
        
        
        #line 76 "..\..\..\..\ui\control\module\UserInformationManagementControl.xaml"
        internal global::cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox textBoxTrueName;
        
        #line default
        #line hidden
        
        
        #line 95 "..\..\..\..\ui\control\module\UserInformationManagementControl.xaml"
        internal global::cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox textBoxIdCard;
        
        #line default
        #line hidden
        
        
        #line 115 "..\..\..\..\ui\control\module\UserInformationManagementControl.xaml"
        internal global::cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox textBoxMobile;
        
        #line default
        #line hidden
        
        
        #line 135 "..\..\..\..\ui\control\module\UserInformationManagementControl.xaml"
        internal global::cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox textBoxEmail;
        
        #line default
        #line hidden
        
        
        #line 155 "..\..\..\..\ui\control\module\UserInformationManagementControl.xaml"
        internal global::cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox textBoxFunds;
        
        #line default
        #line hidden
        
        
        #line 175 "..\..\..\..\ui\control\module\UserInformationManagementControl.xaml"
        internal global::cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox textBoxBindJytUserid;
        
        #line default
        #line hidden
        
        
        #line 195 "..\..\..\..\ui\control\module\UserInformationManagementControl.xaml"
        internal global::cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox textBoxRegistDate;
        
        #line default
        #line hidden
        
        
        #line 216 "..\..\..\..\ui\control\module\UserInformationManagementControl.xaml"
        internal global::cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox textBoxLastLogonDate;
        
        #line default
        #line hidden
        
        
        #line 236 "..\..\..\..\ui\control\module\UserInformationManagementControl.xaml"
        internal global::cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox textBoxLastLogonIP;
        
        #line default
        #line hidden
        
        
        #line 257 "..\..\..\..\ui\control\module\UserInformationManagementControl.xaml"
        internal global::cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox textBoxUserLevel;
        
        #line default
        #line hidden
        
        
        #line 298 "..\..\..\..\ui\control\module\UserInformationManagementControl.xaml"
        internal global::cn.fennonex.desktop.fenxiao.ui.control.ProgressCycle progressCycle;
        
        #line default
        #line hidden
        
        
        #line 307 "..\..\..\..\ui\control\module\UserInformationManagementControl.xaml"
        internal global::cn.fennonex.desktop.fenxiao.ui.control.VisualStateButton buttonUpdateUserInfo;
        
        #line default
        #line hidden
        
        
        #line 314 "..\..\..\..\ui\control\module\UserInformationManagementControl.xaml"
        internal global::cn.fennonex.desktop.fenxiao.ui.control.VisualStateButton buttonReSetUserInfo;
        
        #line default
        #line hidden
        
        
        #line 295 "..\..\..\..\ui\control\module\UserInformationManagementControl.xaml"
        internal global::cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox visualStateTextBoxUserID;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        public UserInformationManagementControl() {
            InitializeComponent();
            visualStateTextBoxUserID.Text = BusinessEngine.Default.CurrentContext.UserId;
            BusinessEngine.Default.AutoAttachHandler(this);
        }
        
        [BusinessEventHandler("USER", "QUERYINFO", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void USER_QUERYINFO_ExceptionHandler(object sender, BusinessExceptionEventArgs args) {
            Dispatcher.BeginInvoke(new BusinessExceptionDelegate(OnQueryInfoException), sender, args);
        }
        
        [BusinessEventHandler("USER", "QUERYINFO", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void USER_QUERYINFO_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args) {
            if (args.Result.Equals(BusinessModuleExecuteResult.Success)) {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(OnQueryInfoSucceeded), sender, args);
            } else {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(OnQueryInfoFailed), sender, args);
            }
        }
        
        [BusinessEventHandler("USER", "QUERYINFO", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void USER_QUERYINFO_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args) {
            Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(OnQueryInfoExecuting), sender, args);
        }
        
        [BusinessEventHandler("USER", "UPDATEINFO", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void USER_UPDATEINFO_ExceptionHandler(object sender, BusinessExceptionEventArgs args) {
            Dispatcher.BeginInvoke(new BusinessExceptionDelegate(OnUpdateInfoException), sender, args);
        }
        
        [BusinessEventHandler("USER", "UPDATEINFO", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void USER_UPDATEINFO_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args) {
            if (args.Result.Equals(BusinessModuleExecuteResult.Success)) {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(OnUpdateInfoSucceeded), sender, args);
            } else {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(OnUpdateInfoFailed), sender, args);
            }
        }
        
        [BusinessEventHandler("USER", "UPDATEINFO", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void USER_UPDATEINFO_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args) {
            Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(OnUpdateInfoExecuting), sender, args);
        }
        
        private void buttonUpdateUserInfo_Click(object sender, RoutedEventArgs e) {
            cn.fennonex.desktop.fenxiao.ui.dialog.RequestPayPWDDialog payPasswordDialog = new cn.fennonex.desktop.fenxiao.ui.dialog.RequestPayPWDDialog();
            if (!StudioExtension.ShowDialog(payPasswordDialog, Window.GetWindow(this), false, false).GetValueOrDefault(false)) {
                return;
            }
            JPay.Material.ServiceDataContract.User.UpdateUserInfoRequest request = new JPay.Material.ServiceDataContract.User.UpdateUserInfoRequest();
            request.PayPwd = cn.fennonex.desktop.fenxiao.common.GlobalHelper.GetMd5Str(payPasswordDialog.PayPassword);
            request.Idcard = textBoxIdCard.Text;
            request.Mobile = textBoxMobile.Text;
            request.Email = textBoxEmail.Text;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("", request);
            BusinessEngine.Default.Execute("", "", parameters, null);
            string logMessage = "" + idcard + "" + textBoxIdCard.Text
                + "" + mobile + "" + textBoxMobile.Text
                + "" + email + "" + textBoxEmail.Text
                + "" + DateTime.Now.ToString();
            cn.fennonex.desktop.fenxiao.service.utils.LogHelper.WriteTraceLog("", "", "", logMessage, userName);
        }
        
        private void visualStateButtonNormalUpgrade_Click(object sender, RoutedEventArgs e) {
            cn.fennonex.desktop.fenxiao.ui.dialog.RequestActiveCodeDialog activeCodeDialog = new cn.fennonex.desktop.fenxiao.ui.dialog.RequestActiveCodeDialog();
            if (!StudioExtension.ShowDialog(activeCodeDialog, Window.GetWindow(this), false, false).GetValueOrDefault(true)) {
                return;
            }
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("", activeCodeDialog.ActiveCode);
            parameters.Add("", activeCodeDialog.ActiveCodeType);
            BusinessEngine.Default.Execute("", "", parameters, null);
        }
        
        public void DeatchHandlers() {
            BusinessEngine.Default.AutoDetachHandler(this);
        }
        
        private void buttonReSetUserInfo_Click(object sender, RoutedEventArgs e) {
            textBoxIdCard.Rollback();
            textBoxMobile.Rollback();
            textBoxEmail.Rollback();
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/MireVoStudio;component/ui/control/module/userinformationmanagementcontrol.xaml" +
                    "", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\ui\control\module\UserInformationManagementControl.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.textBoxUserName = ((cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox)(target));
            return;
            case 2:
            this.textBoxTrueName = ((cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox)(target));
            return;
            case 3:
            this.textBoxIdCard = ((cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox)(target));
            return;
            case 4:
            this.textBoxMobile = ((cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox)(target));
            return;
            case 5:
            this.textBoxEmail = ((cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox)(target));
            return;
            case 6:
            this.textBoxFunds = ((cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox)(target));
            return;
            case 7:
            this.textBoxBindJytUserid = ((cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox)(target));
            return;
            case 8:
            this.textBoxRegistDate = ((cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox)(target));
            return;
            case 9:
            this.textBoxLastLogonDate = ((cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox)(target));
            return;
            case 10:
            this.textBoxLastLogonIP = ((cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox)(target));
            return;
            case 11:
            this.textBoxUserLevel = ((cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox)(target));
            return;
            case 12:
            this.progressCycle = ((cn.fennonex.desktop.fenxiao.ui.control.ProgressCycle)(target));
            return;
            case 13:
            this.buttonUpdateUserInfo = ((cn.fennonex.desktop.fenxiao.ui.control.VisualStateButton)(target));
            return;
            case 14:
            this.buttonReSetUserInfo = ((cn.fennonex.desktop.fenxiao.ui.control.VisualStateButton)(target));
            return;
            case 15:
            this.visualStateTextBoxUserID = ((cn.fennonex.desktop.fenxiao.ui.control.VisualStateTextBox)(target));
            return;
            }
            this._contentLoaded = true;
        }
        
        private void OnQueryInfoException(object sender, BusinessExceptionEventArgs arg) {
            progressCycle.Close();
            IsEnabled = false;
        }
        
        private void OnQueryInfoSucceeded(object sender, BusinessModuleExecutedEventArgs arg) {
            progressCycle.Close();
            IsEnabled = true;
            JPay.Material.DomainModule.UserInfo userInfo = ((IDictionary<string, object>)arg.Results)[""] as JPay.Material.DomainModule.UserInfo;
            mobile = userInfo.Mobile;
            email = userInfo.Email;
            idcard = userInfo.Idcard;
            userName = userInfo.UserName;
            visualStateTextBoxUserID.OrigialText = userInfo.UserID.ToString();
            textBoxUserName.OrigialText = userInfo.UserName;
            textBoxTrueName.OrigialText = userInfo.TrueName;
            textBoxMobile.OrigialText = userInfo.Mobile;
            textBoxEmail.OrigialText = userInfo.Email;
            textBoxIdCard.OrigialText = userInfo.Idcard;
            if (textBoxIdCard.OrigialText.Length == 6) {
                textBoxIdCard.IsReadOnly = false;
                textBoxIdCard.Style = Resources[""] as Style;
            }
            textBoxLastLogonIP.OrigialText = userInfo.Lastip;
            textBoxRegistDate.OrigialText = ((DateTime?)userInfo.Addtime).GetValueOrDefault(DateTime.MinValue).ToString().Replace("", "");
            textBoxLastLogonDate.OrigialText = ((DateTime?)userInfo.Lasttime).GetValueOrDefault(DateTime.MinValue).ToString().Replace("", "");
            string levelText;
            switch (arg.CurrentContext.UserLevelInt) {
                case 1:
                    levelText = "";
                    break;
                case 2:
                    levelText = "";
                    break;
                default:
                    levelText = "";
                    break;
            }
            textBoxUserLevel.OrigialText = levelText;
            textBoxFunds.OrigialText = ((double)userInfo.Money).ToString(DefaultConfigUtils.Default.MONEYFORMAT);
            if (!string.IsNullOrEmpty(userInfo.Jytuserid.ToString()) && userInfo.Jytuserid != 0) {
                textBoxBindJytUserid.OrigialText = userInfo.Jytuserid.ToString();
            } else {
                textBoxBindJytUserid.OrigialText = "";
            }
        }
        
        private void OnQueryInfoFailed(object sender, BusinessModuleExecutedEventArgs arg) {
            textBoxUserName.Text = "";
            textBoxUserLevel.Text = string.Empty;
            textBoxFunds.Text = "";
            progressCycle.Close();
            IsEnabled = true;
        }
        
        private void OnQueryInfoExecuting(object sender, BusinessModuleExecuteEventArgs arg) {
            IsEnabled = false;
            progressCycle.Show();
        }
        
        private void OnUpdateInfoException(object sender, BusinessExceptionEventArgs arg) {
            cn.fennonex.desktop.fenxiao.ui.dialog.JpayMessageBoxBig messageBox = new cn.fennonex.desktop.fenxiao.ui.dialog.JpayMessageBoxBig();
            messageBox.Title = "";
            messageBox.Message = string.Format("", arg.TraceException.Message);
            StudioExtension.ShowDialog(messageBox, Window.GetWindow(this), false, false);
            IsEnabled = true;
            progressCycle.Close();
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("", new JPay.Material.ServiceDataContract.User.QueryUserInfoRequest());
            BusinessEngine.Default.Execute("", "", parameters, null);
        }
        
        private void OnUpdateInfoSucceeded(object sender, BusinessModuleExecutedEventArgs arg) {
            IsEnabled = true;
            progressCycle.Close();
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("", new JPay.Material.ServiceDataContract.User.QueryUserInfoRequest());
            BusinessEngine.Default.Execute("", "", parameters, null);
        }
        
        private void OnUpdateInfoFailed(object sender, BusinessModuleExecutedEventArgs arg) {
            string failureMessage = string.Format("", ((IDictionary<string, object>)arg.Results)[""].ToString());
            helper.showMsg("", failureMessage, progressCycle);
            IsEnabled = true;
            progressCycle.Close();
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("", new JPay.Material.ServiceDataContract.User.QueryUserInfoRequest());
            BusinessEngine.Default.Execute("", "", parameters, null);
        }
        
        private void OnUpdateInfoExecuting(object sender, BusinessModuleExecuteEventArgs arg) {
            IsEnabled = false;
            progressCycle.Show();
        }
    }
}

#pragma warning restore 1591
