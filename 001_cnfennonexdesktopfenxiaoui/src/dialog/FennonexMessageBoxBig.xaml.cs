/*
 * Shows a borderless message dialog whose WindowTitle, ImgAddr and Message are string dependency
 * properties registered once in the static constructor, each with a default value and a change
 * callback. A change to WindowTitle is pushed into the Title of the inner frame control. Dragging
 * the inner frame moves the window, since there is no system title bar. The commit button returns
 * true to the caller of ShowDialog, and the frame's close event closes the window without setting
 * a result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// FennonexMessageBoxBig.xaml 的交互逻辑
    /// </summary>
    public partial class FennonexMessageBoxBig : Window
    {
        /// <summary>
        /// These identifiers are assigned in the static constructor, which runs before any instance
        /// exists, so the wrappers below always find registered properties.
        /// </summary>
        public static DependencyProperty WindowTitleProperty;
        public static DependencyProperty ImgAddrProperty;
        public static DependencyProperty MessageProperty;
        /// <summary>
        /// The wrappers only forward to GetValue and SetValue; bindings and styles bypass them, so
        /// any reaction to a new value belongs in the change callbacks.
        /// </summary>
        public string WindowTitle
        {
            get { return (string)GetValue(WindowTitleProperty); }
            set { SetValue(WindowTitleProperty, value); }
        }
        public string ImgAddr
        {
            get { return (string)GetValue(ImgAddrProperty); }
            set { SetValue(ImgAddrProperty, value); }
        }
        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }
        static FennonexMessageBoxBig()
        {
            // A default value does not raise the change callback, so the inner frame shows this
            // default title only after WindowTitle is set explicitly.
            WindowTitleProperty = DependencyProperty.Register("WindowTitle",
                typeof(string), typeof(FennonexMessageBoxBig),
                new PropertyMetadata("提示",
                    new PropertyChangedCallback(OnWindowTitleChanged))
            );

            ImgAddrProperty = DependencyProperty.Register("ImgAddr",
                typeof(string), typeof(FennonexMessageBoxBig),
                new PropertyMetadata("/Images/message_ok.png",
                    new PropertyChangedCallback(OnImgAddrChanged))
            );

            MessageProperty = DependencyProperty.Register("Message",
                typeof(string), typeof(FennonexMessageBoxBig),
                new PropertyMetadata("提示命令",
                    new PropertyChangedCallback(OnMessageChanged))
            );

        }

        /// <summary>
        /// Copies a new WindowTitle into dialogInnerFrameControl.Title; a null or non-string value
        /// leaves the frame's title as it was.
        /// </summary>
        private static void OnWindowTitleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is FennonexMessageBoxBig)
            {
                FennonexMessageBoxBig _fennonexMsgBoxButton = obj as FennonexMessageBoxBig;
                if (args.NewValue != null && args.NewValue is string)
                {
                    _fennonexMsgBoxButton.dialogInnerFrameControl.Title = args.NewValue as string;
                }
            }
        }
        private static void OnImgAddrChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is FennonexMessageBoxBig)
            {
                FennonexMessageBoxBig _fennonexMsgBoxButton = obj as FennonexMessageBoxBig;
                if (args.NewValue != null && args.NewValue is string)
                {
                }
            }
        }
        private static void OnMessageChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is FennonexMessageBoxBig)
            {
                FennonexMessageBoxBig _fennonexMsgBoxButton = obj as FennonexMessageBoxBig;
                if (args.NewValue != null && args.NewValue is string)
                {
                }
            }
        }
        public FennonexMessageBoxBig()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 由于窗体无标题栏，使用此功能拖动窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dialogInnerFrameControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be down, which this handler guarantees; called
            // otherwise it throws.
            this.DragMove();
        }

        private void visualStateButtonCommit_Click(object sender, RoutedEventArgs e)
        {
            // Assigning DialogResult works only when the window was opened with ShowDialog; this
            // true becomes ShowDialog's return value.
            this.DialogResult = true;
            this.Close();
        }
    }
}
