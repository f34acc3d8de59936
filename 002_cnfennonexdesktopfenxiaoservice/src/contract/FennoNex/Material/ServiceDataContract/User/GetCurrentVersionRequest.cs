namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 查询客户端最新版本的请求
    /// </summary>
    public class GetCurrentVersionRequest
    {
    }
}
