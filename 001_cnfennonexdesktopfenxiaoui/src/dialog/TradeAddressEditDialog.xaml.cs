/*
 * Runs a dialog that creates or edits a receiver address. Passing an existing TradeAddressClass
 * switches it to edit mode, and once the content has rendered, that address's values are copied
 * into the text boxes and the province, city and district selector. Each text change reruns
 * ValidateParameter, which enables Confirm only when the required fields are filled. Confirm
 * builds a new TradeAddressClass from the controls and passes it to UpdateAddress or
 * SaveNewAddress; on failure it shows the error and leaves the dialog open. The frame's close
 * button closes an empty form at once and otherwise asks the user first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.model.stat.shop;
using cn.fennonex.desktop.fenxiao.ui.control;
using JPay.Material.DomainModule;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
	/// <summary>
	/// TradeAddressEditDialog.xaml 的交互逻辑
	/// </summary>
	public partial class TradeAddressEditDialog : Window, IBusinessEventHandler
	{
		#region 私有成员

		/// <summary>
		/// 当值为真时，表示新建交易地址，否则为编辑交易地址
		/// </summary>
		private bool _isAddNew;

		/// <summary>
		/// 标记当前窗口是否可以关闭
		/// </summary>
		private bool _canClose;

		/// <summary>
		/// 编辑的交易地址，仅在当IsAddNew属性为假时有效
		/// </summary>
		private TradeAddressClass _editedOriginalAddress;

		#endregion

		#region 构造及初始化
        /// <summary>
        /// Opens the dialog in add-new mode by passing no address.
        /// </summary>
        public TradeAddressEditDialog()
            : this(null)
        { }
		/// <summary>
		/// A non-null tradeAddress switches to edit mode and is kept as the original object handed
		/// to UpdateAddress. ValidateParameter runs right after InitializeComponent so the Confirm
		/// button's enabled state matches the fields' starting contents.
		/// </summary>
		public TradeAddressEditDialog(TradeAddressClass tradeAddress)
		{
			_isAddNew = true;
			_canClose = false;
			InitializeComponent();
			ValidateParameter();

			Closing += new System.ComponentModel.CancelEventHandler(TradeAddressEditDialog_Closing);
			ContentRendered += new EventHandler(TradeAddressEditDialog_ContentRendered);

			if (tradeAddress != null)
			{
				_isAddNew = false;
				_editedOriginalAddress = tradeAddress;
			}
		}

		/// <summary>
		/// Fields are filled here rather than in the constructor. The province list is refreshed
		/// before any selection is made, and the values are then set in the order province, city,
		/// district.
		/// </summary>
		void TradeAddressEditDialog_ContentRendered(object sender, EventArgs e)
		{
			if (_editedOriginalAddress != null)
			{
				visualStateTextBoxAddressAlias.Text = _editedOriginalAddress.AddressAlias;
				visualStateTextBoxReceiverName.Text = _editedOriginalAddress.ReceiverName;
				visualStateTextBoxReceiverMobile.Text = _editedOriginalAddress.ReceiverMobile;

				//更新省份信息
				provinceCitySelectorProvinceCity.RefreshProvinceItems();

				provinceCitySelectorProvinceCity.comboBoxProvince.SelectedValue = _editedOriginalAddress.ReceiverProvince;
				provinceCitySelectorProvinceCity.comboBoxCity.SelectedValue = _editedOriginalAddress.ReceiverCity;
				provinceCitySelectorProvinceCity.comboBoxDistrict.SelectedValue = _editedOriginalAddress.ReceiverDistrict;
				visualStateTextBoxReceiverAddress.Text = _editedOriginalAddress.ReceiverAddress;
			}
		}

		#endregion

		#region 私有事件

		/// <summary>
		/// Every closing path sets DialogResult to true, so a caller using ShowDialog gets true
		/// whether or not a save happened.
		/// </summary>
		void TradeAddressEditDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.DialogResult = true;
		}

		/// <summary>
		/// Lets the user drag the window by pressing the left mouse button on it.
		/// </summary>
		private void shopItemSearchConditionDialog_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			DragMove();
		}

		/// <summary>
		/// There are three outcomes. If all four text boxes are empty, the dialog closes without
		/// asking. If _canClose is set, which happens after a successful save, the method returns
		/// without closing. Otherwise the dialog closes only if the user answers Yes.
		/// </summary>
		private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
		{
			if (visualStateTextBoxAddressAlias.Text.Length == 0 && visualStateTextBoxReceiverName.Text.Length == 0 &&
				visualStateTextBoxReceiverMobile.Text.Length == 0 && visualStateTextBoxReceiverAddress.Text.Length == 0)
			{
				Close();
				return;
			}

			if (_canClose)
			{
				return;
			}

			if (MessageBox.Show("还有未完成的信息填写，确认关闭窗口吗？", "", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
			{
				Close();
			}
		}

		private void visualStateButtonConfirm_Click(object sender, RoutedEventArgs e)
		{
            // Province and city store the Name of the selected area rows; the district, which the
            // area data leaves to the user, the combo box text.
            var tempTradeAddress = new TradeAddressClass
            {
                AddressAlias = visualStateTextBoxAddressAlias.Text,
                ReceiverName = visualStateTextBoxReceiverName.Text,
                ReceiverMobile = visualStateTextBoxReceiverMobile.Text,
                ReceiverProvince = (provinceCitySelectorProvinceCity.comboBoxProvince.SelectedItem as ProvinceInfo).Name,
                ReceiverCity = (provinceCitySelectorProvinceCity.comboBoxCity.SelectedItem as CityInfo).Name,
                ReceiverDistrict = provinceCitySelectorProvinceCity.comboBoxDistrict.Text,
                ReceiverAddress = visualStateTextBoxReceiverAddress.Text
            };
			var addAddress = tempTradeAddress;

			try
			{
				// In edit mode, the original object and the new values go to UpdateAddress;
				// otherwise the new object goes to SaveNewAddress.
				if (_isAddNew == false)
				{
					TradeAddressClass.UpdateAddress(_editedOriginalAddress, addAddress);
				}
				else
				{
					TradeAddressClass.SaveNewAddress(addAddress);
				}
			}
			catch (Exception ex)
			{
                // Any exception is shown with its message and returns early, so _canClose stays
                // false and the dialog stays open for another attempt.
                FennonexMessageBox dir1 = new FennonexMessageBox();
                dir1.Title = "保存出错";
                dir1.Message = string.Format("保存交易地址出错！{0}", ex.Message);
                dir1.ShowDialog(Window.GetWindow(this), false, false);
				return;
			}
            FennonexMessageBox dir = new FennonexMessageBox();
            dir.Title = "成功";
            dir.ImgAddr = "sore.png";
            dir.Message = string.Format("保存交易地址成功！", MessageBoxButton.OK, MessageBoxImage.Information);
            dir.ShowDialog(Window.GetWindow(this), false, false);

			// Marks the save as done; from then on the frame's close handler no longer prompts.
			_canClose = true;
			Close();
		}

		/// <summary>
		/// Clears the text boxes and moves province and city back to their first items. The
		/// district selection is not touched here.
		/// </summary>
		private void visualStateButtonReset_Click(object sender, RoutedEventArgs e)
		{
			visualStateTextBoxAddressAlias.Text = string.Empty;
			visualStateTextBoxReceiverName.Text = string.Empty;
			visualStateTextBoxReceiverMobile.Text = string.Empty;

			provinceCitySelectorProvinceCity.comboBoxProvince.SelectedIndex = 0;
			provinceCitySelectorProvinceCity.comboBoxCity.SelectedIndex = 0;
			visualStateTextBoxReceiverAddress.Text = string.Empty;
		}

		/// <summary>
		/// This handler and the ones below revalidate on every text change, so Confirm always
		/// tracks the current input.
		/// </summary>
		private void visualStateTextBoxReceiverName_TextChanged(object sender, TextChangedEventArgs e)
		{
			ValidateParameter();
		}

		private void visualStateTextBoxReceiverMobile_TextChanged(object sender, TextChangedEventArgs e)
		{
			ValidateParameter();
		}

		private void visualStateTextBoxReceiverState_TextChanged(object sender, TextChangedEventArgs e)
		{
			ValidateParameter();
		}

		private void visualStateTextBoxReceiverCity_TextChanged(object sender, TextChangedEventArgs e)
		{
			ValidateParameter();
		}

		private void visualStateTextBoxReceiverAddress_TextChanged(object sender, TextChangedEventArgs e)
		{
			ValidateParameter();
		}

		#endregion
        #region IBusinessEventHandler 成员

        /// <summary>
        /// Detaches this dialog's business-event handlers through the shared BusinessEngine.
        /// </summary>
        public void DeatchHandlers()
		{
			BusinessEngine.Default.AutoDetachHandler(this);
		}

		#endregion

        /// <summary>
        /// Confirm is enabled only when alias, receiver name and address are non-empty and the
        /// mobile text is exactly 11 characters. For example, a 10-character mobile keeps it
        /// disabled. Province, city and district are not checked.
        /// </summary>
        private void ValidateParameter()
		{
			if (visualStateTextBoxAddressAlias.Text.Length > 0 && visualStateTextBoxReceiverName.Text.Length > 0 &&
				visualStateTextBoxReceiverMobile.Text.Length > 0 && visualStateTextBoxReceiverMobile.Text.Length == 11 &&
				visualStateTextBoxReceiverAddress.Text.Length > 0)
			{
				visualStateButtonConfirm.IsEnabled = true;
			}
			else
			{
				visualStateButtonConfirm.IsEnabled = false;
			}
		}
	}
}
