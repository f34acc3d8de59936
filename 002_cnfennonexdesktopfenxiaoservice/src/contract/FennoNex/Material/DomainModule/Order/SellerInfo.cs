/*
 * Three contact strings for a seller; any of them may be null when not supplied.
 */
namespace FennoNex.Material.DomainModule.Order
{
    /// <summary>
    /// 卖家的联系方式
    /// </summary>
    public class SellerInfo
    {
        public string Wangwang { get; set; }
        public string QQ { get; set; }
        public string Mobile { get; set; }
    }
}
