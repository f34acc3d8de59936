namespace cn.fennonex.desktop.fenxiao.service.model.user
{
    using System;

    /// <summary>
    /// 用户信息
    /// </summary>
    public interface IUser
    {
        /// <summary>
        /// Account identity, and the value sent as userid on requests.
        /// </summary>
        string UserId { get; set; }

        string UserName { get; set; }

        int UserLevel { get; set; }

        /// <summary>
        /// Two balances kept as decimal for money.
        /// </summary>
        decimal Money { get; set; }

        decimal FMoney { get; set; }

        string TrueName { get; set; }

        string IdCard { get; set; }

        string Mobile { get; set; }

        string Email { get; set; }

        DateTime AddTime { get; set; }

        DateTime LastTime { get; set; }

        string LastIP { get; set; }

        /// <summary>
        /// Bound account names on each platform, with a count for each.
        /// </summary>
        string TaobaoName { get; set; }

        int TbCount { get; set; }

        string PaipaiName { get; set; }

        int PpCount { get; set; }

        /// <summary>
        /// Per-user flags.
        /// </summary>
        bool IsSign { get; set; }

        bool IsJYT { get; set; }

        /// <summary>
        /// The number of the bound JYT account; null while none is bound.
        /// </summary>
        int? Jytuserid { get; set; }

        /// <summary>
        /// "Y" for an advanced user; the platform reports no such flag, so it stays null.
        /// </summary>
        string IsAdvUser { get; set; }
    }
}
