namespace FennoNex.Material.DomainModule
{
    /// <summary>
    /// 客户端版本
    /// </summary>
    public class VersionInfo
    {
        /// <summary>版本号</summary>
        public string VersionNo { get; set; }

        /// <summary>升级包地址</summary>
        public string DownloadURL { get; set; }
    }
}
