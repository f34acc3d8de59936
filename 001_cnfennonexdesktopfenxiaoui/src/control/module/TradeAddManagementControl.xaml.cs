/*
 * Looks up a ware by ID, lets the user pick its sale-property combination and postage, can prefill
 * receiver details from a trade fetched by trade ID, and submits an order. Each request goes
 * through BusinessEngine.Default.Execute with this control as executor. Results come back through
 * the attributed handler methods, which are attached in the constructor, marshalled onto the
 * Dispatcher and filtered by CurrentExecutor so that only this control's own requests are handled.
 * State shared across calls includes waresResponse, sellPrice, post_fee, postWay and
 * currentWaresSku: the ware query sets it, SKU and postage selection update it, BindWaresDetail
 * reads it to show the total, and the submit button reads it to build the order. A successful ware
 * query has to come first, because the postage-template button and the submit path read
 * waresResponse.WaresInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using cn.fennonex.desktop.fenxiao.service.model.trade;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using FennoNex.Material.DomainModule.Order;
using FennoNex.Material.DomainModule.Wares;
using FennoNex.Material.ServiceDataContract.Order;
using FennoNex.Material.ServiceDataContract.User;
using FennoNex.Material.ServiceDataContract.Wares;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// Interaction logic for TradeAddManagementControl.xaml
    /// </summary>
    public partial class TradeAddManagementControl : UserControl, IBusinessEventHandler
    {
        #region 字段
        /// <summary>
        /// Postage mode sent with the order: 1, 2 or 3 from the postage combo index, 4 when the
        /// seller bears shipping, or whatever Posttype the template dialog returns.
        /// </summary>
        int postWay = 0;
        /// <summary>
        /// Postage added to the total and sent with the order; -1 marks a mixed-postage ware whose
        /// fee has not been chosen yet, and submit is refused while it holds that value.
        /// </summary>
        decimal post_fee = 0.00M;
        List<string> skuPidList = new List<string>();
        /// <summary>
        /// Last ware returned by the SHOP/QUERY request; null until a query succeeds, and replaced
        /// (not merged) by each new query.
        /// </summary>
        QueryWaresByIdResponse waresResponse = null;
        /// <summary>
        /// SKU matched from the current sale-property selection; its SkuId goes into the order, and
        /// it is reset whenever a new ware is loaded.
        /// </summary>
        WaresSkuInfo currentWaresSku = new WaresSkuInfo();

        /// <summary>原始进价
        /// 
        /// </summary>
        decimal oriInPrice = 0.00M;
        /// <summary>
        /// 原始出价
        /// </summary>
        decimal oriOutPrice = 0.00M;
        /// <summary>
        /// 当前对应代理商级别的销售价
        /// </summary>
        decimal sellPrice = 0.00M;
        /// <summary>
        /// 订单总价
        /// </summary>
        decimal totalPrice = 0.00M;

        #region 公共属性
        /// <summary>
        /// 购买数量
        /// </summary>
        public int BuyNum
        {
            // Read from the picker on every access, so totals always follow the picker's current
            // value rather than a cached count.
            get { return Convert.ToInt32(numberPickerControl.Value); }
        }
        #endregion
        #endregion

        #region 构造函数

        /// <summary>
        /// Sale-property labels and combos start hidden and are shown only by BindWaresSku for
        /// dimensions the loaded ware has; AutoAttachHandler registers the attributed handlers
        /// below and is undone by DeatchHandlers.
        /// </summary>
        public TradeAddManagementControl()
        {
            InitializeComponent();
            this.comboBoxSalePropFirst.Visibility = Visibility.Collapsed;
            this.visualStateLabelSalePropFirst.Visibility = Visibility.Collapsed;
            this.comboBoxSalePropSecond.Visibility = Visibility.Collapsed;
            this.visualStateLabelSalePropSecond.Visibility = Visibility.Collapsed;
            this.comboBoxSalePropThird.Visibility = Visibility.Collapsed;
            this.visualStateLabelSalePropThird.Visibility = Visibility.Collapsed;
            // Any quantity change re-runs the total calculation through NumberPickerControl_Click.
            this.numberPickerControl.NumChangedClickEvent += new NumberPickerControl.NumChangedClick(this.NumberPickerControl_Click);
            BusinessEngine.Default.AutoAttachHandler(this);
        }
        #endregion
        /// <summary>
        /// 刷新 运费和付款总额
        /// </summary>
        void NumberPickerControl_Click()
        {
            // Quantity can change before any ware is loaded; without a ware there is no price to
            // recompute.
            if (waresResponse == null || waresResponse.WaresInfo == null)
                return;
            // For mixed postage (ShipType 2) the template dialog is given the quantity, so a fee
            // picked for an earlier quantity is dropped: the fee goes back to -1, which blocks
            // submit until a template is chosen again.
            if (2 == waresResponse.WaresInfo.ShipType)
            {
                waresResponse.WaresInfo.Back_Remark = "请卖家给我修改邮费!";
                post_fee = -1;
            }
            BindWaresDetail();
        }
        #region 事件处理
        /// <summary>
        /// 按商品ID搜索商品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void visualStateButtonSearchByWareId_Click(object sender, RoutedEventArgs e)
        {
            // The ID is passed as typed with a fixed ShelvesStatus of 1; the result arrives in the
            // SHOP/QUERY handlers, not here.
            var request = new QueryWaresByIdRequest();
            request.WaresId = this.visualStateTextBoxItemId.Text;
            request.ShelvesStatus = 1;

            IDictionary<string, object> args = new Dictionary<string, object>();
            args.Add("Request", request);

            BusinessEngine.Default.Execute("SHOP", "QUERY",
                                                                args,
                                                                this);
        }

        /// <summary>
        /// 按淘宝交易ID搜搜
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonSearchByTBId_Click(object sender, RoutedEventArgs e)
        {
            RequestTaoBaoSessionDialog dialog = new RequestTaoBaoSessionDialog();
            // The trade lookup runs only if the session dialog returns true; cancelling sends
            // nothing.
            if (dialog.ShowDialog(System.Windows.Window.GetWindow(this)).GetValueOrDefault(false))
            {
                Dictionary<string, object> args = new Dictionary<string, object>();
                args.Add("Session", dialog.Top_Session);

                long tid = 0;
                // Text that does not parse as a long is sent as trade ID 0 instead of raising an
                // error.
                args.Add("Tid", Int64.TryParse(visualStateTextBoxTBId.Text, out tid) ? tid : 0);
                BusinessEngine.Default.Execute("TRADE", "TOP_TRADE_GET",
                                                                    args,
                                                                    this);
            }
        }

        /// <summary>
        /// 查看商品详情
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonViewWare_Click(object sender, RoutedEventArgs e)
        {
            ShopItemInformationDialog dlg = new ShopItemInformationDialog();
            // The ware ID comes from the clicked button's Tag, turned to a string.
            dlg.ShopItemWId = ((sender as VisualStateButton).Tag as Object).ToString();
            dlg.Show();
        }
        /// <summary>
        /// 查看模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonViewTemplate_Click(object sender, RoutedEventArgs e)
        {
            // Reads waresResponse.WaresInfo directly, so this button is only usable after a ware
            // has loaded; for mixed postage ShipFee is handed over as the template ID.
            TemplateSelectedDialog dlg = new TemplateSelectedDialog();
            dlg.Num = (int)numberPickerControl.Value;
            dlg.TemplateID = waresResponse.WaresInfo.ShipFee;
            if (dlg.ShowDialog(Window.GetWindow(this)).GetValueOrDefault(false))
            {
                // Taking the dialog's fee replaces the -1 marker, which unblocks submit;
                // Back_Remark is set to the fee so the grid row shows it after BindWaresDetail
                // rebinds.
                this.post_fee = dlg.Post_fee;
                this.postWay = dlg.Posttype;
                waresResponse.WaresInfo.Back_Remark = dlg.Post_fee.ToString();
                BindWaresDetail();
            }
        }
        /// <summary>
        /// 按提交订单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonSubmitOrder_Click(object sender, RoutedEventArgs e)
        {
            // Checks run in a fixed order and only the first failure is reported: numeric zip, a
            // contact (WangWang of at least 2 characters or QQ of at least 5), a loaded ware, a
            // chosen mixed-postage fee, then a chosen province.
            if (!GlobalHelper.IsNumeric(provinceCitySelectorProvinceCity.zip.Text.Trim()))
            {
                showMsg("失败", string.Format("电话或邮编不正确"), "", progressCycle);
            }
            else if (this.visualStateTextBoxContactWang.Text.Trim().Length < 2
                        && this.visualStateTextBoxBContactQQ.Text.Trim().Length < 5)
            {
                showMsg("失败", string.Format("旺旺号与QQ号至少要填写一个"), "", progressCycle);
            }
            else if (this.waresResponse == null || this.waresResponse.WaresInfo == null)
            {
                this.showMsg("提示", "对不起，没有这个商品信息!", "", this.progressCycle);
            }
            else if (this.waresResponse.WaresInfo.ShipType == 2 && post_fee == -1)
            {
                this.showMsg("提示", string.Format("该商品需要配置邮费，请卖家选择最合适的邮费!"), "", this.progressCycle);
            }
            else if (provinceCitySelectorProvinceCity.comboBoxProvince.SelectedValue.ToString() == "选择")
            {
                this.showMsg("失败", string.Format("请选择省份."), "", this.progressCycle);
            }
            else
            {
                // The password dialog doubles as the confirmation step and shows the total (and
                // any code-type coupon) built by CalcTotalMoneyHint.
                RequestPayPWDDialog dialog = new RequestPayPWDDialog();
                dialog.visualStateTextBoxMessage.Text = CalcTotalMoneyHint();
               

                if (dialog.ShowDialog(System.Windows.Window.GetWindow(this)).GetValueOrDefault(false))
                {

                    var msg = new FennonexMessageBox();
                    msg.Title = "操作提示";

                    Dictionary<string, object> orderAddArgs = new Dictionary<string, object>();
                    var orderInfo = new AddOrderRequest();
                    orderAddArgs.Add("Order", orderInfo);

                    // The pay password is passed through GlobalHelper.GetMd5Str rather than sent
                    // as typed.
                    orderInfo.PayPwd = GlobalHelper.GetMd5Str(dialog.PayPassword);
                    orderInfo.Waresid = visualStateTextBoxItemId.Text;
                    orderInfo.Tid = visualStateTextBoxTBId.Text;
                    orderInfo.Num = Convert.ToInt32(numberPickerControl.Value);
                    // If no SKU matched, or the ware has no SKUs, this is the SkuId of a freshly
                    // constructed WaresSkuInfo.
                    orderInfo.SkuID = currentWaresSku.SkuId;
                    // Both contacts go into a single field separated by a semicolon, e.g.
                    // "abc;12345"; either side may be empty.
                    orderInfo.BuyerContact = string.Format("{0};{1}", visualStateTextBoxContactWang.Text, visualStateTextBoxBContactQQ.Text);
                    orderInfo.Remark = visualStateTextBoxRemark.Text;

                    orderInfo.LogisticsInfo = new Ord_LogisticsInfo();
                    orderInfo.LogisticsInfo.PostType = this.postWay;
                    orderInfo.LogisticsInfo.PostFee = post_fee;
                    orderInfo.LogisticsInfo.Province = provinceCitySelectorProvinceCity.comboBoxProvince.Text;
                    orderInfo.LogisticsInfo.City = provinceCitySelectorProvinceCity.comboBoxCity.Text;
                    orderInfo.LogisticsInfo.District = provinceCitySelectorProvinceCity.comboBoxDistrict.Text;
                    orderInfo.LogisticsInfo.Zip = provinceCitySelectorProvinceCity.zip.Text;
                    orderInfo.LogisticsInfo.Address = visualStateTextBoxReceiverAddress.Text;
                    orderInfo.LogisticsInfo.Telphone = visualStateTextBoxReceiverMobile.Text;
                    orderInfo.LogisticsInfo.Consignee = visualStateTextBoxReceiverName.Text;
                    // A coupon list is attached only when the coupon text is non-blank, and it
                    // holds just that one trimmed code.
                    if (!"".Equals(viewCouponControl.txtCouponCode.Text.Trim()))
                    {
                        orderInfo.Ord_CouponList = new List<Ord_CouponInfo>();
                        orderInfo.Ord_CouponList.Add(new Ord_CouponInfo(viewCouponControl.txtCouponCode.Text.Trim()));
                    }
                    BusinessEngine.Default.Execute("TRADE", "TRADEADD",
                                                                        orderAddArgs,
                                                                        this);

                    // A user-info query with an empty request is issued right after the order
                    // request.
                    Dictionary<string, object> args = new Dictionary<string, object>();
                    args.Add("Request", new QueryUserInfoRequest());
                    BusinessEngine.Default.Execute("USER", "QUERYINFO",args, this);

                    // Runs once both requests are issued; the order request has already copied the
                    // ware and trade IDs, so clearing the boxes leaves it unchanged.
                    ClearInput(); 
                }
            }
        }
        #endregion
        #region 业务事件处理
        /// <summary>
        /// 执行商品搜索处理程序
        /// </summary>
		[BusinessEventHandler("SHOP", "QUERY", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SHOP_QUERY_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // Exceptions may be raised off the UI thread, so the message box and re-enabling are
            // posted to the Dispatcher; the executor check keeps other controls' queries from
            // being reported here.
            Dispatcher.BeginInvoke(new BusinessExceptionDelegate(delegate(object obj, BusinessExceptionEventArgs arg)
            {
                if (arg.CurrentExecutor == this)
                {
                    this.showMsg("异常", string.Format("业务执行出错:{0}", arg.TraceException.Message), "", progressCycle);
                    this.IsEnabled = true;
                }
            }), sender, args);
        }
        /// <summary>
        /// 执行商品搜索完成处理程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
		[BusinessEventHandler("SHOP", "QUERY", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SHOP_QUERY_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // This handler filters foreign requests before dispatching, whereas the other handlers
            // check inside the posted delegate.
            if (args.CurrentExecutor != this)
                return;
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(object obj, BusinessModuleExecutedEventArgs arg)
                {
                    // The WangWang contact box is prefilled with the current user's TaobaoName on
                    // every successful query, even if the ware turns out to be missing.
                    visualStateTextBoxContactWang.Text = BusinessEngine.Default.CurrentContext.User.TaobaoName;
                    // The engine returns the ware under the "response" key; a missing key or a
                    // different type both end up as null and take the not-found branch.
                    waresResponse = arg.Results["response"] as QueryWaresByIdResponse;

                    if (waresResponse == null || waresResponse.WaresInfo == null)
                    {
                        this.showMsg("提示", "对不起，没有这个商品信息!", "",this.progressCycle);
                        this.dataGridUnderOfferShopItemList.ItemsSource = null;
                    }
                    else
                    {
                        // The query's prices are kept here because RefreshItem later overwrites
                        // WaresInfo.InPrice and OutPrice with the chosen SKU's prices.
                        oriInPrice = waresResponse.WaresInfo.InPrice;
                        oriOutPrice = waresResponse.WaresInfo.OutPrice;
                        // UserLevel 1 pays OutPrice and any other level pays InPrice; RefreshItem
                        // repeats the same rule after each SKU match.
                        sellPrice = BusinessEngine.Default.CurrentContext.User.UserLevel.Equals(1)
                                        ? waresResponse.WaresInfo.OutPrice
                                        : waresResponse.WaresInfo.InPrice;
                        // Ordering: the total is shown first with the ware price, BindPostType
                        // then sets the postage fields, and BindWaresSku may trigger a SKU-driven
                        // recalculation.
                        BindWaresDetail();
                        BindPostType();
                        // Clears the previous ware's SKU so its SkuId cannot be submitted with the
                        // new ware.
                        currentWaresSku = new WaresSkuInfo();
                        BindWaresSku();
                    }
                    IsEnabled = true;
                    progressCycle.Close();
                }), sender, args);
            }
            else
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(object obj, BusinessModuleExecutedEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        // If the engine gives no errorMessage entry, the default text is shown
                        // instead.
                        this.showMsg("错误", string.Format("业务执行出错:{0}", arg.Results.GetValueOrDefault("errorMessage", "未能检测到错误信息")), "", progressCycle);
                        this.IsEnabled = true;
                    }
                }), sender, args);
            }
        }
        /// <summary>
        /// 绑定商家界面详情到容器
        /// </summary>
        private void BindWaresDetail()
        {
            // The grid is bound to a one-item collection wrapping the response, so it always shows
            // just the current ware, and field changes such as Back_Remark appear only on this
            // rebind.
            dataGridUnderOfferShopItemList.ItemsSource = new ObservableCollection<QueryWaresByIdResponse>() { waresResponse };
            // Postage is added only when positive, so 0 (seller pays) and the -1 marker both leave
            // it out. Example: sellPrice 12.50, quantity 3, post_fee 8 gives 45.50; with post_fee
            // -1 it gives 37.50.
            if (post_fee > 0)
            {
                totalPrice = sellPrice * (decimal)this.BuyNum + post_fee;
            }else{
                totalPrice = sellPrice * (decimal)this.BuyNum;
            }
            lblTotalPrice.Content = "总计支付：" + totalPrice;
        }
        /// <summary>
        /// 绑定 对应销售属性描述
        /// </summary>
        private void BindWaresSku()
        {
            // With no parsed SKU data, all three sale-property rows are hidden and no SKU is
            // matched.
            if (waresResponse.WaresInfo.ParsedWaresSku == null)
            {
                this.visualStateLabelSalePropFirst.Visibility = Visibility.Collapsed;
                this.visualStateLabelSalePropSecond.Visibility = Visibility.Collapsed;
                this.visualStateLabelSalePropThird.Visibility = Visibility.Collapsed;
                this.comboBoxSalePropFirst.Visibility = Visibility.Collapsed;
                this.comboBoxSalePropSecond.Visibility = Visibility.Collapsed;
                this.comboBoxSalePropThird.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Each dimension is shown only if its detail list has entries, and its label comes
                // from the SkuPidList entry at the same position; a shown dimension therefore
                // needs a SkuPidList entry at that index.
                if (waresResponse.WaresInfo.ParsedWaresSku.FirstSkuDetailList != null && waresResponse.WaresInfo.ParsedWaresSku.FirstSkuDetailList.Count > 0)
                {
                    this.visualStateLabelSalePropFirst.Visibility = Visibility.Visible;
                    this.comboBoxSalePropFirst.Visibility = Visibility.Visible;
                    this.visualStateLabelSalePropFirst.Content = waresResponse.WaresInfo.ParsedWaresSku.SkuPidList[0].PName + ":";
                    this.comboBoxSalePropFirst.ItemsSource = new ObservableCollection<SkuPropDetailInfo>(waresResponse.WaresInfo.ParsedWaresSku.FirstSkuDetailList);
                    // Selecting the first value sets a starting combination so a SKU can be
                    // matched without any user action.
                    this.comboBoxSalePropFirst.SelectedIndex = 0;
                }
                if (waresResponse.WaresInfo.ParsedWaresSku.SecondSkuDetailList != null && waresResponse.WaresInfo.ParsedWaresSku.SecondSkuDetailList.Count > 0)
                {
                    this.visualStateLabelSalePropSecond.Visibility = Visibility.Visible;
                    this.comboBoxSalePropSecond.Visibility = Visibility.Visible;
                    this.visualStateLabelSalePropSecond.Content = waresResponse.WaresInfo.ParsedWaresSku.SkuPidList[1].PName + "：";
                    this.comboBoxSalePropSecond.ItemsSource = new ObservableCollection<SkuPropDetailInfo>(waresResponse.WaresInfo.ParsedWaresSku.SecondSkuDetailList);
                    this.comboBoxSalePropSecond.SelectedIndex = 0;
                }
                if (waresResponse.WaresInfo.ParsedWaresSku.ThirdSkuDetailList != null && waresResponse.WaresInfo.ParsedWaresSku.ThirdSkuDetailList.Count > 0)
                {
                    this.visualStateLabelSalePropThird.Visibility = Visibility.Visible;
                    this.comboBoxSalePropThird.Visibility = Visibility.Visible;
                    this.visualStateLabelSalePropThird.Content = waresResponse.WaresInfo.ParsedWaresSku.SkuPidList[2].PName + ":";
                    this.comboBoxSalePropThird.ItemsSource = new ObservableCollection<SkuPropDetailInfo>(waresResponse.WaresInfo.ParsedWaresSku.ThirdSkuDetailList);
                    this.comboBoxSalePropThird.SelectedIndex = 0;
                }
            }

            
        }
        /// <summary>
        /// 绑定邮费选项
        /// </summary>
        private void BindPostType()
        {
            // ShipType 1 is fixed postage: the ware's ShipFee is shown as the remark, and the
            // combo offers the PostWay entries other than ID 4.
            if (waresResponse.WaresInfo.ShipType == 1)
            {
                waresResponse.WaresInfo.Back_Remark = waresResponse.WaresInfo.ShipFee;
                //固定邮费
                this.comboBoxPostWay.ItemsSource = StaticFieldsFactory.TradeItemInfoInstance.PostWay.Where(pw => pw.ID != 4);
                this.comboBoxPostWay.SelectedIndex = 0;
                // Read after SelectedIndex is set to 0, so postWay comes from the first listed
                // option's value, and the fee starts at the express fee.
                postWay = int.Parse(this.comboBoxPostWay.SelectedValue.ToString());
                post_fee = waresResponse.WaresInfo.ExpressFee;
                this.comboBoxPostWay.Visibility = Visibility.Visible;
                this.visualStateButtonViewTemplate.Visibility = Visibility.Collapsed;
            }
            else if (waresResponse.WaresInfo.ShipType == 2)
            {
                // ShipType 2 is mixed postage: the combo is hidden, the template button is shown,
                // and the fee is set to the -1 marker until a template is picked.
                waresResponse.WaresInfo.Back_Remark = "请主播输入邮费";
                //混合邮费
                this.comboBoxPostWay.Visibility = Visibility.Collapsed;
                this.visualStateButtonViewTemplate.Visibility = Visibility.Visible;
                post_fee = -1;
            }
            else
            {
                // Any other ShipType means the seller bears shipping: the combo stays visible, but
                // postWay 4 and a zero fee are sent.
                waresResponse.WaresInfo.Back_Remark = "卖家承担运费";
                //卖家承担运费
                this.comboBoxPostWay.Visibility = Visibility.Visible;
                this.comboBoxPostWay.ItemsSource = StaticFieldsFactory.TradeItemInfoInstance.PostWay.Where(pw => pw.ID != 4);
                this.comboBoxPostWay.SelectedIndex = 0;
                this.visualStateButtonViewTemplate.Visibility = Visibility.Collapsed;
                // These run after the SelectedIndex assignment, so they take precedence over any
                // values the combo's selection-changed handler set during it.
                postWay = 4;
                post_fee = 0;
            }
        }

        /// <summary>
        /// 执行商品搜索处理程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
		[BusinessEventHandler("SHOP", "QUERY", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SHOP_QUERY_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            // Start of a ware query: the control is disabled and the progress indicator shown
            // until the executed or exception handler re-enables it.
            Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(delegate(object obj, BusinessModuleExecuteEventArgs arg)
            {
                if (arg.CurrentExecutor == this)
                {
                    IsEnabled = false;
                    progressCycle.Show();
                }
            }), sender, args);
        }

        /// <summary>
        /// 执行获取交易出错处理程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
		[BusinessEventHandler("TRADE", "TOP_TRADE_GET", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TOP_TRADE_GET_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // Reports a failed trade lookup only when this control started it, and re-enables
            // input.
            Dispatcher.BeginInvoke(new BusinessExceptionDelegate(delegate(object obj, BusinessExceptionEventArgs arg)
            {
                if (arg.CurrentExecutor == this)
                {
                    this.showMsg("提示", string.Format("执行出错:{0}", arg.TraceException.Message), "", progressCycle);
                    this.IsEnabled = true;
                }
            }), sender, args);
        }

        /// <summary>
        /// 执行获取交易完成处理程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
		[BusinessEventHandler("TRADE", "TOP_TRADE_GET", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TOP_TRADE_GET_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // This handler dispatches first and checks the executor inside the posted delegate.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(object obj, BusinessModuleExecutedEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        // A missing TradeInfo entry yields an empty trade item, so the fields
                        // below are filled from its default values.
                        var info = arg.Results.GetValueOrDefault("TradeInfo", new TOPSimpleTradeItem()) as TOPSimpleTradeItem;
                        visualStateTextBoxReceiverName.Text = info.Consignee;
                        visualStateTextBoxReceiverMobile.Text = info.Telphone;
                        visualStateTextBoxContactWang.Text = info.BuyerWangWang;
                        visualStateTextBoxBContactQQ.Text = info.BuyerQQ;
                        // The province list is refreshed before province, city and district are
                        // set, in that order, and empty values are skipped so the current
                        // selection stays.
                        provinceCitySelectorProvinceCity.RefreshProvinceItems();
                        if (info.Province != "")
                        {
                            provinceCitySelectorProvinceCity.comboBoxProvince.Text = info.Province;
                        }
                        if (info.City != "")
                        {
                            provinceCitySelectorProvinceCity.comboBoxCity.Text = info.City;
                        }
                        if (info.District != "")
                        {
                            provinceCitySelectorProvinceCity.comboBoxDistrict.Text = info.District;
                        }
                        // Zip, address and memo are copied as returned, even when empty.
                        provinceCitySelectorProvinceCity.zip.Text = info.Zip;
                        visualStateTextBoxReceiverAddress.Text = string.Format(info.ShortAddress);
                        visualStateTextBoxRemark.Text = info.BuyerMemo;
                        IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
            else
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(object obj, BusinessModuleExecutedEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.showMsg("获取交易失败", string.Format("{0}", arg.Results.GetValueOrDefault("errorMessage", "未知错误")), "", progressCycle);
                        this.IsEnabled = true;
                    }
                }), sender, args);
            }
        }

        /// <summary>
        /// 处理执行交易处理程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
		[BusinessEventHandler("TRADE", "TOP_TRADE_GET", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TOP_TRADE_GET_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            // Start of a trade lookup: input is disabled and the progress indicator shown.
            Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(delegate(object obj, BusinessModuleExecuteEventArgs arg)
            {
                if (arg.CurrentExecutor == this)
                {
                    IsEnabled = false;
                    progressCycle.Show();
                }
            }), sender, args);
        }
        /// <summary>
        /// 处理执行添加交易出错处理程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
		[BusinessEventHandler("TRADE", "TRADEADD", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADEADD_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // An exception during order submission is shown and input is re-enabled; the entered
            // receiver details stay as they were.
            Dispatcher.BeginInvoke(new BusinessExceptionDelegate(delegate(object obj, BusinessExceptionEventArgs arg)
            {
                if (arg.CurrentExecutor == this)
                {
                    this.showMsg("出错", string.Format("业务执行出错:{0}", arg.TraceException.Message), "", progressCycle);
                    this.IsEnabled = true;
                }
            }), sender, args);
        }
        /// <summary>
        /// 处理执行添加交易完成处理程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
		[BusinessEventHandler("TRADE", "TRADEADD", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADEADD_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {

                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(object obj, BusinessModuleExecutedEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        // After a successful order, the coupon text and coupon list are cleared so
                        // the same coupon is not reused by accident.
                        this.viewCouponControl.txtCouponCode.Text = "";
                        this.viewCouponControl.comboCouponCode.ItemsSource =  null;
                       
                        string imagestr = "/App;component/assets/images/020-2.gif";
                        this.showMsg("提示", string.Format("操作成功"), imagestr, progressCycle);
                        
                        this.IsEnabled = true;

                        // A coupon problem is returned next to a successful result and is shown
                        // after the success message; a missing key gives an empty string and no
                        // second message.
                        string couponError = arg.Results.GetValueOrDefault("couponError","").ToString();
                        if (!string.IsNullOrEmpty(couponError)) {
                            this.showMsg("优惠异常", couponError, "", progressCycle);
                            this.IsEnabled = true;
                        }


                        this.IsEnabled = true;
                        // The progress indicator is closed here as well as conditionally in
                        // showMsg.
                        progressCycle.Close();
                    }
                }), sender, args);

               
            }
            else
            {
                Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(object obj, BusinessModuleExecutedEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        // A failed order shows the engine's errorMessage, or a default text if
                        // there is none.
                        this.showMsg("失败", string.Format("操作失败:{0}", arg.Results.GetValueOrDefault("errorMessage", "未知错误.")), "", progressCycle);
                        this.IsEnabled = true;
                    }
                }), sender, args);
            }
        }
        /// <summary>
        /// 处理执行添加交易处理程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
		[BusinessEventHandler("TRADE", "TRADEADD", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADEADD_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            // Start of order submission: input is disabled and the progress indicator shown.
            Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(delegate(object obj, BusinessModuleExecuteEventArgs arg)
            {
                if (arg.CurrentExecutor == this)
                {
                    IsEnabled = false;
                    progressCycle.Show();
                }
            }), sender, args);
        }
        #endregion


        #region 页面逻辑
        /// <summary>
        /// 更新属性情况
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxSaleProp_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any change in one of the three sale-property combos re-matches the SKU and reprices.
            RefreshItem();
        }
        /// <summary>
        /// 更新邮费
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxPostWay_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The fee follows the combo position, not the item's ID: index 0 is express, 1 is EMS,
            // and any other index, including -1, is the third option.
            if (comboBoxPostWay.SelectedIndex == 0)
            {
                postWay = 1;
                post_fee = waresResponse.WaresInfo.ExpressFee;
            }
            else if (comboBoxPostWay.SelectedIndex == 1)
            {
                postWay = 2;
                post_fee = waresResponse.WaresInfo.EmsFee;
            }
            else
            {
                postWay = 3;
                post_fee = waresResponse.WaresInfo.PostFee;
            }
            // The chosen fee is shown as the remark on the ware row once BindWaresDetail rebinds
            // the grid.
            waresResponse.WaresInfo.Back_Remark = post_fee.ToString();
            BindWaresDetail();
        }
        /// <summary>
        /// 更新商品价格
        /// </summary>
        private void RefreshItem()
        {
            // Any exception, such as a combo with no selected value or a missing property key, is
            // swallowed, and whatever was updated before it stays.
            try
            {
                // An empty pid marks a dimension the ware lacks, and the match below skips that
                // dimension.
                string firstPid = string.Empty;
                string firstVid = string.Empty;
                string secondPid = string.Empty;
                string secondVid = string.Empty;
                string thirdPid = string.Empty;
                string thirdVid = string.Empty;
                if (waresResponse.WaresInfo.ParsedWaresSku.FirstSkuDetailList != null && waresResponse.WaresInfo.ParsedWaresSku.FirstSkuDetailList.Count > 0)
                {
                    firstPid = waresResponse.WaresInfo.ParsedWaresSku.SkuPidList[0].Pid;
                    firstVid = this.comboBoxSalePropFirst.SelectedValue.ToString();
                }
                if (waresResponse.WaresInfo.ParsedWaresSku.SecondSkuDetailList != null && waresResponse.WaresInfo.ParsedWaresSku.SecondSkuDetailList.Count > 0)
                {
                    secondPid = waresResponse.WaresInfo.ParsedWaresSku.SkuPidList[1].Pid;
                    secondVid = this.comboBoxSalePropSecond.SelectedValue.ToString();
                }
                if (waresResponse.WaresInfo.ParsedWaresSku.ThirdSkuDetailList != null && waresResponse.WaresInfo.ParsedWaresSku.ThirdSkuDetailList.Count > 0)
                {
                    thirdPid = waresResponse.WaresInfo.ParsedWaresSku.SkuPidList[2].Pid;
                    thirdVid = this.comboBoxSalePropThird.SelectedValue.ToString();
                }
                // Takes the first SKU whose value for every present dimension equals the selected
                // value. Example: color and size chosen as 10 and 20 match only a SKU with color
                // Vid 10 and size Vid 20; with no match an empty WaresSkuInfo is used.
                currentWaresSku = waresResponse.WaresInfo.WaresSkuList.Find(skuInfo =>
                        {
                            bool conditionSatisfacation = true;
                            if (firstPid != string.Empty)
                                conditionSatisfacation &= (skuInfo.SkuPropDetail[firstPid].Vid == firstVid);
                            if (secondPid != string.Empty)
                                conditionSatisfacation &= (skuInfo.SkuPropDetail[secondPid].Vid == secondVid);
                            if (thirdPid != string.Empty)
                                conditionSatisfacation &= (skuInfo.SkuPropDetail[thirdPid].Vid == thirdVid);
                            return conditionSatisfacation;
                        }) ?? new WaresSkuInfo();
                // Prices and stock change only when the matched SKU has a nonzero SkuId, so a
                // failed match keeps the last shown price.
                if (currentWaresSku.SkuId != 0)
                {
                    // SKU prices overwrite the ware's own InPrice and OutPrice, which is why the
                    // query-time values are saved in oriInPrice and oriOutPrice.
                    waresResponse.WaresInfo.InPrice = currentWaresSku.SkuPrice;
                    waresResponse.WaresInfo.OutPrice = currentWaresSku.SalePrice;
                    waresResponse.WaresInfo.Stock = currentWaresSku.SkuStock;
                    sellPrice = BusinessEngine.Default.CurrentContext.User.UserLevel.Equals(1)
                                    ? waresResponse.WaresInfo.OutPrice
                                    : waresResponse.WaresInfo.InPrice;
                    BindWaresDetail();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 显示消息框
        /// </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        private void showMsg(String title, String message, String imagestr, ProgressCycle progresscycle)
        {

            // Shows a modal message box; an empty image path keeps the box's default image.
            FennonexMessageBox msgbox = new FennonexMessageBox();
            msgbox.Title = title;
            msgbox.Message = message;
            if (!string.IsNullOrEmpty(imagestr))
            {
                msgbox.ImgAddr = imagestr;
            }
            // The progress indicator passed in is closed only when the box returns true.
            if (msgbox.ShowDialog(System.Windows.Window.GetWindow(this)).GetValueOrDefault(false))
            {
                progresscycle.Close();
            }
        }
        /// <summary>
        /// 计算交易总金额提示
        /// </summary>
        /// <returns></returns>
        private string CalcTotalMoneyHint()
        {
            // Built from the totalPrice last computed by BindWaresDetail; the coupon amount is
            // listed next to it and not subtracted from it.
            String totalMsg = "交易总计支付：" + this.totalPrice + "";
            if (!(null == viewCouponControl.comboCouponCode.SelectedValue))
            {
                // Coupon details are added only for a selected coupon whose TypeInt is 4.
                var selectCouponCode = viewCouponControl.comboCouponCode.SelectedItem as ViewCouponControl.CurCouponItem;
                if (selectCouponCode.TypeInt == 4)
                {
                    totalMsg += "\t\n购物码:" + selectCouponCode.CouponCode + "\t\n优惠金额:" + selectCouponCode.Amount + "";
                }
            }
            return totalMsg;
        }

       
        /// <summary>
        /// 退订业务事件
        /// </summary>
        public void DeatchHandlers()
        {
            // Counterpart to AutoAttachHandler in the constructor; after this, no business events
            // reach this control.
            BusinessEngine.Default.AutoDetachHandler(this);
        }
        /// <summary>
        /// 清空
        /// </summary>
        void ClearInput()
        {
            // Only the ware and trade ID boxes are cleared; receiver, contact and postage fields
            // keep their values for the next order.
            this.visualStateTextBoxItemId.Text = string.Empty;
            this.visualStateTextBoxTBId.Text = string.Empty;
            
        }
        #endregion
    }
}
