/*
 * Edits one shop item in a modal WPF window that talks to the business engine through three
 * request types: querying the item, updating it, and fetching the count of freight templates.
 * Setting ShopItemWId sends the query. When the query finishes, ShopItem is set, and its change
 * callback copies every field into the form controls and the SKU/category control. Commit rebuilds
 * an UpdateWaresRequest from those controls, checks prices and freight input, and sends the
 * update. On success DialogResult becomes true. Handlers are attached in the constructor and
 * detached when the window closes, and each handler reacts only to requests this window started.
 */
using cn.fennonex.desktop.fenxiao.common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.business;
using System.Windows.Controls.Primitives;
using cn.fennonex.desktop.fenxiao.ui.control;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using FennoNex.Material.DomainModule.Wares;
using FennoNex.Material.ServiceDataContract.Wares;


namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// 修改商品信息对话框
    /// </summary>
    public partial class ShopItemEditDialog : Window, IBusinessEventHandler
    {
        GlobalHelper helper = new GlobalHelper();

        #region 原始属性

        /// <summary>
        /// Dependency property holding the loaded item; every assignment of a non-null
        /// WaresFullInfo repopulates the whole form through ShopItemPropertyCallback.
        /// </summary>
        public static readonly DependencyProperty ShopItemProperty =
          DependencyProperty.Register("ShopItem", typeof(WaresFullInfo), typeof(ShopItemEditDialog),
          new PropertyMetadata(null, new PropertyChangedCallback(ShopItemPropertyCallback)));

        public WaresFullInfo ShopItem
        {
            get
            {
                return GetValue(ShopItemProperty) as WaresFullInfo;
            }
            set
            {
                this.SetValue(ShopItemProperty, value);
            }
        }

        /// <summary>
        /// Copies a newly set item into the controls. Most values go into the Original* properties
        /// of the visual-state controls. A null or non-WaresFullInfo value leaves the form
        /// unchanged.
        /// </summary>
        private static void ShopItemPropertyCallback(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is ShopItemEditDialog)
            {
                ShopItemEditDialog this_ = obj as ShopItemEditDialog;
                if (args.NewValue != null && args.NewValue is WaresFullInfo)
                {
                    var value = args.NewValue as WaresFullInfo;
                    // The window title is the shared title prefix followed by the item id.
                    this_.Title = ShopItemEditWindow.TITLE + value.WaresId;
                    this_.visualStateTextBoxTitle.OrigialText = value.Title;
                    this_.postfeeControl.OriginalPostfeeType = value.ShipType;

                    // The seller contact is stored as "wang|qq"; for "abc|123" the first box gets
                    // "abc" and the second "123". If the text has no '|', or it starts with '|',
                    // both boxes keep their current text.
                    if (value.Scontact.IndexOf("|") > 0)
                    {
                        this_.visualStateTextBoxSContactWang.Text = value.Scontact.Split('|')[0];
                        this_.visualStateTextBoxSContactQQ.Text = value.Scontact.Split('|')[1];
                    }
                    // Ship type 1 carries three separate fees (express, EMS, post); they are
                    // passed to the postfee control as doubles.
                    if (value.ShipType == 1)
                    {
                        //被选择了YUNFeixu
                        this_.postfeeControl.OriginalExpress = double.Parse(value.ExpressFee.ToString());
                        this_.postfeeControl.OriginalEms = double.Parse(value.EmsFee.ToString());
                        this_.postfeeControl.OriginalPost = double.Parse(value.PostFee.ToString());
                    }

                    // Ship type 2 means ShipFee holds a freight template id instead of fees; it
                    // becomes the control's current template and is shown in the info text.
                    if (value.ShipType == 2)
                    {
                        //被选择了YUNFeixu
                        this_.postfeeControl.CurrentTemplateID = value.ShipFee;
                        this_.postfeeControl.textBlockTemplateInfo.Text = string.Format("当前使用的运费模板是:{0},\n请从下拉框里选择模板.", value.ShipFee);

                    }
                    this_.visualStateTextBoxImageUrl.OrigialText = value.ImageUrl;
                    this_.visualStateTextBoxInPrice.OrigialText = value.InPrice.ToString();
                    this_.visualStateTextBoxOutPrice.OrigialText = value.OutPrice.ToString();

                    // Stock is given as the picker's original value; it is locked below if the
                    // item has SKUs.
                    this_.numberPicker.OriginalValue = value.Stock;
                    if (value.Scontact.IndexOf("|") > 0)
                    {
                        this_.visualStateTextBoxSContactWang.Text = value.Scontact.Split('|')[0];
                        this_.visualStateTextBoxSContactQQ.Text = value.Scontact.Split('|')[1];
                    }
                    this_.visualStateTextBoxDesc.OrigialText = value.Description;
                    this_.province.Text = value.Province;
                    this_.city.Text = value.City;


                    //将查询出的商品信息传递到控件中，给控件赋值
                    this_.shopItemSkuEditControl.OriginalShopItemLevel = value.Category;
                    // The category levels and the marketplace category id are also given to the
                    // SKU control, so its bindings below start from the stored values.
                    this_.shopItemSkuEditControl.OriginalShopItemLevelOne = value.CategoryOne;
                    this_.shopItemSkuEditControl.OriginalShopItemLevelTwo = value.CategoryTwo;
                    this_.shopItemSkuEditControl.OriginalShopItemLevelThree = value.CategoryThree;
                    this_.shopItemSkuEditControl.TbCid = value.TaobaoCategory;
                    // MinInPrice gives the SKU control the item's purchase price as a double.
                    this_.shopItemSkuEditControl.MinInPrice = double.Parse(value.InPrice.ToString());

                    // The SKU list is wrapped in a new ObservableCollection for the control to
                    // bind to.
                    this_.shopItemSkuEditControl.SkuDataList = new ObservableCollection<WaresSkuInfo>(value.WaresSkuList);
                    // With at least one SKU the item-level stock picker is disabled, so stock is
                    // not edited at the item level.
                    if (this_.shopItemSkuEditControl.SkuDataList.Count > 0)
                    {
                        this_.numberPicker.IsEnabled = false;
                    }

                    // The category combo boxes are filled level by level: each level's items are
                    // refreshed, its value is set, then it is bound before the next level is
                    // refreshed. This order is kept for all four levels.
                    this_.shopItemSkuEditControl.RefreshLevelItems();
                    //绑定下拉框
                    this_.shopItemSkuEditControl.ShopItemLevel = value.Category;
                    this_.shopItemSkuEditControl.BindLevel();
                    this_.shopItemSkuEditControl.RefreshLevelOneItems();
                    this_.shopItemSkuEditControl.ShopItemLevelOne = value.CategoryOne;
                    this_.shopItemSkuEditControl.BindLevelOne();
                    this_.shopItemSkuEditControl.RefreshLevelTwoItems();
                    this_.shopItemSkuEditControl.ShopItemLevelTwo = value.CategoryTwo;
                    this_.shopItemSkuEditControl.BindLevelTwo();
                    this_.shopItemSkuEditControl.RefreshLevelThreeItems();
                    this_.shopItemSkuEditControl.ShopItemLevelThree = value.CategoryThree;
                    this_.shopItemSkuEditControl.BindLevelThree();

                    // Sale properties are bound last, from the marketplace category id, after the
                    // category levels are in place.
                    this_.shopItemSkuEditControl.BindSaleProps(value.TaobaoCategory, true);
                }
            }
        }

        /// <summary>
        /// Setting this string starts loading an item; its value is the item id with the shelves
        /// status appended as one final digit.
        /// </summary>
        public static readonly DependencyProperty ShopItemWIdProperty =
          DependencyProperty.Register("ShopItemWId", typeof(string), typeof(ShopItemEditDialog),
          new PropertyMetadata(null, new PropertyChangedCallback(ShopItemWIdPropertyCallback)));

        public string ShopItemWId
        {
            get
            {
                return GetValue(ShopItemWIdProperty) as string;
            }
            set
            {
                this.SetValue(ShopItemWIdProperty, value);
            }
        }

        /// <summary>
        /// Splits the combined value and sends the QUERY request with this dialog as executor; the
        /// result comes back in SHOP_QUERY_ExecutedHandler.
        /// </summary>
        private static void ShopItemWIdPropertyCallback(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is ShopItemEditDialog)
            {
                ShopItemEditDialog this_ = obj as ShopItemEditDialog;
                if (args.NewValue != null && args.NewValue is string)
                {
                    string id = args.NewValue as string;

                    // The last character is the status and the rest is the id: "100234" gives
                    // status 4 and id "10023". A non-digit last character makes Convert.ToInt32
                    // throw a FormatException.
                    int status = Convert.ToInt32(id.Substring(id.Length - 1));
                    id = id.Substring(0, id.Length - 1);

                    QueryWaresByIdRequest request = new QueryWaresByIdRequest();
                    request.WaresId = id;
                    request.ShelvesStatus = status;
                    // The token and user name come from the engine's current context and are sent
                    // with the query.
                    request.Token = BusinessEngine.Default.CurrentContext.Token;
                    request.UserName = BusinessEngine.Default.CurrentContext.UserName;

                    // The engine takes a dictionary of named parameters; the request is stored
                    // under the key that the executed handler later reads from Results.
                    Dictionary<string, Object> request2 = new Dictionary<string, Object>();
                    request2.Add(ShopItemEditWindow.SHOP_REQ_PARAM_SHOPITEMEDITDIALOG_SHOP, request);

                    BusinessEngine.Default.Execute(ShopItemEditWindow.MODULE_TYPE_SHOP, ShopItemEditWindow.MODULE_ACTION_SHOP_QUERY, request2, this_);
                }
            }
        }


        #endregion


        #region 获取商品详情
        /// <summary>
        /// Shows the query error in a large message box, then re-enables the window and closes the
        /// spinner.
        /// </summary>
        [BusinessEventHandler("SHOP", "QUERY", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SHOP_QUERY_ExceptionHandler(Object sender, BusinessExceptionEventArgs args)
        {
            // The work is queued onto the window's dispatcher because it touches controls; the
            // same pattern is used in every handler below.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                // Only executions started with this instance as executor are handled, so events
                // for other windows' requests are ignored.
                if (arg.CurrentExecutor == this)
                {
                    FennonexMessageBoxBig messgbox = new FennonexMessageBoxBig();
                    messgbox.Title = ShopItemEditWindow.Error;
                    messgbox.Message = string.Format(ShopItemEditWindow.SHOP_QUERY_EXCEPTION_TEMPLATE, arg.TraceException.Message);
                    // The window is re-enabled and the spinner closed once the message box
                    // returns, whatever its result.
                    messgbox.ShowDialog(Window.GetWindow(this), false, false);
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }
        /// <summary>
        /// Reads the query response under the same key used for the request, and assigns its
        /// WaresInfo to ShopItem, which fills the form through the property callback.
        /// </summary>
        [BusinessEventHandler("SHOP", "QUERY", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SHOP_QUERY_ExecutedHandler(Object sender, BusinessModuleExecutedEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = true;
                    QueryWaresByIdResponse ret = arg.Results[ShopItemEditWindow.SHOP_REQ_PARAM_SHOPITEMEDITDIALOG_SHOP] as QueryWaresByIdResponse;
                    this.ShopItem = ret.WaresInfo;
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }
        /// <summary>
        /// At the start of the query the window is disabled and the spinner is shown; the executed
        /// or exception handler undoes this.
        /// </summary>
        [BusinessEventHandler("SHOP", "QUERY", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SHOP_QUERY_ExecuteHandler(Object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    progressCycle.Show();

                }
            }), sender, args);
        }
        #endregion

        #region 更新商品信息

        /// <summary>
        /// A thrown update error is shown in a large message box and the form is unlocked so the
        /// user can retry.
        /// </summary>
        [BusinessEventHandler("SHOP", "UPDATE", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SHOP_UPDATE_ExceptionHandler(Object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    FennonexMessageBoxBig messgbox = new FennonexMessageBoxBig();
                    messgbox.Title = ShopItemEditWindow.Error;
                    messgbox.Message = string.Format(ShopItemEditWindow.SHOP_UPDATE_EXCEPTION_TEMPLATE, arg.TraceException.Message);
                    messgbox.ShowDialog(Window.GetWindow(this), false, false);
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }
        /// <summary>
        /// The SUCCESS check is done before dispatching, and it picks which of the two queued
        /// actions runs.
        /// </summary>
        [BusinessEventHandler("SHOP", "UPDATE", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SHOP_UPDATE_ExecutedHandler(Object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        // Setting DialogResult on a window opened with ShowDialog closes it and
                        // returns true to the caller.
                        this.DialogResult = true;
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        FennonexMessageBox messgbox = new FennonexMessageBox();
                        messgbox.Title = ShopItemEditWindow.Error;
                        // The failure cause is read from Results under the client fail key; if it
                        // is missing, the undefined-error text is used instead.
                        messgbox.Message = string.Format(ShopItemEditWindow.SHOP_UPDATE_ERROR_TEMPLATE, GlobalExtension.GetValueOrDefault(arg.Results, ParamConstants.CLIENT_FAIL_RETURN_CAUSE, ShopItemEditWindow.SHOP_UPDATE_UNDEFINED_ERROR));
                        messgbox.ShowDialog(Window.GetWindow(this), false, false);
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
        }

        /// <summary>
        /// Locks the form and shows the spinner while the update runs.
        /// </summary>
        [BusinessEventHandler("SHOP", "UPDATE", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SHOP_UPDATE_ExecuteHandler(Object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    progressCycle.Show();
                }
            }), sender, args);
        }
        #endregion

        #region 获取模板信息

        /// <summary>
        /// Template loading runs by itself on load, so a failure only sets the template count to
        /// "0" without a message box.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADETEMPLATEGET", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADETEMPLATEGET_ExceptionHandler(Object sender, BusinessExceptionEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    //只是自动获取运费模板，只提示，只不弹出提示框了
                    this.postfeeControl.UserTempCount = "0";
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }
        /// <summary>
        /// On success the template count from the results is handed to the postfee control as a
        /// string; any other result sets "0".
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADETEMPLATEGET", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADETEMPLATEGET_ExecutedHandler(Object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.postfeeControl.UserTempCount = arg.Results[ParamConstants.CLIENT_SUCCESS_RETURN_TP_TRADE_TEMPLATE_GET_RESULT_ITEM_COUNT].ToString();
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.postfeeControl.UserTempCount = "0";
                        this.IsEnabled = true;
                        progressCycle.Close();
                    }
                }), sender, args);
            }

        }

        /// <summary>
        /// Locks the form and shows the spinner while the template count is loaded.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADETEMPLATEGET", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADETEMPLATEGET_ExecuteHandler(Object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    progressCycle.Show();
                }
            }), sender, args);
        }
        #endregion

        #region 事件逻辑(操作逻辑)

        private void window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Detaching here pairs with AutoAttachHandler in the constructor.
            DeatchHandlers();
        }

        /// <summary>
        /// Returning false stops the embedded browser's context menu from showing.
        /// </summary>
        void webBrowserPreview_BrowserContextMenuShowing(object sender, System.Windows.Forms.HtmlElementEventArgs e)
        {
            e.ReturnValue = false;
        }

        /// <summary>
        /// Cancelling stops the preview browser from opening new windows.
        /// </summary>
        void webBrowserPreview_BrowserNewWindow(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// 窗口构造函数
        /// </summary>
        public ShopItemEditDialog()
        {
            InitializeComponent();
            // Handlers are attached right after the controls are created, so the
            // BusinessEventHandler methods can receive events for requests this window sends.
            BusinessEngine.Default.AutoAttachHandler(this);

            // The three sale-property combo boxes start disabled.
            shopItemSkuEditControl.comboBoxSalePropOne.IsEnabled = false;
            shopItemSkuEditControl.comboBoxSalePropTwo.IsEnabled = false;
            shopItemSkuEditControl.comboBoxSalePropThree.IsEnabled = false;
        }

        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }



        private void visualStateButtonReset_Click(object sender, RoutedEventArgs e)
        {

        }

        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        private void visualStateButtonPreview_Click(object sender, RoutedEventArgs e)
        {
            // Previews the description text as it is now in the editor, not the saved one, in a
            // modal dialog.
            ItemInformationPreViewDialog dialog = new ItemInformationPreViewDialog();
            dialog.PreViewDocument = visualStateTextBoxDesc.Text;
            dialog.ShowDialog(Window.GetWindow(this), false, false);
        }

        /// <summary>
        /// Builds the update request from the form. The SKU list, the freight input and the prices
        /// are checked before it is sent. Any failed check shows a warning and returns without
        /// sending.
        /// </summary>
        private void visualStateButtonCommit_Click(object sender, RoutedEventArgs e)
        {
            // Nothing can be saved before an item has been loaded.
            if (ShopItem == null)
            {
                return;
            }
            decimal num = 0;//临时参数，用以判断是否时长商品价格
            decimal dec = 0;//临时参数，用以判断是否时长商品价格
            Dictionary<string, Object> request = new Dictionary<string, object>();
            UpdateWaresRequest req = new UpdateWaresRequest();
            req.WaresId = ShopItem.WaresId;
            req.Title = this.visualStateTextBoxTitle.Text;
            // Prices that don't parse become 0, so an empty in-price box sends 0.
            req.InPrice = decimal.TryParse(visualStateTextBoxInPrice.Text, out num) ? num : 0;
            req.OutPrice = decimal.TryParse(visualStateTextBoxOutPrice.Text, out dec) ? dec : 0;
            // Convert.ToInt32 rounds the picker value to the nearest integer.
            req.Stock = Convert.ToInt32(this.numberPicker.Value);
            req.Description = visualStateTextBoxDesc.Text;
            // Category levels are converted to integers from the SKU control's current selections.
            req.Category = Convert.ToInt32(this.shopItemSkuEditControl.ShopItemLevel);
            req.CategoryOne = Convert.ToInt32(this.shopItemSkuEditControl.ShopItemLevelOne);
            req.CategoryTwo = Convert.ToInt32(this.shopItemSkuEditControl.ShopItemLevelTwo);
            req.CategoryThree = Convert.ToInt32(this.shopItemSkuEditControl.ShopItemLevelThree);

            //销售属性校验 begin

            ObservableCollection<WaresSkuInfo> list = shopItemSkuEditControl.GetNewSkuDataList();

            // With no SKUs the request's WaresSkuList is left unset.
            if (list != null && list.Count > 0)
            {
                string skupropid = string.Empty;
                string skunamevaliue = string.Empty;
                string skustock = string.Empty;
                string skupirce = string.Empty;
                // Every SKU's price must be at least the item's in-price. With in-price 10 and one
                // SKU priced 8, the warning is shown and nothing is sent.
                foreach (var item in list)
                {
                    skupropid += item.SkuPropId + "|";
                    skunamevaliue += item.SkuPropNameValue + "|";
                    skustock += item.SkuStock + "|";
                    skupirce += item.SkuPrice + "|";

                    decimal dIn = 0;

                    //情况三: 如果有自定义价格，查看自定义价格是否高于进货价
                    dIn = decimal.TryParse(visualStateTextBoxInPrice.Text, out dIn) ? dIn : 0;
                    if (dIn > item.SkuPrice)
                    {
                        FennonexMessageBox message = new FennonexMessageBox();
                        message.Title = ShopItemEditWindow.PRICE_ERROR;
                        message.Message = string.Format(ShopItemEditWindow.PRICE_ERROR_MSG, MessageBoxButton.OK, MessageBoxImage.Warning);
                        message.ShowDialog(this, false, false);
                        return;
                    }
                }
                skupropid = skupropid.Substring(0, skupropid.Length - 1);
                skunamevaliue = skunamevaliue.Substring(0, skunamevaliue.Length - 1);
                skustock = skustock.Substring(0, skustock.Length - 1);
                skupirce = skupirce.Substring(0, skupirce.Length - 1);

                // The whole new SKU list is sent as a List copy of the collection.
                req.WaresSkuList = list.ToList();
            }

            req.ImageUrl = this.visualStateTextBoxImageUrl.Text;
            req.Province = this.province.Text;
            req.City = this.city.Text;
            // Contact is joined as "wang|qq", the same format the property callback splits on
            // load.
            req.Scontact = String.Concat(this.visualStateTextBoxSContactWang.Text, "|", this.visualStateTextBoxSContactQQ.Text);
            req.ShipType = this.postfeeControl.PostfeeType;

            // Ship type 1 needs all three fee boxes filled. They are joined in the order express,
            // EMS, post: "10", "20" and "5" become "10|20|5".
            if (this.postfeeControl.PostfeeType == 1)
            {
                if (this.postfeeControl.visualStateTextBoxEMS.Text.Equals("") || this.postfeeControl.visualStateTextBoxKD.Text.Equals("")
                || this.postfeeControl.visualStateTextBoxPY.Text.Equals(""))
                {
                    FennonexMessageBox message = new FennonexMessageBox();
                    message.Title = ShopItemEditWindow.PRICETEMPLATE_ERROR;
                    message.Message = string.Format(ShopItemEditWindow.PRICETEMPLATE_ERROR_MSG, MessageBoxButton.OK, MessageBoxImage.Warning);
                    message.ShowDialog(this, false, false);
                    return;
                }
                else
                {
                    req.ShipFee = this.postfeeControl.visualStateTextBoxKD.Text + "|" + this.postfeeControl.visualStateTextBoxEMS.Text + "|" + this.postfeeControl.visualStateTextBoxPY.Text;
                }
            }
            // Ship type 2 needs a chosen template id, which is sent as ShipFee.
            if (this.postfeeControl.PostfeeType == 2)
            {
                if (string.IsNullOrEmpty(this.postfeeControl.CurrentTemplateID))
                {
                    FennonexMessageBox message = new FennonexMessageBox();
                    message.Title = ShopItemEditWindow.ID_ERROR;
                    message.Message = string.Format(ShopItemEditWindow.ID_ERROR_MSG, MessageBoxButton.OK, MessageBoxImage.Warning);
                    message.ShowDialog(this, false, false);
                    return;
                }
                else
                {
                    req.ShipFee = this.postfeeControl.CurrentTemplateID;
                }
            }
            // Ship type 3 sends an empty ShipFee.
            if (this.postfeeControl.PostfeeType == 3)
            {
                req.ShipFee = "";
            }

            request.Add(ShopItemEditWindow.SHOP_REQ_PARAM_SHOPITEMEDITDIALOG_SHOP, req);

            // A purchase price above the sale price blocks the update; in 20 and out 15 shows the
            // warning and sends nothing. Equal prices pass.
            if (decimal.Parse(req.InPrice.ToString()) > decimal.Parse(req.OutPrice.ToString()))
            {
                FennonexMessageBox message = new FennonexMessageBox();
                message.Title = ShopItemEditWindow.INPUT_ERROR;
                message.Message = string.Format(ShopItemEditWindow.OUPUT_ERROR_MSG, MessageBoxButton.OK, MessageBoxImage.Warning);
                message.ShowDialog(this, false, false);
            }
            else
            {
                // Sends the update with this dialog as executor; the result comes back in the SHOP
                // UPDATE handlers.
                BusinessEngine.Default.Execute(ShopItemEditWindow.MODULE_TYPE_SHOP, ShopItemEditWindow.MODULE_ACTION_SHOP_UPDATE, request, this);
            }
        }

        /// <summary>
        /// Requests the template count only if the postfee control has none yet, then binds the
        /// province list.
        /// </summary>
        private void window_Loaded(object sender, RoutedEventArgs e)
        {
            //获取第一页用户模板
            if (string.IsNullOrEmpty(this.postfeeControl.UserTempCount))
            {
                // The template request carries only the page number constant.
                Dictionary<string, Object> request3 = new Dictionary<string, object>();
                request3.Add(ShopItemEditWindow.SHOP_REQ_PARAM_TRADE_TRADETEMPLATEGET, ShopItemEditWindow.REQ_PARAM_TRADE_TRADETEMPLATEGET_PAGENUM);
                BusinessEngine.Default.Execute(ShopItemEditWindow.MODULE_TYPE_TRADE, ShopItemEditWindow.MODULE_ACTION_TRADE_TRADETEMPLATEGET, request3, this);
            }
            //绑定省市
            this.province.ItemsSource = StaticFieldsFactory.ReadProvince().DefaultView;
            // Selecting the first province raises province_SelectionChanged_1, which fills the
            // city list.
            this.province.SelectedIndex = 0;
        }


        private void province_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            // Cities are reloaded for the selected province id, and the first city is selected.
            this.city.ItemsSource = StaticFieldsFactory.ReadCityByProvinceId(this.province.SelectedValue.ToString()).DefaultView;
            this.city.SelectedIndex = 0;
        }

        #endregion


        /// <summary>
        /// Lets the borderless window be dragged by its inner frame.
        /// </summary>
        private void dialogInnerFrameControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
