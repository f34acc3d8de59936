/*
 * Lets the user bind a merchant account by running the BusinessEngine's USER/JBACTIVEJYT module
 * and reacting to its events. The constructor attaches the attributed handlers to the engine, and
 * DeatchHandlers detaches them. A click asks for the pay password, builds a BindJYTRequest and
 * executes the module with this control as executor. The start handler then disables the control
 * and shows the progress indicator, and the completion or exception handler shows a message and
 * re-enables it. Each handler moves its work to the UI thread through Dispatcher.BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using FennoNex.Material.ServiceDataContract.User;
using cn.fennonex.desktop.fenxiao.ui.dialog;


namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
	public partial class BindJytManagementControl : IBusinessEventHandler
	{
		public BindJytManagementControl()
		{
			InitializeComponent();
			// Registers the methods marked with BusinessEventHandler with the engine. Pair this
			// with DeatchHandlers.
			BusinessEngine.Default.AutoAttachHandler(this);
		}

		#region 处理Business返回的业务处理和异常情况
		/// <summary>
		/// 业务执行出现异常信息。
		/// </summary>
		[BusinessEventHandler("USER", "JBACTIVEJYT", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
		public void USER_JBBINDJYT_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
		{
			this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(delegate(object obj, BusinessExceptionEventArgs arg)
			{
				// The event carries the executor that was passed to Execute, so this reacts only
				// to calls that this control started.
				if (arg.CurrentExecutor == this)
				{
					showMsg("绑定聚优特", "业务错误" + arg.TraceException.Message, true);
					this.IsEnabled = true;
				}
			}), sender, args);
		}


		/// <summary>
		/// 业务执行完成事件，这是业务模块执行正常完成的情况下触发的。
		/// </summary>
		[BusinessEventHandler("USER", "JBACTIVEJYT", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
		public void USER_JBBINDJYT_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
		{
			this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(object obj, BusinessModuleExecutedEventArgs arg)
			{
				//判断是否为当前类型发起的业务调用
				if (arg.CurrentExecutor == this)
				{
					showMsg("绑定聚优特", "绑定成功", true);
					this.IsEnabled = true;
				}
			}), sender, args);
		}

		/// <summary>
		/// 业务模块开始执行
		/// </summary>
		[BusinessEventHandler("USER", "JBACTIVEJYT", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
		public void USER_JBBINDJYT_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
		{
			this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(delegate(object obj, BusinessModuleExecuteEventArgs arg)
			{
				// Unlike the two handlers above, this one makes no CurrentExecutor check, so any
				// start of this module disables the control.
				this.IsEnabled = false;
				this.progressCycle.Show();
			}), sender, args);
		}
		#endregion

		private void visualStateButtonBindJyt_Click(object sender, RoutedEventArgs e)
		{
			var requestPayPwdDialog = new RequestPayPWDDialog();
			requestPayPwdDialog.Message = "绑定聚优特商家账户";
			// Continues only when the dialog returns true; cancelling leaves the control
			// unchanged.
			if (requestPayPwdDialog.ShowDialog(Window.GetWindow(this), false, false) == true)
			{
				var objectDictionary = new Dictionary<string, object>();
				var bindReq = new BindJYTRequest();
				// The password is passed through GlobalHelper.GetMd5Str before it is put into the
				// request.
				bindReq.JYTPaypwd = GlobalHelper.GetMd5Str(requestPayPwdDialog.PayPassword);
				bindReq.JYTUserName = visualStateTextBoxJytUsername.Text;
				bindReq.Token = BusinessEngine.Default.CurrentContext.Token;
				bindReq.UserName = BusinessEngine.Default.CurrentContext.User.UserName;
				objectDictionary.Add("Request", bindReq);
				// Passing this as the executor is what makes arg.CurrentExecutor == this true in
				// the completion and exception handlers.
				BusinessEngine.Default.Execute("USER", "JBACTIVEJYT", objectDictionary, this);
			}
		}

		/// <summary>
		/// 窗体上显示的消息通知
		/// </summary>
		private void showMsg(string title, string message, bool sign)
		{
			var fennonexMessageBox = new FennonexMessageBox();
			fennonexMessageBox.Title = title;
			fennonexMessageBox.Message = message;
			// State changes only when the box returns true, and the calling handlers re-enable the
			// control afterwards anyway.
			if (fennonexMessageBox.ShowDialog(Window.GetWindow(this), false, false) == true)
			{
				IsEnabled = sign;
				progressCycle.Close();
			}
		}

		private void visualStateTextBoxJytUsername_TextChanged(object sender, TextChangedEventArgs e)
		{
			// The bind button is enabled only while a username has been entered.
			if (visualStateTextBoxJytUsername.Text == "")
			{
				visualStateButtonBindJyt.IsEnabled = false;
			}
			else
			{
				visualStateButtonBindJyt.IsEnabled = true;
			}
		}

		public void DeatchHandlers()
		{
			BusinessEngine.Default.AutoDetachHandler(this);
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			var s = BusinessEngine.Default.CurrentContext.User.Jytuserid.ToString();
			// An empty string or "None" means no account is bound. Otherwise the control shows the
			// bound id and offers to change the binding.
			if (!string.IsNullOrEmpty(s) && !s.Equals("None"))
			{
				vsLableJytUsername.Content = "已绑定账户：";
				visualStateTextBoxJytUsername.Visibility = Visibility.Hidden;
				visualStateTextBoxBindedJytUserid.Visibility = Visibility.Visible;
				visualStateTextBoxBindedJytUserid.OrigialText = s;

				visualStateButtonBindJyt.Content = "修改绑定";
			}
		}
	}
}
