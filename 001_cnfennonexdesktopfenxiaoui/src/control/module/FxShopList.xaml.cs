/*
 * Shows a paged, filterable list of distribution shops in a data grid. Loading, searching, the
 * pager buttons and page-size changes all call bind with a page number. bind disables the control,
 * shows the wait overlay and runs getdata through the dispatcher. bindData then queries
 * OneKeyUpModule, fills the grid and the pager totals, and re-enables the control. Releasing the
 * mouse on a shop's text block opens its detail dialog.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using cn.fennonex.desktop.fenxiao.service.business.module.shop;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using FennoNex.Material.DomainModule.Wares;


namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
	public partial class FxShopList
	{
		/// <summary>
		/// Used only to show the failure message in TextBlock_MouseUp.
		/// </summary>
		private GlobalHelper helper = new GlobalHelper();

		private delegate void GetDataDelegate(int currengpage);

		public FxShopList()
		{
			InitializeComponent();
			// Sends the pager's buttons to this control's handlers, and each handler reloads
			// through bind.
			pagerControl.visualStateButtonFirst.Click += visualStateButtonFirst_Click;
			pagerControl.visualStateButtonNext.Click += visualStateButtonNext_Click;
			pagerControl.visualStateButtonPre.Click += visualStateButtonPre_Click;
			pagerControl.visualStateButtonLast.Click += visualStateButtonLast_Click;
			pagerControl.visualStateButtonGoTo.Click += visualStateButtonGoTo_Click;
			pagerControl.setpagesize.SelectionChanged += setpagesize_SelectionChanged;
		}


		private void Serach_Click(object sender, RoutedEventArgs e)
		{
			bind(1);
		}


		/// <summary>
		/// 设置搜索模式的下拉列表
		/// </summary>
		private void setCategoryComboBox()
		{
			comboBoxSearchType.Items.Clear();
			var item = comboBoxSearchType.Items;
			var cbi1 = new ComboBoxItem {Content = "店铺名称", Tag = "0", IsSelected = true};
			item.Add(cbi1);
		}


		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// Fills the search-type box first, because bindData reads the Tag of its selected
			// item.
			setCategoryComboBox();
			bind(1);
		}


		private void visualStateButtonGoTo_Click(object sender, RoutedEventArgs e)
		{
			var pageindex = 1;
			int.TryParse(pagerControl.visualStateTextBoxPageNum.Text, out pageindex);
			// Pages above TotalPage are clamped; with 5 pages, entering 9 loads page 5.
			pagerControl.CurrentPage = (pageindex > pagerControl.TotalPage) ? pagerControl.TotalPage : pageindex;

			bind(pagerControl.CurrentPage);
		}


		private void visualStateButtonLast_Click(object sender, RoutedEventArgs e)
		{
			pagerControl.CurrentPage = pagerControl.TotalPage;

			bind(pagerControl.CurrentPage);
		}


		private void visualStateButtonNext_Click(object sender, RoutedEventArgs e)
		{
			pagerControl.CurrentPage += 1;

			bind(pagerControl.CurrentPage);
		}

		private void visualStateButtonPre_Click(object sender, RoutedEventArgs e)
		{
			pagerControl.CurrentPage -= 1;

			bind(pagerControl.CurrentPage);
		}

		private void visualStateButtonFirst_Click(object sender, RoutedEventArgs e)
		{
			bind(1);
		}


		private void setpagesize_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// A new page size changes the page numbering, so the list reloads from page 1.
			bind(1);
		}


		private void bindData(int currenpage)
		{
			
			pagerControl.CurrentPage = currenpage;
			// Both combo boxes need a selected item. Otherwise the as-casts give null and reading
			// Tag throws.
			var type = Convert.ToInt32((comboBoxSearchType.SelectedItem as ComboBoxItem).Tag);
			string state = (fxstatus.SelectedItem as ComboBoxItem).Tag.ToString();
			
			var shopName = shopname.Text;

			int totalpage = 0, totalsize = 0;
			
			// totalpage and totalsize are filled by reference and copied to the pager below.
			var list = OneKeyUpModule.getFXShopList(type, shopName, state,currenpage, pagerControl.PageSize, ref totalpage, ref totalsize);
			list.ForEach(disDetailInfo => {disDetailInfo.CreateTime=Convert.ToDateTime(disDetailInfo.CreateTime);
			// Sets each row's Back_Remark to the name of the level-one category whose ID equals
			// CategoryII, or to "-" when none matches.
			var item=StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelOne.ToList().Find(
					(item2) =>
					{
						return item2.ID == disDetailInfo.CategoryII;
					}
					);
			if (item != null)
			{ disDetailInfo.Back_Remark = item.Name; }
			else { disDetailInfo.Back_Remark = "-"; }
			});

			this.dataGridOnOfferShopItemList.ItemsSource =
					new System.Collections.ObjectModel.ObservableCollection<DistributionDetailInfo>(list);
			pagerControl.TotalPage = totalpage;
			pagerControl.TotalSize = totalsize;
			this.IsEnabled = true;
			this.waitdiv.Visibility = Visibility.Hidden;
		}


		private void TextBlock_MouseUp(object sender, MouseButtonEventArgs e)
		{
			try
			{
				var shopItemInformationDialog = new ShopItemInformationDialog();
				// The clicked TextBlock's Tag carries the shop item id. Any failure, such as a
				// null Tag, ends in the catch below.
				shopItemInformationDialog.ShopItemWId = ((TextBlock)sender).Tag.ToString();
				shopItemInformationDialog.Show();
			}
			catch (Exception)
			{
				helper.showMsg("加载店铺信息", "操作失败", progressCycle);
			}
		}

		/// <summary>
		/// 搜寻数据
		/// </summary>
		private void bind(int currengpage)
		{
			this.IsEnabled = false;
			this.waitdiv.Visibility = Visibility.Visible;
			// Invoke waits for getdata, which is queued at SystemIdle priority, below rendering.
			// This lets the disabled state and the wait overlay be drawn before the synchronous
			// load runs.
			this.waitdiv.Dispatcher.Invoke(new GetDataDelegate(getdata), DispatcherPriority.SystemIdle, currengpage);
		}

		private void getdata(int currentpage)
		{
			bindData(currentpage);
		}
	}

}
