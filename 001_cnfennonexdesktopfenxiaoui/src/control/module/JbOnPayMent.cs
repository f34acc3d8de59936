/*
 * Lets the signed-in user transfer an amount to another user. The commit handler checks the form
 * in a fixed order and shows only the first failing message. Only a form that passes every check
 * opens ConfirmPayment to ask for the pay password. On confirmation it builds a
 * TransferFundsRequest from the inputs plus the token and user name held in
 * BusinessEngine.Default.CurrentContext, and sends it through JbPaymentModule.JbPayment. It then
 * shows the returned message and asks the engine to query user info again. The balance label is
 * read from that same context when the control loads and after each submit that passes the checks.
 */
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using FennoNex.Material.ServiceDataContract.Funds;
using FennoNex.Material.ServiceDataContract.User;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// JbOnPayMent.xaml 的交互逻辑
    /// </summary>
    public partial class JbOnPayMent : UserControl
    {
        /// <summary>
        /// Shows every message in progressCycle. The last argument is true only on the path where
        /// the transfer reported success.
        /// </summary>
        GlobalHelper helper = new GlobalHelper();
        public JbOnPayMent()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 转账
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonCommit_Click(object sender, RoutedEventArgs e)
        {
            // The checks run in this order: receiver, confirmation, the two must match, real name,
            // amount numeric and at most 100, at most two decimals.
            if (!CheckForm.checkNull(receiver.Text, 1))
            {
                helper.showMsg("温馨提示", "接收者不能为空!", progressCycle, false);
            }
            else if (!CheckForm.checkNull(receiverconfirm.Text, 1))
            {
                helper.showMsg("温馨提示", "确认接收者不能为空!", progressCycle, false);
            }
            else if (!receiver.Text.Equals(receiverconfirm.Text))
            {
                helper.showMsg("温馨提示", "两次输入的接收者不同!", progressCycle, false);
            }
            else if (!CheckForm.checkNull(receivertruename.Text, 1))
            {
                helper.showMsg("温馨提示", "接收者姓名不能为空!", progressCycle, false);
            }
            else if (!CheckForm.IsNumeric(tomoney.Text) || decimal.Parse(tomoney.Text.Trim()) > 100)
            {
                // Reached for non-numeric text or for values above 100, such as 150. A value of
                // 100 itself passes. Because of short-circuiting, decimal.Parse runs only on text
                // that IsNumeric accepted.
                helper.showMsg("温馨提示", "金额请填写数字，最大100!", progressCycle, false);
            }
            else if (!CheckForm.checkDecimal(tomoney.Text))
            {
                // Reached by a value such as 12.345, which passes the range check but has three
                // decimals.
                helper.showMsg("温馨提示", "金额只能有2位小数点!", progressCycle, false);
            }
            else
            {
                //弹出支付密码窗口，确认后进行转账
                ConfirmPayment cp = new ConfirmPayment(receiver.Text, receivertruename.Text, tomoney.Text);
                // A null dialog result counts as false, so closing without confirming skips the
                // transfer.
                if (cp.ShowDialog(Window.GetWindow(this), false, false).GetValueOrDefault(false))
                {

                    TransferFundsRequest request = new TransferFundsRequest();
                    request.Money = Convert.ToDecimal(tomoney.Text);
                    // The pay password goes into the request after passing through
                    // GlobalHelper.GetMd5Str, not as it was typed.
                    string pwd = GlobalHelper.GetMd5Str(cp.paypwd.Password);
                    request.PayPwd = pwd;
                    request.Receiver = receiver.Text;
                    request.ReceiverTrueName = receivertruename.Text;
                    request.Token = BusinessEngine.Default.CurrentContext.Token;
                    request.UserName = BusinessEngine.Default.CurrentContext.User.UserName;
                    // JbPayment sets flag through ref. The returned message is shown either way,
                    // and flag only chooses the style passed to showMsg.
                    bool flag = false;
                    string msg = cn.fennonex.desktop.fenxiao.service.business.module.funds.JbPaymentModule.JbPayment(request, ref flag);
                    if (flag)
                    {
                        helper.showMsg("温馨提示", msg, progressCycle, true);
                    }
                    else
                    {
                        helper.showMsg("温馨提示", msg, progressCycle, false);
                    }
                    //刷新用户信息
                    Dictionary<string, object> parameters = new Dictionary<string, object>();
                    QueryUserInfoRequest userRequest = new QueryUserInfoRequest();
                    userRequest.UserName = BusinessEngine.Default.CurrentContext.UserName;
                    userRequest.Token = BusinessEngine.Default.CurrentContext.Token;
                    parameters.Add("request", userRequest);
                    BusinessEngine.Default.Execute("USER", "QUERYINFO", parameters, null);
                }
                //更新余额
                money.Content = BusinessEngine.Default.CurrentContext.User.Money.ToString();
            }

        }
        /// <summary>
        /// Fills the balance label on load from the same context field that the commit handler
        /// reads.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            //提现框上的余额初始化
            money.Content = BusinessEngine.Default.CurrentContext.User.Money.ToString();
        }

    }
}
