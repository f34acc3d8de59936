namespace FennoNex.Material.DomainModule
{
    /// <summary>
    /// 激活码
    /// </summary>
    public class ActivateInfo
    {
        /// <summary>激活码</summary>
        public string Activecode { get; set; }

        /// <summary>激活码类型</summary>
        public int ActiveCodeType { get; set; }

        /// <summary>激活码类型名称</summary>
        public string ActiveCodeTypeName { get; set; }

        /// <summary>状态：0 未使用</summary>
        public int Status { get; set; }

        /// <summary>使用者</summary>
        public string Username { get; set; }

        /// <summary>生成者</summary>
        public string Makename { get; set; }

        /// <summary>使用时间</summary>
        public string Usetime { get; set; }
    }
}
