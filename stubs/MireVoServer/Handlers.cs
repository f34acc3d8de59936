// Stand-in for the platform server (the MireVo API), which can't be had: what the handlers share.
// A handler is a method taking the Form and returning the response class of its request; the
// server finds it by that return type. Handlers run under StubState.Sync.
using System;
using System.Web;
using cn.fennonex.desktop.fenxiao.service.protocol.response;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace MireVoServer
{
    internal partial class Handlers
    {
        private readonly StubState S;

        public Handlers(StubState state)
        {
            S = state;
        }

        private static T Set<T, U>(T response, U code) where T : MireVoResponse<U>
        {
            response.Status = Convert.ToInt32(code);
            return response;
        }

        /// <summary>The user that userid names, when token is the one its last logon issued; else null, with the status set.</summary>
        private User Auth<U>(Form f, MireVoResponse<U> response, U notFound, U badToken)
        {
            User user = S.FindById(f["userid"]);
            if (user == null)
            {
                response.Status = Convert.ToInt32(notFound);
                return null;
            }
            if (user.Token == null || user.Token != f["token"])
            {
                response.Status = Convert.ToInt32(badToken);
                return null;
            }
            return user;
        }

        private User Auth(Form f, MireVoResponse<UserResponseStatusCode> r)
        {
            return Auth(f, r, UserResponseStatusCode.USERNAME_NOT_EXIST, UserResponseStatusCode.USER_TOKEN_INCORRECT);
        }

        private User Auth(Form f, MireVoResponse<SoftResponseStatusCode> r)
        {
            return Auth(f, r, SoftResponseStatusCode.USERNAME_NOT_EXIST, SoftResponseStatusCode.TOKEN_NOT_EXIST);
        }

        private User Auth(Form f, MireVoResponse<FundsResponseStatusCode> r)
        {
            return Auth(f, r, FundsResponseStatusCode.USERNAME_NOT_EXIST, FundsResponseStatusCode.TOKEN_NOT_EXIST);
        }

        private User Auth(Form f, MireVoResponse<ShopResponseStatusCode> r)
        {
            return Auth(f, r, ShopResponseStatusCode.USERNAME_NOT_EXIST, ShopResponseStatusCode.TOKEN_NOT_EXIST);
        }

        private User Auth(Form f, MireVoResponse<TradeResponseStatusCode> r)
        {
            return Auth(f, r, TradeResponseStatusCode.USERNAME_NOT_EXIST, TradeResponseStatusCode.TOKEN_NOT_EXIST);
        }

        /// <summary>Fields marked NeedUrlDecode go out URL-encoded; the client decodes them.</summary>
        private static string Enc(string value)
        {
            return HttpUtility.UrlEncode(value ?? string.Empty);
        }

        private static string Time(DateTime time)
        {
            return time == DateTime.MinValue ? string.Empty : time.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
