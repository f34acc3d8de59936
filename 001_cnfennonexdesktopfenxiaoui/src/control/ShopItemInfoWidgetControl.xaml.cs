/*
 * WPF widget that represents one shop item and ties its enabled state to the shared business
 * engine. Setting ShopItemWId asks the engine to run the SHOP module's item query with this widget
 * as executor. The constructor registers the attributed handlers, which react to that query's
 * start, end and failure, and the widget disables itself while its own query runs. The navigate
 * button opens a detail dialog when AllowOpenDetail is true, and DeatchHandlers removes the engine
 * registration.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FennoNex.Material.DomainModule.Wares;
using cn.fennonex.desktop.fenxiao.service.utils;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using cn.fennonex.desktop.fenxiao.ui.control;
using Top.Api;
using Top.Api.Util;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// ShopItemInfoWidgetControl.xaml 的交互逻辑
    /// </summary>
    public partial class ShopItemInfoWidgetControl : UserControl, IBusinessEventHandler
    {
        public ImageSourceConverter _InnerImageSourceConverter = new ImageSourceConverter();

        public string waresid
        {
            get;
            set;
        }

        public WaresSummaryInfo waresinfo { get; set; }

        public static DependencyProperty AllowOpenDetailProperty;
        //允许打开详细信息，是否弹出详细信息对话框

        public bool AllowOpenDetail
        {
            get { return (bool)GetValue(AllowOpenDetailProperty); }
            set
            {
                SetValue(AllowOpenDetailProperty, value);
            }
        }

        /// <summary>
        /// Backing delegate for ShopItemNavigate; the explicit add and remove accessors only
        /// combine subscribers into it and remove them from it.
        /// </summary>
        private EventHandler<ShopItemNavigateEventArgs> _ShopItemNavigate;

        public event EventHandler<ShopItemNavigateEventArgs> ShopItemNavigate
        {
            add
            {
                _ShopItemNavigate += value;
            }
            remove
            {
                _ShopItemNavigate -= value;
            }
        }
        protected virtual void OnShopItemNavigate()
        {
            // Raised only when an item summary is set and at least one subscriber is attached.
            if (waresinfo != null && _ShopItemNavigate != null)
            {
                _ShopItemNavigate(this, new ShopItemNavigateEventArgs(waresinfo));
            }
        }
        //业务定义信息区域
        public static DependencyProperty ShopItemWIdProperty;
        static ShopItemInfoWidgetControl()
        {
            // AllowOpenDetail defaults to true, so the detail dialog opens unless a host turns it
            // off; ShopItemWId defaults to null, which sends no query.
            AllowOpenDetailProperty = DependencyProperty.Register("AllowOpenDetail", typeof(bool), typeof(ShopItemInfoWidgetControl), new PropertyMetadata((bool)true, AllowOpenDetailPropertyValueChanged));

            ShopItemWIdProperty = DependencyProperty.Register("ShopItemWId", typeof(string), typeof(ShopItemInfoWidgetControl), new PropertyMetadata(null, ShopItemWIdPropertyValueChanged));
        }

        private static void AllowOpenDetailPropertyValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is ShopItemInfoWidgetControl)
            {
                var widget = obj as ShopItemInfoWidgetControl;

                if (args.NewValue != null && args.NewValue is bool)
                {
                    bool isOpenDetail = (bool)args.NewValue;
                }
            }
        }

        //业务处理逻辑区域
        public ShopItemInfoWidgetControl()
        {
            this.InitializeComponent();
            //注册自动处理方法
            BusinessEngine.Default.AutoAttachHandler(this);
        }
        /// <summary>
        /// 图片说明：打开详细描述
        /// </summary>
        private void visualStateButtonNavigate_Click(object sender, RoutedEventArgs e)
        {
            // The dialog receives the plain waresid property, not the ShopItemWId dependency
            // property.
            if (AllowOpenDetail)
            {
                ShopItemInformationDialog dialog = new ShopItemInformationDialog();
                dialog.ShopItemWId = waresid;
                dialog.Show();
            }
        }

        public string ShopItemWId
        {
            get
            {
                return GetValue(ShopItemWIdProperty) as string;
            }
            set
            {
                SetValue(ShopItemWIdProperty, value);
            }
        }

        private static void ShopItemWIdPropertyValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is ShopItemInfoWidgetControl)
            {
                var widget = obj as ShopItemInfoWidgetControl;

                // Setting the id back to null sends no query. WPF calls this callback only when
                // the value actually changes, so assigning the same id again does not query again.
                if (args.NewValue != null && args.NewValue is string)
                {
                    string itemWid = args.NewValue as string;
                    Dictionary<string, object> args2 = new Dictionary<string, object>();
                    args2.Add(WaresParameterNames.ITEM_ID, itemWid);
                    // The widget is passed as executor so the handlers below can recognise the
                    // events that belong to its own query.
                    args2.Add(WaresParameterNames.QUERY_TYPE, 1);
                    BusinessEngine.Default.Execute(ModuleNames.SHOP, FunctionNames.ItemQueryFunctionName, args2, widget);
                }
            }
        }


        [BusinessEventHandler("SHOP", "QUERY", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SHOP_QUERY_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // BeginInvoke queues the work on the control's dispatcher, because WPF lets IsEnabled
            // change only on the thread that owns the control. The executor check ignores failures
            // of queries started by other widgets.
            Dispatcher.BeginInvoke(new BusinessExceptionDelegate(delegate(object obj, BusinessExceptionEventArgs arg)
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = true;
                }
            }), sender, args);
        }


        [BusinessEventHandler("SHOP", "QUERY", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SHOP_QUERY_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // Both outcomes re-enable the widget in the same way, so a failed query does not leave
            // it disabled.
            if (args.Result.Equals(BusinessModuleExecuteResult.Success))
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(object obj, BusinessModuleExecutedEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.IsEnabled = true;
                    }
                }), sender, args);
            }
            else
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(object obj, BusinessModuleExecutedEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.IsEnabled = true;
                    }
                }), sender, args);
            }
        }


        [BusinessEventHandler("SHOP", "QUERY", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SHOP_QUERY_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            // Disables the widget while its own query runs; the executed or exception handler
            // turns it back on.
            Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(delegate(object obj, BusinessModuleExecuteEventArgs arg)
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                }
            }), sender, args);
        }



        /// <summary>
        /// 业务处理过程中接触掉事件处理程序绑定
        /// </summary>
        public void DeatchHandlers()
        {
            // Reverses the AutoAttachHandler call made in the constructor.
            BusinessEngine.Default.AutoDetachHandler(this);
        }
    }
}
