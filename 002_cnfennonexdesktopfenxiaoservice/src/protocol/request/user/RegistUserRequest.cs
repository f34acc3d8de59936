/*
 * Describes the "cn.fennonex.api.registuser" call for registering a new user, answered by
 * RegistUserResponse with UserResponseStatusCode statuses. Unlike the other requests here, it
 * sends no user id or token. It sends only account details: user name, password, real name,
 * identity number, mobile, email and pay password. Some attributes add NeedUrlEncode, IsMD5 or
 * NeedRegExp flags.
 */
using cn.fennonex.desktop.fenxiao.service.protocol.request;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.user
{
    [MireVoRequestAttribute("cn.fennonex.api.registuser", "注册新用户")]
    public class RegistUserRequest : MireVoRequest<RegistUserResponse, UserResponseStatusCode>
    {
        private string _username;
        /// <summary>
        /// Only UserName and TrueName carry NeedUrlEncode.
        /// </summary>
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("username", typeof(string), 2, 20, "{0}", false, false, "", false, false, false, false, "", false, -2147483648, NeedUrlEncode = true)]
        public string UserName
        {
            get { return this._username; }
            set { this._username = value; }
        }

        private string _password;
        /// <summary>
        /// Both password properties, this one and PayPass, are flagged IsMD5.
        /// </summary>
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("password", typeof(string), 6, 16, "{0}", false, false, "", false, false, false, false, "", false, -2147483648, IsMD5 = true)]
        public string PassWord
        {
            get { return this._password; }
            set { this._password = value; }
        }

        private string _truename;
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("truename", typeof(string), 2, 8, "{0}", false, false, "", false, false, false, false, "", false, -2147483648, NeedUrlEncode = true)]
        public string TrueName
        {
            get { return this._truename; }
            set { this._truename = value; }
        }

        private string _idcard;
        /// <summary>
        /// The pattern means seventeen digits followed by one more digit or an X in either case.
        /// For example, seventeen digits ending in "x" fit it.
        /// </summary>
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("idcard", typeof(string), 18, 18, "{0}", false, false, "", false, false, false, false, "", false, -2147483648, NeedRegExp = true, ParamRegExp = @"\d{17}[\dXx]")]
        public string IdCard
        {
            get { return this._idcard; }
            set { this._idcard = value; }
        }

        private string _mobile;
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("mobile", typeof(string), 11, 11, "{0}", false, false, "", false, false, false, false, "", false, -2147483648)]
        public string Mobile
        {
            get { return this._mobile; }
            set { this._mobile = value; }
        }

        private string _email;
        /// <summary>
        /// The pattern is anchored with ^ and $. The whole value must therefore be some text
        /// without "@", then one "@", then exactly one of the listed domains, and any other domain
        /// fails.
        /// </summary>
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("email", typeof(string), 9, 40, "{0}", false, false, "", false, false, false, false, "", false, -2147483648, ParamRegExp = @"^[^@]+@(?:qq.com|vip.qq.com|163.com|126.com|yeah.net|sina.com|sohu.com|yahoo.com.cn|yahoo.cn|139.com|hotmail.com|msn.com|live.cn|21cn.com|gmail.com|tom.com|foxmail.com)$", NeedRegExp = true)]
        public string Email
        {
            get { return this._email; }
            set { this._email = value; }
        }

        private string _paypass;
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("paypass", typeof(string), 6, 16, "{0}", false, false, "", false, false, false, false, "", false, -2147483648, IsMD5 = true)]
        public string PayPass
        {
            get { return this._paypass; }
            set { this._paypass = value; }
        }
    }
}
