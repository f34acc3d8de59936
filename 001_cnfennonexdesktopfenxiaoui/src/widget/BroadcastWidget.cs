/*
 * Notice-broadcast widget that polls the business engine for the user's notice list on a
 * background thread and rebuilds its item list from each response. The constructor registers this
 * instance's attributed handlers with BusinessEngine.Default and prepares the polling thread, but
 * only UserControl_Loaded starts it. The three SOFT/NOTICE handlers run on the UI thread through
 * Dispatcher.BeginInvoke. The start handler sets _LatestPending and disables the widget, and the
 * exception and completion handlers clear it, so the poller sends no new request while one is in
 * flight. RefreshRate feeds _RefreshRate, the minimum gap in milliseconds between requests.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace cn.fennonex.desktop.fenxiao.ui.widget
{
    public partial class BroadcastWidget
        : cn.fennonex.desktop.fenxiao.service.business.IBusinessEventHandler
    {
        #region 私有成员

        /// <summary>
        /// Plain-field copy of RefreshRate, because the polling thread cannot call GetValue on the
        /// dependency object from outside the UI thread.
        /// </summary>
        private int _RefreshRate;
        /// <summary>
        /// Time the last request was issued; MinValue at start means the first loop pass polls at
        /// once.
        /// </summary>
        private DateTime _LatestStamp;
        /// <summary>
        /// True from the engine's start event to its completion or exception event; written on the
        /// UI thread and read by the poller.
        /// </summary>
        private bool _LatestPending;
        private System.Threading.Thread _BroadcastInnerThread;

        #endregion

        #region 依赖属性

        /// <summary>
        /// 提供 RefreshRate 依赖属性的定义（支持动画、样式、绑定、验证）
        /// </summary>
        public static DependencyProperty RefreshRateProperty =
            DependencyProperty.Register("RefreshRate", typeof(int), typeof(BroadcastWidget), new PropertyMetadata(20000, RefreshRateChangedCallback));

        /// <summary>
        /// RefreshRate 依赖属性的本地访问器
        /// </summary>
        public int RefreshRate
        {
            get { return (int)GetValue(BroadcastWidget.RefreshRateProperty); }
            set { SetValue(BroadcastWidget.RefreshRateProperty, value); }
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// 实例"广播通知"部件
        /// </summary>
        public BroadcastWidget()
        {
            InitializeComponent();

            // 自动装入业务模块绑定
            cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.AutoAttachHandler(this);

            // At this point this is normally the default of 20000 ms (20 s); later changes reach
            // the field through RefreshRateChangedCallback.
            _RefreshRate = RefreshRate;
            _LatestStamp = System.DateTime.MinValue;
            _LatestPending = false;

            // Marked as a background thread so this endless loop does not keep the process alive
            // on exit.
            _BroadcastInnerThread = new System.Threading.Thread(RefreshBroadcast);
            _BroadcastInnerThread.IsBackground = true;
        }

        #endregion

        #region 其他操作

        /// <summary>
        /// 刷新广播内容
        /// </summary>
        private void RefreshBroadcast()
        {
            while (true)
            {
                // Example with 20000 ms: after a request stamped at time t, the next one goes out
                // at the first check at or after t+20 s, and only if the previous request has
                // finished. Because the loop checks every 200 ms, the real gap can be up to 200 ms
                // longer.
                if ((DateTime.Now - _LatestStamp).TotalMilliseconds >= _RefreshRate && !_LatestPending)
                {
                    var request = new FennoNex.Material.ServiceDataContract.User.GetNoticeListRequest()
                    {
                        Token = cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.Token,
                        UserName = cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.UserName
                    };

                    var parameters = new Dictionary<string, object>()
                    {
                        { "request", request }
                    };

                    // Passing this as the executor lets the completion handler tell its own
                    // results apart from NOTICE requests made by other callers.
                    service.business.BusinessEngine.Default.Execute("SOFT", "NOTICE", parameters, this);

                    // The stamp is taken after Execute returns, so the interval counts from the
                    // end of that call.
                    _LatestStamp = DateTime.Now;
                }

                System.Threading.Thread.Sleep(200);
            };
        }

        /// <summary>
        /// 当前部件装载时处理
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Polling starts only once the control is loaded, not at construction.
            _BroadcastInnerThread.Start();
        }

        #endregion

        #region IBusinessEventHandler 成员、

        #region SOFT_NOTICE_ExceptionHandler

        /// <summary>
        /// 捕获 SOFT::NOTICE 异常错误信息
        /// </summary>
        [cn.fennonex.desktop.fenxiao.service.business.BusinessEventHandlerAttribute("SOFT", "NOTICE", typeof(cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SOFT_NOTICE_ExceptionHandler(object sender, cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionEventArgs args)
        {
            // Pending state is cleared without checking the executor, so a failure of any
            // SOFT/NOTICE request re-enables the widget and frees the poller.
            Dispatcher.BeginInvoke(
                new cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionDelegate(
                    (obj, arg) =>
                    {
                        _LatestPending = false;
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                ),
                new object[] { sender, args }
            );
        }

        #endregion

        #region SOFT_NOTICE_ExecutedHandler

        /// <summary>
        /// 捕获 SOFT::NOTICE 执行结束事件信息
        /// </summary>
        [cn.fennonex.desktop.fenxiao.service.business.BusinessEventHandlerAttribute("SOFT", "NOTICE", typeof(cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SOFT_NOTICE_ExecutedHandler(object sender, cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedEventArgs args)
        {
            Dispatcher.BeginInvoke(
                new cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedDelegate(
                    (obj, arg) =>
                    {
                        // Completions of other callers' requests are ignored entirely and leave
                        // the pending flag as it is.
                        if (arg.CurrentExecutor == this)
                        {
                            _LatestPending = false;
                            this.IsEnabled = true;

                            progressCycle.Close();
                            // 处理成功的业务
                            var response = (arg.Results != null && arg.Results.ContainsKey("response") ? arg.Results["response"] : null) as FennoNex.Material.ServiceDataContract.User.GetNoticeListResponse;
                            if (response == null)
                                return;

                            // The list is rebuilt from scratch on each response, so it shows only
                            // the latest set of notices.
                            stackPanelNotices.Children.Clear();

                            foreach (var notice in response.NoticeInfo)
                            {
                                var item = new cn.fennonex.desktop.fenxiao.ui.control.BroadcastItemControl();
                                item.NoticeContent = notice.Content;
                                // FindResource throws if the key is absent, and the as cast gives
                                // null if the resource is not a SolidColorBrush.
                                item.HLightForeground = Application.Current.FindResource("Image_HLightForeground") as SolidColorBrush;
                                item.NoticeUrl = notice.UrlAdr;

                                item.visualStateButtonOpenUrl.Visibility = System.Windows.Visibility.Visible;
                                item.visualStateButtonOpenUrl.Visibility = System.Windows.Visibility.Visible;

                                this.stackPanelNotices.Children.Add(item);
                            }
                        }
                    }
                ),
                new object[] { sender, args }
            );
        }
        #endregion

        #region SOFT_NOTICE_ExecuteHandler

        /// <summary>
        /// 捕获 SOFT::NOTICE 执行事件信息
        /// </summary>
        [cn.fennonex.desktop.fenxiao.service.business.BusinessEventHandlerAttribute("SOFT", "NOTICE", typeof(cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SOFT_NOTICE_ExecuteHandler(object sender, cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteEventArgs args)
        {
            Dispatcher.BeginInvoke(
                new cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteDelegate(
                    (obj, arg) =>
                    {
                        // Pending is set when the engine reports the start, not when the poller
                        // calls Execute; the stamp prevents repeats in between.
                        _LatestPending = true;
                        this.IsEnabled = false;

                        progressCycle.Show();
                    }
                ),
                new object[] { sender, args }
            );
        }

        #endregion

        #region 系统业务事件处理程序 绑定/解除绑定
        /// <summary>
        /// 当窗口发生变化时调用
        /// </summary>
        public void DeatchHandlers()
        {
            // Removes the handlers registered in the constructor; nothing here stops the polling
            // thread.
            cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.AutoDetachHandler(this);
        }
        #endregion

        #endregion

        #region RefreshRateChangedCallback

        /// <summary>
        /// RefreshRate 依赖属性的值变更时调用的回调函数（若要停止属性系统进一步处理操作，可考虑抛出 ArgumentException）
        /// </summary>
        private static void RefreshRateChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is BroadcastWidget)
            {
                BroadcastWidget @base = obj as BroadcastWidget;

                // The is int check guards the unboxing; the poller uses the new value at its next
                // 200 ms check.
                if (args.NewValue != null && args.NewValue is int)
                {
                    @base._RefreshRate = (int)args.NewValue;
                }
            }
        }

        #endregion
    }
}
