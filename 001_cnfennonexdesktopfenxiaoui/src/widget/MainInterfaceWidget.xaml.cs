/*
 * Hosts a header bar with a block label, an optional module label, an inner user control and a
 * welcome button. Four dependency properties are registered in the static constructor. Each has a
 * change callback that copies the new value onto the matching child element, so setting a
 * property, in code or by binding, updates the display. Clicking the welcome button raises
 * ActivedWelcomeModule for subscribers.
 */
namespace cn.fennonex.desktop.fenxiao.ui.widget {
        public partial class MainInterfaceWidget : System.Windows.Controls.UserControl {
        public MainInterfaceWidget() {
            InitializeComponent();
        }
        
        /// <summary>
        /// 数据块名称
        /// </summary>
        public string Block {
            get { return GetValue(BlockProperty) as string; }
            set { SetValue(BlockProperty, value); }
        }
        
        /// <summary>
        /// 模块名
        /// </summary>
        public string Module {
            get { return GetValue(ModuleProperty) as string; }
            set { SetValue(ModuleProperty, value); }
        }
        
        /// <summary>
        /// 内部用户控件
        /// </summary>
        public System.Windows.Controls.UserControl InnerWidget {
            get { return GetValue(InnerWidgetProperty) as System.Windows.Controls.UserControl; }
            set { SetValue(InnerWidgetProperty, value); }
        }
        
        private void visualStateButtonWelcome_Click(object sender, System.Windows.RoutedEventArgs e) {
            OnActivedWelcomeModule();
        }

        /// <summary>
        /// Raises a plain CLR event, not a routed event, so only handlers added to
        /// ActivedWelcomeModule hear it; with no subscribers nothing happens.
        /// </summary>
        protected virtual void OnActivedWelcomeModule() {
            if(ActivedWelcomeModule != null) {
                ActivedWelcomeModule(this, new System.Windows.RoutedEventArgs());
            }
        }
        
        /// <summary>
        /// 允许欢迎
        /// </summary>
        public bool AllowToWelcome {
            get {
                // The cast cannot fail because the property is registered as bool with a bool
                // default.
                return (bool)GetValue(AllowToWelcomeProperty);
            }
            set { SetValue(AllowToWelcomeProperty, value); }
        }
        
        /// <summary>
        /// Assigns the dependency property fields declared in the other part of this class.
        /// Callbacks run only when a value actually changes. Because AllowToWelcome defaults to
        /// false, the welcome button keeps its initial Visibility until the property is first set
        /// to true.
        /// </summary>
        static MainInterfaceWidget() {
            BlockProperty = System.Windows.DependencyProperty.Register("Block", typeof(string), typeof(MainInterfaceWidget), new System.Windows.PropertyMetadata(null, new System.Windows.PropertyChangedCallback(OnBlockChanged)));

            ModuleProperty = System.Windows.DependencyProperty.Register("Module", typeof(string), typeof(MainInterfaceWidget), new System.Windows.PropertyMetadata(null, new System.Windows.PropertyChangedCallback(OnModuleChanged)));

            InnerWidgetProperty = System.Windows.DependencyProperty.Register("InnerWidget", typeof(System.Windows.Controls.UserControl), typeof(MainInterfaceWidget), new System.Windows.PropertyMetadata(null, new System.Windows.PropertyChangedCallback(OnInnerWidgetChanged)));

            AllowToWelcomeProperty = System.Windows.DependencyProperty.Register("AllowToWelcome", typeof(bool), typeof(MainInterfaceWidget), new System.Windows.PropertyMetadata((bool)false, new System.Windows.PropertyChangedCallback(OnAllowToWelcomeChanged)));
        }
        
        private static void OnBlockChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
            if(obj is MainInterfaceWidget) {
                MainInterfaceWidget widget = obj as MainInterfaceWidget;
                // A null or non-string value leaves the label showing its previous text.
                if(args.NewValue != null && args.NewValue is string) {
                    widget.labelBlock.Content = args.NewValue as string;
                }
            }
        }
        
        private static void OnModuleChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
            if(obj is MainInterfaceWidget) {
                MainInterfaceWidget widget = obj as MainInterfaceWidget;
                // Null or empty module names hide the label with Hidden rather than Collapsed, so
                // it still takes up its layout space.
                if(args.NewValue != null && args.NewValue is string && !string.IsNullOrEmpty(args.NewValue as string)) {
                    widget.labelModule.Visibility = System.Windows.Visibility.Visible;
                    widget.labelModule.Content = args.NewValue as string;
                }
                else {
                    widget.labelModule.Visibility = System.Windows.Visibility.Hidden;
                }
            }
        }
        
        private static void OnInnerWidgetChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
            if(obj is MainInterfaceWidget) {
                MainInterfaceWidget widget = obj as MainInterfaceWidget;
                // Anything that is not a UserControl, including null, replaces the content with
                // the text "(empty)".
                if(args.NewValue != null && args.NewValue is System.Windows.Controls.UserControl) {
                    widget.contentControlInnerWidget.Content = args.NewValue;
                }
                else {
                    widget.contentControlInnerWidget.Content = "(empty)";
                }
            }
        }
        
        private static void OnAllowToWelcomeChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
            if(obj is MainInterfaceWidget) {
                MainInterfaceWidget widget = obj as MainInterfaceWidget;
                // Hidden, not Collapsed, is used for false, so the button keeps its space in the
                // layout.
                if(args.NewValue != null && args.NewValue is bool) {
                    bool val = (bool)args.NewValue;
                    widget.visualStateButtonWelcome.Visibility = val ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                }
            }
        }
    }
}
