namespace cn.fennonex.desktop.fenxiao.service.protocol.response
{
    /// <summary>
    /// 返回数据列表项：其字段由 GlobalExtension.InitFields 展开
    /// </summary>
    public interface IMireVoResponseListFieldItem
    {
    }
}
