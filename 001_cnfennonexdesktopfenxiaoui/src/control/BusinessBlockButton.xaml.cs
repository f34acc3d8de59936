/*
 * A WPF control for one business block, made of a label and an image. Its dependency properties
 * push their values into the child elements labelButton and imageButton through static change
 * callbacks. IsActive switches the image between ImageSource and FocusImageSource. A click raises
 * ActivedEvent, which passes along the block's ModuleButtons collection. The constructor must give
 * each instance its own collection before InitializeComponent runs.
 */
namespace cn.fennonex.desktop.fenxiao.ui.control
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.ComponentModel;

    public partial class BusinessBlockButton
    {
        #region 字段
        /// <summary>
        /// A read-only registration, so only code holding this key can replace the collection. The
        /// metadata default is a single collection created once for the whole type, which is why
        /// the constructor sets a fresh one on each instance.
        /// </summary>
        public static readonly DependencyPropertyKey ModuleButtonsPropertyKey = DependencyProperty.RegisterReadOnly("ModuleButtons", typeof(ObservableCollection<BusinessModuleButton>), typeof(BusinessBlockButton), new PropertyMetadata(new ObservableCollection<BusinessModuleButton>()));
        public static readonly DependencyProperty ModuleButtonsProperty = ModuleButtonsPropertyKey.DependencyProperty;

        /// <summary>
        /// Block, ImageSource and Description each use a change callback to copy the new value onto
        /// the child elements. These callbacks run only when the stored value actually changes.
        /// </summary>
        public static readonly DependencyProperty BlockProperty = DependencyProperty.Register("Block", typeof(string), typeof(BusinessBlockButton),
        new PropertyMetadata(null, new PropertyChangedCallback(OnBlockChanged)));
        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(BusinessBlockButton),
        new PropertyMetadata(null, new PropertyChangedCallback(OnImageSourceChanged)));
        public static readonly DependencyProperty FocusImageSourceProperty = DependencyProperty.Register("FocusImageSource", typeof(ImageSource), typeof(BusinessBlockButton),
        new PropertyMetadata(null, new PropertyChangedCallback(OnFocusImageSourceChanged)));
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(BusinessBlockButton),
        new PropertyMetadata(null, new PropertyChangedCallback(OnDescriptionChanged)));

        /// <summary>
        /// IsDefault is registered without a change callback, so setting it has no visual effect
        /// inside this class.
        /// </summary>
        public static readonly DependencyProperty IsDefaultProperty = DependencyProperty.Register("IsDefault", typeof(Nullable<bool>), typeof(BusinessBlockButton), new PropertyMetadata(false));
        /// <summary>
        /// Defaults to false, so the first time IsActive is set to true the change callback runs
        /// and can show the focus image.
        /// </summary>
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register("IsActive", typeof(Nullable<bool>), typeof(BusinessBlockButton),
        new PropertyMetadata(false, new PropertyChangedCallback(OnIsActiveChanged)));

        public static readonly DependencyProperty WelcomeModuleProperty = DependencyProperty.Register("WelcomeModule", typeof(UserControl), typeof(BusinessBlockButton),
          new PropertyMetadata(null, new PropertyChangedCallback(OnWelcomeModuleChanged)));
        #endregion

        #region 属性       
        /// <summary>
        /// 模块菜单集合
        /// </summary>
        public ObservableCollection<BusinessModuleButton> ModuleButtons
        {
            // There is no setter, so callers fill the collection that the constructor created
            // rather than replacing it.
            get { return (ObservableCollection<BusinessModuleButton>)GetValue(ModuleButtonsProperty); }
        }

        /// <summary>
        /// 业务区块名称
        /// </summary>
        public string Block
        {
            get { return (string)GetValue(BlockProperty); }
            set
            {
                // XAML and bindings call SetValue directly and skip this setter, so OnBlockChanged
                // also writes labelButton.Content. Both paths leave the same label text.
                this.SetValue(BlockProperty, value);
                labelButton.Content = value;
            }
        }
        /// <summary>
        /// 按钮默认图片路径
        /// </summary>
        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { this.SetValue(ImageSourceProperty, value); }
        }
        /// <summary>
        /// 按钮激活图片路径
        /// </summary>
        public ImageSource FocusImageSource
        {
            get { return (ImageSource)GetValue(FocusImageSourceProperty); }
            set { this.SetValue(FocusImageSourceProperty, value); }
        }
        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }
        /// <summary>
        /// 是否默认当前业务模块
        /// </summary>
        public Nullable<bool> IsDefault
        {
            get { return (Nullable<bool>)GetValue(IsDefaultProperty); }
            set { this.SetValue(IsDefaultProperty, value); }
        }
        /// <summary>
        /// 是否激活当前业务模块
        /// </summary>
        public Nullable<bool> IsActive
        {
            get { return (Nullable<bool>)GetValue(IsActiveProperty); }
            set { this.SetValue(IsActiveProperty, value); }
        }
        /// <summary>
        /// 欢迎信息模块
        /// </summary>
        public UserControl WelcomeModule
        {
            get { return (UserControl)GetValue(WelcomeModuleProperty); }
            set { this.SetValue(WelcomeModuleProperty, value); }
        }
        #endregion
        #region 事件
        /// <summary>
        /// Handlers receive the block's own ModuleButtons collection object, not a copy.
        /// </summary>
        public event EventHandler<BusinessBlockActivedEventArgs> ActivedEvent;
        protected virtual void OnActived()
        {
            // When no handler is subscribed, the click does nothing.
            if (this.ActivedEvent != null)
            {
                this.ActivedEvent(this, new BusinessBlockActivedEventArgs(this.ModuleButtons));
            }
        }
        #endregion
        public BusinessBlockButton()
        {
            // This runs before InitializeComponent so the collection already exists when the XAML
            // loads. Without it, every instance would read the single collection held in the
            // metadata default.
            this.SetValue(ModuleButtonsPropertyKey, new ObservableCollection<BusinessModuleButton>());
            this.InitializeComponent();
        }

        #region 事件处理程序
        /// <summary>
        /// The click handler only forwards to OnActived. Activation state (IsActive) is not changed
        /// here.
        /// </summary>
        private void blockButton_Click(object sender, RoutedEventArgs e)
        {
            OnActived();
        }

        #region 依赖属性处理
        private static void OnBlockChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is BusinessBlockButton)
            {
                BusinessBlockButton moudle = obj as BusinessBlockButton;
                // Setting Block to null leaves the previous label text in place.
                if (args.NewValue != null && args.NewValue is string)
                {
                    moudle.labelButton.Content = args.NewValue as string;
                }
            }
        }
        private static void OnImageSourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is BusinessBlockButton)
            {
                BusinessBlockButton moudle = obj as BusinessBlockButton;
                // A null ImageSource leaves the current image unchanged. The image shown is also
                // replaced by OnIsActiveChanged whenever IsActive changes.
                if (args.NewValue != null && args.NewValue is ImageSource)
                {
                    moudle.imageButton.Source = args.NewValue as ImageSource;
                }
            }
        }
        private static void OnFocusImageSourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is BusinessBlockButton)
            {
                BusinessBlockButton moudle = obj as BusinessBlockButton;
                if (args.NewValue != null && args.NewValue is ImageSource)
                {
                    ImageSource imageSource = args.NewValue as ImageSource;
                }
            }
        }
        private static void OnDescriptionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is BusinessBlockButton)
            {
                BusinessBlockButton moudle = obj as BusinessBlockButton;
                // The description becomes the tooltip of the control and of both children, so
                // hovering over any part shows the same text. Setting it to null keeps the old
                // tooltips.
                if (args.NewValue != null && args.NewValue is string)
                {
                    moudle.ToolTip = args.NewValue as string;
                    moudle.imageButton.ToolTip = args.NewValue as string;
                    moudle.labelButton.ToolTip = args.NewValue as string;
                }
            }
        }
        private static void OnIsActiveChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is BusinessBlockButton)
            {
                BusinessBlockButton moudle = obj as BusinessBlockButton;
                // A null IsActive boxes to null and fails this check, so setting IsActive to null
                // leaves the image as it was.
                if (args.NewValue != null && args.NewValue is Nullable<bool>)
                {
                    // For example, IsActive true with FocusImageSource set shows the focus image.
                    // IsActive true with FocusImageSource null, or IsActive false, falls through
                    // to ImageSource.
                    if ((args.NewValue as Nullable<bool>).GetValueOrDefault() && moudle.FocusImageSource != null)
                    {
                        moudle.imageButton.Source = moudle.FocusImageSource;
                    }
                    else
                    {
                        // This falls back to the default image, which may itself be null and then
                        // clears the image.
                        moudle.imageButton.Source = moudle.ImageSource;
                    }
                }
            }
        }
        private static void OnWelcomeModuleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is BusinessBlockButton)
            {
                BusinessBlockButton moudle = obj as BusinessBlockButton;
                if (args.NewValue != null && args.NewValue is UserControl)
                {
                    UserControl usc = args.NewValue as UserControl;
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// 业务模块被激活事件的参数类型
        /// </summary>
        public class BusinessBlockActivedEventArgs : EventArgs
        {
            /// <summary>
            /// The private setter keeps the reference fixed after construction. Because it is the
            /// same collection the block owns, handlers that change it change the block's buttons.
            /// </summary>
            public ObservableCollection<BusinessModuleButton> ModuleButtons { get; private set; }
            public BusinessBlockActivedEventArgs(ObservableCollection<BusinessModuleButton> moduleButtons)
            {
                this.ModuleButtons = moduleButtons;
            }
        }
    }
}
