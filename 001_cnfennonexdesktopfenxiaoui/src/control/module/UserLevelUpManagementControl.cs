/*
 * A WPF control that lets the logged-on user request an account level upgrade through the shared
 * BusinessEngine. It reads the level flags from the engine's current context, sets up the page for
 * one of four modes and registers itself for business events. The confirm button builds a
 * UserUpgradeRequest and runs the USER/LEVELUP module with this control as the executor. The
 * engine then calls the attributed handlers for start, finish and error, which disable or enable
 * the control and show or close the progress indicator. A finished LEVELUP starts USER/QUERYINFO,
 * whose success handler lays the page out again, and DeatchHandlers undoes the registration.
 */
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using FennoNex.Material.ServiceDataContract.User;
using System;
using System.Collections.Generic;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Threading;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
	public partial class UserLevelUpManagementControl : UserControl, IBusinessEventHandler
	{
		/// <summary>
		/// Page mode chosen by RefreshPageLayout from the UserLevel flags; it decides which request
		/// the confirm button sends.
		/// </summary>
		private enum _enumUserLevel
		{
			NormalLevelUser = 0,
			SaleLavelUser,
			SupplyLevelUser,
			UnknownUser
		}

		/// <summary>
		/// Written only by RefreshPageLayout and read by the click handler, where the supply and
		/// unknown modes send nothing.
		/// </summary>
		private UserLevelUpManagementControl._enumUserLevel _currentLogonUserLevel;


		private GlobalHelper helper;

		public UserLevelUpManagementControl()
		{
			helper = new GlobalHelper();
			// InitializeComponent must come first, because ValidateParameters and
			// RefreshPageLayout both use named elements from the markup.
			InitializeComponent();
			ValidateParameters();
			// Registers the attributed handler methods below with the engine; DeatchHandlers
			// reverses this.
			BusinessEngine.Default.AutoAttachHandler(this);
			RefreshPageLayout();
		}


		private void visualStateButtonConfirm_Click(object sender, RoutedEventArgs e)
		{
			if (_currentLogonUserLevel == _enumUserLevel.NormalLevelUser)
			{
				UserUpgradeRequest request = new UserUpgradeRequest();
				request.ActiveCode = visualStateTextBoxActiveCode.Text;
				request.Token = BusinessEngine.Default.CurrentContext.Token;
				// The selected item's Tag must hold an integer string, or int.Parse throws before
				// anything is sent.
				request.UpgradeType = int.Parse((comboBoxMType.SelectedItem as ComboBoxItem).Tag.ToString());
				request.UpgradeWay = 1;
				request.UserName = BusinessEngine.Default.CurrentContext.User.UserName;
				Dictionary<string, object> parameters = new Dictionary<string, object>();
				parameters.Add("request", request);
				// Passing this as executor lets the LEVELUP handlers tell their own runs from runs
				// started by other controls.
				BusinessEngine.Default.Execute("USER", "LEVELUP", parameters, this);
			}
			else if (_currentLogonUserLevel == _enumUserLevel.SaleLavelUser)
			{
				// Sale mode needs no activation code; it asks for a pay password, and if the
				// dialog returns false or null no request is sent.
				RequestPayPWDDialog dialog = new RequestPayPWDDialog();
				if (dialog.ShowDialog().GetValueOrDefault(false))
				{
					UserUpgradeRequest request = new UserUpgradeRequest();
					request.Token = BusinessEngine.Default.CurrentContext.Token;
					request.UpgradeWay = 2;
					request.UserName = BusinessEngine.Default.CurrentContext.User.UserName;
					// The password goes into the request only after passing through
					// GlobalHelper.GetMd5Str.
					request.PayPwd = GlobalHelper.GetMd5Str(dialog.PayPassword);
					Dictionary<string, object> parameters = new Dictionary<string, object>();
					parameters.Add("request", request);
					BusinessEngine.Default.Execute("USER", "LEVELUP", parameters, this);
				}
			}
		}


		private void visualStateTextBoxActiveCode_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Re-checks the 16-character rule on every edit, so the button follows the typed
			// length.
			ValidateParameters();
		}


		[BusinessEventHandler("USER", "LEVELUP", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
		public void USER_LEVELUP_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
		{
			// UI work is queued through Dispatcher.BeginInvoke, so it runs on the control's thread
			// whatever thread raises the event.
			this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((object obj, BusinessExceptionEventArgs arg) =>
			{
				// Ignores LEVELUP errors from runs this instance did not start.
				if (arg.CurrentExecutor == (object)this)
				{
					FennonexMessageBoxBig messageBox = new FennonexMessageBoxBig();
					messageBox.Title = "提示";
					messageBox.Message = string.Format("忙碌中出现异常:\r\n\r\n{0}", arg.TraceException.Message);
					// Blocks until the message box closes, then re-enables the page and hides the
					// progress indicator.
					StudioExtension.ShowDialog(messageBox, Window.GetWindow(this), false, false).GetValueOrDefault(false);
					this.IsEnabled = true;
					progressCycle.Close();
				}
			}), new object[] { sender, args });
		}


		[BusinessEventHandler("USER", "LEVELUP", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
		public void USER_LEVELUP_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
		{
			this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((object obj, BusinessModuleExecutedEventArgs arg) =>
			{
				if (arg.CurrentExecutor == (object)this)
				{
					this.IsEnabled = true;
					progressCycle.Close();
					RefreshPageLayout();
					// Sent with a null executor; the QUERYINFO handlers below do not filter by
					// executor, so they still react and lay the page out again once fresh user
					// data arrives.
					BusinessEngine.Default.Execute("USER", "QUERYINFO", (Dictionary<string, object>)BusinessEngine.EmptyParameters, null);
					ClearTextBoxActiveCode();
					FennonexMessageBox messageBox = new FennonexMessageBox();
					messageBox.Title = "提示";
					messageBox.ImgAddr = "../../Resources/Images/Desktop/icon_failure.png";
					// Only the Success result gives the completed message; any other result gives
					// the unsuccessful one.
					messageBox.Message = arg.Result.Equals(BusinessModuleExecuteResult.Success) ? string.Format("升级操作已完成。", new object[0]) : "升级操作未成功。";
					StudioExtension.ShowDialog(messageBox, Window.GetWindow(this), false, false).GetValueOrDefault(false);
					this.IsEnabled = true;
					progressCycle.Close();
				}
			}), new object[] { sender, args });
		}


		[BusinessEventHandler("USER", "LEVELUP", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
		public void USER_LEVELUP_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
		{
			this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((object obj, BusinessModuleExecuteEventArgs arg) =>
			{
				if (arg.CurrentExecutor == (object)this)
				{
					this.IsEnabled = false;
					progressCycle.Show();
				}
			}), new object[] { sender, args });
		}


		[BusinessEventHandler("USER", "QUERYINFO", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
		public void USER_QUERYINFO_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
		{
			this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((object obj, BusinessExceptionEventArgs arg) =>
			{
				// Leaves the control disabled after a QUERYINFO error, unlike the LEVELUP error
				// path.
				this.IsEnabled = false;
				progressCycle.Close();
			}), new object[] { sender, args });
		}


		[BusinessEventHandler("USER", "QUERYINFO", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
		public void USER_QUERYINFO_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
		{
			// The result is checked before dispatching: success lays the page out and enables it,
			// any other result leaves it disabled.
			if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
			{
				this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((object obj, BusinessModuleExecutedEventArgs arg) =>
				{
					RefreshPageLayout();
					this.IsEnabled = true;
					progressCycle.Close();
				}), new object[] { sender, args });
			}
			else
			{
				this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((object obj, BusinessModuleExecutedEventArgs arg) =>
				{
					this.IsEnabled = false;
					progressCycle.Close();
				}), new object[] { sender, args });
			}
		}


		[BusinessEventHandler("USER", "QUERYINFO", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
		public void USER_QUERYINFO_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
		{
			this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((object obj, BusinessModuleExecuteEventArgs arg) =>
			{
				this.IsEnabled = false;
				progressCycle.Show();
			}), new object[] { sender, args });
		}


		private void ValidateParameters()
		{
			// Only applies while UserLevel has bit 4 set, and enables the button only for exactly
			// 16 characters (15 or 17 disable it). For other levels, RefreshPageLayout alone
			// decides the button state.
			if (((int)BusinessEngine.Default.CurrentContext.UserLevel & 4) != 0)
			{
				if (visualStateTextBoxActiveCode.Text.Length == 16)
				{
					this.visualStateButtonLevelUp.IsEnabled = true;
				}
				else
				{
					this.visualStateButtonLevelUp.IsEnabled = false;
				}
			}
		}


		private void RefreshPageLayout()
		{
			this.labelUserLevel.Content = BusinessEngine.Default.CurrentContext.UserTypeString;
			// Flags are tested in the order 4, 8, 16 and the first match wins, so a level of 12 (4
			// and 8 both set) gets normal mode.
			if (((int)BusinessEngine.Default.CurrentContext.UserLevel & 4) != 0)
			{
				this._currentLogonUserLevel = _enumUserLevel.NormalLevelUser;
				this.labelUserLevel.ToolTip = String.Format("{0}", BusinessEngine.Default.CurrentContext.UserTypeString);
				this.visualStateTextBoxActiveCode.RequireRegexMatch = true;
			}
			else if (((int)BusinessEngine.Default.CurrentContext.UserLevel & 8) != 0)
			{
				this._currentLogonUserLevel = _enumUserLevel.SaleLavelUser;
				this.labelUserLevel.ToolTip = String.Format("分销商", BusinessEngine.Default.CurrentContext.UserTypeString);
				// Removes the first item only while exactly two remain, so repeated refreshes
				// remove at most one item.
				if (this.comboBoxMType.Items.Count == 2)
				{
					this.comboBoxMType.Items.RemoveAt(0);
					this.comboBoxMType.SelectedIndex = 0;
				}
				this.vsLableActiveCode.Content = "代理升级";
				// Fills the box with fixed text and makes it read-only; RequireRegexMatch is
				// turned off so that text needs no pattern match.
				this.visualStateTextBoxActiveCode.Text = "无需升级码";
				this.visualStateTextBoxActiveCode.RequireRegexMatch = false;
				this.visualStateTextBoxActiveCode.IsReadOnly = true;
				// The button is enabled here directly, because ValidateParameters ignores users
				// without bit 4.
				this.visualStateButtonLevelUp.IsEnabled = true;
			}
			else if (((int)BusinessEngine.Default.CurrentContext.UserLevel & 16) != 0)
			{
				this._currentLogonUserLevel = _enumUserLevel.SupplyLevelUser;
				this.visualStateButtonLevelUp.IsEnabled = false;
				this.visualStateTextBoxActiveCode.IsEnabled = false;
				this.comboBoxMType.IsEnabled = false;
				this.labelUserLevel.ToolTip = "供应商";
				// Supply users can't upgrade, so the code entry is hidden and every input is
				// disabled.
				this.vsLableActiveCode.Visibility = Visibility.Collapsed;
				this.visualStateTextBoxActiveCode.Visibility = Visibility.Collapsed;
			}
			else
			{
				// Fallback when none of the three bits is set: every input is disabled.
				this._currentLogonUserLevel = _enumUserLevel.UnknownUser;
				this.visualStateTextBoxActiveCode.IsEnabled = false;
				this.comboBoxMType.IsEnabled = false;
				this.visualStateButtonLevelUp.IsEnabled = false;
				this.labelUserLevel.ToolTip = "未知用户类型";
			}
		}


		private void ClearTextBoxActiveCode()
		{
			// Setting Text raises TextChanged, so ValidateParameters runs again with an empty
			// code.
			this.visualStateTextBoxActiveCode.Text = "";
		}


		/// <summary>
		/// Call this when the control is discarded, so engine events stop reaching its handlers.
		/// </summary>
		public void DeatchHandlers()
		{
			cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.AutoDetachHandler(this);
		}
	}
}
