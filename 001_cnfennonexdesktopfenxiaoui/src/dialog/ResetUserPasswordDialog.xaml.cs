/*
 * Drives a WPF dialog that resets a login or pay password in two steps through the shared
 * BusinessEngine. First the user fills in a user name and a recipient and asks for a verification
 * code (SENDVCODE). Then they enter the code and a new password and submit it (VERIFICATIONVCODE).
 * The constructor attaches the attribute-tagged handler methods to the engine, and the Closing
 * handler detaches them. The handlers move their work onto the dialog's Dispatcher before touching
 * controls. The two Validate methods run on render and on each input change to switch the two
 * action buttons on or off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using FennoNex.Material.ServiceDataContract.User;

using cn.fennonex.desktop.fenxiao.ui.task;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.utils;


namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
	/// <summary>
	/// ResetUserPasswordDialog.xaml 的交互逻辑
	/// </summary>
	public partial class ResetUserPasswordDialog : Window, IBusinessEventHandler
	{
		/// <summary>
		/// 帮助类
		/// </summary>
		private cn.fennonex.desktop.fenxiao.common.GlobalHelper helper = new cn.fennonex.desktop.fenxiao.common.GlobalHelper();

		#region 属性

		/// <summary>
		/// Password type given to the constructor and sent as PwdType in the reset request; it is
		/// separate from ResetPasswordType, which picks the title and the log branch.
		/// </summary>
		int pwdType;

		internal int ResetPasswordType
		{
			get { return (int)GetValue(ResetPasswordTypeProperty); }
			set { SetValue(ResetPasswordTypeProperty, value); }
		}
		/// <summary>
		/// The default is 1, so the callback does not run until a different value is set. Setting 2
		/// switches to the pay title. Any value other than 1 or 2, such as 5, is rewritten to 1,
		/// which runs the callback again and sets the login title.
		/// </summary>
		internal static DependencyProperty ResetPasswordTypeProperty =
			DependencyProperty.Register("ResetPasswordType", typeof(int), typeof(ResetUserPasswordDialog), new PropertyMetadata(1, (obj, args) =>
			{
				if (obj is ResetUserPasswordDialog)
				{
					ResetUserPasswordDialog txtbox = (obj as ResetUserPasswordDialog);
					if (args.NewValue != null && args.NewValue is int)
					{
						switch ((int)args.NewValue)
						{
							case (int)ResetPasswordTypeEnum.LOGIN: txtbox.Title = Titlealias.ResetUserPasswordDialogTitle; break;
							case (int)ResetPasswordTypeEnum.PAY: txtbox.Title = Titlealias.ResetUserPayPWDDialogTitle; break;
							default: txtbox.ResetPasswordType = (int)ResetPasswordTypeEnum.LOGIN; break;
						}
					}
				}
			}
			));

		/// <summary>
		/// Hides the inherited Window.Title, so code that reads Title through this type gets this
		/// property, whose default is "密码重置".
		/// </summary>
		public string Title
		{
			get { return (string)GetValue(TitleProperty); }
			set { SetValue(TitleProperty, value); }
		}
		public static DependencyProperty TitleProperty =
			DependencyProperty.Register("Title", typeof(string), typeof(ResetUserPasswordDialog), new PropertyMetadata("密码重置",
				(obj, args) =>
				{
					if (obj is ResetUserPasswordDialog)
					{
						ResetUserPasswordDialog txtbox = (obj as ResetUserPasswordDialog);
						if (args.NewValue != null && args.NewValue is string)
						{
							txtbox.Title = args.NewValue as string;
						}
					}
				}));
		#endregion


		public ResetUserPasswordDialog(int pwdtype)
		{
			InitializeComponent();

			// Hides the progress indicator at start; the ExecuteHandlers show it and the result
			// handlers close it.
			progressCycle.Close();

			// Registers this dialog's handler methods with the engine; this must be undone at
			// Closing, or the engine keeps calling into a closed window.
			BusinessEngine.Default.AutoAttachHandler(this);

			pwdType = pwdtype;
		}

		#region 生命周期
		/// <summary>
		/// Runs both checks once the content is on screen, so the buttons start in a state that
		/// matches the empty fields.
		/// </summary>
		protected override void OnContentRendered(EventArgs e)
		{
			base.OnContentRendered(e);

			ValidateSendVCodeParameters();
			ValidateVCodeParameters();
		}

		private void visualStateTextBoxUserName_TextChanged(object sender, TextChangedEventArgs e)
		{
			ValidateSendVCodeParameters();
			ValidateVCodeParameters();
		}
		/// <summary>
		/// Mobile and email edits affect only the request-code button, because only
		/// ValidateSendVCodeParameters reads them.
		/// </summary>
		private void visualStateTextBoxMobile_TextChanged(object sender, TextChangedEventArgs e)
		{
			ValidateSendVCodeParameters();
		}

		private void visualStateTextBoxEmail_TextChanged(object sender, TextChangedEventArgs e)
		{
			ValidateSendVCodeParameters();
		}

		private void visualStateTextBoxVCode_TextChanged(object sender, TextChangedEventArgs e)
		{
			ValidateVCodeParameters();
		}

		private void passwordBoxLogonPWD_PasswordChanged(object sender, RoutedEventArgs e)
		{
			ValidateVCodeParameters();
		}

		private void passwordBoxPayPWD_PasswordChanged(object sender, RoutedEventArgs e)
		{
			ValidateVCodeParameters();
		}

		#endregion

		/// <summary>
		/// Enables the request-code button only when the user name has at least 2 characters, the
		/// mobile option is checked, and the mobile box reports ReadyToUpdate. Choosing email alone
		/// never enables it here.
		/// </summary>
		private void ValidateSendVCodeParameters()
		{
			if (this.visualStateTextBoxUserName.Text.Length >= 2
				&& (this.radioButtonMobile.IsChecked ?? false) && this.visualStateTextBoxMobile.ReadyToUpdate)
			{
				this.visualStateButtonRequestVCode.IsEnabled = true;
			}
			else
			{
				this.visualStateButtonRequestVCode.IsEnabled = false;
			}
		}

		/// <summary>
		/// Enables the reset button when the user name has at least 2 characters, the new password
		/// has at least 6, and the confirmation matches exactly. For example, "abc123" with
		/// "abc123" enables it, while "abc123" with "abc12" does not. The verification code and the
		/// pay password box are not part of this check.
		/// </summary>
		private void ValidateVCodeParameters()
		{
			if (this.visualStateTextBoxUserName.Text.Length >= 2
				&& this.passwordBoxLogonPWD.Password.Length >= 6
				&& this.passwordBoxLogonPWDConfirm.Password.Equals(this.passwordBoxLogonPWD.Password))
			{
				this.visualStateButtonResetPWT.IsEnabled = true;
			}
			else
			{
				this.visualStateButtonResetPWT.IsEnabled = false;
			}
		}
		#region 业务操作
		[BusinessEventHandlerAttribute("USER", "SENDVCODE", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
		public void USER_SENDVCODE_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
		{
			// Marshals to the UI thread. The CurrentExecutor test reacts only to requests this
			// dialog started, because it passes itself as the executor to Execute.
			Dispatcher.BeginInvoke(new BusinessExceptionDelegate(
				(obj, arg) =>
				{
					if (arg.CurrentExecutor == this)
					{
						helper.showMsg(Titlealias.ExecuteErrorTitle, arg.TraceException.Message, progressCycle);
						this.IsEnabled = true;
					}
				}), sender, args);
		}

		[BusinessEventHandlerAttribute("USER", "SENDVCODE", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
		public void USER_SENDVCODE_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
		{
			if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
			{
				Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
					(obj, arg) =>
					{
						if (arg.CurrentExecutor == this)
						{
							FennonexMessageBox fennonexMessageBox = new FennonexMessageBox();
							fennonexMessageBox.Title = Titlealias.ResetPasswordSendVCodeTitle;
							fennonexMessageBox.ImgAddr = Titlealias.SendVCodeMessageImgAddr;
							fennonexMessageBox.Message = string.Format(Titlealias.SuccessExitTitle);
							// Re-enables the dialog and hides the spinner only if the message box
							// returns true; on false or null the dialog stays disabled.
							if (StudioExtension.ShowDialog(fennonexMessageBox, Window.GetWindow(this), false, false) ?? false)
							{
								this.IsEnabled = true;
								progressCycle.Close();
							}
						}
					}), sender, args);
			}
			else
			{
				Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
					(obj, arg) =>
					{
						if (arg.CurrentExecutor == this)
						{
							FennonexMessageBox fennonexMessageBox = new FennonexMessageBox();
							fennonexMessageBox.Title = Titlealias.ResetPasswordSendVCodeFailTitle;
							// The failure reason comes from the result dictionary under
							// BusinessFieldAlias.Message.
							fennonexMessageBox.Message = string.Format(Titlealias.ResetPasswordSendVCodeFailTitle + "，原因：{0}", arg.Results[BusinessFieldAlias.Message]);
							if (StudioExtension.ShowDialog(fennonexMessageBox, Window.GetWindow(this), false, false) ?? false)
							{
								this.IsEnabled = true;
								progressCycle.Close();
							}
						}
					}), sender, args);
			}
		}

		[BusinessEventHandlerAttribute("USER", "SENDVCODE", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
		public void USER_SENDVCODE_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
		{
			// Locks the dialog and shows the spinner while the code request runs.
			Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(
				(obj, arg) =>
				{
					if (arg.CurrentExecutor == this)
					{
						this.IsEnabled = false;
						progressCycle.Show();
					}
				}), sender, args);
		}

		private void visualStateButtonRequestVCode_Click(object sender, RoutedEventArgs e)
		{
			SendVcodeRequest request = new SendVcodeRequest();
			// Mobile checked sends the mobile text with SendType 1; otherwise it sends the email
			// text with SendType 2.
			request.Recipient = this.radioButtonMobile.IsChecked ?? false ? this.visualStateTextBoxMobile.Text : this.visualStateTextBoxEmail.Text;
			request.SendType = this.radioButtonMobile.IsChecked ?? false ? 1 : 2;
			request.Token = BusinessEngine.Default.CurrentContext.Token;
			// The user name is trimmed here but sent untrimmed in the reset request.
			request.UserName = this.visualStateTextBoxUserName.Text.Trim();

			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add(BusinessFieldAlias.RequestVCode, request);
			// Passing this as the executor is what lets the CurrentExecutor checks in the
			// SENDVCODE handlers match.
			BusinessEngine.Default.Execute(UserModuleDictionary.UserModule, UserModuleDictionary.SendVCodeByResetPWD, parameters, this);
		}
		#endregion

		#region
		[BusinessEventHandlerAttribute("USER", "VERIFICATIONVCODE", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
		public void USER_VERIFICATIONVCODE_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
		{
			Dispatcher.BeginInvoke(new BusinessExceptionDelegate(
				(obj, arg) =>
				{
					// Shows the engine's exception message; unlike the SENDVCODE exception
					// handler, it does not compare CurrentExecutor or re-enable the dialog.
					helper.showMsg(Titlealias.ExecuteErrorTitle, arg.TraceException.Message, false);
				}), sender, args);
		}

		[BusinessEventHandlerAttribute("USER", "VERIFICATIONVCODE", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
		public void USER_VERIFICATIONVCODE_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
		{
			if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
			{
				Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
					(obj, arg) =>
					{
						// Shows the success message, passing progressCycle and true to the helper,
						// then re-enables the dialog.
						helper.showMsg(Titlealias.SuccessExitTitle, "密码重置成功", progressCycle, true);
						this.IsEnabled = true;
					}), sender, args);
			}
			else
			{
				Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
					(obj, arg) =>
					{
						if (arg.CurrentExecutor == this)
						{
							FennonexMessageBox fennonexMessageBox = new FennonexMessageBox();
							fennonexMessageBox.Title = Titlealias.UserROPasswordFailTitle;
							// Builds the failure text from the dialog's own Title, so a pay reset
							// reads as the pay title followed by "失败，原因：" and the reason.
							fennonexMessageBox.Message = string.Format("{0}失败，原因：{1}", Title, arg.Results[BusinessFieldAlias.Message]);
							if (StudioExtension.ShowDialog(fennonexMessageBox, Window.GetWindow(this), false, false) ?? false)
							{
								this.IsEnabled = true;
								progressCycle.Close();
							}
						}
					}), sender, args);
			}
		}

		[BusinessEventHandlerAttribute("USER", "VERIFICATIONVCODE", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
		public void USER_VERIFICATIONVCODE_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
		{
			// Locks the dialog and shows the spinner while verification runs.
			Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(
				(obj, arg) =>
				{
					if (arg.CurrentExecutor == this)
					{
						this.IsEnabled = false;
						progressCycle.Show();
					}
				}), sender, args);
		}

		private void visualStateButtonResetPWT_Click(object sender, RoutedEventArgs e)
		{
			UpdatePwdByVcodeRequest request = new UpdatePwdByVcodeRequest();
			// The new password is sent as an MD5 string made by GlobalHelper.GetMd5Str; the
			// confirmation box is not sent.
			request.NewPwd = cn.fennonex.desktop.fenxiao.common.GlobalHelper.GetMd5Str(this.passwordBoxLogonPWD.Password);
			request.Token = BusinessEngine.Default.CurrentContext.Token;
			request.UserName = this.visualStateTextBoxUserName.Text;
			request.Vcode = this.visualStateTextBoxVCode.Text;
			request.PwdType = this.pwdType;

			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add(BusinessFieldAlias.RequestVCode, request);
			// The trace log below is written once Execute returns, without waiting for the result
			// handlers, so it does not record whether the reset succeeded.
			BusinessEngine.Default.Execute(UserModuleDictionary.UserModule, UserModuleDictionary.VerificationVCode, parameters, this);

			// A value of 1 writes to the login-password log and 2 to the pay-password log; these
			// match the enum values.
			if (ResetPasswordType == 1)
			{
				LogHelper.WriteTraceLog(LogPath.ResetLogonPWDLogPath, Logalias.ResetLogonPWDLogTitle, Logalias.ResetLogonPWDLogDescription, Logalias.ResetTimeTitle + DateTime.Now.ToString(), visualStateTextBoxUserName.Text);
			}
			if (ResetPasswordType == 2)
			{
				LogHelper.WriteTraceLog(LogPath.ResetPayPWDLogPath, Logalias.ResetPayPWDLogTitle, Logalias.ResetPayPWDLogDescription, Logalias.ResetTimeTitle + DateTime.Now.ToString(), visualStateTextBoxUserName.Text);
			}
		}
		#endregion

		private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Lets the user drag the dialog by pressing the left mouse button on it.
		/// </summary>
		private void resetUserPayPWDDialog_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this.DragMove();
		}

		private void resetUserPayPWDDialog_Closing(object sender, CancelEventArgs e)
		{
			// Detaches the engine handlers attached in the constructor before the window goes
			// away.
			BusinessEngine.Default.AutoDetachHandler(this);
		}

		/// <summary>
		/// Public way to detach the same handlers without closing the window.
		/// </summary>
		public void DeatchHandlers()
		{
			BusinessEngine.Default.AutoDetachHandler(this);
		}
	}

	/// <summary>
	/// Values 1 and 2 match the cases in the ResetPasswordType callback and the log branches in the
	/// reset click handler.
	/// </summary>
	public enum ResetPasswordTypeEnum
	{
		LOGIN = 1,
		PAY = 2
	}

}
