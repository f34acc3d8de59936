namespace cn.fennonex.desktop.fenxiao.service.business.module
{
    /// <summary>
    /// 模块执行前的事件代理类型
    /// </summary>
    /// <param name="args">args(BusinessModuleExecuteEventArgs):
    /// BusinessModuleInfo 执行的模块,
    /// BusinessModuleExecuteParameter 参数(required 参数检查 optional 参数检查),
    /// </param>
    public delegate void BusinessModuleExecuteDelegate(object sender, BusinessModuleExecuteEventArgs args);
}
