using FennoNex.Material.DomainModule;

namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 采购激活码的结果
    /// </summary>
    public class BuyActiveCodeResponse
    {
        /// <summary>采购到的激活码</summary>
        public ActivateInfo ActiveInfo { get; set; }
    }
}
