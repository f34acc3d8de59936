/*
 * Shows the current user's messages in a paged data grid, with filters for read status, module,
 * sender and title, and lets the user open a message's detail or reply to it. Requests go out
 * through BusinessEngine.Default.Execute with this control as the executor. Results come back
 * through the attributed handler methods, which queue their work on the control's dispatcher and
 * ignore events whose CurrentExecutor is not this instance. bind is the single entry point for
 * loading a page: the search button, every pager button, the page-size combo and the Loaded event
 * all end in it. The GETSYSTEMMSG executed handler then recomputes the page count and the Next/Pre
 * button states from the response.
 */
using System;
using System.Windows.Controls;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service;
using cn.fennonex.desktop.fenxiao.service.business;
using System.Windows;
using System.Windows.Input;
using cn.fennonex.desktop.fenxiao.service.business.module;
using FennoNex.Material.ServiceDataContract;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using JPay.Material.DomainModule.Message;
using JPay.Material.ServiceDataContract.Message;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// SystemMsg.xaml 的交互逻辑
    /// </summary>
    public partial class SystemMsg : UserControl,IBusinessEventHandler
    {
         /// <summary>
         /// Shared by the exception and executed handlers to show message boxes.
         /// </summary>
         GlobalHelper helper = new GlobalHelper();
        public SystemMsg()
        {

            InitializeComponent();
            // Registers this instance so its attributed handler methods can receive engine events;
            // DeatchHandlers undoes the registration.
            BusinessEngine.Default.AutoAttachHandler(this);
            // The pager's buttons and page-size combo are wired here, and each of their handlers
            // calls bind with the target page.
            this.pagerControl.visualStateButtonFirst.Click += new RoutedEventHandler(visualStateButtonFirst_Click);
            this.pagerControl.visualStateButtonNext.Click += new RoutedEventHandler(visualStateButtonNext_Click);
            this.pagerControl.visualStateButtonPre.Click += new RoutedEventHandler(visualStateButtonPre_Click);
            this.pagerControl.visualStateButtonLast.Click += new RoutedEventHandler(visualStateButtonLast_Click);
            this.pagerControl.visualStateButtonGoTo.Click += new RoutedEventHandler(visualStateButtonGoTo_Click);
            this.pagerControl.setpagesize.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(setpagesize_SelectionChanged);
        }

        /// <summary>
        /// Takes the message from the grid's SelectedItem rather than from the clicked block. A Tag
        /// of "send" opens the reply dialog filled with that row's sender, title and MsgID. Any
        /// other Tag sends an asynchronous detail request, and GETMESSAGEDETAIL_ExecutedHandler
        /// finishes that path.
        /// </summary>
        private void TextBlock_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (sender != null)
            {
                if (sender is TextBlock)
                {
                    // The text block is read from e.Source, while the type check above is made on
                    // sender.
                    TextBlock tx = e.Source as TextBlock;
                    MessageInfo msg = this.dataGridOnOfferShopItemList.SelectedItem as MessageInfo;
                    if (tx.Tag.Equals("send"))
                    {
                        SysteSendMsg sm = new SysteSendMsg();
                        sm.receiveName.Content = msg.Sender;
                        sm.msgTitle.Content = msg.Title;

                        sm.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                        sm.mgsid.Content = msg.MsgID;
                        // The dialog result is not acted on; the branch body is empty.
                        if (sm.ShowDialog(System.Windows.Window.GetWindow(this), false, false) == true)
                        {

                        }
                    }
                    else
                    {
                          var request = new GetMessageDetailRequest();

                          request.MsgID = msg.MsgID;


                          // Token and UserName are copied from the engine's current context, the
                          // same way bind does.
                          request.Token = BusinessEngine.Default.CurrentContext.Token;
                          request.UserName = BusinessEngine.Default.CurrentContext.UserName;

                          var parameter = new Dictionary<string, object>();
                          parameter.Add(BusinessFactor.SERVICE_INPUT, request);
                          // Passing this as the executor is what lets the handlers below match the
                          // response to this control through CurrentExecutor.
                          BusinessEngine.Default.Execute("USER", "GETMESSAGEDETAIL", parameter, this);
                    }

                }

            }
        }

        [BusinessEventHandlerAttribute("USER", "GETMESSAGEDETAIL", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void GETMESSAGEDETAIL_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // BeginInvoke queues the body on this control's dispatcher thread because it touches
            // UI elements.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    helper.showMsg("系统消息", arg.TraceException.Message + ";请重试!", false);
                }
            }), sender, args);
        }

        [BusinessEventHandlerAttribute("USER", "GETMESSAGEDETAIL", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void GETMESSAGEDETAIL_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    // On any result other than SUCCESS, the text under "statusinfo" is shown and
                    // no dialog opens.
                    if (!arg.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
                    {
                        helper.showMsg("系统消息", arg.Results["statusinfo"] + ";请重试!", false);
                        return;
                    }
                    // The MsgID comes from the original request parameters, so the detail is
                    // matched to the message that was clicked even if the grid selection has
                    // changed since.
                    int msgId = (arg.Parameters[BusinessFactor.SERVICE_INPUT] as GetMessageDetailRequest).MsgID;
                    MessageInfo msg = null;
                    // Scans every row and keeps the last match.
                    foreach (var item in this.dataGridOnOfferShopItemList.Items)
                    {
                        if ((item as MessageInfo).MsgID == msgId)
                        {
                            msg = item as MessageInfo;
                        }
                    }
                    // If the grid was rebound to a page without that message, nothing is shown.
                    if (msg == null)
                    {
                        return;
                    }
                    SystemMsgDetail sd = new SystemMsgDetail();
                    var response = arg.Results[BusinessFieldName.SERVICE_RESPONSE] as GetMessageDetailResponse;
                    // The response Content is handed to the dialog's webBrowser1 as its Document.
                    sd.webBrowser1.Document = response.Content;

                    sd.receiveName.Content = msg.Sender;
                    sd.status.Content = msg.HasReadName;
                    sd.msgTitle.Content = msg.Title;
                    // EffectDate is shown as the send time, formatted as yyyy-MM-dd.
                    sd.sendtime.Content = msg.EffectDate.ToString("yyyy-MM-dd");
                    sd.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                    sd.ResizeMode = System.Windows.ResizeMode.CanMinimize;
                    if (sd.ShowDialog(System.Windows.Window.GetWindow(this), false, false) == true)
                    {

                    }

                    // Marks the row read locally after the dialog closes, so no reload is
                    // needed. This loop is never reached if the detail fetch failed.
                    foreach (var item in this.dataGridOnOfferShopItemList.Items)
                    {
                        // Only rows still labelled "未阅读" are changed, so a message already marked
                        // read keeps its values.
                        if ((item as MessageInfo).MsgID == msg.MsgID && (item as MessageInfo).HasReadName == "未阅读")
                        {
                            (item as MessageInfo).HasReadName = "已阅读";
                            (item as MessageInfo).HasRead = "2";
                        }
                    }
                    // Refresh makes the grid re-read the items so the changed read values appear.
                    dataGridOnOfferShopItemList.Items.Refresh();
                }
            }), sender, args);
        }

        /// <summary>
        /// A new search always restarts at page 1.
        /// </summary>
        private void Serach_Click(object sender, RoutedEventArgs e)
        {
            bind(1);
        }

        [BusinessEventHandlerAttribute("USER", "GETSYSTEMMSG", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void GETSYSTEMMSG_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {

            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    // IsEnabled is restored here because GETSYSTEMMSG_ExecuteHandler disabled the
                    // control when the request started.
                    helper.showMsg("系统消息", string.Format("操作失败：{0}", arg.TraceException.Message), this.progressCycle);

                    this.IsEnabled = true;
                }
            }), sender, args);

        }
        [BusinessEventHandlerAttribute("USER", "GETSYSTEMMSG", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void GETSYSTEMMSG_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    //处理返回结果对应界面绑定处理
                    var result = arg.Results["BusinessResult"] as GetUserMessageListResponse;
                    // A null result or an empty MessageList falls to the else branch, which clears
                    // the grid and hides the pager.
                    if (result != null && result.MessageList.Count > 0)
                    {
                        this.pagerControl.Visibility = Visibility.Visible;
                        // Rewrites each item's codes once per response. HasRead "1" becomes "2"
                        // and any other value becomes "1". Requirement "2" becomes "1" and any
                        // other value becomes "2".
                        result.MessageList.ForEach(item =>
                        {
                            if (item.HasRead == "1")
                            { item.HasRead = "2"; }
                            else { item.HasRead = "1"; }
                            if (item.Requirement == "2")
                            { item.Requirement = "1"; }
                            else { item.Requirement = "2"; }


                        });

                        this.dataGridOnOfferShopItemList.ItemsSource = new ObservableCollection<MessageInfo>(result.MessageList);
                        // The total count across all pages is read from the first item's
                        // RecordCount.
                        this.pagerControl.TotalSize = result.MessageList[0].RecordCount;
                        // Ceiling division by the selected page size. For example, TotalSize 45
                        // with size 20 gives 45 % 20 = 5, so 45 / 20 + 1 = 3 pages. TotalSize 40
                        // gives exactly 2.
                        int a = this.pagerControl.TotalSize % Convert.ToInt32((this.pagerControl.setpagesize.SelectedItem as ComboBoxItem).Content) == 0
                                   ? this.pagerControl.TotalSize / Convert.ToInt32((this.pagerControl.setpagesize.SelectedItem as ComboBoxItem).Content)
                                   : this.pagerControl.TotalSize / Convert.ToInt32((this.pagerControl.setpagesize.SelectedItem as ComboBoxItem).Content) + 1;
                        this.pagerControl.TotalPage = a;
                        // Next is enabled unless the current page is the last one, and Pre is
                        // enabled unless it is page 1. CurrentPage was set by bind before the
                        // request.
                        if (this.pagerControl.CurrentPage != this.pagerControl.TotalPage)
                        {
                            this.pagerControl.visualStateButtonNext.IsEnabled = true;

                        }
                        else
                        {
                            this.pagerControl.visualStateButtonNext.IsEnabled = false;
                        }
                        if (this.pagerControl.CurrentPage != 1)
                        {
                            this.pagerControl.visualStateButtonPre.IsEnabled = true;
                        }
                        else
                        {
                            this.pagerControl.visualStateButtonPre.IsEnabled = false;
                        }


                        this.pagerControl.lblinfo.Content = string.Format("共{0}条记录，当前页{1}页，共{2}页",
                           this.pagerControl.TotalSize, this.pagerControl.CurrentPage, this.pagerControl.TotalPage);

                    }
                    else
                    {
                        this.dataGridOnOfferShopItemList.ItemsSource = null;
                        this.pagerControl.Visibility = Visibility.Hidden;
                    }
                    // Re-enables the control and closes the progress indicator opened by
                    // GETSYSTEMMSG_ExecuteHandler, on both the data and no-data paths.
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }
        [BusinessEventHandlerAttribute("USER", "GETSYSTEMMSG", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void GETSYSTEMMSG_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            // Disables the whole control and shows progressCycle while the list request runs; the
            // executed and exception handlers reverse this.
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    progressCycle.Show();
                }
            }), sender, args);
        }

        // 在切换大类后,不再使用的时候使用;
        public void DeatchHandlers()
        {
            // Removes this instance's handlers from the engine, the counterpart of
            // AutoAttachHandler in the constructor.
            BusinessEngine.Default.AutoDetachHandler(this);
        }


        /// <summary>
        /// Sets CurrentPage before sending, so the executed handler's button states and label use
        /// the requested page. Clears select-all because the rows are about to be replaced. The Tag
        /// values of the selected msgStatus and msgClass items are sent as the HasRead and Module
        /// filters, and the sender and title text are trimmed.
        /// </summary>
        private void bind(int currenpage)
        {
            this.pagerControl.CurrentPage = currenpage;
            this.checkBoxSelectAll.IsChecked = false;
            var request = new GetUserMessageListRequest()
            {
                PageIndex = currenpage,
                PageSize = Convert.ToInt32((this.pagerControl.setpagesize.SelectedItem as ComboBoxItem).Content),
                Token = BusinessEngine.Default.CurrentContext.Token,
                UserName = BusinessEngine.Default.CurrentContext.UserName,
                HasRead = (this.msgStatus.SelectedItem as ComboBoxItem).Tag.ToString(),
                Module =( this.msgClass.SelectedItem as ComboBoxItem).Tag.ToString(),
                Sender=sendname.Text.Trim(),
                Title = this.msgtitle.Text.Trim(),
            };
            var parameter = new Dictionary<string, object>();
            parameter.Add(BusinessFactor.SERVICE_INPUT, request);
            // Completion arrives in the GETSYSTEMMSG handlers, not as a return value.
            BusinessEngine.Default.Execute("USER", "GETSYSTEMMSG", parameter, this);
        }





        private void visualStateButtonNext_Click(object sender, RoutedEventArgs e)
        {
            // The page is changed first, then passed to bind, which assigns the same value again.
            this.pagerControl.CurrentPage += 1;
            this.bind(this.pagerControl.CurrentPage);
        }

        private void visualStateButtonPre_Click(object sender, RoutedEventArgs e)
        {
            this.pagerControl.CurrentPage -= 1;
            this.bind(this.pagerControl.CurrentPage);
        }

        private void visualStateButtonFirst_Click(object sender, RoutedEventArgs e)
        {
            this.bind(1);
        }

        private void setpagesize_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            this.bind(1);
        }

        private void visualStateButtonLast_Click(object sender, RoutedEventArgs e)
        {
            // TotalPage comes from the last successful list response.
            this.pagerControl.CurrentPage = this.pagerControl.TotalPage;
            this.bind(this.pagerControl.CurrentPage);
        }

        private void visualStateButtonGoTo_Click(object sender, RoutedEventArgs e)
        {
            // int.TryParse sets pageindex to 0 when parsing fails, so the check below turns bad
            // input into page 1. The result is then capped at TotalPage. For example, "abc"
            // becomes 1, and "9" with TotalPage 3 becomes 3.
            int pageindex = 1;
            int.TryParse(this.pagerControl.visualStateTextBoxPageNum.Text, out pageindex);
            if (pageindex < 1)
            {
                pageindex = 1;
            }
            this.pagerControl.CurrentPage = pageindex > this.pagerControl.TotalPage ? this.pagerControl.TotalPage : pageindex;
            this.bind(pagerControl.CurrentPage);
        }
        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxSelectAll_Click(object sender, RoutedEventArgs e)
        {
            // Sets Back_IsSelected on every MessageInfo row to the checkbox state, treating an
            // unset state as false, then refreshes the grid so the change shows.
            foreach (var item in this.dataGridOnOfferShopItemList.Items)
            {
                if (item is MessageInfo)
                {
                    (item as MessageInfo).Back_IsSelected = this.checkBoxSelectAll.IsChecked.GetValueOrDefault(false);
                }
            }

            this.dataGridOnOfferShopItemList.Items.Refresh();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loads page 1 each time the control is loaded.
            bind(1);
        }
    }
}
