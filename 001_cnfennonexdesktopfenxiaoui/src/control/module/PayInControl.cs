/*
 * Lets the user top up an account. Each confirm button packs the typed amount, a pay type and the
 * current user's id, name and token into a RedeemRequest, then runs the FUNDS/ALIPAYIN module with
 * this control as executor. The engine calls the three attributed handlers, and each queues its
 * work on the UI thread: the start handler disables the control and shows progressCycle, the
 * finished handler opens a PayInDialog on the returned address, and the error handler reports the
 * message. Each amount box's TextChanged handler enables its button only for a parseable amount,
 * so the click handlers parse only text that already passed that check.
 */
using FennoNex.Material.ServiceDataContract;
using FennoNex.Material.ServiceDataContract.Funds;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using cn.fennonex.desktop.fenxiao.service.business.module;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
	/// <summary>
	/// PayInControl.xaml 的交互逻辑
	/// </summary>
	public partial class PayInControl : System.Windows.Controls.UserControl, cn.fennonex.desktop.fenxiao.service.business.IBusinessEventHandler
	{
		GlobalHelper helper = new GlobalHelper();

		public PayInControl()
		{
			this.InitializeComponent();
			// Attaching lets the engine call the attributed FUNDS/ALIPAYIN handlers below;
			// DeatchHandlers undoes this.
			BusinessEngine.Default.AutoAttachHandler(this);
		}

		private void visualStateButtonPopConfirm_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			RedeemRequest request = new RedeemRequest();
			// Parse throws on text that is not a number; the Pop box's TextChanged handler keeps
			// this button off until the text is between 10 and 500.
			request.Money = decimal.Parse(this.visualStateTextBoxPopMoney.Text);
			// PayType 2 is the value the finished handler sends as a form POST instead of plain
			// navigation.
			request.PayType = 2;
			request.UserId = BusinessEngine.Default.CurrentContext.User.UserId;
			request.Token = BusinessEngine.Default.CurrentContext.Token;
			request.UserName = BusinessEngine.Default.CurrentContext.User.UserName;
			dict.Add("Request", request);

			// Passing this as the executor lets each handler ignore ALIPAYIN runs started by other
			// controls; the request comes back as args.Parameters["Request"].
			BusinessEngine.Default.Execute("FUNDS", "ALIPAYIN", dict, this);
		}

		#region IBusinessEventHandler 成员

		[cn.fennonex.desktop.fenxiao.service.business.BusinessEventHandler("FUNDS", "ALIPAYIN", typeof(cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionEventArgs), Description = "业务模块执行错误")]
		public void FUNDS_PAYIN_ExceptionHandler(Object sender, cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionEventArgs args)
		{
			// The work is queued on the control's dispatcher so the handler can set control
			// properties from whatever thread raised the event; the lambda reads the captured args
			// rather than its own parameters.
			this.Dispatcher.BeginInvoke(new cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionDelegate((s, t) =>
			{
				if (args.CurrentExecutor == this)
				{
					helper.showMsg("提示", string.Format("执行异常:{0}", args.TraceException.Message), progressCycle);
					this.IsEnabled = true;
				}
			}), new object[] { sender, args });
		}

		[cn.fennonex.desktop.fenxiao.service.business.BusinessEventHandler("FUNDS", "ALIPAYIN", typeof(cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedEventArgs), Description = "业务模块执行结束")]
		public void FUNDS_PAYIN_ExecutedHandler(object sender, cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedEventArgs args)
		{
			this.Dispatcher.BeginInvoke(new cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedDelegate((s, t) =>
			{
				if (args.CurrentExecutor == this)
				{
					var dlg = new PayInDialog();
					// The module puts its RedeemResponse under the "Response" key; an empty Returl
					// means there is no payment page and ends in the warning below.
					RedeemResponse odata = args.Results["Response"] as RedeemResponse;
					if (!string.IsNullOrEmpty(odata.Returl))
					{
						UriBuilder u = new UriBuilder(odata.Returl.Trim());
						RedeemRequest requester = args.Parameters["Request"] as RedeemRequest;
						// PayType 2 posts the query string as a form body; other types load the
						// whole URL in the dialog.
						if (requester.PayType == 2)
						{
							// Splitting at '?' gives the target and the body: for .../pay?a=1&b=2
							// the page .../pay receives a=1&b=2, encoded with the system default
							// code page.
							string str1 = u.ToString().Split(new char[] { '?' })[0];
							byte[] postData = System.Text.Encoding.Default.GetBytes(u.ToString().Split(new char[] { '?' })[1]);
							string header = "Content-Type:application/x-www-form-urlencoded";
							dlg.webBrowser.InnerWebBrowser.Navigate(str1, null, postData, header);
						}
						else
							dlg.OnLinePayURL = u.Uri;

						// A true result refreshes the account through QUERYINFO; any other
						// result counts as a cancelled payment.
						if (dlg.ShowDialog(Window.GetWindow(this), false, false) == true)
						{
							// Refreshes user info with empty parameters and no executor argument.
							BusinessEngine.Default.Execute("USER", "QUERYINFO", BusinessEngine.EmptyParameters);
						}
						else
						{
							helper.showMsg("提示", "支付已取消", progressCycle);
						}
					}
					else
					{
						helper.showMsg("警告", "获取支付地址失败", progressCycle);
					}
					// Runs after the dialog closes or after the warning, in every branch for this
					// executor, undoing the start handler's disable and progress display.
					this.IsEnabled = true;
					progressCycle.Close();
				}
			}), new object[] { sender, args });
		}

		[cn.fennonex.desktop.fenxiao.service.business.BusinessEventHandler("FUNDS", "ALIPAYIN", typeof(cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteEventArgs), Description = "业务模块开始执行")]
		public void FUNDS_PAYIN_ExecuteHandler(object sender, cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteEventArgs args)
		{
			this.Dispatcher.BeginInvoke(new cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteDelegate((s, t) =>
			{
				if (args.CurrentExecutor == this)
				{
					// Stays disabled until the finished or error handler re-enables it, which
					// blocks a second request while one is running.
					this.IsEnabled = false;
					progressCycle.Show();
				}
			}), new object[] { sender, args });
		}

		#endregion

		public string BankCode
		{
			get
			{
				// Only direct children of canvasMainArea are searched, so radio buttons nested
				// inside panels are not seen.
				foreach (var i in this.canvasMainArea.Children)
				{
					// The first checked button in group "rg" with a string Tag wins, and its Tag
					// is the code returned.
					if (i is RadioButton && (i as RadioButton).GroupName == "rg"
						&& (i as RadioButton).IsChecked == true && (i as RadioButton).Tag != null
						&& (i as RadioButton).Tag is string)
					{
						return (i as RadioButton).Tag as string;
					}
				}

				// No checked button with a string Tag gives an empty string, not null.
				return string.Empty;

			}
		}

		#region IBusinessEventHandler 成员

		public void DeatchHandlers()
		{
			BusinessEngine.Default.AutoDetachHandler(this);
		}

		#endregion

		private void visualStateButtonTopConfirm_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			RedeemRequest request = new RedeemRequest();
			// The Top box allows 10 to 1000 before this button can be clicked.
			request.Money = decimal.Parse(this.visualStateTextBoxTopMoney.Text);
			request.PayType = 1;
			request.UserId = BusinessEngine.Default.CurrentContext.User.UserId;
			request.UserName = BusinessEngine.Default.CurrentContext.User.UserName;
			request.Token = BusinessEngine.Default.CurrentContext.Token;
			dict.Add("Request", request);

			BusinessEngine.Default.Execute("FUNDS", "ALIPAYIN", dict, this);
		}

		private void visualStateButtonSnPayConfirm_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			RedeemRequest request = new RedeemRequest();
			request.Money = decimal.Parse(this.visualStateTextBoxSnPayMoney.Text);
			request.PayType = 4;
			request.UserName = BusinessEngine.Default.CurrentContext.User.UserName;
			request.UserId = BusinessEngine.Default.CurrentContext.User.UserId;
			request.Token = BusinessEngine.Default.CurrentContext.Token;
			dict.Add("Request", request);

			BusinessEngine.Default.Execute("FUNDS", "ALIPAYIN", dict, this);
		}

		private void visualStateButtonGoPayConfirm_Click(object sender, System.Windows.RoutedEventArgs e)
		{
		}

		private void visualStateTextBoxPopMoney_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			double i = 0;
			// Text that isn't a number, or a number outside 10 to 500, disables the button: "5"
			// and "abc" disable it, while "10" and "500" enable it.
			if (!double.TryParse(this.visualStateTextBoxPopMoney.Text, out i) || (double.TryParse(this.visualStateTextBoxPopMoney.Text, out i) && (i < 10 || i > 500)))
			{
				this.visualStateButtonPopConfirm.IsEnabled = false;
			}
			else
			{
				this.visualStateButtonPopConfirm.IsEnabled = true;
			}
		}

		private void visualStateTextBoxTopMoney_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			double i = 0;
            // Same rule as the Pop box with a 1000 upper bound: "999.5" enables the button,
            // "1000.01" disables it.
            if (!double.TryParse(this.visualStateTextBoxTopMoney.Text, out i) || (double.TryParse(this.visualStateTextBoxTopMoney.Text, out i) && (i < 10 || i > 1000)))
			{
				this.visualStateButtonTopConfirm.IsEnabled = false;
			}
			else
			{
				this.visualStateButtonTopConfirm.IsEnabled = true;
			}
		}

		private void visualStateTextBoxSnPayMoney_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			decimal i = 0;
			// This box has no range; the button is enabled once the text is an amount.
			this.visualStateButtonSnPayConfirm.IsEnabled = decimal.TryParse(this.visualStateTextBoxSnPayMoney.Text, out i);
		}

		private void visualStateTextBoxGoPayMoney_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
		}
	}
}
