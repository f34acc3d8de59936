/*
 * A WPF window lists distribution detail records in a grid and lets the user approve or reject the
 * checked rows. The approve and reject buttons both call sendApproveShop, passing a status and a
 * remark. sendApproveShop joins the checked rows' IDs into one comma-separated string. It sends
 * that string in a single request with the current session token and user name, then sets
 * DialogResult to report the outcome. A rejection needs a remark, while an approval sends an empty
 * one.
 */
namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    using cn.fennonex.desktop.fenxiao.common;
    using cn.fennonex.desktop.fenxiao.service;
    using cn.fennonex.desktop.fenxiao.service.business;
    using FennoNex.Material.DomainModule.Wares;
    using FennoNex.Material.ServiceDataContract;
    using FennoNex.Material.ServiceDataContract.Wares;
    using System.Windows.Controls;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    /// <summary>
    /// ShowSupplierShopDetailList.xaml 的交互逻辑
    /// </summary>
    public partial class ShowSupplierShopDetailList : Window
    {
        /// <summary>
        /// Used by every handler to show message boxes.
        /// </summary>
        private GlobalHelper helper;

        public ShowSupplierShopDetailList()
        {
            helper = new GlobalHelper();
            this.InitializeComponent();
        }

        private void checkBoxSelectAll_Click(object sender, RoutedEventArgs e)
        {
            // Copies the header checkbox state onto every DistributionDetailInfo row, where a null
            // IsChecked counts as unchecked.
            foreach (object obj in this.dataGridOnOfferShopItemList.Items)
            {
                if (obj is DistributionDetailInfo)
                {
                    ((DistributionDetailInfo)obj).Back_IsSelected = this.checkBoxSelectAll.IsChecked.GetValueOrDefault(false);
                }
            }
            // Refresh makes the grid redraw the changed selection flags.
            this.dataGridOnOfferShopItemList.Items.Refresh();
        }

        private void visualStateButton1_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Approves all checked rows with an empty remark.
        /// </summary>
        private void Serach_Click(object sender, RoutedEventArgs e)
        {
            sendApproveShop("", ApproveStatus.APPROVED_OK);
        }

        /// <summary>
        /// 拒绝生效
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButton2_Click(object sender, RoutedEventArgs e)
        {
            // The remark must not be empty, and it is trimmed before sending.
            if (string.IsNullOrEmpty(cutRemark.Text))
            {
                helper.showMsg("请输入备注后再提交！", "提示");
            }
            else
            {
                sendApproveShop(cutRemark.Text.Trim(), ApproveStatus.APPROVED_ERROR);
            }
        }

        private void sendApproveShop(string approveRemark, string status)
        {
            // The first pass only checks that at least one row is checked and stops at the first
            // one found. This guarantees Ids is never empty when the second pass trims it.
            bool hasSelected = false;
            //判断选择
            for (int i = 0; i < dataGridOnOfferShopItemList.Items.Count; i++)
            {
                if ((dataGridOnOfferShopItemList.Items[i] as DistributionDetailInfo).Back_IsSelected == true)
                {
                    hasSelected = true;
                    break;
                }
            }

            if (!hasSelected)
            {
                helper.showMsg("请选择要操作的信息！", "提示");
            }
            else
            {
                string Ids = "";
                for (int i = 0; i < dataGridOnOfferShopItemList.Items.Count; i++)
                {
                    if ((dataGridOnOfferShopItemList.Items[i] as DistributionDetailInfo).Back_IsSelected == true)
                    {
                        // For rows with IDs 3 and 7 this builds "3,7,", and the Substring below
                        // drops the trailing comma to give "3,7".
                        Ids += (dataGridOnOfferShopItemList.Items[i] as DistributionDetailInfo).ID + ",";
                    }
                }

                ApproveDistributionRequest ap = new ApproveDistributionRequest()
                {
                    ApproveStatus = status,
                    DistributionDetailsIds =Ids.Substring(0, Ids.Length-1),
                    Token = BusinessEngine.Default.CurrentContext.Token,
                    UserName = BusinessEngine.Default.CurrentContext.UserName,
                    Remark=approveRemark
                };

                // Any exception from the service call is reported as a failure. When the window is
                // shown with ShowDialog, setting DialogResult closes it and returns the result to
                // the caller.
                try
                {
                    ApproveDistributionResponse distributionInfo = cn.fennonex.desktop.fenxiao.service.business.module.shop.OneKeyUpModule.ApproveDistribution(ap);
                    helper.showMsg("操作成功!", "提示", progressCycle, true);
                    this.DialogResult = true;
                }
                catch (Exception)
                {
                    helper.showMsg("操作失败!", "提示");
                    this.DialogResult = false;
                }
            }
           
        }
    }
}
