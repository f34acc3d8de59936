/*
 * Shows a QQ contact button whose status image and chat link both come from the QQ dependency
 * property. Setting a non-empty QQ string loads the online-status image into imageOnLine, and
 * clicking the button opens the chat link for the same number. Both URLs are rebuilt from the
 * current QQ value on each read and are null while it is null or empty.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// QQButtonControl.xaml 的交互逻辑
    /// </summary>
    public partial class QQButtonControl : UserControl
    {
        /// <summary>
        /// The default value is null, so the callback first runs when a value is assigned. Because
        /// empty or null values are ignored, clearing QQ keeps the image loaded earlier.
        /// </summary>
        public static DependencyProperty QQProperty =
            DependencyProperty.Register("QQ", typeof(string), typeof(QQButtonControl), new PropertyMetadata(null,
                new PropertyChangedCallback((obj, args) =>
                {
                    if (obj is QQButtonControl)
                    {
                        QQButtonControl qq = obj as QQButtonControl;
                        if (args.NewValue != null && args.NewValue is string)
                        {
                            string value = args.NewValue as string;
                            if (!string.IsNullOrEmpty(value))
                            {
                                try
                                {
                                    ImageSourceConverter imgConvert = new ImageSourceConverter();
                                    // The callback runs after the new value is stored, so
                                    // QQOnLineImageUrl already includes the new number. Any
                                    // conversion error is swallowed, and the previous image stays.
                                    qq.imageOnLine.Source = imgConvert.ConvertFromString(qq.QQOnLineImageUrl) as ImageSource;
                                }
                                catch (Exception)
                                {

                                }

                            }
                        }
                    }
                })));

        public string QQ
        {
            get { return GetValue(QQProperty) as string; }
            set { SetValue(QQProperty, value); }
        }

        public string QQOnLineImageUrl
        {
            get
            {
                if (string.IsNullOrEmpty(QQ))
                    return null;
                return string.Format("http://wpa.qq.com/pa?p=2:{0}:", QQ);
            }
        }

        public string QQChartUrl
        {
            get
            {
                if (string.IsNullOrEmpty(QQ))
                    return null;
                return string.Format("http://wpa.qq.com/msgrd?v=3&uin={0}&site=qq&menu=yes", QQ);
            }
        }

        public QQButtonControl()
        {
            InitializeComponent();
        }

        private void VisualStateButton_Click(object sender, RoutedEventArgs e)
        {
            // When no number is set, QQChartUrl is null and the click does nothing.
            if (QQChartUrl != null)
            {
                Process.Start(QQChartUrl);
            }
        }
    }
}
