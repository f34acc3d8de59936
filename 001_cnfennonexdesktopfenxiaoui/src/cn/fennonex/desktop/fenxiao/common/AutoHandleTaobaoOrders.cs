/*
 * Polls the Taobao TOP API for the shop's trades that are waiting for seller shipment and looks up
 * ware ids, order ids and backend statuses for them. It then places a backend order for each trade
 * that still lacks one, or confirms shipment on Taobao for each trade the backend reports as
 * ready. A cycle runs through the background worker: DoWork calls ExecuteQueryTradeItems, which
 * chains GetTOPSimpleTradeItems and GetNeedHandleOrders to fill the two pending collections.
 * RunWorkerCompleted then runs BatchHandleOrders over those collections, logs what
 * ModelContainer's result lists gathered, and clears everything. Top_Session must be set before a
 * cycle starts, or nothing is queried.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using cn.fennonex.desktop.fenxiao.service;
using cn.fennonex.desktop.fenxiao.service.model.trade;
using cn.fennonex.desktop.fenxiao.service.utils;
using System.ComponentModel;
using Top.Api;
using Top.Api.Domain;
using Top.Api.Request;
using Top.Api.Response;
using cn.fennonex.desktop.fenxiao.service.protocol.request.trade;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;
using cn.fennonex.desktop.fenxiao.service.business.module;
using FennoNex.Common.SOA;
using FennoNex.Material.ServiceDataContract.Order;
using FennoNex.Material.DomainModule.Order;
using FennoNex.Common.Util;
using System.IO;
using System.Text;
 
namespace cn.fennonex.desktop.fenxiao.common
{
    /// <summary>
    /// Each cycle fills needOrderAddItems and needSendTradItems during DoWork, then drains and
    /// empties them in the completion handler.
    /// </summary>
    public class AutoHandleTaobaoOrders
    {
        public AutoHandleTaobaoOrders()
        {
            // The pending collections are created once here and afterwards only cleared, never
            // replaced.
            needOrderAddItems = new ObservableCollection<TOPSimpleTradeItem>();
            needSendTradItems = new ObservableCollection<TOPSimpleTradeItem>();
            backgroundWorker1 = new BackgroundWorker();
            // DoWork checks CancellationPending only once, before the query starts, so a cancel
            // request made later does not stop a cycle that is already running.
            backgroundWorker1.WorkerSupportsCancellation = true;
            // 初始化后台操作对象并为要执行的工作附加事件   
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            // BatchHandleOrders runs inside the completion handler, so the calls that place and
            // ship orders happen there, not in DoWork. When the worker is started under a UI
            // synchronization context, that is the UI thread.
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
        }

        #region backgroundWorker1
        /// <summary>
        /// Processes the pending items and writes up to two summary lines, one for successes and
        /// one for failures, each only when its counts are non-zero. It then empties all six lists
        /// so the next cycle reports only its own results.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This must come before the counts are read, because the ExeOrderAdd and ExeTradeSend
            // calls inside it are what fill ModelContainer's done and failed lists.
            BatchHandleOrders();
            int haveHandledAddCount = ModelContainer.haveHandledAddTids.Count;
            int haveHandledSendCount = ModelContainer.haveHandledSendTids.Count;
            if (haveHandledAddCount != 0 || haveHandledSendCount != 0)
            {
                // Tids are joined with a trailing bar, so the added tids 11 and 22 give "11|22|".
                string AddedTids = "";
                string SendedTids = "";
                for (int i = 0; i < haveHandledAddCount; i++)
                {
                    AddedTids = AddedTids + ModelContainer.haveHandledAddTids[i] + "|";
                }
                for (int i = 0; i < haveHandledSendCount; i++)
                {
                    SendedTids = SendedTids + ModelContainer.haveHandledSendTids[i] + "|";
                }
                // Written as one line: the fixed label, the current time, then the add count and
                // tids and the send count and tids.
                string writeValue = string.Format(@"【已处理结果】-->{0} 已下单 {1} 单 tid:{2} 已发货 {3} 单 tid:{4} ", DateTime.Now, haveHandledAddCount, AddedTids, haveHandledSendCount, SendedTids);
                WriteLog(writeValue);
            }
            // Each failure entry is already a full message (tid plus reason), built by ExeOrderAdd
            // or ExeTradeSend.
            int addFailedCount = ModelContainer.addFailedTrade.Count;
            int sendFailedCount = ModelContainer.sendFailedTrade.Count;
            if (addFailedCount != 0 || sendFailedCount != 0)
            {
                string addFailedTrades = "";
                string sendFailedTrades = "";
                for (int i = 0; i < addFailedCount; i++)
                {
                    addFailedTrades = addFailedTrades + ModelContainer.addFailedTrade[i] + "|";
                }
                for (int i = 0; i < sendFailedCount; i++)
                {
                    sendFailedTrades = sendFailedTrades + ModelContainer.sendFailedTrade[i] + "|";
                }
                string writeValue = string.Format(@"【异常信息处理结果】-->{0} 下单失败 {1} 单 tid:{2} 已发货{3} 单 tid:{4} ", DateTime.Now, addFailedCount, addFailedTrades, sendFailedCount, sendFailedTrades);
                WriteLog(writeValue);
            }
            // ModelContainer's lists live outside this instance, so clearing them here keeps
            // results from leaking into the next cycle's summary.
            ModelContainer.haveHandledAddTids.Clear();
            ModelContainer.haveHandledSendTids.Clear();
            needOrderAddItems.Clear();
            needSendTradItems.Clear();
            ModelContainer.addFailedTrade.Clear();
            ModelContainer.sendFailedTrade.Clear();
        }

        /// <summary>
        /// If cancellation is pending, e.Cancel is set and the query is skipped. RunWorkerCompleted
        /// still fires, but BatchHandleOrders then finds empty pending collections.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            if (backgroundWorker1.CancellationPending)
            {
                e.Cancel = true;
            }
            else
            { 
                ExecuteQueryTradeItems();
            }
        }
        #endregion

        /// <summary>
        /// Maps a TOP trade status code to a display label, and any other code to "".
        /// GetTOPSimpleTradeItems stores the label as OrderStatusName, and the "等待卖家发货" label is
        /// compared again at the 20 check. TRADE_CLOSED_BY_TAOBAO yields a label with a trailing
        /// space, so its string differs from TRADE_CLOSED's.
        /// </summary>
        private string GetTaoBaoOrderStatusValue(string Order_status)
        {
            switch (Order_status)
            {
                case "WAIT_BUYER_PAY":
                    Order_status = "等待买家付款";
                    break;
                case "WAIT_SELLER_SEND_GOODS":
                    Order_status = "等待卖家发货";
                    break;
                case "WAIT_BUYER_CONFIRM_GOODS":
                    Order_status = "等待买家确认收货";
                    break;
                case "TRADE_FINISHED":
                    Order_status = "交易成功";
                    break;
                case "TRADE_CLOSED":
                    Order_status = "交易关闭";
                    break;
                case "TRADE_CLOSED_BY_TAOBAO":
                    Order_status = "交易关闭 ";
                    break;
                default:
                    Order_status = "";
                    break;
            }
            return Order_status;
        }

        /// <summary>
        /// Turns a TOP shipping type into the numeric PostType sent in the order's logistics info:
        /// express 1, post 2, ems 3, virtual 4, and 0 for anything else, including null.
        /// </summary>
        private int GetPostWay(string PostWayStr)
        {
            int index = 0;
            switch (PostWayStr)
            {
                case "express":
                    index = 1;
                    break;
                case "post":
                    index = 2;
                    break;
                case "ems":
                    index = 3;
                    break;
                case "virtual":
                    index = 4;
                    break;

                default:
                    index = 0;
                    break;
            }
            return index;
        }

        /// <summary>
        /// Maps the same TOP codes to shorter labels. WAIT_BUYER_CONFIRM_GOODS becomes "已发货", and
        /// both closed codes fall through to "".
        /// </summary>
        private string GetOrderStatusValue(string Order_status)
        {
            switch (Order_status)
            {
                case "WAIT_BUYER_PAY":
                    Order_status = "待付款";
                    break;
                case "WAIT_SELLER_SEND_GOODS":
                    Order_status = "待发货";
                    break;
                case "WAIT_BUYER_CONFIRM_GOODS":
                    Order_status = "已发货";
                    break;
                case "TRADE_FINISHED":
                    Order_status = "订单完成";
                    break;
                default:
                    Order_status = "";
                    break;
            }
            return Order_status;
        }

        /// <summary>
        /// Session key passed with both TOP calls: the sold-trades query and the online send. When
        /// it is empty, ExecuteQueryTradeItems returns before any request.
        /// </summary>
        public string Top_Session;

        public void ExecuteQueryTradeItems()
        {
            if (string.IsNullOrEmpty(Top_Session))
                return;

            // On success this carries the trades and the total on to GetTOPSimpleTradeItems. On
            // error, the message and code stay in this local dictionary and go no further, so that
            // cycle leaves both pending collections empty.
            Dictionary<string, object> _Result = new Dictionary<string, object>();

            #region 条件
            // A new client is built for each query and again for each online send in ExeTradeSend.
            ITopClient client = new DefaultTopClient(GlobalParameters.TAOBAO_API_URL, "YOUR_APP_KEY", "YOUR_APP_SECRET");
            TradesSoldGetRequest req = new TradesSoldGetRequest();
            // Only trades waiting for the seller to ship are requested, which is why every later
            // step treats items as unshipped.
            req.Status = "WAIT_SELLER_SEND_GOODS";
            req.Fields = "tid,consign_time,seller_nick,buyer_nick,title,type,created,sid,seller_rate,buyer_rate,status,payment,num,price,trade_memo,orders,num_iid,outer_id,outer_iid,adjust_fee,post_fee,midplace_status,midplace_status_text,tms_label_status,tb_trade_id,tb_trade_status,tb_trade_status_text,create_type,delivery_type,invoice_name,post_num,is_trigger_exchange,sales_manager_type,trade_refund_status,refund_id,refund_status,jd_trade_id,jd_batch_id,jd_service_order,receiver_address,jd_oid,ufid,receiver_ufid,cs_remark,cs_remark_tag,cs_remark_tag_color,cs_remark_updated_datetime,cs_remark_time,receiver_name,receiver_state,receiver_city,receiver_district,receiver_mobile,total_fee,shipping_type,pic_path";
            TradesSoldGetResponse response = client.Execute(req, Top_Session);
            if (response != null)
            {
                if (response.IsError)
                {
                    _Result.Add("ErrorMessage", response.SubErrMsg);
                    _Result.Add("ErrorCode", response.ErrCode);
                }
                else
                {
                    _Result.Add("Trades", response.Trades);
                    _Result.Add("TotalResults", response.TotalResults);
                    GetTOPSimpleTradeItems(_Result);
                }
            }

            #endregion
        }

        /// <summary>
        /// Flattens TOP trades into TOPSimpleTradeItem rows and sends their tids, outer ids and
        /// num_iids as one comma-joined query. It then matches the returned entities back to the
        /// rows to set Waresid, OrderId and Status, and passes the rows to GetNeedHandleOrders.
        /// </summary>
        private void GetTOPSimpleTradeItems(Dictionary<string, object> _Result)
        {
            if (_Result.Count == 0)
                return;
            List<Trade> tempItems = _Result["Trades"] as List<Trade>;
            TOPSimpleTradeItem simpleTradeItem = null;
            ObservableCollection<TOPSimpleTradeItem> simpleTradeItems = new ObservableCollection<TOPSimpleTradeItem>();
            foreach (Trade tempItem in tempItems)
            {
                simpleTradeItem = new TOPSimpleTradeItem();
                simpleTradeItem.Tid = tempItem.Tid.ToString();
                simpleTradeItem.OrderStatusName = GetTaoBaoOrderStatusValue(tempItem.Status);
                // Each order overwrites the same three fields, so for a trade with orders A then
                // B, WaresTitle, Propnames and Outer_iid come from B.
                foreach (var order in tempItem.Orders)
                {
                    simpleTradeItem.WaresTitle = order.Title;
                    if (order.SkuPropertiesName == null)
                    {
                        simpleTradeItem.Propnames = "";
                    }
                    else
                    {
                        simpleTradeItem.Propnames = order.SkuPropertiesName;
                    }
                    simpleTradeItem.Outer_iid = order.OuterIid;
                }
                simpleTradeItem.WaresImageUrl = tempItem.PicPath;
                // Price, Num, PostFee and TotalFee come from the trade level, not from the orders.
                // Convert turns a null string into 0, and unparseable text throws out of the whole
                // method. PostFee is parsed as a double before it becomes a decimal.
                simpleTradeItem.Inprice = Convert.ToDecimal(tempItem.Price);
                simpleTradeItem.Num = Convert.ToInt32(tempItem.Num);
                simpleTradeItem.PostType = GetPostWay(tempItem.ShippingType);
                double temp = Convert.ToDouble(tempItem.PostFee);
                simpleTradeItem.PostFee = Convert.ToDecimal(temp);
                simpleTradeItem.Buyer = tempItem.BuyerNick;
                simpleTradeItem.BuyerQQ = "";
                simpleTradeItem.BuyerWangWang = "";
                simpleTradeItem.SellerQQ = "";
                // The seller name comes from the logged-in user's context rather than from the
                // trade.
                simpleTradeItem.SellerWangWang =BusinessEngine.Default.CurrentContext.User.TaobaoName;
                simpleTradeItem.Consignee = tempItem.ReceiverName;
                simpleTradeItem.AddTime = Convert.ToDateTime(tempItem.Created);
                simpleTradeItem.Province = tempItem.ReceiverState;
                simpleTradeItem.City = tempItem.ReceiverCity;
                simpleTradeItem.District = tempItem.ReceiverDistrict;
                simpleTradeItem.ShortAddress = tempItem.ReceiverAddress;
                simpleTradeItem.Telphone = tempItem.ReceiverMobile;
                simpleTradeItem.TotalPrice = Convert.ToDecimal(tempItem.TotalFee);
                simpleTradeItem.Num_iid = tempItem.NumIid.ToString();
                simpleTradeItems.Add(simpleTradeItem);
            }
            // The three lists are built in the same loop, so position k in each refers to the same
            // trade.
            string Tids = "";
            string Outids = "";
            string Num_iids = "";
            int simpleTradeItemsCount = simpleTradeItems.Count;
            for (int i = 0; i < simpleTradeItemsCount; i++)
            {
                // An empty outer id is sent as "0" so the comma lists stay aligned. For tids 11
                // and 22 with outer ids "" and "X9", this gives "11,22," and "0,X9,".
                if (string.IsNullOrEmpty(simpleTradeItems[i].Outer_iid))
                    simpleTradeItems[i].Outer_iid = "0";
                Tids = Tids + simpleTradeItems[i].Tid + ",";
                Outids = Outids + simpleTradeItems[i].Outer_iid + ",";
                Num_iids = Num_iids + simpleTradeItems[i].Num_iid + ",";
            }
            Dictionary<string, object> taobaotempitem = new Dictionary<string, object>();
            ItemQueryByidRequest request = new ItemQueryByidRequest();
            // Drops the trailing comma, so "11,22," is sent as "11,22".
            request.Tid = Tids.Substring(0, Tids.Length - 1);
            request.Out_id = Outids.Substring(0, Outids.Length - 1);
            request.Num_iid = Num_iids.Substring(0, Num_iids.Length - 1);
            request.UserId = BusinessEngine.Default.CurrentContext.UserId;
            request.Token = BusinessEngine.Default.CurrentContext.Token;
            ItemQueryByidResponse response = request.Execute(BusinessEngine.Default.CurrentConfig);
            // On an error response no Status is set, and GetNeedHandleOrders then skips every
            // item, since each Status is still null.
            if (!response.StatusInformation.IsError)
            {
                taobaotempitem = response.Fields;
                // A null list ends the cycle here, and GetNeedHandleOrders is never reached.
                if (taobaotempitem["List"] == null)
                    return;
                ObservableCollection<Tid_numidEntities> entities = taobaotempitem["List"] as ObservableCollection<Tid_numidEntities>;
                // Entities are read by position i for WaresId and FennonexOrderStatus, so the
                // service list is expected to line up with the tids sent and be at least as long
                // as simpleTradeItems. OrderId alone is matched by Tid across the whole list.
                for (int i = 0; i < simpleTradeItems.Count; i++)
                {
                    // Status moves through fixed steps. It starts as "缺Waresid", becomes
                    // "缺OrderId" once a matching Tid is found, or "已下单" if that Tid already
                    // has an OrderId, and the 20/60 checks below can override these.
                    // GetNeedHandleOrders and ExeTradeSend compare against these
                    // exact strings.
                    simpleTradeItems[i].Status = "缺Waresid";
                    // A null or "0" WaresId leaves Waresid unset, and GetNeedHandleOrders needs
                    // Waresid before it queues an add.
                    if (entities[i].WaresId != null)
                    {
                        if (!entities[i].WaresId.Equals("0"))
                        {
                            simpleTradeItems[i].Waresid = entities[i].WaresId;
                        }
                    }
                    // Tid matching ignores surrounding spaces. The first match that carries a
                    // non-"0" OrderId ends the scan; a match without one leaves the row at
                    // "缺OrderId" and the scan goes on.
                    for (int j = 0; j < entities.Count; j++)
                    {
                        if (simpleTradeItems[i].Tid.Trim().ToString().Equals(entities[j].Tid.Trim().ToString()))
                        {
                            simpleTradeItems[i].Status = "缺OrderId";
                            if (entities[j].OrderId != null)
                            {
                                if (!entities[j].OrderId.Equals("0"))
                                {
                                    simpleTradeItems[i].OrderId = entities[j].OrderId;
                                    simpleTradeItems[i].Status = "已下单";
                                    break;
                                }
                            }
                        }
                    }

                    // These checks run after the tid match and override it. With
                    // FennonexOrderStatus "20" and the label "等待卖家发货", even an "已下单" row becomes
                    // "待发货". "60" gives "订单完成". Any other value keeps the earlier status.
                    if (entities[i].FennonexOrderStatus.Equals("20") && simpleTradeItems[i].OrderStatusName.Equals("等待卖家发货"))
                    {
                        simpleTradeItems[i].Status = "待发货";
                    }
                    else
                    {
                        if (entities[i].FennonexOrderStatus.Equals("60"))
                        {
                            simpleTradeItems[i].Status = "订单完成";
                        }
                    }
                }
            }
            // Reached after a successful match and also after an error response; in the error case
            // no item carries a Status.
            GetNeedHandleOrders(simpleTradeItems);
        }

        /// <summary>
        /// Queues a row for ordering only when it is "缺OrderId" and has a Waresid, and queues it
        /// for shipping only when it is "待发货". Rows that are "已下单", "订单完成", "缺Waresid", or that
        /// have a null Status, go to neither collection.
        /// </summary>
        private void GetNeedHandleOrders(ObservableCollection<TOPSimpleTradeItem> autoRefreshTradItems)
        {
            if (autoRefreshTradItems.Count == 0)
                return;

            foreach (TOPSimpleTradeItem taobaoItem in autoRefreshTradItems)
            {
                if (taobaoItem.Status != null)
                {
                    if (taobaoItem.Status.Equals("缺OrderId") && !string.IsNullOrEmpty(taobaoItem.Waresid))
                    {
                        needOrderAddItems.Add(taobaoItem);
                    }
                    if (taobaoItem.Status.Equals("待发货"))
                    {
                        needSendTradItems.Add(taobaoItem);
                    }
                }
            }
        }

        /// <summary>
        /// All adds run before any send. Both passes go through their collections in order, one
        /// item at a time.
        /// </summary>
        private void BatchHandleOrders()
        {
            for (int i = 0; i < needOrderAddItems.Count; i++)
            {
                ExeOrderAdd(needOrderAddItems[i]);
            }
            for (int i = 0; i < needSendTradItems.Count; i++)
            {
                ExeTradeSend(needSendTradItems[i]);
            }
        }

        /// <summary>
        /// Builds the order request from the row and records the outcome in ModelContainer. Rows
        /// without a Waresid are skipped without any record.
        /// </summary>
        private void ExeOrderAdd(TOPSimpleTradeItem taobaotempItem)
        {
            if (taobaotempItem == null)
                return;

            if (!string.IsNullOrEmpty(taobaotempItem.Waresid))
            {

                try
                {
                    AddOrderRequest requestFennoNex = new AddOrderRequest();
                    Ord_LogisticsInfo logisticsInfo = new Ord_LogisticsInfo();
                    logisticsInfo.Address = taobaotempItem.ShortAddress;
                    logisticsInfo.City = taobaotempItem.City;
                    logisticsInfo.Consignee = taobaotempItem.Consignee;
                    logisticsInfo.District = taobaotempItem.District;
                    logisticsInfo.PostFee = taobaotempItem.PostFee;
                    logisticsInfo.PostType = taobaotempItem.PostType;
                    logisticsInfo.Province = taobaotempItem.Province;
                    logisticsInfo.Telphone = taobaotempItem.Telphone;
                    logisticsInfo.Zip = taobaotempItem.Zip;
                    requestFennoNex.LogisticsInfo = logisticsInfo;
                    requestFennoNex.Num = Convert.ToInt32(taobaotempItem.Num);
                    requestFennoNex.IsNeedPayPwd = 1;
                    requestFennoNex.Tid = taobaotempItem.Tid;
                    requestFennoNex.Waresid = taobaotempItem.Waresid;
                    // The "" between the two parts adds nothing, so Remark is the row's remark,
                    // then its sku names, then the fixed suffix.
                    requestFennoNex.Remark = taobaotempItem.Remark+""+taobaotempItem.Propnames+"淘宝订单";
                    requestFennoNex.SkuID = taobaotempItem.SkuId;
                    requestFennoNex.Token = BusinessEngine.Default.CurrentContext.Token;
                    requestFennoNex.UserName = BusinessEngine.Default.CurrentContext.UserName;
                      
                    // A failed order throws inside the try and ends up in addFailedTrade. An
                    // empty OrderId is counted neither as done nor as failed.
                    string orderId = AddOrder(requestFennoNex);
                    if (!string.IsNullOrEmpty(orderId))
                    {
                        ModelContainer.haveHandledAddTids.Add(taobaotempItem.Tid);
                    }
                }
                catch (Exception ex)
                {
                    // The entry is tid plus reason, and it later appears in the failure summary
                    // line.
                    ModelContainer.addFailedTrade.Add(taobaotempItem.Tid + "提交代发失败; 失败原因 :" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs TRADE/TRADEADD with the order and waits for it, as the synchronous call it
        /// replaces did: the platform's order id, or an exception with the reason.
        /// </summary>
        private string AddOrder(AddOrderRequest order)
        {
            // This dictionary's reference identifies this call: onExecuted compares with ==, which
            // for a Dictionary is reference equality, so completions of other runs of the module
            // are ignored.
            var parameters = new Dictionary<string, object> { { "Order", order } };
            // Signalled by whichever handler matches first: the success handler or the exception
            // handler.
            var done = new System.Threading.ManualResetEvent(false);
            BusinessModuleExecutedEventArgs executed = null;
            Exception failed = null;
            // Both handlers are attached before Execute, so an event raised during Execute itself
            // is not missed.
            BusinessModule module = BusinessEngine.Default.BlocksPool["TRADE"]["TRADEADD"];
            EventHandler<BusinessModuleExecutedEventArgs> onExecuted = (s, a) => { if (a.Parameters == parameters) { executed = a; done.Set(); } };
            // Exceptions are matched by executor, which is this instance, as passed to Execute
            // below.
            EventHandler<BusinessExceptionEventArgs> onException = (s, a) => { if (a.CurrentExecutor == this) { failed = a.TraceException; done.Set(); } };
            module.ExecutedEvent += onExecuted;
            module.ExceptionEvent += onException;
            try
            {
                BusinessEngine.Default.Execute("TRADE", "TRADEADD", parameters, this);
                // Waits with no timeout; the wait ends only when one of the handlers sets the
                // event.
                done.WaitOne();
            }
            finally
            {
                // The finally block detaches both handlers even if Execute throws, so they never
                // outlive this call.
                module.ExecutedEvent -= onExecuted;
                module.ExceptionEvent -= onException;
            }
            if (failed != null)
            {
                throw failed;
            }
            if (executed.Result != BusinessModuleExecuteResult.SUCCESS)
            {
                // The message is the module's "statusinfo" result when present, otherwise the name
                // of the Result value itself.
                throw new InvalidOperationException(executed.Results.GetValueOrDefault("statusinfo", executed.Result).ToString());
            }
            // A missing or non-string OrderID comes back as empty or null, which ExeOrderAdd
            // treats the same way: neither done nor failed.
            return executed.Results.GetValueOrDefault("OrderID", string.Empty) as string;
        }

        /// <summary>
        /// Confirms shipment on Taobao for one "待发货" row. It fetches the tracking data from the
        /// backend, checks the tracking number, and calls the online send. Only a successful
        /// shipping result adds the tid to haveHandledSendTids.
        /// </summary>
        private void ExeTradeSend(TOPSimpleTradeItem taobaotempItem)
        {
            if (taobaotempItem == null)
                return;

            if (!taobaotempItem.Status.Equals("待发货"))
                return;

            Dictionary<string, object> jpaytempitem = new Dictionary<string, object>();

            // This fetches the backend trade, which supplies the logistics company code and the
            // tracking number (Outsid).
            TradegetRequest request = new TradegetRequest();

            request.Tid = taobaotempItem.Tid;
            request.UserId = BusinessEngine.Default.CurrentContext.UserId;
            request.Token = BusinessEngine.Default.CurrentContext.Token;
            TradegetResponse response = request.Execute(BusinessEngine.Default.CurrentConfig);
            if (!response.StatusInformation.IsError)
            {
                bool lavlid;
                try
                {
                    // A number that fails validation, and a validator that throws, are both
                    // recorded in sendFailedTrade and end the call before any TOP request.
                    lavlid = LogisticsHelper.ValidateMailNo(response.CompanyCode, response.Outsid);
                    if (!lavlid)
                    {
                        ModelContainer.sendFailedTrade.Add(response.Tid + "物流发货失败;物流单号" + response.Outsid + "不正确");
                        return;
                    }
                }
                catch (Exception ex)
                {
                    ModelContainer.sendFailedTrade.Add(response.Tid + "物流发货失败;物流单号" + ex.Message);
                    return;
                }
                jpaytempitem = response.Fields;
                TradeItem _tItem = TradeItem.ConvertQueryResponse(jpaytempitem);
                // A row with an empty company code or tracking number is dropped without any
                // record, neither sent nor failed.
                if (_tItem.Company_code != null && _tItem.Company_code != "" && _tItem.Out_sid != null && _tItem.Out_sid != "")
                {
                    Dictionary<string, object> sendResult = new Dictionary<string, object>(); 
                    ITopClient client = new DefaultTopClient(GlobalParameters.TAOBAO_API_URL, "YOUR_APP_KEY", "YOUR_APP_SECRET");
                    LogisticsOnlineSendRequest req = new LogisticsOnlineSendRequest();
                    // long.Parse throws if the backend tid is not numeric.
                    req.Tid = long.Parse(_tItem.Tid);
                    req.CompanyCode = _tItem.Company_code;
                    req.OutSid = _tItem.Out_sid;
                    LogisticsOnlineSendResponse __response = client.Execute(req, Top_Session);
                    // sendResult is local and goes nowhere else. A null or error response adds
                    // nothing to sendFailedTrade, so such a tid shows up in neither summary.
                    if (__response == null)
                    {
                        sendResult.Add("ExecuteModuleResult", BusinessModuleExecuteResult.Error);
                    }
                    else
                    {
                        if (__response.IsError)
                        {
                            sendResult.Add("ErrorMsg", __response.SubErrMsg);
                            sendResult.Add("SuccessSend", false);
                        }
                        else
                        {
                            sendResult.Add("SuccessSend", __response.Shipping.IsSuccess);
                            if (__response.Shipping.IsSuccess)
                            {
                                ModelContainer.haveHandledSendTids.Add(taobaotempItem.Tid);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends one line per call to a file named after the current date and hour
        /// ("yyyyMMdd-hh", so the hour runs on a 12-hour clock). The file is opened in append mode
        /// with UTF-8 and created if missing.
        /// </summary>
        public void WriteLog(String content)
        {
            String logRoot = @"D:\cltx"; 
            if (!Directory.Exists(logRoot))
                Directory.CreateDirectory(logRoot);
            string filename = System.DateTime.Now.ToString("yyyyMMdd-hh") + ".txt";
            string fullpath = logRoot + filename;
            using (StreamWriter sw = new StreamWriter(fullpath, true, System.Text.Encoding.GetEncoding("UTF-8")))
            {
                sw.WriteLine(content);
                sw.Flush();
                sw.Close();
            }
        }

        /// <summary>
        /// Builds its path the same way WriteLog does, so it reads back the lines written during
        /// the current named hour. It returns an empty string when that file does not exist.
        /// </summary>
        public string ReadLog()
        {
            string logstring =string.Empty;
            string path = @"D:\cltx" + System.DateTime.Now.ToString("yyyyMMdd-hh") + ".txt";
            if (File.Exists(path))
            {
                using (StreamReader sw = new StreamReader(path, System.Text.Encoding.GetEncoding("UTF-8")))
                {
                    logstring = sw.ReadToEnd();
                    sw.Close();
                }
            }
            return logstring;
        }

        /// <summary>
        /// Public, so outside code reaches the worker directly; the constructor has already wired
        /// its DoWork and RunWorkerCompleted handlers.
        /// </summary>
        public BackgroundWorker backgroundWorker1;

        /// <summary>
        /// Filled by GetNeedHandleOrders during DoWork, consumed by BatchHandleOrders, and cleared
        /// at the end of the completion handler.
        /// </summary>
        private ObservableCollection<TOPSimpleTradeItem> needOrderAddItems;

        /// <summary>
        /// Holds the rows whose backend status is "待发货". Each one passes through ExeTradeSend,
        /// which checks that status again.
        /// </summary>
        private ObservableCollection<TOPSimpleTradeItem> needSendTradItems;
    }  
}
