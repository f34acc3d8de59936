namespace FennoNex.Material.ServiceDataContract.Funds
{
    /// <summary>
    /// 为平台储值（充值）的结果
    /// </summary>
    public class RedeemResponse
    {
        /// <summary>支付页面的地址；取不到时为空</summary>
        public string Returl { get; set; }
    }
}
