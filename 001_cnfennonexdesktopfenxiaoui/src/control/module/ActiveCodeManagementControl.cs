/*
 * Lets the user buy, list and look up activation codes by packing a request with the session token
 * and user name into a dictionary and handing it to BusinessEngine.Default.Execute, with this
 * control as the last argument. The engine then invokes the attributed handlers for the SOFT
 * module's BUYCODE, QUERYALLCODE and QUERYCODE actions when a run starts, ends or fails. Every
 * handler queues its UI work on the Dispatcher; start handlers disable the control and show
 * progressCycle, and end and error handlers undo that, some only after a modal box returns true.
 * Handlers are attached in the constructor and released through DeatchHandlers. Grid row buttons
 * and the query text box share the code being looked up.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using FennoNex.Material.DomainModule;
using FennoNex.Material.ServiceDataContract.User;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.ui.dialog;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    public partial class ActiveCodeManagementControl : UserControl, IBusinessEventHandler
    {
        /// <summary>
        /// Instance helper used by the handlers for showMsg; the MD5 helper is called statically on
        /// the class instead.
        /// </summary>
        GlobalHelper helper = new GlobalHelper();

        public ActiveCodeManagementControl()
        {
            eJnHnFFEpEmlCQmkVB.eWK97ZHZd8El3E8K9m.tmDOHgxzIF8QQ();
            this.InitializeComponent();
            // Registers this control's BusinessEventHandler methods with the engine so start, end
            // and error events reach them; pair it with DeatchHandlers.
            BusinessEngine.Default.AutoAttachHandler(this);

            // Only user level 3 sees the ghtype option; any other level collapses it, so it takes
            // no layout space.
            if (BusinessEngine.Default.CurrentContext.UserLevelInt != 3)
            {
                ghtype.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                ghtype.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void visualStateButtonBuy_Click(object sender, RoutedEventArgs e)
        {
            // The purchase goes ahead only when the pay-password dialog returns true; cancelling
            // or closing it (false or null) sends nothing.
            RequestPayPWDDialog passDialog = new RequestPayPWDDialog();
            if (passDialog.ShowDialog() == true)
            {
                BuyActiveCodeRequest request = new BuyActiveCodeRequest();
                // The pay password is put in the request as the string GlobalHelper.GetMd5Str
                // returns, not as typed.
                request.PayPwd = GlobalHelper.GetMd5Str(passDialog.PayPassword);
                request.Token = BusinessEngine.Default.CurrentContext.Token;
                request.UserName = BusinessEngine.Default.CurrentContext.User.UserName;
                // The handlers below compare arg.CurrentExecutor with this control to ignore runs
                // started elsewhere; Execute is given this as its final argument.
                Dictionary<string, object> ht = new Dictionary<string, object>();
                ht.Add(eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(70604), request);
                BusinessEngine.Default.Execute(eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(70624), eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(70636), ht, this);
            }

        }

        [BusinessEventHandler("SOFT", "BUYCODE", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SOFT_BUYCODE_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // Control updates are queued on this control's Dispatcher with BeginInvoke, which
            // returns without waiting; the object array supplies the delegate's obj and arg
            // parameters.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(delegate(object obj, BusinessExceptionEventArgs arg)
            {
                // Shows the exception message alongside progressCycle, then re-enables the control
                // that the start handler disabled.
                helper.showMsg(eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(70932), arg.TraceException.Message, progressCycle);
                this.IsEnabled = true;
            }), new object[] { sender, args });
        }

        [BusinessEventHandler("SOFT", "BUYCODE", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SOFT_BUYCODE_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(object obj, BusinessModuleExecutedEventArgs arg)
            {
                if (arg.CurrentExecutor == this)
                {
                    BuyActiveCodeResponse response = arg.Results[eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(70944)] as BuyActiveCodeResponse;
                    // The bought code is copied to the clipboard before any message appears, so it
                    // is available even if the boxes below are dismissed.
                    Clipboard.SetText(response.ActiveInfo.Activecode);
                    helper.showMsg(eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(70964), eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(70976), progressCycle, true);
                    this.IsEnabled = true;

                    // A modal box owned by the containing window shows the code; progressCycle is
                    // closed here only when this box returns true.
                    FennonexMessageBox msgBox = new FennonexMessageBox();
                    msgBox.Title = eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(70996);
                    msgBox.ImgAddr = eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(71014);
                    // The format receives two arguments: the code type as {0} and the code itself
                    // as {1}.
                    msgBox.Message = string.Format(eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(71114), response.ActiveInfo.ActiveCodeType, response.ActiveInfo.Activecode);
                    if (msgBox.ShowDialog(Window.GetWindow(this), false, false) == true)
                    {
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }
            }), new object[] { sender, args });
        }

        /// <summary>
        /// Disables the whole control, and with it every button inside, so no second request can be
        /// sent while this run is in progress.
        /// </summary>
        [BusinessEventHandler("SOFT", "BUYCODE", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SOFT_BUYCODE_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(delegate(object obj, BusinessModuleExecuteEventArgs arg)
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    progressCycle.Show();
                }
            }), new object[] { sender, args });
        }

        /// <summary>
        /// Asks for the full code list; this reads CurrentContext.UserName, whereas buy and query
        /// read CurrentContext.User.UserName.
        /// </summary>
        private void visualStateButtonRefresh_Click(object sender, RoutedEventArgs e)
        {
            GetActiveCodeListRequest request = new GetActiveCodeListRequest();
            request.Token = BusinessEngine.Default.CurrentContext.Token;
            request.UserName = BusinessEngine.Default.CurrentContext.UserName;
            Dictionary<string, object> ht = new Dictionary<string, object>();
            ht.Add(eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(70654), request);
            BusinessEngine.Default.Execute(eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(70674), eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(70686), ht, this);
        }

        [BusinessEventHandler("SOFT", "QUERYALLCODE", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SOFT_QUERYALLCODE_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(delegate(object obj, BusinessExceptionEventArgs arg)
            {
                // A failed list fetch leaves the grid's previous items in place and shows no
                // message; it only re-enables the control and closes the spinner.
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), new object[] { sender, args });
        }

        [BusinessEventHandler("SOFT", "QUERYALLCODE", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SOFT_QUERYALLCODE_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(object obj, BusinessModuleExecutedEventArgs arg)
            {
                if (arg.CurrentExecutor == this)
                {
                    // The returned list is wrapped in a new ObservableCollection each time,
                    // replacing the grid's source as a whole rather than updating rows.
                    List<ActivateInfo> activecodeList = arg.Results[eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(71194)] as List<ActivateInfo>;
                    dataGrid.ItemsSource = new ObservableCollection<ActivateInfo>(activecodeList);
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), new object[] { sender, args });
        }

        [BusinessEventHandler("SOFT", "QUERYALLCODE", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SOFT_QUERYALLCODE_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            // Disables the control and shows progressCycle when a list fetch starts.
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(delegate(object obj, BusinessModuleExecuteEventArgs arg)
            {
                this.IsEnabled = false;
                progressCycle.Show();
            }), new object[] { sender, args });
        }

        private void visualStateButtonQuery_Click(object sender, RoutedEventArgs e)
        {
            GetActiveCodeInfoRequest request = new GetActiveCodeInfoRequest();
            // The code is taken verbatim from the query text box, which a grid row button can also
            // fill.
            request.ActiveCode = visualStateTextBoxActiveCode.Text;
            request.Token = BusinessEngine.Default.CurrentContext.Token;
            request.UserName = BusinessEngine.Default.CurrentContext.User.UserName;
            Dictionary<string, object> ht = new Dictionary<string, object>();
            ht.Add(eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(70714), request);
            BusinessEngine.Default.Execute(eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(70734), eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(70746), ht, this);
        }

        [BusinessEventHandler("SOFT", "QUERYCODE", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SHOFT_QUERYCODE_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(delegate(object obj, BusinessExceptionEventArgs arg)
            {
                if (arg.CurrentExecutor == this)
                {
                    // Errors from a single-code query go to the larger FennonexMessageBoxBig; the
                    // control is re-enabled and the spinner closed only when that modal box
                    // returns true.
                    FennonexMessageBoxBig mullBox = new FennonexMessageBoxBig();
                    mullBox.Title = eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(71214);
                    mullBox.Message = string.Format(eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(71226), arg.TraceException.Message);

                    if (mullBox.ShowDialog(Window.GetWindow(this), false, false) == true)
                    {
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }
            }), new object[] { sender, args });
        }

        [BusinessEventHandler("SOFT", "QUERYCODE", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SHOFT_QUERYCODE_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(object obj, BusinessModuleExecutedEventArgs arg)
            {
                if (arg.CurrentExecutor == this)
                {
                    ActivateInfo result = arg.Results[eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(71254)] as ActivateInfo;
                    // Status 0 formats one argument, a fixed prefix joined to the code; any other
                    // status formats four: prefix plus type name, user name, maker name and use
                    // time.
                    if (result.Status == 0)
                    {
                        visualStateTextBoxActiveCodeStatus.Text = string.Format(eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(71274), eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(71284) + result.Activecode);
                    }
                    else
                    {
                        visualStateTextBoxActiveCodeStatus.Text = string.Format(eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(71296), eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(71332) + result.ActiveCodeTypeName,result.Username,result.Makename,result.Usetime);
                    }
                    // Both status branches end here, so the control comes back and the spinner
                    // closes whichever text was shown.
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), new object[] { sender, args });
        }

        [BusinessEventHandler("SOFT", "QUERYCODE", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SHOFT_QUERYCODE_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            // Like the other start handlers, reacts only to runs this control started.
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(delegate(object obj, BusinessModuleExecuteEventArgs arg)
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    progressCycle.Show();
                }
            }), new object[] { sender, args });
        }

        /// <summary>
        /// Counterpart of AutoAttachHandler in the constructor; call it when the control is
        /// discarded.
        /// </summary>
        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        /// <summary>
        /// Fires when a grid row's button receives its row item as DataContext; the button's label
        /// becomes the code and a click handler is bound to that row's ActivateInfo.
        /// </summary>
        private void Button_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is VisualStateButton)
            {
                if (e.NewValue != null && e.NewValue is ActivateInfo)
                {
                    VisualStateButton btn = sender as VisualStateButton;
                    ActivateInfo tempActiveCode = e.NewValue as ActivateInfo;
                    // The closure holds tempActiveCode, so each click acts on the row the button
                    // had when this handler was added.
                    btn.Click += delegate(object obj, RoutedEventArgs arg)
                    {
                        Clipboard.SetText(tempActiveCode.Activecode);
                        // Setting this text raises visualStateTextBoxActiveCode_TextChanged, which
                        // clears any earlier status.
                        visualStateTextBoxActiveCode.Text = tempActiveCode.Activecode;
                        // Marking the click handled stops the routed event from bubbling further
                        // up the visual tree.
                        arg.Handled = true;
                    };
                    btn.Content = tempActiveCode.Activecode;
                }

            }
        }

        private void visualStateTextBoxActiveCode_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any edit to the code makes the shown status stale, so it is cleared until the next
            // query result fills it.
            visualStateTextBoxActiveCodeStatus.Clear();
        }

        private void ghtype_Checked(object sender, RoutedEventArgs e)
        {
            // Checking ghtype, which only level-3 users can see, sets textBlockPayMoney to a fixed
            // text.
            textBlockPayMoney.Text = eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(70768);
        }
    }

}
