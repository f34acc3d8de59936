/*
 * Loads a list of recommended brands through the business engine's "SHOP"/"HOTBRAND" module when
 * the control is loaded, and shows each brand as an item in a wrap panel. The request is built
 * from BrandClass and the current login context, and this control is passed as the executor. The
 * engine then calls back the three attributed handlers for start, finish and error. Each handler
 * queues its work onto the UI dispatcher and acts only when the event belongs to this instance's
 * own request. Item navigation is re-raised as this control's BrandItemNavigated event, and
 * DeatchHandlers undoes the engine registration made in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.business;
using System.Collections.ObjectModel;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using FennoNex.Material.ServiceDataContract.Wares;
using FennoNex.Material.DomainModule.Wares;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// RecommendBrandControl.xaml 的交互逻辑
    /// </summary>
    public partial class RecommendBrandControl : UserControl, IBusinessEventHandler
    {
        public RecommendBrandControl()
        {
            // Registering here lets the engine find the BusinessEventHandler-attributed methods
            // below; DeatchHandlers is the matching unregistration.
            InitializeComponent();   
            //手动开启自动业务事件注册
            BusinessEngine.Default.AutoAttachHandler(this);
        }

        [BusinessEventHandler("SHOP", "HOTBRAND", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SHOP_HOTBRAND_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // BeginInvoke runs the lambda on the control's dispatcher thread, so IsEnabled and the
            // progress indicator are only touched there.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                // Every registered control gets SHOP/HOTBRAND events, so this check keeps other
                // instances' requests from changing this control's state.
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = true;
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
                    // The module returns its result under the "RESPONSE" key, matching the
                    // "REQUEST" key used when the call is made.
                    QueryBrandRecommandInfoListResponse resp = arg.Results["RESPONSE"] as QueryBrandRecommandInfoListResponse;
                    // Clearing first makes each completed request replace the previous brand items
                    // instead of appending to them.
                    this.wrapBrandsPanel.Children.Clear();
                    foreach(BrandRecommandInfo info in new ObservableCollection<BrandRecommandInfo>(resp.BrandRecommandInfoList))
                    {
                        RecommendBrandItemControl itemControl = new RecommendBrandItemControl();
                        itemControl.ShopBrand = info;
                        // Forwards the item's navigation so that outside code subscribes only to
                        // this control, which becomes the sender.
                        itemControl.BrandItemNavigated += (tar, tarArg) =>
                        {
                            this.OnBrandItemNavigated(tarArg);
                        };
                        this.wrapBrandsPanel.Children.Add(itemControl);
                    }
                    // Undoes the disable and progress display set by the start handler, as the
                    // error handler also does.
                    this.IsEnabled = true;
                    this.progressCycle.Close();
                }
            }), sender, args);
        }

        [BusinessEventHandler("SHOP", "HOTBRAND", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SHOP_HOTBRAND_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    // The control stays disabled while the request runs, until the finished or
                    // error handler re-enables it.
                    this.IsEnabled = false;
                    this.progressCycle.Show();
                }
            }), sender, args);
        }

        /// <summary>
        /// 控制界面进来 
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            //初始化时候调用执行业务模块
            QueryBrandRecommandInfoListRequest req = new QueryBrandRecommandInfoListRequest();
            // Only page 1 with a page size of 100 is requested, using BrandClass as the brand
            // category.
            req.MType = BrandClass;
            req.PageNo = 1;
            req.PageSize = 100;
            req.Token = BusinessEngine.Default.CurrentContext.Token;
            req.UserName = BusinessEngine.Default.CurrentContext.UserName;
            Dictionary<string, object> paramsDic = new Dictionary<string, object>();
            paramsDic.Add("REQUEST", req);
            // Passing this as the executor is what the CurrentExecutor checks in the three
            // handlers compare against.
            BusinessEngine.Default.Execute("SHOP", "HOTBRAND", paramsDic, this);
        }

        /// <summary>
        /// BrandClass defaults to 6 and is read only when the request is built in
        /// UserControl_Loaded.
        /// </summary>
        public static DependencyProperty BrandClassProperty = DependencyProperty.Register("BrandClass", typeof(int), typeof(RecommendBrandControl), new PropertyMetadata(6,
           (DependencyObject obj, DependencyPropertyChangedEventArgs args) =>
           {
               if (obj is RecommendBrandControl)
               {
                   RecommendBrandControl ownerControl = obj as RecommendBrandControl;
                   if (args.NewValue != null && args.NewValue is int)
                   {
                       int brandClass = (int)args.NewValue;
                       
                   }
               }
           }));

        public int BrandClass
        {
            get { return (int)this.GetValue(BrandClassProperty); }
            set { this.SetValue(BrandClassProperty, value); }
        }

        public event EventHandler<BrandItemNavigateEventArgs> BrandItemNavigated;


        protected virtual void OnBrandItemNavigated(BrandItemNavigateEventArgs arg)
        {
            if (this.BrandItemNavigated != null) { this.BrandItemNavigated(this, arg); }
        }

        /// <summary>
        /// Removes the engine registration made in the constructor so the engine no longer calls
        /// this control.
        /// </summary>
        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }
    }
}
