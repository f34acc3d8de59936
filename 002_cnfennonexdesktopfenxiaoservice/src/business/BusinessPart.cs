using System;

namespace cn.fennonex.desktop.fenxiao.service.business
{
	/// <summary>
	/// module 和 engine 的基础类，实现了异常和日志事件功能
	/// </summary>
    public abstract class BusinessPart
    {
		/// <summary>
		/// 异常事件
		/// </summary>
        public event EventHandler<BusinessExceptionEventArgs> ExceptionEvent;

		/// <summary>
		/// 触发异常事件
		/// </summary>
		/// <param name="ex">异常</param>
		/// <param name="desc">异常的描述</param>
		/// <param name="executor">引起异常的对象</param>
        protected virtual void OnException(Exception ex, String desc, object executor)
        {
            // A context argument is unwrapped to its CurrentExecutor, so handlers always see the
            // original caller rather than the module's internal context object.
            OnException(new BusinessExceptionEventArgs(ex, desc, executor is module.BusinessModuleExecuteContext ? ((module.BusinessModuleExecuteContext)executor).CurrentExecutor : executor));
        }

		/// <summary>
		/// 触发异常事件
		/// </summary>
		/// <param name="eventArgs">异常事件参数</param>
        protected virtual void OnException(BusinessExceptionEventArgs eventArgs)
        {
            // Handlers run on whatever thread raised the event, often a module worker thread; with
            // no subscriber the exception is dropped silently.
            if (ExceptionEvent != null)
            {
                ExceptionEvent(this, eventArgs);
            }
        }

		/// <summary>
		/// 日志事件
		/// </summary>
        public event EventHandler<BusinessLoggingEventArgs> LoggingEvent;

		/// <summary>
		/// 触发日志事件
		/// </summary>
		/// <param name="tag">标记</param>
		/// <param name="content">日志内容</param>
		/// <param name="date">日志时间</param>
		protected virtual void OnLogging(String tag, String content, DateTime date)
		{
			OnLogging(new BusinessLoggingEventArgs(tag, date, content));
		}

		/// <summary>
		/// 触发日志事件
		/// </summary>
		/// <param name="eventArgs">日志事件参数</param>
        protected virtual void OnLogging(BusinessLoggingEventArgs eventArgs)
        {
            // Like exceptions, logs with no subscriber are discarded, and handlers run on the
            // calling thread.
            if (LoggingEvent != null)
            {
                LoggingEvent(this, eventArgs);
            }
        }
    }
}
