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
    public partial class UserInformationManagementControl : System.Windows.Controls.UserControl, IBusinessEventHandler {
        
        private cn.fennonex.desktop.fenxiao.common.GlobalHelper helper = new cn.fennonex.desktop.fenxiao.common.GlobalHelper();
        
        /// <summary>
        /// These four fields are filled from the last successful QUERYINFO result.
        /// </summary>
        private string mobile = "";
        
        private string email = "";
        
        private string idcard = "";
        
        private string userName = "";
        
        
        public UserInformationManagementControl() {
            InitializeComponent();
            // The id box is filled from the context at once, and OnQueryInfoSucceeded later sets
            // it from the result.
            visualStateTextBoxUserID.Text = BusinessEngine.Default.CurrentContext.UserId;
            // Subscribes every method marked BusinessEventHandler; DeatchHandlers undoes this.
            BusinessEngine.Default.AutoAttachHandler(this);
        }
        
        [BusinessEventHandler("USER", "QUERYINFO", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void USER_QUERYINFO_ExceptionHandler(object sender, BusinessExceptionEventArgs args) {
            // Each handler only queues its work on the Dispatcher. The On... methods then touch
            // the controls on the UI thread, in the order the events arrived.
            Dispatcher.BeginInvoke(new BusinessExceptionDelegate(OnQueryInfoException), sender, args);
        }
        
        [BusinessEventHandler("USER", "QUERYINFO", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void USER_QUERYINFO_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args) {
            // Any result other than SUCCESS takes the failure path, not the exception path.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS)) {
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
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS)) {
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
            // A cancelled or closed password dialog (false or null) stops the update before any
            // request is built.
            if (!StudioExtension.ShowDialog(payPasswordDialog, Window.GetWindow(this), false, false).GetValueOrDefault(false)) {
                return;
            }
            JPay.Material.ServiceDataContract.User.UpdateUserInfoRequest request = new JPay.Material.ServiceDataContract.User.UpdateUserInfoRequest();
            // The pay password goes into the request as GlobalHelper.GetMd5Str's result, not as
            // typed.
            request.PayPwd = cn.fennonex.desktop.fenxiao.common.GlobalHelper.GetMd5Str(payPasswordDialog.PayPassword);
            request.Idcard = textBoxIdCard.Text;
            request.Mobile = textBoxMobile.Text;
            request.Email = textBoxEmail.Text;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add(FennoNex.Material.ServiceDataContract.BusinessFactor.SERVICE_INPUT, request);
            // The outcome comes back later through the UPDATEINFO handlers. Each of them queries
            // the user info again.
            BusinessEngine.Default.Execute("USER", "UPDATEINFO", parameters, null);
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
            parameters.Add("activecode", activeCodeDialog.ActiveCode);
            parameters.Add("mtype", activeCodeDialog.ActiveCodeType);
            BusinessEngine.Default.Execute("USER", "LEVELUP", parameters, null);
        }
        
        /// <summary>
        /// Pairs with AutoAttachHandler in the constructor.
        /// </summary>
        public void DeatchHandlers() {
            BusinessEngine.Default.AutoDetachHandler(this);
        }
        
        private void buttonReSetUserInfo_Click(object sender, RoutedEventArgs e) {
            // Only the three editable boxes are reset.
            textBoxIdCard.Rollback();
            textBoxMobile.Rollback();
            textBoxEmail.Rollback();
        }
        
        private void OnQueryInfoException(object sender, BusinessExceptionEventArgs arg) {
            progressCycle.Close();
            // After a query exception the control stays disabled, while the failure path enables
            // it again.
            IsEnabled = false;
        }
        
        private void OnQueryInfoSucceeded(object sender, BusinessModuleExecutedEventArgs arg) {
            progressCycle.Close();
            IsEnabled = true;
            // The results must hold a UserInfo under "USERINFO". Otherwise userInfo is null and
            // the next line throws.
            FennoNex.Material.DomainModule.UserInfo userInfo = ((IDictionary<string, object>)arg.Results)["USERINFO"] as FennoNex.Material.DomainModule.UserInfo;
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
            // The id card box becomes editable only when the stored text is exactly 6 characters
            // long.
            if (textBoxIdCard.OrigialText.Length == 6) {
                textBoxIdCard.IsReadOnly = false;
                textBoxIdCard.Style = Resources[""] as Style;
            }
            textBoxLastLogonIP.OrigialText = userInfo.Lastip;
            // A null time shows as the text of DateTime.MinValue, not as an empty box.
            textBoxRegistDate.OrigialText = ((DateTime?)userInfo.Addtime).GetValueOrDefault(DateTime.MinValue).ToString();
            textBoxLastLogonDate.OrigialText = ((DateTime?)userInfo.Lasttime).GetValueOrDefault(DateTime.MinValue).ToString();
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
            // An id of 0 counts as unbound and shows an empty box.
            if (!string.IsNullOrEmpty(userInfo.Jytuserid.ToString()) && userInfo.Jytuserid != 0) {
                textBoxBindJytUserid.OrigialText = userInfo.Jytuserid.ToString();
            } else {
                textBoxBindJytUserid.OrigialText = "";
            }
        }
        
        private void OnQueryInfoFailed(object sender, BusinessModuleExecutedEventArgs arg) {
            // Only the name, level and funds boxes are cleared. The other boxes keep the previous
            // result.
            textBoxUserName.Text = "";
            textBoxUserLevel.Text = string.Empty;
            textBoxFunds.Text = "";
            progressCycle.Close();
            IsEnabled = true;
        }
        
        private void OnQueryInfoExecuting(object sender, BusinessModuleExecuteEventArgs arg) {
            // The control stays disabled until a QUERYINFO result, failure or exception arrives.
            IsEnabled = false;
            progressCycle.Show();
        }
        
        private void OnUpdateInfoException(object sender, BusinessExceptionEventArgs arg) {
            cn.fennonex.desktop.fenxiao.ui.dialog.FennonexMessageBoxBig messageBox = new cn.fennonex.desktop.fenxiao.ui.dialog.FennonexMessageBoxBig();
            messageBox.Title = "";
            messageBox.Message = string.Format("", arg.TraceException.Message);
            StudioExtension.ShowDialog(messageBox, Window.GetWindow(this), false, false);
            IsEnabled = true;
            progressCycle.Close();
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // Whatever the update's outcome, the info is queried again so the boxes show the
            // stored values.
            parameters.Add(FennoNex.Material.ServiceDataContract.BusinessFactor.SERVICE_INPUT, new FennoNex.Material.ServiceDataContract.User.QueryUserInfoRequest());
            BusinessEngine.Default.Execute("USER", "QUERYINFO", parameters, null);
        }
        
        private void OnUpdateInfoSucceeded(object sender, BusinessModuleExecutedEventArgs arg) {
            IsEnabled = true;
            progressCycle.Close();
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add(FennoNex.Material.ServiceDataContract.BusinessFactor.SERVICE_INPUT, new FennoNex.Material.ServiceDataContract.User.QueryUserInfoRequest());
            BusinessEngine.Default.Execute("USER", "QUERYINFO", parameters, null);
        }
        
        private void OnUpdateInfoFailed(object sender, BusinessModuleExecutedEventArgs arg) {
            string failureMessage = string.Format("", ((IDictionary<string, object>)arg.Results)["statusinfo"].ToString());
            helper.showMsg("", failureMessage, progressCycle);
            IsEnabled = true;
            progressCycle.Close();
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add(FennoNex.Material.ServiceDataContract.BusinessFactor.SERVICE_INPUT, new FennoNex.Material.ServiceDataContract.User.QueryUserInfoRequest());
            BusinessEngine.Default.Execute("USER", "QUERYINFO", parameters, null);
        }
        
        private void OnUpdateInfoExecuting(object sender, BusinessModuleExecuteEventArgs arg) {
            IsEnabled = false;
            progressCycle.Show();
        }
    }
}

#pragma warning restore 1591
