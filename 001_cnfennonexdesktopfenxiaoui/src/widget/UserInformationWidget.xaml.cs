using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using FennoNex.Material.DomainModule;
using FennoNex.Material.ServiceDataContract.User;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using System.Timers;


namespace cn.fennonex.desktop.fenxiao.ui.widget
{
    /// <summary>
    /// UserInformationWidget.xaml 的交互逻辑
    /// </summary>
    public partial class UserInformationWidget : System.Windows.Controls.UserControl, IBusinessEventHandler
    {
        private String jytuserid = null;
        private GlobalHelper helper = new GlobalHelper();
        public delegate void SetUserActive();
        public event SetUserActive setUserActive;
        private Timer t;

        public UserInformationWidget()
        {
            InitializeComponent();
            BusinessEngine.Default.AutoAttachHandler(this);
            query();
            ishiddenUplevel();
        }

        void ishiddenUplevel()
        {
            if (t == null)
            {
                t = new Timer(1000*60*60);
                t.Elapsed += new ElapsedEventHandler(theout);
                t.Enabled = true;
            }
        }
        public void theout(object source, ElapsedEventArgs e)
        {
            query();
        }

        private void query()
        {
            Dictionary<string, Object> parameters = new Dictionary<string, Object>();
            QueryUserInfoRequest queryUserInfoRequest = new QueryUserInfoRequest();
            queryUserInfoRequest.UserName = BusinessEngine.Default.CurrentContext.UserName;
            queryUserInfoRequest.Token = BusinessEngine.Default.CurrentContext.Token;
            parameters.Add("queryUserInfoRequest", queryUserInfoRequest);

            BusinessEngine.Default.Execute("USER", "QUERYINFO", parameters, null);
        }

        // 点击拓展信息
        private void menuItemUpateInfo_Click(object sender, RoutedEventArgs e)
        {
            Dictionary<String, Object> parameters = new Dictionary<String, Object>();
            QueryUserInfoRequest queryUserInfoRequest = new QueryUserInfoRequest();
            parameters.Add("getRequest", queryUserInfoRequest);

            BusinessEngine.Default.Execute("USER", "FXLWVWLUP", parameters, null);
        }

        [BusinessEventHandler("USER", "QUERYINFO", typeof(BusinessExceptionEventArgs), "获取用户信息错误")]
        public void ExceptionHandler(Object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(delegate(Object obj, BusinessExceptionEventArgs arg)
            {
                this.progressCycle.Close();
            }), sender, args);
        }

        [BusinessEventHandler("USER", "QUERYINFO", typeof(BusinessModuleExecutedEventArgs), "获取用户信息执行结束")]
        public void ExecutedHandler(Object sender, BusinessModuleExecutedEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(Object obj, BusinessModuleExecutedEventArgs arg)
            {
                this.progressCycle.Close();

                ishiddenUplevel();

                UserInfo userInfo = args.Results["USERINFO"] as UserInfo;
                this.labelUserName.OrigialText = userInfo.UserName;
                this.jytuserid = userInfo.Jytuserid.ToString();

                if (userInfo.UserLevel == 3 && userInfo.IsAdvUser == "Y")
                {
                    businessBlockButton1.Visibility = Visibility.Collapsed;
                    uplevel.Visibility = Visibility.Collapsed;
                }
                else
                {
                    uplevel.Visibility = Visibility.Visible;
                    businessBlockButton1.Visibility = Visibility.Visible;
                }

                if (args.CurrentContext.UserTypeString != null)
                {
                    this.labelUserLevel.Content = args.CurrentContext.UserTypeString;
                }
                else
                {
                    if (BusinessEngine.Default.CurrentConfig.LOGONSTATUS == "")
                    {
                        if (userInfo.IsAdvUser == "Y" && userInfo.UserLevel == 3)
                        {
                            if (DefaultConfigUtils.CurrentVersionTag == VersionTag.GH)
                            {
                                this.labelUserLevel.Content = "高基上级代理";
                            }
                            else if (DefaultConfigUtils.CurrentVersionTag == VersionTag.FX)
                            {
                                this.labelUserLevel.Content = "高级分销代理";
                            }

                        }
                        else
                        {
                            if (DefaultConfigUtils.CurrentVersionTag == VersionTag.GH)
                            {
                                this.labelUserLevel.Content = "高基上级代理";
                            }
                            else if (DefaultConfigUtils.CurrentVersionTag == VersionTag.FX)
                            {
                                this.labelUserLevel.Content = "分销1级代理";
                            }
                        }
                    }
                    else
                    {
                        if (userInfo.IsAdvUser == "Y" && userInfo.UserLevel == 3)
                        {
                            if (DefaultConfigUtils.CurrentVersionTag == VersionTag.GH)
                            {
                                this.labelUserLevel.Content = "高基上级代理";
                            }
                            else if (DefaultConfigUtils.CurrentVersionTag == VersionTag.FX)
                            {
                                this.labelUserLevel.Content = "高级分销代理";
                            }
                        }
                        else
                        {
                            if (DefaultConfigUtils.CurrentVersionTag == VersionTag.GH)
                            {
                                this.labelUserLevel.Content = "高基上级代理";
                            }
                            else if (DefaultConfigUtils.CurrentVersionTag == VersionTag.FX)
                            {
                                this.labelUserLevel.Content = "分销1级代理";
                            }
                        }
                    }
                }

                msgnum.Content = "";
                if (userInfo.UnReadMsgCnt > 0)
                {

                    buttonmsg.ToolTip = "快来看看新消息吧！";
                    if (userInfo.UnReadMsgCnt > 9)
                    {
                        msgnum.Content = "9+";
                    }
                    else
                    {
                        msgnum.Content = userInfo.UnReadMsgCnt;
                    }
                }

                this.labelFunds.Content = (userInfo.Money).ToString(DefaultConfigUtils.Default.MONEYFORMAT);
            }), sender, args);
        }

        [BusinessEventHandler("USER", "QUERYINFO", typeof(BusinessModuleExecuteEventArgs), "获取用户信息开始执行")]
        public void ExecuteHandler(Object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(delegate(Object obj, BusinessModuleExecuteEventArgs arg)
            {
                this.progressCycle.Show();
            }), sender, args);
        }

        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        private void businessBlockButton1_Click(object sender, RoutedEventArgs e)
        {
            Uplevel uplevel = new Uplevel();
            if (uplevel.ShowDialog(Window.GetWindow(this), false, false) == true)
            {
                FennoNex.Material.ServiceDataContract.User.UserUpgradeRequest request = new UserUpgradeRequest();
                request.Token = BusinessEngine.Default.CurrentContext.Token;
                request.UserName = BusinessEngine.Default.CurrentContext.User.UserName;
                request.PayPwd = GlobalHelper.GetMd5Str(uplevel.passwordBoxPassword.Password);

                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("updateRequest", request);

                BusinessEngine.Default.Execute("USER", "FXLWVWLUP", parameters, this);
            }
        }

        [BusinessEventHandler("USER", "FXLWVWLUP", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void NOT_BIND_UP_ExecuteHandler(Object sender, BusinessModuleExecuteEventArgs args)
        {
            if (args.CurrentExecutor == this)
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(delegate(Object obj, BusinessModuleExecuteEventArgs arg)
                {
                    this.IsEnabled = false;
                    this.progressCycle.Show();
                }), sender, args);
            }
        }

        [BusinessEventHandler("USER", "FXLWVWLUP", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void NOT_BIND_UP_ExecutedHandler(Object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.CurrentExecutor == this)
            {
                if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
                {
                    this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(Object obj, BusinessModuleExecutedEventArgs arg)
                    {
                        helper.showMsg("成功提示", "升级成功", this.progressCycle, true);
                        this.IsEnabled = true;
                    }), sender, args);
                }
                else
                {
                    this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(Object obj, BusinessModuleExecutedEventArgs arg)
                    {
                        helper.showMsg("错误提示",args.Results["MODULEERROR"].ToString(),this.progressCycle);
                        this.IsEnabled = true;
                    }), sender, args);
                }
            }
        }

        [BusinessEventHandler("USER", "FXLWVWLUP", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void NOT_BIND_UP_ExceptionHandler(Object sender, BusinessExceptionEventArgs args)
        {
            if (args.CurrentExecutor == this)
            {
                this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(delegate(Object obj, BusinessExceptionEventArgs arg)
                {
                    helper.showMsg("错误提示", String.Format("认证失败，请核对银行账号以及银行唯一编码", arg.TraceException.Message), this.progressCycle);
                    this.IsEnabled = true;
                }), sender, args);
            }
        }

        [BusinessEventHandler("USER", "LEVELUP", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void USER_LEVELUP_ExceptionHandler(Object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(delegate(Object obj, BusinessExceptionEventArgs arg)
            {
                if (args.CurrentExecutor == this)
                {
                    FennonexMessageBoxBig msgBox = new FennonexMessageBoxBig();
                    msgBox.Title = "提示";
                    msgBox.Message = String.Format("{0}", arg.TraceException.Message);
                    msgBox.ShowDialog(Window.GetWindow(this), false, false);
                    this.IsEnabled = true;
                    this.progressCycle.Close();
                }
            }), sender, args);
        }

        [BusinessEventHandler("USER", "LEVELUP", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void USER_LEVELUP_ExecutedHandler(Object sender, BusinessModuleExecutedEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(Object obj, BusinessModuleExecutedEventArgs arg)
            {
                if (args.CurrentExecutor == this)
                {
                    this.IsEnabled = true;
                    this.progressCycle.Close();
                    BusinessEngine.Default.Execute("USER", "LOGOUT", BusinessEngine.EmptyParameters, null);

                    FennonexMessageBox msgBox = new FennonexMessageBox();
                    msgBox.Title = "提示";
                    msgBox.ImgAddr = "/TorleLinWPF;component/images/jbpay.png";
                    msgBox.Message = String.Format("恭喜您成功升级为高基上级代理，让我们一起努力为打造高基品牌而攻坚！");

                    msgBox.ShowDialog(Window.GetWindow(this), false, false);
                    this.IsEnabled = true;
                    this.progressCycle.Close();
                    Dictionary<string, Object> parameters = new Dictionary<string, Object>();
                    QueryUserInfoRequest queryUserInfoRequest = new QueryUserInfoRequest();
                    parameters.Add("getRequest", queryUserInfoRequest);

                    BusinessEngine.Default.Execute("USER", "QUERYINFO", parameters, null);
                }
            }), sender, args);
        }

        [BusinessEventHandler("USER", "LEVELUP", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void USER_LEVELUP_ExecuteHandler(Object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(delegate(Object obj, BusinessModuleExecuteEventArgs arg)
            {
                if (args.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    this.progressCycle.Show();
                }
            }), sender, args);
        }

        private void msgnum_Click(object sender, RoutedEventArgs e)
        {
            setUserActive();
        }
    }
}
