/*
 * Shows a member-upgrade dialog. The constructor picks the offer text from the current user's
 * level (1, 2 or 3). OK collects the payment password and an extra amount, which the caller reads
 * from paypassword and plusmoney after the dialog returns true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.model.stat.shop;
using cn.fennonex.desktop.fenxiao.ui.control;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
	/// <summary>
	/// Uplevel.xaml 的交互逻辑
	/// </summary>
	public partial class Uplevel : Window, IBusinessEventHandler
	{
        /// <summary>
        /// Set by the OK handler to the entered password; Cancel and the close button never assign
        /// it.
        /// </summary>
        public string paypassword { get; set; }
        /// <summary>
        /// This class never assigns uptype, so its value comes from outside; it is read only in the
        /// OK handler.
        /// </summary>
        public int uptype { get; set; }
        public decimal plusmoney { get; set; }
        private GlobalHelper helper;
        /// <summary>
        /// Any user level other than 1, 2 or 3 leaves the info and money controls with their XAML
        /// content.
        /// </summary>
        public Uplevel()
        {
            helper = new GlobalHelper();
            InitializeComponent();
            if (BusinessEngine.Default.CurrentContext.UserLevelInt == 1)
            {
                this.info.Text = "提供一年代金券【商品623元】升级VIP会员";
                this.money.Content = "升级的计价方式如下：";
            }
            else if (BusinessEngine.Default.CurrentContext.UserLevelInt == 2)
            {
                this.info.Text = "提供一年代金券【商品473元】升级皇家会员";
                this.money.Content = "升级的计价方式如下：";
            }
            else if (BusinessEngine.Default.CurrentContext.UserLevelInt == 3)
            {
                this.info.Text = "提供一年代金券【商品498元】升级至尊会员";
                this.money.Content = "升级的计价方式如下：";
            }
           
        }
		private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
		{			
			this.Close();
		}

		private void visualStateButtonOk_Click(object sender, RoutedEventArgs e)
		{
            // An empty password shows a message and keeps the dialog open without setting
            // DialogResult.
            if (passwordBoxPassword.Password.Length == 0)
            {
                FennonexMessageBox dir = new FennonexMessageBox();
                dir.Title = "信息";
                dir.Message = string.Format("密码框不能为空", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                dir.ShowDialog(Window.GetWindow(this),false,false);
                return;
            }
            this.DialogResult = true;
            
            // The extra amount depends on level and uptype. Level 1 gives 300 for uptype 2 and 500
            // for uptype 3. Level 2 gives 200 for any uptype. Other combinations leave plusmoney
            // unchanged, which is 0 unless it was set from outside.
            if (BusinessEngine.Default.CurrentContext.UserLevelInt == 1)
            {
                if (this.uptype == 2)
                {
                    this.plusmoney = 300;
                }
                if (this.uptype == 3)
                {
                    this.plusmoney = 500;
                }
            }
            if (BusinessEngine.Default.CurrentContext.UserLevelInt == 2)
            {
                this.plusmoney = 200;
            }
            this.paypassword = passwordBoxPassword.Password;
			this.Close();
		}

		/// <summary>
		/// Closes without setting DialogResult, so ShowDialog returns false and paypassword is left
		/// as it was.
		/// </summary>
		private void visualStateButtonCancel_Click(object sender, RoutedEventArgs e)
		{

			this.Close();
		}

		private void dialogInnerFrameControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			DragMove();
		}

		#region IBusinessEventHandler 成员

		public void DeatchHandlers()
		{
			BusinessEngine.Default.AutoDetachHandler(this);
		}

		#endregion
	}
}
