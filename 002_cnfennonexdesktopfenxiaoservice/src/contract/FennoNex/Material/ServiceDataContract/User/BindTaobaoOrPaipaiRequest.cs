namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 绑定（换绑）淘宝或拍拍会员名的请求
    /// </summary>
    public class BindTaobaoOrPaipaiRequest
    {
        /// <summary>店铺类型：1 淘宝，2 拍拍</summary>
        public int DestShopType { get; set; }

        /// <summary>支付密码（GlobalHelper.GetMd5Str 的结果）</summary>
        public string Paypwd { get; set; }

        /// <summary>会员名</summary>
        public string ShopName { get; set; }

        /// <summary>登录口令</summary>
        public string Token { get; set; }

        /// <summary>用户名</summary>
        public string UserName { get; set; }
    }
}
