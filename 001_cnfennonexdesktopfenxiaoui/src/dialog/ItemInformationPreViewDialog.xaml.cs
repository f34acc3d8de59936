/*
 * A preview window that shows a string document in an embedded browser. Assigning PreViewDocument
 * passes the string straight to the webBrowser's Document through the property change callback.
 * The inner frame's close event closes the window, and a left-button press on the frame drags it.
 * The browser's own context menu is suppressed.
 */
using System.Windows;
using System.Windows.Controls;
using cn.fennonex.desktop.fenxiao.service.business;
using System.Windows.Forms;
using cn.fennonex.desktop.fenxiao.ui.control;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    public partial class ItemInformationPreViewDialog : Window
    {
        public ItemInformationPreViewDialog()
        {

            InitializeComponent();
        }

        /// <summary>
        /// Defaults to empty, and a change callback runs only when the value actually changes, so
        /// the browser receives nothing until a document is assigned.
        /// </summary>
        public static DependencyProperty PreViewDocumentProperty = DependencyProperty.Register
            (
                "PreViewDocument",
                typeof(string),
                typeof(ItemInformationPreViewDialog),
                new PropertyMetadata(string.Empty, OnPreViewItemsPathChanged)
            );

        /// <summary>
        /// 预览文件内容
        /// </summary>
        public string PreViewDocument
        {
            get { return GetValue(PreViewDocumentProperty) as string; }
            set { SetValue(PreViewDocumentProperty, value); }
        }

        /// <summary>
        /// PreViewDocument值变化时触发
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        private static void OnPreViewItemsPathChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is ItemInformationPreViewDialog)
            {
                var instance = obj as ItemInformationPreViewDialog;
                // Assigning null is ignored, so the browser keeps showing the previous document.
                if (args.NewValue != null && args.NewValue is string)
                {
                    var newValue = args.NewValue as string;
                    instance.webBrowser.Document = newValue;
                }
            }
        }

        private void DialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void DialogInnerFrameControl_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove needs the left mouse button held down, which this MouseLeftButtonDown
            // handler guarantees; the window then follows the pointer until release.
            base.DragMove();
        }

        private void webBrowser_BrowserContextMenuShowing(object sender, HtmlElementEventArgs e)
        {
            // Setting ReturnValue to false cancels the browser's default context menu on
            // right-click.
            e.ReturnValue = false;
        }
    }
}
