namespace cn.fennonex.desktop.fenxiao.service.business.module
{
    using System.Collections.Generic;

    /// <summary>
    /// 模块执行完成后的事件代理类型
    /// </summary>
    /// <param name="args">
    /// BusinessModuleExecutedEventArgs：
    /// BusinessModuleInfo 执行完成的模块（可用于记录Log日志或判断Module自定义属性）
    /// Dictionary&lt;string, object&gt; 返回的键值对集合
    /// BusinessModuleExecuteResult 获取模块执行是否成功
    /// </param>
    public delegate void BusinessModuleExecutedDelegate(object sender, BusinessModuleExecutedEventArgs args);
}
