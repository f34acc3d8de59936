namespace cn.fennonex.desktop.fenxiao.service.business
{
    /// <summary>
    /// 业务事件处理器：其公开方法以 BusinessEventHandlerAttribute 标记，由 BusinessEngine.AutoAttachHandler 挂接
    /// </summary>
    public interface IBusinessEventHandler
    {
        /// <summary>
        /// 解除 AutoAttachHandler 挂接的处理方法
        /// </summary>
        void DeatchHandlers();
    }
}
