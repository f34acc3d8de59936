/*
 * After a Taobao session is granted through RequestTaoBaoSessionDialog, this window lists a
 * seller's on-sale or inventory items from the TOP API, 20 per page, and imports the checked rows
 * into the local shop through the business engine's SHOP/ADD module. Loading the window fills the
 * category filters. The pager buttons and the search button all go through RefreshItems, which
 * picks the on-sale or the inventory query. Import asks for a price ratio, fetches full details
 * for the checked ids in queryItemList, turns each into an add-wares request (copying a TOP
 * delivery template when needed) and submits it. Outcomes come back through the SHOP/ADD handlers,
 * which share the success, failure and total counters; when successes plus failures reach the
 * total, a summary is shown and the counters reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using Top.Api;
using Top.Api.Domain;
using Top.Api.Request;
using Top.Api.Response;
using System.Data;
using System.Linq.Expressions;

using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.utils;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using cn.fennonex.desktop.fenxiao.service.model.shop;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.ui.control;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.business.module.shop;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// 淘宝店铺宝贝导入
    /// </summary>
    public partial class TOPItemsImportDialog : Window, IBusinessEventHandler
    {
        /// <summary>
        /// Set in window_Loaded. Its Top_Session is the session passed to every TOP query except
        /// the delivery-template fetch, which uses TOP_SESSION (the same value copied from it).
        /// </summary>
        RequestTaoBaoSessionDialog _Dialog;
        int _hasImportedItemsCount = 0;//成功导入的个数
        /// <summary>
        /// Incremented once per checked row in visualStateButtonImport_Click and set back to 0 only
        /// when a batch completes. Completion is detected when successes plus failures equal this
        /// value.
        /// </summary>
        int all = 0;//导入的总个数
        int _failedImportedItemsCount = 0;//导入失败的个数
        decimal inprice = 0;//进货价比率
        int sign = 0;//加价方式：0加百分比，1加数值
        /// <summary>
        /// HighLightFailedRow reads this field, not its parameter, to decide which rows to colour.
        /// The SHOP_ADD executed handler adds to it.
        /// </summary>
        List<String> _failedImportItems = new List<string>();//失败的宝贝名
        string TOP_SESSION;
        string TOP_NICK;

        public TOPItemsImportDialog()
        {
            InitializeComponent();
            // Registers this window's BusinessEventHandler-attributed methods with the engine.
            // DeatchHandlers undoes this registration.
            BusinessEngine.Default.AutoAttachHandler(this);

            pagerControl.TotalSize = 0;
            // Matches the PageSize of 20 sent in both item queries, so the pager's page count
            // lines up with the pages TOP returns.
            pagerControl.PageSize = 20;
            pagerControl.visualStateButtonFirst.Click += new RoutedEventHandler(visualStateButtonFirst_Click);
            pagerControl.visualStateButtonPre.Click += new RoutedEventHandler(visualStateButtonPre_Click);
            pagerControl.visualStateButtonNext.Click += new RoutedEventHandler(visualStateButtonNext_Click);
            pagerControl.visualStateButtonLast.Click += new RoutedEventHandler(visualStateButtonLast_Click);
            pagerControl.visualStateButtonGoTo.Click += new RoutedEventHandler(visualStateButtonGoTo_Click);
        }

        void visualStateButtonGoTo_Click(object sender, RoutedEventArgs e)
        {
            int page = 1;
            // If the text is not a number, TryParse writes 0 to page, so the initial 1 does not
            // survive.
            int.TryParse(pagerControl.visualStateTextBoxPageNum.Text, out page);

            // Only the upper bound is clamped here. For example, with 7 total pages, typing 12
            // loads page 7.
            pagerControl.CurrentPage = page > pagerControl.TotalPage ? pagerControl.TotalPage : page;

            RefreshItems();
        }

        void visualStateButtonLast_Click(object sender, RoutedEventArgs e)
        {
            pagerControl.CurrentPage = pagerControl.TotalPage;
            RefreshItems();
        }

        void visualStateButtonNext_Click(object sender, RoutedEventArgs e)
        {
            // The incremented page goes straight to RefreshItems, which sends it as page_no.
            pagerControl.CurrentPage = pagerControl.CurrentPage + 1;
            RefreshItems();
        }

        void visualStateButtonPre_Click(object sender, RoutedEventArgs e)
        {
            pagerControl.CurrentPage = pagerControl.CurrentPage - 1;
            RefreshItems();
        }

        void visualStateButtonFirst_Click(object sender, RoutedEventArgs e)
        {
            pagerControl.CurrentPage = 1;
            RefreshItems();
        }

        #region Window Inner Event
        private void window_Loaded(object sender, RoutedEventArgs e)
        {
            // Hide keeps only the authorization dialog visible until a session is granted. The
            // window is shown again only on success.
            _Dialog = new RequestTaoBaoSessionDialog();
            Hide();
            // The default filter covers items modified during the last month up to now.
            timeRangeSelector.Start = DateTime.Now.AddMonths(-1);
            timeRangeSelector.End = DateTime.Now;
            Window parentFrame = Window.GetWindow(this);
            // A false or null dialog result is treated as a failed authorization. The window shows
            // a message and closes.
            if (_Dialog.ShowDialog(parentFrame).GetValueOrDefault(false))
            {
                Show();
                TOP_SESSION = _Dialog.Top_Session;
                TOP_NICK = _Dialog.Top_VisitorNick;
                getItemCats(_Dialog.Top_Session, _Dialog.Top_VisitorNick);
                comboBoxTOPItemStatus.ItemsSource = StaticFieldsFactory.ShopItemInfoInstance.TOPItemStatus.Rows;
                // Defaulting to "IN_STOCK" means the first search goes through getInventoryItem
                // rather than getOnSaleItem.
                comboBoxTOPItemStatus.SelectedValue = "IN_STOCK";
            }
            else
            {
                showMsg("提示", "授权失败");
                Close();
            }
        }

        #region time step cat
        /// <summary>
        /// Gathers the filters from the combo boxes, the time range and the text box, then loads
        /// the pager's current page into the grid from one of the two TOP queries.
        /// </summary>
        private void RefreshItems()
        {
            long cid = 0, page_no = 0;
            string seller_cids = "";
            string q = "";

            page_no = pagerControl.CurrentPage;

            // A null or 0 selection leaves cid at 0, which sends no category filter. The selected
            // value must be a boxed int for the cast to succeed.
            if (((int)(comboBoxTOPCat.SelectedValue == null ? 0 : comboBoxTOPCat.SelectedValue)) != 0)
            {
                cid = (int)comboBoxTOPCat.SelectedValue;
            }
            if (((int)(comboBoxTOPSubCat.SelectedValue == null ? 0 : comboBoxTOPSubCat.SelectedValue)) != 0)
            {
                // The seller category id is sent as a string because the request field SellerCids
                // takes a string.
                seller_cids = ((int)comboBoxTOPSubCat.SelectedValue).ToString();
            }
            DateTime start = timeRangeSelector.Start;
            DateTime end = timeRangeSelector.End;
            // The query text is used only when the text box reports ReadyToUpdate. Otherwise an
            // empty query is sent.
            if (visualStateTextBoxQ.ReadyToUpdate)
            {
                q = visualStateTextBoxQ.Text;
            }
            // Only "ON_SALE" uses the on-sale query. Any other status, including the default
            // "IN_STOCK", is passed as the banner to the inventory query.
            if (String.Compare(comboBoxTOPItemStatus.SelectedValue as string, "ON_SALE") == 0)
            {
                getOnSaleItem(q, cid, seller_cids, page_no, start, end, _Dialog.Top_Session);
            }
            else
            {
                string banner = comboBoxTOPItemStatus.SelectedValue.ToString();
                getInventoryItem(q, cid, seller_cids, banner, page_no, start, end, _Dialog.Top_Session);
            }
        }
        private void preNextButtonSearch_Click(object sender, RoutedEventArgs e)
        {
            RefreshItems();
        }
        #endregion
        /// <summary>
        /// 全选/全不选
        /// </summary>
        private void checkBox_SelectAll_Click(object sender, RoutedEventArgs e)
        {
            // Only TOPSimpleItem rows are touched. Refresh is then needed because changing
            // IsSelected on the bound objects is not shown otherwise.
            foreach (var item in dataGridResults.Items)
            {
                if (item is TOPSimpleItem)
                {
                    (item as TOPSimpleItem).IsSelected = checkBox_SelectAll.IsChecked.GetValueOrDefault(false);
                }
            }
            dataGridResults.Items.Refresh();
        }
        #region  items import
        private void visualStateButtonImport_Click(object sender, RoutedEventArgs e)
        {
            // The dialog's InPrice and Sign become the purchase-price ratio and markup mode that
            // downTbShop uses for each item.
            InportSetpriceDialog setpriceDialog = new InportSetpriceDialog("设置进货价比率");
            setpriceDialog.Message = "进货价=价格*";
            if (setpriceDialog.ShowDialog(Window.GetWindow(this)).GetValueOrDefault(false))
            {
                this.progressCycle.Show();
                this.IsEnabled = false;
                // InPrice must parse as a decimal.
                inprice = decimal.Parse(setpriceDialog.InPrice);
                sign = setpriceDialog.Sign;
                // The progress ring is shown and the window disabled here. They are released only
                // through showMsg, either for the empty-selection message or for the batch
                // summary.
                this.Topmost = false;
                // The success and failure counters and the failed-name list are reset for the new
                // batch, but all is not reset here; it only grows in the loop below.
                _hasImportedItemsCount = 0;
                _failedImportedItemsCount = 0;
                _failedImportItems = new List<string>();
                StringBuilder numIids = new StringBuilder();
                foreach (var item in dataGridResults.Items)
                {
                    if (item is TOPSimpleItem && (item as TOPSimpleItem).IsSelected)
                    {
                        // Builds a semicolon-terminated id list. For example, checked ids 101 and
                        // 202 give "101;202;", which becomes the NumIids of the ItemsListGet
                        // request.
                        numIids.Append(String.Format("{0};", (item as TOPSimpleItem).NumIid.ToString()));
                        all++;
                    }
                }
                if (numIids.Length > 0)
                {
                    queryItemList(numIids.ToString(), _Dialog.Top_Session);
                }
                else
                {
                    // Going through showMsg also re-enables the window and closes the progress
                    // ring opened above.
                    showMsg("提示", "没有选中要导入的商品！");
                }
            }
        }
        #endregion
        /// <summary>
        /// Rows whose Title is in _failedImportItems get background "#86B987" and are unchecked.
        /// Other checked rows get a white background and stay checked. The select-all box is then
        /// cleared, and the grid is refreshed so the changed properties show.
        /// </summary>
        private void HighLightFailedRow(List<String> failedImportItems)
        {
            foreach (var item in dataGridResults.Items)
            {
                if (item is TOPSimpleItem && _failedImportItems.Contains((item as TOPSimpleItem).Title))
                {
                    (item as TOPSimpleItem).BackColor = "#86B987";
                    (item as TOPSimpleItem).IsSelected = false;
                }
                else if ((item as TOPSimpleItem).IsSelected)
                {
                    (item as TOPSimpleItem).BackColor = "#FFFFFF";
                    (item as TOPSimpleItem).IsSelected = true;
                }
            }
            checkBox_SelectAll.IsChecked = false;
            dataGridResults.Items.Refresh();
        }
        #endregion

        #region 业务事件处理
        /// <summary>
        /// Runs when a SHOP/ADD execution raises an error. It counts one failure for this window's
        /// batch.
        /// </summary>
        [BusinessEventHandler("SHOP", "ADD", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SHOP_ADD_ExceptionHandler(Object sender, BusinessExceptionEventArgs args)
        {
            // The engine may raise this event off the UI thread. BeginInvoke queues the work on
            // this window's dispatcher, so the counters and controls are only touched there.
            Dispatcher.BeginInvoke(new BusinessExceptionDelegate(
                (obj, arg) =>
                {
                    // The engine broadcasts SHOP/ADD events to every attached handler. Only
                    // executions this window submitted (it passes itself as executor in
                    // queryItemList) are counted.
                    if (arg.CurrentExecutor == this)
                    {
                        _failedImportedItemsCount++;
                        // For example, with all = 3, two executed events followed by one exception
                        // event bring the sum to 3 on the last one. The summary then reports 3
                        // imported, 1 failed, and the counters reset.
                        if (this._hasImportedItemsCount + _failedImportedItemsCount == all)
                        {
                            HighLightFailedRow(_failedImportItems);
                            showMsg("导入提示", "导入" + all + "个,其中" + _failedImportedItemsCount + "个导入失败！");
                            all = 0;
                            _hasImportedItemsCount = 0;
                            _failedImportedItemsCount = 0;
                            _failedImportItems.Clear();
                        }
                    }
                }
            ), sender, args);
        }

        /// <summary>
        /// Runs when a SHOP/ADD execution finishes. It counts one success and applies the same
        /// completion check as the error handler.
        /// </summary>
        [BusinessEventHandler("SHOP", "ADD", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SHOP_ADD_ExecutedHandler(Object sender, BusinessModuleExecutedEventArgs args)
        {
            Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(
                (obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        _hasImportedItemsCount++;
                        // The "wname" entry of the results is added to the list that
                        // HighLightFailedRow matches against row titles.
                        _failedImportItems.Add(arg.Results["wname"].ToString());
                        if (this._hasImportedItemsCount + _failedImportedItemsCount == all)
                        {
                            HighLightFailedRow(_failedImportItems);
                            showMsg("导入提示", "导入" + all + "个,其中" + _failedImportedItemsCount + "个导入失败！");
                            all = 0;
                            _hasImportedItemsCount = 0;
                            _failedImportedItemsCount = 0;
                            _failedImportItems.Clear();
                        }
                    }
                }
            ), sender, args);
        }

        /// <summary>
        /// Runs when a SHOP/ADD execution starts, keeping the window disabled with the progress
        /// ring visible while the submission runs.
        /// </summary>
        [BusinessEventHandler("SHOP", "ADD", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SHOP_ADD_ExecuteHandler(Object sender, BusinessModuleExecuteEventArgs args)
        {
            Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(
                (obj, arg) =>
                {
                    if (arg.CurrentExecutor == this)
                    {
                        this.IsEnabled = false;
                        this.progressCycle.Show();
                    }
                }
            ), sender, args);
        }

        /// <summary>
        /// Shows a modal message box owned by this window. After it closes, the window is
        /// re-enabled and the progress ring is closed. Every path that ends a busy state goes
        /// through here.
        /// </summary>
        private void showMsg(String title, String message)
        {
            FennonexMessageBox fennonexMsg = new FennonexMessageBox();
            fennonexMsg.Title = title;
            fennonexMsg.Message = message;
            fennonexMsg.ShowDialog(Window.GetWindow(this));

            this.IsEnabled = true;
            this.progressCycle.Close();
        }
        #endregion

        #region Operator Message
        /// <summary>
        /// Removes the handlers attached in the constructor, so the engine stops calling this
        /// window for SHOP/ADD events.
        /// </summary>
        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }
        #endregion

        #region window event
        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void dialogInnerFrameControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        #region Get ItemCats

        /// <summary>
        /// Loads the top-level Taobao item categories and the seller's own categories into the two
        /// filter combo boxes and into the shared tables of
        /// StaticFieldsFactory.ShopItemInfoInstance.
        /// </summary>
        private void getItemCats(String tbsession, string top_viistNick)
        {
            ITopClient client = new DefaultTopClient(GlobalParameters.TAOBAO_API_URL, "YOUR_APP_KEY", "YOUR_APP_SECRET");
            ItemcatsGetRequest req = new ItemcatsGetRequest();
            req.Fields = "cid,parent_cid,name,is_parent,status,sort_order";
            // ParentCid 0 requests the root-level categories.
            req.ParentCid = 0;
            ItemcatsGetResponse rsp = client.Execute(req, tbsession);
            // Both shared tables are cleared before loading, so reopening the dialog does not
            // duplicate rows.
            StaticFieldsFactory.ShopItemInfoInstance.TOPItemCats.Clear();
            StaticFieldsFactory.ShopItemInfoInstance.TOPItemCats.LoadTOPItemCats(rsp.ItemCats);
            comboBoxTOPCat.ItemsSource = StaticFieldsFactory.ShopItemInfoInstance.TOPItemCats.Rows;
            comboBoxTOPCat.SelectedIndex = 0;
            // The category box is disabled with value 0, so RefreshItems always sends cid 0 and
            // the marketplace category is never filtered.
            comboBoxTOPCat.IsEnabled = false;
            comboBoxTOPCat.SelectedValue = 0;
            #region SellerCat
            SellercatsListGetRequest rs = new SellercatsListGetRequest();
            rs.Nick = top_viistNick;

            SellercatsListGetResponse response = client.Execute(rs, tbsession);
            StaticFieldsFactory.ShopItemInfoInstance.TOPSellerCats.Clear();
            StaticFieldsFactory.ShopItemInfoInstance.TOPSellerCats.LoadTOPSellerCats(response.SellerCats);
            comboBoxTOPSubCat.ItemsSource = StaticFieldsFactory.ShopItemInfoInstance.TOPSellerCats.Rows;
            comboBoxTOPSubCat.SelectedIndex = 0;
            // Value 0 means no seller category filter until the user picks one.
            comboBoxTOPSubCat.SelectedValue = 0;
            #endregion
        }
        #endregion
        #region Search Method
        /// <summary>
        /// 搜索在线商品
        /// </summary>
        /// <param name="q"></param>
        /// <param name="cid"></param>
        /// <param name="seller_cids"></param>
        /// <param name="page_no"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="tbsession"></param>
        private void getOnSaleItem(String q, long cid, string seller_cids, long page_no, DateTime start, DateTime end, string tbsession)
        {
            // Fetches one page of on-sale items, sorted by listing time ascending, restricted to
            // the given modified-time range, and binds it to the grid.
            ITopClient client = new DefaultTopClient(GlobalParameters.TAOBAO_API_URL, "YOUR_APP_KEY", "YOUR_APP_SECRET");
            ItemsOnsaleGetRequest req = new ItemsOnsaleGetRequest();
            req.Fields = "num_iid,title,price,detail_url,wap_detail_url,nick,desc,location,item_weight,item_size,postage_id,outer_id,created,modified,list_time";
            req.OrderBy = "list_time:asc";//order
            req.IsTaobao = true;
            req.PageSize = 20;
            req.Q = q;
            req.Cid = cid;
            req.SellerCids = seller_cids;
            req.PageNo = page_no;
            req.StartModified = start;
            req.EndModified = end;
            ItemsOnsaleGetResponse rsp = client.Execute(req, tbsession);
            IEnumerable<TOPSimpleItem> allItems = rsp.Items
                .Select(item => new TOPSimpleItem(false, item.NumIid, item.Title, item.Price, item.PostageId));
            dataGridResults.ItemsSource = allItems;
            // TotalResults drives the pager's total size and so its page count.
            pagerControl.TotalSize = Convert.ToInt32(rsp.TotalResults);
            checkBox_SelectAll.IsChecked = false;
        }
        /// <summary>
        /// 搜索库存商品
        /// </summary>
        /// <param name="q"></param>
        /// <param name="cid"></param>
        /// <param name="seller_cids"></param>
        /// <param name="page_no"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="tbsession"></param>
        private void getInventoryItem(String q, long cid, string seller_cids, string banner, long page_no, DateTime start, DateTime end, string tbsession)
        {
            // Runs the same query against the inventory list, filtered by the banner status taken
            // from the status combo box.
            ITopClient client = new DefaultTopClient(GlobalParameters.TAOBAO_API_URL, "YOUR_APP_KEY", "YOUR_APP_SECRET");
            ItemsInventoryGetRequest req = new ItemsInventoryGetRequest();
            req.Fields = "num_iid,title,price,detail_url,wap_detail_url,nick,seller_id,desc,location,item_weight,item_size,postage_id,outer_id,created,modified,list_time";
            req.OrderBy = "list_time:asc";//order
            req.IsTaobao = true;
            req.PageSize = 20;
            req.Q = q;
            req.Cid = cid;
            req.SellerCids = seller_cids;
            req.Banner = banner;
            req.PageNo = page_no;
            req.StartModified = start;
            req.EndModified = end;
            ItemsInventoryGetResponse rsp = client.Execute(req, tbsession);
            List<Item> items = rsp.Items;
            IEnumerable<TOPSimpleItem> allItems = items
                .Select(temp => new TOPSimpleItem(true, temp.NumIid, temp.Title, temp.Price, temp.PostageId));
            dataGridResults.ItemsSource = allItems;
            pagerControl.TotalSize = (int)rsp.TotalResults;
            checkBox_SelectAll.IsChecked = true;
        }
        /// <summary>
        /// 根据宝贝id查找价格等信息
        /// </summary>
        /// <param name="numIids"></param>
        /// <param name="tbsession"></param>
        private void queryItemList(String numIids, string tbsession)
        {
            // Fetches full details for the given id list and turns each returned item into an
            // add-wares request. Each request is either counted as a failure on the spot or
            // submitted to SHOP/ADD, whose handlers finish the count.
            ITopClient client = new DefaultTopClient(GlobalParameters.TAOBAO_API_URL, "YOUR_APP_KEY", "YOUR_APP_SECRET");
            ItemsListGetRequest req = new ItemsListGetRequest();
            req.Fields = "num_iid,title,nick,price,globalStockType,postFee,express_fee,ems_fee,stuff_status,item_img.url,pic_url,item_imgs,modified,list_time,outer_id,desc,detail_url,props,location,props_name,item_weight,item_size";
            // NumIids is the semicolon-separated list built in visualStateButtonImport_Click.
            req.NumIids = numIids;
            ItemsListGetResponse rsp = client.Execute(req, tbsession);
            foreach (var item in rsp.Items)
            {
                // downTbShop applies the markup mode and ratio to the item's price.
                FennoNex.Material.ServiceDataContract.Wares.AddWaresRequest requestData = cn.fennonex.desktop.fenxiao.common.tbapihelper.top_item_add.downTbShop(item, sign, inprice);
                // A CategoryOne of 0 is counted as a failure without submitting. If this was the
                // last pending item, the summary is shown here rather than in a handler.
                if (requestData.CategoryOne == 0)
                {
                    _failedImportedItemsCount++;
                    if (this._hasImportedItemsCount + _failedImportedItemsCount == all)
                    {
                        HighLightFailedRow(_failedImportItems);
                        showMsg("导入提示", "导入" + all + "个,其中" + _failedImportedItemsCount + "个导入失败！");
                        all = 0;
                        _hasImportedItemsCount = 0;
                        _failedImportedItemsCount = 0;
                        _failedImportItems.Clear();
                    }
                }
                else
                {
                    #region Template
                    // ShipType 2 means the item uses a delivery template whose id is carried in
                    // ShipFee. The local template service is checked first.
                    if (requestData.ShipType == 2)
                    {
                        //查找物流自提
                        FennoNex.Material.ServiceDataContract.Template.QueryTemplateByIdRequest srequest = new FennoNex.Material.ServiceDataContract.Template.QueryTemplateByIdRequest();
                        srequest.Tid = requestData.ShipFee;
                        srequest.Token = BusinessEngine.Default.CurrentContext.Token;
                        srequest.UserName = BusinessEngine.Default.CurrentContext.UserName;
                        FennoNex.Material.ServiceDataContract.Template.QueryTemplateByIdResponse tresponse = TemlateModule.getTemplateByTid(srequest);
                        // The template is copied from TOP only when the local service has none for
                        // this id or it belongs to another user. Otherwise no template is attached
                        // and the server's copy is relied on.
                        if (tresponse.TemplateWithDetailsInfo == null || tresponse.TemplateWithDetailsInfo.Userid.ToString() != BusinessEngine.Default.CurrentContext.UserId)
                        {
                            ITopClient client2 = new DefaultTopClient(GlobalParameters.TAOBAO_API_URL, "YOUR_APP_KEY", "YOUR_APP_SECRET");
                            DeliveryTemplateGetRequest template_request = new DeliveryTemplateGetRequest();
                            template_request.TemplateIds = requestData.ShipFee;
                            template_request.Fields = "template_id,userId,name,supportMethods,destCode,evmsStandard,computeType,addedType,addedFeeUnit,feeList";
                            DeliveryTemplateGetResponse template_response = client2.Execute(template_request, TOP_SESSION);
                            FennoNex.Material.DomainModule.Template.TemplateWithDetailsInfo str = new FennoNex.Material.DomainModule.Template.TemplateWithDetailsInfo();
                            // If TOP returns no template, str is built but never attached, and the
                            // request is submitted without TemplateWithDetails.
                            if (template_response != null && template_response.DeliveryTemplates.Count > 0)
                            {
                                str.Name = template_response.DeliveryTemplates[0].Name;
                                str.Tid = requestData.ShipFee;
                                str.Userid = int.Parse(BusinessEngine.Default.CurrentContext.UserId);
                                str.Valuation = 0;
                                str.Source = "TOP";
                                List<FennoNex.Material.DomainModule.Template.TemplateDetailsInfo> f1 = new List<FennoNex.Material.DomainModule.Template.TemplateDetailsInfo>();
                                // Each TOP fee entry becomes one TemplateDetailsInfo for the same
                                // template id. AddFee and StartFee arrive as strings and must
                                // parse as decimals.
                                for (int i = 0; i < template_response.DeliveryTemplates[0].FeeList.Count; i++)
                                {
                                    FennoNex.Material.DomainModule.Template.TemplateDetailsInfo mode = new FennoNex.Material.DomainModule.Template.TemplateDetailsInfo();
                                    mode.Tid = requestData.ShipFee;
                                    mode.Add_fee = decimal.Parse(template_response.DeliveryTemplates[0].FeeList[i].AddFee);
                                    mode.Add_standard = template_response.DeliveryTemplates[0].FeeList[i].AddStandard;
                                    mode.Destination = template_response.DeliveryTemplates[0].FeeList[i].Destination;
                                    mode.Service_type = template_response.DeliveryTemplates[0].FeeList[i].ServiceType;
                                    mode.Start_fee = decimal.Parse(template_response.DeliveryTemplates[0].FeeList[i].StartFee);
                                    mode.Start_standard = template_response.DeliveryTemplates[0].FeeList[i].StartStandard;
                                    f1.Add(mode);
                                }
                                str.TemplateDetailList = f1;
                                // The copied template, tagged with source "TOP" and owned by the
                                // current user, travels with the add request.
                                requestData.TemplateWithDetails = str;
                            }
                        }
                    }
                    #endregion
                    // The request is passed under the key "wname", the same key the executed
                    // handler reads from its results.
                    Dictionary<string, object> inputData = new Dictionary<string, object>();
                    inputData.Add("wname", requestData);
                    // Passing this as executor is what lets the SHOP/ADD handlers recognise their
                    // own submissions through CurrentExecutor.
                    BusinessEngine.Default.Execute("SHOP", "ADD", inputData, this);
                }
            }
        }
        #endregion
        #endregion
    }
}
