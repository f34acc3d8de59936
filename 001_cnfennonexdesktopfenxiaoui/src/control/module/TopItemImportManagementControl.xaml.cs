/*
 * A panel for importing items from a bound Taobao account. It attaches itself to
 * BusinessEngine.Default when constructed, and DeatchHandlers undoes that attach for the owner to
 * call when the panel is no longer needed. On load it shows the current user's Taobao name and
 * enables the import button, or shows a prompt to bind an account. The button opens
 * TOPItemsImportDialog over the containing window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using System.Windows.Threading;
using cn.fennonex.desktop.fenxiao.service.business;
using System.Windows.Media.Effects;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    public partial class TopItemImportManagementControl : UserControl, IBusinessEventHandler
    {
        public TopItemImportManagementControl()
        {

            InitializeComponent();
            BusinessEngine.Default.AutoAttachHandler(this);
        }

        private void visualStateButtonImport_Click(object sender, RoutedEventArgs e)
        {
            // Any exception from creating or showing the dialog is swallowed, so a failed import
            // leaves the panel as it was and shows no message.
            try
            {
                TOPItemsImportDialog dialog = new TOPItemsImportDialog();
                dialog.ShowDialog(Window.GetWindow(this), false, false);
            }
            catch (Exception)
            {
            }
        }

        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            string topName = BusinessEngine.Default.CurrentContext.User.TaobaoName;
            if (!string.IsNullOrEmpty(topName))
            {
                visualStateTextBoxBindedTopName.OrigialText = topName;
                // This is the only place in this class that enables the import button, so it
                // becomes usable only when a Taobao name is bound.
                visualStateButtonImport.IsEnabled = true;
            }
            else
            {
                // Shows a prompt asking the user to bind a Taobao account; the import button is
                // not enabled on this path.
                visualStateTextBoxBindedTopName.OrigialText = "请绑定淘宝账户!";
            }
        }
    }
}
