/*
 * Shows a help page in a browser control and sets the address once the control has loaded;
 * DeatchHandlers removes the control's registration with the business engine.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// HelpInfoManagementControl.xaml 的交互逻辑
    /// </summary>
    public partial class HelpInfoManagementControl : UserControl, service.business.IBusinessEventHandler
    {
        public HelpInfoManagementControl()
        {
            InitializeComponent();
        }
        public void DeatchHandlers()
        {
            service.business.BusinessEngine.Default.AutoDetachHandler(this);
        }

        private void helpInfoManagementControl_Loaded(object sender, RoutedEventArgs e)
        {
            webBrowserHelpInfo.URL = new Uri("http://www.qq3g.com/ms_class_confs_id_uploads_item/202.html");
        }

    }
}
