/*
 * A dialog window that stays open until one of its two handlers ends it: one closes it outright,
 * the other sets DialogResult to true, which closes a ShowDialog window and reports acceptance.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// warning.xaml 的交互逻辑
    /// </summary>
    public partial class FxWarning : Window
    {
        public FxWarning()
        {
            InitializeComponent();
        }

        private void visualStateButtonConfirm_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void visualStateButtonConfirm_Click_1(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
