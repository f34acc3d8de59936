/*
 * Lets the user filter distributor applications by category, applicant name, status and two date
 * ranges, and shows the results in a paged grid. Every query goes through bind, which packs the
 * filters into a GetDistributionListRequest and hands it to BusinessEngine under
 * SHOP/SEARCHSUPPLIERSHOP. The three attributed handlers then react to the start, the finish and
 * the failure of that call. Each handler checks CurrentExecutor, so only queries this instance
 * started affect it, and queues its UI work onto the control's dispatcher. Search, load, page-size
 * change and the pager buttons all re-enter bind with a page number, and the detail dialog reloads
 * page 1 when it returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.ui.control;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using cn.fennonex.desktop.fenxiao.service.model.stat.shop;
using cn.fennonex.desktop.fenxiao.common;

using FennoNex.Material.ServiceDataContract.Wares;
using FennoNex.Material.DomainModule.Wares;
using System.Windows.Controls;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// SupplierApplyRecommandList.xaml 的交互逻辑
    /// </summary>
    public partial class SupplierApplyRecommandList : UserControl, IBusinessEventHandler
    {
        /// <summary>
        /// Used here only to show the failure message.
        /// </summary>
        private GlobalHelper helper = new GlobalHelper();

        /// <summary>
        /// 构造函数
        /// </summary>
        public SupplierApplyRecommandList()
        {
            InitializeComponent();
            // Registers this instance's attributed handlers with the engine; DeatchHandlers
            // removes them again.
            BusinessEngine.Default.AutoAttachHandler(this);
            // Each pager button and the page-size box leads back to bind with a page number.
            pagerControl.visualStateButtonFirst.Click += new RoutedEventHandler(visualStateButtonFirst_Click);
            pagerControl.visualStateButtonNext.Click += new RoutedEventHandler(visualStateButtonNext_Click);
            pagerControl.visualStateButtonPre.Click += new RoutedEventHandler(visualStateButtonPre_Click);
            pagerControl.visualStateButtonLast.Click += new RoutedEventHandler(visualStateButtonLast_Click);
            pagerControl.visualStateButtonGoTo.Click += new RoutedEventHandler(visualStateButtonGoTo_Click);
            pagerControl.setpagesize.SelectionChanged += new SelectionChangedEventHandler(setpagesize_SelectionChanged);
        }

        /// <summary>
        /// 搜索
        /// </summary>
        private void Serach_Click(object sender, RoutedEventArgs e)
        {
            // A new search always restarts at page 1.
            this.bind(1);
        }
        private void bind(int currenpage)
        {
            // CurrentPage is set before the request goes out, so the executed handler's label
            // shows the page being fetched.
            pagerControl.CurrentPage = currenpage;
            GetDistributionListRequest request = new GetDistributionListRequest();
            // 搜索条件
            if (categoryControl1.categoryone.SelectedItem != null)
            {
                // Categories are sent only when chosen, and SelectedValue must parse as an int.
                request.Category = Convert.ToInt32(categoryControl1.categoryone.SelectedValue.ToString());
            }
            if (categoryControl1.categorytwo.SelectedItem != null)
            {
                request.CategoryII = Convert.ToInt32(categoryControl1.categorytwo.SelectedValue.ToString());
            }
           
            request.PageIndex = currenpage;
            // Assumes a page-size item is selected; its Content text, e.g. "20", becomes PageSize.
            request.PageSize = Convert.ToInt32((pagerControl.setpagesize.SelectedItem as ComboBoxItem).Content);
            request.Token = BusinessEngine.Default.CurrentContext.Token;
            request.UserName = BusinessEngine.Default.CurrentContext.UserName;
            request.DistributorName = this.ApplyName.Text.Trim();
            // The status filter comes from the selected item's Tag, not its displayed text, and
            // also needs an item to be selected.
            request.Status = (this.fxstatus.SelectedItem as ComboBoxItem).Tag.ToString();
            
          
            //分销商申请时间区间
            if (timeRangeSelectorControl1.datePickerStart.SelectedDate != null)
            {
                request.ApplyStartTime = Convert.ToDateTime(timeRangeSelectorControl1.datePickerStart.SelectedDate.ToString());
            }
            if (timeRangeSelectorControl1.datePickerEnd.SelectedDate != null)
            {
                request.ApplyEndTime = Convert.ToDateTime(timeRangeSelectorControl1.datePickerEnd.SelectedDate);
            }
            //审核时间
            if (timeRangeSelectorControl2.datePickerStart.SelectedDate != null)
            {
                // Approval bounds take only the date part of the selector's Start and End.
                request.AppoveStartTime = timeRangeSelectorControl2.Start.Date;
            }
            if (timeRangeSelectorControl2.datePickerEnd.SelectedDate != null)
            {
                request.AppoveEndTime =timeRangeSelectorControl2.End.Date;
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("QueryCondition", request);
            // Passing this as executor lets the handlers below recognise the results of this
            // instance's own query.
            BusinessEngine.Default.Execute("SHOP", "SEARCHSUPPLIERSHOP", parameters, this);
        }

        [BusinessEventHandlerAttribute("SHOP", "SEARCHSUPPLIERSHOP", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SEARCHSUPPLIERSHOP_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // Shows the error text and re-enables the control that the start handler disabled; the
            // grid keeps the rows it already had.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, eventArgs) =>
            {
                if (eventArgs.CurrentExecutor == this)
                {
                    helper.showMsg("提示", string.Format("无符合搜索条件的内容！{0}", eventArgs.TraceException.Message), this.progressCycle);
                    this.IsEnabled = true;
                }
            }), sender, args);
        }

        [BusinessEventHandlerAttribute("SHOP", "SEARCHSUPPLIERSHOP", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SEARCHSUPPLIERSHOP_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, eventArgs) =>
            {
                if (eventArgs.CurrentExecutor == this)
                {
                    // The response is looked up by name in Results; a missing or differently typed
                    // entry gives null and is treated like an empty list.
                    GetDistributionListResponse response = eventArgs.Results["GetDistributionListResponse"] as GetDistributionListResponse;

                    if (response != null && response.DistributionList.Count > 0)
                    {
                        this.pagerControl.Visibility = Visibility.Visible;

                        // Each result replaces the grid's source with a new ObservableCollection
                        // built from the response list.
                        this.dataGridOnOfferShopItemList.ItemsSource = new System.Collections.ObjectModel.ObservableCollection<DistributionWithDetailsInfo>(response.DistributionList);
                        // Totals are read from the first row, so each row carries the overall
                        // RecordCount and PageCount. With 45 records, PageCount 3 and page 2
                        // requested, the label reads 共45条记录 第2/3页.
                        pagerControl.TotalSize = response.DistributionList[0].RecordCount;
                        pagerControl.TotalPage = response.DistributionList[0].PageCount;
                        pagerControl.lblinfo.Content = string.Format("共{0}条记录 第{1}/{2}页", pagerControl.TotalSize, pagerControl.CurrentPage, pagerControl.TotalPage);
                    }
                    else
                    {
                        // With no rows the grid is cleared and the pager hidden.
                        this.dataGridOnOfferShopItemList.ItemsSource = null;
                        this.pagerControl.Visibility = Visibility.Hidden;
                    }
                    // Re-enabling and closing the progress indicator undo what the start handler
                    // did.
                    this.IsEnabled = true;
                    this.progressCycle.Close();
                }
            }), sender, args);
        }

        [BusinessEventHandlerAttribute("SHOP", "SEARCHSUPPLIERSHOP", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SEARCHSUPPLIERSHOP_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, eventArgs) =>
            {
                if (eventArgs.CurrentExecutor == this)
                {
                    // Disabling the whole control blocks further searches and page clicks while
                    // the query runs.
                    this.IsEnabled = false;
                    this.progressCycle.Show();
                }
            }), sender, args);
        }

        public void DeatchHandlers()
        {
            // Counterpart of the AutoAttachHandler call in the constructor.
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        /// <summary>
        /// 查看明细
        /// </summary>
        public void visualStateButtonDetail_Click(object sender, RoutedEventArgs e)
        {
            // Acts only when raised by a Button and only when a grid row is selected.
            if (sender != null && sender is Button)
            {
                DistributionWithDetailsInfo selectinfo = dataGridOnOfferShopItemList.SelectedItem as DistributionWithDetailsInfo;
                if (selectinfo == null)
                    return;

                ShowSupplierShopDetailList showSupplierDetailList = new ShowSupplierShopDetailList();

                // Writes a category name into each detail's Back_Remark by matching its CategoryII
                // against the IDs in the ShopItemLevelOne table; no match leaves an empty string.
                selectinfo.DistributionDetailInfoList.ForEach(disDetailInfo =>
                    {
                        //赋值类别名称
                        var dtna = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelOne.ToList<ShopItemInfoDataSet.ShopItemLevelOneRow>().Find(item => item.ID == disDetailInfo.CategoryII);
                        if (dtna != null)
                            disDetailInfo.Back_Remark = dtna.Name;
                        else
                            disDetailInfo.Back_Remark = "";
                    });
                if (selectinfo.DistributionDetailInfoList.Count > 0)
                {
                    showSupplierDetailList.dataGridOnOfferShopItemList.ItemsSource
                          = new System.Collections.ObjectModel.ObservableCollection<DistributionDetailInfo>(selectinfo.DistributionDetailInfoList);

                    // Only the first detail's status is checked: when it is WAITCHECK or
                    // UNCOMPLETED, four of the dialog's controls are hidden.
                    if (selectinfo.DistributionDetailInfoList[0].DistributionStatus == "WAITCHECK" || selectinfo.DistributionDetailInfoList[0].DistributionStatus == "UNCOMPLETED")
                    {
                        showSupplierDetailList.Serach.Visibility = Visibility.Hidden;
                        showSupplierDetailList.visualStateButton2.Visibility = Visibility.Hidden;
                        showSupplierDetailList.visualStateLabel1.Visibility = Visibility.Hidden;
                        showSupplierDetailList.cutRemark.Visibility = Visibility.Hidden;
                    }
                }
                showSupplierDetailList.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                // A true result closes the dialog and re-queries from page 1; a null result counts
                // as false.
                if (showSupplierDetailList.ShowDialog(Window.GetWindow(this), false, false).GetValueOrDefault(false))
                {
                    showSupplierDetailList.Close();
                    this.bind(1);
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loading the control runs the first query with whatever the filter controls hold by
            // default.
            this.bind(1);
        }

        //下一页
        private void visualStateButtonNext_Click(object sender, RoutedEventArgs e)
        {
            // Moves one page forward, e.g. page 3 becomes 4, and fetches it.
            pagerControl.CurrentPage += 1;
            this.bind(pagerControl.CurrentPage);
        }
        //上一页
        private void visualStateButtonPre_Click(object sender, RoutedEventArgs e)
        {
            pagerControl.CurrentPage -= 1;
            this.bind(pagerControl.CurrentPage);
        }
        //首页
        private void visualStateButtonFirst_Click(object sender, RoutedEventArgs e)
        {
            this.bind(1);
        }
        //每页显示条数改变
        private void setpagesize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A new page size resets to page 1 because the old page numbers no longer point at the
            // same rows.
            this.bind(1);
        }
        //末页
        private void visualStateButtonLast_Click(object sender, RoutedEventArgs e)
        {
            // Jumps to the TotalPage reported by the last query that returned rows.
            pagerControl.CurrentPage = pagerControl.TotalPage;
            this.bind(pagerControl.CurrentPage);
        }
        //跳转
        private void visualStateButtonGoTo_Click(object sender, RoutedEventArgs e)
        {
            int num = 1;
            // When the text is not a number, TryParse sets num to 0, replacing the initial 1.
            int.TryParse(pagerControl.visualStateTextBoxPageNum.Text, out num);
            // Numbers above TotalPage are clamped: with 5 pages, typing 8 fetches page 5.
            pagerControl.CurrentPage = num > pagerControl.TotalPage ? pagerControl.TotalPage : num;
            this.bind(pagerControl.CurrentPage);
        }
    }
}
