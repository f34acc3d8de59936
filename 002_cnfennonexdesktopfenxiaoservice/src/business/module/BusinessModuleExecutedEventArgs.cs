/*
 * Carries the state of one finished business-module run to event handlers: the config, context,
 * engine, executor object, result, the request parameters and the extra output values. Every
 * property has a private setter, so the values are fixed once the constructor has run and handlers
 * can only read them.
 */
using System;
using System.Collections.Generic;

using cn.fennonex.desktop.fenxiao.service.utils.config;
using cn.fennonex.desktop.fenxiao.service.model;

namespace cn.fennonex.desktop.fenxiao.service.business.module
{
	/// <summary>
    /// 业务模块执行完成事件参数
	/// </summary>
	public class BusinessModuleExecutedEventArgs : EventArgs
	{
		/// <summary>
		/// 获取或设置业务模块执行完成时的配置对象
		/// </summary>
		public IConfigUtils CurrentConfig { get; private set; }
		/// <summary>
		/// 获取或设置业务模块执行完成时的运行环境上下文
		/// </summary>
		public Context CurrentContext { get; private set; }
		/// <summary>
		/// 获取或设置业务模块执行完成时的执行体
		/// </summary>
		public Object CurrentExecutor { get; private set; }
		/// <summary>
		/// 获取或设置业务模块执行完成时的业务引擎
		/// </summary>
		public BusinessEngine CurrentEngine { get; private set; }
		/// <summary>
		/// 获取或设置业务模块执行完成时的返回值
		/// </summary>
		public BusinessModuleExecuteResult Result { get; private set; }
		/// <summary>
		/// 获取或设置业务模块执行完成时的请求参数
		/// </summary>
		public IDictionary<String, Object> Parameters { get; private set; }
		/// <summary>
		/// 获取或设置业务模块执行完成时返回的额外参数
		/// </summary>
		public IDictionary<String, Object> Results { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
		public BusinessModuleExecutedEventArgs(IConfigUtils currentConfig, Context currentContext, BusinessEngine currentEngine, Object currentExecutor, BusinessModuleExecuteResult result, IDictionary<String, Object> parameters, IDictionary<String, Object> results)
		{
			// Each argument is stored as passed, with no null check, so any property may be null.
			// The two dictionaries are kept as the same references, so a change one handler makes
			// to them is seen by later handlers and by the code that raised the event.
			this.CurrentConfig = currentConfig;
			this.CurrentContext = currentContext;
			this.CurrentEngine = currentEngine;
			this.CurrentExecutor = currentExecutor;
			this.Result = result;
			this.Parameters = parameters;
			this.Results = results;
		}
	}
}
