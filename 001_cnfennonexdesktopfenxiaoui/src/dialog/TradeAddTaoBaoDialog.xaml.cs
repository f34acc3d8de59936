/*
 * Builds and submits a trade-add request from a searched shop item plus buyer and receiver
 * details. Setting TOPSimpleTradeItemId looks up an order in ModelContainer.traditems and prefills
 * the receiver boxes. Searching an item id runs the SHOP/QUERY module, whose executed handler
 * fills _ShopItem, the postage controls and up to three sale-property combo boxes. Changing those
 * combos resolves a SKU id through SkuInfoMes and updates the shown price. Confirm checks the
 * form, asks for a pay password with the computed total, and sends TRADE/TRADEADD. The state
 * shared between search, postage choice and submit is _ShopItem, post_fee, postWay and SkuIDValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using cn.fennonex.desktop.fenxiao.service.model.trade;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using System.Collections.ObjectModel;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.model.shop;
using Microsoft.Windows.Controls;
using cn.fennonex.desktop.fenxiao.service.model.stat.shop;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using cn.fennonex.desktop.fenxiao.service.model.stat.trade.TradeItemInfoDataSetTableAdapters;
using cn.fennonex.desktop.fenxiao.service.model.stat.trade;
using System.Data;
using cn.fennonex.desktop.fenxiao.ui.control;
namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// TradeAddTaoBaoDialog.xaml 的交互逻辑
    /// 淘宝线上发货
    /// </summary>
    public partial class TradeAddTaoBaoDialog : Window, IBusinessEventHandler
    {
        /// <summary>
        /// Item from the latest successful search. It stays null until then, and confirm refuses to
        /// submit while it is null. RefreshItem overwrites its InPrice and Num with the chosen
        /// SKU's values.
        /// </summary>
        private ShopItem _ShopItem;
        /// <summary>
        /// Post type value sent for PostType 2 items, where it comes from the template dialog.
        /// Every postage combo change with an item loaded sets it to 4, and the PostType 1 search
        /// branch then replaces it with the selected PostWay ID. Loaded also uses it as the combo's
        /// starting index.
        /// </summary>
        private int postWay = 0;
        private GlobalHelper helper = new GlobalHelper();
        /// <summary>
        /// Postage added to the total and sent under "bposttype". It is set from the item's fee
        /// strings by the postage combo, from the template dialog, or reset to 0 by a PostType 2
        /// search. For PostType 2, confirm treats 0 as meaning no template was chosen.
        /// </summary>
        private decimal post_fee;
        /// <summary>
        /// Registers this dialog with BusinessEngine so the attributed handlers below receive
        /// module events. DeatchHandlers reverses the registration.
        /// </summary>
        public TradeAddTaoBaoDialog()
        {
            InitializeComponent();
            this.progressCycle.Close();
            BusinessEngine.Default.AutoAttachHandler(this);
        }
        #region
        /// <summary>
        /// 商品编号
        /// </summary>
        public string SkuID { get; set; }
        /// <summary>
        /// 模版编号
        /// </summary>
        public string TemplatePostValue { get; set; }
        /// <summary>
        /// 基本销售属性
        /// </summary>
        private ShopItemSalePropModel SkuSalePropInstance { get; set; }
        /// <summary>
        /// 跟单基本销售属性列表
        /// </summary>
        private ObservableCollection<SkuItem> SkuDataList { get; set; }
        /// <summary>
        /// 商品详细信息，包括销售属性
        /// </summary>
        private List<SkuListInfoMessage> SkuInfoMes { get; set; }

        /// <summary>
        /// Text that RefreshItem builds from each visible sale-prop combo as label plus value. With
        /// labels "Color：" and "Size：" and values Red and L, it becomes "Color：Red Size：L ", with a
        /// trailing space after each of the first two levels. Confirm trims it and sends it as
        /// "saleprop".
        /// </summary>
        public string SelectedSaleProp { get; set; }
        /// <summary>
        /// 商品编号
        /// </summary>
        private string SkuIDValue { get; set; }

        /// <summary>
        /// 外部交易号
        /// </summary>
        public string Tid { get; set; }
        /// <summary>
        /// 收货人姓名
        /// </summary>
        public string ReceiverName { get; set; }
        /// <summary>
        /// 身份
        /// </summary>
        public string ReceiverState { get; set; }
        /// <summary>
        /// 收货城市
        /// </summary>
        public string ReceiverCity { get; set; }
        /// <summary>
        /// 地区
        /// </summary>
        public string ReceiverDistrict { get; set; }
        /// <summary>
        /// 手机
        /// </summary>
        public string ReceiverMobile { get; set; }
        /// <summary>
        /// 收货地址
        /// </summary>
        public string ReceiverAddress { get; set; }

        /// <summary>
        /// 设置淘宝订单选择对象
        /// </summary>
        /// <param name="topSimpleTradeItemId"></param>
        void SetTOPSimpleTradeItem(string topSimpleTradeItemId)
        {
            // SingleOrDefault gives null when no order has this Tid. With an empty list the
            // current item is left as it is. If two orders share the Tid, SingleOrDefault throws.
            if (ModelContainer.traditems.Count > 0)
                TOPSimpleTradeItem = ModelContainer.traditems.SingleOrDefault(a => a.Tid == topSimpleTradeItemId);
        }

        /// <summary>
        /// Setting the id runs the callback, which resolves the order only when the new value is a
        /// non-null string.
        /// </summary>
        public static readonly DependencyProperty TOPSimpleTradeItemIdProperty =
            DependencyProperty.Register("TOPSimpleTradeItemId", typeof(string), typeof(TradeAddTaoBaoDialog),
                new PropertyMetadata(null, (obj, args) =>
                {
                    if (obj is TradeAddTaoBaoDialog)
                    {
                        TradeAddTaoBaoDialog instance = obj as TradeAddTaoBaoDialog;
                        if (null != args.NewValue && (args.NewValue is string))
                        {
                            string TOPSimpleTradeItemId = args.NewValue as string;
                            instance.SetTOPSimpleTradeItem(TOPSimpleTradeItemId);
                        }
                    }
                }));

        /// <summary>
        /// CLR wrapper over the dependency property. Assigning it from code is what starts the
        /// order lookup.
        /// </summary>
        public string TOPSimpleTradeItemId
        {
            get { return GetValue(TOPSimpleTradeItemIdProperty) as string; }
            set { SetValue(TOPSimpleTradeItemIdProperty, value); }
        }

        /// <summary>
        /// The change callback copies the order into the form. A null new value changes nothing, so
        /// fields from an earlier order stay in place.
        /// </summary>
        public static readonly DependencyProperty TOPSimpleTradeItemProperty =
            DependencyProperty.Register("TOPSimpleTradeItem", typeof(TOPSimpleTradeItem), typeof(TradeAddTaoBaoDialog),
                new PropertyMetadata(null, (obj, args) =>
                {
                    if (obj is TradeAddTaoBaoDialog)
                    {
                        TradeAddTaoBaoDialog instance = obj as TradeAddTaoBaoDialog;
                        if (null != args.NewValue && (args.NewValue is TOPSimpleTradeItem))
                        {
                            TOPSimpleTradeItem TOPSimpleTradeItem = args.NewValue as TOPSimpleTradeItem;
                            // The title shows the order's Tid, and the same Tid goes into the
                            // trade-id box, which confirm sends as "tid".
                            instance.Title = "添加淘宝订单:" + TOPSimpleTradeItem.Tid;
                            instance.visualStateTextBoxTBId.OrigialText = TOPSimpleTradeItem.Tid;
                            instance.visualStateTextBoxReceiverName.OrigialText = TOPSimpleTradeItem.Consignee;
                            instance.visualStateTextBoxReceiverMobile.OrigialText = TOPSimpleTradeItem.Telphone;
                            instance.visualStateTextBoxReceiverAddress.OrigialText = TOPSimpleTradeItem.ShortAddress;

                            // Propnames fills the remark box's Text directly, unlike the boxes
                            // above that get OrigialText. Remark is sent as "remark" and is
                            // cleared by Reset.
                            instance.visualStateTextBoxRemark.Text = TOPSimpleTradeItem.Propnames;
                        }
                    }
                }));



        /// <summary>
        /// Wrapper for the selected order. The receiver boxes are filled only through the callback
        /// above, not by reading this getter.
        /// </summary>
        public TOPSimpleTradeItem TOPSimpleTradeItem
        {
            get { return GetValue(TOPSimpleTradeItemProperty) as TOPSimpleTradeItem; }
            set { SetValue(TOPSimpleTradeItemProperty, value); }
        }

        #endregion
        /// <summary>
        /// Closing the dialog leaves handler registration to DeatchHandlers.
        /// </summary>
        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The checks run in order: numeric zip, at least one contact, a searched item, a post way
        /// for PostType 1, a template fee for PostType 2, then a province. The first check that
        /// fails shows a message and returns. Only a true result from the password dialog builds
        /// and sends the request.
        /// </summary>
        private void visualStateButtonConfirm_Click(object sender, RoutedEventArgs e)
        {
            if (!GlobalHelper.IsNumeric(provinceCitySelectorControl1.zip.Text.Trim()))
            {
                helper.showMsg("友情提示", "邮政编码不正确，请检查后提交！", this.progressCycle);
                return;
            }
            // WangWang and QQ are checked for empty text only, so whitespace counts as filled.
            if (string.IsNullOrEmpty(this.visualStateTextBoxWangWang.Text) && string.IsNullOrEmpty(this.visualStateTextBoxQQ.Text))
            {
                helper.showMsg("友情提示", "WW(阿里旺旺)、QQ至少要填一个！", this.progressCycle);
                return;
            }
            if (null == _ShopItem)
            {
                helper.showMsg("友情提示", "请先搜索商品！", this.progressCycle);
                return;
            }
            // For express items a PostWay entry must be selected, because its value is sent as
            // "posttype".
            if (_ShopItem.PostType == 1)
            {
                if (null == this.comboBoxPostWay.SelectedValue)
                {
                    helper.showMsg("请选择快递类型！", "信息提示", this.progressCycle);
                    return;
                }
            }
            // For independent postage, a zero post_fee means no template has been confirmed since
            // the last search.
            if (_ShopItem.PostType == 2)
            {
                if (post_fee == 0)
                {
                    helper.showMsg("独立邮费请选择模板！", "信息提示", this.progressCycle);
                    return;
                }

            }
            // The first province entry is a placeholder, and comparing the selected value's text
            // against it detects that nothing real was chosen.
            if (provinceCitySelectorControl1.comboBoxProvince.SelectedValue.ToString() == "请选择")
            {
                helper.showMsg("请先选择省份！", "信息提示", this.progressCycle);
                return;
            }
            //整合联系信息
            RequestPayPWDDialog pwdDialog = new RequestPayPWDDialog();
            // The password dialog shows CalcTotalMoney's text, so quantity, price and post_fee
            // must already hold their final values.
            pwdDialog.visualStateTextBoxMessage.Text = CalcTotalMoney();
            if (pwdDialog.ShowDialog(Window.GetWindow(this)).GetValueOrDefault(false))
            {
                #region 分销商 提交淘宝订单

                FennonexMessageBox msgBox = new FennonexMessageBox();
                msgBox.Title = "友情提示";
                // Contact examples: WangWang "abc" and QQ "123" give "abc;123", only QQ gives
                // "123", and only WangWang gives "abc;". The result is sent as "buyer_message".
                string contact = string.IsNullOrEmpty(this.visualStateTextBoxWangWang.Text) ? "" : this.visualStateTextBoxWangWang.Text + ";";
                contact += string.IsNullOrEmpty(this.visualStateTextBoxQQ.Text) ? "" : this.visualStateTextBoxQQ.Text;
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("wid", _ShopItem.WId);
                dic.Add("paypwd", pwdDialog.PayPassword);
                // The picker value is parsed through its text, so it must print as a whole number.
                dic.Add("num", int.Parse(this.numberPickerControlNum.Value.ToString()));

                string SalepropValue = string.Empty;
                if (!string.IsNullOrEmpty(SelectedSaleProp))
                {
                    SalepropValue = SelectedSaleProp.Trim();
                }
                dic.Add("saleprop", SalepropValue);
                // PostType 1 sends the combo's selected PostWay ID, PostType 2 sends postWay from
                // the template dialog, and every other value sends 4.
                switch (_ShopItem.PostType)
                {
                    case 1:
                        dic.Add("posttype", (this.comboBoxPostWay.SelectedValue));
                        break;
                    case 2:
                        dic.Add("posttype", (postWay));
                        break;
                    case 3:
                        dic.Add("posttype", (4));
                        break;
                    default:
                        dic.Add("posttype", 4);
                        break;
                }

                dic.Add("zip", provinceCitySelectorControl1.zip.Text);
                // The postage amount is sent under the "bposttype" key, next to the zip from the
                // province selector.
                dic.Add("bposttype", post_fee);
                dic.Add("buyer_message", contact);
                dic.Add("oname", this.visualStateTextBoxReceiverName.Text);
                dic.Add("oaddress", this.visualStateTextBoxReceiverAddress.Text);
                dic.Add("modilemobile", this.visualStateTextBoxReceiverMobile.Text);
                dic.Add("province", provinceCitySelectorControl1.comboBoxProvince.Text);
                dic.Add("city", provinceCitySelectorControl1.comboBoxCity.Text);
                dic.Add("district", provinceCitySelectorControl1.comboBoxDistrict.Text);
                dic.Add("remark", this.visualStateTextBoxRemark.Text);
                // SkuIDValue is empty when the item has no sale-prop model or no combination
                // matched. It is sent as an empty string, never as null.
                if (null == SkuIDValue)
                {
                    SkuIDValue = string.Empty;
                }
                dic.Add("skuid", SkuIDValue);
                // The trade-id box's text goes out as "tid", holding the order Tid prefilled by
                // the order callback or whatever the user typed.
                if (null != this.visualStateTextBoxTBId)
                {
                    dic.Add("tid", this.visualStateTextBoxTBId.Text);
                }
                #region 加入卡券
                // A coupon code is added only when the trimmed text is non-empty, so the key is
                // absent otherwise.
                if (!"".Equals(this.viewCouponControl.txtCouponCode.Text.Trim()))
                {
                    dic.Add("couponcode", this.viewCouponControl.txtCouponCode.Text.Trim());
                }
                #endregion
                // Execute raises the execute, executed and exception events handled in the
                // TRADE/TRADEADD region, which disable the dialog and report the outcome.
                BusinessEngine.Default.Execute("TRADE", "TRADEADD", dic, this);

                // The coupon inputs are cleared right after dispatch, whatever the outcome of the
                // request.
                viewCouponControl.txtCouponCode.Text = "";
                viewCouponControl.comboCouponCode.ItemsSource = null;
                #endregion
            }
        }


        /// <summary>
        /// 获取总金额文本
        /// </summary>
        private string CalcTotalMoney()
        {
            // Users at level 1 are priced at OutPrice, and all others at InPrice. Example: InPrice
            // 12.5, quantity 3 and post_fee 10 give 37.5 + 10 = 47.5 after the label.
            decimal intype = BusinessEngine.Default.CurrentContext.User.UserLevel.Equals(1) ? Convert.ToDecimal(_ShopItem.OutPrice) : Convert.ToDecimal(_ShopItem.InPrice);

            string totalMoneyString = "进价总额:";
            totalMoneyString += intype * Convert.ToInt32(this.numberPickerControlNum.Value) + post_fee;
            // A selected coupon of type 4 only appends a note with its code and face value. The
            // figure before the note is not reduced.
            if (null != this.viewCouponControl.comboCouponCode.SelectedValue)
            {
                // SelectedItem is cast to CurCouponItem because TypeInt, CouponCode and Amount
                // live there, not on SelectedValue.
                ViewCouponControl.CurCouponItem temp = this.viewCouponControl.comboCouponCode.SelectedItem as ViewCouponControl.CurCouponItem;
                if (4 == temp.TypeInt)
                {
                    totalMoneyString += ";已使用卡券[" + temp.CouponCode + "]，面值" + temp.Amount + "元，还需支付";
                }
            }
            return totalMoneyString;
        }


        /// <summary>
        /// Resets the inputs only. _ShopItem, post_fee, the sale-prop combos and the district combo
        /// are left as they are. Setting the postage index to 0 runs
        /// comboBoxPostWay_SelectionChanged, which can reload post_fee from Express_Fee.
        /// </summary>
        private void visualStateButtonReset_Click(object sender, RoutedEventArgs e)
        {
            //重置商品数量为1
            this.comboBoxPostWay.SelectedIndex = 0;
            this.numberPickerControlNum.Value = 1;
            //重置买家信息
            this.visualStateTextBoxWangWang.Clear();
            this.visualStateTextBoxQQ.Clear();
            //重置收货人信息
            this.visualStateTextBoxReceiverName.Clear();
            this.visualStateTextBoxReceiverMobile.Clear();
            this.provinceCitySelectorControl1.comboBoxProvince.SelectedIndex = 0;
            this.provinceCitySelectorControl1.comboBoxCity.SelectedIndex = 0;
            this.visualStateTextBoxReceiverAddress.Clear();
            //重置其他
            this.visualStateTextBoxRemark.Clear();
        }

        /// <summary>
        /// DragMove lets the window be moved by dragging anywhere on it. WPF requires the left
        /// mouse button to be down when it is called, which this handler guarantees.
        /// </summary>
        private void TradeAddTaoBaoDialog_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        /// <summary>
        /// Updates the postage text and post_fee for the chosen index, but only after a search has
        /// set _ShopItem.
        /// </summary>
        private void comboBoxPostWay_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (null != _ShopItem)
            {
                // Indexes 0, 1 and 2 map to Express_Fee, Ems_Fee and Post_Fee, so the mapping
                // depends on the order of the filtered PostWay list. In the fallback list that
                // holds only ID 4, index 0 also takes the Express_Fee branch. An empty fee
                // leaves post_fee unchanged, and a non-numeric fee makes decimal.Parse throw.
                if (0 == this.comboBoxPostWay.SelectedIndex)
                {
                    if (_ShopItem.Express_Fee != "")
                    {
                        this.textBlockPostInfo.Text = "快递邮费:" + _ShopItem.Express_Fee + "(请颖子自己确认邮费账户余额)";
                        post_fee = decimal.Parse(_ShopItem.Express_Fee);
                    }
                }
                else if (1 == this.comboBoxPostWay.SelectedIndex)
                {
                    if (_ShopItem.Ems_Fee != "")
                    {
                        this.textBlockPostInfo.Text = "EMS邮费:" + _ShopItem.Ems_Fee + "(请颖子自己确认邮费账户余额)";
                        post_fee = decimal.Parse(_ShopItem.Ems_Fee);
                    }
                }
                else if (2 == this.comboBoxPostWay.SelectedIndex)
                {
                    if (_ShopItem.Post_Fee != "")
                    {
                        this.textBlockPostInfo.Text = "平邮邮费:" + _ShopItem.Post_Fee + "(请颖子自己确认邮费账户余额)";
                        post_fee = decimal.Parse(_ShopItem.Post_Fee);
                    }
                }
                else if (-1 == this.comboBoxPostWay.SelectedIndex)
                    this.textBlockPostInfo.Text = "";
                // Runs for every selection with an item loaded. For express items the search
                // handler sets postWay again right after selecting index 0.
                postWay = 4;
            }
        }

        /// <summary>
        /// Passes the item's PostFee as the template id, the current quantity and the seller's
        /// province plus city. On OK the template's fee and post type replace post_fee and postWay,
        /// which confirm and CalcTotalMoney then use.
        /// </summary>
        private void visualStateButtonViewTemplate_Click(object sender, RoutedEventArgs e)
        {
            TemplateSelectedDialog dialog = new TemplateSelectedDialog();
            dialog.TemplateID = _ShopItem.PostFee;
            dialog.Num = (int)this.numberPickerControlNum.Value;
            dialog.visualStateTextBoxSellerAddr.Text = _ShopItem.Province + _ShopItem.City;
            if (dialog.ShowDialog(Window.GetWindow(this)).GetValueOrDefault(false))
            {
                // The info line shows the template fee followed by the template dialog's own
                // description text.
                this.textBlockPostInfo.Text = "独立邮费:" + dialog.Post_fee + dialog.Postinfo;
                post_fee = dialog.Post_fee;
                postWay = dialog.Posttype;
            }
        }
        /// <summary>
        /// This and the following empty handlers do nothing, so typing in those boxes changes no
        /// state here.
        /// </summary>
        private void RegistInformation_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void visualStateTextBoxInPrice_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void visualStateTextBoxNum_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void visualStateTextBoxPostFee_TextChanged(object sender, TextChangedEventArgs e)
        {


        }

        private void visualStateTextBoxWangWang_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void visualStateTextBoxQQ_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// ReadyToUpdate takes its value from whichever of the item-id, receiver name, mobile or
        /// address boxes changed last. It is true when that box is non-empty.
        /// </summary>
        private void visualStateTextBoxReceiverName_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.ReadyToUpdate = !string.IsNullOrEmpty(this.visualStateTextBoxReceiverName.Text);
        }


        private void visualStateTextBoxReceiverMobile_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.ReadyToUpdate = !string.IsNullOrEmpty(this.visualStateTextBoxReceiverMobile.Text);
        }

        private void visualStateTextBoxReceiverState_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void visualStateTextBoxReceiverCity_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void visualStateTextBoxReceiverAddress_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.ReadyToUpdate = !string.IsNullOrEmpty(this.visualStateTextBoxReceiverAddress.Text);
        }

        private void visualStateTextBoxTid_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void visualStateTextBoxRemark_TextChanged(object sender, TextChangedEventArgs e)
        {

        }
        private void visualStateTextBoxPayPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// The postage list leaves out ID 4, and its starting index is postWay, which is 0 unless
        /// changed earlier. The WangWang box is prefilled with the current user's TaobaoName, which
        /// satisfies the contact check.
        /// </summary>
        private void dialogInnerFrameControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.comboBoxPostWay.ItemsSource = StaticFieldsFactory.TradeItemInfoInstance.PostWay.Where(pw => pw.ID != 4);
            this.comboBoxPostWay.SelectedIndex = postWay;

            this.visualStateTextBoxWangWang.Text = BusinessEngine.Default.CurrentContext.User.TaobaoName;
        }

        /// <summary>
        /// Sends the typed item id with flag 1 to SHOP/QUERY. The result arrives in the SHOP_QUERY
        /// handlers below, which fill _ShopItem.
        /// </summary>
        private void visualStateButtonSearchByWareId_Click(object sender, RoutedEventArgs e)
        {
            var args = new Dictionary<string, object>();
            args.Add("id", this.visualStateTextBoxItemId.Text);
            args.Add("flag", 1);
            BusinessEngine.Default.Execute("SHOP", "QUERY", args, this);
        }
        #region BusinessExecutor

        #region 查询按钮
        /// <summary>
        /// Module events arrive off the UI thread, so work is queued on the Dispatcher. The
        /// CurrentExecutor check skips events from requests this dialog did not start.
        /// </summary>
        [BusinessEventHandler("SHOP", "QUERY", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SHOP_QUERY_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    FennonexMessageBoxBig msgBox = new FennonexMessageBoxBig();
                    msgBox.Title = "错误提示信息";
                    msgBox.Message = string.Format("商品手工搜索订单时发生错误，如果确定订单存在，请再进行商品搜索{0}", arg.TraceException.Message);
                    // The dialog is re-enabled and the spinner closed once the message box
                    // returns.
                    msgBox.ShowDialog(Window.GetWindow(this));
                    this.IsEnabled = true;
                    this.progressCycle.Close();

                }

            }), sender, args);
        }

        /// <summary>
        /// On success the item state is rebuilt. Otherwise the module's "mesg" result is shown, or
        /// a default text if it is missing.
        /// </summary>
        [BusinessEventHandler("SHOP", "QUERY", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SHOP_QUERY_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCEED))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        // The new item replaces any earlier one, and the grid is rebound to a
                        // one-element collection holding it.
                        _ShopItem = ShopItem.ConvertQueryResponse(arg.Results);
                        // Clears the previous item's SKU, so a stale id is not submitted if no
                        // combination matches the new item.
                        SkuIDValue = string.Empty;
                        this.dataGridShopItemList.ItemsSource = new ObservableCollection<ShopItem> { _ShopItem };
                        this.textBlockPostInfo.Text = "";
                        // Starts from the default layout of combo visible and template button
                        // hidden. The PostType 2 branch swaps them.
                        this.comboBoxPostWay.Visibility = System.Windows.Visibility.Visible;
                        this.visualStateButtonViewTemplate.Visibility = System.Windows.Visibility.Collapsed;

                        // PostType 1 is express with a per-way fee, 2 is template-based postage,
                        // and anything else gets the list holding only PostWay ID 4.
                        if (_ShopItem.PostType == 1)
                        {
                            //快递
                            this.comboBoxPostWay.ItemsSource = StaticFieldsFactory.TradeItemInfoInstance.PostWay.Where(pw => pw.ID != 4);
                            // Setting the index runs comboBoxPostWay_SelectionChanged at once. The
                            // next lines then set postWay to the selected PostWay ID and post_fee
                            // to Express_Fee.
                            this.comboBoxPostWay.SelectedIndex = 0;
                            this.textBlockPostInfo.Text = "快递邮费:" + _ShopItem.Express_Fee;
                            postWay = int.Parse(this.comboBoxPostWay.SelectedValue.ToString());
                            post_fee = decimal.Parse(_ShopItem.Express_Fee);
                        }
                        else if (_ShopItem.PostType == 2)
                        {
                            //独立邮费
                            this.comboBoxPostWay.Visibility = System.Windows.Visibility.Collapsed;
                            // post_fee is reset on this path. It stays 0 until a template is
                            // chosen.
                            post_fee = 0;
                            this.visualStateButtonViewTemplate.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            // With only the ID 4 entry listed, confirm still sends posttype 4 for
                            // these items, whatever the combo holds.
                            this.comboBoxPostWay.ItemsSource = StaticFieldsFactory.TradeItemInfoInstance.PostWay.Where(pw => pw.ID == 4);
                            this.comboBoxPostWay.SelectedIndex = 0;
                        }
                        // Finds sale-prop models whose TOPClassID equals the item's TbCid as an
                        // integer. GetValueOrDefault(0, null) then takes the first match or null.
                        var tempShopItemSalePropInstance = from c in StaticFieldsFactory.ShopItemSalePropInstance where c.TOPClassID == Convert.ToInt32(_ShopItem.TbCid) select c;

                        ShopItemSalePropModel shopItemSalePropInstance = SkuSalePropInstance = tempShopItemSalePropInstance.GetValueOrDefault(0, null);

                        if (null != shopItemSalePropInstance)
                        {
                            string[] str = null;


                            List<string> listSkuPropOne = new List<string>();
                            List<string> listSkuPropTwo = new List<string>();
                            List<string> listSkuPropThree = new List<string>();
                            // SkuDataList is kept for RefreshItem, which looks up the price and
                            // stock of the resolved SKU in it.
                            var tempSkuItem = SkuDataList = _ShopItem.SkuList;
                            // SKUs are visited cheapest first, so each combo lists its values in
                            // the order they first appear by price, and SkuInfoMes follows the
                            // same order.
                            var orderItes = from ste in tempSkuItem orderby ste.SkuInprice ascending select ste;

                            var enumOrderItes = orderItes.Select(a=>a).AsEnumerable();
                            SkuInfoMes = new List<SkuListInfoMessage>();
                            //遍历商品，获取每个商品唯一销售属性列表
                            foreach (var skuItem in enumOrderItes)
                            {
                                string propOnes = string.Empty, propTwos = string.Empty, propThrees = string.Empty;
                                // Each ';' part is matched to a level by a substring test on the
                                // level's prop id. Its fourth ':' field is taken as the value, so
                                // "x:y:z:Red" yields "Red". One part can fill more than one level
                                // if it contains several ids.
                                str = skuItem.SkuPropnames.Split(';');
                                foreach (string item in str)
                                {
                                    //一级属性
                                    if (string.Empty != shopItemSalePropInstance.PropOneID)
                                    {
                                        if (item.Contains(shopItemSalePropInstance.PropOneID))
                                        {

                                            string[] tempProps = item.Split(':');
                                            propOnes = tempProps[3];
                                            if (!listSkuPropOne.Contains(tempProps[3]))
                                            {
                                                listSkuPropOne.Add(tempProps[3]);
                                            }
                                        }
                                    }
                                    //二级属性
                                    if (string.Empty != shopItemSalePropInstance.PropTwoID)
                                    {
                                        if (item.Contains(shopItemSalePropInstance.PropTwoID))
                                        {
                                            string[] tempProps = item.Split(':');
                                            propTwos = tempProps[3];
                                            if (!listSkuPropTwo.Contains(tempProps[3]))
                                            {
                                                listSkuPropTwo.Add(tempProps[3]);
                                            }
                                        }
                                    }
                                    //三级属性
                                    if (string.Empty != shopItemSalePropInstance.PropThreeID)
                                    {
                                        if (item.Contains(shopItemSalePropInstance.PropThreeID))
                                        {
                                            string[] tempProps = item.Split(':');
                                            propThrees = tempProps[3];
                                            if (!listSkuPropThree.Contains(tempProps[3]))
                                            {
                                                listSkuPropThree.Add(tempProps[3]);
                                            }
                                        }
                                    }
                                }
                                // One entry per SKU records the values found at each level, with
                                // empty strings for levels it lacks. RefreshItem compares these
                                // against the combo selections.
                                var skuInfoMes = new SkuListInfoMessage(skuItem.Sku_id, propOnes, propTwos, propThrees);
                                // The list is rebuilt for every search. RefreshItem stops at the
                                // first entry that matches.
                                if (SkuInfoMes == null)
                                {
                                    SkuInfoMes = new List<SkuListInfoMessage>();
                                }
                                SkuInfoMes.Add(skuInfoMes);
                            }

                            //重新设置属性值
                            if (string.Empty != shopItemSalePropInstance.PropOneID)
                            {
                                this.visualStateLabelSalePropOne.Content = shopItemSalePropInstance.PropOneName + "：";
                                this.visualStateLabelSalePropOne.Visibility = System.Windows.Visibility.Visible;
                                this.comboBoxSalePropOne.Visibility = System.Windows.Visibility.Visible;

                                this.comboBoxSalePropOne.ItemsSource = listSkuPropOne;
                                this.comboBoxSalePropOne.SelectedIndex = 0;
                            }
                            else
                            {
                                this.visualStateLabelSalePropOne.Visibility = System.Windows.Visibility.Collapsed;
                                this.comboBoxSalePropOne.Visibility = System.Windows.Visibility.Collapsed;
                            }

                            if (string.Empty != shopItemSalePropInstance.PropTwoID)
                            {
                                this.visualStateLabelSalePropTwo.Content = shopItemSalePropInstance.PropTwoName + "：";
                                this.visualStateLabelSalePropTwo.Visibility = System.Windows.Visibility.Visible;
                                this.comboBoxSalePropTwo.Visibility = System.Windows.Visibility.Visible;

                                this.comboBoxSalePropTwo.ItemsSource = listSkuPropTwo;
                                this.comboBoxSalePropTwo.SelectedIndex = 0;
                            }
                            else
                            {
                                this.visualStateLabelSalePropTwo.Visibility = System.Windows.Visibility.Collapsed;
                                this.comboBoxSalePropTwo.Visibility = System.Windows.Visibility.Collapsed;
                            }
                            if (string.Empty != shopItemSalePropInstance.PropThreeID)
                            {
                                this.visualStateLabelSalePropThree.Content = shopItemSalePropInstance.PropThreeName + "：";
                                this.visualStateLabelSalePropThree.Visibility = System.Windows.Visibility.Visible;
                                this.comboBoxSalePropThree.Visibility = System.Windows.Visibility.Visible;

                                this.comboBoxSalePropThree.ItemsSource = listSkuPropThree;
                                this.comboBoxSalePropThree.SelectedIndex = 0;
                            }
                            else
                            {
                                this.visualStateLabelSalePropThree.Visibility = System.Windows.Visibility.Collapsed;
                                this.comboBoxSalePropThree.Visibility = System.Windows.Visibility.Collapsed;
                            }
                        }
                        else
                        {
                            // Without a sale-prop model every level is hidden. RefreshItem then
                            // adds no text and SkuIDValue stays empty.
                            this.visualStateLabelSalePropOne.Visibility = System.Windows.Visibility.Collapsed;
                            this.comboBoxSalePropOne.Visibility = System.Windows.Visibility.Collapsed;

                            this.visualStateLabelSalePropTwo.Visibility = System.Windows.Visibility.Collapsed;
                            this.comboBoxSalePropTwo.Visibility = System.Windows.Visibility.Collapsed;

                            this.visualStateLabelSalePropThree.Visibility = System.Windows.Visibility.Collapsed;
                            this.comboBoxSalePropThree.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                    // These lines sit outside the CurrentExecutor check, so they run for every
                    // successful SHOP/QUERY that reaches this dialog.
                    this.IsEnabled = true;
                    this.progressCycle.Close();
                }), sender, args);
            }
            else
            {
                // The failure path re-enables the dialog and hands the spinner to showMsg.
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        helper.showMsg("友情提示", string.Format("商品手工搜索订单时发生错误，如果确定订单存在，请再进行商品搜索{0}",
                            arg.Results.GetValueOrDefault("mesg", "未知")), this.progressCycle);
                        this.IsEnabled = true;
                    }
                }), sender, args);
            }
        }

        /// <summary>
        /// Disables the dialog and shows the spinner while this dialog's own search runs.
        /// </summary>
        [BusinessEventHandler("SHOP", "QUERY", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SHOP_QUERY_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    this.progressCycle.Show();
                }
            }), sender, args);
        }
        #endregion

        #region 添加按钮
        /// <summary>
        /// Exceptions during submit show the exception message and re-enable the dialog.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADEADD", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADEADD_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    helper.showMsg("友情提示", string.Format("交易提交时发生错误：{0}", arg.TraceException.Message), this.progressCycle);
                    this.IsEnabled = true;
                }
            }), sender, args);
        }

        /// <summary>
        /// On success a confirmation box is shown, then a second box if the module returned a
        /// non-empty "ordermsg". The dialog stays open afterwards.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADEADD", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADEADD_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCEED))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        FennonexMessageBox msgBox = new FennonexMessageBox();
                        msgBox.Title = "友情提示";
                        msgBox.ImgAddr = @"\CommonRes\Images\Png\success.png";
                        msgBox.Message = "您的交易已经提交！谢谢您的使用！";
                        msgBox.ShowDialog(Window.GetWindow(this)).GetValueOrDefault(false);
                        string orderMsg = arg.Results.GetValueOrDefault("ordermsg", "").ToString();
                        if (!string.IsNullOrEmpty(orderMsg))
                        {
                            //如果提示信息不为空，则弹出新的提示
                            FennonexMessageBox orderMsgBox = new FennonexMessageBox();
                            orderMsgBox.Title = "友情提示";
                            orderMsgBox.ImgAddr = @"\CommonRes\Images\Png\success.png";
                            orderMsgBox.Message = orderMsg;
                            orderMsgBox.ShowDialog(Window.GetWindow(this)).GetValueOrDefault(false);
                        }
                    }
                    // Like the search handler, these lines run outside the CurrentExecutor check.
                    this.IsEnabled = true;
                    this.progressCycle.Close();
                }), sender, args);

            }
            else
            {
                // The failure text comes from the "desp" result, read with the indexer rather than
                // GetValueOrDefault.
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        helper.showMsg("友情提示", string.Format("交易提交时发生错误：{0}",
                            arg.Results["desp"]), this.progressCycle);
                        this.IsEnabled = true;
                    }
                }), sender, args);
            }
        }

        /// <summary>
        /// Blocks further input and shows the spinner while this dialog's submit runs.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADEADD", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADEADD_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    this.progressCycle.Show();
                }
            }), sender, args);
        }
        #endregion

        /// <summary>
        /// Detaches this dialog from BusinessEngine, reversing the constructor's AutoAttachHandler.
        /// </summary>
        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }
        #endregion

        #region 自定义事件
        #region 基本销售属性事件
        /// <summary>
        /// All three sale-prop combos share RefreshItem, which rebuilds the selection from every
        /// visible combo.
        /// </summary>
        private void comboBoxSalePropOne_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshItem();
        }

        private void comboBoxSalePropTwo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshItem();
        }

        private void comboBoxSalePropThree_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshItem();
        }

        /// <summary>
        /// The first lines leave all three values and SelectedSaleProp empty. Each visible combo
        /// with a selection then adds its value. Example: Red and L chosen with level three hidden
        /// match an entry holding ("Red", "L", ""). The comparison uses untrimmed values, and with
        /// no match SkuIDValue keeps its earlier value.
        /// </summary>
        private void RefreshItem()
        {
            string str = string.Empty, skupropThree = string.Empty, skupropTwo = string.Empty;
            skupropThree = str;
            skupropTwo = str;
            str = skupropThree;
            SelectedSaleProp = str;
            if (this.comboBoxSalePropOne.Visibility == System.Windows.Visibility.Visible)
            {
                if (null != this.comboBoxSalePropOne.SelectedValue)
                {
                    str = this.comboBoxSalePropOne.SelectedValue.ToString();
                    SelectedSaleProp += this.visualStateLabelSalePropOne.Content.ToString().Trim() + str.Trim() + " ";
                }
            }

            if (this.comboBoxSalePropTwo.Visibility == System.Windows.Visibility.Visible)
            {
                if (null != this.comboBoxSalePropTwo.SelectedValue)
                {
                    skupropTwo = this.comboBoxSalePropTwo.SelectedValue.ToString();
                    SelectedSaleProp += this.visualStateLabelSalePropTwo.Content.ToString().Trim() + skupropTwo.Trim() + " ";
                }
            }

            if (this.comboBoxSalePropThree.Visibility == System.Windows.Visibility.Visible)
            {
                if (null != this.comboBoxSalePropThree.SelectedValue)
                {
                    skupropThree = this.comboBoxSalePropThree.SelectedValue.ToString();
                    SelectedSaleProp += this.visualStateLabelSalePropThree.Content.ToString().Trim() + skupropThree.Trim();
                }
            }
            foreach (var item in SkuInfoMes)
            {
                if (str == item.PropOneValue && skupropTwo == item.PropTwoValue && skupropThree == item.PropThreeValue)
                {
                    SkuIDValue = item.SkuID;
                    break;
                }
            }
            // The matching SKU's price and stock go into _ShopItem and the grid is rebound.
            // CalcTotalMoney uses that InPrice for users not at level 1.
            foreach (var item in SkuDataList)
            {
                if (SkuIDValue == item.Sku_id)
                {
                    _ShopItem.InPrice = item.SkuInprice;
                    _ShopItem.Num = item.SkuNum;
                    this.dataGridShopItemList.ItemsSource = new ObservableCollection<ShopItem> { _ShopItem };
                    break;
                }
            }
        }
        #endregion
        #endregion
        #region 淘宝订单相关属性
        /// <summary>
        /// 得到所在省份
        /// </summary>
        public string Province { get; set; }

        /// <summary>
        /// 得到所在城市
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// 得到所在地区
        /// </summary>
        public string District { get; set; }

        #endregion

        /// <summary>
        /// An item-id box that is not empty sets ReadyToUpdate to true.
        /// </summary>
        private void visualStateTextBoxItemId_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.ReadyToUpdate = !string.IsNullOrEmpty(this.visualStateTextBoxItemId.Text);
        }

        /// <summary>
        /// Defaults to false. The change callback reads the new bool, but this class takes no
        /// action on it.
        /// </summary>
        public static readonly DependencyProperty ReadyToUpdateProperty =
            DependencyProperty.Register("ReadyToUpdate", typeof(bool), typeof(TradeAddTaoBaoDialog),
                new PropertyMetadata(false, (obj, args) =>
                {
                    if (obj is TradeAddTaoBaoDialog)
                    {
                        TradeAddTaoBaoDialog instance = obj as TradeAddTaoBaoDialog;
                        if (null != args.NewValue && (args.NewValue is bool))
                        {
                            bool ReadyToUpdate = (bool)args.NewValue;

                        }
                    }
                }));

        /// <summary>
        /// Typed wrapper over ReadyToUpdateProperty, written by the text-changed handlers above.
        /// </summary>
        public bool ReadyToUpdate
        {
            get { return (bool)GetValue(ReadyToUpdateProperty); }
            set { SetValue(ReadyToUpdateProperty, value); }
        }

    }
}
