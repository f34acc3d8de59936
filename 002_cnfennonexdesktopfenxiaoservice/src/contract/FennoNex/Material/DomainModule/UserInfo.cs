using System;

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

        /// <summary>用户编号</summary>
        public string UserID { get; set; }

        /// <summary>真实姓名</summary>
        public string TrueName { get; set; }

        /// <summary>身份证号</summary>
        public string Idcard { get; set; }

        /// <summary>手机号码</summary>
        public string Mobile { get; set; }

        /// <summary>电子邮件</summary>
        public string Email { get; set; }

        /// <summary>注册时间</summary>
        public DateTime Addtime { get; set; }

        /// <summary>最后登录时间</summary>
        public DateTime Lasttime { get; set; }

        /// <summary>最后登录 IP</summary>
        public string Lastip { get; set; }

        /// <summary>绑定的淘宝会员名</summary>
        public string TaobaoName { get; set; }

        /// <summary>淘宝会员名剩余的换绑次数</summary>
        public int Tbcount { get; set; }

        /// <summary>绑定的拍拍会员名</summary>
        public string PaipaiName { get; set; }

        /// <summary>拍拍会员名剩余的换绑次数</summary>
        public int Ppcount { get; set; }
    }
}
