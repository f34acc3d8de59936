/*
 * Asks for one freight template by its string id, sent with the caller's login token and user
 * name.
 */
namespace FennoNex.Material.ServiceDataContract.Template
{
    /// <summary>
    /// 按编号查询运费模板的请求
    /// </summary>
    public class QueryTemplateByIdRequest
    {
        public string Tid { get; set; }

        public string Token { get; set; }

        public string UserName { get; set; }
    }
}
