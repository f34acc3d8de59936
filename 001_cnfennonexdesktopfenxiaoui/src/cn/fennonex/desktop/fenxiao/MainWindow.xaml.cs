/*
 * Main shell window of the desktop client, tying a left control panel, a module panel and a main
 * interface area together. Activating a block fills the module list, and activating a module swaps
 * the control shown on the right. On construction it builds a WinForms tray icon with exit and
 * sign-out items, then enables, hides or re-icons blocks and module buttons by the GH/FX version
 * tag and the user's level. Each later block activation reapplies per-level visibility. Sign-out
 * is sent to BusinessEngine as a USER/LOGOUT request with this window as executor, and the three
 * attributed handlers disable the window, re-enable it on error, or on completion raise LogOut,
 * which detaches handlers and closes the window.
 */
namespace cn.fennonex.desktop.fenxiao
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Threading;

	using System.Windows.Forms;
	using cn.fennonex.desktop.fenxiao.ui.control;
	using cn.fennonex.desktop.fenxiao.ui.dialog;
	using cn.fennonex.desktop.fenxiao.ui.widget;
	using cn.fennonex.desktop.fenxiao.service.business;

	using FennoNex.Material.ServiceDataContract.User;
	using System.Windows.Media.Imaging;
	using cn.fennonex.desktop.fenxiao.service.business.module;
	using cn.fennonex.desktop.fenxiao.common;

	/// <summary>
	/// MainWindow.xaml 的交互逻辑
	/// </summary>
	public partial class MainWindow : Window, IBusinessEventHandler
	{
		/// <summary>
		/// 当用户退出时的事件委托
		/// </summary>
		public event EventHandler<RoutedEventArgs> LogOut;


		/// <summary>
		/// Tray icon for the lifetime of the window; each close or exit path sets Visible to false
		/// first, because a WinForms NotifyIcon otherwise stays in the tray after the window or
		/// process is gone.
		/// </summary>
		private System.Windows.Forms.NotifyIcon _InnerNotifyIcon = null;
		/// <summary>
		/// The menu items are kept in fields as well as in the context menu, so their Click
		/// handlers live as long as the window.
		/// </summary>
		private System.Windows.Forms.MenuItem _LogoutMenuItem = null;
		private System.Windows.Forms.MenuItem _ExitMenuItem = null;

		
		/// <summary>
		/// 初始化 MainWindow 类的新实例。
		/// </summary>
		public MainWindow()
		{
			// Must run first: the named widgets used below (controlPanelWidget,
			// userInformationWidget and others) exist only after the XAML is loaded.
			this.InitializeComponent();

			// Registers this window with the engine so the attributed USER_LOGOUT handlers below
			// can receive events; DeatchHandlers undoes this with AutoDetachHandler.
			BusinessEngine.Default.AutoAttachHandler(this);

			_InnerNotifyIcon = new System.Windows.Forms.NotifyIcon();
			_InnerNotifyIcon.Icon = Properties.Resources.AppIcon;
			_InnerNotifyIcon.Visible = true;
			_InnerNotifyIcon.ContextMenu = new System.Windows.Forms.ContextMenu();

			_ExitMenuItem = new System.Windows.Forms.MenuItem();
			_ExitMenuItem.Text = "退出(&X)";
			_ExitMenuItem.Click += new EventHandler(_ExitMenuItem_Click);
			_InnerNotifyIcon.ContextMenu.MenuItems.Add(_ExitMenuItem);

			_LogoutMenuItem = new System.Windows.Forms.MenuItem();
			_LogoutMenuItem.Text = "签退(&L)";
			_LogoutMenuItem.Click += new EventHandler(_LogoutMenuItem_Click);
			_InnerNotifyIcon.ContextMenu.MenuItems.Add(_LogoutMenuItem);
			// Tooltip text shows the running assembly's version from its metadata.
			_InnerNotifyIcon.Text = string.Format("云栈营销工作室 {0}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);
			_InnerNotifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(_InnerNotifyIcon_MouseClick);
			// Runs after InitializeComponent because it reads and changes the control panel's
			// block buttons and their ModuleButtons lists.
			SetCurrentVersionView();

			//订阅用户激活事件
			this.userInformationWidget.setUserActive += new UserInformationWidget.SetUserActive(SetUserActived);
			//修改密码后退出登录（用户管理 [1] 修改密码）
			((cn.fennonex.desktop.fenxiao.ui.control.module.UserPasswordManagementControl)this.controlPanelWidget.businessBlockButtonUserInfo.ModuleButtons[1].ModuleControl).LogOut += new EventHandler<RoutedEventArgs>(UserPasswordManagementControl_LogOut);
		}

		/// <summary>
		/// 修改密码的控件已退出登录：如同本窗口自己的退出
		/// </summary>
		private void UserPasswordManagementControl_LogOut(object sender, RoutedEventArgs e)
		{
			// Hidden before OnLogOut, which closes the window, so the icon does not remain once
			// the window is gone.
			_InnerNotifyIcon.Visible = false;
			OnLogOut();
		}

		/// <summary>
		///设置左侧的用户信息模块点击
		/// </summary>
		public void SetUserActived()
		{
			// Invoke is synchronous and marshals onto the widget's UI thread, so this may be
			// called from a non-UI thread; the caller waits until the block and inner widget are
			// set.
			this.controlPanelWidget.Dispatcher.Invoke(new Action(() =>
				{
					//调用用户信息功能按钮
					this.controlPanelWidget.ActivedBlock = this.controlPanelWidget.businessBlockButtonUserInfo;
					//右侧主程序默认用户管理
					this.mainInterfaceWidget.Module = "对账管理";
					// The label and the control must match: index 5 of the user-info block's
					// ModuleButtons is the control shown under the 对账管理 heading, so reordering
					// those buttons changes what appears here.
					this.mainInterfaceWidget.InnerWidget = this.controlPanelWidget.businessBlockButtonUserInfo.ModuleButtons[5].ModuleControl;
				}));
		}

		private void SetCurrentVersionView()
		{
            // Any LOGONSTATUS other than "GH" or "FX" leaves CurrentVersionTag as it was; if that
            // tag is neither value, neither branch below runs and only the level-1 changes apply.
            if (BusinessEngine.Default.CurrentConfig.LOGONSTATUS == "GH")
                DefaultConfigUtils.CurrentVersionTag = VersionTag.GH;
            else if (BusinessEngine.Default.CurrentConfig.LOGONSTATUS == "FX")
                DefaultConfigUtils.CurrentVersionTag = VersionTag.FX;

			//用户管理按钮
			BusinessBlockButton businessBlockButtonOrderInfo = this.controlPanelWidget.businessBlockButtonOrderInfo;
			//基础设置按钮
			BusinessBlockButton businessBlockButtonUserInfo = this.controlPanelWidget.businessBlockButtonUserInfo;
			//营销工具按钮
			BusinessBlockButton businessBlockButtonProductInfo = this.controlPanelWidget.businessBlockButtonProductInfo;
			//淘宝和第三方平台的按钮
			BusinessBlockButton businessBlockButtonTaoBaoInfo = this.controlPanelWidget.businessBlockButtonTaoBaoInfo;
			//店铺基础数据
			BusinessBlockButton businessBlockButtonSaleInfo = this.controlPanelWidget.businessBlockButtonSaleInfo;

			// Level-1 users get the TaoBao and sale blocks disabled, and their icons swapped for
			// the images under Assets/Default, which resolve as relative pack URIs against the
			// application's resources.
			if (BusinessEngine.Default.CurrentContext.UserLevelInt == 1)
			{
				businessBlockButtonTaoBaoInfo.IsEnabled = false;
				BitmapImage imageBlockTaobaoIcon = new BitmapImage(new Uri(@"/Assets/Default/Images/business-block-taobao-icon.png", UriKind.Relative));
				businessBlockButtonTaoBaoInfo.imageButton.Source = imageBlockTaobaoIcon;
				businessBlockButtonSaleInfo.IsEnabled = false;
				BitmapImage imageBlockSaleIcon = new BitmapImage(new Uri(@"/Assets/Default/Images/business-block-taobaoproudctinfo-icon.png", UriKind.Relative));
				businessBlockButtonSaleInfo.imageButton.Source = imageBlockSaleIcon;
			}
			// GH layout: in the order block buttons 0 and 1 are collapsed and button 2 becomes the
			// default; button 4 of the user-info block is hidden; in the TaoBao block buttons 0
			// and 1 are hidden and button 2 is made default and visible. All of this depends on
			// the fixed index order of each ModuleButtons list.
			if (DefaultConfigUtils.CurrentVersionTag == VersionTag.GH)
			{
				businessBlockButtonProductInfo.IsEnabled = true;
				//营销工作室
				BitmapImage imageBlockProductInfoIcon = new BitmapImage(new Uri(@"/Assets/GH/Images/business-block-proudctinfo-icon.png", UriKind.Relative));
				businessBlockButtonProductInfo.imageButton.Source = imageBlockProductInfoIcon;
				//用户管理 禁用订单设置
				businessBlockButtonOrderInfo.ModuleButtons[0].IsDefault = false;
				businessBlockButtonOrderInfo.ModuleButtons[0].Visibility = Visibility.Collapsed;
				businessBlockButtonOrderInfo.ModuleButtons[0].ModuleControl.Visibility = Visibility.Hidden;
				businessBlockButtonOrderInfo.ModuleButtons[1].Visibility = Visibility.Collapsed;
				businessBlockButtonOrderInfo.ModuleButtons[1].ModuleControl.Visibility = Visibility.Hidden;
				businessBlockButtonOrderInfo.ModuleButtons[2].IsDefault = true;

				// If the product block is already active when the view is set up, both panels are
				// shown so its content is not left hidden.
				if (businessBlockButtonProductInfo.IsActive == true)
				{
					this.mainInterfaceWidget.Visibility = Visibility.Visible;
					this.modulePanelWidget.Visibility = Visibility.Visible;
				}
				//订单管理 禁用导入订单
				businessBlockButtonUserInfo.ModuleButtons[4].Visibility = Visibility.Collapsed;
				businessBlockButtonUserInfo.ModuleButtons[4].ModuleControl.Visibility = Visibility.Hidden;
				//淘宝 商品管理 默认为淘宝商店
				businessBlockButtonTaoBaoInfo.ModuleButtons[0].IsDefault = false;
				businessBlockButtonTaoBaoInfo.ModuleButtons[0].Visibility = Visibility.Collapsed;
				businessBlockButtonTaoBaoInfo.ModuleButtons[0].ModuleControl.Visibility = Visibility.Collapsed;
				businessBlockButtonTaoBaoInfo.ModuleButtons[1].IsDefault = false;
				businessBlockButtonTaoBaoInfo.ModuleButtons[1].Visibility = Visibility.Collapsed;
				businessBlockButtonTaoBaoInfo.ModuleButtons[1].ModuleControl.Visibility = Visibility.Hidden;
				businessBlockButtonTaoBaoInfo.ModuleButtons[2].IsDefault = true;
				businessBlockButtonTaoBaoInfo.ModuleButtons[2].Visibility = Visibility.Visible;
				businessBlockButtonTaoBaoInfo.ModuleButtons[2].ModuleControl.Visibility = Visibility.Visible;
			}
			// FX layout undoes the GH changes: order buttons 0 and 1 and user-info button 4 are
			// made visible again with their controls, and the default moves back from order button
			// 2 to button 0; the product block is disabled with the FX icon.
			if (DefaultConfigUtils.CurrentVersionTag == VersionTag.FX)
			{
				businessBlockButtonProductInfo.IsEnabled = false;
				BitmapImage imageBlockProductInfoIcon = new BitmapImage(new Uri(@"/Assets/FX/Images/business-block-proudctinfo-icon.png", UriKind.Relative));
				businessBlockButtonProductInfo.imageButton.Source = imageBlockProductInfoIcon;
				businessBlockButtonOrderInfo.ModuleButtons[0].IsDefault = true;
				businessBlockButtonOrderInfo.ModuleButtons[0].Visibility = Visibility.Visible;
				businessBlockButtonOrderInfo.ModuleButtons[1].Visibility = Visibility.Visible;
				businessBlockButtonOrderInfo.ModuleButtons[2].IsDefault = false;
				businessBlockButtonUserInfo.ModuleButtons[4].Visibility = Visibility.Visible;

				businessBlockButtonOrderInfo.ModuleButtons[0].ModuleControl.Visibility = Visibility.Visible;
				businessBlockButtonOrderInfo.ModuleButtons[1].ModuleControl.Visibility = Visibility.Visible;
				businessBlockButtonUserInfo.ModuleButtons[4].ModuleControl.Visibility = Visibility.Visible;
				businessBlockButtonOrderInfo.ModuleButtons[2].ModuleControl.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// Exit path: the tray icon is hidden, the logout request is sent, and the process ends
		/// with Environment.Exit(0) right after Close, without waiting for the engine's executed
		/// event.
		/// </summary>
		private void _ExitMenuItem_Click(object sender, EventArgs e)
		{
			_InnerNotifyIcon.Visible = false;
			this.LogOutWrite();

			this.Close();
			System.Environment.Exit(0);
		}

		/// <summary>
		/// Only sends the request; the window reacts later through the USER_LOGOUT handlers, which
		/// disable it at start and raise LogOut on completion.
		/// </summary>
		private void _LogoutMenuItem_Click(object sender, EventArgs e)
		{
			LogOutWrite();
		}

		private void LogOutWrite()
		{
			//上传退出信息
			LogoutRequest request = new LogoutRequest();
			// Token and user name come from the engine's current context, so this must run while
			// that context still holds the signed-in user.
			request.Token = BusinessEngine.Default.CurrentContext.Token;
			request.UserName = BusinessEngine.Default.CurrentContext.UserName;
			Dictionary<string, object> args = new Dictionary<string, object>();
			args.Add("request", request);
			// Passing this as the executor lets the handlers below ignore LOGOUT events started by
			// other executors.
			BusinessEngine.Default.Execute("USER", "LOGOUT", args, this);
		}

		private void _InnerNotifyIcon_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Visibility is derived from the toggled ShowInTaskbar, so taskbar presence and
			// visibility always change together. MouseClick is raised for any button, and e.Button
			// is not checked, so a right-click that opens the menu also toggles.
			this.ShowInTaskbar = !this.ShowInTaskbar;
			this.Visibility = this.ShowInTaskbar ? Visibility.Visible : Visibility.Hidden;
		}

		private void visualStateButtonDialogClose_Click(object sender, RoutedEventArgs e)
		{
			// Closes and ends the process directly; no LogOutWrite call is made here.
			_InnerNotifyIcon.Visible = false;
			this.Close(); 
			System.Environment.Exit(0);
		}

		private void mainInterfaceWidget_ActivedWelcomeModule(object sender, RoutedEventArgs e)
		{
			// Forwards the welcome-module activation to the module panel, passing null for both
			// NavigateTo arguments.
			modulePanelWidget.NavigateTo(null, null);
		}

		private void modulePanelWidget_ModuleActived(object sender, ModulePanelWidget.ModulePanelModuleActivedEventArgs e)
		{
			// Whatever the module panel activates becomes the heading and the control of the main
			// interface area.
			mainInterfaceWidget.Module = e.ActivedModule;
			mainInterfaceWidget.InnerWidget = e.ActivedModuleControl;
		}

		private void controlPanelWidget_BlockActived(object sender, ControlPanelWidget.ControlPanelBlockActivedEventArgs e)
		{
			//判断用户的级别
			int userLevel = BusinessEngine.Default.CurrentContext.UserLevelInt;

			// The module panel takes its welcome module and button list from the activated block,
			// so the per-level visibility changes below apply to the buttons now on screen.
			this.modulePanelWidget.WelcomeModule = e.WelcomeModule;
			this.modulePanelWidget.ModuleButtons = e.ModuleButtons;

			// Both panels are shown first on every activation, so a hide from an earlier FX 营销工作室
			// click does not persist into other blocks.
			this.mainInterfaceWidget.Visibility = Visibility.Visible;
			this.modulePanelWidget.Visibility = Visibility.Visible;

			//显示/隐藏区域
			if (e.BlockName == "营销工作室" && DefaultConfigUtils.CurrentVersionTag == VersionTag.FX)
			{
				this.mainInterfaceWidget.Visibility = Visibility.Hidden;
				this.modulePanelWidget.Visibility = Visibility.Hidden;
				this.mainInterfaceWidget.Visibility = Visibility.Hidden;
				this.modulePanelWidget.Visibility = Visibility.Hidden;

				FennonexMessageBox msgBox = new FennonexMessageBox();
				msgBox.Title = "营销工作室";
				msgBox.Message = string.Format("营销工作室，即将上线，敬请期待「对账管理」。", MessageBoxButton.OK, MessageBoxImage.Warning);
				msgBox.ShowDialog(Window.GetWindow(this), false, false);
			}

			//账户余额显示隐藏   淘宝账户管理显示隐藏   对账管理显示/隐藏
			if (e.BlockName.Equals("用户管理"))
			{
				// Uses User.UserLevel rather than UserLevelInt. The block's list must contain
				// exactly one button with the named module: SingleOrDefault throws on duplicates,
				// and with no match .Visibility is read on null.
				if (BusinessEngine.Default.CurrentContext.User.UserLevel == 3)
				{
					e.ModuleButtons.Where(a => "订单设置".Equals(a.Module)).SingleOrDefault().Visibility = Visibility.Visible;
				}
				else
				{
					e.ModuleButtons.Where(a => "交易设置".Equals(a.Module)).SingleOrDefault().Visibility = Visibility.Collapsed;
				}
			}

			//订单管理显示的区域
			if (e.BlockName == "订单管理" && DefaultConfigUtils.CurrentVersionTag == VersionTag.GH)
			{
				// Reapplies the GH order-block layout from SetCurrentVersionView on each
				// activation of 订单管理.
				BusinessBlockButton busibessBlockButton = this.controlPanelWidget.businessBlockButtonOrderInfo;
				busibessBlockButton.ModuleButtons[0].IsDefault = false;
				busibessBlockButton.ModuleButtons[0].Visibility = Visibility.Collapsed;
				busibessBlockButton.ModuleButtons[1].Visibility = Visibility.Collapsed;
				busibessBlockButton.ModuleButtons[2].IsDefault = true;
			}
			if (e.BlockName == "订单管理" && DefaultConfigUtils.CurrentVersionTag == VersionTag.FX)
			{
				BusinessBlockButton busibessBlockButton = this.controlPanelWidget.businessBlockButtonOrderInfo;
				busibessBlockButton.ModuleButtons[0].IsDefault = true;
				busibessBlockButton.ModuleButtons[0].Visibility = Visibility.Visible;
				busibessBlockButton.ModuleButtons[1].Visibility = Visibility.Visible;
				busibessBlockButton.ModuleButtons[2].IsDefault = false;
			}

			// SingleOrDefault yields null when a block lacks a module, which is why each use below
			// is null-checked; a duplicate module name in one block throws here.
			BusinessModuleButton UserModuleButtonOne = e.ModuleButtons.Where(a => a.Module == "对账管理").SingleOrDefault();
			BusinessModuleButton UserModuleButtonTwo = e.ModuleButtons.Where(a => a.Module == "账户变更").SingleOrDefault();
			BusinessModuleButton UserModuleButtonThree = e.ModuleButtons.Where(a => a.Module == "FTP下载").SingleOrDefault();//COM端隐藏FTP下载
			BusinessModuleButton ProductModuleButtonOne = e.ModuleButtons.Where(a => a.Module == "资金预警").SingleOrDefault();//隐藏钱预警
			BusinessModuleButton ProductModuleButtonTwo = e.ModuleButtons.Where(a => a.Module == "预警短信").SingleOrDefault();//隐藏预警短信

			BusinessModuleButton UserModuleButtonFour = e.ModuleButtons.Where(a => a.Module == "发货管理").SingleOrDefault();
			BusinessModuleButton UserModuleButtonFive = e.ModuleButtons.Where(a => a.Module == "结算报表").SingleOrDefault();
			BusinessModuleButton UserModuleButtonSix = e.ModuleButtons.Where(a => a.Module == "订单导入").SingleOrDefault();
			BusinessModuleButton UserModuleButtonSeven = e.ModuleButtons.Where(a => a.Module == "商品管理").SingleOrDefault();

			BusinessModuleButton UserModuleButtonEight = e.ModuleButtons.Where(a => a.Module == "订单设置").SingleOrDefault();
			BusinessModuleButton UserModuleButtonNine = e.ModuleButtons.Where(a => a.Module == "交易设置").SingleOrDefault();

			// 订单导入 and 交易设置 are collapsed for every level-2 user, and for level-3 users only in
			// FX.
			if ((UserModuleButtonSix != null && userLevel == 3 && DefaultConfigUtils.CurrentVersionTag == VersionTag.FX) ||
				(UserModuleButtonSix != null && userLevel == 2))
			{
				UserModuleButtonSix.Visibility = Visibility.Collapsed;
				if (UserModuleButtonNine != null)
					UserModuleButtonNine.Visibility = Visibility.Collapsed;
			}
			// Runs after the 用户管理 step, so for a level-3 GH user in a block holding both 商品管理 and
			// 订单设置, 订单设置 is first set Visible and then Collapsed here, and the later value wins.
			if (UserModuleButtonSeven != null && userLevel == 3 && DefaultConfigUtils.CurrentVersionTag == VersionTag.GH)
			{
				UserModuleButtonSeven.Visibility = Visibility.Collapsed;
				if (UserModuleButtonEight != null)
					UserModuleButtonEight.Visibility = Visibility.Collapsed;
			}
			if (ProductModuleButtonOne != null && userLevel == 3 && DefaultConfigUtils.CurrentVersionTag == VersionTag.GH)
			{
				ProductModuleButtonOne.Visibility = Visibility.Collapsed;
			}
			if (ProductModuleButtonTwo != null && userLevel == 3 && DefaultConfigUtils.CurrentVersionTag == VersionTag.GH)
			{
				ProductModuleButtonTwo.Visibility = Visibility.Collapsed;
			}
			// Level-1 users lose the 对账管理 button, even though SetUserActived still shows that
			// module's control directly.
			if (UserModuleButtonOne != null && userLevel == 1)
			{
				UserModuleButtonOne.Visibility = Visibility.Collapsed;
			}
			BusinessModuleButton UserModuleButtonten = e.ModuleButtons.Where(a => a.Module == "商品轮播设置").SingleOrDefault();//隔离分级商
			// For any level other than 3, only the module's control is hidden; the 商品轮播设置 button
			// itself stays visible.
			if (UserModuleButtonten != null && userLevel != 3)
			{
				UserModuleButtonten.ModuleControl.Visibility = Visibility.Hidden;
			}
		}

		private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// DragMove needs the left mouse button held down, which holds inside this
			// left-button-down handler.
			this.DragMove();
		}

		[BusinessEventHandler("USER", "LOGOUT", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
		public void USER_LOGOUT_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
		{
			// Engine events may arrive off the UI thread; BeginInvoke queues the work on the
			// window's dispatcher without blocking the sender. On error the window is re-enabled,
			// undoing the disable from the start event.
			this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(delegate(object obj, BusinessExceptionEventArgs arg)
			{
				if (arg.CurrentExecutor == this)
				{
					this.IsEnabled = true;
				}
			}), sender, args);
		}

		[BusinessEventHandler("USER", "LOGOUT", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
		public void USER_LOGOUT_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
		{
			this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(object obj, BusinessModuleExecutedEventArgs arg)
			{
				// Only a logout started by this window ends the session here: the tray icon is
				// hidden and OnLogOut raises LogOut and closes the window.
				if (arg.CurrentExecutor == this)
				{
					_InnerNotifyIcon.Visible = false;
					OnLogOut();
				}
			}), sender, args);
		}

		[BusinessEventHandler("USER", "LOGOUT", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
		public void USER_LOGOUT_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
		{
			this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(delegate(object obj, BusinessModuleExecuteEventArgs arg)
			{
				// Disables the window while its own logout request runs, so the user cannot act on
				// a session that is ending.
				if (arg.CurrentExecutor == this)
				{
					this.IsEnabled = false;
				}
			}), sender, args);
		}

        private void visualStateButtonDialogHidden_Click(object sender, RoutedEventArgs e)
        {
            // Same toggle as a tray-icon click; once the window is hidden, clicking the tray icon
            // is how it is shown again.
            this.ShowInTaskbar = !this.ShowInTaskbar;
            this.Visibility = this.ShowInTaskbar ? Visibility.Visible : Visibility.Hidden;
        }

		private void visualStateButtonDialogMax_Click(object sender, RoutedEventArgs e)
		{
			// Any state other than Maximized, Minimized included, goes to Maximized; a maximized
			// window returns to Normal.
			if (this.WindowState != WindowState.Maximized)
			{
				this.WindowState = WindowState.Maximized;
			}
			else
				this.WindowState = WindowState.Normal;
		}

		/// <summary>
		/// 引发 logout 事件
		/// </summary>
		protected virtual void OnLogOut()
		{
			// With no LogOut subscribers nothing is detached and the window is not closed, though
			// callers have already hidden the tray icon by then.
			if (LogOut != null)
			{
				this.LogOut(this, new RoutedEventArgs());
				// Detaching comes after subscribers run and before Close, so the Close that
				// follows does not leave this window registered with the engine or the widgets.
				DeatchHandlers();
				this.Close();
			}
		}

		/// <summary>
		/// 解除可能受用户登录信息相关的事件处理函数
		/// <remarks>
		/// 登录成功后确保其它模块无受此用户信息相关的事件注册信息
		/// </remarks>
		/// </summary>
		public void DeatchHandlers()
		{
			// Each child widget drops its own handlers before this window detaches from the
			// engine, so a later login's window is the only one receiving user-related events.
			this.userInformationWidget.DeatchHandlers();
			this.broadcastWidget.DeatchHandlers();
			this.controlPanelWidget.DeatchHandlers();
			BusinessEngine.Default.AutoDetachHandler(this);
		}

		private void Window_Closed(object sender, EventArgs e)
		{
			// Sends a LOGOUT request with the current context each time this handler runs. On the
			// OnLogOut path, handlers were detached before Close, so this window's USER_LOGOUT
			// handlers are no longer registered at that point.
			LogOutWrite();
		}
		private void Window_Closing(object sender, CancelEventArgs e)
		{

		}
	}
}
