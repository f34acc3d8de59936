/*
 * Holds the identity behind the current operation: user, token, user name, numeric level and user
 * id, all settable only from inside the assembly. From these it derives a UserLevel flag set and a
 * display name for the user type. Both derived values are recomputed on every read.
 */
namespace cn.fennonex.desktop.fenxiao.service.model {
    using System;
    using cn.fennonex.desktop.fenxiao.service.model.user;

    /// <summary>
    /// 操作上下文
    /// </summary>
    public class Context {

        /// <summary>
        /// 当前操作关联到的用户
        /// </summary>
        private IUser user;

        /// <summary>
        /// 当前操作关联到的用户
        /// </summary>
        public IUser User {
            get { return this.user; }
            internal set { this.user = value; }
        }

        /// <summary>
        /// 登录口令
        /// </summary>
        private string token;

        /// <summary>
        /// 登录口令
        /// </summary>
        public string Token {
            get { return this.token; }
            internal set { this.token = value; }
        }

        /// <summary>
        /// 登录用户名
        /// </summary>
        public string UserName { get; internal set; }

        /// <summary>
        /// 当前上下文中携带的用户级别信息 对应上下文中的userlevel属性
        /// </summary>
        private Int32 userLevelInt;

        /// <summary>
        /// 当前上下文中携带的用户级别信息 对应上下文中的userlevel属性
        /// </summary>
        public Int32 UserLevelInt {
            get { return this.userLevelInt; }
            internal set { this.userLevelInt = value; }
        }

        private String userId;

        /// <summary>
        /// 当前上下文中携带的用户编号, 对应上下文中的userid属性
        /// </summary>
        public String UserId {
            get { return this.userId; }
            internal set { this.userId = value; }
        }

        /// <summary>
        /// 根据当前上下文生成用户级别标志信息
        /// </summary>
        public UserLevel UserLevel {
            get {
                UserLevel level = UserLevel.NORMAL;
                // Any non-empty token adds LOGON to the NORMAL base.
                if (!String.IsNullOrEmpty(Token)) {
                    level |= UserLevel.LOGON;
                }
                // 1 adds TRIAL, 2 adds SALE and 3 adds SUPPLY. Any other value adds no level flag.
                switch (UserLevelInt) {
                    case 1:
                        level |= UserLevel.TRIAL;
                        break;
                    case 2:
                        level |= UserLevel.SALE;
                        break;
                    case 3:
                        level |= UserLevel.SUPPLY;
                        break;
                }
                // With no user, the TAOBAO, PAIPAI, JYT and SIGN flags are never set.
                if (User != null) {
                    // A name that differs from String.Empty adds the matching flag.
                    if (!User.TaobaoName.Equals(String.Empty)) { level |= UserLevel.TAOBAO; }
                    if (!User.PaipaiName.Equals(String.Empty)) { level |= UserLevel.PAIPAI; }
                    if (User.IsJYT) { level |= UserLevel.JYT; }
                    if (User.IsSign) { level |= UserLevel.SIGN; }
                }
                return level;
            }
        }

        public String UserTypeString {
            get {
                // Checked from SUPPLY down to TRIAL, and the first flag found decides. Example: a
                // token plus UserLevelInt 2 give LOGON | SALE, so the text is 分销商.
                if (UserLevel.HasFlag(UserLevel.SUPPLY)) { return "供货商"; }
                if (UserLevel.HasFlag(UserLevel.SALE)) { return "分销商"; }
                if (UserLevel.HasFlag(UserLevel.TRIAL)) { return "体验用户"; }
                return "未知用户";
            }
        }

        /// <summary>
        /// 构造上下文对象
        /// </summary>
        internal Context() { }
    }
}
