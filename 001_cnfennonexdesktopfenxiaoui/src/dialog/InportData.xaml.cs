/*
 * Loads a GB2312 CSV of goods into a DataTable shown in a grid, then lists each row on Taobao
 * through the business engine after uploading the row's first picture. On load the window stays
 * hidden until a session dialog returns a session for the logged-in user's Taobao nick. The import
 * button asks for a price setting, then for each row uploads the picture, builds an
 * AddWaresRequest with SKU and price data, and starts an asynchronous SHOP ADD execution. The SHOP
 * ADD handlers run on the UI thread and count outcomes in sucess, fail and fff against
 * end.Rows.Count to decide when the batch has ended, then report and call clear(). The table end,
 * those counters and the price settings are state shared between the import loop and the handlers.
 */
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.common.tbapihelper;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.model.stat.shop;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using FennoNex.Material.DomainModule.Wares;
using FennoNex.Material.ServiceDataContract.Wares;
using System.Windows.Controls;
using Microsoft.Win32;
using Microsoft.VisualBasic.FileIO;
using System;
using Encoding = System.Text.Encoding;
using Convert = System.Convert;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using cn.fennonex.desktop.fenxiao.ui.control;
using System.Data;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// InportData.xaml 的交互逻辑
    /// </summary>
    public partial class InportData : Window, IBusinessEventHandler
    {
        private GlobalHelper helper = new GlobalHelper();
        /// <summary>
        /// fff counts rows that finished without a success event: rows that failed to build, SHOP
        /// ADD exception events and rows cut off by a picture upload exception. fff, errorUpPicture
        /// and errorData are reset only by OpenCSV, not by clear().
        /// </summary>
        private int fff = 0,errorUpPicture=0,errorData;
        /// <summary>
        /// Set from the session dialog and passed to every picture upload.
        /// </summary>
        string TOP_SESSION;
        string TOP_NICK;
        RequestTaoBaoSessionDialog _Dialog = null;
        public InportData()
        {
            InitializeComponent();
            // Registers the attributed SHOP ADD handlers below with the engine; DeatchHandlers
            // removes them.
            BusinessEngine.Default.AutoAttachHandler(this);
        }
        /// <summary>
        /// Count of completed adds, raised only by SHOP_ADD_ExecutedHandler; sucess + fff reaching
        /// end.Rows.Count marks the end of a batch.
        /// </summary>
        int sucess = 0;
        int fail = 0;
        int levelerr = 0;
        /// <summary>
        /// Rows loaded from the CSV, with column names taken from its header row. UploadShopPicture
        /// and InsertCsvData read cells by those names, and rows are removed during import when no
        /// picture uploads.
        /// </summary>
        DataTable end = new DataTable();
        /// <summary>
        /// Set from InportSetpriceDialog. With sign 1, inprice is a multiplier on the sell price;
        /// otherwise it is an amount taken off the sell price, capped so the result is never below
        /// half of it.
        /// </summary>
        decimal inprice = 0; int sign=0;
        string qq_wangw = "";
        /// <summary>
        /// Holds the full CSV path at first; UploadShopPicture shortens it to its directory with a
        /// trailing backslash.
        /// </summary>
        string fName = "";
        /// <summary>
        /// File name with extension; the picture folder is this name with its last four characters
        /// removed.
        /// </summary>
        string fileName = "";
        /// <summary>
        /// Matches only empty or whitespace-only text.
        /// </summary>
        private Regex rex = new Regex((@"^(\s*)$").ToString());


        private void window_Loaded(object sender, RoutedEventArgs e)
        {
            // The window stays hidden until the session dialog confirms the user; if that dialog
            // is cancelled or the nick differs, it is never shown.
            this.Hide();
            _Dialog = new cn.fennonex.desktop.fenxiao.ui.dialog.RequestTaoBaoSessionDialog();
            bool? result = StudioExtension.ShowDialog(_Dialog, Window.GetWindow(this), false, false);
            if (result.GetValueOrDefault(false))
            {
                // Rejects a session issued for a nick other than the logged-in user's Taobao name.
                if (_Dialog.Top_VisitorNick != BusinessEngine.Default.CurrentContext.User.TaobaoName)
                {
                    helper.showMsg("网址填写错误", "你正在使用他人API授权系统的网址,将无权处理您的淘宝店铺!", progressCycle);
                }
                else
                {
                    TOP_SESSION = _Dialog.Top_Session;
                    TOP_NICK = _Dialog.Top_VisitorNick;
                    this.Show();
                }
            }

        }
        private void button2_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.InitialDirectory = "D:\\";//注意这里写路径时要用c:\\而不是c:\
            fileDialog.Filter = "csv文件 (*.csv)|*.csv";
            fileDialog.RestoreDirectory = true;
            fileDialog.FilterIndex = 1;
            if (fileDialog.ShowDialog().Equals(true))
            {
                fName = fileDialog.FileName;
                fileName = fileDialog.SafeFileName;
                // A fresh table, so the previous file's columns are not kept as the header for
                // this one.
                end = new DataTable();
                OpenCSV(fName);
                dataGridResults.ItemsSource = end.DefaultView;
                allsize.Content = end.Rows.Count.ToString();
                // Import stays disabled for a file with no data rows.
                if (dataGridResults.Items.Count > 0)
                {
                    visualStateButton1.IsEnabled = true;
                }
            }
        }

        private void OpenCSV(string fileName)
        {
            // The previous batch's counters are reset only here.
            fff = 0; errorUpPicture = 0; errorData = 0;
            visualStateButtonCommit.IsEnabled = false;

            // Reads the path held in fName, which button2_Click sets just before the call. Both
            // comma and semicolon split fields.
            TextFieldParser parser = new TextFieldParser(fName, System.Text.Encoding.GetEncoding("GB2312"));//这里是你需要操作文件的路径，按需修改

            parser.Delimiters = new string[] { ",", ";" }; while (!parser.EndOfData)
            {
                try
                {
                    string[] fields = parser.ReadFields();
                    // Until columns exist, each record is taken as the header. A record whose
                    // first field is empty or blank adds no columns, so the next record is tried
                    // as the header.
                    if (end.Columns.Count == 0)
                    {
                        if (!convert(fields[0]))
                        {
                            for (var i = 0; i < fields.Length; i++)
                            {

                                end.Columns.Add(fields[i]);
                            }
                        }
                        try
                        {
                            if (end.Columns.Count > 0)
                            {
                                // Columns 27 and 28 must hold numbers. A header with fewer than 29
                                // columns throws here and ends the read, leaving the table with
                                // columns but no rows. Changing DataType is allowed because no
                                // rows have been added yet.
                                end.Columns[27].DataType = typeof(float); //设为float类型
                                end.Columns[28].DataType = typeof(float); //设为float类型
                            }
                        }
                        catch (Exception)
                        {
                            helper.showMsg("读取过程发生格式异常", "请检查文件是否有误");
                            break;
                        }
                    }
                    else
                    {
                        // Values are copied by column position. A shorter record throws into the
                        // outer catch and extra fields are dropped; text that is not a number in
                        // column 27 or 28 also throws when the row is added.
                        object[] obj = new object[end.Columns.Count];
                        for (int i = 0; i < end.Columns.Count; i++)
                        {
                            obj[i] = fields[i];
                        }
                        end.Rows.Add(obj);
                    }
                }
                catch (Exception ex)
                {
                    helper.showMsg("字段个数记录不等异常!", "读取过程发生格式异常 \n" + ex.Message);
                    // On any bad record the rows read so far are discarded and reading stops.
                    clear();
                    break;

                }
            };
            parser.Close();
        }

        /// <summary>
        /// Returns true for an empty or whitespace-only string, which cannot name a column, so
        /// OpenCSV adds no header from it.
        /// </summary>
        private bool convert(string str)
        {

            Match m = rex.Match(str);   //匹配正则表达式 

            if (m.Success)      //如果匹配正确 
            {
                return true;
            }
            else        //匹配错误 
            {
                return false;
            }
        }

        private void checkLevle()
        {
            // When levelerr is 1, tells the user to record their shop information and re-enables
            // the commit button.
            if (levelerr.Equals(1))
            {
                helper.showMsg("请完善您的店铺信息", string.Format("请到 API服务市场-我的应用-产品列表里点击-WEB应用\"上架淘宝宝贝(商品发布) V2.0\"后 记录您的店铺信息"));
                visualStateButtonCommit.IsEnabled = true;
            }
        }

        /// <summary>
        /// Builds SKU entries from a ';'-separated feature string. Each segment is either
        /// 'price:stock:?:pid:vid' or 'pid:vid'. Prices, stocks and pid:vid pairs are gathered into
        /// comma-joined strings, then split again and paired by index. An empty feature string, or
        /// a category with no sale-property entry, yields an empty list.
        /// </summary>
        private List<WaresSkuInfo> setSkupropnames(string featureids, string tbCid)
        {
            List<WaresSkuInfo> wss = new List<WaresSkuInfo>();
            if (!string.IsNullOrEmpty(featureids))
            {
                string[] propnames = featureids.Split(';');
                string s = "", skuPropNameValue = "", valuesum = "", inventorysum = "";
                // Convert.ToInt32 throws for category text that is not a number; InsertCsvData
                // catches that and fails the row.
                List<ShopItemSalePropModel> model = StaticFieldsFactory.ShopItemSalePropInstance.Where(t => t.TOPClassID == Convert.ToInt32(tbCid)).ToList();
                if (model.Count() > 0)
                {
                    ShopItemSalePropModel model2 = model.FirstOrDefault();
                    // The last element of the split is skipped, since the string is expected to
                    // end with ';'.
                    for (int j = 0; j < propnames.Length - 1; j++)
                    {
                        string sumval = propnames[j]; string V1 = "", V2 = "";
                        string[] jj = sumval.Split(':');
                        string vv = "";
                        // For '100:3:a:11:22' the price is 100, the stock is 3, the pid:vid pair
                        // is 11:22, and the third part is not read.
                        if (jj.Length > 2)
                        {
                            V1 = jj[0]; V2 = jj[1];
                            valuesum = valuesum + V1 + ",";////价格
                            inventorysum = inventorysum + V2 + ",";////库存
                            s = s + jj[3] + ":" + jj[4] + ",";
                            vv = jj[3];//////pid
                        }
                        else
                        {
                            s = s + jj[0] + ":" + jj[1] + ",";
                            vv = jj[0];/////pid
                        }
                        // When the pid matches the category's second or third sale property, a
                        // 'pid:vid:name;' piece is appended.
                        if (vv.Equals(model2.PropTwoID))
                        {
                            skuPropNameValue = skuPropNameValue + (jj.Length > 2 ? jj[3] + ":" + jj[4] : jj[0] + ":" + jj[1]) + ":" + model2.PropTwoName + ";";
                        }
                        if (vv.Equals(model2.PropThreeID))
                        {
                            skuPropNameValue = skuPropNameValue + (jj.Length > 2 ? jj[3] + ":" + jj[4] : jj[0] + ":" + jj[1]) + ":" + model2.PropThreeName + ";";
                        }

                        // Looks up the value name by the vid, the part after ':' in the pid:vid
                        // pair.
                        List<ShopItemSalePropValueModel> value = StaticFieldsFactory.ShopItemSalePropValueInstance.Where(t => t.VID == (jj.Length > 2 ? jj[3] + ":" + jj[4] : jj[0] + ":" + jj[1]).Split(':')[1]).ToList();
                        if (value.Count > 0)
                        {
                            if (s.EndsWith(":"))
                            {
                                skuPropNameValue = skuPropNameValue + value.FirstOrDefault().Name + ",";
                            }
                            else
                            {
                                skuPropNameValue = skuPropNameValue + value.FirstOrDefault().Name + ";";
                            }
                        }
                    }
                    // inventorysum ends with a comma, so its split has one more element than there
                    // are price segments. For '100:3:a:11:22;', inventorysum is '3,' and s is
                    // '11:22,', so j runs 0 and 1, and only j 0 yields a SKU because s's piece at
                    // 1 is empty.
                    for (int j = 0; j < inventorysum.Split(',').Length; j++)
                    {
                        if (!string.IsNullOrEmpty(s.Split(',')[j]) && !s.Split(',')[j].Equals(":"))
                        {
                            WaresSkuInfo ws = new WaresSkuInfo();
                            ws.SkuStock = inventorysum.Split(',')[j] == "" ? 0 : int.Parse(inventorysum.Split(',')[j]);
                            // Same price rule as InsertCsvData. Price 100 with sign 1 and inprice
                            // 0.8 gives 80; with sign 0, inprice 30 gives 70, and inprice 60 gives
                            // 50, because 60 exceeds half of 100.
                            if (this.sign == 1)
                            {
                                ws.SkuPrice = valuesum.Split(',')[j] == "" ? 0 : decimal.Parse(valuesum.Split(',')[j]) * inprice;
                            }
                            if (this.sign == 0)
                            {
                                ws.SkuPrice = (this.inprice > decimal.Parse(valuesum.Split(',')[j]) / 2) ? (decimal.Parse(valuesum.Split(',')[j]) * (decimal)0.5) : (decimal.Parse(valuesum.Split(',')[j]) - this.inprice);

                            }
                            // Name value and pid:vid pair are taken from the same index j as the
                            // stock and price.
                            ws.SkuPropNameValue = skuPropNameValue.Split(',')[j];
                            ws.SkuPropId = s.Split(',')[j];
                            wss.Add(ws);
                        }
                    }
                }
            }
            return wss;
        }


        /// <summary>
        /// Asks for the price setting, then runs the upload-and-submit loop for every row on the UI
        /// thread. Submitted rows finish later in the SHOP ADD handlers; rows failing here are
        /// counted in fail and fff so those handlers' end-of-batch test still adds up.
        /// </summary>
        private void visualStateButton1_Click(object sender, RoutedEventArgs e)
        {
            InportSetpriceDialog _InportSetpriceDialog = new InportSetpriceDialog("编辑支付宝密码");
            _InportSetpriceDialog.Message = "备注信息。只针对折扣功能有效。招财应用不提供该服务。";
            _InportSetpriceDialog.grid2.Visibility = Visibility.Visible;
            if (StudioExtension.ShowDialog(_InportSetpriceDialog, Window.GetWindow(this), false, false).GetValueOrDefault(false))
            {
                InitAndShowUploadProcess(end.Rows.Count);
                this.inprice = decimal.Parse(_InportSetpriceDialog.InPrice);
                this.sign = _InportSetpriceDialog.Sign;
                this.qq_wangw = _InportSetpriceDialog.QQWangw;
                visualStateButton1.IsEnabled = false;
                progressCycle.Show();
                // A local counter that only moves the progress bar; the field sucess counts
                // completed adds.
                int sucess = 0;

                for (int i = 0; i < end.Rows.Count; i++)
                {

                    string picCount = "";
                    SetCurrentUploadProcess(++sucess);
                    try
                    {
                        // An empty result means no picture file was found or the upload returned
                        // nothing.
                        picCount = UploadShopPicture(end.Rows[i]);
                    }
                    catch (Exception ex)
                    {
                        helper.showMsg("上传商品图片发生错误", "上传商品图片发生错误:" + ex.Message);
                        HideUploadProcess();
                        // A picture upload exception stops all remaining rows. They count in fff,
                        // so the end-of-batch tests include them.
                        fff += end.Rows.Count - i;
                        break;
                    }

                    if (!string.IsNullOrEmpty(picCount))
                    {
                        // The uploaded picture's address replaces the local reference before the
                        // request is built.
                        end.Rows[i]["ImageUrl"] = picCount;
                        bool isok = false; AddWaresRequest rr = InsertCsvData(end.Rows[i], out isok);
                        if (isok)
                        {
                            Dictionary<string, object> _Dictionary = new Dictionary<string, object>();
                            _Dictionary.Add("waresInfo", rr);
                            // The loop does not wait; the outcome comes back through the SHOP ADD
                            // handlers.
                            BusinessEngine.Default.Execute("SHOP", "ADD", _Dictionary, this);
                        }
                        else
                        {
                            // A row that fails to build counts in fff too, so the SHOP ADD
                            // handlers' end-of-batch test includes it.
                            fail++; fff++;
                            // Only when every row has failed to build is the failure shown here.
                            if (end.Rows.Count == fail)
                            {
                                helper.showMsg("导入失败", "导入过程发生异常");
                                fail = 0;
                                visualStateButtonCommit.IsEnabled = true;
                                progressCycle.Close();
                            }
                        }
                    }
                    else
                    {
                        this.errorUpPicture++;
                        // Removing the row lowers end.Rows.Count, which the end-of-batch tests
                        // compare against, and i-- keeps the following row from being skipped.
                        end.Rows.RemoveAt(i);
                        i--;
                    }
                }
                // Every row was dropped for lack of a picture.
                if (end.Rows.Count < 1)
                {
                    helper.showMsg("导入结果", "本批数据有(" + allsize.Content + "条数据格式非法\n导入图片成功率:(" + errorUpPicture + ")条\n共计：" + errorData + "条数据格式错误)↓");
                }
                // When every submitted row has already reported back, no SHOP ADD event is left
                // to end the batch, so it ends here.
                if (this.sucess + fff == end.Rows.Count)
                {
                    progressCycle.Close();
                    clear();
                }
                HideUploadProcess();
            }
        }

        [BusinessEventHandler("SHOP", "ADD", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SHOP_ADD_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // Runs on the UI thread, as the counters and controls belong to it.
            Dispatcher.BeginInvoke((BusinessExceptionDelegate)((obj, arg) =>
            {
                // Only executions started by this window are counted.
                if (arg.CurrentExecutor == this)
                {
                    ++fail;++fff;
                    // The batch ends once successes plus other outcomes reach the rows still in
                    // the table.
                    if (sucess + fff == end.Rows.Count)
                    {
                        HideUploadProcess();
                        string rr; if (fff == 0)
                        {
                            rr = "导入过程被中止,请联系客服解决! \n您没有成功添加的宝贝数量:" + end.Rows.Count + "条数据格式错误";
                            helper.showMsg("淘宝API本次没有上架宝贝", rr, progressCycle, true);
                        }
                        else
                        {
                            rr="淘宝API本次成功上架(" + allsize.Content.ToString() + ")条Excel数据到账户(导入成功:(" + sucess + ")条; 导入失败:(" + (int.Parse(allsize.Content.ToString()) - sucess) + ")条)后台宝贝列表存在重复数据(数据格式错误) ";
                            helper.showMsg("淘宝API本次没有上架宝贝",rr , progressCycle);
                        }
                        clear();
                    }
                }
            }), sender, args);
        }

        [BusinessEventHandler("SHOP", "ADD", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SHOP_ADD_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // Same end-of-batch test as the exception handler, here counting a success.
            Dispatcher.BeginInvoke((BusinessModuleExecutedDelegate)((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    ++sucess;
                    if (sucess + fff == end.Rows.Count)
                    {
                        HideUploadProcess();
                        string rr;
                        if (fail == 0)
                        {
                            rr= "导入过程被中止,请联系客服解决! \n您没有成功添加的宝贝数量:" + end.Rows.Count + "条数据格式错误";
                            helper.showMsg("本次成功上架宝贝",rr, progressCycle, true);
                        }
                        else
                        {
                            rr= "淘宝API本次成功上架(" + allsize.Content.ToString() + ")条Excel数据到账户(导入成功:(" + sucess + ")条; 导入失败:(" + (int.Parse(allsize.Content.ToString()) - sucess) + ")条)后台宝贝列表存在重复数据(数据格式错误)"; 
                            helper.showMsg("淘宝API本次成功上架宝贝",rr , progressCycle);
                        }
                        clear();
                    }
                }
            }), sender, args);
        }

        [BusinessEventHandler("SHOP", "ADD", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SHOP_ADD_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            Dispatcher.BeginInvoke((BusinessModuleExecuteDelegate)((obj, arg) =>
            {
                if (arg.CurrentExecutor == this)
                {
                    // The window stays disabled until clear() runs at the end of the batch.
                    this.IsEnabled = false;
                }
            }), sender, args);
        }
        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void dialogInnerFrameControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        public void DeatchHandlers()
        {
            // Counterpart to the AutoAttachHandler call in the constructor.
            BusinessEngine.Default.AutoDetachHandler(this);
        }
        /// <summary>
        /// Returns one page of rows by 1-based page number; page 2 of size 10 holds rows 10 to 19,
        /// and a page starting past the last row is empty.
        /// </summary>
        public DataTable GetPagedTable(int PageIndex, int PageSize)
        {
            // Page 0 returns the shared table itself, not a copy.
            if (PageIndex == 0)
                return end;
            else
            {
                // Copy then Clear gives the same columns with no rows.
                DataTable dtTmp = end.Copy();
                dtTmp.Clear();
                int iStart = (PageIndex - 1) * PageSize;
                int iEnd = PageIndex * PageSize;
                if (iStart >= end.Rows.Count)
                    return dtTmp;
                else
                {
                    if (iEnd > end.Rows.Count)
                        iEnd = end.Rows.Count;
                    for (int i = iStart; i <= iEnd - 1; i++)
                    {
                        DataRow newRow = dtTmp.NewRow();
                        DataRow r = end.Rows[i];
                        foreach (DataColumn col in end.Columns)
                        {
                            newRow[col.ColumnName] = r[col.ColumnName];
                        }
                        dtTmp.Rows.Add(newRow);
                    }
                    return dtTmp;
                }
            }
        }
        private void clear()
        {
            // Empties rows but keeps columns. fff is not reset here; it is reset when the next CSV
            // is opened.
            fail = 0;
            sucess = 0;
            end.Clear();
            this.IsEnabled = true;
            visualStateButtonCommit.IsEnabled = true;
            visualStateButton1.IsEnabled = true;
        }
        private void set()
        {
            // Colours the grid's first row red.
            DataGridRow dgr = dataGridResults.ItemContainerGenerator.ContainerFromItem(dataGridResults.Items[0]) as DataGridRow;
            dgr.Background = new SolidColorBrush(Colors.Red);
        }

        #region 导入进度
        private void InitAndShowUploadProcess(int maxProcessPos)
        {
            this.progressBarUpload.Visibility = Visibility.Visible;
            // The maximum is the row count at the start of the import.
            this.progressBarUpload.Maximum = maxProcessPos;
            this.progressBarUpload.Value = 0;
        }
        //设置当前进度
        private void SetCurrentUploadProcess(int curPos)
        {
            // Invoking at Background priority from the UI thread lets pending higher-priority
            // work, such as rendering, run first, so the bar can repaint during the synchronous
            // import loop.
            progressBarUpload.Dispatcher.Invoke(new Action<DependencyProperty, object>(progressBarUpload.SetValue),
                DispatcherPriority.Background, System.Windows.Controls.Primitives.RangeBase.ValueProperty, Convert.ToDouble(curPos));
        }
        //隐藏进度
        private void HideUploadProcess()
        {
            this.progressBarUpload.Visibility = Visibility.Hidden;
        }
        //上传图片
        private string UploadShopPicture(DataRow row)
        {
            // Uploads only the first picture listed in the row's ImageUrl cell and returns the
            // address from the upload, or an empty string if the cell is empty, the file is
            // missing or the upload returns nothing.
            string picCount = "";
            string pid = row["ImageUrl"].ToString().Replace("|", "");
            if (string.IsNullOrEmpty(pid))
            {
                picCount = "";
            }
            else
            {
                string[] arrpic = pid.Split(';');

                // Repeated calls leave the value unchanged once it ends with a backslash.
                fName = fName.Substring(0, fName.LastIndexOf('\\')) + "\\";

                if (arrpic.Length > 0)
                {
                    // For D:\data\goods.csv and an entry 'abc:1', the file is
                    // D:\data\goods\abc.jpg. An entry without ':' makes Substring throw, which
                    // stops the whole batch in the caller.
                    string filePath = fName + fileName.Substring(0, fileName.Length - 4) + "\\" + arrpic[0].Substring(0, arrpic[0].IndexOf(':')) + ".jpg";
                    if (File.Exists(filePath))
                    {
                        // Sends the file with the row's category and the stored session.
                        string rsp = CheckForm.UploadImg(0, CheckForm.GetFileItem(filePath), row["TaobaoCategory"].ToString(), arrpic[0].Substring(0, arrpic[0].IndexOf(':')) + ".jpg", TOP_SESSION);
                        if (!string.IsNullOrEmpty(rsp))
                        {
                            picCount = rsp;
                        }
                    }
                }
            }
            return picCount;
        }
        /// <summary>
        /// Maps one CSV row to an AddWaresRequest. isscuess is false when a cell cannot be parsed,
        /// a lookup throws, or the row names a shipping template id; the request returned in those
        /// cases is a fresh one, not the partly filled one.
        /// </summary>
        private AddWaresRequest InsertCsvData(DataRow row, out bool isscuess)
        {
            AddWaresRequest rr = new AddWaresRequest();
            try
            {
                ////这步由设计人员依据模版文件格式不同进行调整即可
                AddWaresRequest ware = top_item_add.MarryCategory(row["taobaoCategory"].ToString());
                // Drops the city and province suffixes from the names.
                ware.City = row["city"].ToString().Replace("市", "");
                // The description is cut to at most 25000 characters.
                ware.Description = row["HTMLText"].ToString().Length >= 25000 ? row["HTMLText"].ToString().Substring(0, 25000) : row["HTMLText"].ToString();
                if (Convert.ToInt32(row["ShippingTemplate"].ToString()) == 1)
                {
                    ware.ShipType = 3;
                }
                if (Convert.ToInt32(row["ShippingTemplate"].ToString()) == 2)
                {
                    if (row["ShippingTemplateID"].ToString().Equals("") || row["ShippingTemplateID"].ToString().Trim() == "")
                    {
                        ware.ShipType = 1;
                        // FirstPrice 10, SecondPrice 5 and Fee 8 give '10:1:5;1:8'.
                        ware.ShipFee = String.Format("{0}:1:{1};1:{2}", float.Parse(row["FirstPrice"].ToString()), float.Parse(row["SecondPrice"].ToString()), float.Parse(row["Fee"].ToString()));
                    }
                    else
                    {
                        ware.ShipType = 2;
                        ware.ShipFee = row["ShippingTemplateID"].ToString();
                        // A row with a shipping template id is counted as failed.
                        isscuess = false;
                        return rr;
                    }
                }
                ware.ImageUrl = row["ImageUrl"].ToString();
                if (this.sign == 1)
                {
                    ware.InPrice = decimal.Parse(row["sellprice"].ToString()) * inprice;
                }
                else
                {
                    // The cap keeps the price at least half the sell price: 100 minus 60 would be
                    // 40, so 50 is used instead.
                    ware.InPrice = (this.inprice > decimal.Parse(row["sellprice"].ToString()) / 2) ? (decimal.Parse(row["sellprice"].ToString()) * (decimal)0.5) : (decimal.Parse(row["sellprice"].ToString()) - this.inprice);
                }
                ware.InputPropAliasStrs = row["InputPropAliasStrs"].ToString();
                ware.InputPropIdStrs = row["InputPropIdStrs"].ToString();
                ware.InputPropStrs = row["InputPropStrs"].ToString();
                ware.OuterId = row["Code"].ToString();
                ware.OutPrice = decimal.Parse(row["sellPrice"].ToString());
                ware.Owner = BusinessEngine.Default.CurrentContext.UserName;
                ware.PropIdStrs = row["PropIdStrs"].ToString();
                ware.Province = row["Province"].ToString().Replace("省", "");
                ware.Scontact = BusinessEngine.Default.CurrentContext.User.TaobaoName + "尊敬的用户您好:客服QQ:" + qq_wangw;
                // Convert.ToInt32 throws for text that is not a whole number, which fails the row.
                ware.Stock = Convert.ToInt32(row["num"]);
                ware.TaobaoCategory = row["TaobaoCategory"].ToString();
                // Uses the '商品状态' column when the file has it; otherwise a timestamp to the
                // second.
                ware.TaobaoWaresId = end.Columns.Contains("商品状态") ? row["商品状态"].ToString() : System.DateTime.Now.ToString("yyyyMMddHHmm-yyyyMMddHHmmss");
                // The title is the first column, whatever its header.
                ware.Title = row[0].ToString();
                List<WaresSkuInfo> ret = setSkupropnames(row["featureids"].ToString(), row["taobaoCategory"].ToString());
                ware.WaresSkuList = ret;
                ware.Token = BusinessEngine.Default.CurrentContext.Token;
                ware.UserName = BusinessEngine.Default.CurrentContext.UserName;
                rr = ware;
            }
            catch (Exception)
            {
                isscuess = false;
                return rr;
            }

            isscuess = true; return rr;
        }




    }
    #endregion


}
