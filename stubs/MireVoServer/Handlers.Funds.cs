// Stand-in for the platform server (the MireVo API), which can't be had: the funds services.
// A pay-in (AlipayIn, Netdirect) makes an unpaid order whose return URL is on this machine; the
// balance changes only when a test calls StubState.MarkOrderPaid. Withdrawals and transfers move
// the balance at once. Fund movements are listed by type and date range.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using cn.fennonex.desktop.fenxiao.service.model.fund;
using cn.fennonex.desktop.fenxiao.service.protocol.response.funds;
using Code = cn.fennonex.desktop.fenxiao.service.protocol.response.status.FundsResponseStatusCode;

namespace MireVoServer
{
    internal partial class Handlers
    {
        /// <summary>Largest single pay-in.</summary>
        private const decimal PayInLimit = 50000m;

        private Code PayIn(User user, decimal? amount, string kind, out string returl)
        {
            returl = null;
            if (amount == null || amount <= 0)
            {
                return Code.SATA_EXCEPTION;
            }
            if (amount > PayInLimit)
            {
                return Code.FUNDS_OVERFLOW;
            }
            PayOrder order = S.NewOrder(user, kind, amount.Value);
            // The query is the form the pay-in screen posts to the page (its pay type 2).
            returl = string.Format(CultureInfo.InvariantCulture, "{0}/pay/{1}?amount={2}", S.BaseUrl, order.Id, order.Amount);
            Console.WriteLine("Pay-in order {0} of user {1}: {2} by {3}, unpaid", order.Id, user.Id, order.Amount, kind);
            return Code.REQUEST_SUCCESS;
        }

        private AlipayInResponse AlipayIn(Form f)
        {
            var r = new AlipayInResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            string returl;
            Code code = PayIn(user, f.Dec("amount"), "alipay", out returl);
            r.Returl = returl;
            return Set(r, code);
        }

        private NetdirectResponse Netdirect(Form f)
        {
            var r = new NetdirectResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            if (f["bankcode"] == null)
            {
                return Set(r, Code.SATA_EXCEPTION);
            }
            string returl;
            Code code = PayIn(user, f.Dec("amount"), "bank " + f["bankcode"], out returl);
            r.Returl = returl;
            return Set(r, code);
        }

        /// <summary>Withdraws from the balance to the Alipay account given.</summary>
        private AlipayOutResponse AlipayOut(Form f)
        {
            var r = new AlipayOutResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            decimal? amount = f.Dec("amount");
            if (amount == null || amount <= 0 || f["account"] == null || f["truename"] == null)
            {
                return Set(r, Code.SATA_EXCEPTION);
            }
            if (amount > user.Money)
            {
                return Set(r, Code.NO_MONEY);
            }
            S.Move(user, (int)FundListType.WITHDRAW, -amount.Value);
            Console.WriteLine("Withdrawal of user {0}: {1} to {2} ({3})", user.Id, amount, f["account"], f["truename"]);
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>
        /// Moves an amount from the balance to another user's (whose true name must match), after
        /// the pay password; recorded as a withdrawal of the one and a deposit of the other.
        /// </summary>
        private TransferResponse Transfer(Form f)
        {
            var r = new TransferResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            decimal? amount = f.Dec("amount");
            User receiver = S.FindByName(f["receiver"]);
            if (amount == null || amount <= 0 || receiver == null || receiver == user || receiver.TrueName != f["truename"])
            {
                return Set(r, receiver == null ? Code.USERNAME_NOT_EXIST : Code.SATA_EXCEPTION);
            }
            if (!StubState.PayPassMatches(user, f["paypwd"]))
            {
                return Set(r, Code.PAYPWD_ERROR);
            }
            if (amount > user.Money)
            {
                return Set(r, Code.NO_MONEY);
            }
            S.Move(user, (int)FundListType.WITHDRAW, -amount.Value);
            S.Move(receiver, (int)FundListType.DEPOSIT, amount.Value);
            Console.WriteLine("Transfer of user {0}: {1} to {2}", user.Id, amount, receiver.Id);
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>fundtype 0 lists every type; the dates are inclusive (an end before the start is refused); page_no and page_size page the list when sent.</summary>
        private FundListResponse FundList(Form f)
        {
            var r = new FundListResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            DateTime? start = f.Date("startdate"), end = f.Date("enddate");
            int type = f.Int("fundtype", 0);
            if (start == null || end == null || end < start)
            {
                return Set(r, Code.SATA_EXCEPTION);
            }
            List<Move> moves = S.Moves
                .Where(m => m.UserId == user.Id && (type == 0 || m.Type == type) && m.Time.Date >= start.Value.Date && m.Time.Date <= end.Value.Date)
                .OrderByDescending(m => m.Time).ToList();
            if (moves.Count == 0)
            {
                return Set(r, Code.CASH_NOT_EXIST);
            }
            r.StartDateString = f["startdate"];
            r.EndDateString = f["enddate"];
            r.FundsList = new ObservableCollection<FundListItem>(Page(moves, f).Select(m => new FundListItem
            {
                Sid = m.Sid,
                FundTypeInt = m.Type,
                Amount = m.Amount,
                AddTime = m.Time,
                Balance = m.Balance
            }));
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>The page that page_no (from 1) and page_size (20 when not sent) name; all when page_no is not sent.</summary>
        private static IEnumerable<T> Page<T>(IList<T> all, Form f)
        {
            int page = f.Int("page_no", 0), size = f.Int("page_size", 20);
            return page < 1 || size < 1 ? all : all.Skip((page - 1) * size).Take(size);
        }
    }
}
