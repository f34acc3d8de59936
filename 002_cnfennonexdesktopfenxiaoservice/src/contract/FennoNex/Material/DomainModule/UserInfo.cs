namespace FennoNex.Material.DomainModule
{
    /// <summary>
    /// 用户信息
    /// </summary>
    public class UserInfo
    {
        /// <summary>用户名</summary>
        public string UserName { get; set; }

        /// <summary>异业通用户编号</summary>
        public int Jytuserid { get; set; }

        /// <summary>用户级别：1 体验用户，2 分销商，3 供货商</summary>
        public int UserLevel { get; set; }

        /// <summary>是否高级用户："Y" 或 "N"</summary>
        public string IsAdvUser { get; set; }

        /// <summary>未读消息数</summary>
        public int UnReadMsgCnt { get; set; }

        /// <summary>账户余额</summary>
        public decimal Money { get; set; }
    }
}
