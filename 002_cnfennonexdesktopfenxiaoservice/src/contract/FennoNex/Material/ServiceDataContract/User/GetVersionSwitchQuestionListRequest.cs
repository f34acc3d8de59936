namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 查询版本选择问题列表的请求
    /// </summary>
    public class GetVersionSwitchQuestionListRequest
    {
    }
}
