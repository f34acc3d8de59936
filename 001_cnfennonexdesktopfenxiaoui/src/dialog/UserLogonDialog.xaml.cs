/*
 * Runs the login window for the desktop client. On load it asks the business engine for the
 * current version, fills in the saved account, password and auto-logon choices from config, and
 * may log on at once. Requests go out through BusinessEngine.Default.Execute with a module and
 * action pair, and results come back through the attributed handler methods that the constructor
 * registers with AutoAttachHandler. Each handler moves its work onto the UI thread through the
 * Dispatcher. A successful logon builds, sizes and shows the main window and hides this one, which
 * returns when the main window raises LogOut. A server version that differs from the local one
 * kills any running updater, shuts the application down and starts the updater with the download
 * address.
 */
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using FennoNex.Common;
using FennoNex.Material.ServiceDataContract;
using FennoNex.Material.ServiceDataContract.User;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// UserLogonDialog.xaml 的交互逻辑
    /// </summary>
    public partial class UserLogonDialog : Window, IBusinessEventHandler
    {
        /// <summary>
        /// Assigned only in the successful LOGON handler, so _MainWindow_LogOut can rely on it
        /// being set, since it is subscribed to that same instance.
        /// </summary>
        private MainWindow _MainWindow;
        /// <summary>
        /// Instance used by the LOGON exception handler to show its message box.
        /// </summary>
        GlobalHelper helper = new GlobalHelper();
        /// <summary>
        /// 构造函数
        /// </summary>
        public UserLogonDialog()
        {
            // A process-wide setting that makes HTTP requests send their body without waiting for
            // a 100-Continue reply; it is set before the engine is initialised, so the service
            // endpoints created later pick it up.
            System.Net.ServicePointManager.Expect100Continue = false;
            Debug.WriteLine("开始加载初始化配置文件");
            // The config object has to reach the engine before the logon engine is initialised and
            // before Window_Loaded reads CurrentConfig.
            BusinessEngine.Default.InitConfigUtils(DefaultConfigUtils.Default);
            BusinessEngine.Default.InitUserLogonEngine();
            Debug.WriteLine("初始化配置文件加载完毕");

            // The controls, including progressCycle, exist only after this call, so the handler
            // registration and the spinner call below must come after it.
            InitializeComponent();

            // Registers every method on this instance that carries BusinessEventHandlerAttribute;
            // without it no USER/LOGON or USER/GETCURRENTVERSION result would reach this window.
            // DeatchHandlers undoes it.
            BusinessEngine.Default.AutoAttachHandler(this);

            string ss = BusinessEngine.Default.BlocksPool.Count.ToString();

            // The spinner starts hidden; the Execute handlers show it when a request begins and
            // the other handlers close it again.
            this.progressCycle.Close();
        }


        /// <summary>
        /// 执行升级操作
        /// </summary>
        /// <param name="updateZipUrl">更新的AutoUpdate路径</param>
        private void ExecUpdate(string updateZipUrl)
        {
            //查询一下 要升级的程序是否存在，如果存在则要关闭
            var ps = Process.GetProcessesByName("AutoUpdate");
            foreach (Process p in ps)
            {
                p.Kill();
            }

            //关闭登录的主窗体
            this.Close();
            // Shutdown asks the application to end, but the method keeps running, so the updater
            // is still started on the next lines.
            System.Windows.Application.Current.Shutdown();

            //开启升级应用程序
            string aaa = string.Format("{0} {1}", "-autoUpdateURL", QuoteArgument(updateZipUrl));
            // The relative path resolves against the current working directory; the updater
            // receives the flag followed by the URL as one quoted argument.
            Process.Start(@"AutoUpdate\AutoUpdate.exe", aaa);

        }

        /// <summary>
        /// 将参数按命令行规则加引号，使其作为单个参数传递
        /// </summary>
        /// <param name="value">参数值</param>
        /// <returns>加引号后的参数</returns>
        private static string QuoteArgument(string value)
        {
            // Builds one command-line argument that Windows argument parsing turns back into
            // exactly the original value, even when it contains spaces, quotes or backslashes.
            StringBuilder sb = new StringBuilder("\"");
            // Counts backslashes that have been read but not yet written, because how many to emit
            // depends on what follows them.
            int backslashes = 0;
            foreach (char c in value)
            {
                // A backslash run is held back until the next character decides whether it must be
                // doubled.
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                {
                    // Before a quote, n backslashes become 2n+1, so the parser yields n
                    // backslashes plus a literal quote; for example a\"b becomes "a\\\"b".
                    sb.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    // Backslashes not followed by a quote are literal to the parser and are copied
                    // unchanged.
                    sb.Append('\\', backslashes);
                }
                backslashes = 0;
                sb.Append(c);
            }
            // Trailing backslashes are doubled so that the closing quote is not escaped; for
            // example dir\ becomes "dir\\" and an empty value becomes "".
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }
        /// <summary>
        /// 窗体加载事件处理
        /// 加载历史用户登录信息
        /// 自动登录
        /// </summary>
        /// <param name="sender">窗体对象</param>
        /// <param name="e">传入参数</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // Has GlobalHelper set a registry entry that points at the current executable path;
            // the details of the entry live inside GlobalHelper.
            bool boolIsauto = GlobalHelper.SetOrRemoveReg(GlobalHelper.SetOrRemoveRegEnum.Set, "jpaystudio", System.Windows.Forms.Application.ExecutablePath);
            //首先判断版本是否升级
            Dictionary<string, object> inputs = new Dictionary<string, object>(1);
            // The version request carries no fields, and the dictionary capacity of 1 matches its
            // single entry.
            inputs.Add(BusinessFactor.SERVICE_INPUT, new GetCurrentVersionRequest());

            // The outcome arrives through the USER_GETCURRENTVERSION handlers rather than as a
            // return value; the last argument is passed as null.
            BusinessEngine.Default.Execute("USER", "GETCURRENTVERSION", inputs, null);

            textBoxUserName.Focus();
            this.checkBoxAutoLogon.IsChecked = BusinessEngine.Default.CurrentConfig.AUTOLOGON;
            this.checkBoxSavePassword.IsChecked = BusinessEngine.Default.CurrentConfig.SAVEPASSWORD;
            if (!string.IsNullOrEmpty(BusinessEngine.Default.CurrentConfig.ACCOUNT))
            {
                this.textBoxUserName.Text = BusinessEngine.Default.CurrentConfig.ACCOUNT;
            }
            if (BusinessEngine.Default.CurrentConfig.SAVEPASSWORD)
            {
                // The box is filled with the stored value saved by the LOGON handler, not with the
                // plain password; buttonLogon_Click and the Password getter detect that value by
                // comparing against it.
                this.passwordBoxPassword.Password = DefaultConfigUtils.Default.PASSWORD;
            }
            // buttonLogon.IsEnabled holds the result of the last ValidateParameters run, which the
            // name and password change handlers call, so auto logon only goes ahead when the
            // restored name is non-empty and the password has at least 6 characters.
            if (BusinessEngine.Default.CurrentConfig.AUTOLOGON && buttonLogon.IsEnabled == true)
            {
                // The window stays disabled until a LOGON or version handler sets IsEnabled back
                // to true.
                this.IsEnabled = false;
                LoginRequest loginRequest = new LoginRequest();
                loginRequest.UserName = this.textBoxUserName.Text.Trim();
                // The restored password is sent as-is, without the GetMd5Str hashing that
                // buttonLogon_Click applies to a newly typed password.
                loginRequest.LoginPwd = this.passwordBoxPassword.Password;
                // LOGONSTATUS "GH" maps to 1, "FX" to 0, and any other value, including empty, to
                // 2; buttonLogon_Click uses the same mapping.
                loginRequest.VersionTag = BusinessEngine.Default.CurrentConfig.LOGONSTATUS == "GH" ? 1 : (BusinessEngine.Default.CurrentConfig.LOGONSTATUS == "FX" ? 0 : 2);
                Dictionary<string, object> parameters = new Dictionary<string, object>(1);
                parameters.Add(FennoNex.Material.ServiceDataContract.BusinessFieldName.USER_LOGON_REQUEST, loginRequest);
                BusinessEngine.Default.Execute("USER", "LOGON", parameters, null);

            }
            // Any LOGONSTATUS other than "GH" or "FX" leaves the static CurrentVersionTag
            // unchanged.
            if (BusinessEngine.Default.CurrentConfig.LOGONSTATUS == "GH")
            {
                DefaultConfigUtils.CurrentVersionTag = VersionTag.GH;
            }
            else if (BusinessEngine.Default.CurrentConfig.LOGONSTATUS == "FX")
            {
                DefaultConfigUtils.CurrentVersionTag = VersionTag.FX;
            }
        }
        /// <summary>
        /// 警告登录时
        /// 自动登录按钮选中事件处理
        /// 直接将自动登录字段设置为选中
        /// 保存密码按钮设置为 选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxAutoLogon_Checked(object sender, RoutedEventArgs e)
        {
            // Auto logon needs a saved password, so checking it also checks save-password, and
            // that change runs checkBoxSavePassword_Checked.
            BusinessEngine.Default.CurrentConfig.AUTOLOGON = (this.checkBoxAutoLogon.IsChecked == true);
            this.checkBoxSavePassword.IsChecked = true;
        }

        /// <summary>
        /// 警告登录时
        /// 自动登录按钮未选中事件处理
        /// 直接将自动登录字段设置为未选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxAutoLogon_Unchecked(object sender, RoutedEventArgs e)
        {
            BusinessEngine.Default.CurrentConfig.AUTOLOGON = (this.checkBoxAutoLogon.IsChecked == true);
        }
        /// <summary>
        /// 警告登录时
        /// 保存密码按钮选中事件处理
        /// 直接将自动登录字段设置为选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxSavePassword_Checked(object sender, RoutedEventArgs e)
        {
            // This handler writes through DefaultConfigUtils.Default, the object handed to the
            // engine in the constructor, while the other checkbox handlers write CurrentConfig.
            DefaultConfigUtils.Default.SAVEPASSWORD = (this.checkBoxSavePassword.IsChecked == true);
        }
        /// <summary>
        /// 警告登录时
        /// 保存密码按钮未选中事件处理
        /// 直接将自动登录字段设置为未选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxSavePassword_Unchecked(object sender, RoutedEventArgs e)
        {
            // The box is cleared only when it still holds the stored value for the stored account.
            // A password the user has typed themselves, or a different user name, leaves the box
            // as it is.
            if (BusinessEngine.Default.CurrentConfig.SAVEPASSWORD)
            {
                if (string.Compare(this.passwordBoxPassword.Password, BusinessEngine.Default.CurrentConfig.PASSWORD) == 0)
                {
                    if (string.Compare(this.textBoxUserName.Text, BusinessEngine.Default.CurrentConfig.ACCOUNT) == 0)
                    {
                        this.passwordBoxPassword.Clear();
                    }
                }
            }
            BusinessEngine.Default.CurrentConfig.SAVEPASSWORD = (this.checkBoxSavePassword.IsChecked == true);
            // Turning off save-password also turns off auto logon, which runs
            // checkBoxAutoLogon_Unchecked and updates AUTOLOGON.
            this.checkBoxAutoLogon.IsChecked = false;
        }
        /// <summary>
        /// 用户登录按钮事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonLogon_Click(object sender, RoutedEventArgs e)
        {
            // Stays disabled until one of the USER/LOGON handlers re-enables the window.
            this.IsEnabled = false;
            LoginRequest loginRequest = new LoginRequest();
            loginRequest.UserName = this.textBoxUserName.Text.Trim();
            //如果密码已经经过加密的密码，说明密码没有改动
            if (passwordBoxPassword.Password.Equals(BusinessEngine.Default.CurrentConfig.PASSWORD))
            {
                loginRequest.LoginPwd = passwordBoxPassword.Password;
            }
            else
            {
                loginRequest.LoginPwd = GlobalHelper.GetMd5Str(passwordBoxPassword.Password);
            }
            //声明一个变量 根据版本状态设置值 供服务器区分客户端使用权限;
            int versionTag = BusinessEngine.Default.CurrentConfig.LOGONSTATUS == "GH" ? 1
                                                                                        :
                (BusinessEngine.Default.CurrentConfig.LOGONSTATUS == "FX" ? 0 : 2);

            //声明一个域变量 用于服务器检验身份
            loginRequest.VersionTag = versionTag;


            Dictionary<string, object> parameters = new Dictionary<string, object>(1);
            parameters.Add(FennoNex.Material.ServiceDataContract.BusinessFieldName.USER_LOGON_REQUEST, loginRequest);
            // The result is handled by USER_LOGON_ExecuteHandler, USER_LOGON_ExecutedHandler or
            // USER_LOGON_ExceptionHandler.
            BusinessEngine.Default.Execute("USER", "LOGON", parameters, null);

        }
        /// <summary>
        /// 警告时
        /// 用户注册按钮事件处理
        /// 直接打开注册窗体警告模式注册窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRegist_Click(object sender, RoutedEventArgs e)
        {
            // Opened modally with this window as its owner through the dialog's own ShowDialog
            // overload.
            JYTUserActiveDialog dialog = new JYTUserActiveDialog();
            dialog.ShowDialog(Window.GetWindow(this));
        }
        /// <summary>
        /// 设置用户登录名
        /// </summary>
        [BusinessFieldAttribute(FennoNex.Material.ServiceDataContract.BusinessFieldName.USERNAME, typeof(string), false, false, "", false)]
        public string UserName
        {
            // Reads and writes go straight to the text box; the attribute exposes the value under
            // the USERNAME field name.
            get { return this.textBoxUserName.Text; }
            set { this.textBoxUserName.Text = value; }
        }
        /// <summary>
        /// 设置用户登录密码
        /// </summary>
        [BusinessFieldAttribute(FennoNex.Material.ServiceDataContract.BusinessFieldName.PASSWORD, typeof(string), false, false, "", false, AllowNull = true, CheckSkip = true)]
        public string Password
        {
            get
            {
                // Returns null while the box still holds the saved value for the saved account.
                // That needs save-password on, a non-empty stored password, a case-insensitive
                // account match (for example "Abc" against "abc") and an exact password match.
                // AllowNull on the attribute permits this null.
                if (DefaultConfigUtils.Default.SAVEPASSWORD
                   && (DefaultConfigUtils.Default.PASSWORD.Length > 0
                   && String.Compare(DefaultConfigUtils.Default.ACCOUNT,
                                     this.UserName,
                                     true) == 0
                   && String.Compare(passwordBoxPassword.Password,
                                     DefaultConfigUtils.Default.PASSWORD) == 0      // 当前为自动登录状态
                     ))
                {
                    return null;
                }
                else
                    return passwordBoxPassword.Password;
            }
            // Assigned values are discarded; the password can only come from the box.
            set
            {

            }
        }
        /// <summary>
        /// 取得用户登录参数
        /// </summary>
        protected Dictionary<string, object> Parameters
        {
            get
            {
                // Built fresh by AutoParameters on every read rather than cached.
                return this.AutoParameters();
            }
        }

        /// <summary>
        /// 处理窗体对象
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonExit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            // Environment.Exit ends the process with code 0 no matter which other windows are open
            // or hidden.
            Environment.Exit(0);
        }




        #region 登录用户版本状态事件处理

        /// <summary>
        /// 检查软件更新异常时异步调用
        /// </summary>
        [global::cn.fennonex.desktop.fenxiao.service.business.BusinessEventHandlerAttribute("USER", "GETCURRENTVERSION", typeof(global::cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionEventArgs), "业务模块执行错误")]
        public void USER_GETCURRENTVERSION_ExceptionHandler(object sender, global::cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionEventArgs args)
        {
            // BeginInvoke queues the work onto the UI thread, since the engine may raise this on
            // another thread; the body reads the outer args, which is the same object passed as
            // arg.
            this.Dispatcher.BeginInvoke(new global::cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionDelegate(delegate (object obj, global::cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionEventArgs arg)
            {
                FennonexMessageBox alter = new FennonexMessageBox();
                alter.Title = "提示";
                alter.Message = "系统错误：" + args.TraceException.Message;
                alter.ShowDialog(Window.GetWindow(this));
                // Undoes what USER_GETCURRENTVERSION_ExecuteHandler did when the request started.
                this.progressCycle.Close();
                this.IsEnabled = true;
            }), sender, args);
        }

        /// <summary>
        /// 检查软件更新执行结束时异步调用
        /// </summary>
        [global::cn.fennonex.desktop.fenxiao.service.business.BusinessEventHandlerAttribute("USER", "GETCURRENTVERSION", typeof(global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void USER_GETCURRENTVERSION_ExecutedHandler(object sender, global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedEventArgs args)
        {
            // Only a SUCCESS result compares versions; the success path uses the blocking Invoke,
            // while the failure path only queues its work with BeginInvoke.
            if (args.Result.Equals(global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.Invoke(new global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedDelegate(
                                       delegate (object obj, global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedEventArgs arg)
                {
                    // The response is read from the results under the SERVICE_RESPONSE key and
                    // cast with as.
                    GetCurrentVersionResponse response = args.Results[FennoNex.Material.ServiceDataContract.BusinessFieldName.SERVICE_RESPONSE] as GetCurrentVersionResponse;
                    FennonexMessageBox alter = new FennonexMessageBox();
                    alter.Title = "提示";

                    // Any difference between the server version string and the local VERSION
                    // counts as an update, whether it is higher or lower; equal strings show
                    // nothing.
                    if (!response.VersionInfo.VersionNo.Equals(BusinessEngine.Default.CurrentConfig.VERSION))
                    {
                        alter.Message = "检测到新版软件更新！";
                        alter.ShowDialog(Window.GetWindow(this));


                        string updateZipUrl = response.VersionInfo.DownloadURL;
                        if (!string.IsNullOrEmpty(updateZipUrl))
                        {
                            // ExecUpdate closes this window and shuts the application down before
                            // starting the updater.
                            this.ExecUpdate(updateZipUrl);
                        }
                        else
                        {
                            // The same message box object is reused and shown a second time with
                            // new text.
                            alter.Message = "本软件没有和服务器建立正常连接！请及时下载新版软件更新连接：http://download.example/index.do?method=service&systemmenu=2";
                            alter.ShowDialog(Window.GetWindow(this));
                        }

                    }

                    this.IsEnabled = true;
                    this.progressCycle.Close();
                }), sender, args);
            }
            else
            {
                // Any result other than SUCCESS shows a generic failure message and restores the
                // window.
                this.Dispatcher.BeginInvoke(new global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedDelegate(delegate (object obj, global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedEventArgs arg)
                {
                    FennonexMessageBox alter = new FennonexMessageBox();
                    alter.Title = "提示";
                    alter.Message = "检查软件更新失败！";
                    alter.ShowDialog(Window.GetWindow(this));
                    this.IsEnabled = true;
                    this.progressCycle.Close();
                }), sender, args);
            }
        }
        /// <summary>
        /// 检查软件更新开时异步调用
        /// </summary>
        [global::cn.fennonex.desktop.fenxiao.service.business.BusinessEventHandlerAttribute("USER", "GETCURRENTVERSION", typeof(global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void USER_GETCURRENTVERSION_ExecuteHandler(object sender, global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteEventArgs args)
        {
            // Disables the window and shows the spinner while the version check runs; the executed
            // and exception handlers reverse both.
            this.Dispatcher.BeginInvoke(new global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteDelegate(delegate (object obj, global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteEventArgs arg)
            {
                this.IsEnabled = false;
                this.progressCycle.Show();
            }), sender, args);
        }
        #endregion
        #region 用户登录事件处理
        /// <summary>
        /// 用户登录异常时异步调用
        /// </summary>
        [global::cn.fennonex.desktop.fenxiao.service.business.BusinessEventHandlerAttribute("USER", "LOGON", typeof(global::cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionEventArgs)
               , "业务模块执行错误")]
        public void USER_LOGON_ExceptionHandler(object sender, global::cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new global::cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionDelegate(delegate (object obj, global::cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionEventArgs arg)
            {
                // The two Replace calls strip fixed English connection-refused phrases, leaving
                // mostly the endpoint text; messages without those phrases pass through unchanged.
                // The spinner is handed to showMsg.
                helper.showMsg("系统错误", args.TraceException.Message.Replace("Could not connect to ", "").Replace("because the target machine actively refused it", ""), this.progressCycle);
                this.IsEnabled = true;
            }), sender, args);
        }

        /// <summary>
        /// 用户登录执行结束时异步调用
        /// </summary>
        [global::cn.fennonex.desktop.fenxiao.service.business.BusinessEventHandlerAttribute("USER", "LOGON", typeof(global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void USER_LOGON_ExecutedHandler(object sender, global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.Invoke(new global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedDelegate(
                                       delegate (object obj, global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedEventArgs arg)
                {
                    // The MD5PWD result is kept in the static ModelContainer.md5pwd for use
                    // outside this window.
                    ModelContainer.md5pwd = args.Results["MD5PWD"] as string;
                    if (BusinessEngine.Default.CurrentConfig.SAVEPASSWORD)
                    {
                        // With save-password on, the account and the returned PASSWORD value are
                        // stored; that value is what Window_Loaded later puts in the box and what
                        // the comparisons in buttonLogon_Click and Password look for.
                        BusinessEngine.Default.CurrentConfig.ACCOUNT = this.UserName;
                        BusinessEngine.Default.CurrentConfig.PASSWORD = args.Results["PASSWORD"] as string;
                    }
                    else
                    {
                        // Without save-password the box is emptied, so a later logout shows no
                        // password.
                        this.passwordBoxPassword.Clear();
                    }
                    // 检测到用户权限等级为代理商时 &&  选择了登录状态为空时弹出选择活动框
                    if (BusinessEngine.Default.CurrentContext.UserLevelInt == 3 && BusinessEngine.Default.CurrentConfig.LOGONSTATUS == "")
                    {
                        VersionSwitchHint activeDialog = new VersionSwitchHint();
                        activeDialog.ShowDialog();
                    }
                    // 检测到用户权限等级为二级等级和一级等级时直接进入 GH 版本程序，无需启动时选择版本状态
                    else if (BusinessEngine.Default.CurrentContext.UserLevelInt == 2 || BusinessEngine.Default.CurrentContext.UserLevelInt == 1)
                    {
                        BusinessEngine.Default.CurrentConfig.LOGONSTATUS = "GH";
                    }

                    this._MainWindow = new MainWindow();
                    Screen defalutScreen = System.Windows.Forms.Screen.PrimaryScreen;
                    // Both ratios compare the primary screen's working area with the main window's
                    // size. For example, a 1366x728 area and a 1600x900 window give 0.854 and
                    // 0.809, so both dimensions are multiplied by 0.809, giving about 1294x728
                    // with the aspect ratio kept. Windows that already fit are left unchanged.
                    double a1 = Convert.ToDouble(defalutScreen.WorkingArea.Width) / this._MainWindow.Width;
                    double a2 = Convert.ToDouble(defalutScreen.WorkingArea.Height) / this._MainWindow.Height;
                    if (a1 < 1 || a2 < 1)
                    {
                        this._MainWindow.Height *= Math.Min(a1, a2);
                        this._MainWindow.Width *= Math.Min(a1, a2);
                    }
                    // Each successful logon creates a new MainWindow and subscribes to that
                    // instance's LogOut.
                    this._MainWindow.LogOut += new EventHandler<RoutedEventArgs>(this._MainWindow_LogOut);
                    this.Hide();
                    this.ShowInTaskbar = false;
                    // The main window is owned by the hidden login window, which stays alive,
                    // hidden and out of the taskbar, until LogOut brings it back.
                    this._MainWindow.Owner = this;
                    this._MainWindow.Show();
                    this.IsEnabled = true;
                    this.progressCycle.Close();
                }), sender, args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(new global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedDelegate(delegate (object obj, global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedEventArgs arg)
                {
                    FennonexMessageBox alter = new FennonexMessageBox();
                    alter.Title = "提示";
                    // The failure text comes from ErrorCodeManager under a fixed code rather than
                    // from the result itself.
                    alter.Message = string.Format("系统错误：{0}", ErrorCodeManager.Instance.GetMsg("JYT/T043"));

                    alter.ShowDialog(Window.GetWindow(this));
                    this.IsEnabled = true;
                    this.progressCycle.Close();
                }), sender, args);
            }
        }
        /// <summary>
        /// 创建新的窗体 登录页面隐藏   目的在于模拟当前只存在一个窗体  操作风格如同 QQ 微信
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _MainWindow_LogOut(object sender, RoutedEventArgs e)
        {
            // The main window is hidden, not closed. Setting IsChecked here can fire the checkbox
            // handlers above; for example, checking auto logon also checks save-password.
            this._MainWindow.Hide();
            // Config may have changed while the main window was open, for example LOGONSTATUS or
            // save-password, so the checkboxes are reloaded from it.
            this.checkBoxAutoLogon.IsChecked = BusinessEngine.Default.CurrentConfig.AUTOLOGON;
            this.checkBoxSavePassword.IsChecked = BusinessEngine.Default.CurrentConfig.SAVEPASSWORD;
            this.Show();
            this.ShowInTaskbar = true;
        }

        /// <summary>
        /// 用户登录开始时异步调用
        /// </summary>
        [global::cn.fennonex.desktop.fenxiao.service.business.BusinessEventHandlerAttribute("USER", "LOGON", typeof(global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void USER_LOGON_ExecuteHandler(object sender, global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteDelegate(delegate (object obj, global::cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteEventArgs arg)
            {
                // Only the spinner is shown here; the callers disable the window themselves before
                // calling Execute.
                this.progressCycle.Show();
            }), sender, args);
        }
        #endregion
        /// <summary>
        /// 用户名改变时验证
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxUserName_TextChanged(object sender, TextChangedEventArgs e)
        {
            ValidateParameters();
        }

        /// <summary>
        /// 密码改变时 验证
        /// </summary>
        private void ValidateParameters()
        {
            // Enables Logon only when the trimmed name is non-empty and the trimmed password has
            // at least 6 characters; for example "  abc12 " trims to 5 characters and keeps the
            // button disabled.
            if (this.textBoxUserName.Text.Trim().Length > 0 && this.passwordBoxPassword.Password.Trim().Length >= 6)
            {
                this.buttonLogon.IsEnabled = true;
            }
            else
            {
                this.buttonLogon.IsEnabled = false;
            }
        }

        /// <summary>
        /// 密码框改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void passwordBoxPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ValidateParameters();
        }
        /// <summary>
        /// 忘记密码事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonResetPassword_Click(object sender, RoutedEventArgs e)
        {
            // Setting Owner keeps the modal dialog on top of this window.
            ResetUserPasswordDialog CalendarDialog = new ResetUserPasswordDialog(1);
            CalendarDialog.Owner = this;
            CalendarDialog.ShowDialog();
        }
        /// <summary>
        /// 窗体拖动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove needs the left button to be down, which this event ensures, so the
            // borderless window can be dragged from any point that receives the click.
            DragMove();
        }
        /// <summary>
        /// 窗体解除绑定
        /// </summary>
        public void DeatchHandlers()
        {
            // Reverses AutoAttachHandler from the constructor, so this instance's attributed
            // handlers stop receiving engine results.
            BusinessEngine.Default.AutoDetachHandler(this);
        }
    }
}
