namespace cn.fennonex.desktop.fenxiao.service.business
{
    /// <summary>
    /// 业务日志记录的事件代理类型
    /// </summary>
    public delegate void BusinessLoggingDelegate(object sender, BusinessLoggingEventArgs args);
}
