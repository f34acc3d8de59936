/*
 * A window that shows an online payment page in an embedded browser. Setting OnLinePayURL
 * navigates the browser through the property-changed callback. Closing needs a confirmation, the
 * browser's context menu is suppressed, and pressing the left mouse button on the inner frame
 * drags the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// PayInDialog.xaml 的交互逻辑
    /// </summary>
    public partial class PayInDialog : Window
    {
        public PayInDialog()
        {
            InitializeComponent();
        }

        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            // Only a Yes answer closes the page and sets the result seen by the caller of
            // ShowDialog; a No leaves it open.
            if (MessageBox.Show(this,"确定要关闭支付页面吗?","提示",MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                this.DialogResult = true;
                this.Close();
            }
        }

        /// <summary>
        /// The default value is null, and every change runs OnPropertyChanged, which is what
        /// forwards the address to the browser.
        /// </summary>
        public static DependencyProperty OnLinePayURLProperty = DependencyProperty.Register(
            "OnLinePayURL",
            typeof(Uri),
            typeof(PayInDialog),
            new PropertyMetadata(null, new PropertyChangedCallback(OnPropertyChanged))
            );
        public Uri OnLinePayURL
        {
            get
            {
                return GetValue(OnLinePayURLProperty) as Uri;
            }
            set
            {
                SetValue(OnLinePayURLProperty, value);
            }
        }

        private static void OnPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is PayInDialog)
            {
                PayInDialog control = obj as PayInDialog;
                // Only non-null Uri values are forwarded, so setting null leaves the browser on
                // the page it already shows.
                if (args.NewValue != null && (args.NewValue is Uri))
                {
                    control.webBrowser.URL = args.NewValue as Uri;
                }
            }
        }

        private void webBrowser_BrowserContextMenuShowing(object sender, System.Windows.Forms.HtmlElementEventArgs e)
        {
            // A false ReturnValue cancels the browser's default context menu.
            e.ReturnValue = false;
        }

        private void webBrowser_BrowserNewWindow(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void dialogInnerFrameControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove works only while the left button is down, which this MouseLeftButtonDown
            // handler ensures.
            this.DragMove();
        }
    }
}
