/*
 * Runs a business module's work on its own threads and reports through events. StartExecute packs
 * the engine, config, context, parameters and executor into a BusinessModuleExecuteContext and
 * hands it to a new thread running the subclass's Execute, which can report through OnExecute and
 * OnExecuted. ModuleInfo reads the class's BusinessModuleAttribute, and its AllowMultipleInstance
 * flag picks the path. With the flag set, each call starts a new thread kept in _ModuleThreadPool.
 * Without it, one main thread is used, and it is replaced and started only once it is unstarted,
 * stopped or aborted. Problems while starting are raised as the inherited exception event instead
 * of being thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using ThreadState = System.Threading.ThreadState;

namespace cn.fennonex.desktop.fenxiao.service.business.module
{
	/// <summary>
	/// 业务模块抽象类
	/// </summary>
	public abstract class BusinessModule : BusinessPart
	{
		/// <summary>
		/// 业务模块主线程
		/// </summary>
		protected Thread _ModuleThread;

		/// <summary>
		/// 业务上下文
		/// </summary>
		protected BusinessModuleExecuteContext _ModuleContext;

		/// <summary>
		/// 工作线程池
		/// </summary>
		protected IList<Thread> _ModuleThreadPool;

		/// <summary>
		/// 业务模块执行方法
		/// </summary>
		/// <param name="context">上下文对象</param>
		protected abstract void Execute(object context);

		/// <summary>
		/// 获取本业务模块的线程状态
		/// </summary>
		public ThreadState State
		{
			get
			{
				// Reflects only _ModuleThread. Threads started on the multiple-instance path live
				// in _ModuleThreadPool and never change this value.
				return _ModuleThread.ThreadState;
			}
		}

		/// <summary>
		/// 构造方法
		/// </summary>
		public BusinessModule()
		{
			// This thread is never started itself. StartExecute's Unstarted case replaces it with
			// a new thread, so State reads Unstarted until the first single-instance start.
			_ModuleThread = new Thread(Execute);
			_ModuleThreadPool = new List<Thread>();
		}

		/// <summary>
		/// 启动业务模块执行
		/// </summary>
		/// <param name="engine">引擎对象</param>
		/// <param name="config">配置信息</param>
		/// <param name="context">上下文信息</param>
		/// <param name="parameters">执行参数</param>
		/// <param name="executor">线程挂起对象</param>
		public void StartExecute(BusinessEngine engine, utils.config.IConfigUtils config, model.Context context, IDictionary<string, object> parameters, object executor)
		{
			try
			{
				if (ModuleInfo.AllowMultipleInstance)
				{
					// Walks the pool backwards so that Remove does not shift the items still to be
					// visited. HasFlag treats a thread as finished when its state includes Aborted
					// or Stopped, so a stopped background thread is pruned too.
					for (var i = _ModuleThreadPool.Count - 1; i >= 0; i--)
					{
						var t = _ModuleThreadPool[i];
						var finished = t.ThreadState.HasFlag(ThreadState.Aborted) || t.ThreadState.HasFlag(ThreadState.Stopped);
						if (finished)
						{
							_ModuleThreadPool.Remove(t);
							Debug.WriteLine("Remove finished thread of module {0} - {1}", ModuleInfo.Name, ModuleInfo.Description);
						}
					}
					// Each call gets a fresh context and a fresh thread. The thread is added to
					// the pool before it starts, and the method returns without waiting for it.
					var ctx = new BusinessModuleExecuteContext()
					{
						CurrentConfig = config,
						CurrentEngine = engine,
						CurrentContext = context,
						CurrentParameters = parameters,
						CurrentExecutor = executor
					};
					var thread = new Thread(Execute);
					_ModuleThreadPool.Add(thread);
					thread.Start((object)ctx);
					return;
				}
				else
				{
					// Only Aborted, Stopped and Unstarted start work. Each of these builds a new
					// _ModuleContext and a new Thread, because a Thread object cannot be started a
					// second time. Every other value, including the default branch, raises the
					// exception event with "Module still running" and starts nothing. A call made
					// while the module is busy is therefore dropped, not queued.
					switch (State)
					{
						case ThreadState.Aborted:
							_ModuleContext = new BusinessModuleExecuteContext()
							{
								CurrentConfig = config,
								CurrentEngine = engine,
								CurrentContext = context,
								CurrentParameters = parameters,
								CurrentExecutor = executor
							};
							_ModuleThread = new Thread(Execute);
							_ModuleThread.Start((object)_ModuleContext);
							break;
						case ThreadState.AbortRequested:
							OnException(new ThreadStateException(String.Format("Module {0} {1} state was AbortRequested", ModuleInfo.Name, ModuleInfo.Description)), "Module still running", executor);
							break;
						case ThreadState.Background:
							OnException(new ThreadStateException(String.Format("Module {0} {1} state was Background", ModuleInfo.Name, ModuleInfo.Description)), "Module still running", executor);
							break;
						case ThreadState.Running:
							OnException(new ThreadStateException(String.Format("Module {0} {1} state was Running", ModuleInfo.Name, ModuleInfo.Description)), "Module still running", executor);
							break;
						case ThreadState.Stopped:
							_ModuleContext = new BusinessModuleExecuteContext()
							{
								CurrentConfig = config,
								CurrentEngine = engine,
								CurrentContext = context,
								CurrentParameters = parameters,
								CurrentExecutor = executor
							};
							_ModuleThread = new Thread(Execute);
							_ModuleThread.Start((object)_ModuleContext);
							break;
						case ThreadState.StopRequested:
							OnException(new ThreadStateException(String.Format("Module {0} {1} state was StopRequested", ModuleInfo.Name, ModuleInfo.Description)), "Module still running", executor);
							break;
						case ThreadState.Suspended:
							OnException(new ThreadStateException(String.Format("Module {0} {1} state was Suspended", ModuleInfo.Name, ModuleInfo.Description)), "Module still running", executor);
							break;
						case ThreadState.SuspendRequested:
							OnException(new ThreadStateException(String.Format("Module {0} {1} state was SuspendRequested", ModuleInfo.Name, ModuleInfo.Description)), "Module still running", executor);
							break;
						case ThreadState.Unstarted:
							_ModuleContext = new BusinessModuleExecuteContext()
							{
								CurrentConfig = config,
								CurrentEngine = engine,
								CurrentContext = context,
								CurrentParameters = parameters,
								CurrentExecutor = executor
							};
							_ModuleThread = new Thread(Execute);
							_ModuleThread.Start((object)_ModuleContext);
							break;
						case ThreadState.WaitSleepJoin:
							OnException(new ThreadStateException(String.Format("Module {0} {1} state was WaitSleepJoin", ModuleInfo.Name, ModuleInfo.Description)), "Module still running", executor);
							break;
						default:
							OnException(new ThreadStateException(String.Format("Module {0} {1} state was Unknown", ModuleInfo.Name, ModuleInfo.Description)), "Module still running", executor);
							break;
					}
				}
			}
			catch (Exception ex)
			{
				// A failure while setting up or starting a thread is reported with the caller's
				// executor instead of propagating out of StartExecute.
				OnException(ex, String.Format("Module {0} {1} -- Execute occured exception", ModuleInfo.Name, ModuleInfo.Description), executor);
			}
		}

		/// <summary>
		/// 执行完成后触发的事件
		/// </summary>
		public event EventHandler<BusinessModuleExecutedEventArgs> ExecutedEvent;

		/// <summary>
		/// 触发执行完成后触发的事件
		/// </summary>
		/// <param name="context">执行上下文</param>
		/// <param name="result">执行结果</param>
		/// <param name="results">执行的返回内容</param>
		protected virtual void OnExecuted(BusinessModuleExecuteContext context, BusinessModuleExecuteResult result, IDictionary<String, Object> results)
		{
			// Flattens the context into event args and passes the result and returned fields
			// along. Handlers run on the thread that calls this, which is the module's worker
			// thread when it is called from Execute.
			if (ExecutedEvent != null)
			{
				ExecutedEvent(this, new BusinessModuleExecutedEventArgs(
					context.CurrentConfig,
					context.CurrentContext,
					context.CurrentEngine,
					context.CurrentExecutor,
					result,
					context.CurrentParameters,
					results
					));
			}
		}

		/// <summary>
		/// 执行中触发的事件
		/// </summary>
		public event EventHandler<BusinessModuleExecuteEventArgs> ExecuteEvent;

		/// <summary>
		/// 触发执行中触发的事件
		/// </summary>
		/// <param name="context">执行上下文</param>
		protected virtual void OnExecute(BusinessModuleExecuteContext context)
		{
			if (ExecuteEvent != null)
			{
				ExecuteEvent(this, new BusinessModuleExecuteEventArgs(
					context.CurrentConfig,
					context.CurrentContext,
					context.CurrentEngine,
					context.CurrentExecutor,
					context.CurrentParameters
					));
			}
		}

		/// <summary>
		/// 获取该业务模块的属性
		/// </summary>
		public BusinessModuleAttribute ModuleInfo
		{
			get
			{
				// Looks up the attributes on the runtime type by reflection every time the
				// property is read. Returns the first BusinessModuleAttribute found, or null when
				// the class has none.
				Type type = this.GetType();
				foreach (Attribute attr in Attribute.GetCustomAttributes(type))
				{
					if (attr is BusinessModuleAttribute)
					{
						return attr as BusinessModuleAttribute;
					}
				}
				return null;
			}
		}
	}
}
