/*
 * Lists shop items fetched through the business engine's SEARCHALLITEM request and writes the
 * selected ones, with one downloaded main image each, to a tab-separated file. A query starts from
 * UserControl_Loaded or the query button, which pass the control itself to BusinessEngine.Execute
 * as the executor. The three attributed handlers are hooked up by the constructor and removed by
 * DeatchHandlers. They move each engine event onto the UI thread and act only on this control's
 * own requests, disabling the control, filling the grid or showing an error. Selection lives in
 * each grid item's Back_IsSelected flag, which the select-all box and the save button share. The
 * save button also drives progressBarUpload and progressCycle while it exports.
 */
#pragma warning disable 1591

namespace cn.fennonex.desktop.fenxiao.ui.control.module {
    
    
    public partial class ShopitemToCSV : System.Windows.Controls.UserControl, cn.fennonex.desktop.fenxiao.service.business.IBusinessEventHandler {
        
        /// <summary>
        /// Used for every message box this control shows; each showMsg call is also handed
        /// progressCycle.
        /// </summary>
        private cn.fennonex.desktop.fenxiao.common.GlobalHelper helper;
        
        /// <summary>
        /// The helper is created before InitializeComponent so it exists before any event can fire.
        /// Handlers are attached last, after the named elements they touch are built. The engine
        /// receives the control itself, whose three handler methods carry BusinessEventHandler
        /// attributes naming SHOP, SEARCHALLITEM and the event-args type each one takes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ShopitemToCSV() {
            this.helper = new cn.fennonex.desktop.fenxiao.common.GlobalHelper();
            InitializeComponent();
            cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.AutoAttachHandler(this);
        }
        
        /// <summary>
        /// Reports a failed SEARCHALLITEM run to the user and turns the control back on, since the
        /// execute handler disabled it.
        /// </summary>
        [cn.fennonex.desktop.fenxiao.service.business.BusinessEventHandler("SHOP", "SEARCHALLITEM", typeof(cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionEventArgs), "业务模块执行错误")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SHOP_SEARCHALLITEM_ExceptionHandler(object sender, cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionEventArgs args) {
            // BeginInvoke queues the work on the control's UI thread without waiting, so the
            // handler returns at once on whatever thread the engine raised it from.
            this.Dispatcher.BeginInvoke(new cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionDelegate(delegate(object obj, cn.fennonex.desktop.fenxiao.service.business.BusinessExceptionEventArgs arg)
            {
                // Other controls may run SEARCHALLITEM too; only a run whose executor is this
                // control, as passed to Execute, is handled here.
                if (arg.CurrentExecutor == this)
                {
                    // The text shown is built from the exception's Message property.
                    this.helper.showMsg("查询商品", string.Format("当前操作不能完成：{0}", arg.TraceException.Message), this.progressCycle);
                    this.IsEnabled  = true;
                }
            }), sender, args) ;
        }
        
        /// <summary>
        /// Takes the query result off the event and binds it to the grid. It also clears the
        /// select-all box, turns the control back on and closes the busy cycle, ending the state
        /// begun by the execute handler.
        /// </summary>
        [cn.fennonex.desktop.fenxiao.service.business.BusinessEventHandler("SHOP", "SEARCHALLITEM", typeof(cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SHOP_SEARCHALLITEM_ExecutedHandler(object sender, cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedEventArgs args) {
            this.Dispatcher.BeginInvoke(new cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedDelegate(delegate(object obj, cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecutedEventArgs arg)
            {
                if (arg.CurrentExecutor == this)
                {
                    // The response is read from the results under RESULT_ID; a missing entry or
                    // one of another type gives null through the 'as' cast.
                    FennoNex.Material.ServiceDataContract.Wares.QueryWaresFullInfoListResponse response = arg.Results[cn.fennonex.desktop.fenxiao.ui.control.common.UIModelUtil.RESULT_ID] as FennoNex.Material.ServiceDataContract.Wares.QueryWaresFullInfoListResponse;
                    // Both a null response and an empty list clear the grid rather than leaving
                    // the previous items showing.
                    if ((response != null) && (response.WaresFullInfoList.Count > 0))
                    {
                        // The list is copied into a new ObservableCollection, so the grid holds
                        // its own collection and not the response's list.
                        this.dataGridOnOfferShopItemList.ItemsSource = new System.Collections.ObjectModel.ObservableCollection<FennoNex.Material.DomainModule.Wares.WaresFullInfo>(response.WaresFullInfoList);
                    }
                    else
                    {
                        this.dataGridOnOfferShopItemList.ItemsSource = null;
                    }
                    // New items are bound without any selection, so the select-all box is reset to
                    // match them.
                    this.checkBoxSelectAll.IsChecked = false;
                    this.IsEnabled = true;
                    progressCycle.Close();
                }
            }), sender, args);
        }
        
        /// <summary>
        /// Runs when the engine starts a SEARCHALLITEM module. The executed and exception handlers
        /// are the only places that turn the control back on afterwards.
        /// </summary>
        [cn.fennonex.desktop.fenxiao.service.business.BusinessEventHandler("SHOP", "SEARCHALLITEM", typeof(cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SHOP_SEARCHALLITEM_ExecuteHandler(object sender, cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteEventArgs args) {
            // Only this control's own SEARCHALLITEM requests disable it and show the busy cycle.
            this.Dispatcher.BeginInvoke(new cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteDelegate(delegate(object obj, cn.fennonex.desktop.fenxiao.service.business.module.BusinessModuleExecuteEventArgs arg)
            {
                if (arg.CurrentExecutor == this)
                {
                    this.IsEnabled = false;
                    progressCycle.Show();
                }
            }), sender, args);
        }
        
        /// <summary>
        /// Undoes the constructor's AutoAttachHandler. Without this call the engine keeps the
        /// control as a handler.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DeatchHandlers() {
            cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.AutoDetachHandler(this);
        }
        
        /// <summary>
        /// Copies the select-all box's state into Back_IsSelected on every WaresFullInfo in the
        /// grid; items of any other type are skipped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void checkBoxSelectAll_Click(object sender, System.Windows.RoutedEventArgs e) {
            foreach (var newVar in this.dataGridOnOfferShopItemList.Items) {
                if (newVar is FennoNex.Material.DomainModule.Wares.WaresFullInfo) {
                    (newVar as FennoNex.Material.DomainModule.Wares.WaresFullInfo).Back_IsSelected = (checkBoxSelectAll.IsChecked.Value) ? true : false;
                }
            }
            // Refresh makes the grid re-read its items, so the rows show the flags that were just
            // set.
            this.dataGridOnOfferShopItemList.Items.Refresh();
        }
        
        /// <summary>
        /// Every load starts with the select-all box cleared and issues a fresh query.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            this.checkBoxSelectAll.IsChecked = false;
            RefreshItems();
        }
        
        /// <summary>
        /// Builds a query with a fixed ShelvesStatus of 2 and the token and user name from the
        /// engine's current context. The request is sent under REQUEST_ID, and the result comes
        /// back through the three SEARCHALLITEM handlers, because this control is passed as the
        /// executor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RefreshItems() {
            FennoNex.Material.ServiceDataContract.Wares.QueryWaresFullInfoListRequest request = new FennoNex.Material.ServiceDataContract.Wares.QueryWaresFullInfoListRequest();
            request.ShelvesStatus = 2;
            request.Token = cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.Token;
            request.UserName = cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.UserName;
            System.Collections.Generic.Dictionary<string, object> param = new System.Collections.Generic.Dictionary<string, object>();
            param.Add(cn.fennonex.desktop.fenxiao.ui.control.common.UIModelUtil.REQUEST_ID, request);
            cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.Execute(cn.fennonex.desktop.fenxiao.service.business.Constants.Businesses.SHOP_MANAGEMENT, "SEARCHALLITEM", param, this);
        }
        
        /// <summary>
        /// Exports the selected items. A first pass stops at the first selected item; if none is
        /// found, a message is shown and the progress bar is never made visible. Otherwise the
        /// table is built, and a save dialog picks the target. Each selected item then adds a row,
        /// rewrites the file and downloads its image.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void visualStateButtonSaveCsv_Click(object sender, System.Windows.RoutedEventArgs e) {
            bool haveSelectedItem = false;
            foreach (var newVar in this.dataGridOnOfferShopItemList.Items) {
                if (newVar is FennoNex.Material.DomainModule.Wares.WaresFullInfo) {
                    if ((newVar as FennoNex.Material.DomainModule.Wares.WaresFullInfo).Back_IsSelected == true) {
                        haveSelectedItem = true;
                        break;
                    }
                }
            }
            if (haveSelectedItem) {
                // The bar's maximum is the count of all grid items, not only selected ones,
                // because the export loop below advances it once for every item.
                InitAndShowUploadProcess(this.dataGridOnOfferShopItemList.Items.Count);
                progressCycle.Show();
                System.Data.DataTable csvData = new System.Data.DataTable();
                // Every column is typed string. Rows.Add further down fills these 44 columns
                // strictly by position, so adding, removing or moving a column needs the same
                // change in that value array.
                csvData.Columns.AddRange(new System.Data.DataColumn[] {
                            new System.Data.DataColumn("宝贝名称", typeof(string)),
                            new System.Data.DataColumn("宝贝类目", typeof(string)),
                            new System.Data.DataColumn("店铺类目", typeof(string)),
                            new System.Data.DataColumn("新旧程度", typeof(string)),
                            new System.Data.DataColumn("省", typeof(string)),
                            new System.Data.DataColumn("城市", typeof(string)),
                            new System.Data.DataColumn("出售方式", typeof(string)),
                            new System.Data.DataColumn("宝贝价格", typeof(string)),
                            new System.Data.DataColumn("加价幅度", typeof(string)),
                            new System.Data.DataColumn("宝贝数量", typeof(string)),
                            new System.Data.DataColumn("有效期", typeof(string)),
                            new System.Data.DataColumn("运费承担", typeof(string)),
                            new System.Data.DataColumn("平邮", typeof(string)),
                            new System.Data.DataColumn("EMS", typeof(string)),
                            new System.Data.DataColumn("快递", typeof(string)),
                            new System.Data.DataColumn("橱窗推荐", typeof(string)),
                            new System.Data.DataColumn("开始时间", typeof(string)),
                            new System.Data.DataColumn("宝贝描述", typeof(string)),
                            new System.Data.DataColumn("宝贝属性", typeof(string)),
                            new System.Data.DataColumn("宝贝售后服务", typeof(string)),
                            new System.Data.DataColumn("店铺推荐商品", typeof(string)),
                            new System.Data.DataColumn("邮费模板ID", typeof(string)),
                            new System.Data.DataColumn("图片状态", typeof(string)),
                            new System.Data.DataColumn("代充类型", typeof(string)),
                            new System.Data.DataColumn("附加码", typeof(string)),
                            new System.Data.DataColumn("宝贝主图", typeof(string)),
                            new System.Data.DataColumn("操作", typeof(string)),
                            new System.Data.DataColumn("宝贝链接", typeof(string)),
                            new System.Data.DataColumn("一口价", typeof(string)),
                            new System.Data.DataColumn("拍卖底价", typeof(string)),
                            new System.Data.DataColumn("阶梯形自定义数组", typeof(string)),
                            new System.Data.DataColumn("宝贝白底图", typeof(string)),
                            new System.Data.DataColumn("生成3D实拍图商品的拍摄角度", typeof(string)),
                            new System.Data.DataColumn("颜色规格", typeof(string)),
                            new System.Data.DataColumn("宝贝条形码", typeof(string)),
                            new System.Data.DataColumn("库存计数", typeof(string)),
                            new System.Data.DataColumn("支持会员打折", typeof(string)),
                            new System.Data.DataColumn("属性值备注", typeof(string)),
                            new System.Data.DataColumn("尺码库ID", typeof(string)),
                            new System.Data.DataColumn("扩展字段1", typeof(string)),
                            new System.Data.DataColumn("扩展字段2", typeof(string)),
                            new System.Data.DataColumn("扩展字段3", typeof(string)),
                            new System.Data.DataColumn("扩展字段4", typeof(string)),
                            new System.Data.DataColumn("扩展字段5", typeof(string))
                        });
                System.Windows.Forms.SaveFileDialog ofd = new System.Windows.Forms.SaveFileDialog() {
                    Filter = "|*.csv",
                    DefaultExt = "*.csv"
                };
                // Cancelling the dialog only closes the busy cycle; nothing is written and no
                // message is shown.
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    string fileName = ofd.FileName;
                    int checkNum = 0;
                    int selectedNum = 0;
                    foreach (var newVar in this.dataGridOnOfferShopItemList.Items) {
                        // selectedNum counts every item visited, selected or not. With 40 grid
                        // items the bar steps from 1 to 40 and ends at its maximum.
                        SetCurrentUploadProcess(selectedNum = selectedNum + 1);
                        if (newVar is FennoNex.Material.DomainModule.Wares.WaresFullInfo) {
                            if ((newVar as FennoNex.Material.DomainModule.Wares.WaresFullInfo).Back_IsSelected == true) {
                                // Every failure while exporting one item lands in the empty catch
                                // below, and that item is skipped. checkNum is raised before the
                                // work, so a skipped item is still counted in the final message.
                                try {
                                    checkNum++;
                                    FennoNex.Material.DomainModule.Wares.WaresFullInfo wares = newVar as FennoNex.Material.DomainModule.Wares.WaresFullInfo;
                                    string waresPrice = "";
                                    // Each SKU adds "price,stock,propId;". Two SKUs give, for
                                    // example, "9.9,5,1:2;19.9,3,1:3;", and the last semicolon is
                                    // kept here.
                                    foreach (var newVar2 in wares.WaresSkuList) {
                                        waresPrice = waresPrice + newVar2.SkuPrice + "," + newVar2.SkuStock + "," + newVar2.SkuPropId + ";";
                                    }
                                    // The timestamp is computed once and used both as the image
                                    // column's value and as the local name of the downloaded
                                    // image, which ties the row to its file.
                                    string waresPic = System.DateTime.Now.ToString("yyyyMMddHHmmssffff");
                                    string shipType = "";
                                    string shipTypeTmp = "";
                                    string shipTypePost = "";
                                    string shipTypeEms = "";
                                    string shipTypeExpress = "";
                                    // ShipType 1 expects ShipFee with at least three '|'-separated
                                    // parts. "10|12|20" gives "10", "12" and "20" for the tmp,
                                    // post and ems values. Fewer parts throw, and the item is
                                    // skipped before any row is added. Type 2 copies ShipFee
                                    // whole, type 3 sets only the code, and any other value leaves
                                    // all five strings empty.
                                    if (wares.ShipType == 1) {
                                        shipTypeTmp = wares.ShipFee.Split('|')[0];
                                        shipTypePost = wares.ShipFee.Split('|')[1];
                                        shipTypeEms = wares.ShipFee.Split('|')[2];
                                        shipType = "1";
                                    }
                                    else if (wares.ShipType == 2) {
                                        shipTypeExpress = wares.ShipFee;
                                        shipType = "2";
                                    }
                                    else if (wares.ShipType == 3) {
                                        shipType = "3";
                                    }
                                    string waresPropIds = "";
                                    string waresPropNames = "";
                                    // The inner catch only rethrows, so an error here still
                                    // reaches the per-item catch.
                                    try {
                                        for (int j = 0; j < wares.WaresSkuList.Count; j++) {
                                            waresPropIds = waresPropIds + wares.WaresSkuList[j].SkuPropId + ";";
                                            waresPropNames = waresPropNames + wares.WaresSkuList[j].SkuPropNameValue + ";";
                                        }
                                    }
                                    catch (System.Exception) {
                                        throw;
                                    }
                                    // The loops above end every entry with ';'; these lines drop
                                    // that last one ("a;b;" becomes "a;b"), and an empty string
                                    // stays empty.
                                    waresPropIds = (waresPropIds.Length > 0) ? waresPropIds.Substring(0, waresPropIds.Length - 1) : "";
                                    waresPropNames = (waresPropNames.Length > 0) ? waresPropNames.Substring(0, waresPropNames.Length - 1) : "";
                                    // Values are matched to columns by position. The description
                                    // has three fixed notice phrases removed before it is written.
                                    csvData.Rows.Add(new object[] {
                                        wares.Title,
                                        wares.TaobaoCategory,
                                        "",
                                        0,
                                        wares.Province,
                                        wares.City,
                                        1,
                                        wares.OutPrice,
                                        "",
                                        wares.Stock,
                                        7,
                                        shipType,
                                        shipTypeTmp,
                                        shipTypePost,
                                        shipTypeEms,
                                        0,
                                        1,
                                        1,
                                        0,
                                        "",
                                        wares.Description.Replace("当前条件不足150,", "").Replace("请上传更多图片使其满足150以上,", "").Replace("非描述说明性质的图片只能上传到商品图片和白底图区域请勿作为描述使用,", ""),
                                        wares.PropIdStrs,
                                        shipTypeExpress,
                                        0,
                                        "",
                                        200,
                                        "1:1",
                                        0,
                                        (waresPic + ".jpg"),
                                        "",
                                        waresPrice,
                                        wares.InputPropIdStrs,
                                        wares.InputPropStrs,
                                        wares.OuterId,
                                        waresPropNames,
                                        0,
                                        0,
                                        0,
                                        1,
                                        wares.Owner,
                                        2,
                                        0,
                                        0,
                                        ""
                                    });
                                    // The whole table is rewritten on every selected item. After
                                    // the third exported item the file holds the header and three
                                    // rows. The row is written before the image is fetched, so a
                                    // failed download still leaves its row in the file.
                                    ExportDataGridToCSV(csvData, fileName);
                                    // The directory is taken from the chosen path up to its last
                                    // backslash. For "C:\out\items.csv" this gives "C:\out\". The
                                    // text after its last backslash is empty, so the image is
                                    // saved as "C:\out\<timestamp>.jpg", next to the export file.
                                    string waresPicPath = fileName.Substring(0, fileName.LastIndexOf("\\")) + @"\";
                                    DownloadOneFileByURLWithWebClient((waresPic + ".jpg"), (newVar as FennoNex.Material.DomainModule.Wares.WaresFullInfo).ImageUrl, (waresPicPath + waresPicPath.Substring(waresPicPath.LastIndexOf("\\") + 1)));
                                }
                                catch (System.Exception) {
                                }
                            }
                        }
                    }
                    // Reports checkNum as the count of exported items.
                    helper.showMsg("导出CSV", "成功导出" + checkNum.ToString() + "件商品.", progressCycle, true);
                    checkNum = 0;
                }
                else {
                    progressCycle.Close();
                }
            }
            else {
                helper.showMsg("导出CSV", "请先选择要导出的商品！", progressCycle);
            }
            // Runs on every path out of the method, including cancel and no selection.
            HideUploadProcess();
        }
        
        /// <summary>
        /// Writes the table as text: column names, then every row, each value followed by a tab and
        /// each line ended by WriteLine. FileMode.Create replaces any existing file, and the output
        /// is UTF-16 because Encoding.Unicode is used.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ExportDataGridToCSV(System.Data.DataTable dt, string path) {
            System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, System.Text.Encoding.Unicode);
            for (int i = 0; i < dt.Columns.Count; i++) {
                sw.Write(dt.Columns[i].ColumnName);
                sw.Write("\t");
            }
            sw.WriteLine("");
            for (int k = 0; k < dt.Rows.Count; k++) {
                for (int j = 0; j < dt.Columns.Count; j++) {
                    sw.Write(dt.Rows[k][j].ToString());
                    sw.Write("\t");
                }
                sw.WriteLine("");
            }
            sw.Flush();
            sw.Close();
        }
        
        /// <summary>
        /// Requests url + fileName, so url must end where the file name begins. It reads as many
        /// bytes as ContentLength states, stopping early if the stream ends. It replaces any
        /// existing local file, creates localPath if needed, and writes only the bytes actually
        /// read. localPath is joined to fileName directly, so it must end with a separator.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void DownloadOneFileByURL(string fileName, string url, string localPath, int timeout) {
            System.Net.HttpWebRequest Myrq = default(System.Net.HttpWebRequest);
            System.Net.HttpWebResponse myrp = default(System.Net.HttpWebResponse);
            // Timeout is in milliseconds, the unit HttpWebRequest uses.
            Myrq = ((System.Net.HttpWebRequest)(System.Net.WebRequest.Create((url + fileName))));
            Myrq.Timeout = timeout;
            myrp = ((System.Net.HttpWebResponse)(Myrq.GetResponse()));
            System.IO.Stream st = myrp.GetResponseStream();
            System.IO.BinaryReader BReader = new System.IO.BinaryReader(st);
            int totLen = int.Parse(myrp.ContentLength.ToString());
            byte[] by = new byte[totLen];
            int readLen = 0;
            // Read may return fewer bytes than asked for, so the loop keeps going until the full
            // length is read or a read returns no data.
            while (readLen < totLen) {
                int count = st.Read(by, readLen, totLen - readLen);
                if (count <= 0) {
                    break;
                }
                readLen += count;
            }
            if (System.IO.File.Exists((localPath + fileName))) {
                System.IO.File.Delete((localPath + fileName));
            }
            if ((System.IO.Directory.Exists(localPath) == false)) {
                System.IO.Directory.CreateDirectory(localPath);
            }
            System.IO.FileStream Fs = System.IO.File.Create((localPath + fileName));
            Fs.Write(by, 0, readLen);
            Fs.Close();
            BReader.Close();
        }
        
        /// <summary>
        /// Unlike DownloadOneFileByURL, url is fetched as given, and fileName only names the local
        /// copy. Any existing file is deleted and the directory is created first. localPath must
        /// end with a separator because it is joined to fileName directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void DownloadOneFileByURLWithWebClient(string fileName, string url, string localPath) {
            System.Net.WebClient wc = new System.Net.WebClient();
            if (System.IO.File.Exists((localPath + fileName))) {
                System.IO.File.Delete((localPath + fileName));
            }
            if ((System.IO.Directory.Exists(localPath) == false)) {
                System.IO.Directory.CreateDirectory(localPath);
            }
            wc.DownloadFile(url, (localPath + fileName));
        }
        /// <summary>
        /// Works like RefreshItems, but ShelvesStatus comes from the Tag of the selected
        /// ComboBoxItem in comboBoxSearchType. An item must be selected, and its Tag must convert
        /// to an int through Convert.ToInt32.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void visualStateButtonItemQuery_Click(object sender, System.Windows.RoutedEventArgs e) {
            FennoNex.Material.ServiceDataContract.Wares.QueryWaresFullInfoListRequest request = new FennoNex.Material.ServiceDataContract.Wares.QueryWaresFullInfoListRequest();
            request.ShelvesStatus = System.Convert.ToInt32(((System.Windows.FrameworkElement)(((System.Windows.Controls.ComboBoxItem)(this.comboBoxSearchType.SelectedItem)))).Tag);
            request.Token = cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.Token;
            request.UserName = cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.CurrentContext.UserName;
            System.Collections.Generic.Dictionary<string, object> param = new System.Collections.Generic.Dictionary<string, object>();
            param.Add(cn.fennonex.desktop.fenxiao.ui.control.common.UIModelUtil.REQUEST_ID, request);
            cn.fennonex.desktop.fenxiao.service.business.BusinessEngine.Default.Execute(cn.fennonex.desktop.fenxiao.service.business.Constants.Businesses.SHOP_MANAGEMENT, "SEARCHALLITEM", param, this);
        }
        
        /// <summary>
        /// Shows the bar and starts it at zero of maxProcessPos steps; SetCurrentUploadProcess then
        /// moves it and HideUploadProcess ends it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitAndShowUploadProcess(int maxProcessPos) {
            this.progressBarUpload.Visibility = System.Windows.Visibility.Visible;
            this.progressBarUpload.Maximum = maxProcessPos;
            this.progressBarUpload.Value = 0;
        }
        
        /// <summary>
        /// Sets the bar's Value through its dispatcher with Invoke, which waits for the change. The
        /// change is queued at Background priority, so higher-priority dispatcher work is handled
        /// first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetCurrentUploadProcess(int curPos) {
            this.progressBarUpload.Dispatcher.Invoke(new System.Action<System.Windows.DependencyProperty, object>(this.progressBarUpload.SetValue), System.Windows.Threading.DispatcherPriority.Background, System.Windows.Controls.Primitives.RangeBase.ValueProperty, (double)curPos);
        }
        
        /// <summary>
        /// Hidden keeps the bar's layout space reserved, unlike Collapsed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void HideUploadProcess() {
            this.progressBarUpload.Visibility = System.Windows.Visibility.Hidden;
        }
    }
}

#pragma warning restore 1591
