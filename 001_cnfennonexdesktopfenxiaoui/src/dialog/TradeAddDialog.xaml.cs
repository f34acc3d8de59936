/*
 * Collects a buyer's contact, receiver address, quantity and optional coupon, checks them, asks
 * for a pay password, and sends an add-order request through BusinessEngine.Default with this
 * window as the executor. The engine then raises start, finish and exception events to the
 * attributed handler methods. Each handler hands the work to the window's Dispatcher, and the
 * private handlers act only when the event's CurrentExecutor is this dialog. The start handlers
 * disable the window and show progressCycle, and the finish and exception handlers enable it
 * again. The constructor registers the handlers through AutoAttachHandler, and DeatchHandlers
 * removes that registration.
 */
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.ui.control;
using FennoNex.Material.DomainModule.Order;
using FennoNex.Material.ServiceDataContract.Order;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// TradeAddDialog.xaml 的交互逻辑
    /// </summary>
    public partial class TradeAddDialog : Window, IBusinessEventHandler
    {
        /// <summary>
        /// 公共控件
        /// </summary>
        GlobalHelper helper;
        public TradeAddDialog()
        {
            // InitializeComponent must run before progressCycle and the text boxes are touched,
            // because the named controls are created there; AutoAttachHandler then registers the
            // attributed methods below, and the WangWang box is prefilled with the current user's
            // TaobaoName.
            helper = new GlobalHelper();
            InitializeComponent();
            progressCycle.Close();
            BusinessEngine.Default.AutoAttachHandler(this);
            visualStateTextBoxWangWang.Text = BusinessEngine.Default.CurrentContext.User.TaobaoName;//获取会员名
        }
        /// <summary>
        /// Set by the code that opens the dialog; at submit it is copied unchanged into the
        /// logistics PostType.
        /// </summary>
        public int ShipType { get; set; }


        /// <summary>
        /// Defaults to an empty string; the change callback reads the new string value but changes
        /// nothing else in the dialog.
        /// </summary>
        public static readonly DependencyProperty SalePropProperty =
            DependencyProperty.Register("SaleProp", typeof(string), typeof(TradeAddDialog), new PropertyMetadata("", (d, args) =>
            {
                if (d is TradeAddDialog)
                {
                    TradeAddDialog w = d as TradeAddDialog;
                    if (args.NewValue != null && args.NewValue is string)
                    {
                        string path = args.NewValue as string;//新值
                    }
                }
            }));
        public string SaleProp
        {
            get { return GetValue(SalePropProperty) as string; }
            set { SetValue(SalePropProperty, value); }
        }

        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonConfirm_Click(object sender, RoutedEventArgs e)
        {
            // Checks run in a fixed order: numeric zip, then WangWang or QQ present, then a
            // province chosen. The first failure shows its message and returns before the password
            // dialog opens.
            if (!GlobalHelper.IsNumeric(provinceCitySelectorProvinceCity.zip.Text.Trim()))
            {
                helper.showMsg("邮政编码有误", $"请输入正确的邮政编码", progressCycle);
                return;
            }
            if (String.IsNullOrEmpty(visualStateTextBoxWangWang.Text) && String.IsNullOrEmpty(visualStateTextBoxQQ.Text))
            {
                helper.showMsg("旺旺名和QQ必填其一", $"请填写旺旺名或QQ", progressCycle);
                return;
            }
            // "选择省份" is the province combo's placeholder value, so a match means no real province
            // was chosen.
            if (provinceCitySelectorProvinceCity.comboBoxProvince.SelectedValue.ToString() == "选择省份")
            {
                helper.showMsg("收货人地址", $"请选择收货地区！", progressCycle);
                return;
            }

            // The order is built only when ShowDialog returns true; false or null from the
            // password dialog cancels with nothing sent.
            var requestPayPWDDialog = new RequestPayPWDDialog();
            requestPayPWDDialog.visualStateTextBoxMessage.Text = CalcTotalMoney();
            if (requestPayPWDDialog.ShowDialog(Window.GetWindow(this), false, false).GetValueOrDefault())
            {
                var logistics = new Ord_LogisticsInfo();
                logistics.Address = this.visualStateTextBoxReceiverAddress.Text;
                var province = provinceCitySelectorProvinceCity.comboBoxProvince;
                var city = provinceCitySelectorProvinceCity.comboBoxCity;
                var district = provinceCitySelectorProvinceCity.comboBoxDistrict;
                logistics.City = city.Text;
                logistics.Consignee = this.visualStateTextBoxReceiverName.Text;
                logistics.District = district.Text;
                // The post-fee text must parse as a decimal, for example "12.50" gives 12.50m;
                // otherwise Decimal.Parse throws before the request is built.
                logistics.PostFee = Decimal.Parse(this.textBlockPostInfo.Text);
                logistics.PostType = this.ShipType;
                logistics.Province = province.Text;
                logistics.Telphone = this.visualStateTextBoxReceiverMobile.Text.ToString();
                logistics.Zip = this.provinceCitySelectorProvinceCity.zip.Text;
                var request = new AddOrderRequest();
                request.LogisticsInfo = logistics;
                // Empty or non-numeric quantity text is rejected with a message and nothing is sent.
                int num;
                if (!int.TryParse(this.orderNum.Text, out num))
                {
                    helper.showMsg("购买数量有误", "请输入正确的购买数量", progressCycle);
                    return;
                }
                request.Num = num;
                // The entered pay password is passed through GlobalHelper.GetMd5Str before it is
                // put into the request.
                request.PayPwd = GlobalHelper.GetMd5Str(requestPayPWDDialog.PayPassword);
                request.Remark = this.visualStateTextBoxRemark.Text;
                // Empty SKU label content maps to 0, and "57" gives 57; any other non-numeric
                // content makes int.Parse throw.
                request.SkuID = String.IsNullOrEmpty(skuId.Content.ToString()) ? 0 : int.Parse(skuId.Content.ToString());
                request.Token = BusinessEngine.Default.CurrentContext.Token;
                request.UserName = BusinessEngine.Default.CurrentContext.UserName;
                request.Waresid = this.visualStateTextBoxWareSid.Text;
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                // A coupon list is created only for a non-blank trimmed code, so without a code
                // Ord_CouponList keeps the request's own default.
                if (!"".Equals(viewCouponControl.txtCouponCode.Text.Trim()))
                {
                    request.Ord_CouponList = new List<Ord_CouponInfo>();
                    request.Ord_CouponList.Add(new Ord_CouponInfo(viewCouponControl.txtCouponCode.Text.Trim()));
                }


                // The request travels under the Constact.P_Req key; passing this as the executor
                // is what lets the handlers below recognise their own events through
                // CurrentExecutor.
                parameters.Add(Constact.P_Req, request);
                BusinessEngine.Default.Execute(Constact.S_Shop, Constact.A_AddOrder, parameters, this);
            }
        }

        private string CalcTotalMoney()
        {
            return "";
        }

        /// <summary>
        /// 重填
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonReset_Click(object sender, RoutedEventArgs e)
        {
            // WangWang is cleared as well, even though the constructor prefilled it; district,
            // zip, quantity and coupon text stay as they are.
            visualStateTextBoxWangWang.Clear();
            visualStateTextBoxQQ.Clear();
            visualStateTextBoxReceiverName.Clear();
            visualStateTextBoxReceiverMobile.Clear();
            provinceCitySelectorProvinceCity.comboBoxProvince.SelectedIndex = 0;
            provinceCitySelectorProvinceCity.comboBoxCity.SelectedIndex = 0;
            visualStateTextBoxReceiverAddress.Clear();
            visualStateTextBoxRemark.Clear();
        }

        private void tradeAddDialog_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is called from a left-button-down handler, which lets the borderless window
            // be moved by dragging anywhere on it.
            this.DragMove();
        }

        private void visualStateButtonViewTemplate_Click(object sender, RoutedEventArgs e)
        {

        }




        #region 异常事件(公共)

        [BusinessEventHandler("SHOP", "QUERY", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SHOP_QUERY_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // BeginInvoke queues the handling on the window's dispatcher, so controls are touched
            // from the UI thread whatever thread raised the event.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(CommonExceptionHandler), sender, args);
        }
        private void CommonExceptionHandler(object obj, BusinessExceptionEventArgs arg)
        {
            // Attached handlers can see events for other executors, so only events started by this
            // dialog show a message and re-enable the window.
            if (arg.CurrentExecutor == this)
            {
                helper.showMsg("获取结果失败", string.Format("{0}", arg.TraceException.Message), progressCycle);
                IsEnabled = true;
            }
        }

        #endregion

        #region 请求事件处理(SHOP_QUERY)

        [BusinessEventHandler("SHOP", "QUERY", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SHOP_QUERY_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // Any result other than SUCCESS goes to the failure handler.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(SHOP_QUERY_SuccessHandler), sender, args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(SHOP_QUERY_FailureHandler), sender, args);
            }
        }
        private void SHOP_QUERY_SuccessHandler(object obj, BusinessModuleExecutedEventArgs arg)
        {
            if (arg.CurrentExecutor == this)
            {
                // Success only undoes the before-send state; no result data is read here.
                IsEnabled = true;
                progressCycle.Close();
            }
        }
        private void SHOP_QUERY_FailureHandler(object obj, BusinessModuleExecutedEventArgs arg)
        {
            if (arg.CurrentExecutor == this)
            {
                // The text comes from Results under R_Message, falling back to "返回值有误" when that
                // key is absent.
                helper.showMsg("查询结果失败", string.Format("{0}", arg.Results.GetValueOrDefault(Constact.R_Message, "返回值有误")), progressCycle);
                IsEnabled = true;
            }
        }


        [BusinessEventHandler("SHOP", "QUERY", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SHOP_QUERY_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(SHOP_QUERY_BeforeSendHandler), sender, args);
        }
        private void SHOP_QUERY_BeforeSendHandler(object obj, BusinessModuleExecuteEventArgs arg)
        {
            if (arg.CurrentExecutor == this)
            {
                // Disabling the whole window blocks a second submit while the request runs; the
                // finish and exception handlers set IsEnabled back to true.
                IsEnabled = false;
                progressCycle.Show();
            }
        }
        #endregion

        #region 异常事件(公共)

        /// <summary>
        /// Same dispatch pattern as the SHOP/QUERY handlers above, here for the TRADE/TRADEADD
        /// module.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADEADD", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADEADD_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(CommonTRADEADDExceptionHandler), sender, args);
        }
        private void CommonTRADEADDExceptionHandler(object obj, BusinessExceptionEventArgs arg)
        {
            if (arg.CurrentExecutor == this)
            {
                helper.showMsg("处理业务出错", string.Format("{0}", arg.TraceException.Message), progressCycle);
                IsEnabled = true;
            }
        }

        #endregion

        #region 请求事件处理(TRADE_TRADEADD)

        [BusinessEventHandler("TRADE", "TRADEADD", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADEADD_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(TRADE_TRADEADD_SuccessHandler), sender, args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(TRADE_TRADEADD_FailureHandler), sender, args);
            }
        }
        private void TRADE_TRADEADD_SuccessHandler(object obj, BusinessModuleExecutedEventArgs arg)
        {
            if (arg.CurrentExecutor == this)
            {
                // Two modal boxes are shown in turn: a fixed completion message, then the OrderID
                // from Results if one is present and non-empty.
                FennonexMessageBox msg = new FennonexMessageBox();
                msg.Title = "信息提示";

                msg.ImgAddr = "Resource/dzgq_wt.png";
                msg.Message = string.Format("处理请求完成");
                msg.ShowDialog(Window.GetWindow(this), false, false);

                // A missing OrderID key yields "", which skips the second box.
                var orderid = arg.Results.GetValueOrDefault("OrderID", "").ToString();
                if (!String.IsNullOrEmpty(orderid))
                {
                    FennonexMessageBox msgPid = new FennonexMessageBox();
                    msgPid.Title = "信息提示";

                    msgPid.ImgAddr = "Resource/dzgq_wt.png";
                    msgPid.Message = orderid;
                    msgPid.ShowDialog(Window.GetWindow(this), false, false);
                }
            }

            // These two lines sit outside the executor check, so every TRADEADD success event,
            // whoever started it, re-enables this window and closes its progress indicator.
            IsEnabled = true;

            progressCycle.Close();
        }
        private void TRADE_TRADEADD_FailureHandler(object obj, BusinessModuleExecutedEventArgs arg)
        {
            if (arg.CurrentExecutor == this)
            {
                // The message is read with the Results indexer rather than GetValueOrDefault and
                // placed after the fixed prefix.
                helper.showMsg("处理请求出错", string.Format("请求处理有误，{0}", arg.Results[Constact.R_Message]), progressCycle);
                IsEnabled = true;
            }
        }


        [BusinessEventHandler("TRADE", "TRADEADD", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADEADD_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(TRADE_TRADEADD_BeforeSendHandler), sender, args);
        }
        private void TRADE_TRADEADD_BeforeSendHandler(object obj, BusinessModuleExecuteEventArgs arg)
        {
            if (arg.CurrentExecutor == this)
            {
                IsEnabled = false;
                progressCycle.Show();
            }
        }
        #endregion


        /// <summary>
        /// Reverses the constructor's AutoAttachHandler call so this dialog no longer receives
        /// business events.
        /// </summary>
        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        private void comboBoxPostWay_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
