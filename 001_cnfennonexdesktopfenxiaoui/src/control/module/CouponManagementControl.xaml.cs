/*
 * Shows a paged, filterable grid of coupons in a WPF user control. The constructor registers the
 * control's attributed handlers with the shared business engine, fills the type and status
 * filters, and wires the pager buttons. Every pager or query button sets pagerControl.CurrentPage
 * and calls RefreshItems, which sends a USER/SPECIALTICKET request built from the filters and the
 * current page. The engine's start, finish and exception events come back through the three
 * attributed handlers. These handlers disable the control and show the progress cycle at start,
 * then fill or clear the grid and pager and re-enable the control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using cn.fennonex.desktop.fenxiao.service.business;
using FennoNex.Material.ServiceDataContract.User;
using System.Collections.Generic;
using FennoNex.Material.DomainModule;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using FennoNex.Material.ServiceDataContract;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// CouponManagementControl.xaml 的交互逻辑
    /// </summary>
    public partial class CouponManagementControl : UserControl, IBusinessEventHandler
    {
        public CouponManagementControl()
        {
            InitializeComponent();
            // Registration comes before any request, so the start, finish and exception events
            // raised by RefreshItems reach this control's handlers.
            BusinessEngine.Default.AutoAttachHandler((IBusinessEventHandler)this);

            // Both filters are filled and set to index 0 before any refresh can run, because
            // RefreshItems casts each SelectedItem and reads its coupontype.
            this.InitiCouponType();

            pagerControl.TotalSize = 0;
            pagerControl.visualStateButtonFirst.Click += new RoutedEventHandler(visualStateButtonFirst_Click);
            pagerControl.visualStateButtonPre.Click += new RoutedEventHandler(visualStateButtonPre_Click);
            pagerControl.visualStateButtonNext.Click += new RoutedEventHandler(visualStateButtonNext_Click);
            pagerControl.visualStateButtonLast.Click += new RoutedEventHandler(visualStateButtonLast_Click);
            pagerControl.visualStateButtonGoTo.Click += new RoutedEventHandler(visualStateButtonGoTo_Click);
        }

        private void visualStateButtonGoTo_Click(object sender, RoutedEventArgs e)
        {
            int num = 1;
            int.TryParse(pagerControl.visualStateTextBoxPageNum.Text, out num);
            // The typed page is capped at TotalPage: with TotalPage 5, typing 9 requests page 5
            // and typing 3 requests page 3.
            pagerControl.CurrentPage = (num <= pagerControl.TotalPage ? num : pagerControl.TotalPage);
            this.RefreshItems();
        }

        private void visualStateButtonLast_Click(object sender, RoutedEventArgs e)
        {
            pagerControl.CurrentPage = pagerControl.TotalPage;
            this.RefreshItems();
        }

        private void visualStateButtonNext_Click(object sender, RoutedEventArgs e)
        {
            // Steps the page by one and queries again with the same filters.
            ++pagerControl.CurrentPage;
            this.RefreshItems();
        }

        private void visualStateButtonPre_Click(object sender, RoutedEventArgs e)
        {
            --pagerControl.CurrentPage;
            this.RefreshItems();
        }

        private void visualStateButtonFirst_Click(object sender, RoutedEventArgs e)
        {
            pagerControl.CurrentPage = 1;
            this.RefreshItems();
        }

        private void visualStateButtonGetCoupon_Click(object sender, RoutedEventArgs e)
        {
          RefreshItems();
        }

        [BusinessEventHandler("USER", "SPECIALTICKET", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void USER_UPDATEPWD_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // Work is queued to the control's Dispatcher so the grid, pager and dialog are touched
            // on the UI thread; the pager and grid are cleared before the exception's message is
            // shown.
            Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                pagerControl.TotalSize = 0;
                this.dataGridCoupon.ItemsSource = null;

                FennonexMessageBoxBig messageBox = new FennonexMessageBoxBig();
                messageBox.Title = "操作失败";
                messageBox.Message = string.Format("无法显示优惠券，原因：{0}", arg.TraceException.Message);
                // The panel is re-enabled and the progress cycle closed once the message box
                // returns, whatever its result.
                messageBox.ShowDialog(Window.GetWindow(this), false, false);
                this.IsEnabled = true;
                this.progressCycle.Close();
            }), new object[] { sender, args });
        }

        [BusinessEventHandler("USER", "SPECIALTICKET", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void USER_UPDATEPWD_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // Only a SUCCESS result reads the response; any other result clears the grid and shows
            // the engine's ExceptionMessage, or a fixed server-error text when that key has no
            // value.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    // An entry of another type becomes null through the as cast, which empties the
                    // grid and the pager.
                    GetCouponListResponse response = arg.Results["GetCouponListResponse"] as GetCouponListResponse;
                    if (response != null)
                    {
                        if (response.CouponList.Count > 0)
                        {
                            // Totals are carried on the first row: with RecordCount 45 and
                            // PageCount 3 the pager shows 45 items over 3 pages. A null first row
                            // sets both totals to 0, while the rows still go to the grid.
                            int rcd = response.CouponList[0] == null ? 0 : response.CouponList[0].RecordCount;
                            int pgcd = response.CouponList[0] == null ? 0 : response.CouponList[0].PageCount;

                            pagerControl.TotalSize = rcd;
                            pagerControl.TotalPage = pgcd;

                            this.dataGridCoupon.ItemsSource = response.CouponList;
                        }
                        else
                        {
                            pagerControl.TotalSize = 0;
                            this.dataGridCoupon.ItemsSource = null;
                        }
                    }
                    else
                    {
                        pagerControl.TotalSize = 0;
                        this.dataGridCoupon.ItemsSource = null;
                    }

                    // Both branches end by re-enabling the control and closing the progress cycle
                    // opened by the start handler.
                    this.IsEnabled = true;
                    this.progressCycle.Close();
                }), new object[] { sender, args });
            }
            else
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    this.dataGridCoupon.ItemsSource = null;

                    FennonexMessageBox messageBox = new FennonexMessageBox();
                    messageBox.Title = "操作失败";
                    messageBox.Message = string.Format("无法显示优惠券，原因：{0}", arg.Results.GetValueOrDefault<string, object>("ExceptionMessage", "服务器端异常"));
                    messageBox.ShowDialog(Window.GetWindow(this), false, false);
                    this.IsEnabled = true;
                    this.progressCycle.Close();
                }), new object[] { sender, args });
            }
        }

        [BusinessEventHandler("USER", "SPECIALTICKET", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void USER_UPDATEPWD_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            // Bound to the start of a SPECIALTICKET run. Disabling the whole control blocks
            // further pager and query clicks until the finish or exception handler re-enables it.
            Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                this.IsEnabled = false;
                this.progressCycle.Show();
            }), new object[] { sender, args });
        }

        private void RefreshItems()
        {
            Dictionary<string, object> args = new Dictionary<string, object>();

            // Each call builds a fresh request from the current filter choices and the pager's
            // page, with the page size fixed at 20 rows.
            GetCouponListRequest updateReq = new GetCouponListRequest();
            updateReq.Status = (comboBoxCouponStatus.SelectedItem as CouponTypeObject).coupontype;
            updateReq.couponType = (comboBoxCouponType.SelectedItem as CouponTypeObject).coupontype;
            updateReq.PageIndex = pagerControl.CurrentPage;
            updateReq.PageSize = 20;

            args.Add("GetCouponListRequest", updateReq);
            // No executor is passed, and the handlers here do not check CurrentExecutor. The
            // request is stored under the key GetCouponListRequest.
            BusinessEngine.Default.Execute("USER", "SPECIALTICKET", args, null);
        }

        private void InitiCouponType()
        {
            // RefreshItems sends the coupontype values, not the list positions: types 0 to 4 and
            // statuses 0 to 2, where 0 is labelled as all.
            this.comboBoxCouponType.ItemsSource = new CouponTypeObject[] {
                       new CouponTypeObject { coupontype = 0, desc ="全部"},
                       new CouponTypeObject { coupontype = 1, desc ="商户优惠券"},
                       new CouponTypeObject { coupontype = 2, desc ="门票类优惠券"},
                       new CouponTypeObject { coupontype = 3, desc= "酒店类优惠券"},
                       new CouponTypeObject { coupontype = 4, desc= "旅游类优惠券"}
                   };
            this.comboBoxCouponType.DisplayMemberPath = "desc";
            this.comboBoxCouponType.SelectedIndex = 0;

            this.comboBoxCouponStatus.ItemsSource = new CouponTypeObject[] {
                       new CouponTypeObject { coupontype = 0, desc ="全部"},
                       new CouponTypeObject { coupontype = 1, desc ="未使用"},
                       new CouponTypeObject { coupontype = 2, desc ="已使用"},
                   };
            this.comboBoxCouponStatus.DisplayMemberPath = "desc";
            this.comboBoxCouponStatus.SelectedIndex = 0;
        }

        public void DeatchHandlers()
        {
            // Undoes the constructor's registration with the engine, so its handlers stop being
            // called.
            BusinessEngine.Default.AutoDetachHandler((IBusinessEventHandler)this);
        }

        /// <summary>
        /// Shared by both filter combo boxes: coupontype is the value sent in the request, and desc
        /// is the text shown through DisplayMemberPath.
        /// </summary>
        private class CouponTypeObject
        {
            public int coupontype { get; set; }

            public string desc { get; set; }
        }
    }
}
