using FennoNex.Material.DomainModule;

namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 客户端最新版本的查询结果
    /// </summary>
    public class GetCurrentVersionResponse
    {
        /// <summary>最新版本</summary>
        public VersionInfo VersionInfo { get; set; }
    }
}
