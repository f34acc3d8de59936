using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using FennoNex.Common;
using FennoNex.Common.FennoNexEnum;
using FennoNex.Material.DomainModule.Wares;
using FennoNex.Material.ServiceDataContract.Wares;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    
    /// <summary>
    /// 上架商品管理控件
    /// </summary>
    public partial class ShopItemOnOfferManagementControl : UserControl, IBusinessEventHandler
    {
        GlobalHelper helper = new GlobalHelper();
        private ObservableCollection<WaresSummaryInfo> _ShopItemList;
        private QueryUserWaresListRequest _SearchRequest;
        public ShopItemOnOfferManagementControl()
        {
            InitializeComponent();
            BusinessEngine.Default.AutoAttachHandler(this);
            pagerControl.TotalSize = 0;
            pagerControl.PageSize = 20;
            this.pagerControl.visualStateButtonFirst.Click += visualStateButtonFirst_Click;
            this.pagerControl.visualStateButtonNext.Click += visualStateButtonNext_Click;
            this.pagerControl.visualStateButtonPre.Click += visualStateButtonPre_Click;
            this.pagerControl.visualStateButtonLast.Click += visualStateButtonLast_Click;
            this.pagerControl.visualStateButtonGoTo.Click += visualStateButtonGoTo_Click;
        }
        //去到指定页
        private void visualStateButtonGoTo_Click(object sender, RoutedEventArgs e)
        {
            int pageNum = 1;
            int.TryParse(this.pagerControl.visualStateTextBoxPageNum.Text, out pageNum);
            pagerControl.CurrentPage = pageNum > pagerControl.TotalPage ? pagerControl.TotalPage : pageNum;
            RefreshItems();
        }
        private void visualStateButtonLast_Click(object sender, RoutedEventArgs e)
        {
            pagerControl.CurrentPage = pagerControl.TotalPage;
            RefreshItems();
        }

        private void visualStateButtonNext_Click(object sender, RoutedEventArgs e)
        {
            pagerControl.CurrentPage = pagerControl.CurrentPage + 1;
            RefreshItems();
        }

        private void visualStateButtonPre_Click(object sender, RoutedEventArgs e)
        {
            pagerControl.CurrentPage = pagerControl.CurrentPage - 1;
            RefreshItems();
        }

        private void visualStateButtonFirst_Click(object sender, RoutedEventArgs e)
        {
            pagerControl.CurrentPage = 1;
            RefreshItems();
        }

        /// <summary>
        /// 调用业务模块刷新商品列表
        /// </summary>
        private void RefreshItems()
        {
            var parameters = new System.Collections.Generic.Dictionary<string, object>();
            // The last search's filters stay for paging and refreshing; only the page changes.
            QueryUserWaresListRequest queryItemPublishedRequest = _SearchRequest ?? new QueryUserWaresListRequest()
            {
                ShelvesStatus = 1,
                OwnerUserName = BusinessEngine.Default.CurrentContext.User.UserName,
            };
            queryItemPublishedRequest.PageNo = this.pagerControl.CurrentPage;
            queryItemPublishedRequest.PageSize = System.Convert.ToInt32((pagerControl.setpagesize.SelectedItem as ComboBoxItem).Content);
            parameters.Add(ShopConsts.QueryUserWaresListRequestInParameterName, queryItemPublishedRequest);
            BusinessEngine.Default.Execute(ShopConsts.MID, ShopConsts.WareSummaryQuery, parameters, this);
        }
        #region 刷新商品列表 Exception
        /// <summary>
        /// 业务模块执行遇到错误的处理程序.
        /// </summary>
        /// <remarks>
        /// 遇到错误后，业务模块的执行会被中断，此时会触发该事件及其处理程序.
        /// </remarks>
        [BusinessEventHandler("SHOP", "SEARCH", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SHOP_QUERYUSERWARES_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            //这里由于需要操作UI所以重新转交由控制器对象处理.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    var mb = new FennonexMessageBoxBig();
                    // 通过 BusinessExceptionEventArgs 中的 TraceException 属性获得发生时的错误信息.
                    mb.Title = "发生错误";
                    mb.Message = string.Format("出错了,原因:" + "\r\n\r\n" + "{0}\r\n\r\n", arg.TraceException.Message);//不分语言
                    mb.ShowDialog(Window.GetWindow(this));

                }
                this.IsEnabled = true;
                this.progressCycle.Close();
            }), sender, args);
        }
        #endregion

        #region 刷新商品列表 ExecutedHandler
        /// <summary>      
        /// 业务模块执行结束时的事件处理程序.
        /// </summary>
        [BusinessEventHandler("SHOP", "SEARCH", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SHOP_QUERYUSERWARES_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    var list = arg.Results[ShopConsts.ResultWaresSummaryListName] as List<WaresSummaryInfo>;
                    if (list.Count == 0)
                    {
                        this.pagerControl.TotalSize = 0;
                        dataGridOnOfferShopItemList.ItemsSource = _ShopItemList = null;
                        //避免空白清空数据后还能操作，添加控制
                        this.notApplybutton.IsEnabled = false;
                        this.handApplybutton.IsEnabled = false;
                        this.autoApplybutton.IsEnabled = false;
                    }
                    else
                    {
                        this.pagerControl.TotalSize = list[0].RecordCount;
                        dataGridOnOfferShopItemList.ItemsSource = _ShopItemList = new ObservableCollection<WaresSummaryInfo>(list);
                        //避免空白清空数据后还能操作，添加控制
                        this.visualStateButtonUnderSaleAll.IsEnabled = true;
                        this.autoApplybutton.IsEnabled = true;
                        this.handApplybutton.IsEnabled = true;
                        this.notApplybutton.IsEnabled = true;
                        var pageSize = Convert.ToInt32((this.pagerControl.setpagesize.SelectedItem as ComboBoxItem).Content);
                        int pagecount = (this.pagerControl.TotalSize) % pageSize == 0 ? this.pagerControl.TotalSize / pageSize : this.pagerControl.TotalSize / pageSize + 1;
                        this.pagerControl.TotalPage = pagecount;
                        this.pagerControl.lblinfo.Content = string.Format("共{0}条记录,第{1}/{2}页", this.pagerControl.TotalSize, this.pagerControl.CurrentPage, pagecount);
                    }
                    //全选清空
                    this.checkBoxSelectAll.IsChecked = false;
                }
                this.IsEnabled = true;
                this.progressCycle.Close();
            }), sender, args);
        }
        #endregion

        #region 刷新商品列表 ExecuteHandler
        /// <summary>
        /// 业务模块开始执行时的事件处理程序.
        /// </summary>
        [BusinessEventHandler("SHOP", "SEARCH", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SHOP_QUERYUSERWARES_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            //这里由于需要操作UI所以重新转交由控制器对象处理.
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    this.progressCycle.Show();
                }
            }), sender, args);
        }
        #endregion

        #region 商品查询
        private void visualStateButtonItemQuery_Click(object sender, RoutedEventArgs e)
        {
            QueryUserWaresListRequest queryItemPublishedRequest = new FennoNex.Material.ServiceDataContract.Wares.QueryUserWaresListRequest();
            var parameters = new System.Collections.Generic.Dictionary<string, object>();
            int category1 = 0;
            int category2 = 0;
            if (this.categoryControl1.categoryone.SelectedItem != null)
            {
                category1 = Convert.ToInt32(this.categoryControl1.categoryone.SelectedValue.ToString());
            }
            if (this.categoryControl1.categorytwo.SelectedItem != null)
            {
                category2 = Convert.ToInt32(this.categoryControl1.categorytwo.SelectedValue.ToString());
            }
            if (this.timeRangeSelectorControl1.datePickerStart.SelectedDate != null)
            {
                queryItemPublishedRequest.BeginShelvesDate = Convert.ToDateTime(this.timeRangeSelectorControl1.datePickerStart.SelectedDate.ToString());
            }
            if (this.timeRangeSelectorControl1.datePickerEnd.SelectedDate != null)
            {
                queryItemPublishedRequest.EndShelvesDate = Convert.ToDateTime(this.timeRangeSelectorControl1.datePickerEnd.SelectedDate);
            }
            queryItemPublishedRequest.Category = category1;
            queryItemPublishedRequest.CategoryII = category2;
            queryItemPublishedRequest.ShelvesStatus = (int)ShelvesStatus.Up;
            queryItemPublishedRequest.OwnerUserName = BusinessEngine.Default.CurrentContext.User.UserName;
            if ((this.comboBoxSearchType.SelectedItem as ComboBoxItem).Tag.ToString() == "0")
            {
                queryItemPublishedRequest.TitleKeyWords = this.visualStateTextBoxOuterId.Text.Trim();
            }
            else if ((this.comboBoxSearchType.SelectedItem as ComboBoxItem).Tag.ToString() == "1")
            {
                queryItemPublishedRequest.WaresId = this.visualStateTextBoxOuterId.Text;
            }
            // A new search starts from the first page.
            this.pagerControl.CurrentPage = 1;
            queryItemPublishedRequest.PageNo = this.pagerControl.CurrentPage;
            queryItemPublishedRequest.PageSize = Convert.ToInt32((this.pagerControl.setpagesize.SelectedItem as ComboBoxItem).Content);
            _SearchRequest = queryItemPublishedRequest;
            parameters.Add(ShopConsts.QueryUserWaresListRequestInParameterName, queryItemPublishedRequest);
            BusinessEngine.Default.Execute(ShopConsts.MID, ShopConsts.WareSummaryQuery, parameters, this);
        }
        #endregion

        #region 数据上下文改变事件
        //下架
        private void UnderOfferDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null && e.NewValue is WaresSummaryInfo)
            {
                VisualStateButton control = sender as VisualStateButton;
                control.Click -= new RoutedEventHandler(visualStateButtonUnderOffer_ItemClick);
                control.Click += new RoutedEventHandler(visualStateButtonUnderOffer_ItemClick);
            }

        }

        private void visualStateButtonUnderOffer_ItemClick(object obj, RoutedEventArgs arg)
        {
            var tempShopItem = (obj as Button).DataContext as WaresSummaryInfo;
            if (tempShopItem == null)
            {
                return;
            }
            var parameters = new System.Collections.Generic.Dictionary<string, object>();
            ManageWaresRequest setWroaresNotAvailableRequest = new ManageWaresRequest()
            {
                WaresIdStrs = tempShopItem.WaresId,
                WaresManageType = (int)WaresManageType.DownPost
            };
            parameters.Add(ShopConsts.ManageWarePara, setWroaresNotAvailableRequest);
            BusinessEngine.Default.Execute(ShopConsts.MID, ShopConsts.ManageWares, parameters, this);
        }
        #endregion

        #region 单个管理商品
        #region 管理商品 Exception
        /// <summary>
        /// 业务模块执行遇到错误的处理程序.
        /// </summary>
        /// <remarks>
        /// 遇到错误后，业务模块的执行会被中断，此时会触发该事件及其处理程序.
        /// </remarks>
        [BusinessEventHandler("SHOP", "MANAGEWARES", typeof(BusinessExceptionEventArgs), "管理商品业务模块执行错误")]
        public void MANAGEWARES_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            //这里由于需要操作UI所以重新转交由控制器对象处理.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    helper.showMsg("管理商品错误", "出错了,原因:" + arg.TraceException.Message);
                    this.IsEnabled = true;
                    this.progressCycle.Close();
                }
            }), sender, args);
        }
        #endregion

        #region 管理商品 ExecutedHandler
        /// <summary>
        /// 业务模块执行结束时的事件处理程序.
        /// </summary>
        [BusinessEventHandler("SHOP", "MANAGEWARES", typeof(BusinessModuleExecutedEventArgs), "管理商品业务模块执行结束")]
        public void MANAGEWARES_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    var str = (arg.Parameters[ShopConsts.ManageWarePara] as ManageWaresRequest).WaresIdStrs;
                    RefreshItems();
                    this.progressCycle.Close();
                    this.IsEnabled = true;
                }
            }), sender, args);
        }
        #endregion

        #region 管理商品 ExecuteHandler
        /// <summary>
        /// 业务模块开始执行时的事件处理程序.
        /// </summary>
        [BusinessEventHandler("SHOP", "MANAGEWARES", typeof(BusinessModuleExecuteEventArgs), "管理商品业务模块开始执行")]
        public void MANAGEWARES_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            //这里由于需要操作UI所以重新转交由控制器对象处理.
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.progressCycle.Show();
                    this.IsEnabled = false;
                }
            }), sender, args);
        }
        #endregion
        #endregion

        #region 修改商品
        private void ItemModifyDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null && e.NewValue is WaresSummaryInfo)
            {
                VisualStateButton control = sender as VisualStateButton;
                //无权限不加载修改商品点击事件
                if (BusinessEngine.Default.CurrentContext.User != null)
                {
                    control.Click -= new RoutedEventHandler(visualStateButtonItemModify_ItemClick);
                    control.Click += new RoutedEventHandler(visualStateButtonItemModify_ItemClick);
                }
                else
                {
                    control.IsEnabled = false;
                }

            }
        }

        private void visualStateButtonItemModify_ItemClick(object obj, RoutedEventArgs arg)
        {
            var tempShopItem = (obj as Button).DataContext as WaresSummaryInfo;
            if (tempShopItem == null)
            {
                return;
            }
            if (String.IsNullOrEmpty(tempShopItem.WaresId))
            {
                showMsg("编辑商品失败", "商品不存在，请重新查询", true);
                arg.Handled = true;
                return;
            }
            ShopItemEditDialog dialog = new ShopItemEditDialog();
            dialog.ShopItemWId = tempShopItem.WaresId + "1";
            if (dialog.ShowDialog(Window.GetWindow(this)) == true)
            {
                //刷新商品列表
                this.RefreshItems();
            }
            arg.Handled = true;
        }
        #endregion

        #region 反注册业务事件处理程序
        /// ﻿<summary>
        ///  反注册所有业务模块的事件处理程序.
        /// </summary>
        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }
        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.RefreshItems();
        }

        private void checkBoxSelectAll_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in this.dataGridOnOfferShopItemList.Items)
            {
                if (item is WaresSummaryInfo)
                {
                    (item as WaresSummaryInfo).IsSelected = this.checkBoxSelectAll.IsChecked.GetValueOrDefault(false);
                }
            }
            this.dataGridOnOfferShopItemList.Items.Refresh();
        }

        private void visualStateButtonUnderSaleAll_Click(object sender, RoutedEventArgs e)
        {
            string str = "";
            foreach (var item in this.dataGridOnOfferShopItemList.Items)
            {
                if (item is WaresSummaryInfo)//是否选中
                {
                    if ((item as WaresSummaryInfo).IsSelected)
                    {
                        str = str + (item as WaresSummaryInfo).WaresId + ",";
                    }
                }
            }
            if (str.Split(',').Length > 1)
            {
                var parameters = new System.Collections.Generic.Dictionary<string, object>();
                ManageWaresRequest setWroaresNotAvailableRequest = new ManageWaresRequest()
                {
                    WaresIdStrs = str.Substring(0, str.Length - 1),
                    WaresManageType = (int)WaresManageType.DownPost
                };
                parameters.Add(ShopConsts.ManageWarePara, setWroaresNotAvailableRequest);
                BusinessEngine.Default.Execute(ShopConsts.MID, ShopConsts.ManageWares, parameters, this);
            }
            this.checkBoxSelectAll.IsChecked = false;
        }

        private List<WaresSummaryInfo> Refersh(string result)
        {
            List<WaresSummaryInfo> list = new List<WaresSummaryInfo>();
            for (int i = 0; i < this.dataGridOnOfferShopItemList.Items.Count; i++)
            {
                if (!result.Contains((this.dataGridOnOfferShopItemList.Items[i] as WaresSummaryInfo).WaresId))
                {
                    list.Add(this.dataGridOnOfferShopItemList.Items[i] as WaresSummaryInfo);
                }
            }
            return list;
        }

        private void showMsg(string title, string message, bool sign)
        {
            FennonexMessageBox mb = new FennonexMessageBox();
            mb.Title = title;
            mb.Message = message;
            mb.ShowDialog(Window.GetWindow(this));
            this.IsEnabled = sign;
            this.progressCycle.Close();
        }

        private void visualStateButton3_Click(object sender, RoutedEventArgs e)
        {
            setExamine(WaresManageType.SetAutoApplyForDistribution);
        }

        private void visualStateButton2_Click(object sender, RoutedEventArgs e)
        {
            setExamine(WaresManageType.SetManualApplyForDistribution);
        }

        private void visualStateButton1_Click(object sender, RoutedEventArgs e)
        {
            setExamine(WaresManageType.SetanNonApplyForDistribution);
        }
        private void setExamine(WaresManageType setType)
        {
            string str = "";
            foreach (var item in this.dataGridOnOfferShopItemList.Items)
            {
                if (item is WaresSummaryInfo)//是否选中
                {
                    if ((item as WaresSummaryInfo).IsSelected)
                    {
                        str = str + (item as WaresSummaryInfo).WaresId + ",";
                    }
                }
            }
            if (str.Split(',').Length > 1)
            {
                ManageWaresRequest setWroaresNotAvailableRequest = new ManageWaresRequest()
                {
                    Token = BusinessEngine.Default.CurrentContext.Token,
                    UserName = BusinessEngine.Default.CurrentContext.UserName,
                    WaresIdStrs = str.Substring(0, str.Length - 1),
                    WaresManageType = (int)setType
                };
                var parameters = new System.Collections.Generic.Dictionary<string, object>();
                parameters.Add(ShopConsts.ManageWarePara, setWroaresNotAvailableRequest);
                BusinessEngine.Default.Execute(ShopConsts.MID, ShopConsts.ManageWares, parameters, this);
            }
            else
            {
                this.helper.showMsg("提示", "请选择要审核的商品");
            }
        }
    }
}
