/*
 * Shows a system message detail window whose only code-behind action is a button that closes it.
 */
using System.Windows;
using System.Windows.Controls;
using cn.fennonex.desktop.fenxiao.common;
using System.Windows.Threading;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// SystemMsgDetail.xaml 的交互逻辑
    /// </summary>
    public partial class SystemMsgDetail : Window
    {
        public SystemMsgDetail()
        {
            InitializeComponent();
        }
        private void visualStateButton1_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        
    }
}
