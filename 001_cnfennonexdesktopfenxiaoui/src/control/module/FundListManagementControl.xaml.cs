/*
 * Pages through the user's fund records for a chosen date range and fund type. It does this by
 * sending a request to the business engine and filling the grid when the engine reports back. The
 * constructor registers this control with the engine, sets the default range, fills the type list
 * and wires the pager buttons. Each pager or query button sets the pager's current page and then
 * calls RefreshItems, which runs FUNDS/FUNDLIST with this control as executor. The engine's start,
 * finish and error events lock the control and show progress, then unlock it and load rows or show
 * a message.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business.module;
using FennoNex.Material.DomainModule;
using FennoNex.Material.DomainModule.Fund;
using FennoNex.Material.ServiceDataContract.Funds;
using cn.fennonex.desktop.fenxiao.service.business;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// FundListManagementControl.xaml 的交互逻辑
    /// </summary>
    public partial class FundListManagementControl : UserControl, service.business.IBusinessEventHandler
    {
        /// <summary>
        /// Used only to show the error message when a query fails.
        /// </summary>
        GlobalHelper helper;
        public FundListManagementControl()
        {
            helper = new GlobalHelper();
            InitializeComponent();
            // Registers this control with the engine so that its methods marked with
            // BusinessEventHandlerAttribute can receive FUNDS/FUNDLIST events; DeatchHandlers
            // makes the matching AutoDetachHandler call.
            service.business.BusinessEngine.Default.AutoAttachHandler(this);
            // The default range runs from one month before now up to now, and both ends go into
            // every request.
            this.timeRangeSelectorControl.Start = DateTime.Now.AddMonths(-1);
            this.timeRangeSelectorControl.End = DateTime.Now;
            // Must run before any query, because RefreshItems casts the combo box's selected item
            // to read the type code.
            InitiFoundType();
            // The total stays zero until the first response arrives.
            this.pagerControl.TotalSize = 0;
            this.pagerControl.visualStateButtonFirst.Click += new RoutedEventHandler(visualStateButtonFirst_Click);
            this.pagerControl.visualStateButtonPre.Click += new RoutedEventHandler(visualStateButtonPre_Click);
            this.pagerControl.visualStateButtonNext.Click += new RoutedEventHandler(visualStateButtonNext_Click);
            this.pagerControl.visualStateButtonLast.Click += new RoutedEventHandler(visualStateButtonLast_Click);
            this.pagerControl.visualStateButtonGoTo.Click += new RoutedEventHandler(visualStateButtonGoTo_Click);
        }
        void visualStateButtonGoTo_Click(object sender, RoutedEventArgs e)
        {
            int page = 1;
            // Text that is not a whole number falls back to page 1.
            if (!int.TryParse(this.pagerControl.visualStateTextBoxPageNum.Text, out page))
                page = 1;
            // Only an upper clamp is applied: typing 50 with 7 total pages requests page 7, while
            // any number up to TotalPage is used as typed.
            this.pagerControl.CurrentPage = page > this.pagerControl.TotalPage ? this.pagerControl.TotalPage : page;
            RefreshItems();
        }

        void visualStateButtonLast_Click(object sender, RoutedEventArgs e)
        {
            this.pagerControl.CurrentPage = this.pagerControl.TotalPage;
            RefreshItems();
        }

        void visualStateButtonNext_Click(object sender, RoutedEventArgs e)
        {
            // Moves one page past CurrentPage and queries again with the same criteria.
            this.pagerControl.CurrentPage = this.pagerControl.CurrentPage + 1;
            RefreshItems();
        }

        void visualStateButtonPre_Click(object sender, RoutedEventArgs e)
        {
            this.pagerControl.CurrentPage = this.pagerControl.CurrentPage - 1;
            RefreshItems();
        }

        void visualStateButtonFirst_Click(object sender, RoutedEventArgs e)
        {
            this.pagerControl.CurrentPage = 1;
            RefreshItems();
        }
        #region 按查询条件查询数据
        /// <summary>
        /// New criteria always start from the first page, so a page number left from an earlier
        /// query is not reused.
        /// </summary>
        void visualStateButtonWithdraw_Click(object sender, RoutedEventArgs e)
        {
            this.pagerControl.CurrentPage = 1;
            RefreshItems();
        }
        #endregion

        #region  业务模块执行结束后的操作
        [service.business.BusinessEventHandlerAttribute("FUNDS", "FUNDLIST", typeof(service.business.module.BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void FUNDS_FUNDLIST_ExecutedHandler(object sender, service.business.module.BusinessModuleExecutedEventArgs args)
        {
            // The grid, pager and progress indicator are UI elements, so the update is posted to
            // the control's Dispatcher and runs on its thread.
            this.Dispatcher.BeginInvoke(new service.business.module.BusinessModuleExecutedDelegate((obj, arg) =>
            {
                // The engine passes back the executor given to Execute, so runs that this control
                // did not start are ignored here.
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = true;
                    progressCycle.Close();
                    // The result is read under the key name that matches the request's own key.
                    GetFundsListResponse response = arg.Results["GetFundsListResponse"] as GetFundsListResponse;
                    if (response.FundsList.Count > 0)
                    {
                        // TotalSize takes the overall record count carried on the first row, not
                        // the number of rows on this page.
                        this.pagerControl.TotalSize = response.FundsList[0].RecordCount;
                        this.dataGridFundList.ItemsSource = new ObservableCollection<FundInfo>(response.FundsList);
                    }
                    else
                    {
                        // An empty page clears both the grid and the total rather than keeping the
                        // previous results.
                        this.pagerControl.TotalSize = 0;
                        this.dataGridFundList.ItemsSource = null;
                    }
                }
            }), new object[] { sender, args });
        }
        #endregion
        #region 业务模块开始执行的操作
        [service.business.BusinessEventHandlerAttribute("FUNDS", "FUNDLIST", typeof(service.business.module.BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void FUNDS_FUNDLIST_ExecuteHandler(object sender, service.business.module.BusinessModuleExecuteEventArgs args)
        {
            // Unlike the finish and error handlers, this one does not check CurrentExecutor, so it
            // locks the control for every FUNDS/FUNDLIST start.
            this.Dispatcher.BeginInvoke(new service.business.module.BusinessModuleExecuteDelegate((obj, arg) =>
            {
                this.IsEnabled = false;
                progressCycle.Show();
            }), new object[] { sender, args });
        }
        #endregion

        #region 业务模块执行出错后相应的操作
        [service.business.BusinessEventHandlerAttribute("FUNDS", "FUNDLIST", typeof(service.business.BusinessExceptionEventArgs), "业务模块执行错误")]
        public void FUNDS_FUNDLIST_ExceptionHandler(object sender, service.business.BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    // The message includes the exception text, and the progress indicator is
                    // passed along with the message; the control is unlocked afterwards.
                    this.helper.showMsg("提示信息", string.Format("查询提款记录信息失败:\r\n{0}", arg.TraceException.Message), this.progressCycle);
                    this.IsEnabled = true;
                }
            }), new object[] { sender, args });
        }
        #endregion

        #region 根据分页的信息查询提款块记信息
        /// <summary>
        /// Returns nothing; the rows arrive later through the FUNDS_FUNDLIST handlers above, which
        /// lock the control while the query runs.
        /// </summary>
        void RefreshItems()
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            GetFundsListRequest request = new GetFundsListRequest();
            request.EndDate = this.timeRangeSelectorControl.End;
            // Sends the numeric code of the selected entry, not its label.
            request.FundType = (this.comboBoxFoundType.SelectedItem as FundTypeObject).fundtype;
            request.PageNo = this.pagerControl.CurrentPage;
            request.PageSize = this.pagerControl.PageSize;
            request.StartDate = this.timeRangeSelectorControl.Start;
            // The token and user name come from the engine's current context, so a session must
            // already exist.
            request.Token = BusinessEngine.Default.CurrentContext.Token;
            request.UserName = BusinessEngine.Default.CurrentContext.User.UserName;
            // The engine side reads the request under this exact key.
            param.Add("GetFundsListRequest", request);
            BusinessEngine.Default.Execute("FUNDS", "FUNDLIST", param, this);
        }
        #endregion

        #region 初始化下拉列表中的数据
        /// <summary>
        /// FUNDS/FUNDLIST maps the codes that name a service type (全部 28, 充值 12, 提款 13); the
        /// others list nothing. The default selection is code 0, not the last entry, 全部.
        /// </summary>
        private void InitiFoundType()
        {
            // Codes run from 0 to 22, then jump to 25 through 28, with 28 placed last.
            this.comboBoxFoundType.ItemsSource = new FundTypeObject[] 
            {
                new FundTypeObject(){fundtype=0, desc="质押冻结"},
                new FundTypeObject(){fundtype=1, desc="质押解冻"},
                new FundTypeObject(){fundtype=2, desc="充值冻结"},
                new FundTypeObject(){fundtype=3, desc="充值解冻"},
                new FundTypeObject(){fundtype=4, desc="提款冻结"},
                new FundTypeObject(){fundtype=5, desc="提款解冻"},
                new FundTypeObject(){fundtype=6, desc="网关退款"},
                new FundTypeObject(){fundtype=7, desc="协议冻结"},
                new FundTypeObject(){fundtype=8, desc="协议释放"},
                new FundTypeObject(){fundtype=9, desc="提款释放"},
                new FundTypeObject(){fundtype=10, desc="商户退款"},
                new FundTypeObject(){fundtype=11, desc="解冻退回"},
                new FundTypeObject(){fundtype=12, desc="充值"},
                new FundTypeObject(){fundtype=13, desc="提款"},
                new FundTypeObject(){fundtype=14, desc="报名费"},
                new FundTypeObject(){fundtype=15, desc="奖品领取"},
                new FundTypeObject(){fundtype=16, desc="续费转账"},
                new FundTypeObject(){fundtype=17, desc="删除赛事收费"},
                new FundTypeObject(){fundtype=18, desc="赛事退款"},
                new FundTypeObject(){fundtype=19, desc="自动扣费"},                
                new FundTypeObject(){fundtype=20, desc="赛事转账"},                
                new FundTypeObject(){fundtype=21, desc="扣款转账"},                
                new FundTypeObject(){fundtype=22, desc="充值转账"},                
                 new FundTypeObject(){fundtype=25, desc="提款冲正"},                
                new FundTypeObject(){fundtype=26, desc="商户提款"},                
                new FundTypeObject(){fundtype=27, desc="商户充值"},                
                new FundTypeObject(){fundtype=28, desc="全部"}                
            };
            // The combo box shows each entry's desc text, while RefreshItems reads its fundtype.
            this.comboBoxFoundType.DisplayMemberPath = "desc";
            this.comboBoxFoundType.SelectedIndex = 0;
        }
        /// <summary>
        /// Pairs a type code with its label; it is used only as a combo box item.
        /// </summary>
        private class FundTypeObject
        {
            public int fundtype { get; set; }
            public string desc { get; set; }
        } 
        #endregion


        /// <summary>
        /// Call this when the control is discarded, so that the registration made in the
        /// constructor is removed.
        /// </summary>
        public void DeatchHandlers()
        {
            service.business.BusinessEngine.Default.AutoDetachHandler(this);
        }
    }
}
