/*
 * WPF button that shows a Taobao WangWang contact's online status and opens a chat with that
 * contact. Setting the WangWang dependency property loads a status image into imageOnLine from a
 * URL built on the contact id. A click hands the chat URL to the system to open. Both URL
 * properties return null while the id is null or empty.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Diagnostics;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// WangWangButtonControl.xaml 的交互逻辑
    /// </summary>
    public partial class WangWangButtonControl : UserControl
    {
        public static DependencyProperty WangWangProperty;
        static WangWangButtonControl()
        {
            WangWangProperty = DependencyProperty.Register("WangWang", typeof(string), typeof(WangWangButtonControl), new PropertyMetadata(null, WangWangPropertyValueChanged));
        }


        public WangWangButtonControl()
        {
            InitializeComponent();
        }

        public string WangWang
        {
            get
            {
                return GetValue(WangWangProperty) as string;
            }
            set
            {
                SetValue(WangWangProperty, value);
            }
        }

        public string WangWangOnLineImageUrl
        {
            get
            {
                if (string.IsNullOrEmpty(WangWang))
                {
                    return null;
                }
                else
                {
                    // The id is placed in the uid query parameter exactly as given; the chat link
                    // follows the same pattern with msg.aw instead of online.aw.
                    return string.Format("http://amos.im.alisoft.com/online.aw?v=2&uid={0}&site=cntaobao&s=1&charset=utf-8", WangWang);
                }
            }
        }

        public string WangWangChartUrl
        {
            get
            {
                if (string.IsNullOrEmpty(WangWang))
                {
                    return null;
                }
                else
                {
                    return string.Format("http://amos.im.alisoft.com/msg.aw?v=2&uid={0}&site=cntaobao&s=1&charset=utf-8", WangWang);
                }
            }
        }

        private static void WangWangPropertyValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is WangWangButtonControl)
            {
                var widget = obj as WangWangButtonControl;

                if (args.NewValue != null && args.NewValue is string)
                {
                    string wangwangVal = args.NewValue as string;
                    // An empty id leaves the previous image in place. Errors from building the
                    // image source are caught and ignored, so a bad id shows no status image
                    // instead of throwing.
                    if (!string.IsNullOrEmpty(wangwangVal))
                    {
                        try
                        {
                            ImageSourceConverter converter = new ImageSourceConverter();
                            widget.imageOnLine.Source = converter.ConvertFromString(widget.WangWangOnLineImageUrl) as ImageSource;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        private void VisualStateButton_Click(object sender, RoutedEventArgs e)
        {
            string url = "http://amos.im.alisoft.com/msg.aw?v=2&uid=" + WangWang;
            // Process.Start opens the URL with the system's default handler; nothing happens while
            // WangWang is null or empty.
            if (WangWangChartUrl != null)
            {
                System.Diagnostics.Process.Start(url);
            }
        }
    }
}
