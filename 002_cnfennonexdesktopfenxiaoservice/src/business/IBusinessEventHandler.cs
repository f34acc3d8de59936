namespace cn.fennonex.desktop.fenxiao.service.business
{
    /// <summary>
    /// 业务事件处理器：其公开方法以 BusinessEventHandlerAttribute 标记，由 BusinessEngine.AutoAttachHandler 挂接
    /// </summary>
    public interface IBusinessEventHandler
    {
    }
}
