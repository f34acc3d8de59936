/*
 * Runs a WPF dialog in which the current user acts on the after-sale refund of one trade item.
 * Assigning TradeItem narrows the type combo by two tests: whether the user is the item's seller
 * or buyer, and whether the refund status is 1. Confirm then maps the selected type ID to one
 * action method. Most actions first ask for a payment password, then build a string-keyed
 * parameter dictionary and start a business module on the shared engine, passing this dialog as
 * the executor. The engine's start, finish and exception events reach the attributed handlers
 * attached in the constructor. Each handler moves onto the UI thread, ignores runs started by
 * other executors, and toggles IsEnabled and the spinner, so the window is locked from the start
 * event until the finish or exception event.
 */
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using cn.fennonex.desktop.fenxiao.service.model.trade;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using FennoNex.Common;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// TradeRefundDialog.xaml 的交互逻辑
    /// </summary>
    public partial class TradeRefundDialog : Window, IBusinessEventHandler
    {
        // Using a DependencyProperty as the backing store for TradeItem.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TradeItemProperty =
            DependencyProperty.Register("TradeItem", typeof(TradeItem), typeof(TradeRefundDialog), new PropertyMetadata(null,
                (obj, args) =>
                {
                    // Property-changed callback that runs when TradeItem takes a new value and
                    // rebuilds the type combo's choices from it. Because of the owner check and
                    // the null and type check on the new value, a null item leaves the combo as
                    // the constructor set it: full list, first entry selected.
                    if (obj is TradeRefundDialog)
                    {
                        var thisObj = obj as TradeRefundDialog;

                        if (args.NewValue != null && args.NewValue is TradeItem)
                        {
                            // The seller and buyer tests below compare names case-insensitively,
                            // so seller "Shop" matches user "shop". If neither matches, the combo
                            // keeps the constructor's full list. If the user is both seller and
                            // buyer, both branches run in order, and the buyer branch's settings
                            // are applied after the seller's.
                            var item = args.NewValue as TradeItem;

                            //买家发起的售后，卖家后台
                            if (string.Compare(item.Seller, BusinessEngine.Default.CurrentContext.User.UserName, true) == 0)
                            {
                                //==退款申请被拒绝，则卖家后台操作界面上针对售后类型只有后台发起退款并且退货退款两种选择
                                thisObj.comboBoxType.ItemsSource = StaticFieldsFactory.TradeItemInfoInstance.TradeRefuseType.Where(_ => _.ID >= 5);
                                //==退款申请处于待处理状态，则卖家后台操作界面上针对售后类型默认选择后台发起退款
                                if (item.Rfstatus == 1)
                                {
                                    // Only for status 1 does the seller get the first entry of the
                                    // narrowed list (type IDs 5 and above) preselected and the
                                    // combo enabled. For any other status the narrowed list is
                                    // set, but selection and enabled state are not touched here.
                                    thisObj.comboBoxType.SelectedIndex = 0;
                                    thisObj.comboBoxType.IsEnabled = true;
                                }
                            }

                            //卖家发起的售后，买家后台
                            if (string.Compare(item.Buyer, BusinessEngine.Default.CurrentContext.User.UserName, true) == 0)
                            {
                                // =====当卖家发起的售后退款申请处于待处理状态时，买家后台操作界面上针对售后类型也只有买家拒绝、补寄发或同意退款申请三种选择，
                                //当卖家发起的售后退款申请处于非待处理状态时，买家后台操作界面上针对售后类型只有平台介入一种选择
                                if (item.Rfstatus == 1)
                                {
                                    // A buyer facing status 1 gets only type IDs 2, 3 and 4, since
                                    // the filter keeps values strictly between 1 and 5.
                                    thisObj.comboBoxType.ItemsSource = StaticFieldsFactory.TradeItemInfoInstance.TradeRefuseType.Where(_ => (_.ID < 5 && _.ID > 1));
                                    thisObj.comboBoxType.IsEnabled = true;
                                }
                                else
                                {
                                    // For any other status the buyer keeps whatever list is
                                    // already set and the entry whose value is 1 is selected,
                                    // which Confirm routes to EditRefundTreaty. This branch does
                                    // not enable the combo.
                                    thisObj.comboBoxType.SelectedValue = 1;
                                }
                            }
                        }
                    }
                }));

        //售后对象
        public TradeItem TradeItem
        {
            // Returns null until something is assigned, since the property's default is null. The
            // action methods read Orderid and other fields from it directly, so it has to be
            // assigned before Confirm or the fund-list button is pressed.
            get { return GetValue(TradeItemProperty) as TradeItem; }
            set { SetValue(TradeItemProperty, value); }
        }

        /// <summary>
        /// Fills the four combos from the shared lists on
        /// StaticFieldsFactory.TradeItemInfoInstance, selects the first entry of each, and then
        /// registers the dialog's attributed handlers with the engine. InitializeComponent has to
        /// come first because the named controls exist only after the XAML is loaded. Assigning
        /// TradeItem afterwards replaces the type combo's list set here.
        /// </summary>
        public TradeRefundDialog()
        {
            InitializeComponent();

            comboBoxType.ItemsSource = StaticFieldsFactory.TradeItemInfoInstance.TradeRefuseType;
            comboBoxType.SelectedIndex = 0;

            comboBoxRecState.ItemsSource = StaticFieldsFactory.TradeItemInfoInstance.TradeRefuseRecStatus;
            comboBoxRecState.SelectedIndex = 0;

            comboBoxRetState.ItemsSource = StaticFieldsFactory.TradeItemInfoInstance.TradeRefuseRetStatus;
            comboBoxRetState.SelectedIndex = 0;

            comboBoxReason.ItemsSource = StaticFieldsFactory.TradeItemInfoInstance.TradeRefuseReason;
            comboBoxReason.SelectedIndex = 0;

            // Attaches the methods marked with BusinessEventHandler so the TRADE module events
            // reach this instance. Only those handlers disable and re-enable the window around a
            // run, so without this call the spinner and lock would never change.
            BusinessEngine.Default.AutoAttachHandler(this);
        }

        public void DeatchHandlers()
        {
            // Reverses the constructor's AutoAttachHandler call. Nothing in this class calls it,
            // so whoever owns the dialog decides when the handlers are detached.
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        private void tradeRefundDialog_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove moves the window while the left button is held. It is valid only during a
            // left-button press, which this handler's event provides.
            DragMove();
        }

        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void visualStateButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Routes the selected type ID to one action. The value must be a boxed int, so a null
        /// selection or a non-int value does nothing, and IDs outside 1 to 9 fall through the
        /// switch without effect. For example, with the entry of ID 6 selected, ReturnCommodity(6)
        /// runs and asks for the payment password before starting TRADEREFUSEPUBLISH.
        /// </summary>
        private void visualStateButtonConfirm_Click(object sender, RoutedEventArgs e)
        {
            if (comboBoxType.SelectedValue is int)
            {
                var type = (int)comboBoxType.SelectedValue;

                switch (type)
                {
                    //事后争议
                    case 1:
                    // IDs 1 and 2 share EditRefundTreaty, which sends the ID under the key "type".
                    // It is the only action here that sends an amount.
                    case 2:
                        EditRefundTreaty(type);
                        break;
                    //事后退款发起协商
                    case 3:
                        // IDs 3 and 7 both post the explanation text through TRADEREFUNDPUBLISH
                        // without asking for a password.
                        RefundPublishLeaveMessage(type);
                        break;
                    //事后卖拒绝退款协议
                    case 4:
                        // IDs 4, 5, 8 and 9 all start TRADEREFUSETREATY with the ID as
                        // refund_type. Only 4 and 8 also send the explanation as message.
                        RefuseRefundTreaty(type);
                        break;
                    //事后卖同意退款协议
                    case 5:
                        AgreeRefundTreaty(type);
                        break;
                    //补寄发货
                    case 6:
                        ReturnCommodity(type);
                        break;
                    //售后卖家发起协商
                    case 7:
                        RefusePublishLeaveMessage(type);
                        break;
                    //拒绝退款
                    case 8:
                        RefuseRefund(type);
                        break;
                    //确认退款
                    case 9:
                        AgreeRefund(type);
                        break;
                }
            }
        }

        /// <summary>
        /// Handles an exception raised while the fund-list module runs. The work is queued with
        /// Dispatcher.BeginInvoke because WPF controls may be touched only on their own thread.
        /// sender and args are passed as the delegate's arguments and arrive as obj and arg.
        /// </summary>
        [BusinessEventHandler(BusinessModules.TRADE, BusinessModules.TRADE_TRADERFLIST, typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADERFLIST_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                // Every handler in this class has this check. A run is handled only when its
                // executor is this dialog, which is the fourth argument of each Execute call here,
                // so a run started by another executor leaves this window unchanged.
                if (arg.CurrentExecutor == this)
                {
                    // Exceptions use the larger message box and embed the exception text: an
                    // exception message "Timeout" shows as 系统处理错误，Timeout！.
                    var messagebox = new FennonexMessageBoxBig();
                    messagebox.Title = "错误提示";
                    messagebox.Message = string.Format("系统处理错误，{0}！", arg.TraceException.Message);
                    // The dialog is re-enabled and the spinner closed once the box returns,
                    // whatever its result.
                    messagebox.ShowDialog(Window.GetWindow(this));
                    IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }

        /// <summary>
        /// Handles the end of the fund-list query. The SUCCESS test runs before dispatching, on
        /// whatever thread raised the event, and picks which of two UI updates is queued. Any
        /// result other than SUCCESS takes the failure path.
        /// </summary>
        [BusinessEventHandler(BusinessModules.TRADE, BusinessModules.TRADE_TRADERFLIST, typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADERFLIST_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        // Only the dialog that asked shows the fund list. A missing key yields an
                        // empty collection. A value of another type becomes null through "as",
                        // which clears the grid.
                        dataGridFundList.ItemsSource = arg.Results.GetValueOrDefault("REFUNDPAYORDERS", new System.Collections.ObjectModel.ObservableCollection<TraderfItem>()) as System.Collections.ObjectModel.ObservableCollection<TraderfItem>;
                        IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
            else
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        var messagebox = new FennonexMessageBox();
                        messagebox.Title = "提示";
                        // The failure text is the module's "message" result when present,
                        // otherwise the fixed fallback. The "{0}" format turns either into a
                        // string, so a non-string value prints through its ToString.
                        messagebox.Message = string.Format("{0}", arg.Results.GetValueOrDefault("message", "查询退款资金明细出错"));
                        messagebox.ShowDialog(Window.GetWindow(this));
                        IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
        }

        /// <summary>
        /// Start-of-run handler. Disabling the whole window blocks every button and combo, so no
        /// second action can be started until the finish or exception handler re-enables it.
        /// </summary>
        [BusinessEventHandler(BusinessModules.TRADE, BusinessModules.TRADE_TRADERFLIST, typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADERFLIST_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    IsEnabled = false;
                    progressCycle.Show();
                }
            }), sender, args);
        }

        #region 发布留言业务

        /// <summary>
        /// Exception handler for TRADEREFUNDPUBLISH, the module started by
        /// RefundPublishLeaveMessage (type 3) and RefusePublishLeaveMessage (type 7). It matches
        /// the fund-list one except for the title.
        /// </summary>
        [BusinessEventHandler(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUNDPUBLISH, typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADEREFUNDPUBLISH_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    var messagebox = new FennonexMessageBoxBig();
                    messagebox.Title = "提示";
                    messagebox.Message = string.Format("系统处理错误，{0}！", arg.TraceException.Message);
                    messagebox.ShowDialog(Window.GetWindow(this));
                    IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }

        /// <summary>
        /// Finish handler for the leave-message module. Success shows the type-based success box;
        /// failure shows the module's message after the fixed prefix. Both paths re-enable the
        /// window afterwards.
        /// </summary>
        [BusinessEventHandler(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUNDPUBLISH, typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADEREFUNDPUBLISH_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        //提示成功
                        ShowSuccessMessage();
                        IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
            else
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        var messagebox = new FennonexMessageBox();
                        messagebox.Title = "提示";
                        // With no "message" result, the box reads 发布留言失败，发起协商出错.
                        messagebox.Message = string.Format("发布留言失败，{0}", arg.Results.GetValueOrDefault("message", "发起协商出错"));
                        messagebox.ShowDialog(Window.GetWindow(this));
                        IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
        }

        /// <summary>
        /// Same start handling as the other modules: lock the window and show the spinner.
        /// </summary>
        [BusinessEventHandler(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUNDPUBLISH, typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADEREFUNDPUBLISH_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    IsEnabled = false;
                    progressCycle.Show();
                }
            }), sender, args);
        }

        #endregion


        #region 修改退款业务

        /// <summary>
        /// Exception handler for TRADEREFUNDTREATY, which in this class is started only by
        /// EditRefundTreaty for types 1 and 2.
        /// </summary>
        [BusinessEventHandler(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUNDTREATY, typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADEREFUNDTREATY_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    var messagebox = new FennonexMessageBoxBig();
                    messagebox.Title = "提示";
                    messagebox.Message = string.Format("系统处理错误，{0}！", arg.TraceException.Message);
                    messagebox.ShowDialog(Window.GetWindow(this));
                    IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }

        /// <summary>
        /// Finish handler for the refund edit. The success box names the selected type, so for type
        /// 1 its text is that entry's display text followed by 成功.
        /// </summary>
        [BusinessEventHandler(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUNDTREATY, typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADEREFUNDTREATY_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        //提示成功
                        ShowSuccessMessage();
                        IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
            else
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        var messagebox = new FennonexMessageBox();
                        messagebox.Title = "提示";
                        messagebox.Message = string.Format("修改退款错误，{0}", arg.Results.GetValueOrDefault("message", "修改退款错误"));
                        messagebox.ShowDialog(Window.GetWindow(this));
                        IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
        }

        [BusinessEventHandler(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUNDTREATY, typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADEREFUNDTREATY_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    IsEnabled = false;
                    progressCycle.Show();
                }
            }), sender, args);
        }

        #endregion


        #region 发布留言业务

        /// <summary>
        /// Handlers for the TRADEREFUSE module follow the same start, finish and exception pattern
        /// and react only to runs whose executor is this dialog.
        /// </summary>
        [BusinessEventHandler(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUSE, typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADEREFUSE_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    var messagebox = new FennonexMessageBoxBig();
                    messagebox.Title = "提示";
                    messagebox.Message = string.Format("系统处理错误，{0}！", arg.TraceException.Message);
                    messagebox.ShowDialog(Window.GetWindow(this));
                    IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }

        [BusinessEventHandler(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUSE, typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADEREFUSE_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        //提示成功
                        ShowSuccessMessage();
                        IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
            else
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        var messagebox = new FennonexMessageBox();
                        messagebox.Title = "提示";
                        messagebox.Message = string.Format("发起协商错误，{0}", arg.Results.GetValueOrDefault("message", "发起协商出错"));
                        messagebox.ShowDialog(Window.GetWindow(this));
                        IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
        }

        [BusinessEventHandler(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUSE, typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADEREFUSE_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    IsEnabled = false;
                    progressCycle.Show();
                }
            }), sender, args);
        }

        #endregion


        #region 补寄发货业务

        /// <summary>
        /// Exception handler for TRADEREFUSEPUBLISH, the module ReturnCommodity starts for type 6.
        /// </summary>
        [BusinessEventHandler(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUSEPUBLISH, typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADEREFUSEPUBLISH_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    var messagebox = new FennonexMessageBoxBig();
                    messagebox.Title = "提示";
                    messagebox.Message = string.Format("系统处理错误，{0}！", arg.TraceException.Message);
                    messagebox.ShowDialog(Window.GetWindow(this));
                    IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }

        /// <summary>
        /// Finish handler for the reshipment run. On failure with no module message, the box reads
        /// 补寄发货错误，补寄发货错误.
        /// </summary>
        [BusinessEventHandler(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUSEPUBLISH, typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADEREFUSEPUBLISH_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        //提示成功
                        ShowSuccessMessage();
                        IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
            else
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        var messagebox = new FennonexMessageBox();
                        messagebox.Title = "提示";
                        messagebox.Message = string.Format("补寄发货错误，{0}", arg.Results.GetValueOrDefault("message", "补寄发货错误"));
                        messagebox.ShowDialog(Window.GetWindow(this));
                        IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
        }

        [BusinessEventHandler(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUSEPUBLISH, typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADEREFUSEPUBLISH_ExecuteHandler(object sender,BusinessModuleExecuteEventArgs args)
        {
            Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    IsEnabled = false;
                    progressCycle.Show();
                }
            }), sender, args);
        }

        #endregion


        #region 拒绝申请业务

        /// <summary>
        /// Exception handler for TRADEREFUSETREATY, the module shared by the actions for types 4,
        /// 5, 8 and 9.
        /// </summary>
        [BusinessEventHandler(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUSETREATY, typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADEREFUSETREATY_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    var messagebox = new FennonexMessageBoxBig();
                    messagebox.Title = "提示";
                    messagebox.Message = string.Format("系统处理错误，{0}！", arg.TraceException.Message);
                    messagebox.ShowDialog(Window.GetWindow(this));
                    IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }

        /// <summary>
        /// Because four actions share this module, the success box relies on the type combo's text
        /// to say which one succeeded. The combo cannot change mid-run because the window is
        /// disabled from the start event on.
        /// </summary>
        [BusinessEventHandler(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUSETREATY, typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADEREFUSETREATY_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        //提示成功
                        ShowSuccessMessage();
                        IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
            else
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        var messagebox = new FennonexMessageBox();
                        messagebox.Title = "提示";
                        messagebox.Message = string.Format("拒绝退款错误，{0}", arg.Results.GetValueOrDefault("message", "拒绝退款错误"));
                        messagebox.ShowDialog(Window.GetWindow(this));
                        IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
        }

        [BusinessEventHandler(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUSETREATY, typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADEREFUSETREATY_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    IsEnabled = false;
                    progressCycle.Show();
                }
            }), sender, args);
        }

        #endregion

        /// <summary>
        /// Queries the refund fund list. After the password dialog returns true, the order ID is
        /// sent as tid with the password as sign, and the TRADERFLIST handlers above fill
        /// dataGridFundList. A password dialog that returns false or null starts no request, since
        /// GetValueOrDefault(false) turns null into false.
        /// </summary>
        private void visualStateButton1_Click(object sender, RoutedEventArgs e)
        {
            var form = new RequestPayPWDDialog();
            if (form.ShowDialog(Window.GetWindow(this)).GetValueOrDefault(false))
            {
                var par = new Dictionary<String, Object>();
                par.Add("tid", TradeItem.Orderid);
                par.Add("sign", form.PayPassword);

                BusinessEngine.Default.Execute(BusinessModules.TRADE, BusinessModules.TRADE_TRADERFLIST, par, this);
            }
        }

        /// <summary>
        /// Builds the success text from the type combo's displayed text, so a type shown as 修改退款
        /// yields 修改退款成功. The image path points to a resource inside the application's assembly.
        /// </summary>
        private void ShowSuccessMessage()
        {
            var message = new FennonexMessageBox();
            message.Title = "提示";
            message.ImgAddr = "/cn.fennonex.desktop.fenxiao;component/resources/trade/refund_success_note.png";
            message.Message = string.Format("{0}成功", comboBoxType.Text, MessageBoxButton.OK, MessageBoxImage.Information);
            message.ShowDialog(Window.GetWindow(this));
        }
        /// <summary>
        /// 补寄发货
        /// </summary>
        /// <param name="type"></param>
        private void ReturnCommodity(int type)
        {
            // Reshipment. After the password check it sends the order ID as both oid and
            // refund_id, the item's Tid as tid, and the courier company code and shipment number.
            // All of these come from the TradeItem, not from any input on the dialog.
            var form = new RequestPayPWDDialog();
            if (form.ShowDialog(Window.GetWindow(this)).GetValueOrDefault(false))
            {
                var par = new Dictionary<String, Object>();
                //订单ID
                par.Add("oid", TradeItem.Orderid);
                //补寄发货
                par.Add("tid", TradeItem.Tid);
                //密码
                par.Add("sign", form.PayPassword);
                par.Add("refund_id", TradeItem.Orderid);
                par.Add("company_code", TradeItem.Company_code);
                par.Add("out_sid", TradeItem.Out_sid);

                BusinessEngine.Default.Execute(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUSEPUBLISH, par, this);
            }
        }

        /// <summary>
        /// 售后卖家发起协商
        /// </summary>
        /// <param name="type"></param>
        private void RefusePublishLeaveMessage(int type)
        {
            //输入消息点击确认，调用“发布留言”（BMPI001）接口，把留言消息传给买家
            var par = new Dictionary<String, Object>();
            // No password is asked here. The type goes under the key retrun_type as written, and
            // the explanation text is sent as content even when empty.
            par.Add("retrun_type", type);
            par.Add("refund_id", TradeItem.Orderid);
            par.Add("content", visualStateTextBoxExplain.Text);

            BusinessEngine.Default.Execute(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUNDPUBLISH, par, this);
        }

        /// <summary>
        /// 买家发起退款
        /// </summary>
        /// <param name="type"></param>
        private void RefundPublishLeaveMessage(int type)
        {
            //输入消息点击确认，调用“发布留言”（BMPI001）接口，把留言消息传给卖家
            var par = new Dictionary<String, Object>();
            // Same parameters as the seller-side variant; only the type value differs, 3 instead
            // of 7.
            par.Add("retrun_type", type);
            par.Add("refund_id", TradeItem.Orderid);
            par.Add("content", visualStateTextBoxExplain.Text);

            BusinessEngine.Default.Execute(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUNDPUBLISH, par, this);
        }

        /// <summary>
        /// 确认退款
        /// </summary>
        /// <param name="type"></param>
        private void AgreeRefund(int type)
        {
            // Agreeing (type 9) sends only type, refund ID and password; no explanation text goes
            // along.
            var form = new RequestPayPWDDialog();
            if (form.ShowDialog(Window.GetWindow(this)).GetValueOrDefault(false))
            {
                //调用“拒绝申请”（2005）接口，传入类型参数，留言等
                var par = new Dictionary<String, Object>();
                par.Add("refund_type", type);
                par.Add("refund_id", TradeItem.Orderid);
                par.Add("sign", form.PayPassword);

                BusinessEngine.Default.Execute(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUSETREATY, par, this);
            }
        }

        /// <summary>
        /// 拒绝退款
        /// </summary>
        /// <param name="type"></param>
        private void RefuseRefund(int type)
        {
            // Refusing (type 8) sends the same parameters as AgreeRefund plus the explanation text
            // as message.
            var form = new RequestPayPWDDialog();
            if (form.ShowDialog(Window.GetWindow(this)).GetValueOrDefault(false))
            {
                //调用“拒绝申请”（2005）接口，传入类型参数，留言等
                var par = new Dictionary<String, Object>();
                par.Add("refund_type", type);
                par.Add("refund_id", TradeItem.Orderid);
                par.Add("sign", form.PayPassword);
                par.Add("message", visualStateTextBoxExplain.Text);

                BusinessEngine.Default.Execute(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUSETREATY, par, this);
            }
        }

        /// <summary>
        /// 确认退款协议
        /// </summary>
        /// <param name="type"></param>
        private void AgreeRefundTreaty(int type)
        {
            // Type 5 path, with the same parameter set as AgreeRefund.
            var form = new RequestPayPWDDialog();
            if (form.ShowDialog(Window.GetWindow(this)).GetValueOrDefault(false))
            {
                //调用“拒绝申请”（2005）接口，传入类型参数，留言等
                var par = new Dictionary<String, Object>();
                par.Add("refund_type", type);
                par.Add("refund_id", TradeItem.Orderid);
                par.Add("sign", form.PayPassword);

                BusinessEngine.Default.Execute(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUSETREATY, par, this);
            }
        }

        /// <summary>
        /// 拒绝退款协议
        /// </summary>
        /// <param name="type"></param>
        private void RefuseRefundTreaty(int type)
        {
            // Type 4 path, with the same parameter set as RefuseRefund, message included.
            var form = new RequestPayPWDDialog();
            if (form.ShowDialog(Window.GetWindow(this)).GetValueOrDefault(false))
            {
                //调用“拒绝申请”（2005）接口，传入类型参数，留言等
                var par = new Dictionary<String, Object>();
                par.Add("refund_type", type);
                par.Add("refund_id", TradeItem.Orderid);
                par.Add("sign", form.PayPassword);
                par.Add("message", visualStateTextBoxExplain.Text);

                BusinessEngine.Default.Execute(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUSETREATY, par, this);
            }
        }

        /// <summary>
        /// 修改退款
        /// </summary>
        /// <param name="type"></param>
        private void EditRefundTreaty(int type)
        {
            // Parses the amount with Double.TryParse. Empty or non-numeric text such as "abc"
            // fails, shows a prompt and returns, while "30" parses as 30.0 and the flow continues
            // to the password dialog.
            double refundFee;
            // The amount is checked before the payment password is asked for.
            if (!Double.TryParse(visualStateTextBoxAmount.Text, out refundFee))
            {
                var messagebox = new FennonexMessageBox();
                messagebox.Title = "提示";
                messagebox.Message = "请输入正确的金额";
                messagebox.ShowDialog(Window.GetWindow(this));
                return;
            }
            var form = new RequestPayPWDDialog();
            if (form.ShowDialog(Window.GetWindow(this)).GetValueOrDefault(false))
            {
                var par = new Dictionary<String, Object>();
                par.Add("type", type);
                par.Add("refund_id", TradeItem.Orderid);
                // The status and reason combos pass their SelectedValue objects unchanged. The
                // constructor selected index 0 in each, so they carry the first entry's value
                // unless the user changed them.
                par.Add("refund_recstatus", comboBoxRecState.SelectedValue);
                par.Add("refund_retstatus", comboBoxRetState.SelectedValue);
                par.Add("refund_reason", comboBoxReason.SelectedValue);
                par.Add("sign", form.PayPassword);
                // The amount is read in the current culture's format. With a '.' decimal
                // separator, "12.50" is sent as 12.5.
                par.Add("refund_fee", refundFee);
                par.Add("message", visualStateTextBoxExplain.Text);

                // The refund type goes under "type" here, unlike the refund_type key used by the
                // TRADEREFUSETREATY actions.
                BusinessEngine.Default.Execute(BusinessModules.TRADE, BusinessModules.TRADE_TRADEREFUNDTREATY, par, this);
            }
        }

        /// <summary>
        /// 参数效验
        /// </summary>
        private void ValidateParameters()
        {
            // Enables or disables Confirm for the current type. Types 1 and 9 need both amount and
            // explanation, type 8 needs only the amount, and any other type leaves the button's
            // state as it was. SelectedValue is turned into text, so the int ID 9 matches the case
            // label "9".
            switch (comboBoxType.SelectedValue.ToString())
            {
                //修改退款
                case "1":
                    if (!string.IsNullOrEmpty(visualStateTextBoxAmount.Text)
                        && !string.IsNullOrEmpty(visualStateTextBoxExplain.Text))
                    {
                        visualStateButtonConfirm.IsEnabled = true;
                    }
                    else
                    {
                        visualStateButtonConfirm.IsEnabled = false;
                    }
                    break;
                //同意退款
                case "9":
                    if (!string.IsNullOrEmpty(visualStateTextBoxAmount.Text)
                        && !string.IsNullOrEmpty(visualStateTextBoxExplain.Text))
                    {
                        visualStateButtonConfirm.IsEnabled = true;
                    }
                    else
                    {
                        visualStateButtonConfirm.IsEnabled = false;
                    }
                    break;
                case "8":
                    if (!string.IsNullOrEmpty(visualStateTextBoxAmount.Text))
                    {
                        visualStateButtonConfirm.IsEnabled = true;
                    }
                    else
                    {
                        visualStateButtonConfirm.IsEnabled = false;
                    }
                    break;
            }
        }

        private void dialogInnerFrameControl_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
