/*
 * Shows a rotating brand advertisement. On load it asks the business engine to run the
 * SHOP/HOTBRAND module, and the executed handler fills BrandItems with each brand paired with an
 * image built from its URL. Every change to BrandItems rebuilds a row of numbered buttons whose
 * clicks set CurrentIndex, and each change of CurrentIndex puts the matching image into
 * imageTarget. A background thread advances CurrentIndex about every three seconds, running each
 * step on the UI thread between two transition storyboards. The _Running flag is shared between
 * that thread and the Loaded/Unloaded handlers, which stop and restart the rotation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using FennoNex.Material.ServiceDataContract.Wares;
using System.Collections.ObjectModel;
using FennoNex.Material.DomainModule.Wares;
using System.Windows.Media;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// ImageAdControl.xaml 的交互逻辑
    /// </summary>
    public partial class ImageAdControl : UserControl, IBusinessEventHandler
    {
        #region BrandItems 属性

        /// <summary>
        /// The change callback only runs when a new collection is assigned through this key, and it
        /// is what attaches the CollectionChanged handler that keeps the button row in step with
        /// the items.
        /// </summary>
        public static readonly DependencyPropertyKey BrandItemsPropertyKey =
            DependencyProperty.RegisterReadOnly(
                "BrandItems",
                typeof(ObservableCollection<KeyValuePair<BrandRecommandInfo, ImageSource>>),
                typeof(ImageAdControl),
                new PropertyMetadata(new ObservableCollection<KeyValuePair<BrandRecommandInfo, ImageSource>>(),
                    (obj, args) =>
                    {
                        if (obj is ImageAdControl)
                        {
                            ImageAdControl temp = obj as ImageAdControl;
                            //绑定发生变化
                            if (args.NewValue != null && args.NewValue is ObservableCollection<KeyValuePair<BrandRecommandInfo, ImageSource>>)
                            {
                                (args.NewValue as ObservableCollection<KeyValuePair<BrandRecommandInfo, ImageSource>>).CollectionChanged += (a, b) =>
                                    {
                                        // The whole row is rebuilt on every collection change, so
                                        // clearing and then adding three items rebuilds it four
                                        // times, ending with buttons "1", "2", "3" tagged 0, 1, 2.
                                        temp.stackPanelButtons.Children.Clear();
                                        int i = 0;
                                        foreach (KeyValuePair<BrandRecommandInfo, ImageSource> item in args.NewValue as ObservableCollection<KeyValuePair<BrandRecommandInfo, ImageSource>>)
                                        {
                                            VisualStateButton btn1 = new VisualStateButton()
                                            {
                                                Content = i + 1,
                                                Tag = i,
                                                Width = 27.0,
                                                Margin = new Thickness(10, 0, 10, 0)
                                            };
                                            temp.stackPanelButtons.Children.Add(btn1);
                                            i++;
                                            btn1.Style = Application.Current.FindResource("四级文本切换按钮") as Style;
                                            // Clicking a button jumps straight to the image at its
                                            // Tag index; marking the event handled stops it
                                            // routing further up the tree.
                                            btn1.Click += (c, d) =>
                                                {
                                                    if (c is VisualStateButton && (c as VisualStateButton).Tag is int)
                                                    {
                                                        temp.CurrentIndex = (int)(c as VisualStateButton).Tag;
                                                    }
                                                    d.Handled = true;
                                                };
                                        }
                                    };
                            }
                        }
                    })
                );
        /// <summary>
        /// Public read-only identifier taken from the key; the constructor writes the value through
        /// BrandItemsPropertyKey.
        /// </summary>
        public static readonly DependencyProperty BrandItemsProperty =
            BrandItemsPropertyKey.DependencyProperty;

        public ObservableCollection<KeyValuePair<BrandRecommandInfo, ImageSource>> BrandItems
        {
            get { return GetValue(BrandItemsProperty) as ObservableCollection<KeyValuePair<BrandRecommandInfo, ImageSource>>; }
            set { SetValue(BrandItemsProperty, value); }
        }
        #endregion

        #region 线程
        /// <summary>
        /// Worker thread running PlayImage; Loaded replaces it once it has finished.
        /// </summary>
        private Thread _InnerThread = null;

        /// <summary>
        /// Volatile because the UI thread writes it in Loaded/Unloaded while the worker thread
        /// reads it in its loop.
        /// </summary>
        private volatile bool _Running;
        private DateTime _LastSwitch;
        /// <summary>
        /// Minimum time in milliseconds between the end of one switch and the start of the next.
        /// </summary>
        private int _Interval;
        #endregion

        #region CurrentIndex
        /// <summary>
        /// Default -1 means no image is selected.
        /// </summary>
        public static DependencyProperty CurrentIndexProperty =
            DependencyProperty.Register("CurrentIndex",
                typeof(int),
                typeof(ImageAdControl),
                new PropertyMetadata(-1,
                (a, b) =>
                {
                    if (a is ImageAdControl)
                    {
                        ImageAdControl temp = a as ImageAdControl;
                        if (b.NewValue != null && b.NewValue is int)
                        {
                            int index = (int)b.NewValue;
                            // An index outside 0..Count-1 leaves the current image unchanged, and
                            // an item whose image failed to load sets a null Source.
                            if (index >= 0 && temp.BrandItems.Count > index)
                            {
                                try
                                {
                                    temp.imageTarget.Source = temp.BrandItems[index].Value;
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                }));
        /// <summary>
        /// The value is read in UserControl_Loaded to build the request's MType.
        /// </summary>
        public static DependencyProperty ShopItemClassProperty =
            DependencyProperty.Register("ShopItemClass",
                typeof(int),
                typeof(ImageAdControl),
                new PropertyMetadata(0,
                (a, b) =>
                {
                    if (a is ImageAdControl)
                    {
                        ImageAdControl temp = a as ImageAdControl;
                        if (b.NewValue != null && b.NewValue is int)
                        {
                            int s = (int)b.NewValue;
                        }
                    }
                }));
        public int CurrentIndex
        {
            get { return (int)GetValue(CurrentIndexProperty); }
            set { SetValue(CurrentIndexProperty, value); }
        }
        public int ShopItemClass
        {
            get { return (int)GetValue(ShopItemClassProperty); }
            set { SetValue(ShopItemClassProperty, value); }
        }
        #endregion

        /// <summary>
        /// 进入分割
        /// </summary>
        private Storyboard switchStart
        {
            get { return Resources["进入分割"] as Storyboard; }
        }
        /// <summary>
        /// 退出分割
        /// </summary>
        private Storyboard switchEnd
        {
            get { return Resources["退出分割"] as Storyboard; }
        }


        public ImageAdControl()
            : base()
        {
            this.InitializeComponent();

            // Assigning a fresh collection here makes the BrandItems change callback fire, which
            // attaches the CollectionChanged handler; the default metadata value never gets that
            // handler.
            this.SetValue(BrandItemsPropertyKey, new ObservableCollection<KeyValuePair<BrandRecommandInfo, ImageSource>>());

            //把当前窗体添加到监听队列中，监听业务模块的执行
            BusinessEngine.Default.AutoAttachHandler(this);

            //初始化线程
            _InnerThread = new Thread(new ThreadStart(PlayImage));
            _InnerThread.IsBackground = true;
            // Clearing the flag ends the PlayImage loop at its next check, which can be up to one
            // full switch cycle later.
            this.Unloaded += (s, e) => { _Running = false; };
            _Running = true;
            // MinValue makes the first loop pass switch immediately.
            _LastSwitch = DateTime.MinValue;
            _Interval = 3000;
            //启动线程
            _InnerThread.Start();
        }
        private delegate void InnerSwitch();
        private void PlayImage()
        {
            while (_Running)
            {
                // Each pass that switches plays the start storyboard, waits 500 ms, changes the
                // index, plays the end storyboard and waits another 500 ms. Dispatcher.Invoke
                // blocks, so each UI step finishes before the thread sleeps.
                if ((DateTime.Now - _LastSwitch).TotalMilliseconds >= _Interval)
                {
                    this.Dispatcher.Invoke(new InnerSwitch(() =>
                        {
                            switchStart.Begin();
                        }));
                    Thread.Sleep(500);

                    this.Dispatcher.Invoke(new InnerSwitch(() =>
                        {
                            if (BrandItems.Count == 0)
                            {
                                CurrentIndex = -1;
                            }
                            else
                            {
                                // With three items the index goes -1→0→1→2 and then to 3, which
                                // the CurrentIndex callback ignores as out of range, before it is
                                // reset to 0.
                                CurrentIndex++;
                                if (CurrentIndex == BrandItems.Count)
                                {
                                    CurrentIndex = 0;
                                }
                            }
                        }));

                    this.Dispatcher.Invoke(new InnerSwitch(() =>
                        {
                            switchEnd.Begin();
                        }));
                    Thread.Sleep(500);

                    // The interval is timed from the end of the transition, so switches are spaced
                    // by at least 3000 ms plus the 1000 ms of transition, and up to 200 ms more
                    // from polling.
                    _LastSwitch = DateTime.Now;
                }
                // Polling delay while waiting for the interval to elapse.
                Thread.Sleep(200);
            }
        }

        /// <summary>
        /// Counterpart of the AutoAttachHandler call in the constructor.
        /// </summary>
        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        /// <summary>
        /// A new thread is started only if the old one has exited. If Unloaded cleared the flag but
        /// the old thread is still sleeping, setting the flag again lets that same thread carry on.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!_Running)
            {
                _Running = true;
                if (!_InnerThread.IsAlive)
                {
                    _InnerThread = new Thread(new ThreadStart(PlayImage));
                    _InnerThread.IsBackground = true;
                    _InnerThread.Start();
                }
            }
            QueryBrandRecommandInfoListRequest request = new QueryBrandRecommandInfoListRequest();
            // The module type is offset from ShopItemClass; for example, ShopItemClass 3 gives
            // MType 15.
            request.MType = this.ShopItemClass + 12;
            request.PageNo = 1;
            request.PageSize = 100;
            request.Token = BusinessEngine.Default.CurrentContext.Token;
            request.UserName = BusinessEngine.Default.CurrentContext.UserName;
            Dictionary<string, object> paras = new Dictionary<string, object>();
            paras.Add("Request", request);
            // Passing this as the executor lets the three handlers below pick out events from
            // their own request by comparing CurrentExecutor.
            BusinessEngine.Default.Execute("SHOP", "HOTBRAND", paras, this);
        }

        [BusinessEventHandler("SHOP", "HOTBRAND", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SHOP_HOTBRAND_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // BeginInvoke moves the UI changes onto the dispatcher thread. Events from executions
            // started by any other executor are ignored.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    //控制UI控件状态
                    this.IsEnabled = true;
                    //关闭进度条
                    this.progressCycle.Close();
                }
            }), sender, args);
        }

        [BusinessEventHandler("SHOP", "HOTBRAND", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SHOP_HOTBRAND_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    // The list is copied, then BrandItems is cleared; that clear also empties the
                    // button row through CollectionChanged.
                    QueryBrandRecommandInfoListResponse response = arg.Results["Response"] as QueryBrandRecommandInfoListResponse;
                    ObservableCollection<BrandRecommandInfo> brands = new ObservableCollection<BrandRecommandInfo>(response.BrandRecommandInfoList);
                    BrandItems.Clear();
                    ImageSource image;
                    foreach (BrandRecommandInfo item in brands)
                    {
                        try
                        {
                            // A URL that cannot be converted yields a null image, but the brand is
                            // still added, so the button numbers stay aligned with the response
                            // list.
                            image = new ImageSourceConverter().ConvertFromString(item.ImageUrl) as ImageSource;
                        }
                        catch (Exception)
                        {
                            image = null;
                        }
                        BrandItems.Add(new KeyValuePair<BrandRecommandInfo, ImageSource>(item, image));
                    }
                    //控制UI控件状态
                    this.IsEnabled = true;
                    //关闭进度条
                    this.progressCycle.Close();
                }
            }), sender, args);
        }

        [BusinessEventHandler("SHOP", "HOTBRAND", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SHOP_HOTBRAND_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            // Disables the control and shows the progress indicator while the request runs; the
            // executed and exception handlers above undo both.
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    //控制UI控件状态
                    this.IsEnabled = false;
                    //打开进度条
                    this.progressCycle.Show();
                }
            }), sender, args);
        }
    }
}
