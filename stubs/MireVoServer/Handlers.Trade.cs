// Stand-in for the platform server (the MireVo API), which can't be had: the trade services.
// The buyer pays on ordering (the money is held); the seller sends; the buyer confirms and the
// seller is paid. A refund asked for may be refused (the trade goes on) or agreed (the trade is
// revoked, the refund goes back to the buyer and the rest to the seller). Buyer and seller may
// leave messages under a refund; a refund asked for again (or after a refusal) replaces the ask.
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using cn.fennonex.desktop.fenxiao.service.model.fund;
using cn.fennonex.desktop.fenxiao.service.model.trade;
using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;
using Code = cn.fennonex.desktop.fenxiao.service.protocol.response.status.TradeResponseStatusCode;

namespace MireVoServer
{
    internal partial class Handlers
    {
        /// <summary>Times that the trade answers carry as numbers: yyyyMMddHHmmss, 0 when not yet.</summary>
        private static decimal Stamp(DateTime time)
        {
            return time == DateTime.MinValue ? 0 : decimal.Parse(time.ToString("yyyyMMddHHmmss"), CultureInfo.InvariantCulture);
        }

        /// <summary>The trade orderid names, when the user is its buyer (asBuyer) or its seller; else null with the status set.</summary>
        private Trade Find(Form f, User user, bool asBuyer, out Code code)
        {
            int id;
            Trade trade = int.TryParse(f["orderid"], out id) ? S.Trades.FirstOrDefault(t => t.Id == id) : null;
            code = trade == null ? Code.ORDER_NUM_NOT_EXIST
                : (asBuyer ? trade.Buyer : trade.Seller) != user.Id ? Code.OPERATION_ILLEGALITY
                : !StubState.PayPassMatches(user, f["paypass"]) ? Code.PAYPWD_ERROR
                : Code.REQUEST_SUCCESS;
            return code == Code.REQUEST_SUCCESS ? trade : null;
        }

        private TradeAddResponse TradeAdd(Form f)
        {
            var r = new TradeAddResponse();
            User buyer = Auth(f, r);
            if (buyer == null)
            {
                return r;
            }
            Item item = S.Items.FirstOrDefault(i => i.Wid == f["waresid"]);
            int num = f.Int("num", 0);
            if (item == null)
            {
                return Set(r, Code.ORDER_NUM_NOT_EXIST);
            }
            if (item.Owner == buyer.Id)
            {
                return Set(r, Code.SELF_ITEM);
            }
            if (!OnSale(item))
            {
                return Set(r, Code.ITEM_STATUS_ERROR);
            }
            if (num < 1 || f["receivername"] == null || f["receiveraddress"] == null || f["receivermobile"] == null)
            {
                return Set(r, Code.OPERATION_ILLEGALITY);
            }
            if (num > item.Num)
            {
                return Set(r, Code.EMPTY_STORE);
            }
            if (!StubState.PayPassMatches(buyer, f["paypass"]))
            {
                return Set(r, Code.PAYPWD_ERROR);
            }
            User seller = S.FindById(item.Owner);
            if (seller == null)
            {
                return Set(r, Code.SUPPLER_NOT_EXSIST);
            }
            // The price is the item's, not the one the client sends.
            decimal total = item.InPrice * num;
            if (total > buyer.Money)
            {
                return Set(r, Code.NO_MONEY);
            }
            var trade = new Trade
            {
                Id = S.NewTradeId(),
                Wid = item.Wid,
                Buyer = buyer.Id,
                Seller = seller.Id,
                InPrice = item.InPrice,
                Num = num,
                Total = total,
                Tid = f["tid"] ?? string.Empty,
                Memo = f["memo"] ?? string.Empty,
                ReceiverName = f["receivername"],
                ReceiverAddress = f["receiveraddress"],
                ReceiverMobile = f["receivermobile"],
                ReceiverState = f["receiverstate"] ?? string.Empty,
                ReceiverCity = f["receivercity"] ?? string.Empty,
                OrderTime = DateTime.Now
            };
            S.Trades.Add(trade);
            S.Move(buyer, (int)FundListType.ORDER, -total);
            item.Num -= num;
            item.Sold += num;
            if (item.Num == 0)
            {
                item.Shelves = 0;
                item.Reason = 1;
            }
            Console.WriteLine("Trade {0}: user {1} bought {2} x {3} from user {4}", trade.Id, buyer.Id, num, item.Wid, seller.Id);
            r.Orderid = trade.Id;
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>The seller sends a paid trade, giving the waybill (outsid) and the carrier (companycode).</summary>
        private TradesendResponse TradeSend(Form f)
        {
            var r = new TradesendResponse();
            User seller = Auth(f, r);
            if (seller == null)
            {
                return r;
            }
            int id;
            Trade trade = int.TryParse(f["orderid"], out id) ? S.Trades.FirstOrDefault(t => t.Id == id) : null;
            if (trade == null)
            {
                return Set(r, Code.ORDER_NUM_NOT_EXIST);
            }
            if (trade.Seller != seller.Id)
            {
                return Set(r, Code.OPERATION_ILLEGALITY);
            }
            if (trade.State != TradeState.Paid || trade.Refund == RefundState.Asked)
            {
                return Set(r, Code.ORDER_EXCEPTION);
            }
            trade.OutSid = f["outsid"] ?? string.Empty;
            trade.CompanyCode = f["companycode"] ?? string.Empty;
            trade.State = TradeState.Sent;
            trade.SendTime = DateTime.Now;
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>The buyer confirms that a sent trade arrived; the seller is paid.</summary>
        private TradefinishResponse TradeFinish(Form f)
        {
            var r = new TradefinishResponse();
            User buyer = Auth(f, r);
            if (buyer == null)
            {
                return r;
            }
            Code code;
            Trade trade = Find(f, buyer, true, out code);
            if (trade == null)
            {
                return Set(r, code);
            }
            if (trade.State != TradeState.Sent || trade.Refund == RefundState.Asked)
            {
                return Set(r, Code.ORDER_EXCEPTION);
            }
            trade.State = TradeState.Finished;
            S.Move(S.FindById(trade.Seller), (int)FundListType.PAYMENT, trade.Total);
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>
        /// The buyer asks for (part of) the money back, before the trade is finished; asked again
        /// while asked or after a refusal, the new ask replaces the old one.
        /// </summary>
        private TraderefundResponse TradeRefund(Form f)
        {
            var r = new TraderefundResponse();
            User buyer = Auth(f, r);
            if (buyer == null)
            {
                return r;
            }
            Code code;
            Trade trade = Find(f, buyer, true, out code);
            if (trade == null)
            {
                return Set(r, code);
            }
            if (trade.State != TradeState.Paid && trade.State != TradeState.Sent)
            {
                return Set(r, Code.ORDER_EXCEPTION);
            }
            decimal? amount = f.Dec("amount");
            if (amount == null || amount <= 0 || amount > trade.Total)
            {
                return Set(r, Code.OPERATION_ILLEGALITY);
            }
            trade.Refund = RefundState.Asked;
            trade.RefundAmount = amount.Value;
            trade.RefundExplain = f["explain"] ?? string.Empty;
            trade.RefundReason = f.Int("reason", 0);
            trade.RefundRecState = f.Int("recstate", 0);
            trade.RefundRetState = f.Int("retstate", 0);
            trade.RefundTime = DateTime.Now;
            Item item = S.Items.FirstOrDefault(i => i.Wid == trade.Wid) ?? new Item();
            r.Userid = buyer.Id;
            r.Orderid = trade.Id;
            r.Inprice = trade.InPrice;
            r.Outprice = item.OutPrice;
            r.Num = trade.Num;
            r.Image = item.Image ?? string.Empty;
            r.Province = trade.ReceiverState;
            decimal postFee;
            r.Postfee = decimal.TryParse(item.PostFee, out postFee) ? postFee : 0;
            r.color = item.Color ?? string.Empty;
            r.Size = item.Size ?? string.Empty;
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>The seller refuses the refund asked for; the trade goes on.</summary>
        private TraderefuseResponse TradeRefuse(Form f)
        {
            var r = new TraderefuseResponse();
            User seller = Auth(f, r);
            if (seller == null)
            {
                return r;
            }
            Code code;
            Trade trade = Find(f, seller, false, out code);
            if (trade == null)
            {
                return Set(r, code);
            }
            if (trade.Refund != RefundState.Asked)
            {
                return Set(r, Code.ORDER_EXCEPTION);
            }
            trade.Refund = RefundState.Refused;
            trade.RefuseMemo = f["memo"] ?? string.Empty;
            if (trade.RefuseMemo.Length > 0)
            {
                trade.Messages.Add(new TradeMessage { UserId = seller.Id, Content = trade.RefuseMemo, Time = DateTime.Now });
            }
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>The seller agrees to the refund asked for: the trade is revoked and the money shared out.</summary>
        private TradeagreeResponse TradeAgree(Form f)
        {
            var r = new TradeagreeResponse();
            User seller = Auth(f, r);
            if (seller == null)
            {
                return r;
            }
            Code code;
            Trade trade = Find(f, seller, false, out code);
            if (trade == null)
            {
                return Set(r, code);
            }
            if (trade.Refund != RefundState.Asked)
            {
                return Set(r, Code.ORDER_EXCEPTION);
            }
            trade.Refund = RefundState.Agreed;
            trade.State = TradeState.Revoked;
            S.Move(S.FindById(trade.Buyer), (int)FundListType.PAYMENT, trade.RefundAmount);
            if (trade.Total > trade.RefundAmount)
            {
                S.Move(seller, (int)FundListType.PAYMENT, trade.Total - trade.RefundAmount);
            }
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>One trade of the user's, by orderid or else by tid (the third-party trade code).</summary>
        private TradegetResponse TradeGet(Form f)
        {
            var r = new TradegetResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            int id;
            bool isId = int.TryParse(f["orderid"], out id);
            string tid = f["tid"];
            Trade trade = S.Trades.Where(t => t.Buyer == user.Id || t.Seller == user.Id)
                .FirstOrDefault(t => (isId && t.Id == id) || (!string.IsNullOrEmpty(t.Tid) && t.Tid == tid));
            if (trade == null)
            {
                return Set(r, Code.ORDER_NUM_NOT_EXIST);
            }
            r.Orderid = trade.Id;
            r.Seller = trade.Seller;
            r.Inprice = trade.InPrice;
            r.Num = trade.Num;
            r.Buyer = trade.Buyer;
            r.Addtime = Stamp(trade.SendTime);
            r.Dgtime = Stamp(trade.OrderTime);
            r.Tid = trade.Tid;
            TradeInfoItem info = Info(trade);
            r.SellerName = info.Seller;
            r.BuyerName = info.Buyer;
            r.Waresid = info.Waresid;
            r.Title = info.Title;
            r.Image = info.Image;
            r.Total = info.Total;
            r.TradeStatus = info.Status;
            r.Rfstatus = info.Rfstatus;
            r.ReceiverName = info.ReceiverName;
            r.ReceiverAddress = info.ReceiverAddress;
            r.ReceiverMobile = info.ReceiverMobile;
            r.ReceiverState = info.ReceiverState;
            r.ReceiverCity = info.ReceiverCity;
            r.Outsid = info.Outsid;
            r.CompanyCode = info.CompanyCode;
            r.Memo = info.Memo;
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>
        /// The user's trades of the status (0: any) ordered between starttime and endtime, whose
        /// buyer and seller are the ones named (id or user name; a side not named matches any),
        /// newest first, page pageno (from 1) of pagesize trades (0: all of them).
        /// </summary>
        private TradesearchResponse TradeSearch(Form f)
        {
            var r = new TradesearchResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            int status = f.Int("status", 0);
            DateTime start = f.Date("starttime") ?? DateTime.MinValue, end = f.Date("endtime") ?? DateTime.MaxValue;
            string buyer = f["buyer"], seller = f["seller"];
            Func<string, string, bool> named = (id, name) => name == null || id == name || string.Equals(S.FindById(id).Name, name, StringComparison.OrdinalIgnoreCase);
            var found = S.Trades.Where(t => (t.Buyer == user.Id || t.Seller == user.Id)
                && (status == 0 || (int)t.State == status)
                && t.OrderTime >= start && t.OrderTime <= end
                && named(t.Buyer, buyer) && named(t.Seller, seller))
                .OrderByDescending(t => t.Id).ToList();
            int pageSize = f.Int("pagesize", 0), pageNo = Math.Max(f.Int("pageno", 1), 1);
            r.Total = found.Count;
            r.Trades = new ObservableCollection<TradeInfoItem>((pageSize > 0 ? found.Skip((pageNo - 1) * pageSize).Take(pageSize) : found).Select(Info));
            return Set(r, found.Count > 0 ? Code.REQUEST_SUCCESS : Code.DATA_NOT_EXIST);
        }

        /// <summary>A trade as the trade answers list it, with user names for buyer and seller.</summary>
        private TradeInfoItem Info(Trade t)
        {
            Item item = S.Items.FirstOrDefault(i => i.Wid == t.Wid) ?? new Item();
            return new TradeInfoItem
            {
                Orderid = t.Id, Tid = t.Tid, Waresid = t.Wid, Title = item.Title ?? string.Empty, Image = item.Image ?? string.Empty,
                Seller = S.FindById(t.Seller).Name, Buyer = S.FindById(t.Buyer).Name, Inprice = t.InPrice, Num = t.Num, Total = t.Total,
                Status = (int)t.State, Rfstatus = (int)t.Refund, Dgtime = Time(t.OrderTime),
                ReceiverName = t.ReceiverName, ReceiverAddress = t.ReceiverAddress, ReceiverMobile = t.ReceiverMobile,
                ReceiverState = t.ReceiverState, ReceiverCity = t.ReceiverCity,
                Outsid = t.OutSid ?? string.Empty, CompanyCode = t.CompanyCode ?? string.Empty, Memo = t.Memo
            };
        }

        /// <summary>The trade orderid names, when the user is its buyer or its seller; else null with the status set.</summary>
        private Trade Own(Form f, User user, out Code code)
        {
            int id;
            Trade trade = int.TryParse(f["orderid"], out id) ? S.Trades.FirstOrDefault(t => t.Id == id) : null;
            code = trade == null ? Code.ORDER_NUM_NOT_EXIST
                : trade.Buyer != user.Id && trade.Seller != user.Id ? Code.OPERATION_ILLEGALITY
                : Code.REQUEST_SUCCESS;
            return code == Code.REQUEST_SUCCESS ? trade : null;
        }

        /// <summary>Buyer or seller leaves a message under the refund of a trade.</summary>
        private TraderefusepublishResponse TradeRefusePublish(Form f)
        {
            var r = new TraderefusepublishResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            Code code;
            Trade trade = Own(f, user, out code);
            if (trade == null)
            {
                return Set(r, code);
            }
            if (trade.Refund == RefundState.None)
            {
                return Set(r, Code.ORDER_EXCEPTION);
            }
            if (f["explain"] == null)
            {
                return Set(r, Code.OPERATION_ILLEGALITY);
            }
            trade.Messages.Add(new TradeMessage { UserId = user.Id, Content = f["explain"], Time = DateTime.Now });
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>The messages under the refund of a trade, oldest first.</summary>
        private TraderflistResponse TradeRfList(Form f)
        {
            var r = new TraderflistResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            Code code;
            Trade trade = Own(f, user, out code);
            if (trade == null)
            {
                return Set(r, code);
            }
            r.Messages = new ObservableCollection<TradeMessageItem>(trade.Messages.Select(m => new TradeMessageItem { UserName = S.FindById(m.UserId).Name, Content = m.Content, Addtime = Time(m.Time) }));
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>The refund asked for on a trade: 1 refund only or 2 goods returned too (retstate 2).</summary>
        private GettraderfResponse GetTradeRf(Form f)
        {
            var r = new GettraderfResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            Code code;
            Trade trade = Own(f, user, out code);
            if (trade == null)
            {
                return Set(r, code);
            }
            if (trade.Refund == RefundState.None)
            {
                return Set(r, Code.DATA_NOT_EXIST);
            }
            r.Orderid = trade.Id;
            r.Rftype = trade.RefundRetState == 2 ? 2 : 1;
            r.Rfstatus = (int)trade.Refund;
            r.Reason = trade.RefundReason;
            r.Recstate = trade.RefundRecState;
            r.Amount = trade.RefundAmount;
            r.Explain = trade.RefundExplain;
            r.Addtime = Time(trade.RefundTime);
            r.Memo = trade.RefuseMemo ?? string.Empty;
            return Set(r, Code.REQUEST_SUCCESS);
        }
    }
}
