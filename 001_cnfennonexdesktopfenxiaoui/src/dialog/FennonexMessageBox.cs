/*
 * A custom message dialog window whose title, image path and message are dependency properties.
 * Setting WindowTitle pushes the text into the inner frame control's Title through
 * OnWindowTitleChanged. ImgAddr defaults to a relative image path and Message defaults to an empty
 * string. Both the frame's close event and the commit button close the window, but only the commit
 * button sets DialogResult to true, so a caller using ShowDialog can tell a confirmation from a
 * dismissal. Pressing the left mouse button on the frame drags the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// FennonexMessageBox.xaml 的交互逻辑
    /// </summary>
    public partial class FennonexMessageBox : Window
    {
        public FennonexMessageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Change callbacks fire only when the value changes, so the frame keeps its own title
        /// until WindowTitle is set to something other than the empty default.
        /// </summary>
        public static readonly DependencyProperty WindowTitleProperty =
            DependencyProperty.Register("WindowTitle", typeof(string), typeof(FennonexMessageBox),
                                         new PropertyMetadata("", OnWindowTitleChanged)
                                        );

        public string WindowTitle
        {
            get
            {
                return (string)GetValue(WindowTitleProperty);
            }
            set
            {
                SetValue(WindowTitleProperty, value);
            }
        }

        /// <summary>
        /// Every instance that never sets ImgAddr keeps this relative default path.
        /// </summary>
        public static readonly DependencyProperty ImgAddrProperty =
            DependencyProperty.Register("ImgAddr", typeof(string), typeof(FennonexMessageBox),
                                         new PropertyMetadata("../../Resources/Images/cube_green.gif", OnImgAddrChanged));

        public string ImgAddr
        {
            get
            {
                return (string)GetValue(ImgAddrProperty);
            }
            set
            {
                SetValue(ImgAddrProperty, value);
            }
        }

        public static readonly DependencyProperty MessageProperty =
           DependencyProperty.Register("Message", typeof(string), typeof(FennonexMessageBox),
                                        new PropertyMetadata("", OnMessageChanged));

        public string Message
        {
            get
            {
                return (string)GetValue(MessageProperty);
            }
            set
            {
                SetValue(MessageProperty, value);
            }
        }

        static void OnWindowTitleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is FennonexMessageBox)
            {
                FennonexMessageBox ucBorder = obj as FennonexMessageBox;
                // Setting WindowTitle to null leaves the frame's previous title in place.
                if (args.NewValue != null && args.NewValue is string)
                {
                    ucBorder.dialogInnerFrameControl.Title = args.NewValue as string;
                }
            }
        }

        static void OnImgAddrChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is FennonexMessageBox)
            {
                FennonexMessageBox ucBorder = obj as FennonexMessageBox;
                if (args.NewValue != null && args.NewValue is string)
                {
                }
            }
        }

        static void OnMessageChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is FennonexMessageBox)
            {
                FennonexMessageBox ucBorder = obj as FennonexMessageBox;
                if (args.NewValue != null && args.NewValue is string)
                {
                }
            }
        }

        /// <summary>
        /// 关闭操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            // DialogResult is left unset here, so ShowDialog returns false to the caller.
            this.Close();
        }

        /// <summary>
        /// 拖动操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dialogInnerFrameControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be held down, which is why it is tied to
            // MouseLeftButtonDown.
            this.DragMove();
        }
        private void visualStateButtonCommit_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult only works on a window opened with ShowDialog. The value true
            // is what the caller receives as the result.
            DialogResult = true;
            this.Close();
        }
    }
}
