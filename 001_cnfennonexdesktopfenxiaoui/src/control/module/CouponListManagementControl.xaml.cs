/*
 * Lists a user's coupon usage records in a data grid, filtered by a date range and a coupon type
 * and split into pages by a pager control. Each pager button sets CurrentPage and then calls
 * RefreshItems, which builds a GetCouponUseListRequest and hands it to BusinessEngine as the
 * "USER"/"COUPONLIST" module. The engine reports start, finish and error through the attributed
 * handlers, which queue the real work onto the UI thread. Start disables the control and shows a
 * progress indicator; finish or error re-enables it and hides the indicator. Handlers are attached
 * in the constructor and removed by DeatchHandlers.
 */
using cn.fennonex.desktop.fenxiao.service.business;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using JPay.Material.DomainModule;
using JPay.Material.ServiceDataContract.User;
using System.Collections.ObjectModel;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.ui.dialog;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// CouponListManagementControl.xaml 的交互逻辑
    /// </summary>
    public partial class CouponListManagementControl : UserControl, IBusinessEventHandler
    {
        public CouponListManagementControl()
        {
            InitializeComponent();
            // Registers the attributed BusinessEventHandler methods below with the engine;
            // DeatchHandlers undoes this.
            BusinessEngine.Default.AutoAttachHandler(this);

            // Default filter covers the last month up to now.
            this.timeRangeSelectorControl.Start = DateTime.Now.AddMonths(-1);
            this.timeRangeSelectorControl.End = DateTime.Now;
            InitiCouponType();
            // No query runs here, so the grid stays empty until a pager button is clicked.
            this.pagerControl.TotalSize = 0;

            this.pagerControl.visualStateButtonFirst.Click += new RoutedEventHandler(visualStateButtonFirst_Click);
            this.pagerControl.visualStateButtonPre.Click += new RoutedEventHandler(visualStateButtonPre_Click);
            this.pagerControl.visualStateButtonNext.Click += new RoutedEventHandler(visualStateButtonNext_Click);
            this.pagerControl.visualStateButtonLast.Click += new RoutedEventHandler(visualStateButtonLast_Click);
            this.pagerControl.visualStateButtonGoTo.Click += new RoutedEventHandler(visualStateButtonGoTo_Click);
        }

        void visualStateButtonGoTo_Click(object sender, RoutedEventArgs e)
        {
            int pagenum = 1;
            // Page number typed by the user, capped at TotalPage; for example, "7" with TotalPage
            // 5 loads page 5.
            int.TryParse(this.pagerControl.visualStateTextBoxPageNum.Text, out pagenum);
            this.pagerControl.CurrentPage = pagenum > pagerControl.TotalPage ? pagerControl.TotalPage : pagenum;
            RefreshItems();
        }

        void visualStateButtonLast_Click(object sender, RoutedEventArgs e)
        {
            this.pagerControl.CurrentPage = this.pagerControl.TotalPage;
            RefreshItems();
        }

        void visualStateButtonNext_Click(object sender, RoutedEventArgs e)
        {
            this.pagerControl.CurrentPage++;
            RefreshItems();
        }

        void visualStateButtonPre_Click(object sender, RoutedEventArgs e)
        {
            this.pagerControl.CurrentPage--;
            RefreshItems();
        }

        void visualStateButtonFirst_Click(object sender, RoutedEventArgs e)
        {
            this.pagerControl.CurrentPage = 1;
            RefreshItems();
        }

        void visualStateButtonWithdraw_Click(object sender, RoutedEventArgs e)
        {
            this.pagerControl.CurrentPage = 1;
            RefreshItems();
        }

        /// <summary>
        /// The attribute binds this method to the module's error event; BeginInvoke moves handling
        /// onto the control's dispatcher thread, where the UI elements may be changed.
        /// </summary>
        [BusinessEventHandler("USER", "COUPONLIST", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void USER_COUPONLIST_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(OnBusinessExceptionHandler), sender, args);
        }

        [BusinessEventHandler("USER", "COUPONLIST", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void USER_COUPONLIST_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(OnBusinessModuleExecutedHandler), sender, args);
        }

        [BusinessEventHandler("USER", "COUPONLIST", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void USER_COUPONLIST_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(OnBusinessModuleExecuteHandler), sender, args);
        }

        private void RefreshItems()
        {
            // The request goes in under "GETCOUPONUSELIST_KEY"; the finish handler reads the
            // response back from Results under the same key.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            GetCouponUseListRequest request = new GetCouponUseListRequest();
            request.enddate = this.timeRangeSelectorControl.End;
            request.PageIndex = this.pagerControl.CurrentPage;
            request.PageSize = this.pagerControl.PageSize;
            request.startdate = this.timeRangeSelectorControl.Start;
            request.Token = BusinessEngine.Default.CurrentContext.Token;
            // InitiCouponType selects index 0, so a type is selected by default.
            request.type = (this.comboBoxFoundType.SelectedItem as CouponTypeObject).coupontype;
            request.UserName = BusinessEngine.Default.CurrentContext.User.UserName;
            parameters.Add("GETCOUPONUSELIST_KEY", request);

            // Passing this as executor lets the handlers compare CurrentExecutor and ignore runs
            // started by others.
            BusinessEngine.Default.Execute("USER", "COUPONLIST", parameters, this);
        }

        void InitiCouponType()
        {
            // Codes 0, 1 and 2 are the type values sent as request.type; desc is the text shown in
            // the combo box.
            this.comboBoxFoundType.ItemsSource = new CouponTypeObject[] {
                new CouponTypeObject(){coupontype=0,desc="全部"},
                new CouponTypeObject(){coupontype=1,desc="未使用"},
                new CouponTypeObject(){coupontype=2,desc="已使用"}
            };
            this.comboBoxFoundType.DisplayMemberPath = "desc";
            this.comboBoxFoundType.SelectedIndex = 0;
        }

        /// <summary>
        /// 优惠券类型对象（全部、未使用、已使用）
        /// </summary>
        private class CouponTypeObject
        {
            public int coupontype { get; set; }
            public string desc { get; set; }
        }


        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        private void OnBusinessExceptionHandler(object obj, BusinessExceptionEventArgs arg)
        {
            // Only reacts to failures of queries this control started.
            if (arg.CurrentExecutor == this)
            {
                FennonexMessageBoxBig win = new FennonexMessageBoxBig();
                win.Title = "优惠券";
                win.Message = string.Format("优惠券记录读取错误： {0}", arg.TraceException.Message);
                win.ShowDialog(Window.GetWindow(this), false, false);
                // Re-enabling lets the user retry after closing the message box.
                this.IsEnabled = true;
                this.progressCycle.Close();
            }
        }

        private void OnBusinessModuleExecutedHandler(object obj, BusinessModuleExecutedEventArgs arg)
        {
            if (arg.CurrentExecutor == this)
            {
                this.IsEnabled = true;
                this.progressCycle.Close();

                GetCouponUseListResponse response = arg.Results["GETCOUPONUSELIST_KEY"] as GetCouponUseListResponse;
                // TotalSize feeds the pager's page count, which the Last and GoTo buttons rely on.
                this.pagerControl.TotalSize = response.TotalCount;
                if (response.TotalCount > 0)
                {
                    this.dataGridCouponList.ItemsSource = new ObservableCollection<CouponUseInfo>(response.CouponUseList);
                }
                else
                {
                    // A zero total clears the grid instead of leaving the previous page's rows
                    // visible.
                    this.dataGridCouponList.ItemsSource = null;
                }
            }
        }

        private void OnBusinessModuleExecuteHandler(object obj, BusinessModuleExecuteEventArgs arg)
        {
            // Disables the whole control so no pager or filter input can start another query until
            // the finish or error handler re-enables it.
            this.IsEnabled = false;
            this.progressCycle.Show();
        }
    }
}
