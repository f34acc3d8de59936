// Stand-in for the platform server (the MireVo API), which can't be had: the user and soft
// services. Passwords are kept as the client sends them (the MD5 form, where IsMD5). Level-ups,
// activation codes and bought bind counts are licence and billing checks: they are always refused.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using cn.fennonex.desktop.fenxiao.service.model.soft;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.protocol.response.soft;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
using Code = cn.fennonex.desktop.fenxiao.service.protocol.response.status.UserResponseStatusCode;

namespace MireVoServer
{
    internal partial class Handlers
    {
        private static readonly TimeSpan VcodeLife = TimeSpan.FromMinutes(30);

        private static bool IsMobile(string value)
        {
            return value != null && Regex.IsMatch(value, @"^\d{11}$");
        }

        private static bool IsEmail(string value)
        {
            return value != null && Regex.IsMatch(value, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        private bool Taken(User self, Func<User, bool> clash)
        {
            return S.Users.Any(u => u != self && clash(u));
        }

        private RegistUserResponse Regist(Form f)
        {
            var r = new RegistUserResponse();
            string name = f["username"], password = f["password"], payPass = f["paypass"], idCard = f["idcard"], mobile = f["mobile"], email = f["email"];
            if (name == null || password == null || payPass == null || f["truename"] == null || idCard == null)
            {
                return Set(r, Code.POST_DATA_INCORRECT);
            }
            if (!IsMobile(mobile))
            {
                return Set(r, Code.MOBILE_INCORRECT);
            }
            if (!IsEmail(email))
            {
                return Set(r, Code.EMAIL_INCORRECT);
            }
            if (S.FindByName(name) != null)
            {
                return Set(r, Code.USERNAME_ALREADY_EXIST);
            }
            if (Taken(null, u => u.IdCard == idCard))
            {
                return Set(r, Code.ID_CARD_ALREADY_EXIST);
            }
            if (Taken(null, u => u.Mobile == mobile))
            {
                return Set(r, Code.MOBILE_ALREADY_EXIST);
            }
            if (Taken(null, u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase)))
            {
                return Set(r, Code.EMAIL_ALREADY_EXIST);
            }
            if (payPass == password)
            {
                return Set(r, Code.PAY_PASSWORD_CANNOT_EQU_LOGON_PASS);
            }
            User user = S.AddUser(name, password);
            user.PayPass = payPass;
            user.TrueName = f["truename"];
            user.IdCard = idCard;
            user.Mobile = mobile;
            user.Email = email;
            Console.WriteLine("Registered user {0} as {1}", name, user.Id);
            return Set(r, Code.REQUEST_SUCCESS);
        }

        private UserLogonResponse Logon(Form f)
        {
            var r = new UserLogonResponse();
            if (f["version"] == null)
            {
                return Set(r, Code.POST_DATA_INCORRECT);
            }
            User user = S.FindByName(f["username"]);
            if (user == null)
            {
                return Set(r, Code.USERNAME_NOT_EXIST);
            }
            if (f["password"] != user.Password)
            {
                return Set(r, Code.PASSWORD_INCORRECT);
            }
            // One token per user: a new logon ends the session of the last one.
            user.Token = StubState.NewToken();
            user.LastTime = DateTime.Now;
            user.LastIP = f.RemoteAddress;
            r.UserId = user.Id;
            r.UserLevel = user.Level;
            r.Token = user.Token;
            return Set(r, Code.REQUEST_SUCCESS);
        }

        private QueryInfoResponse QueryInfo(Form f)
        {
            var r = new QueryInfoResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            r.UserId = user.Id;
            r.UserName = Enc(user.Name);
            r.UserLevel = user.Level;
            r.Money = user.Money;
            // Frozen: paid for in trades that are neither finished nor revoked.
            r.FMoney = S.Trades.Where(t => t.Buyer == user.Id && (t.State == TradeState.Paid || t.State == TradeState.Sent)).Sum(t => t.Total);
            r.TrueName = Enc(user.TrueName);
            r.IdCard = user.IdCard;
            r.Mobile = user.Mobile;
            r.Email = user.Email;
            r.AddTimeString = Time(user.AddTime);
            r.LastTimeString = Time(user.LastTime);
            r.LastIP = user.LastIP;
            r.TaobaoName = Enc(user.TaobaoName);
            r.TaobaoSession = string.Empty;
            r.TbCount = user.TbChanges;
            r.PaipaiName = Enc(user.PaipaiName);
            r.PpCount = user.PpChanges;
            r.IsSign = user.IsSign;
            r.IsJYT = user.IsJYT;
            r.Company = Enc(user.Company);
            r.JytUserIdString = user.JytUserId == 0 ? null : user.JytUserId.ToString();
            return Set(r, Code.REQUEST_SUCCESS);
        }

        private UpdateInfoResponse UpdateInfo(Form f)
        {
            var r = new UpdateInfoResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            string mobile = f["mobile"], email = f["email"];
            if (!StubState.PayPassMatches(user, f["paypwd"]))
            {
                return Set(r, Code.PAY_PASSWORD_INCORRECT);
            }
            if (!IsMobile(mobile))
            {
                return Set(r, Code.MOBILE_INCORRECT);
            }
            if (!IsEmail(email))
            {
                return Set(r, Code.EMAIL_INCORRECT);
            }
            if (Taken(user, u => u.Mobile == mobile))
            {
                return Set(r, Code.MOBILE_ALREADY_EXIST);
            }
            if (Taken(user, u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase)))
            {
                return Set(r, Code.EMAIL_ALREADY_EXIST);
            }
            user.Mobile = r.Mobile = mobile;
            user.Email = r.Email = email;
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>Sets the login (mtype 1) or pay (mtype 2) password; they may not be equal.</summary>
        private Code SetPassword(User user, int mtype, string newPass)
        {
            if (newPass == null || (mtype != 1 && mtype != 2))
            {
                return Code.POST_DATA_INCORRECT;
            }
            if (newPass == (mtype == 1 ? user.PayPass : user.Password))
            {
                return Code.PAY_PASSWORD_CANNOT_EQU_LOGON_PASS;
            }
            if (mtype == 1)
            {
                user.Password = newPass;
            }
            else
            {
                user.PayPass = newPass;
            }
            return Code.REQUEST_SUCCESS;
        }

        private UpdatePwdResponse UpdatePwd(Form f)
        {
            var r = new UpdatePwdResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            int mtype = f.Int("mtype", 0);
            string old = mtype == 1 ? user.Password : mtype == 2 ? user.PayPass : null;
            if (old != null && f["oldpass"] != old)
            {
                return Set(r, Code.ORIGINAL_PASSWORD_INCORRECT);
            }
            return Set(r, SetPassword(user, mtype, f["newpass"]));
        }

        /// <summary>mtype 1 sends the code to the mobile, 2 to the e-mail; it goes to the console, never to the client.</summary>
        private SendVcodeResponse SendVcode(Form f)
        {
            var r = new SendVcodeResponse();
            User user = S.FindByName(f["username"]);
            if (user == null)
            {
                return Set(r, Code.USERNAME_NOT_EXIST);
            }
            int mtype = f.Int("mtype", 0);
            string recipient = f["recipient"];
            if (mtype == 1 && recipient != user.Mobile)
            {
                return Set(r, Code.MOBILE_INCORRECT);
            }
            if (mtype == 2 && !string.Equals(recipient, user.Email, StringComparison.OrdinalIgnoreCase))
            {
                return Set(r, Code.EMAIL_INCORRECT);
            }
            if (mtype != 1 && mtype != 2)
            {
                return Set(r, Code.POST_DATA_INCORRECT);
            }
            user.Vcode = S.NewVcode();
            user.VcodeTime = DateTime.Now;
            Console.WriteLine("{0} to {1}: verification code {2} for user {3}", mtype == 1 ? "SMS" : "Mail", recipient, user.Vcode, user.Name);
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>With the code last sent, sets the login (mtype 1) or pay (mtype 2) password.</summary>
        private VerificationVCodeResponse VerifyVcode(Form f)
        {
            var r = new VerificationVCodeResponse();
            User user = S.FindByName(f["username"]);
            if (user == null)
            {
                return Set(r, Code.USERNAME_NOT_EXIST);
            }
            if (user.Vcode == null || user.Vcode != f["vcode"] || DateTime.Now - user.VcodeTime > VcodeLife)
            {
                return Set(r, Code.CONFIRM_CODE_INCORRECT);
            }
            Code code = SetPassword(user, f.Int("mtype", 0), f["newpass"]);
            if (code == Code.REQUEST_SUCCESS)
            {
                user.Vcode = null;
            }
            return Set(r, code);
        }

        /// <summary>type 1 binds a Taobao name, 2 a Paipai name; each bind uses one of the user's changes.</summary>
        private BindTbPpResponse BindTbPp(Form f)
        {
            var r = new BindTbPpResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            if (!StubState.PayPassMatches(user, f["paypwd"]))
            {
                return Set(r, Code.PAY_PASSWORD_INCORRECT);
            }
            int type = f.Int("type", 0);
            string name = f["name"];
            if ((type != 1 && type != 2) || name == null)
            {
                return Set(r, Code.POST_DATA_INCORRECT);
            }
            if ((type == 1 ? user.TbChanges : user.PpChanges) <= 0)
            {
                return Set(r, Code.ACCOUNT_CHANGE_OVERLOAD);
            }
            if (type == 1)
            {
                user.TaobaoName = name;
                r.Tpcount = --user.TbChanges;
            }
            else
            {
                user.PaipaiName = name;
                r.Tpcount = --user.PpChanges;
            }
            r.Taobaoname = name;
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>Marks the user of a JYT account (name and password of that platform) as a JYT user.</summary>
        private JYTUserActiveResponse JytUserActive(Form f)
        {
            var r = new JYTUserActiveResponse();
            string name = f["username"], password;
            if (name == null || !S.JytAccounts.TryGetValue(name, out password))
            {
                return Set(r, Code.JIEYITONG_ACCOUNT_NOT_EXIST);
            }
            if (f["password"] != password)
            {
                return Set(r, Code.JIEYITONG_PASSWORD_INCORRECT);
            }
            User user = S.FindByName(name);
            if (user == null)
            {
                return Set(r, Code.USERNAME_NOT_EXIST);
            }
            BindJyt(user);
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>Marks the user a JYT user, under the number of its JYT account.</summary>
        private void BindJyt(User user)
        {
            user.IsJYT = true;
            if (user.JytUserId == 0)
            {
                user.JytUserId = S.NewJytUserId();
            }
        }

        /// <summary>Opens a JYT account for the user, under its name and login password.</summary>
        private JBActiveJYTResponse JbActiveJyt(Form f)
        {
            var r = new JBActiveJYTResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            if (user.Level <= 1)
            {
                return Set(r, Code.NO_ACTIVE_NO_JIEYITONG);
            }
            if (user.TaobaoName.Length == 0)
            {
                return Set(r, Code.NO_TAOBAO_NO_JIEYITONG);
            }
            if (user.IsJYT || S.JytAccounts.ContainsKey(user.Name))
            {
                return Set(r, Code.JIEYITONG_ACCOUNT_ALREADY_EXIST);
            }
            S.JytAccounts[user.Name] = user.Password;
            BindJyt(user);
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>Level-up with an activation code: a licence check, so no code passes.</summary>
        private LevelUpResponse LevelUp(Form f)
        {
            var r = new LevelUpResponse();
            User user = Auth(f, r);
            return user == null ? r : Set(r, Code.ACTIVE_CODE_INCORRECT);
        }

        /// <summary>Paid level-up: billing, which this stand-in never takes, so it answers unpaid.</summary>
        private FxLevelUpResponse FxLevelUp(Form f)
        {
            var r = new FxLevelUpResponse();
            User user = Auth(f, r);
            return user == null ? r : Set(r, Code.BALANCE_NOT_ENOUGH_TO_UPGRADE);
        }

        private NoticeResponse Notice(Form f)
        {
            var r = new NoticeResponse();
            if (Auth(f, r) == null)
            {
                return r;
            }
            r.NoticesList = new ObservableCollection<Notice>();
            foreach (NoticeSeed n in S.Notices)
            {
                r.NoticesList.Add(new Notice { Num = r.NoticesList.Count + 1, Content = Enc(n.Content), UrlAdr = n.Url, HLight = n.Highlight });
            }
            return Set(r, SoftResponseStatusCode.REQUEST_SUCCESS);
        }

        /// <summary>Signs the distribution agreement; a trial user may not distribute.</summary>
        private SignResponse Sign(Form f)
        {
            var r = new SignResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            if (user.Level <= 1)
            {
                return Set(r, SoftResponseStatusCode.NO_DISTRIBUTION);
            }
            user.IsSign = true;
            return Set(r, SoftResponseStatusCode.REQUEST_SUCCESS);
        }

        /// <summary>Buying an activation code: licence and billing, so there is never a code to sell.</summary>
        private BuyCodeResponse BuyCode(Form f)
        {
            var r = new BuyCodeResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            if (!StubState.PayPassMatches(user, f["paypwd"]))
            {
                return Set(r, SoftResponseStatusCode.PASSWORD_NOT_RIGHT);
            }
            return Set(r, SoftResponseStatusCode.NO_KEY);
        }

        /// <summary>No activation code exists here, so none is found.</summary>
        private QueryCodeResponse QueryCode(Form f)
        {
            var r = new QueryCodeResponse();
            return Auth(f, r) == null ? r : Set(r, SoftResponseStatusCode.KEY_NOT_EXIST);
        }

        private QueryAllCodeResponse QueryAllCode(Form f)
        {
            var r = new QueryAllCodeResponse();
            return Auth(f, r) == null ? r : Set(r, SoftResponseStatusCode.NO_KEY);
        }

        /// <summary>Bind counts are sold for money: billing, which this stand-in never takes, so it answers unpaid.</summary>
        private BuyTbCountResponse BuyTbCount(Form f)
        {
            var r = new BuyTbCountResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            if (!StubState.PayPassMatches(user, f["paypwd"]))
            {
                return Set(r, Code.PAY_PASSWORD_INCORRECT);
            }
            return Set(r, Code.BUY_NOT_PAID);
        }

        /// <summary>Paging of a list: false when pageindex or pagesize is below 1.</summary>
        private static bool Page<T>(Form f, IEnumerable<T> all, out List<T> page)
        {
            int index = f.Int("pageindex", 0), size = f.Int("pagesize", 0);
            page = index < 1 || size < 1 ? null : all.Skip((index - 1) * size).Take(size).ToList();
            return page != null;
        }

        private IEnumerable<MessageEntry> MessagesOf(User user)
        {
            return S.Messages.Where(m => m.Receiver == null || m.Receiver == user.Id);
        }

        /// <summary>The user's messages, newest first; hasread 1 keeps the unread, 2 the read ones.</summary>
        private MessageListResponse MessageList(Form f)
        {
            var r = new MessageListResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            string hasRead = f["hasread"], module = f["module"], sender = f["sender"], title = f["title"];
            List<MessageEntry> found = MessagesOf(user)
                .Where(m => hasRead == null || (hasRead == "2") == m.ReadBy.Contains(user.Id))
                .Where(m => module == null || m.Module == module)
                .Where(m => sender == null || m.Sender.Contains(sender))
                .Where(m => title == null || m.Title.Contains(title))
                .OrderByDescending(m => m.Id).ToList();
            List<MessageEntry> page;
            if (!Page(f, found, out page))
            {
                return Set(r, Code.POST_DATA_INCORRECT);
            }
            r.TotalCount = found.Count;
            r.MessageList = new ObservableCollection<Message>(page.Select(m => new Message
            {
                MsgId = m.Id, Title = Enc(m.Title), Sender = Enc(m.Sender), HasRead = m.ReadBy.Contains(user.Id) ? "1" : "0", EffectDateString = Time(m.Time)
            }));
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>The content of one of the user's messages, which is read from then on.</summary>
        private MessageDetailResponse MessageDetail(Form f)
        {
            var r = new MessageDetailResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            MessageEntry message = MessagesOf(user).FirstOrDefault(m => m.Id == f.Int("msgid", 0));
            if (message == null)
            {
                return Set(r, Code.POST_DATA_INCORRECT);
            }
            message.ReadBy.Add(user.Id);
            r.Content = Enc(message.Content);
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>A reply to one of the user's messages: to the user of that name, or else to the platform.</summary>
        private SendMessageResponse SendMessage(Form f)
        {
            var r = new SendMessageResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            MessageEntry replied = MessagesOf(user).FirstOrDefault(m => m.Id == f.Int("pmsgid", 0));
            if (replied == null || f["receiver"] == null || f["title"] == null || f["content"] == null)
            {
                return Set(r, Code.POST_DATA_INCORRECT);
            }
            User receiver = S.FindByName(f["receiver"]);
            r.MsgId = S.NewMessage(receiver == null ? string.Empty : receiver.Id, user.Name, f["title"], f["content"], replied.Module).Id;
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>The user's coupons, newest first; type and status 0 do not filter, nor do absent dates.</summary>
        private CouponListResponse CouponList(Form f)
        {
            var r = new CouponListResponse();
            User user = Auth(f, r);
            if (user == null)
            {
                return r;
            }
            int type = f.Int("type", 0), status = f.Int("status", 0);
            DateTime? start = f.Date("startdate"), end = f.Date("enddate");
            List<CouponEntry> found = S.Coupons.Where(c => c.Owner == user.Id)
                .Where(c => type == 0 || c.Type == type)
                .Where(c => status == 0 || (status == 2) == c.UseTime.HasValue)
                .Where(c => (start == null || c.Issued >= start) && (end == null || c.Issued <= end))
                .OrderByDescending(c => c.Issued).ToList();
            List<CouponEntry> page;
            if (!Page(f, found, out page))
            {
                return Set(r, Code.POST_DATA_INCORRECT);
            }
            r.TotalCount = found.Count;
            r.CouponList = new ObservableCollection<Coupon>(page.Select(c => new Coupon
            {
                Code = c.Code, Details = Enc(c.Details), UseTime = c.UseTime.HasValue ? Time(c.UseTime.Value) : null
            }));
            return Set(r, Code.REQUEST_SUCCESS);
        }

        private VersionSwitchQuestionListResponse VersionSwitchQuestionList(Form f)
        {
            var r = new VersionSwitchQuestionListResponse();
            if (Auth(f, r) == null)
            {
                return r;
            }
            r.QuestionList = new ObservableCollection<VersionSwitchQuestion>(S.QuestionAnswers.Select(a => new VersionSwitchQuestion { Answer = a }));
            return Set(r, Code.REQUEST_SUCCESS);
        }

        /// <summary>
        /// The agreement pages that the settings USERREGIST (/userregist, shown by the register
        /// dialog) and USERSIGN (/usersign, shown by 协议签署) name: a plain page each; null for other paths.
        /// </summary>
        internal string AgreementPage(string path)
        {
            string title = path == "userregist" ? "用户注册协议" : path == "usersign" ? "分销协议" : null;
            return title == null ? null : string.Format(
                "<html><head><meta charset=\"utf-8\"><title>{0}</title></head><body><h3>{0}</h3><p>本机替代服务器的{0}页面。</p></body></html>", title);
        }
    }
}
