/*
 * Code-behind for a dialog frame control that shows a title and reports when its close button is
 * clicked. The Title dependency property pushes each new string into the visual-state label. The
 * close button's click is passed through OnClose to subscribers of the Close event, together with
 * the original RoutedEventArgs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// DialogInnerFrameControl.xaml 的交互逻辑
    /// </summary>
    public partial class DialogInnerFrameControl : UserControl
    {
        /// <summary>
        /// 标题
        /// </summary>
        public static DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(DialogInnerFrameControl), new PropertyMetadata("新标签", (DependencyObject obj, DependencyPropertyChangedEventArgs args) =>
        {
            if (obj is DialogInnerFrameControl)
            {
                DialogInnerFrameControl t = obj as DialogInnerFrameControl;
                // The callback runs only on changes, so the default title never reaches the label;
                // a null or non-string value leaves the label's current text in place.
                if (args.NewValue != null && args.NewValue is string)
                {
                    t.visualStateLabelTitle.Content = args.NewValue;
                }
            }
        }));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public DialogInnerFrameControl()
        {
            InitializeComponent();
        }

        private void visualStateButtonDialogClose_Click(object sender, RoutedEventArgs e)
        {
            this.OnClose(e);
        }

        /// <summary>
        /// 关闭事件
        /// </summary>
        public event EventHandler<RoutedEventArgs> Close;
        protected virtual void OnClose(RoutedEventArgs e)
        {
            // With no subscribers the click is dropped.
            if (Close != null)
            {
                Close(this, e);
            }
        }
    }
}
