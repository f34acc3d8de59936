/*
 * A WPF dialog that builds and submits a refund or return request for one order. Assigning
 * EditRefundTreatyTradeItem fills in the default amount and presets the receive and return combo
 * boxes according to the order status. The receive buttons then lock or unlock those fields.
 * Confirming checks the amount against the order total, asks for a payment password, and sends an
 * ApplyRefundRequest through BusinessEngine under "TRADE"/"TRADEREFUND". The engine's start,
 * exception and completion handlers are attached in the constructor and stay registered until
 * DeatchHandlers runs. They run on the UI dispatcher, react only to runs started by this dialog,
 * and disable the window while a request is in flight.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using FennoNex.Material.DomainModule.Order;
using FennoNex.Material.ServiceDataContract.Order;

namespace cn.fennonex.desktop.fenxiao.ui.dialog {
    /// <summary>
    /// 编辑退款 退货 对话框
    /// </summary>
    public partial class TradeEditRefundTreatyDialog : Window, IBusinessEventHandler {
        #region 依赖属性
        /// <summary>
        /// Registered under the name "EditRefundTreatyTradeItem", which differs from this field's
        /// name. Its default is null and it has a change callback, so the controls are filled only
        /// when a different order is assigned.
        /// </summary>
        public static readonly DependencyProperty TradeItemProperty = 
                                    DependencyProperty.Register("EditRefundTreatyTradeItem", typeof(OrderInfo),
                                                                typeof(TradeEditRefundTreatyDialog), 
                                                                    new PropertyMetadata(null, new PropertyChangedCallback(EditRefundTreatyTradeItemPropertyChanged)));

        /// <summary>
        /// Prefills the dialog from the newly assigned order. For example, Inprice 12.5, Num 3 and
        /// PostFee 8 give an amount of 45.5. Status 1 forces both combo boxes to "no" and locks
        /// them. Status 2 presets "received" and enables the Receive button. Any other status keeps
        /// the constructor's index-0 defaults.
        /// </summary>
        private static void EditRefundTreatyTradeItemPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
            TradeEditRefundTreatyDialog dialog = obj as TradeEditRefundTreatyDialog;
            if (dialog == null)
                return;
            OrderInfo item = args.NewValue as OrderInfo;
            // Assigning null leaves every control as it was.
            if (item == null)
                return;
            dialog.visualStateTextBoxAmount.Text = Math.Round(item.Inprice * item.Num + item.PostFee, 2).ToString();
            // These preset values must match the integer values carried by the combo box items,
            // because SelectedValue is matched against them.
            if (item.OrderStatus == 1) {
                dialog.comboBoxRecState.SelectedValue = (int)TradeRefuseRecStatusType.TRADE_REFUSE_REC_NO;
                dialog.comboBoxRetState.SelectedValue = (int)TradeRefusesStatusType.TRADE_REFUSESSTATUS_NO;
                dialog.comboBoxRecState.IsEnabled = false;
                dialog.comboBoxRetState.IsEnabled = false;
            }
            else if (item.OrderStatus == 2) {
                dialog.comboBoxRecState.SelectedValue = (int)TradeRefuseRecStatusType.TRADE_REFUSE_REC_YES;
                dialog.visualStateButtonReceive.IsEnabled = true;
            }
        }
        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public TradeEditRefundTreatyDialog(bool isUpdate) {
            // The update flag starts false and is set only by a confirm click in update mode.
            _HasUpdated = false;
            InitializeComponent(); 
            _IsUpdate = isUpdate;
            // Each combo box is bound to a shared list and starts on its first entry. This must
            // come after InitializeComponent, which creates the controls.
            comboBoxRecState.ItemsSource = StaticFieldsFactory.TradeItemInfoInstance.TradeRefuseRecStatus;
            comboBoxRecState.SelectedIndex = 0;
            comboBoxRetState.ItemsSource = StaticFieldsFactory.TradeItemInfoInstance.TradeRefuseRetStatus;
            comboBoxRetState.SelectedIndex = 0;
            comboBoxReason.ItemsSource = StaticFieldsFactory.TradeItemInfoInstance.TradeRefuseReason;
            comboBoxReason.SelectedIndex = 0;
            // Registers the handler methods marked with BusinessEventHandler. The engine keeps
            // this registration until DeatchHandlers is called.
            BusinessEngine.Default.AutoAttachHandler(this);
        }
        public void DeatchHandlers() { BusinessEngine.Default.AutoDetachHandler(this); }
        #endregion
        #region 私有成员
        /// <summary>
        /// Chooses the confirm button's label and the rule used to compute DialogResult on close.
        /// </summary>
        bool _IsUpdate;
        /// <summary>
        /// Set to true on any confirm click in update mode, before validation runs. A close then
        /// returns true even if no request was sent.
        /// </summary>
        bool _HasUpdated;
        #endregion
        #region 公共属性
        /// <summary>
        ///  获取或设置正在被编辑的退款 退货信息行项目
        /// </summary>
        public OrderInfo EditRefundTreatyTradeItem {
            get { return (OrderInfo)GetValue(TradeItemProperty); }
            set { SetValue(TradeItemProperty, value); }
        }
        #endregion
        #region 事件处理器
        /// <summary>
        ///  加载完成时 
        /// </summary>
        private void dialogInnerFrameControl_Loaded(object sender, RoutedEventArgs e) {
            // The amount stays read-only until the Receive button unlocks it, so the other paths
            // keep the prefilled total.
            visualStateTextBoxAmount.IsEnabled = false;
            if (_IsUpdate)
                visualStateButtonConfirm.Content = "更新请求";
            else
                visualStateButtonConfirm.Content = "发起请求";
        }
        /// <summary>
        /// The "not received" path sets both states to "no" and locks them, so the request carries
        /// those values.
        /// </summary>
        private void visualStateButtonNoReceive_Click(object sender, RoutedEventArgs e) {
            comboBoxRecState.SelectedValue = (int)TradeRefuseRecStatusType.TRADE_REFUSE_REC_NO;
            comboBoxRetState.SelectedValue = (int)TradeRefusesStatusType.TRADE_REFUSESSTATUS_NO;
            comboBoxRecState.IsEnabled = false;
            comboBoxRetState.IsEnabled = false;
        }
        /// <summary>
        /// The "received" path fixes the receive state, blocks switching back, and opens the return
        /// state and the amount for editing.
        /// </summary>
        private void visualStateButtonReceive_Click(object sender, RoutedEventArgs e) {
            comboBoxRecState.SelectedValue = (int)TradeRefuseRecStatusType.TRADE_REFUSE_REC_YES;
            comboBoxRecState.IsEnabled = false;
            visualStateButtonNoReceive.IsEnabled = false;
            
            comboBoxRetState.IsEnabled = true;
            visualStateTextBoxAmount.IsEnabled = true;
        }
        private void visualStateButtonConfirm_Click(object sender, RoutedEventArgs e) {
            if (_IsUpdate)
                _HasUpdated = true;
            decimal bigValue;
            // The trimmed text is validated here. An empty or non-numeric value shows a warning
            // and stops without sending anything.
            if (!decimal.TryParse(visualStateTextBoxAmount.Text.Trim(), out bigValue)) {
                FennonexMessageBox formatMsg = new FennonexMessageBox();
                formatMsg.Title = "警告";
                formatMsg.Message = "请输入正确的金额";
                StudioExtension.ShowDialog(formatMsg, Window.GetWindow(this), false, false);
                return;
            }
            // The upper bound is Inprice × Num + PostFee, without the rounding applied at prefill.
            // With a total of 45.5, entering 46 is rejected and 45.5 passes. This check sets only
            // a maximum.
            decimal smallValue = (Convert.ToDecimal(EditRefundTreatyTradeItem.Inprice * EditRefundTreatyTradeItem.Num) + Convert.ToDecimal(EditRefundTreatyTradeItem.PostFee));
            if (bigValue > smallValue) {
                FennonexMessageBox msg = new FennonexMessageBox();
                msg.Title = "警告";
                msg.Message = "金额不能大于总价";

                StudioExtension.ShowDialog(msg, Window.GetWindow(this), false, false);
                // Resets the window to the same state the engine handlers leave it in when a run
                // ends.
                this.IsEnabled = true;
                progressCycle.Close();
                return;
            }

            if (_IsUpdate)
                EditRefundTreaty(2);
            else
                EditRefundTreaty(1);
        }
        /// <summary>
        /// Sets DialogResult from the mode before closing.
        /// </summary>
        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e) {
            if (_IsUpdate) {
                // In update mode the result reports only whether confirm was clicked.
                if (_HasUpdated)
                    DialogResult = true;
                else
                    DialogResult = false;
            }
            else {
                // In create mode the result is true only if the success handler has set
                // RefundStatus to TradeRefundSending.
                if (EditRefundTreatyTradeItem.RefundStatus == (int)TradeStatus.TradeRefundSending)
                    DialogResult = true;
                else
                    DialogResult = false;
            }
            Close();
        }
        #endregion
        #region 私有方法
        /// <summary>
        ///  发送申请退款退货请求
        /// </summary>
        private void EditRefundTreaty(int type) {
            // Cancelling the password dialog, or getting a null result from it, aborts before any
            // request is built.
            RequestPayPWDDialog dlg = new RequestPayPWDDialog();
            if (StudioExtension.ShowDialog(dlg, Window.GetWindow(this), false, false).GetValueOrDefault() == false) { return; }

            Dictionary<string, object> inputs = new Dictionary<string, object>();
            ApplyRefundRequest applyRequest = new ApplyRefundRequest();
            // 申请退理由
            applyRequest.OrderId = EditRefundTreatyTradeItem.OrderId;
            // The SelectedValue of each combo box holds the integer codes preset above, so
            // Convert.ToInt32 yields those codes.
            applyRequest.RefundReason = System.Convert.ToInt32(comboBoxReason.SelectedValue);
            // Only the hashed password from the dialog is placed in the request.
            applyRequest.Paypwd = dlg.PayPasswordMd5;
            // decimal.Parse with default styles accepts the surrounding whitespace that the
            // confirm check trimmed, so text that passed that check parses here too.
            applyRequest.RefundAmount = decimal.Parse(visualStateTextBoxAmount.Text);
            applyRequest.Explain = visualStateTextBoxExplain.Text;
            applyRequest.IsReceived = System.Convert.ToInt32(comboBoxRecState.SelectedValue);
            applyRequest.RefundStatus = System.Convert.ToInt32(comboBoxRetState.SelectedValue);
            inputs.Add("request", applyRequest);
            // Passing this as the executor is what lets the three handlers below tell this
            // dialog's runs apart from runs started by others.
            BusinessEngine.Default.Execute("TRADE", "TRADEREFUND", inputs, this);
        }
        #endregion
        #region 事件处理器的实现
        /// <summary>
        /// 业务模块执行时异常
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADEREFUND", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADEREFUNDTREATY_ExceptionHandler(object sender, BusinessExceptionEventArgs args) { Dispatcher.BeginInvoke(new BusinessExceptionDelegate(
                                          (obj, arg) => {
                                              // Events from runs started by any other executor are
                                              // ignored. The warning shows the exception message,
                                              // and the window is re-enabled.
                                              if (arg.CurrentExecutor == this) {
                                                  FennonexMessageBoxBig msg = new FennonexMessageBoxBig();
                                                  msg.Title = "警告";
                                                  msg.Message = string.Format("业务模块执行错误：\r\n{0}", arg.TraceException.Message);
                                                  StudioExtension.ShowDialog(msg, Window.GetWindow(this), false, false);
                                                  this.IsEnabled = true;
                                                  progressCycle.Close();
                                              }
                                          }), sender, args); }
        /// <summary>
        /// 业务模块执行完成
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADEREFUND", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADEREFUNDTREATY_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args) {
            // Only a SUCCESS result marks the order. Any other result is reported as an
            // interruption.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS)) {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                                          (obj, arg) => {
                                              if (arg.CurrentExecutor == this) {
                                                  // Updating the shared order's status also makes the
                                                  // close handler return true in create mode.
                                                  EditRefundTreatyTradeItem.RefundStatus = (int)TradeStatus.TradeRefundSending;
                                                  FennonexMessageBox msg = new FennonexMessageBox();
                                                  msg.Title = "提示";
                                                  msg.Message = "操作完成";
  
                                                  StudioExtension.ShowDialog(msg, Window.GetWindow(this), false, false);
                                                  // Setting DialogResult closes a modally shown
                                                  // window. The remaining lines still run after that,
                                                  // restoring the enabled state and hiding the
                                                  // progress indicator.
                                                  DialogResult = true;
                                                  Close();
                                                  this.IsEnabled = true;
                                                  progressCycle.Close();
                                              }
                                          }), sender, args);
            }
            else {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                                          (obj, arg) => {
                                              if (arg.CurrentExecutor == this) {
                                                  FennonexMessageBox msg = new FennonexMessageBox();
                                                  msg.Title = "业务处达到中断状态";
                                                  // Shows the engine's "state" result entry, falling
                                                  // back to "未知" when that key is absent.
                                                  msg.Message = string.Format("业务处达到中断状态：{0}", GlobalExtension.GetValueOrDefault(arg.Results,"state", "未知"));
                                                  StudioExtension.ShowDialog(msg, Window.GetWindow(this), false, false);
                                                  this.IsEnabled = true;
                                                  progressCycle.Close();
                                              }
                                          }), sender, args);
            }
        }
        /// <summary>
        /// 业务模块开始执行
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADEREFUND", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADEREFUNDTREATY_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args) { Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(
                                          (obj, arg) => {
                                              // Locks the whole window and shows progress while
                                              // this dialog's request runs. The exception and
                                              // completion handlers undo this.
                                              if(arg.CurrentExecutor == this) {
                                              this.IsEnabled = false;
                                              progressCycle.Show();
                                          }
                                          }), sender, args); }
        #endregion
    }


}
