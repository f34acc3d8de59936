/*
 * Borderless confirmation window: the frame's close button and OK both simply close it without
 * setting DialogResult, and pressing the left mouse button on the frame drags it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// ConfirmTidSend.xaml 的交互逻辑
    /// </summary>
    public partial class ConfirmTidSend : Window
    {
        public ConfirmTidSend()
        {
            InitializeComponent();
        }

        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void dialogInnerFrameControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void visualStateButtonOk_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
