/*
 * Shows one ware in a dialog and lets the user either place an order for it or publish it as an
 * item to the Taobao platform. On load, the window sends a query through the shared business
 * engine and passes itself as executor. The three attributed handlers react only when the engine
 * reports that executor, and they marshal onto the UI thread to fill the view. The stored response
 * is then read by every button: the trade button builds the order dialog, and the add button
 * builds an API item and may apply a markup. Before a template-shipped order, the user must open
 * the freight template viewer so that a fee and post type are stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using cn.fennonex.desktop.fenxiao.service;
using cn.fennonex.desktop.fenxiao.common;
using FennoNex.Material.ServiceDataContract.Wares;
using System.Collections.ObjectModel;
using Top.Api.Domain;
using cn.fennonex.desktop.fenxiao.common.tbapihelper;
using cn.fennonex.desktop.fenxiao.service.business;
using Top.Api.Request;
using FennoNex.Material.DomainModule.Wares;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// ShopItemInformationDialog.xaml 的交互逻辑
    /// </summary>
    public partial class ShopItemInformationDialog : System.Windows.Window, cn.fennonex.desktop.fenxiao.service.business.IBusinessEventHandler
    {
        /// <summary>
        /// 默认SKU的ID
        /// </summary>
        private string skuId;
        /// <summary>
        /// 宝贝ID
        /// </summary>
        public string ShopItemWId { set; get; }
        /// <summary>
        /// Trimmed and passed to the order dialog as its sale property when not empty; nothing in
        /// this class assigns it.
        /// </summary>
        public string SelectedSaleProp { set; get; }
        /// <summary>
        /// 查询结果
        /// </summary>
        private QueryWaresByIdResponse response = null;
        /// <summary>
        /// Label for the post type picked in the freight template viewer, shown as the shipping
        /// type for template-shipped wares.
        /// </summary>
        private string tempCheckType;
        /// <summary>
        /// Post type returned by the freight template viewer; 0 means the viewer was never
        /// confirmed, and the trade button refuses to continue for ship type 2 in that case.
        /// </summary>
        private int tempPostType = 0;
        #region 属性
        /// <summary>
        /// Shows message boxes; most calls also pass progressCycle along.
        /// </summary>
        private GlobalHelper helper = new GlobalHelper();

        /// <summary>
        /// 图片控制类
        /// </summary>
        private System.Windows.Media.ImageSourceConverter _InnerImageSourceConverter = null;
        #endregion
        /// <summary>
        /// Holds the Taobao session dialog from the last publish attempt; setVal reads its visitor
        /// id and session, so it must be shown and confirmed before setVal runs.
        /// </summary>
        private RequestTaoBaoSessionDialog _Template_Dialog;
        /// <summary>
        /// Creates the image converter before InitializeComponent and registers the handlers before
        /// the window loads, so the query sent from window_Loaded has listeners.
        /// </summary>
        public ShopItemInformationDialog()
        {
            _Template_Dialog = null;

            this._InnerImageSourceConverter = new System.Windows.Media.ImageSourceConverter();
            this.InitializeComponent();
           
            // Registers this window's attributed handlers with the engine; window_Closing undoes
            // this.
            BusinessEngine.Default.AutoAttachHandler(this);
            // Changing the quantity calls NumberPickerControl_Click.
            this.numberPickerControl.NumChangedClickEvent += new cn.fennonex.desktop.fenxiao.ui.control.NumberPickerControl.NumChangedClick(NumberPickerControl_Click);

        }
        /// <summary>
        /// Markup value entered in the SKU markup dialog, either a fraction or an absolute amount
        /// depending on sign.
        /// </summary>
        double inprice = 0;
        /// <summary>
        /// Markup mode from the markup dialog: 1 multiplies, and any other value adds.
        /// </summary>
        int sign = 0;
        /// <summary>
        /// For template shipping (ship type 2), the fee depends on the quantity sent to the
        /// template viewer, so a quantity change clears the fee and forces a new lookup.
        /// </summary>
        private void NumberPickerControl_Click()
        {
            if (response.WaresInfo.ShipType == 2)
            {
                this.visualStateTextBoxPostFee.Text = "";
            }
        }

        /// <summary>
        /// Closes the window when the inner frame control raises its close event.
        /// </summary>
        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Setting ReturnValue to false stops the description browser from showing its own context
        /// menu.
        /// </summary>
        private void webBrowserDesc_BrowserContextMenuShowing(object sender, System.Windows.Forms.HtmlElementEventArgs e)
        {
            e.ReturnValue = false;
            return;
        }

        /// <summary>
        /// Lets the user drag the window by pressing the left mouse button anywhere on it.
        /// </summary>
        private void window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        /// <summary>
        /// Error path of the ware query: on the UI thread, it reports the exception message and
        /// re-enables the window that the start handler disabled.
        /// </summary>
        [cn.fennonex.desktop.fenxiao.service.business.BusinessEventHandler("SHOP", "QUERY", typeof(cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SHOP_QUERY_ExceptionHandler(Object sender, cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionEventArgs args)
        {
            // The engine may raise this off the UI thread, so BeginInvoke runs the body on the
            // dispatcher; sender and args become the delegate's o and arg.
            this.Dispatcher.BeginInvoke(new cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionDelegate((o, arg) =>
            {
                // Every window attached to the engine gets this event, so only the executor that
                // started the query reacts.
                if (args.CurrentExecutor == this)
                {
                    helper.showMsg("索取客服帮助", "系统业务处理出现异常：" + arg.TraceException.Message, progressCycle);
                    this.IsEnabled = true;
                }
            }), new Object[] { sender, args });
        }
        /// <summary>
        /// Success path of the ware query: stores the response that all other handlers depend on,
        /// and then fills the view or closes the window.
        /// </summary>
        [cn.fennonex.desktop.fenxiao.service.business.BusinessEventHandler("SHOP", "QUERY", typeof(cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SHOP_QUERY_ExecutedHandler(Object sender, cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedDelegate((o, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    // The result is looked up under the key "response"; every later button handler
                    // reads this field.
                    response = arg.Results["response"] as QueryWaresByIdResponse;
                    // A null WaresInfo means no ware was returned for the id, so the window tells
                    // the user and closes instead of showing empty fields.
                    if (response.WaresInfo != null)
                    {
                        LeftView(response);
                    }
                    else
                    {
                        helper.showMsg("该商品已被删除", "该商品已被删除");
                        progressCycle.Close();
                        this.Close();
                        return;
                    }
                    // The window is re-enabled only after LeftView has filled the controls.
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), new Object[] { sender, args });
        }
       

        /// <summary>
        /// Start of the ware query: disables the window and shows the progress indicator until the
        /// executed or exception handler runs.
        /// </summary>
        [cn.fennonex.desktop.fenxiao.service.business.BusinessEventHandler("SHOP", "QUERY", typeof(cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SHOP_QUERY_ExecuteHandler(Object sender, cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteDelegate((o, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    progressCycle.Show();
                }
            }), new Object[] { sender, args });
        }
        /// <summary>
        /// Detaches on closing so the engine stops calling handlers on a window that is gone.
        /// </summary>
        private void window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.DeatchHandlers();
        }

        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        /// <summary>
        /// Publishes the ware as a Taobao item. Checks run in order: a bound Taobao name, a
        /// confirmed session whose nick matches it, a category, and stock. The item is then built,
        /// an optional SKU markup is applied, and it is sent through the template-based or the
        /// plain add path by ship type. Each failed check shows a message and returns.
        /// </summary>
        private void visualStateButtonAddToTOP_Click(object sender, RoutedEventArgs e)
        {
            // Without a Taobao name on the current user there is nothing to compare the session
            // nick against, so publishing stops here.
            if (string.IsNullOrEmpty(BusinessEngine.Default.CurrentContext.User.TaobaoName))
            {
                helper.showMsg(StringHelper.Get(660), StringHelper.Get(670), progressCycle);
                return;
            }
            // A new session dialog is made on each attempt, so setVal later reads this attempt's
            // visitor id and session.
            _Template_Dialog = new RequestTaoBaoSessionDialog();
            if (_Template_Dialog.ShowDialog(Window.GetWindow(this), false, false) == true)
            {

                // Stops a session opened under a different Taobao account from publishing on
                // behalf of the logged-in user.
                if (_Template_Dialog.Top_VisitorNick != BusinessEngine.Default.CurrentContext.User.TaobaoName)
                {
                    helper.showMsg(StringHelper.Get(680), StringHelper.Get(690), progressCycle);
                    return;
                }
                if (string.IsNullOrEmpty(response.WaresInfo.TaobaoCategory))
                {
                    //请选择对应类目
                    helper.showMsg(StringHelper.Get(700), StringHelper.Get(710), progressCycle);
                    return;
                }
                // An empty description is replaced with a default text from StringHelper; the rest
                // of the method then never sees it empty.
                if (string.IsNullOrEmpty(response.WaresInfo.Description))
                {
                    response.WaresInfo.Description = StringHelper.Get(720);
                }
                // Stock below 1, including 0 and negative values, blocks publishing.
                if (response.WaresInfo.Stock < 1)
                {
                    //对应库存为0不能添加
                    helper.showMsg(StringHelper.Get(730), StringHelper.Get(740), progressCycle);
                    return;
                }


                #region 将所有图片加入到描述

                string str = CheckForm.checkStr(response.WaresInfo.Description, 24999);
                str = CheckForm.GetImagePath(response.WaresInfo.Description, _Template_Dialog.Top_VisitorId, _Template_Dialog.Top_Session, response.WaresInfo.Title);
                #endregion
                // Topmost is turned off before the markup and result dialogs are opened from this
                // window.
                Topmost = false;
                #region 构造商品数据
                // setVal needs _Template_Dialog from above and the description default set just
                // before.
                Top.Api.Domain.Item item130 = setVal();

                // The markup dialog is offered only when the item has SKUs; items without SKUs
                // keep the price setVal gave them.
                if (item130.Skus != null && item130.Skus.Count > 0)
                { 
                	InportSetpriceDialog input130 = new InportSetpriceDialog("导入加价");
                	input130.Message = "您现在SKU系统默认是成本价}导入加价是根据成本价的价格加价的，如果系统默认是成本价，直接关闭。请注意导入的SKU加价效果图！";
                    input130.Title = "导入SKU加价！";
        			input130.label1.Content = "您填写的加价数字将会生成到宝贝明细！";
                	// Confirming the dialog applies the entered markup; isclose set on either
                	// branch means the user backed out, and nothing is published.
                	if (input130.ShowDialog(Window.GetWindow(this), false, false) == true)
                   {
                       if (input130.isclose == true)
                       {
                           return;
                       }
                       // InPrice is parsed as a double, so the markup dialog must return a numeric
                       // string.
                       inprice = double.Parse(input130.InPrice);
                       sign = input130.Sign;
                       // Each SKU price is changed in place. Example with sign 1 and inprice 0.1:
                       // price 100 becomes 100 + 100*0.1 = 110. With another sign and inprice 5,
                       // it becomes 105. Each result is rounded to two decimals.
                       foreach (Top.Api.Domain.Sku sku in item130.Skus)
                       { 
                		Top.Api.Domain.Sku Sku130 = sku;
                        if (sign == 1)
                        {
                            double dou = double.Parse(sku.Price) + double.Parse(sku.Price) * inprice;
                            dou = Math.Round(double.Parse(dou.ToString()), 2);
                            Sku130.Price = dou.ToString();
                        }
                        else
                        {
                            double dou = double.Parse(sku.Price) + inprice;
                            dou = Math.Round(double.Parse(dou.ToString()), 2);
                            Sku130.Price = dou.ToString();
                        }
			            }
                        //判断总价是否在每个价格中间否则取最小值。
                        Top.Api.Domain.Item Item130 = item130;
                        // The item price gets the same markup as the SKUs but is not rounded here.
                        double dou2 = sign == 1 ? double.Parse(item130.Price) + double.Parse(item130.Price) * inprice : double.Parse(item130.Price) + inprice;
                        Item130.Price = dou2.ToString();
                        //大于最大值，小于最小值。
                        if (double.Parse(item130.Price) < item130.Skus.Min(q => double.Parse(q.Price)) || double.Parse(item130.Price) > item130.Skus.Max(q => double.Parse(q.Price)))
                        {
                             // If the marked-up item price falls outside the SKU price range, it
                             // takes the lowest SKU price. Example: SKUs at 90 and 120 with an
                             // item price of 130 give 90.
                             item130.Price = item130.Skus.OrderBy(q => double.Parse(q.Price)).ToList()[0].Price;
                        }
                    }
					else
                    {
                        // When the dialog is not confirmed and not closed, publishing goes on with
                        // SKU prices only reformatted.
                        if (input130.isclose == true)
                        {
                            return;
                        }
                        // Formats each SKU price with two decimals and no markup, for example 12.5
                        // becomes "12.50".
                        foreach (Top.Api.Domain.Sku sku in item130.Skus)
                        {
                         Top.Api.Domain.Sku Sku130 = sku;
                        Sku130.Price = double.Parse(sku.Price).ToString("#0.00");
			            }
                    }
                   
                }
                #endregion
                #region 调用淘宝API添加商品
                // Ship type 2 means the ware uses a freight template, so the item is published
                // through the template check with the template details and city.
                if (response.WaresInfo.ShipType == 2)
                {
                    // A template with no detail rows cannot be published; the user is told and the
                    // method returns.
                    if (response.WaresInfo.TemplateWithDetails != null && response.WaresInfo.TemplateWithDetails.TemplateDetailList.Count > 0)
                    {
                        //模板实体 返回报错信息
                        string error;
                        // checkTemplate returns success and fills error on failure; the error text
                        // is appended to the failure message.
                        bool result = top_item_add.checkTemplate(response.WaresInfo.TemplateWithDetails, _Template_Dialog.Top_Session, response.WaresInfo.City, item130, 2, out error);
                        if (result)
                        {
                            //发布商品成功
                            helper.showMsg(StringHelper.Get(750), StringHelper.Get(760), progressCycle, true);
                        }
                        else
                        {
                            helper.showMsg(StringHelper.Get(770), StringHelper.Get(780) + error, progressCycle);
                        }
                    }
                    else
                    {
                        helper.showMsg(StringHelper.Get(790), StringHelper.Get(800), progressCycle);
                        return;
                    }
                }
                else
                {

                    string error;
                    // Other ship types go straight to Item_Add with the ship type; on failure,
                    // error is appended to the shown message.
                    bool isSend = top_item_add.Item_Add(item130, response.WaresInfo.ShipType, _Template_Dialog.Top_Session, out error);
                    if (isSend)
                    {
                        //发布商品成功
                        helper.showMsg(StringHelper.Get(810), StringHelper.Get(820), progressCycle, true);
                    }
                    else
                    {
                        helper.showMsg(StringHelper.Get(830), StringHelper.Get(840) + error, progressCycle);
                    }
                }
                #endregion
            }
        }
        /// <summary>
        /// 打开交易单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonTradeAdd_Click(object sender, RoutedEventArgs e)
        {
            // Opens the order dialog for the shown ware. It checks that a shipping fee is present,
            // copies the quantity, SKU choice, shipping mode and total price into the dialog, and
            // then shows it. For template shipping, the fee box is cleared by quantity or SKU
            // changes, so the template viewer must be run again first.
            if (response.WaresInfo.ShipType == 1)
            {
                if (string.IsNullOrEmpty(visualStateTextBoxPostFee.Text))
                {
                    helper.showMsg(StringHelper.Get(850), StringHelper.Get(860), progressCycle);
                    return;
                }
            }
            // For template shipping, the fee box may also hold a placeholder text from
            // StringHelper, which counts as no fee.
            if (response.WaresInfo.ShipType == 2)
            {
                if (string.IsNullOrEmpty(visualStateTextBoxPostFee.Text) || visualStateTextBoxPostFee.Text.Equals(StringHelper.Get(870)))
                {
                    helper.showMsg(StringHelper.Get(880), StringHelper.Get(890), progressCycle);
                    return;
                }
            }
            // The order dialog is filled through its public controls and properties before
            // ShowDialog.
            TradeAddDialog window = new TradeAddDialog();
            window.orderNum.Text = numberPickerControl.Value.ToString();
            window.visualStateTextBoxWareSid.Text = response.WaresInfo.WaresId;
            //1装载属性信息
            if (response.WaresInfo.WaresSkuList.Count > 0)
            {
                // The sale property text joins the chosen value of each SKU level that has values,
                // in the order first, second, third.
                string Propstr = "";
                if (response.WaresInfo.ParsedWaresSku.FirstSkuDetailList != null && response.WaresInfo.ParsedWaresSku.FirstSkuDetailList.Count > 0)
                {
                    // The label drops its last character, which removes the one-character suffix
                    // LeftView appends after the property name, and the selected value is then
                    // joined on.
                    Propstr = this.firstName.Content.ToString().Substring(0, this.firstName.Content.ToString().Length - 1) + StringHelper.Get(900) + firstSku.Text;
                }
                if (response.WaresInfo.ParsedWaresSku.SecondSkuDetailList != null && response.WaresInfo.ParsedWaresSku.SecondSkuDetailList.Count > 0)
                {
                    Propstr = Propstr + StringHelper.Get(910) + this.secondName.Content.ToString().Substring(0, this.secondName.Content.ToString().Length - 1) + StringHelper.Get(920) + secondSku.Text;
                }
                if (response.WaresInfo.ParsedWaresSku.ThirdSkuDetailList != null && response.WaresInfo.ParsedWaresSku.ThirdSkuDetailList.Count > 0)
                {
                    Propstr = Propstr + StringHelper.Get(930) + this.thridName.Content.ToString().Substring(0, this.thridName.Content.ToString().Length - 1) + StringHelper.Get(940) + thridSku.Text;
                }
                //生成属性字段。
                window.visualStateTextBoxSaleProp.Text = Propstr;
            }
            // The fee in the order dialog is whatever the fee box holds now.
            window.textBlockPostInfo.Text = visualStateTextBoxPostFee.Text;
            // Falls back to a StringHelper text when no SKU matched the current selection.
            window.skuId.Content = string.IsNullOrEmpty(skuId) ? StringHelper.Get(950) : skuId;
            // Shipping label: the combo text for ship type 1, the template viewer's label for type
            // 2, and a fixed StringHelper text otherwise.
            window.shipType.Content = response.WaresInfo.ShipType == 1 ?
                checkPost.Text : response.WaresInfo.ShipType == 2 ? tempCheckType : StringHelper.Get(960);
            if (response.WaresInfo.ShipType == 1)
            {
                // Maps the selected fee option's text to a shipping code: express 1, EMS 2,
                // surface mail 3, and anything else 0.
                switch (((checkPost.SelectedItem as ComboBoxItem).Content).ToString())
                {
                    case "快递": window.ShipType = 1;  break;
                    case "EMS": window.ShipType = 2; break;
                    case "平邮": window.ShipType = 3; break;
                    default: window.ShipType = 0; break;
                }
            }
            if (response.WaresInfo.ShipType == 2)
            {
                // tempPostType stays 0 until the template viewer is confirmed, so the order cannot
                // go on without a post type.
                if (tempPostType == 0)
                {
                    helper.showMsg(StringHelper.Get(970), StringHelper.Get(980), progressCycle);
                    return;
                }
                window.ShipType = tempPostType;
            }
            if (response.WaresInfo.ShipType == 3)
            {
                // Ship type 3 is always sent to the order dialog as code 4.
                window.ShipType = 4;
            }
            // User level 1 is charged the out price and other levels the in price. Example: price
            // 20, quantity 3 and fee 8 give 20*3 + 8 = 68. The fee box must parse as a double
            // here.
            if (BusinessEngine.Default.CurrentContext.User.UserLevel == 1)
            {
                window.orderPrice.Content = StringHelper.Get(990) + ((double.Parse(response.WaresInfo.OutPrice.ToString()) * numberPickerControl.Value) + double.Parse(visualStateTextBoxPostFee.Text));
            }
            else
            {
                window.orderPrice.Content = StringHelper.Get(1000) + ((double.Parse(response.WaresInfo.InPrice.ToString()) * numberPickerControl.Value) + double.Parse(visualStateTextBoxPostFee.Text));
            }
            if (!string.IsNullOrEmpty(SelectedSaleProp))
            {
                window.SaleProp = SelectedSaleProp.Trim();
            }
            else
            {

            }
            // Shown modally over the owning window; the result is not read.
            window.ShowDialog(Window.GetWindow(this), false, false);
        }

        /// <summary>
        /// The three sale property combos all call RefreshItem, which has an empty body.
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
        /// 查看淘宝运费模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void visualStateButtonViewTemplate_Click(object sender, RoutedEventArgs e)
        {
            // Opens the freight template viewer with the current quantity and the ware's template
            // id so that it can work out the fee for this order.
            TemplateSelectedDialog window = new TemplateSelectedDialog();
            window.Num = (int)numberPickerControl.Value;
            window.TemplateID = response.WaresInfo.ShipFee;
            string province = response.WaresInfo.Province;
            // For the four provinces matched by these StringHelper texts the address is the
            // province alone; otherwise the city is appended after a separator.
            if (StringHelper.Get(1010).Equals(province) || StringHelper.Get(1020).Equals(province) || StringHelper.Get(1030).Equals(province) || StringHelper.Get(1040).Equals(province))
            {

            }
            else
            {
                province = province + StringHelper.Get(1050) + response.WaresInfo.City;
            }
            window.visualStateTextBoxSellerAddr.Text = province;
            // Only a confirmed viewer updates the fee and the post type label and code; cancelling
            // keeps the previous values.
            if (window.ShowDialog(Window.GetWindow(this), false, false) == true)
            {
                this.visualStateTextBoxPostFee.Text = window.Post_fee.ToString();
                // Post type 1, 2 or any other value picks one of three StringHelper labels; the
                // raw code is kept in tempPostType for the trade button.
                tempCheckType = window.Posttype == 1 ? StringHelper.Get(1060) : window.Posttype == 2 ? StringHelper.Get(1070) : StringHelper.Get(1080);
                tempPostType = window.Posttype;
            }
        }

        private void RefreshItem()
        {
        }
        /// <summary>
        /// 构造商品数据
        /// </summary>
        /// <returns></returns>
        private Top.Api.Domain.Item setVal()
        {
            // Builds a Taobao API item from the stored response: the category, the property
            // strings and aliases are copied as they are.
            Top.Api.Domain.Item item = new Top.Api.Domain.Item();
            item.Cid = response.WaresInfo.TaobaoCategory;
            item.Props = response.WaresInfo.PropIdStrs;
            item.InputPids = response.WaresInfo.InputPropIdStrs;
            item.InputStr = response.WaresInfo.InputPropStrs;
            item.PropertyAlias = response.WaresInfo.InputPropAliasStrs;
            item.PropsName = response.WaresInfo.PropNameValueStrs;
            int titleNumber = 0;
            // The title is passed through CheckForm.checkStr with a limit of 60, which also gives
            // back a count; when that count is 54 or less, a StringHelper prefix is put in front.
            item.Title = CheckForm.checkStr(response.WaresInfo.Title, 60, out titleNumber);
            if (titleNumber <= 54)
            {
                item.Title = StringHelper.Get(1090) + item.Title;
            }
            // The description is cut with a limit of 24999, then run through GetImagePath with the
            // session's visitor id and session and the final title.
            item.Desc = CheckForm.checkStr(response.WaresInfo.Description, 24999);
            item.Desc = CheckForm.GetImagePath(item.Desc, _Template_Dialog.Top_VisitorId, _Template_Dialog.Top_Session, item.Title);
            // A description shorter than 5 characters gets a StringHelper text appended.
            if (item.Desc.Length < 5)
            {
                item.Desc = item.Desc + StringHelper.Get(1100);
            }
            // The base price is the out price rounded to two decimals, and it is the price the
            // markup in the add handler changes.
            item.Price = Math.Round(response.WaresInfo.OutPrice, 2).ToString();
            item.Location = new Top.Api.Domain.Location()
            {
                City = response.WaresInfo.City,
                State = response.WaresInfo.Province
            };
            // Quantity is the ware's full stock; the add handler has already refused stock below
            // 1.
            item.Num = response.WaresInfo.Stock;
            // Keeps the tail of the image URL from the last place where a StringHelper separator
            // appears.
            item.PicUrl = response.WaresInfo.ImageUrl.Substring(response.WaresInfo.ImageUrl.LastIndexOf(StringHelper.Get(1110)));
            item.OuterId = response.WaresInfo.WaresId;
            item.ExpressFee = response.WaresInfo.ExpressFee.ToString();
            item.EmsFee = response.WaresInfo.EmsFee.ToString();
            item.PostFee = response.WaresInfo.PostFee.ToString();
            //SKU价格表
            //商品价格表添加
            if (response.WaresInfo.WaresSkuList.Count > 0)
            {

                // One API SKU is made for each ware SKU, with its property id, stock and price
                // rounded to two decimals; Skus stays unset when the ware has none.
                List<Top.Api.Domain.Sku> skus = new List<Top.Api.Domain.Sku>();

                foreach (WaresSkuInfo wswssp in response.WaresInfo.WaresSkuList)
                {
                    Top.Api.Domain.Sku skupost = new Top.Api.Domain.Sku();
                    skupost.Properties = wswssp.SkuPropId;
                    // SkuStock goes through its string form so that it can be parsed as a long.
                    skupost.Quantity = long.Parse(wswssp.SkuStock.ToString());
                    skupost.Price = Math.Round(decimal.Parse(wswssp.SkuPrice.ToString()), 2).ToString();
                    skupost.OuterId = "";

                    skus.Add(skupost);

                }

                // The add handler checks this list to decide whether to offer the markup dialog.
                item.Skus = skus;
            }

            return item;
        }
        /// <summary>
        /// Fills the controls from the query result: text fields, the image, the description,
        /// contact buttons, shipping controls by ship type, and up to three SKU level pickers.
        /// </summary>
        private void LeftView(QueryWaresByIdResponse response)
        {
            //标题
            this.visualStateTextBoxId.Text = response.WaresInfo.WaresId;
            this.visualStateTextBoxTitle.Text = response.WaresInfo.Title;
            // A failed image conversion is caught so the rest of the view still fills.
            try
            {
                this.imageShopItemImage.Source = _InnerImageSourceConverter.ConvertFromString(response.WaresInfo.ImageUrl) as System.Windows.Media.ImageSource;
            }
            catch (Exception)
            {
                // An image address that cannot be read leaves the image empty.
            }
            this.visualStateTextBoxInPrice.Text = response.WaresInfo.InPrice.ToString();
            this.visualStateTextBoxOutPrice.Text = response.WaresInfo.OutPrice.ToString();
            this.visualStateTextBoxVolume.Text = response.WaresInfo.Volume.ToString();
            this.visualStateTextBoxStoreNumber.Text = response.WaresInfo.Stock.ToString();
            // The browser control takes the description as its document, so HTML in the
            // description is rendered.
            this.webBrowserDesc.Document = response.WaresInfo.Description;
            //聊天工具QQ和阿里旺旺绑定QQ|旺旺
            string ss = response.WaresInfo.Scontact;
            // Scontact holds WangWang then QQ separated by '|', for example "a|b" gives WangWang
            // "a" and QQ "b"; without a '|', both are left as they were.
            if (ss.Split('|').Length > 1)
            {
                string[] cont = response.WaresInfo.Scontact.Split('|');
                this.wangWangButtonUser.WangWang = cont[0];
                this.wwnum.Text = cont[0];
                this.qQButtonUser.QQ = cont[1];
                this.qqnum.Text = cont[1];
            }
            // Ship type 1 shows a combo of express, EMS and surface mail. Each option carries its
            // fee in Tag, and the first one is selected and its fee copied into the fee box.
            if (response.WaresInfo.ShipType == 1)
            {
                this.checkPost.Visibility = System.Windows.Visibility.Visible;
                checkPost.Text = response.WaresInfo.ExpressFee.ToString();
                checkPost.Items.Add(new ComboBoxItem() { Content = StringHelper.Get(1120), Tag = response.WaresInfo.ExpressFee });
                checkPost.Items.Add(new ComboBoxItem() { Content = StringHelper.Get(1130), Tag = response.WaresInfo.EmsFee });
                checkPost.Items.Add(new ComboBoxItem() { Content = StringHelper.Get(1140), Tag = response.WaresInfo.PostFee });
                checkPost.SelectedIndex = 0;
                this.visualStateTextBoxPostFee.Text = (checkPost.SelectedItem as ComboBoxItem).Tag.ToString();
            }
            // Ship type 2 shows the fee box and the template viewer button; the fee stays empty
            // until the viewer is confirmed.
            if (response.WaresInfo.ShipType == 2)
            {
                this.visualStateTextBoxPostFee.Visibility = System.Windows.Visibility.Visible;
                this.visualStateButtonViewTemplate.Visibility = System.Windows.Visibility.Visible;
            }
            // Ship type 3 puts a fixed StringHelper text in the fee box.
            if (response.WaresInfo.ShipType == 3)
            {
                this.visualStateTextBoxPostFee.Text = StringHelper.Get(1150);
            }
            // The SKU levels map to SkuPidList positions 0, 1 and 2; a level is shown only when
            // its detail list has entries.
            if (response.WaresInfo.ParsedWaresSku != null)
            {
                if (response.WaresInfo.ParsedWaresSku.FirstSkuDetailList != null && response.WaresInfo.ParsedWaresSku.FirstSkuDetailList.Count > 0)
                {
                    firstGrid.Visibility = System.Windows.Visibility.Visible;
                    // The label is the property name plus a StringHelper suffix; the trade button
                    // strips the last character again.
                    this.firstName.Content = response.WaresInfo.ParsedWaresSku.SkuPidList[0].PName + StringHelper.Get(1160);
                    this.firstSku.ItemsSource = new ObservableCollection<SkuPropDetailInfo>(response.WaresInfo.ParsedWaresSku.FirstSkuDetailList);
                    this.firstSku.SelectedIndex = 0;
                }
                if (response.WaresInfo.ParsedWaresSku.SecondSkuDetailList != null && response.WaresInfo.ParsedWaresSku.SecondSkuDetailList.Count > 0)
                {
                    secondGrid.Visibility = System.Windows.Visibility.Visible;
                    this.secondName.Content = response.WaresInfo.ParsedWaresSku.SkuPidList[1].PName + StringHelper.Get(1170);
                    this.secondSku.ItemsSource = new ObservableCollection<SkuPropDetailInfo>(response.WaresInfo.ParsedWaresSku.SecondSkuDetailList);
                    this.secondSku.SelectedIndex = 0;
                }
                if (response.WaresInfo.ParsedWaresSku.ThirdSkuDetailList != null && response.WaresInfo.ParsedWaresSku.ThirdSkuDetailList.Count > 0)
                {
                    thridGrid.Visibility = System.Windows.Visibility.Visible;
                    this.thridName.Content = response.WaresInfo.ParsedWaresSku.SkuPidList[2].PName + StringHelper.Get(1180);
                    this.thridSku.ItemsSource = new ObservableCollection<SkuPropDetailInfo>(response.WaresInfo.ParsedWaresSku.ThirdSkuDetailList);
                    this.thridSku.SelectedIndex = 0;
                }
            }
        }
        /// <summary>
        /// Sends the ware query on load for ShopItemWId with shelves status 1 and the session token
        /// and user name; the three SHOP/QUERY handlers take it from there.
        /// </summary>
        private void window_Loaded(object sender, RoutedEventArgs e)
        {
            QueryWaresByIdRequest request = new QueryWaresByIdRequest();
            request.WaresId = this.ShopItemWId;
            request.ShelvesStatus = 1;
            request.Token = BusinessEngine.Default.CurrentContext.Token;
            request.UserName = BusinessEngine.Default.CurrentContext.UserName;
            Dictionary<string, Object> parameter = new Dictionary<string, Object>();
            parameter.Add(StringHelper.Get(1190), request);
            // Passing this as the executor is what lets each handler tell its own query apart from
            // queries started by other windows.
            BusinessEngine.Default.Execute(StringHelper.Get(1200), StringHelper.Get(1210), parameter, this);
        }
        /// <summary>
        /// Finds the ware SKU whose property values match the value chosen at each shown level and
        /// shows its stock, in price and sale price. skuId is cleared first, so it stays null
        /// unless a match with a nonzero SkuId is found.
        /// </summary>
        private void sku_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            skuId = null;
            try
            {
                string firstPid = string.Empty;
                string firstVid = string.Empty;
                string secondPid = string.Empty;
                string secondVid = string.Empty;
                string thirdPid = string.Empty;
                string thirdVid = string.Empty;
                // Each level contributes a property id and the selected value id only when its
                // detail list has entries; unused levels keep an empty id and are skipped in the
                // match.
                if (response.WaresInfo.ParsedWaresSku.FirstSkuDetailList != null && response.WaresInfo.ParsedWaresSku.FirstSkuDetailList.Count > 0)
                {
                    firstPid = response.WaresInfo.ParsedWaresSku.SkuPidList[0].Pid;
                    firstVid = this.firstSku.SelectedValue.ToString();
                }
                if (response.WaresInfo.ParsedWaresSku.SecondSkuDetailList != null && response.WaresInfo.ParsedWaresSku.SecondSkuDetailList.Count > 0)
                {
                    secondPid = response.WaresInfo.ParsedWaresSku.SkuPidList[1].Pid;
                    secondVid = this.secondSku.SelectedValue.ToString();
                }
                if (response.WaresInfo.ParsedWaresSku.ThirdSkuDetailList != null && response.WaresInfo.ParsedWaresSku.ThirdSkuDetailList.Count > 0)
                {
                    thirdPid = response.WaresInfo.ParsedWaresSku.SkuPidList[2].Pid;
                    thirdVid = this.thridSku.SelectedValue.ToString();
                }
                WaresSkuInfo wsi = new WaresSkuInfo();
                // A SKU matches when, for each used level, its detail for that property id has the
                // selected value id.
                wsi = response.WaresInfo.WaresSkuList.Find(delegate(WaresSkuInfo skuInfo)
                {
                    bool rt = true;
                    if (firstPid != string.Empty)
                        rt &= (skuInfo.SkuPropDetail[firstPid].Vid == firstVid);
                    if (secondPid != string.Empty)
                        rt &= (skuInfo.SkuPropDetail[secondPid].Vid == secondVid);
                    if (thirdPid != string.Empty)
                        rt &= (skuInfo.SkuPropDetail[thirdPid].Vid == thirdVid);
                    return rt;
                }); ;
                // A SkuId of 0 is treated as no match, and the fields keep their earlier values.
                if (wsi.SkuId != 0)
                {
                    this.visualStateTextBoxStoreNumber.Text = wsi.SkuStock.ToString();
                    this.visualStateTextBoxInPrice.Text = wsi.SkuPrice.ToString();
                    this.visualStateTextBoxOutPrice.Text = wsi.SalePrice.ToString();
                    skuId = wsi.SkuId.ToString();
                }
                //修改价格的时候运费修改。
                if (response.WaresInfo.ShipType == 2) { visualStateTextBoxPostFee.Text = ""; }
            }
            catch { }
        }
        /// <summary>
        /// Copies the fee stored in the selected option's Tag into the fee box; for example,
        /// choosing the EMS option with EmsFee 20 sets "20".
        /// </summary>
        private void checkPost_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.visualStateTextBoxPostFee.Text = (checkPost.SelectedItem as ComboBoxItem).Tag.ToString();
        }
    }
}
