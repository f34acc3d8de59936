/*
 * Provides the add-shop-item screen: it gathers title, prices, stock, description, image,
 * location, contact, postage and SKU data from its child controls, validates them and sends a
 * SHOP/ADD request through BusinessEngine.Default. The constructor registers the control's
 * attributed handlers with the engine, and DeatchHandlers removes that registration, so the two
 * calls bracket the control's useful life. SHOP/ADD and TRADE/TRADETEMPLATEGET each have three
 * handlers: start, finished and exception. Each handler posts its work to the Dispatcher and acts
 * only when the event's CurrentExecutor is this control. On start the screen is disabled and
 * progressCycle shown; on finish or failure the screen is re-enabled and progressCycle closed.
 * When loaded, the control fills the province and category lists and queries postage templates if
 * no template text has been shown yet.
 */
namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    using cn.fennonex.desktop.fenxiao.common;
    using cn.fennonex.desktop.fenxiao.service.business;
    using cn.fennonex.desktop.fenxiao.service.business.module;
    using cn.fennonex.desktop.fenxiao.service.model.stat;
    using cn.fennonex.desktop.fenxiao.ui.dialog;
    using FennoNex.Material.DomainModule.Wares;
    using FennoNex.Material.ServiceDataContract.Wares;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Interop;
    using System.Windows.Markup;

    public partial class ShopItemAddManagementControl : UserControl, IBusinessEventHandler
    {
        private GlobalHelper helper;

        public ShopItemAddManagementControl()
        {
            this.helper = new GlobalHelper();
            this.InitializeComponent();
            // Runs after InitializeComponent, so the named child elements the handlers touch, such
            // as progressCycle and postfeeControl, already exist when an engine event arrives.
            BusinessEngine.Default.AutoAttachHandler(this);
        }

        /// <summary>
        /// Undoes the AutoAttachHandler registration made in the constructor; call it when the
        /// control is discarded so engine events stop reaching this instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        /// <summary>
        /// The work is queued with Dispatcher.BeginInvoke because it changes WPF elements, which
        /// only their owning thread may touch; the CurrentExecutor check ignores SHOP/ADD runs
        /// started by any other executor.
        /// </summary>
        [BusinessEventHandler("SHOP", "ADD", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SHOP_ADD_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            base.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(delegate (object obj, BusinessExceptionEventArgs arg)
            {
                if (arg.CurrentExecutor == this)
                {
                    FennonexMessageBoxBig big = new FennonexMessageBoxBig {
                        Title = "温馨提示",
                        Message = string.Format("添加商品信息失败！{0}", arg.TraceException.Message)
                    };
                    // The screen is re-enabled and the progress cycle closed once the message box
                    // returns, whatever its result.
                    big.ShowDialog(Window.GetWindow(this), false, false);
                    this.IsEnabled = true;
                    this.progressCycle.Close();
                }
            }), new object[] { sender, args });
        }

        /// <summary>
        /// Result is tested before dispatching, so exactly one of two UI callbacks is queued: S
        /// leads to the success box, and every other result leads to a failure box built from
        /// Results["Description"].
        /// </summary>
        [BusinessEventHandler("SHOP", "ADD", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SHOP_ADD_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.S))
            {
                base.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate (object obj, BusinessModuleExecutedEventArgs arg)
                {
                    FennonexMessageBox box;
                    if (arg.CurrentExecutor == this)
                    {
                        box = new FennonexMessageBox {
                            Title = "商品添加成功",
                            ImgAddr = "../../img/common/tips-success.png",
                            Message = string.Format("恭喜您：商品添加成功！ ●\nSKUID列表： ●\n{0}●\n\n●\n请点击右下角按钮进入管理列表查看商品！● ", new object[] { string.Empty })
                        };
                        box.ShowDialog(Window.GetWindow(this), false, false);
                        this.IsEnabled = true;
                        this.progressCycle.Close();
                    }
                }), new object[] { sender, args });
            }
            else
            {
                base.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate (object obj, BusinessModuleExecutedEventArgs arg)
                {
                    FennonexMessageBox box;
                    if (arg.CurrentExecutor == this)
                    {
                        box = new FennonexMessageBox {
                            Title = "添加商品信息失败",
                            Message = string.Format("错误信息：添加商品信息失败！{0}", arg.Results["Description"])
                        };
                        box.ShowDialog(Window.GetWindow(this), false, false);
                        this.IsEnabled = true;
                        this.progressCycle.Close();
                    }
                }), new object[] { sender, args });
            }
        }

        /// <summary>
        /// Fires when a SHOP/ADD run begins; disabling the whole control also disables its Save
        /// button, so no second request can be started until a finished or exception handler
        /// re-enables it.
        /// </summary>
        [BusinessEventHandler("SHOP", "ADD", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SHOP_ADD_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            base.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(delegate (object obj, BusinessModuleExecuteEventArgs arg)
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    this.progressCycle.Show();
                }
            }), new object[] { sender, args });
        }

        /// <summary>
        /// A failed template query writes a failure text into postfeeControl.UserTempCount; because
        /// that text is non-empty, later Loaded events skip the query.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADETEMPLATEGET", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void TRADE_TRADETEMPLATEGET_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            base.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(delegate (object obj, BusinessExceptionEventArgs arg)
            {
                if (arg.CurrentExecutor == this)
                {
                    this.postfeeControl.UserTempCount = "查询运费模板失败";
                    this.IsEnabled = true;
                    this.progressCycle.Close();
                }
            }), new object[] { sender, args });
        }

        /// <summary>
        /// On S, Results["RESULT"] is shown as text in UserTempCount; any other result shows a
        /// no-template message instead, and both paths undo the lock set by the matching execute
        /// handler.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADETEMPLATEGET", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void TRADE_TRADETEMPLATEGET_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            if (args.Result.Equals(BusinessModuleExecuteResult.S))
            {
                base.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate (object obj, BusinessModuleExecutedEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.postfeeControl.UserTempCount = arg.Results["RESULT"].ToString();
                        this.IsEnabled = true;
                        this.progressCycle.Close();
                    }
                }), new object[] { sender, args });
            }
            else
            {
                base.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate (object obj, BusinessModuleExecutedEventArgs arg)
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.postfeeControl.UserTempCount = "没有运费模板";
                        this.IsEnabled = true;
                        this.progressCycle.Close();
                    }
                }), new object[] { sender, args });
            }
        }

        /// <summary>
        /// Same locking as SHOP_ADD_ExecuteHandler, applied to the template query that
        /// userControl_Loaded starts.
        /// </summary>
        [BusinessEventHandler("TRADE", "TRADETEMPLATEGET", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void TRADE_TRADETEMPLATEGET_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            base.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(delegate (object obj, BusinessModuleExecuteEventArgs arg)
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    this.progressCycle.Show();
                }
            }), new object[] { sender, args });
        }

        /// <summary>
        ///  编辑查看运费模板
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void visualStateButtonViewTradeTemplate_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is opened without arguments and its result is not read here, so nothing
            // on this screen changes directly from it.
            new TradeTemplateSelectorDialog().ShowDialog();
        }

        private void province_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedValue serves as the province id for the city lookup; when the lookup returns
            // null or no rows, the city list keeps its previous items.
            if (this.province.SelectedItem != null)
            {
                DataTable table = StaticFieldsFactory.ReadCityByProvinceId(this.province.SelectedValue.ToString());
                if ((table != null) && (table.Rows.Count > 0))
                {
                    this.city.ItemsSource = table.DefaultView;
                    // Picking the first city right away means city.Text already has a value for
                    // the City field of a later save.
                    this.city.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// [ 保存 ]按钮单击事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void visualStateButtonCommit_Click(object sender, RoutedEventArgs e)
        {
            decimal num2;
            decimal num3;
            string postfeeString = this.postfeeControl.PostfeeString;
            // Contact is the two contact boxes joined by a colon, e.g. "abc" and "12345" give
            // "abc:12345"; with both boxes empty it is ":".
            string str2 = this.visualStateTextBoxSContact_Wang.Text + ":" + this.visualStateTextBoxSContactQQ.Text;
            Dictionary<string, object> arguments = new Dictionary<string, object>();
            // A price that does not parse as decimal becomes 0, e.g. "12.5" gives 12.5 but "abc"
            // gives 0; this 0 then takes part in the price comparisons below.
            AddWaresRequest request = new AddWaresRequest {
                UserName = BusinessEngine.Default.CurrentContext.UserName,
                Token = BusinessEngine.Default.CurrentContext.Token,
                Owner = BusinessEngine.Default.CurrentContext.UserName,
                Title = this.visualStateTextBoxTitle.Text,
                InPrice = decimal.TryParse(this.visualStateTextBoxInPrice.Text, out num2) ? num2 : 0M,
                OutPrice = decimal.TryParse(this.visualStateTextBoxOutPrice.Text, out num3) ? num3 : 0M,
                Stock = Convert.ToInt32(this.numberPicker.Value),
                Description = this.visualStateTextBoxDesc.Text,
                ImageUrl = this.visualStateTextBoxImageUrl.Text,
                Province = this.province.Text,
                City = this.city.Text,
                TaobaoCategory = this.shopItemSkuEditControl.CurrentTbCid,
                Scontact = str2,
                ShipType = this.postfeeControl.PostfeeType
            };
            // ShipFee follows PostfeeType: type 1 needs the EMS, KD and PY boxes all filled and
            // sends PostfeeString; type 2 needs a selected template and sends its id; type 3 sends
            // an empty string; any other type leaves ShipFee unset.
            if (this.postfeeControl.PostfeeType == 1)
            {
                if ((this.postfeeControl.visualStateTextBoxEMS.Text.Equals("") || this.postfeeControl.visualStateTextBoxKD.Text.Equals("")) || this.postfeeControl.visualStateTextBoxPY.Text.Equals(""))
                {
                    new FennonexMessageBox { Title = "温馨提示", Message = string.Format("运费模板项不允许为空！{0}", MessageBoxButton.OK, MessageBoxImage.Warning) }.ShowDialog(Window.GetWindow(this), false, false);
                    // Returning here abandons the save before anything is added to arguments, so
                    // no request reaches the engine.
                    return;
                }
                request.ShipFee = postfeeString;
            }
            if (this.postfeeControl.PostfeeType == 2)
            {
                if (string.IsNullOrEmpty(this.postfeeControl.CurrentTemplateID))
                {
                    new FennonexMessageBox { Title = "温馨提示", Message = string.Format("运费模板项不允许为空！{0}", MessageBoxButton.OK, MessageBoxImage.Warning) }.ShowDialog(Window.GetWindow(this), false, false);
                    return;
                }
                request.ShipFee = this.postfeeControl.CurrentTemplateID;
            }
            if (this.postfeeControl.PostfeeType == 3)
            {
                request.ShipFee = "";
            }
            // Category levels are read from the SKU editor; Convert.ToInt32 turns a null level
            // into 0.
            request.Category = Convert.ToInt32(this.shopItemSkuEditControl.ShopItemLevel);
            request.CategoryOne = Convert.ToInt32(this.shopItemSkuEditControl.ShopItemLevelOne);
            request.CategoryTwo = Convert.ToInt32(this.shopItemSkuEditControl.ShopItemLevelTwo);
            request.CategoryThree = Convert.ToInt32(this.shopItemSkuEditControl.ShopItemLevelThree);
            ObservableCollection<WaresSkuInfo> newSkuDataList = this.shopItemSkuEditControl.GetNewSkuDataList();
            // The SKU block runs only for a non-empty list; with no SKUs, WaresSkuList stays unset
            // and only the item-level price check below applies.
            if ((null != newSkuDataList) && (0 < newSkuDataList.Count))
            {
                string str4 = string.Empty;
                string str5 = string.Empty;
                string str6 = string.Empty;
                string str7 = string.Empty;
                string str9 = string.Empty;
                decimal d = 0M;
                foreach (WaresSkuInfo info in newSkuDataList)
                {
                    str7 = str7 + info.SkuId + ",";
                    str9 = str9 + info.SkuPropId + "#";
                    str6 = str6 + info.SkuPropNameValue + "#";
                    str4 = str4 + info.SkuStock + ",";
                    str5 = str5 + info.SkuPrice + ",";
                    // The in-price is parsed again for every SKU, and each SKU price must be at
                    // least that value, e.g. an in-price of 10 rejects a SKU priced 9.99 and stops
                    // the whole save.
                    d = decimal.TryParse(this.visualStateTextBoxInPrice.Text, out d) ? d : 0M;
                    if (d > info.SkuPrice)
                    {
                        new FennonexMessageBox { Title = "温馨提示", Message = string.Format("SKU价格不允许低于商品进货价!{0}", MessageBoxButton.OK, MessageBoxImage.Warning) }.ShowDialog(Window.GetWindow(this), false, false);
                        return;
                    }
                }
                // Substring drops the trailing separator of each joined string, e.g. "1,2,"
                // becomes "1,2"; the list is known to be non-empty here, so Length - 1 is never
                // negative.
                str7 = str7.Substring(0, str7.Length - 1);
                str9 = str9.Substring(0, str9.Length - 1);
                str6 = str6.Substring(0, str6.Length - 1);
                str4 = str4.Substring(0, str4.Length - 1);
                str5 = str5.Substring(0, str5.Length - 1);
                // ToList copies the SKUs into a new list, so later changes to the editor's
                // collection do not add or remove entries in the request.
                request.WaresSkuList = newSkuDataList.ToList<WaresSkuInfo>();
            }
            // Equal prices pass; only an in-price above the out-price blocks the save, so an
            // out-price that failed to parse (0) together with a positive in-price is rejected.
            if (request.InPrice > request.OutPrice)
            {
                new FennonexMessageBox { Title = "温馨提示", Message = string.Format("商品进货价不允许高于商品销售价!{0}", MessageBoxButton.OK, MessageBoxImage.Warning) }.ShowDialog(Window.GetWindow(this), false, false);
            }
            else
            {
                arguments.Add("ADD-REQUEST", request);
                // Passing this as the executor lets the SHOP/ADD handlers above recognise their
                // own run; the outcome arrives through those handlers rather than as a return
                // value.
                BusinessEngine.Default.Execute("SHOP", "ADD", arguments, this);
            }
        }

        /// <summary>
        /// [ 预览 ]按钮单击事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void visualStateButtonPreview_Click(object sender, RoutedEventArgs e)
        {
            // The preview dialog receives the raw description text as its document, whether or not
            // it has been saved.
            new ItemInformationPreViewDialog { PreViewDocument = this.visualStateTextBoxDesc.Text }.ShowDialog(Window.GetWindow(this), false, false);
        }

        /// <summary>
        /// [ 清空 ]按钮单击事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void visualStateButtonReset_Click(object sender, RoutedEventArgs e)
        {
            this.visualStateTextBoxTitle.Clear();
            this.visualStateTextBoxInPrice.Clear();
            this.visualStateTextBoxOutPrice.Clear();
            // The stock picker goes back to its OriginalValue, or to the default of that type when
            // OriginalValue is null.
            this.numberPicker.Value = this.numberPicker.OriginalValue.GetValueOrDefault();
            this.visualStateTextBoxDesc.Clear();
            this.visualStateTextBoxSContact_Wang.Clear();
            this.visualStateTextBoxSContactQQ.Clear();
            this.visualStateTextBoxImageUrl.Clear();
            // When this changes the selection, province_SelectionChanged reloads the cities; the
            // city index is then set to the first entry.
            this.province.SelectedIndex = 0;
            this.city.SelectedIndex = 0;
            this.postfeeControl.Clear();
        }

        /// <summary>
        /// 用户控件加载完毕事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void userControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting SelectedIndex after ItemsSource triggers province_SelectionChanged, which
            // fills the city list for the first province.
            this.province.ItemsSource = StaticFieldsFactory.ReadProvince().DefaultView;
            this.province.SelectedIndex = 0;
            // The template query runs only while UserTempCount is still empty, so loading the
            // control again after a reply has been shown does not query again.
            if (string.IsNullOrEmpty(this.postfeeControl.UserTempCount))
            {
                Dictionary<string, object> arguments = new Dictionary<string, object> {
                    { 
                        "REQUEST",
                        "Query"
                    }
                };
                BusinessEngine.Default.Execute("TRADE", "TRADETEMPLATEGET", arguments, this);
            }
            // The SKU editor is seeded in order: the original levels and the two category ids are
            // set first, then each level is set and the items of the next step refreshed, and
            // finally the levels and sale properties are bound.
            this.shopItemSkuEditControl.OriginalShopItemLevel = new int?(1);
            this.shopItemSkuEditControl.OriginalShopItemLevelOne = new int?(1);
            this.shopItemSkuEditControl.OriginalShopItemLevelTwo = new int?(1);
            this.shopItemSkuEditControl.OriginalShopItemLevelThree = 0;
            this.shopItemSkuEditControl.TbCid = "50010850";
            this.shopItemSkuEditControl.CurrentTbCid = "50010724";
            this.shopItemSkuEditControl.RefreshLevelItems();
            this.shopItemSkuEditControl.ShopItemLevel = new int?(1);
            this.shopItemSkuEditControl.RefreshLevelOneItems();
            this.shopItemSkuEditControl.ShopItemLevelOne = new int?(1);
            this.shopItemSkuEditControl.RefreshLevelOneItems();
            this.shopItemSkuEditControl.ShopItemLevelTwo = new int?(1);
            this.shopItemSkuEditControl.RefreshLevelTwoItems();
            this.shopItemSkuEditControl.ShopItemLevelThree = 0;
            this.shopItemSkuEditControl.RefreshLevelThreeItems();
            this.shopItemSkuEditControl.BindLevels();
            // Sale properties are bound for TbCid, while the save request sends CurrentTbCid as
            // TaobaoCategory.
            this.shopItemSkuEditControl.BindSaleProps(this.shopItemSkuEditControl.TbCid, false);
        }
    }
}
