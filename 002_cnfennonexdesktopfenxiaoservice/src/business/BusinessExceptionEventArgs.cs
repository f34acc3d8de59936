/*
 * Carries the details of a business exception event: the caught exception, a text description and
 * the object that was executing when it happened. BusinessExceptionDelegate is the handler
 * signature that receives these args together with the sender.
 */
namespace cn.fennonex.desktop.fenxiao.service.business
{
    using System;

    public delegate void BusinessExceptionDelegate(object sender, BusinessExceptionEventArgs args);

    public class BusinessExceptionEventArgs : EventArgs
    {
        /// <summary>
        /// Backing fields are set once, by the constructor; the private setters leave handlers with
        /// read-only access after construction.
        /// </summary>
        private Exception _traceException;
        private string _traceDescription;
        private object _currentExecutor;

        /// <summary>
        /// 构造当前类型实例
        /// </summary>
        /// <param name="ex">异常</param>
        /// <param name="desc">异常描述</param>
        /// <param name="currentExector">异常发生时的 当前Executor</param>
        public BusinessExceptionEventArgs(Exception ex, string desc, object currentExector)
        {
            // None of the three arguments is checked, so any of them may be null and handlers must
            // allow for that.
            this.TraceException = ex;
            this.TraceDescription = desc;
            this.CurrentExecutor = currentExector;
        }

        /// <summary>
        /// 跟踪的异常
        /// </summary>
        public Exception TraceException
        {
            get
            {
                return _traceException;
            }
            private set
            {
                _traceException = value;
            }
        }

        /// <summary>
        /// 跟踪的异常说明
        /// </summary>
        public string TraceDescription
        {
            get
            {
                return _traceDescription;
            }
            private set
            {
                _traceDescription = value;
            }
        }

        /// <summary>
        /// 异常发生时的当前执行对象
        /// </summary>
        public object CurrentExecutor
        {
            get
            {
                return _currentExecutor;
            }
            private set
            {
                _currentExecutor = value;
            }
        }
    }
}
