/*
 * A payment confirmation dialog that shows the receiver, their real name and the amount. It
 * returns DialogResult true only when the pay password passes CheckForm.checkNull with a minimum
 * of 6.
 */
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.ui.control;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// ConfirmPayment.xaml 的交互逻辑
    /// </summary>
    public partial class ConfirmPayment : Window
    {
        GlobalHelper helper;
        public ConfirmPayment(string receiver, String receivertruename, String receivermoney)
        {
            helper = new GlobalHelper();
            this.InitializeComponent();
            this.receiver.Content = receiver;
            this.receivertruename.Content = receivertruename;
            // The amount is parsed as a double and formatted again, so "100.50" shows as "100.5",
            // and text that isn't numeric throws in the constructor.
            this.receivermoney.Content = (double.Parse(receivermoney)).ToString();
        }

        private void visualStateButtonCommit_Click(object sender, RoutedEventArgs e)
        {
            //进行操作
            if (CheckForm.checkNull(this.paypwd.Password, 6))
            {
                // Setting DialogResult closes a window opened with ShowDialog and returns true to
                // the caller.
                DialogResult = true;
            }
            else
            {
                helper.showMsg("确认出款", "支付密码不能小于6位", progressCycle, false);
            }
        }

        private void dialogInnerFrameControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
