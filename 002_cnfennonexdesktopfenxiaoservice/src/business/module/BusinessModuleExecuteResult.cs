namespace cn.fennonex.desktop.fenxiao.service.business.module
{
    /// <summary>
    /// 业务模块执行的结果类型
    /// </summary>
    public enum BusinessModuleExecuteResult
    {
        /// <summary>
        /// 未知
        /// </summary>
        UNKNOWN = -1,

        /// <summary>
        /// 执行成功
        /// </summary>
        SUCCESS,

        /// <summary>
        /// 执行成功（界面另一版本的写法）
        /// </summary>
        Success = SUCCESS,

        /// <summary>
        /// 执行成功（界面另一版本的写法）
        /// </summary>
        Succeed = SUCCESS,

        /// <summary>
        /// 执行成功（界面另一版本的写法）
        /// </summary>
        S = SUCCESS,

        /// <summary>
        /// 网络错误无法连接
        /// </summary>
        NIC_FAIL,

        /// <summary>
        /// 超时错误
        /// </summary>
        TIMEOUT,

        /// <summary>
        /// 执行失败，服务返回错误状态
        /// </summary>
        ERROR_STATUS,

        /// <summary>
        /// 其它异常失败
        /// </summary>
        EXCEPTION_FAIL,

        /// <summary>
        /// 执行成功（淘宝相关界面的写法）
        /// </summary>
        Successed = SUCCESS,

        /// <summary>
        /// 执行成功（淘宝相关界面的写法）
        /// </summary>
        SUCCEED = SUCCESS,

        /// <summary>
        /// 执行失败（淘宝相关界面的写法）
        /// </summary>
        Error = EXCEPTION_FAIL
    }
}
