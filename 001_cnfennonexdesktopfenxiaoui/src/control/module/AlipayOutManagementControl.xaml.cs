/*
 * Lets the signed-in user withdraw funds to an Alipay account. Each text-change handler re-runs
 * the validator, which enables the withdraw button only when the account and real-name boxes are
 * non-empty and the amount box reports ReadyToUpdate. The click handler checks the account, works
 * out a 0.3% fee, enforces a 50–10000 range and asks for a payment password. It then hands an
 * AlipayOutRequest to BusinessEngine under the FUNDS catalog. The engine reports the start, end
 * and failure of the request through the three attributed handlers; they are attached in the
 * constructor and detached by DeatchHandlers.
 */
namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    using cn.fennonex.desktop.fenxiao.common;
    using cn.fennonex.desktop.fenxiao.service.business;
    using cn.fennonex.desktop.fenxiao.service.business.data;
    using cn.fennonex.desktop.fenxiao.service.business.module;
    using cn.fennonex.desktop.fenxiao.ui.dialog;
    using FennoNex.Material.ServiceDataContract.Funds;
    using FennoNex.Material.ServiceDataContract.FundsTransaction;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// AlipayOutManagementControl.xaml 的交互逻辑
    /// </summary>
    public partial class AlipayOutManagementControl : UserControl, IBusinessEventHandler
    {
        /// <summary>
        /// Shows messages alongside the progressCycle indicator in the click handler and the engine
        /// callbacks.
        /// </summary>
        private GlobalHelper helper;
        public AlipayOutManagementControl()
        {
            helper = new GlobalHelper();
            InitializeComponent();
            // Must follow InitializeComponent because it reads the text boxes; it leaves the
            // button disabled while the fields start empty.
            ValidateAlipayOutManagementParameters();
            // Registers the attributed handlers below; this pairs with DeatchHandlers.
            BusinessEngine.Default.AutoAttachHandler(this);
        }

        private void visualStateTextBoxTrueName_TextChanged(object sender, TextChangedEventArgs e)
        {
            ValidateAlipayOutManagementParameters();
        }

        private void visualStateTextBoxAmount_TextChanged(object sender, TextChangedEventArgs e)
        {
            ValidateAlipayOutManagementParameters();
        }

        private void visualStateAccount_TextChanged(object sender, TextChangedEventArgs e)
        {
            ValidateAlipayOutManagementParameters();
        }

        private void visualStateButtonWithdraw_Click(object sender, RoutedEventArgs e)
        {

            if (!CheckForm.checkNull(visualStateAccount.Text, 1))
            {
                helper.showMsg("请输入账号", "友情提示", progressCycle);
                return;
            }
            double totalAmount = 0;
            // If the text does not parse, totalAmount stays 0, which falls below 50 and leads to
            // the range message.
            double.TryParse(visualStateTextBoxAmount.Text, out totalAmount);

            // The fee is 0.3% rounded to two places; for example, 1234.56 * 0.003 = 3.70368
            // becomes 3.7.
            double service = GetRound(totalAmount * 0.003, 2);

            FennonexMessageBox message = new FennonexMessageBox();
            message.Title = "友情提示";

            // Both bounds are inclusive, so 50 and 10000 are accepted.
            if (totalAmount < 50 || totalAmount > 10000)
            {
                message.Message = "转账的金额必须在50~10000之间";
                // The dialog result is ignored because the message is informational only.
                if (message.ShowDialog(Window.GetWindow(this), false, false).GetValueOrDefault(false))
                {

                }

            }
            else
            {
                RequestPayPWDDialog dialog = new RequestPayPWDDialog();
                dialog.Title = "输入密码";
                dialog.Message = string.Format("转账总额:{0}，服务费:{1} 实际转出：{2} 元您即将转出的金额超过1000元，为了您的资金安全和交接放心,建议您致电支付宝客服进行确认。",
                    totalAmount, service, GetRound(totalAmount - service, 2));
                if (dialog.ShowDialog(Window.GetWindow(this), false, false).GetValueOrDefault(false))
                {

                    Dictionary<string, object> parameters = new Dictionary<string, object>();
                    AlipayOutRequest requestparameter = new AlipayOutRequest();
                    requestparameter.UserId = BusinessEngine.Default.CurrentContext.User.UserId;
                    requestparameter.Account = visualStateAccount.Text;
                    // The full entered amount is sent; the fee and net figures only appear in the
                    // password prompt.
                    requestparameter.Money = decimal.Parse(visualStateTextBoxAmount.Text);
                    // The payment password is sent as its GetMd5Str hash, not as typed.
                    requestparameter.PayPwd = GlobalHelper.GetMd5Str(dialog.PayPassword);
                    requestparameter.TrueName = visualStateTextBoxTrueName.Text;
                    requestparameter.Token = BusinessEngine.Default.CurrentContext.Token;
                    requestparameter.UserName = BusinessEngine.Default.CurrentContext.User.UserName;
                    parameters.Add(FennonexKeywords.Parameters.FUNDS_ALIPAYOUT_PARAMETER, requestparameter);
                    // Passing this as the executor lets the event handlers recognise their own
                    // request by reference.
                    BusinessEngine.Default.Execute(BusinessCatalog.FUNDS,
                        FennonexKeywords.ProcessNames.FUNDS_ALIPAYOUT,
                        parameters,
                        this);
                }
            }
        }

        [BusinessEventHandler("FUNDS",
                  "ALIPAYOUT", typeof(BusinessExceptionEventArgs),
            Description = "业务模块执行错误")]
        public void FUNDS_ALIPAYOUT_ExceptionHandler(object sender,
            BusinessExceptionEventArgs args)
        {
            // The callback is queued on the Dispatcher so that it can touch controls. The
            // ReferenceEquals test ignores events from runs started by other executors.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(delegate(object obj, BusinessExceptionEventArgs arg)
            {
                if (object.ReferenceEquals(arg.CurrentExecutor, this))
                {
                    helper.showMsg("错误信息", string.Format("请求失败。{0}", arg.TraceException.Message), progressCycle);
                    // Undoes the disabling done in FUNDS_ALIPAYOUT_ExecuteHandler so the user can
                    // try again.
                    this.IsEnabled = true;
                }
            }), new object[] { sender, args });

        }

        [BusinessEventHandler("FUNDS",
                  "ALIPAYOUT", typeof(BusinessModuleExecutedEventArgs),
            Description = "业务模块执行结束")]
        public void FUNDS_ALIPAYOUT_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(object obj, BusinessModuleExecutedEventArgs arg)
            {
                if (object.ReferenceEquals(arg.CurrentExecutor, this))
                {
                    this.IsEnabled = true;
                    helper.showMsg("邀请：七天后开放体现。", "邀请：七天后开放体现", progressCycle, true);
                    // Refreshes the user information with a null executor, so none of this
                    // control's handlers treat that run as their own.
                    BusinessEngine.Default.Execute("USER",
                          "QUERYINFO", BusinessEngine.EmptyParameters, null);
                }
            }), new object[] { sender, args });

        }

        [BusinessEventHandler("FUNDS",
                  "ALIPAYOUT", typeof(BusinessModuleExecuteEventArgs),
            Description = "业务模块开始执行")]
        public void FUNDS_ALIPAYOUT_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(delegate(object obj, BusinessModuleExecuteEventArgs arg)
            {
                if (object.ReferenceEquals(arg.CurrentExecutor, this))
                {
                    // Disables the whole control while the request runs, which blocks a second
                    // submission.
                    this.IsEnabled = false;
                    progressCycle.Show();
                }
            }), new object[] { sender, args });
        }


        private void ValidateAlipayOutManagementParameters()
        {
            if (visualStateAccount.Text.Length > 0 && visualStateTextBoxTrueName.Text.Length > 0 && visualStateTextBoxAmount.ReadyToUpdate)
            {
                visualStateButtonWithdraw.IsEnabled = true;
            }
            else
            {
                visualStateButtonWithdraw.IsEnabled = false;
            }
        }

        /// <summary>
        /// 取得指定数值的四舍五入
        /// </summary>
        /// <param name="dblnum">要取得四舍五入的数值</param>
        /// <param name="numberprecision">要四舍五入的小数点位数</param>
        /// <returns></returns>
        private double GetRound(double dblnum, int numberprecision)
        {

            // Rounds half away from zero. For 3.70368 with two places: 3703.68 truncates to 3703,
            // plus 5 gives 3708. Dividing by 10 and truncating gives 370, and dividing by 100
            // gives 3.7. For 0.125: 125 + 5 = 130, then 13, then 0.13.
            int signum = (dblnum > 0 ? 5 : -5);

            double result =
                Math.Truncate(dblnum * Math.Pow(10, numberprecision + 1)) + signum;

            result = Math.Truncate(result / 10) / Math.Pow(10, numberprecision);


            return result;
        }

        /// <summary>
        /// Removes the handlers registered in the constructor; the engine keeps delivering events
        /// to this control until this is called.
        /// </summary>
        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The balance is read once on load; this code does not update it after the QUERYINFO
            // refresh.
            visualStateTextBoxMoney.Text = BusinessEngine.Default.CurrentContext.User.Money.ToString();
        }
    }



}
