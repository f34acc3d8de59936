/*
 * Button control that stands for one business module, a UserControl held in ModuleControl. A click
 * goes to OnActived, which acts only when ActivedEvent has subscribers: it first resets the module
 * if it is a HotStuffControl, then raises the event with the module so a host can show it. Changes
 * to ImageSource are copied into the inner image, while Module, Description and IsDefault only
 * hold values for bindings and styles.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    [ContentProperty("ModuleControl")]
    public partial class BusinessModuleButton
    {
        /// <summary>
        /// 业务模块激活事件参数（对应前端业务模块的CLR包装类型）
        /// </summary>
        public class BusinessModuleActivedEventArgs
            : EventArgs
        {
            /// <summary>
            /// 实例化BusinessModuleActivedEventArgs
            /// 业务模块激活事件参数（对应前端业务模块的CLR包装类型）
            /// </summary>
            public BusinessModuleActivedEventArgs(UserControl module)
            {
                this.BusinessModule = module;
            }

            /// <summary>
            /// 获取业务模块激活的CLR包装
            /// </summary>
            public UserControl BusinessModule
            {
                get;
                private set;
            }
        }

        /// <summary>
        /// 提供业务模块 ModuleControl 依赖属性的定义（可接受数据绑定、数据验证、样式和动画等）
        /// </summary>
        public static DependencyProperty ModuleControlProperty =
            DependencyProperty.Register("ModuleControl", typeof(UserControl), typeof(BusinessModuleButton), new PropertyMetadata(null, BusinessModuleChangedCallback));

        /// <summary>
        /// 提供业务模块 Module 依赖属性的定义（可接受数据绑定、数据验证、样式和动画等）
        /// </summary>
        public static DependencyProperty ModuleProperty =
            DependencyProperty.Register("Module", typeof(string), typeof(BusinessModuleButton), new PropertyMetadata(null));

        /// <summary>
        /// 提供业务模块 ImageSource 依赖属性的定义（可接受数据绑定、数据验证、样式和动画等）
        /// </summary>
        public static DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(BusinessModuleButton), new PropertyMetadata(null, ImageSourceChangedCallback));

        /// <summary>
        /// 提供业务模块 Description 依赖属性的定义（可接受数据绑定、数据验证、样式和动画等）
        /// </summary>
        public static DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(BusinessModuleButton), new PropertyMetadata(null));

        /// <summary>
        /// 提供业务模块 IsDefault 依赖属性的定义（可接受数据绑定、数据验证、样式和动画等）
        /// </summary>
        public static DependencyProperty IsDefaultProperty =
            DependencyProperty.Register("IsDefault", typeof(bool?), typeof(BusinessModuleButton), new PropertyMetadata(false));

        /// <summary>
        /// 提供业务模块 IsSelected 依赖属性的定义（可接受数据绑定、数据验证、样式和动画等）
        /// </summary>
        public static DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool?), typeof(BusinessModuleButton), new PropertyMetadata(false, IsSelectedChangedCallback));

        /// <summary>
        /// 实例化业务模块按钮
        /// </summary>
        public BusinessModuleButton()
        {
            // Builds the declared visual tree, including imageButton, which
            // ImageSourceChangedCallback writes to when ImageSource is set after construction.
            InitializeComponent();
        }

        /// <summary>
        /// 当引起业务模块激活的系统事件发生时触发
        /// </summary>
        public event EventHandler<BusinessModuleActivedEventArgs> ActivedEvent;

        /// <summary>
        /// 当程序按钮被激活时执行
        /// </summary>
        protected virtual void OnActived()
        {
            // With no subscribers nothing happens at all, not even the HotStuffControl reset
            // below.
            if (ActivedEvent != null)
            {
                // ResetModule runs before the event is raised, so subscribers receive the module
                // after the reset.
                if (this.ModuleControl is cn.fennonex.desktop.fenxiao.ui.control.module.HotStuffControl)
                {
                    (this.ModuleControl as cn.fennonex.desktop.fenxiao.ui.control.module.HotStuffControl).ResetModule();
                }
                // The args carry the current ModuleControl, which is null if no module was
                // assigned.
                ActivedEvent(this, new BusinessModuleActivedEventArgs(this.ModuleControl));
            }
        }

        /// <summary>
        /// ModuleControl 依赖属性的本地访问器
        /// </summary>
        public UserControl ModuleControl
        {
            // The as cast returns null when the stored value is null or not a UserControl.
            get { return this.GetValue(BusinessModuleButton.ModuleControlProperty) as UserControl; }
            set { this.SetValue(BusinessModuleButton.ModuleControlProperty, value); }
        }

        /// <summary>
        /// Module 依赖属性的本地访问器
        /// </summary>
        public string Module
        {
            get { return this.GetValue(BusinessModuleButton.ModuleProperty) as string; }
            set { this.SetValue(BusinessModuleButton.ModuleProperty, value); }
        }

        /// <summary>
        /// ImageSource 依赖属性的本地访问器
        /// </summary>
        public ImageSource ImageSource
        {
            get { return this.GetValue(BusinessModuleButton.ImageSourceProperty) as ImageSource; }
            set { this.SetValue(BusinessModuleButton.ImageSourceProperty, value); }
        }

        /// <summary>
        /// Description 依赖属性的本地访问器
        /// </summary>
        public string Description
        {
            get { return this.GetValue(BusinessModuleButton.DescriptionProperty) as string; }
            set { this.SetValue(BusinessModuleButton.DescriptionProperty, value); }
        }

        /// <summary>
        /// IsDefault 依赖属性的本地访问器
        /// </summary>
        public bool? IsDefault
        {
            // The property is registered as bool? with a default of false, so the getter returns
            // null only when null was stored explicitly.
            get { return this.GetValue(BusinessModuleButton.IsDefaultProperty) as bool?; }
            set { this.SetValue(BusinessModuleButton.IsDefaultProperty, value); }
        }

        /// <summary>
        /// IsSelected 依赖属性的本地访问器
        /// </summary>
        public bool? IsSelected
        {
            get { return this.GetValue(BusinessModuleButton.IsSelectedProperty) as bool?; }
            set { this.SetValue(BusinessModuleButton.IsSelectedProperty, value); }
        }

        /// <summary>
        /// 当前程序按钮点击事件接受者
        /// </summary>
        private void moduleButton_Click(object sender, RoutedEventArgs e)
        {
            // A click on the inner button only triggers OnActived, which decides whether anything
            // happens.
            OnActived();
        }

        #region ModuleControlChangedCallback

        /// <summary>
        /// ModuleControl 依赖属性的值变更时调用的回调函数（若要停止属性系统进一步处理操作，可考虑抛出 ArgumentException）
        /// </summary>
        private static void BusinessModuleChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is BusinessModuleButton)
            {
                BusinessModuleButton @base = obj as BusinessModuleButton;

                if (args.NewValue != null && args.NewValue is UserControl)
                {
                    UserControl module = args.NewValue as UserControl;
                }
            }
        }

        #endregion

        #region ImageSourceChangedCallback

        /// <summary>
        /// ImageSource 依赖属性的值变更时调用的回调函数（若要停止属性系统进一步处理操作，可考虑抛出 ArgumentException）
        /// </summary>
        private static void ImageSourceChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is BusinessModuleButton)
            {
                BusinessModuleButton @base = obj as BusinessModuleButton;

                // A null new value is skipped, so clearing ImageSource leaves the last image shown
                // in imageButton.
                if (args.NewValue != null && args.NewValue is ImageSource)
                {
                    // The image is pushed in from this callback, so any ImageSource value that
                    // reaches the property, whether set locally, by a style or by a binding,
                    // updates the visual.
                    @base.imageButton.Source = args.NewValue as ImageSource;
                }
            }
        }

        #endregion

        #region IsSelectedChangedCallback

        /// <summary>
        /// IsSelected 依赖属性的值变更时调用的回调函数（若要停止属性系统进一步处理操作，可考虑抛出 ArgumentException）
        /// </summary>
        private static void IsSelectedChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is BusinessModuleButton)
            {
                BusinessModuleButton @base = obj as BusinessModuleButton;

                if (args.NewValue != null && args.NewValue is bool?)
                {
                    bool? isSelected = args.NewValue as bool?;
                }
            }
        }

        #endregion
    }
}
