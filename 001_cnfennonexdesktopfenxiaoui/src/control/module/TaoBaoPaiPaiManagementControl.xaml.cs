/*
 * Shows the signed-in user's Taobao and Paipai member names with their remaining bind counts, and
 * lets the user bind or rebind a Taobao name or buy more Taobao bind counts. The constructor
 * registers the control with BusinessEngine.Default, and the attributed methods then answer the
 * start, end and error events of the USER QUERYINFO, BINDTBPP and BUYTBCOUNT actions. Each handler
 * moves its work onto the control's Dispatcher. The start handlers disable the control and show
 * progressCycle, and the end and error handlers hide it again. The Taobao button's caption, set by
 * bindInfo and the purchase handler, decides which action a click starts. A successful bind sends
 * a QUERYINFO whose result is fed back through bindInfo, and DeatchHandlers undoes the
 * registration.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using cn.fennonex.desktop.fenxiao.service.business;
using FennoNex.Material.ServiceDataContract.User;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.utils;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using cn.fennonex.desktop.fenxiao.common;
using FennoNex.Material.DomainModule;
using FennoNex.Material.ServiceDataContract;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// Interaction logic for TaoBaoPaiPaiManagementControl.xaml
    /// </summary>
    public partial class TaoBaoPaiPaiManagementControl : UserControl, IBusinessEventHandler
    {
        /// <summary>
        /// Used only by the purchase handlers to show result messages, with progressCycle passed
        /// along on each call.
        /// </summary>
        private GlobalHelper helper = new GlobalHelper();

        public TaoBaoPaiPaiManagementControl()
        {
            InitializeComponent();

            // The BusinessEventHandler attributes below declare the module, action and event-args
            // type each method is attached for; DeatchHandlers is the matching detach.
            BusinessEngine.Default.AutoAttachHandler(this);
        }

        #region 查询用户信息
        /// <summary>
        /// 业务错误处理
        /// </summary>
        /// <param name="sender">发起业务请求的对象</param>
        /// <param name="args">业务请求参数</param>
        [BusinessEventHandler("USER",
                              "QUERYINFO",
                              typeof(BusinessExceptionEventArgs),
                              "业务模块执行错误")]
        public void USER_QUERYINFO_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // Every handler here changes UI state only inside a delegate queued with BeginInvoke,
            // passing sender and args through as the delegate's parameters.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(delegate(
                object obj,
                BusinessExceptionEventArgs arg)
            {
                //异常 置空会员名
                this.visualStateTextBoxTaoBao.OrigialText = "";
                // After a query error the whole control stays disabled; only a later successful
                // QUERYINFO re-enables it.
                this.IsEnabled = false;
                //隐藏进度条
                this.progressCycle.Close();
            }), sender, args);
        }

        /// <summary>
        /// 业务完毕处理
        /// </summary>
        /// <param name="sender">发起业务请求的对象</param>
        /// <param name="args">业务请求参数</param>
        [BusinessEventHandler("USER",
                              "QUERYINFO",
                              typeof(BusinessModuleExecutedEventArgs),
                              "业务模块执行结束")]
        public void USER_QUERYINFO_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // Only SUCCESS refreshes the fields; any other result leaves the old values and keeps
            // the control disabled.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(
                    object obj,
                    BusinessModuleExecutedEventArgs arg)
                {
                    //更新数据
                    UserInfo userInfo = arg.Results["USERINFO"] as UserInfo;
                    // The server's counts go through bindInfo, so a fresh Tbcount also resets the
                    // Taobao button caption: 3 gives "立即换绑", 0 gives "购 买".
                    bindInfo(userInfo.TaobaoName, userInfo.PaipaiName, userInfo.Tbcount, userInfo.Ppcount);
                    this.IsEnabled = true;
                    //隐藏进度条
                    this.progressCycle.Close();
                }), sender, args);
            }
            else
            {
                // Failure handling is the same as the exception path: no message is shown, the
                // control stays disabled and the progress indicator closes.
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(
                    object obj,
                    BusinessModuleExecutedEventArgs arg)
                {
                    //查询失败 与异常处理相同，保持禁用，隐藏进度条
                    this.IsEnabled = false;
                    this.progressCycle.Close();
                }), sender, args);
            }

        }

        /// <summary>
        /// 业务开始执行处理
        /// </summary>
        /// <param name="sender">发起业务请求的对象</param>
        /// <param name="args">业务请求参数</param>
        [BusinessEventHandler("USER",
                              "QUERYINFO",
                              typeof(BusinessModuleExecuteEventArgs),
                              "业务模块开始执行")]
        public void USER_QUERYINFO_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            // Disabling the control while the request runs keeps the buttons from starting a
            // second request on top of it.
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(delegate(
                object obj,
                BusinessModuleExecuteEventArgs arg)
            {
                //显示加载提示
                this.IsEnabled = false;
                //显示进度条
                this.progressCycle.Show();
            }), sender, args);
        }

        #endregion


        #region 会员名绑定
        /// <summary>
        /// The branch is chosen by the button's caption text, so the strings compared here must
        /// match exactly what bindInfo and the purchase handler assign, including the space in "购
        /// 买".
        /// </summary>
        private void visualStateButtonTaoBaoChangeConfirm_Click(object sender, RoutedEventArgs e)
        {


            // 绑定或换绑为淘宝会员名
            if (visualStateButtonTaoBaoChangeConfirm.Content.Equals("立即绑定") || visualStateButtonTaoBaoChangeConfirm.Content.Equals("立即换绑"))
            {
                // The first dialog supplies the Taobao visitor nick; a null or false result counts
                // as cancel and nothing further happens.
                RequestTaoBaoSessionDialog dialog = new RequestTaoBaoSessionDialog(true);
                if (dialog.ShowDialog(Window.GetWindow(this), false, false).GetValueOrDefault(false))
                {
                    //get会员名
                    visualStateTextBoxTaoBao.Text = dialog.Top_VisitorNick;
                    //需要支付密码

                    RequestPayPWDDialog payDialog = new RequestPayPWDDialog();
                    // The payment password is asked for only after a nick was obtained; cancelling
                    // it calls Rollback so the nick just written into the box is not left on
                    // screen.
                    if (payDialog.ShowDialog(Window.GetWindow(this), false, false).GetValueOrDefault(false))
                    {
                        //绑定会员名至JPAY并执行换绑操作
                        BindTaobaoOrPaipaiRequest request = new BindTaobaoOrPaipaiRequest();
                        request.DestShopType = 1;
                        // The password is sent as the MD5 string from GlobalHelper.GetMd5Str;
                        // unlike the purchase path it is not trimmed first, so surrounding spaces
                        // change the hash here.
                        request.Paypwd = GlobalHelper.GetMd5Str(payDialog.PayPassword);
                        // The shop name is read back from the text box, which holds the nick from
                        // the first dialog.
                        request.ShopName = visualStateTextBoxTaoBao.Text;
                        request.Token = BusinessEngine.Default.CurrentContext.Token;
                        request.UserName = BusinessEngine.Default.CurrentContext.User.UserName;
                        Dictionary<string, object> dic = new Dictionary<string, object>();
                        dic.Add(BusinessFactor.SERVICE_INPUT, request);
                        // Passing this as the executor identifies the control as the caller; the
                        // BINDTBPP handlers below do not check it, while the BUYTBCOUNT ones do.
                        BusinessEngine.Default.Execute("USER", "BINDTBPP", dic, this);
                        // The trace log is written right after the request is handed to the
                        // engine, so it records the attempted name and local time, not the
                        // outcome.
                        LogHelper.WriteTraceLog("TaoBaoPaiPaiManagementControl",
                                                "visualStateButtonTaoBaoChangeConfirm_Click",
                                                "绑定淘宝会员名",
                                                "执行绑定淘宝上传会员名操作至：" + visualStateTextBoxTaoBao.Text + "，执行时间：" + DateTime.Now.ToString(),
                                                BusinessEngine.Default.CurrentContext.User.UserName);
                    }
                    else
                    {
                        visualStateTextBoxTaoBao.Rollback();
                    }
                }
            }
                //判断是否为购买淘宝次数
            else if (visualStateButtonTaoBaoChangeConfirm.Content.Equals("购 买"))
            {
                //弹出比比付密码界面
                BuyRequestDialog buydialog = new BuyRequestDialog(true);
                // Same dialog class as the bind path's password prompt is not used; the purchase
                // has its own dialog, retitled here for Taobao bind counts.
                buydialog.Title = "购买淘宝会员名绑定次数";
                if (buydialog.ShowDialog(Window.GetWindow(this), false, false).GetValueOrDefault(false))
                {
                    //发起购买绑定次数业务
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    BuyBindCountRequest request = new BuyBindCountRequest();
                    // The purchase password is trimmed before hashing, unlike the bind request.
                    request.Paypwd = GlobalHelper.GetMd5Str(buydialog.PayPassword.Trim());
                    request.Token = BusinessEngine.Default.CurrentContext.Token;
                    request.UserName = BusinessEngine.Default.CurrentContext.User.UserName;
                    dic.Add(BusinessFactor.SERVICE_INPUT, request);
                    // This goes to the BUYTBCOUNT handlers, whose executed handler reacts only
                    // when CurrentExecutor is this control.
                    BusinessEngine.Default.Execute("USER", "BUYTBCOUNT", dic, this);
                }
                else
                {
                    // Cancelling the purchase also rolls the member-name box back.
                    visualStateTextBoxTaoBao.Rollback();
                }
            }

        }

        #region 会员名绑定业务回调函数
        /// <summary>
        /// 业务错误处理
        /// </summary>
        /// <param name="sender">发起业务请求的对象</param>
        /// <param name="args">业务请求参数</param>
        [BusinessEventHandler("USER",
                              "BINDTBPP",
                              typeof(BusinessExceptionEventArgs),
                              "业务模块执行错误")]
        public void USER_BINDTBPP_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // An exception from the bind clears the name box, shows the exception message in the
            // large message box and re-enables the control.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(delegate(
                object obj,
                BusinessExceptionEventArgs arg)
            {
                //异常 置空会员名
                this.visualStateTextBoxTaoBao.Text = string.Empty;
                //异常提醒
                FennonexMessageBoxBig msgbox = new FennonexMessageBoxBig();
                msgbox.Title = "操作异常";
                msgbox.Message = string.Format("绑定会员名失败，原因：{0}",
                                        arg.TraceException.Message);
                msgbox.ShowDialog(Window.GetWindow(this), false, false);
                // Unlike a query error, a bind error leaves the control usable so the user can try
                // again.
                this.IsEnabled = true;
                //隐藏进度条
                this.progressCycle.Close();
            }), sender, args);

        }

        /// <summary>
        /// 业务完毕处理
        /// </summary>
        /// <param name="sender">发起业务请求的对象</param>
        /// <param name="args">业务请求参数</param>
        [BusinessEventHandler("USER",
                              "BINDTBPP",
                              typeof(BusinessModuleExecutedEventArgs),
                              "业务模块执行结束")]
        public void USER_BINDTBPP_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // The outcome is read from args.Result before queuing UI work, so success and failure
            // queue different delegates.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(
                    object obj,
                    BusinessModuleExecutedEventArgs arg)
                {

                    //恢复操作，隐藏进度条
                    this.IsEnabled = true;
                    // The indicator is hidden first; the QUERYINFO start handler queued by the
                    // request below disables the control and shows it again.
                    this.progressCycle.Close();

                    // An empty QueryUserInfoRequest with no executor is sent; its executed handler
                    // then rewrites names, counts and the button caption through bindInfo.
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    QueryUserInfoRequest request = new QueryUserInfoRequest();
                    dic.Add(BusinessFactor.SERVICE_INPUT, request);
                    //需要在主线程上执行，确保进度条显示正确
                    BusinessEngine.Default.Execute("USER", "QUERYINFO", dic, null);

                }), sender, args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(
                  object obj,
                  BusinessModuleExecutedEventArgs arg)
                {
                    // On a non-success result the name box is cleared and the server's message is
                    // read from Results under "USER_BINDTBPP_RESPONSE_MESSAGE".
                    this.visualStateTextBoxTaoBao.Text = string.Empty;
                    FennonexMessageBox msgbox = new FennonexMessageBox();
                    msgbox.Title = "操作失败";
                    msgbox.Message = string.Format("绑定会员名失败，原因：{0}",
                      arg.Results["USER_BINDTBPP_RESPONSE_MESSAGE"]);
                    msgbox.ShowDialog(Window.GetWindow(this), false, false);
                    this.IsEnabled = true;
                    //隐藏进度条
                    this.progressCycle.Close();
                }), sender, args);
            }
        }

        /// <summary>
        /// 业务开始执行处理
        /// </summary>
        /// <param name="sender">发起业务请求的对象</param>
        /// <param name="args">业务请求参数</param>
        [BusinessEventHandler("USER",
                              "BINDTBPP",
                              typeof(BusinessModuleExecuteEventArgs),
                              "业务模块开始执行")]
        public void USER_BINDTBPP_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            // Same start behaviour as QUERYINFO: disable input and show progress until an end or
            // error handler runs.
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(delegate(
                object obj,
                BusinessModuleExecuteEventArgs arg)
            {
                //显示加载提示
                this.IsEnabled = false;
                //显示进度条
                this.progressCycle.Show();
            }), sender, args);
        }

        #endregion

        #region 购买次数业务回调函数

        /// <summary>
        /// 业务开始执行处理
        /// </summary>
        /// <param name="sender">发起业务请求的对象</param>
        /// <param name="args">业务请求参数</param>
        [BusinessEventHandler("USER",
                              "BUYTBCOUNT",
                              typeof(BusinessModuleExecuteEventArgs),
                              "业务模块开始执行")]
        public void USER_BUYTBCOUNT_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            // Not filtered by executor, so any BUYTBCOUNT request disables this control, while
            // only its own request re-enables it.
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(delegate(
                object obj,
                BusinessModuleExecuteEventArgs arg)
            {
                //显示加载提示
                this.IsEnabled = false;
                //显示进度条
                this.progressCycle.Show();
            }), sender, args);
        }

        /// <summary>
        /// 业务完毕处理
        /// </summary>
        /// <param name="sender">发起业务请求的对象</param>
        /// <param name="args">业务请求参数</param>
        [BusinessEventHandler("USER",
                              "BUYTBCOUNT",
                              typeof(BusinessModuleExecutedEventArgs),
                              "业务模块执行结束")]
        public void USER_BUYTBCOUNT_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // Requests started by other callers are ignored here; the success check happens later,
            // inside the queued delegate.
            if (args.CurrentExecutor == this)
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(
                    object obj,
                    BusinessModuleExecutedEventArgs arg)
                {
                    if (arg.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
                    {
                        helper.showMsg("成功提示", "您已经成功购买！", progressCycle, true);
                        this.IsEnabled = true;
                        // After a purchase the caption and displayed count are set locally without
                        // a new query, so the next click takes the bind branch; the count box
                        // shows the literal "1".
                        visualStateButtonTaoBaoChangeConfirm.Content = "立即绑定";
                        visualStateTextBoxTaoBaoChgTime.Text = "1";
                    }
                    else
                    {
                        //操作失败原因
                        helper.showMsg("失败提示", string.Format("购买失败,原因:{0}",
                        arg.Results["USER_BUYBUNTBPP_RESPONSE_MESSAGE"]), progressCycle);
                        this.IsEnabled = true;
                        // The Taobao button is re-enabled explicitly, because bindInfo leaves its
                        // IsEnabled unchanged when the count is zero.
                        visualStateButtonTaoBaoChangeConfirm.IsEnabled = true;
                    }

                }), sender, args);
            }
        }

        /// <summary>
        /// 业务错误处理
        /// </summary>
        /// <param name="sender">发起业务请求的对象</param>
        /// <param name="args">业务请求参数</param>
        [BusinessEventHandler("USER",
                              "BUYTBCOUNT",
                              typeof(BusinessExceptionEventArgs),
                              "业务模块执行错误")]
        public void USER_BUYTBCOUNT_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // A purchase exception shows the exception message through the helper, then makes both
            // the button and the control usable again.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(delegate(
                object obj,
                BusinessExceptionEventArgs arg)
            {
                //提示异常
                helper.showMsg("异常提示", string.Format("购买失败,原因:{0}",
                arg.TraceException.Message), progressCycle);
                this.visualStateButtonTaoBaoChangeConfirm.IsEnabled = true;
                this.IsEnabled = true;
            }), sender, args);
        }
        #endregion
        #endregion


        /// <summary>
        /// 绑定相应值
        /// </summary>
        /// <param name="taobaoname">淘宝name</param>
        /// <param name="paipainame">拍拍name</param>
        /// <param name="tbcount">淘宝绑定次数</param>
        /// <param name="ppcount">拍拍绑定次数</param>
        private void bindInfo(string taobaoname, string paipainame, int tbcount, int ppcount)
        {
            // All four boxes are set through OrigialText rather than Text.
            this.visualStateTextBoxTaoBao.OrigialText = taobaoname;
            this.visualStateTextBoxPaiPai.OrigialText = paipainame;
            this.visualStateTextBoxTaoBaoChgTime.OrigialText = tbcount.ToString();
            this.visualStateTextBoxPaiPaiChgTime.OrigialText = ppcount.ToString();

            // Example: tbcount 2 gives "立即换绑" and enables the button; tbcount 0 gives "购 买" and
            // leaves IsEnabled as it was.
            if (tbcount > 0)
            {
                visualStateButtonTaoBaoChangeConfirm.Content = "立即换绑";
                visualStateButtonTaoBaoChangeConfirm.IsEnabled = true;
            }
            else
            {
                visualStateButtonTaoBaoChangeConfirm.Content = "购 买";
            }
            // The Paipai button is enabled only while its count is above zero, with no purchase
            // fallback; no click handler for it appears in this class.
            if (ppcount > 0)
            {
                visualStateButtonPaiPaiChangeConfirm.IsEnabled = true;
            }
            else
            {
                visualStateButtonPaiPaiChangeConfirm.IsEnabled = false;
            }
        }

        /// <summary>
        /// The first display uses the user cached in CurrentContext, with no server query; later
        /// updates arrive through QUERYINFO.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            bindInfo(BusinessEngine.Default.CurrentContext.User.TaobaoName,
                     BusinessEngine.Default.CurrentContext.User.PaipaiName,
                     BusinessEngine.Default.CurrentContext.User.TbCount,
                     BusinessEngine.Default.CurrentContext.User.PpCount);
        }

        #region 销毁注册

        /// <summary>
        /// Detaches every handler attached in the constructor; the owner calls it when the control
        /// is discarded, or the engine's events keep reaching this instance.
        /// </summary>
        public void DeatchHandlers()
        {

            BusinessEngine.Default.AutoDetachHandler(this);

        }
        #endregion
    }
}
