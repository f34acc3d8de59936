using System;

namespace JPay.Material.DomainModule.Message
{
    /// <summary>
    /// 系统消息
    /// </summary>
    public class MessageInfo
    {
        /// <summary>消息编号</summary>
        public int MsgID { get; set; }

        /// <summary>标题</summary>
        public string Title { get; set; }

        /// <summary>发送人</summary>
        public string Sender { get; set; }

        /// <summary>阅读状态</summary>
        public string HasRead { get; set; }

        /// <summary>阅读状态名称</summary>
        public string HasReadName { get; set; }

        /// <summary>回复要求</summary>
        public string Requirement { get; set; }

        /// <summary>发送时间</summary>
        public DateTime EffectDate { get; set; }

        /// <summary>查询结果的总条数</summary>
        public int RecordCount { get; set; }

        /// <summary>是否选中</summary>
        public bool Back_IsSelected { get; set; }
    }
}
