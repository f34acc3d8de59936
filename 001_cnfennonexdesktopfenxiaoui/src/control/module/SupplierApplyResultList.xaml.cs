/*
 * Searches supplier application results page by page through the business engine and shows them in
 * a grid with a pager. Every search goes through bind, which builds a
 * GetDistributionedWaresListRequest from the category, name and two date-range filters plus the
 * pager's page and page size. It then runs the SHOP/SEARCHSUPPLIERAPPLYRESULT module with this
 * control as executor. The engine's start, end and exception events are re-posted to the
 * dispatcher. There, only events whose CurrentExecutor is this control disable it, fill the grid
 * and pager, or show an error.
 */
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using FennoNex.Material.ServiceDataContract.Wares;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// 查看供货商的审核结果
    /// </summary>
    public partial class SupplierApplyResultList : UserControl, IBusinessEventHandler
    {

        /// <summary>
        /// Shows the success and error messages, using the progressCycle overlay.
        /// </summary>
        cn.fennonex.desktop.fenxiao.common.GlobalHelper helper;

        public SupplierApplyResultList()
        {
            helper = new cn.fennonex.desktop.fenxiao.common.GlobalHelper();
            this.InitializeComponent();
            //自动挂接本实例定义的所有业务事件处理器
            BusinessEngine.Default.AutoAttachHandler(this);
            // All pager buttons and the page-size box end in bind; they are wired after
            // InitializeComponent because that call creates pagerControl and its parts.
            this.pagerControl.visualStateButtonFirst.Click += new RoutedEventHandler(visualStateButtonFirst_Click);
            this.pagerControl.visualStateButtonNext.Click += new RoutedEventHandler(visualStateButtonNext_Click);
            this.pagerControl.visualStateButtonPre.Click += new RoutedEventHandler(visualStateButtonPre_Click);
            this.pagerControl.visualStateButtonLast.Click += new RoutedEventHandler(visualStateButtonLast_Click);
            this.pagerControl.visualStateButtonGoTo.Click += new RoutedEventHandler(visualStateButtonGoTo_Click);
            this.pagerControl.setpagesize.SelectionChanged += new SelectionChangedEventHandler(setpagesize_SelectionChanged);
        }

 


        #region 页码事件
        /// <summary>
        /// CurrentPage is set first so that both the request and the page label later built in
        /// doSHOP_Executed use the same page number.
        /// </summary>
        private void bind(int currenpage)
        {

            pagerControl.CurrentPage = currenpage;
            GetDistributionedWaresListRequest request = new GetDistributionedWaresListRequest();
            // The category is sent only when one is selected; otherwise the request keeps its
            // default.
            if (this.categoryControl1.categoryone.SelectedItem != null)
            {
                request.Category = Convert.ToInt32(this.categoryControl1.categoryone.SelectedValue.ToString());
            }
            request.PageIndex = pagerControl.CurrentPage;
            // Needs a selected ComboBoxItem whose Content converts to an integer.
            request.PageSize = Convert.ToInt32(((pagerControl.setpagesize.SelectedItem as System.Windows.Controls.ComboBoxItem).Content));
            request.Token = BusinessEngine.Default.CurrentContext.Token;
            request.UserName = BusinessEngine.Default.CurrentContext.UserName;
            request.DistributorName = ApplyName.Text.Trim();
            request.WaresName = shopname.Text.Trim();
            // Each date bound is sent only when its picker has a value; the approval bounds come
            // from the selector's Start and End, cut to midnight by .Date.
            if (timeRangeSelectorControl1.datePickerStart.SelectedDate.HasValue)
            {
                request.ApplyDateFrom = Convert.ToDateTime(this.timeRangeSelectorControl1.datePickerStart.SelectedDate.ToString());
            }
            if (timeRangeSelectorControl1.datePickerEnd.SelectedDate.HasValue)
            {
                request.ApplyDateTo = Convert.ToDateTime(timeRangeSelectorControl1.datePickerEnd.SelectedDate);
            }
            if (timeRangeSelectorControl2.datePickerStart.SelectedDate.HasValue)
            {
                request.ApproveDateFrom = timeRangeSelectorControl2.Start.Date;
            }
            if (timeRangeSelectorControl2.datePickerEnd.SelectedDate.HasValue)
            {
                request.ApproveDateTo = timeRangeSelectorControl2.End.Date;
            }
            Dictionary<String, Object> inputs = new Dictionary<string, object>();
            inputs.Add("request", request);
            // Passing this as executor is what lets the handlers below pick out their own results
            // by CurrentExecutor.
            BusinessEngine.Default.Execute("SHOP", "SEARCHSUPPLIERAPPLYRESULT", inputs, this);
        }

        //下一页
        private void visualStateButtonNext_Click(object sender, RoutedEventArgs e)
        {
            // The page number moves before bind, and the response then refreshes TotalPage.
            pagerControl.CurrentPage += 1;
            bind(pagerControl.CurrentPage);
        }

        //上一页
        private void visualStateButtonPre_Click(object sender, RoutedEventArgs e)
        {
            pagerControl.CurrentPage -= 1;
            bind(pagerControl.CurrentPage);
        }

        //第一页
        private void visualStateButtonFirst_Click(object sender, RoutedEventArgs e)
        {
            bind(1);
        }
        //调整页码
        private void setpagesize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A new page size restarts at page 1, since the old page number may lie beyond the new
            // page count.
            bind(1);
        }

        //尾页
        private void visualStateButtonLast_Click(object sender, RoutedEventArgs e)
        {
            // TotalPage comes from the most recent response.
            pagerControl.CurrentPage = pagerControl.TotalPage;
            bind(pagerControl.CurrentPage);
        }
        //跳转到输入的页码
        private void visualStateButtonGoTo_Click(object sender, RoutedEventArgs e)
        {
            int userPageIndex = 1;
            // Text that isn't a number falls back to page 1. Values above TotalPage are clamped:
            // typing 12 with 5 pages loads page 5.
            if (!Int32.TryParse(pagerControl.visualStateTextBoxPageNum.Text, out userPageIndex))
            {
                userPageIndex = 1;
            }
            pagerControl.CurrentPage = (userPageIndex > pagerControl.TotalPage ? pagerControl.TotalPage : userPageIndex);
            bind(pagerControl.CurrentPage);
        }
        #endregion
        #region 业务事件处理
        private void Serach_Click(object sender, RoutedEventArgs e)
        {
            this.bind(1);
        }
        //动态传值
        private void TextBlock_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ShopItemInformationDialog shopItemInformationDialog = new ShopItemInformationDialog();
                // The clicked TextBlock's Tag carries the item id for the dialog; any exception
                // while building or showing the dialog is reported as a server connection failure.
                shopItemInformationDialog.ShopItemWId = (sender as TextBlock).Tag.ToString();
                shopItemInformationDialog.Show();

            }
            catch (Exception)
            {
                helper.showMsg("商城", "连接服务器失败！", progressCycle);
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.bind(1);
        }

        //业务异常
        [BusinessEventHandler("SHOP", "SEARCHSUPPLIERAPPLYRESULT", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SEARCHSUPPLIERSHOP_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // BeginInvoke queues the handling on the UI thread and returns at once; the same holds
            // for the two handlers below.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(doExceptionHandle), sender, args);
        }

        //业务结束
        [BusinessEventHandler("SHOP", "SEARCHSUPPLIERAPPLYRESULT", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SEARCHSUPPLIERSHOP_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(doSHOP_Executed), sender, args);
        }

        //业务开始
        [BusinessEventHandler("SHOP", "SEARCHSUPPLIERAPPLYRESULT", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SEARCHSUPPLIERSHOP_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(doSHOP_Execute), sender, args);
        }
        /// <summary>
        /// 释放所有绑定的事件处理器
        /// </summary>
        public void DeatchHandlers()
        {
            // Undoes AutoAttachHandler from the constructor; after this, no module events reach
            // this control.
            BusinessEngine.Default.AutoDetachHandler(this);
        }


        /// <summary>
        /// 业务模块开始执行事件
        /// </summary>
        private void doSHOP_Execute(object obj, BusinessModuleExecuteEventArgs arg)
        {
            // The engine raises these events for every executor, so events from other callers are
            // ignored.
            if (arg.CurrentExecutor == this)
            {
                // The control stays disabled until the end or exception handler enables it again,
                // which blocks repeated searches while one is running.
                this.IsEnabled = false;
                this.progressCycle.Show();
            }
        }


        /// <summary>
        /// 业务模块执行结束事件
        /// </summary>
        private void doSHOP_Executed(object obj, BusinessModuleExecutedEventArgs arg)
        {
            if (arg.CurrentExecutor == this)
            {
                // The response is read from the "response" key; if it is missing or of another
                // type, the as-cast gives null and the empty branch runs.
                GetDistributionedWaresListResponse shopResponse = arg.Results["response"] as GetDistributionedWaresListResponse;

                // Totals are read from the first row's RecordCount and PageCount, so they exist
                // only when at least one row comes back; an empty result hides the pager.
                if (shopResponse != null && shopResponse.DistributionedWaresInfoList.Count > 0)
                {
                    this.pagerControl.Visibility = System.Windows.Visibility.Visible;
                    this.dataGridOnOfferShopItemList.ItemsSource = new ObservableCollection<FennoNex.Material.DomainModule.Wares.DistributionedWaresInfo>(shopResponse.DistributionedWaresInfoList);
                    pagerControl.TotalSize = shopResponse.DistributionedWaresInfoList[0].RecordCount;
                    pagerControl.TotalPage = shopResponse.DistributionedWaresInfoList[0].PageCount;
                    // For example, 45 records on page 2 of 3 shows "共45条记录 第2页/共3页".
                    pagerControl.lblinfo.Content = string.Format("共{0}条记录 第{1}页/共{2}页", pagerControl.TotalSize, pagerControl.CurrentPage, pagerControl.TotalPage);
                }
                else
                {
                    this.dataGridOnOfferShopItemList.ItemsSource = null;
                    this.pagerControl.Visibility = System.Windows.Visibility.Collapsed;
                }
                this.IsEnabled = true;
                progressCycle.Close();
            }
        }


        /// <summary>
        /// 业务模块执行异常数据
        /// </summary>
        private void doExceptionHandle(object obj, BusinessExceptionEventArgs arg)
        {
            if (arg.CurrentExecutor == this)
            {

                // Unlike the success path, progressCycle is handed to showMsg here rather than
                // closed.
                helper.showMsg("商城", string.Format("错误详情：{0}", arg.TraceException.Message), progressCycle);

                this.IsEnabled = true;
            }
        }

        #endregion
    }
}
