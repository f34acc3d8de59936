/*
 * Lists trade addresses in dataGridTrades and lets the user add, edit or delete them. After each
 * change it rebinds the grid to a fresh TradeAddressClass.LoadAddressesFromFile result instead of
 * updating the bound items.
 */
using FennoNex.Material.ServiceDataContract;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
	/// <summary>
	/// TradeSettingsManagementControl.xaml 的交互逻辑
	/// </summary>
	public partial class TradeSettingsManagementControl : System.Windows.Controls.UserControl, cn.fennonex.desktop.fenxiao.service.business.IBusinessEventHandler
	{
		public TradeSettingsManagementControl()
		{
			this.InitializeComponent();

			this.dataGridTrades.ItemsSource = TradeAddressClass.LoadAddressesFromFile();
		}

		private void visualStateButtonAddNewAddress_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			TradeAddressEditDialog addNewDialog = new TradeAddressEditDialog();
			// Only a true dialog result reloads; cancelling leaves the grid as it was.
			if (addNewDialog.ShowDialog() == true)
			{
				this.dataGridTrades.ItemsSource = TradeAddressClass.LoadAddressesFromFile();
			}
		}

		private void visualStateButtonEdit_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// SelectedItem is passed as is, so with no row selected the dialog gets null.
			TradeAddressEditDialog editDialog = new TradeAddressEditDialog(dataGridTrades.SelectedItem as TradeAddressClass);
			if (editDialog.ShowDialog() == true)
			{
				this.dataGridTrades.ItemsSource = TradeAddressClass.LoadAddressesFromFile();
			}
		}

		private void visualStateButtonDelete_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// Deletion needs a Yes; then the selected row is removed from file and the grid is
			// rebound to a fresh load.
			if (MessageBox.Show("确认删除当前选中的地址?", "", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
			{
				TradeAddressClass.DeleteExistAddress(dataGridTrades.SelectedItem as TradeAddressClass);
				this.dataGridTrades.ItemsSource = TradeAddressClass.LoadAddressesFromFile();
			}
		}

		#region IBusinessEventHandler 成员

		/// <summary>
		/// Detaches from the engine, although this constructor attaches nothing.
		/// </summary>
		public void DeatchHandlers()
		{
			BusinessEngine.Default.AutoDetachHandler(this);
		}

		#endregion
	}
}
