/*
 * Loads business blocks and their modules into a pool of named blocks that each hold named
 * modules, and runs a module by block and module name. Loading and running both check the current
 * context's user level, and refreshing only ever adds entries. Blocks must be pooled before
 * modules, because each module is placed under a pooled block of its declared type. Methods that a
 * handler object lists through GetHandlerMethods are bound to module events by reflection. Each
 * binding is recorded so that one object's bindings can be removed later. Block exceptions and
 * logs, and module logs, are relayed to the engine.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.utils.config;
using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.protocol;

namespace cn.fennonex.desktop.fenxiao.service.business
{
    /// <summary>
    /// Business 执行引擎
    /// </summary>
    public class BusinessEngine : BusinessPart
    {
        /// <summary>
        /// CurrentContext is left unset here. Default assigns it before returning the engine, and
        /// the refresh methods and Execute read its UserLevel.
        /// </summary>
        private BusinessEngine()
        {
            AttachedDelegates = new Dictionary<KeyValuePair<object, KeyValuePair<BusinessEventHandlerAttribute, MethodInfo>>, 
                                               Delegate>();
            BlocksPool = new Dictionary<string, BusinessBlock>();
        }

        /// <summary>
        /// Records each delegate bound by AutoAttachHandler, keyed by the handler object together
        /// with the attribute and method it came from. AutoDetachHandler selects entries by object
        /// to unbind exactly those delegates. A pair already recorded for the same object makes
        /// Dictionary.Add throw before the event is subscribed, so that pair is not bound twice.
        /// </summary>
        Dictionary<KeyValuePair<object, KeyValuePair<BusinessEventHandlerAttribute, MethodInfo>>, Delegate> AttachedDelegates;

        /// <summary>
        /// 默认的引擎
        /// </summary>
        protected static BusinessEngine _Default; 

        /// <summary>
        /// 获取默认的引擎
        /// </summary>
        public static BusinessEngine Default
        {
            get
            {
                // Created on first read with a fresh Context. The context is assigned before the
                // engine is handed out because RefreshBlocks, RefreshModules and Execute all read
                // CurrentContext.UserLevel.
                if (_Default == null)
                {
                    _Default = new BusinessEngine();
                    _Default.CurrentContext = new Context();
                }
                return _Default;
            }
        }

        private static Dictionary<string, object> _EmptyParameters;

        public static Dictionary<string, object> EmptyParameters
        {
            get
            {
                // Built on first read and then returned as the same dictionary object to every
                // caller, so entries added through one caller are seen by all.
                if (_EmptyParameters == null)
                {
                    _EmptyParameters = new Dictionary<string, object>();
                }
                return _EmptyParameters;
            }
        }

        /// <summary>
        /// 获取或设置业务模块池
        /// </summary>
        public IDictionary<string, BusinessBlock> BlocksPool { get; set; }

        /// <summary>
        /// 获取指定名称的业务模块实例
        /// </summary>
        /// <param name="index">名称</param>
        /// <returns></returns>
        public BusinessBlock this[string index]
        {
            get
            {
                // A missing name is reported through OnException with the engine as source and
                // then thrown as NullReferenceException. Unlike Execute, the caller does see this
                // failure.
                if (BlocksPool.ContainsKey(index))
                {
                    return BlocksPool[index];
                }
                else
                {
                    NullReferenceException e = new NullReferenceException(string.Format("Business Block {0} not found", index));
                    OnException(e,e.Message,this);
                    throw e;
                }
            }
            set
            {
                // Replaces any block under the same name. Unlike RefreshBlocks, this does not
                // relay the new block's exception and logging events to the engine.
                if (BlocksPool.ContainsKey(index))
                {
                    BlocksPool.Remove(index);
                }
                BlocksPool.Add(index, value);
            }
        }

        /// <summary>
        /// Business 执行引擎当前的 API 执行上下文
        /// </summary>
        public Context CurrentContext { get; internal set; }

        /// <summary>
        /// Business 执行引擎当前 API 配置辅助工具
        /// </summary>
        public IConfigUtils CurrentConfig { get; internal set; }
        
        /// <summary>
        /// 使用业务模块执行对应接口
        /// </summary>
        /// <param name="block">所属 Block</param>
        /// <param name="module">业务模块名称</param>
        /// <param name="parameters">执行所需参数</param>
        /// <param name="executor">指定呼叫业务模块类型</param>
        public void Execute(string block, string module, IDictionary<string,object> parameters,object executor=null)
        {
            try
            {
                // Both failure cases below are thrown inside this try, so a missing module or too
                // low a level reaches the caller as an OnException report built in the catch.
                if (IsExistModule(block, module))
                {
                    // HasFlag is true when every bit of the module's required level is also set in
                    // the current level. For example, a module declared with UserLevel.LOGON runs
                    // only when the current level includes all LOGON bits.
                    if (CurrentContext.UserLevel.HasFlag(BlocksPool[block][module].ModuleInfo.UserLevel))
                    {
                        // CurrentConfig is whatever InitConfigUtils last stored.
                        BlocksPool[block][module].StartExecute(this,CurrentConfig,CurrentContext,parameters,executor);
                    }
                    else
                    {
                        Debug.WriteLine("Block {0} module {1} required higher User Level", new object[] { block, module });
                        throw new Exception(string.Format("Block {0} module {1} required higher User Level", block, module));
                    }
                }
                else
                {
                    Debug.WriteLine("Block {0} module {1} not exist or loaded", new object[] { block, module });
                    throw new Exception(string.Format("Block {0} module {1} not exist or loaded", block, module));
                }
            }
            catch(Exception e)
            {
                // The executor is passed along, and the message puts the block and module names in
                // front of the original exception text.
                OnException(e, string.Format("Block {0} Module {1} -- Execute occurred exception {2}",block,module,e.Message), executor);
            }
        }

        #region AutoAttachHandler
        /// <summary>
        /// 自动为业务模块附加处理程序方法
        /// </summary>
        /// <param name="target">实现了 IBusinessEventHandler 接口的方法</param>
        public void AutoAttachHandler(IBusinessEventHandler target)
        {
            // Each method pair is handled on its own. One that cannot be bound (module not pooled,
            // no matching method, already recorded) is skipped, and the loop moves on.
            foreach(KeyValuePair<BusinessEventHandlerAttribute,MethodInfo> kp in target.GetHandlerMethods())
            {
                try
                {
                    // Only modules already pooled can be bound, so handlers attached before a
                    // refresh that loads their module stay unbound.
                    if (IsExistModule(kp.Key.Block, kp.Key.Module))
                    {
                        BusinessModule module = BlocksPool[kp.Key.Block][kp.Key.Module];

                        Delegate d=null;
                        // The attribute's EventArgsType picks the module event by name. A type
                        // other than these four binds nothing and records nothing.
                        if (kp.Key.EventArgsType.Equals(typeof(BusinessExceptionEventArgs)))
                        {
                            Debug.WriteLine("Auto Attach EventHandler of Block[{0}] Module [{1}] {2} with Method {3}", kp.Key.Block, kp.Key.Module, "BusinessExceptionEventArgs", kp.Value.Name);
                            // CreateDelegate binds the named instance method of target to the
                            // event's handler type and throws if it cannot. The record is added
                            // before subscribing, so a failed Add leaves the event untouched.
                            d=Delegate.CreateDelegate(module.GetType().GetEvent("ExceptionEvent").EventHandlerType, target, kp.Value.Name);
                            AttachedDelegates.Add(new KeyValuePair<object,KeyValuePair<BusinessEventHandlerAttribute,MethodInfo>>(target,kp), d);
                            module.GetType().GetEvent("ExceptionEvent").AddEventHandler(module, d);
                            continue;
                        }
                        if (kp.Key.EventArgsType.Equals(typeof(BusinessLoggingEventArgs)))
                        {
                            Debug.WriteLine("Auto Attach EventHandler of Block[{0}] Module [{1}] {2} with Method {3}", kp.Key.Block, kp.Key.Module, "BusinessLoggingEventArgs", kp.Value.Name);

                            d=Delegate.CreateDelegate(module.GetType().GetEvent("LoggingEvent").EventHandlerType, target, kp.Value.Name);
                            AttachedDelegates.Add(new KeyValuePair<object, KeyValuePair<BusinessEventHandlerAttribute, MethodInfo>>(target, kp), d);
                            module.GetType().GetEvent("LoggingEvent").AddEventHandler(module, d);
                            continue;
                        }
                        if (kp.Key.EventArgsType.Equals(typeof(BusinessModuleExecutedEventArgs)))
                        {
                            Debug.WriteLine("Auto Attach EventHandler of Block[{0}] Module [{1}] {2} with Method {3}", kp.Key.Block, kp.Key.Module, "BusinessModuleExecutedEventArgs", kp.Value.Name);

                            d=Delegate.CreateDelegate(module.GetType().GetEvent("ExecutedEvent").EventHandlerType, target, kp.Value.Name);
                            AttachedDelegates.Add(new KeyValuePair<object, KeyValuePair<BusinessEventHandlerAttribute, MethodInfo>>(target, kp), d);
                            module.GetType().GetEvent("ExecutedEvent").AddEventHandler(module, d);
                            continue;
                        }
                        if (kp.Key.EventArgsType.Equals(typeof(BusinessModuleExecuteEventArgs)))
                        {
                            Debug.WriteLine("Auto Attach EventHandler of Block[{0}] Module [{1}] {2} with Method {3}", kp.Key.Block, kp.Key.Module, "BusinessModuleExecuteEventArgs", kp.Value.Name);

                            d=Delegate.CreateDelegate(module.GetType().GetEvent("ExecuteEvent").EventHandlerType, target, kp.Value.Name);
                            AttachedDelegates.Add(new KeyValuePair<object, KeyValuePair<BusinessEventHandlerAttribute, MethodInfo>>(target, kp), d);
                            module.GetType().GetEvent("ExecuteEvent").AddEventHandler(module, d);
                            continue;
                        }
                    }
                    else
                    {
                        // A handler aimed at a block or module that is not pooled is only written
                        // to the debug output.
                        Debug.WriteLine("Error to Auto Attach EventHandler of Block[{0}] Module [{1}] with Method {2}", kp.Key.Block, kp.Key.Module, kp.Value.Name);   
                    }
                }
                catch(Exception)
                {
                }
            }
        }
        #endregion

        #region AutoDetachHandler
        /// <summary>
        /// 解除 AutoAttachHandler 为处理程序附加到业务模块上的方法
        /// </summary>
        /// <param name="target">实现了 IBusinessEventHandler 接口的方法</param>
        public void AutoDetachHandler(IBusinessEventHandler target)
        {
            // Only the delegates recorded for this target are removed, each from the module event
            // it was added to, so the same target can be attached again afterwards.
            List<KeyValuePair<object, KeyValuePair<BusinessEventHandlerAttribute, MethodInfo>>> keys = new List<KeyValuePair<object, KeyValuePair<BusinessEventHandlerAttribute, MethodInfo>>>();
            // Matching keys are gathered first because entries cannot be removed from
            // AttachedDelegates while its keys are being enumerated.
            foreach (var key in AttachedDelegates.Keys)
            {
                // Comparison on object is by reference, so only entries recorded for this very
                // instance are selected.
                if (key.Key == target)
                {
                    keys.Add(key);
                }
            }
            foreach (var key in keys)
            {
                BusinessEventHandlerAttribute attr = key.Value.Key;
                // If the module is no longer pooled there is nothing to unsubscribe from, but the
                // record is still dropped below.
                if (IsExistModule(attr.Block, attr.Module))
                {
                    BusinessModule module = BlocksPool[attr.Block][attr.Module];
                    string eventName = null;
                    // Same mapping from args type to event name as in AutoAttachHandler. That
                    // method records delegates only for these four types, so eventName is set for
                    // every record.
                    if (attr.EventArgsType.Equals(typeof(BusinessExceptionEventArgs))) eventName = "ExceptionEvent";
                    if (attr.EventArgsType.Equals(typeof(BusinessLoggingEventArgs))) eventName = "LoggingEvent";
                    if (attr.EventArgsType.Equals(typeof(BusinessModuleExecutedEventArgs))) eventName = "ExecutedEvent";
                    if (attr.EventArgsType.Equals(typeof(BusinessModuleExecuteEventArgs))) eventName = "ExecuteEvent";
                    Debug.WriteLine("Auto Detach EventHandler of Block[{0}] Module [{1}] {2} with Method {3}", attr.Block, attr.Module, eventName, key.Value.Value.Name);
                    // Removes the exact delegate instance that was added, taken from the record.
                    module.GetType().GetEvent(eventName).RemoveEventHandler(module, AttachedDelegates[key]);
                }
                AttachedDelegates.Remove(key);
            }
        }
        #endregion

        #region Refresh
        /// <summary>
        /// 把可以使用的 Block 实例加载到引擎中。但是不会初始化和运行
        /// </summary>
        internal void RefreshBlocks()
        {
            // Scans every type of the executing assembly. A type counts as a block through its
            // first BusinessBlockAttribute; the break below ends the attribute loop there.
            foreach (Type sourceType in Assembly.GetExecutingAssembly().GetTypes())
            {
                foreach (Attribute attr in Attribute.GetCustomAttributes(sourceType))
                {
                    if (attr is BusinessBlockAttribute)
                    {
                        BusinessBlockAttribute businessBlock = attr as BusinessBlockAttribute;
                        // Blocks whose required level bits are not all in the current level are
                        // skipped. A later refresh under a higher level can still add them.
                        if (CurrentContext.UserLevel.HasFlag(businessBlock.UserLevel))//是否满足用户要求条件
                        {
                            //检测存在性
                            if (!BlocksPool.ContainsKey(businessBlock.Name))
                            {
                                // GetConstructor(Type.EmptyTypes) finds only a public
                                // parameterless constructor. Types without one are logged and
                                // skipped.
                                if (sourceType.GetConstructor(Type.EmptyTypes) != null)//含有空的构造函数
                                {
                                    Debug.WriteLine("Load Block {0} -- {1}", new object[] { businessBlock.Name, businessBlock.Description });
                                    // The instance is pooled under the attribute's name, not the
                                    // type name, and that name is what Execute, IsExistBlock and
                                    // the indexer look up.
                                    BlocksPool.Add(businessBlock.Name, sourceType.GetConstructor(Type.EmptyTypes).Invoke(new Object[] { }) as BusinessBlock);
                                    //Relay
                                    BlocksPool[businessBlock.Name].ExceptionEvent += new EventHandler<BusinessExceptionEventArgs>(BusinessEngine_ExceptionEvent);
                                    // Together with the line above, this forwards the block's
                                    // exception and logging events to OnException and OnLogging
                                    // through the handlers at the end of the class. It happens
                                    // once per block, since a pooled name is never loaded again.
                                    BlocksPool[businessBlock.Name].LoggingEvent += new EventHandler<BusinessLoggingEventArgs>(BusinessEngine_LoggingEvent);
                                }
                                else
                                {
                                    Debug.WriteLine("Load Block {0} -- {1} skiped because not default constructor", new object[] { businessBlock.Name, businessBlock.Description });
                                }
                            }
                            else
                            {
                                // An already pooled block keeps its instance, its modules and its
                                // relays.
                                Debug.WriteLine("Block {0} -- {1} loaded, skip", new object[] { businessBlock.Name, businessBlock.Description });
                            }
                        }
                        else
                        {
                            Debug.WriteLine("Current level {0} cannot load block {1} which require level {2}",
                                CurrentContext.UserLevel, businessBlock.Name, businessBlock.UserLevel);
                        }
                        break;
                    }
                }
            } 
        }

        /// <summary>
        /// 在引擎中加入具体的 Module 实例
        /// </summary>
        internal void RefreshModules()
        {
            // Same scan for BusinessModuleAttribute. It relies on RefreshBlocks having run first,
            // because a module whose block type has no pooled instance is neither loaded nor
            // logged.
            foreach (Type sourceType in Assembly.GetExecutingAssembly().GetTypes())
            {
                foreach (Attribute attr in Attribute.GetCustomAttributes(sourceType))
                {
                    if (attr is BusinessModuleAttribute)
                    {
                        BusinessModuleAttribute businessModule = attr as BusinessModuleAttribute;
                        if (CurrentContext.UserLevel.HasFlag(businessModule.UserLevel))//是否满足用户要求条件
                        {
                            foreach (BusinessBlock block in BlocksPool.Values)
                            {
                                // Exact type comparison: the module goes only under a block whose
                                // runtime type is the attribute's BlockType itself. The break
                                // below stops at the first such block.
                                if (businessModule.BlockType.Equals(block.GetType()))
                                {
                                    // One module instance per name within a block. A second type
                                    // declaring the same name and block is logged as loaded and
                                    // skipped.
                                    if (!block.ModulesPool.ContainsKey(businessModule.Name))
                                    {
                                        if (sourceType.GetConstructor(Type.EmptyTypes) != null)//含有空的构造函数
                                        {
                                            block.ModulesPool.Add(businessModule.Name, sourceType.GetConstructor(Type.EmptyTypes).Invoke(new Object[] { }) as BusinessModule);
                                            // Only the module's logging is relayed to the engine
                                            // here.
                                            block.ModulesPool[businessModule.Name].LoggingEvent += new EventHandler<BusinessLoggingEventArgs>(BusinessEngine_LoggingEvent);
                                            Debug.WriteLine("Load Module of block {0} -- {1} with info {2} -- {3}", block.BlockInfo.Name, block.BlockInfo.Description, businessModule.Name, businessModule.Description);
                                        }
                                        else
                                        {
                                            Debug.WriteLine("Load Module of block {0} -- {1} with info {2} -- {3} skiped because not default constructor", block.BlockInfo.Name, block.BlockInfo.Description, businessModule.Name, businessModule.Description);
                                        }
                                    }
                                    else
                                    {
                                        Debug.WriteLine("Module of block {0} -- {1} with info {2} -- {3} loaded, skip", block.BlockInfo.Name, block.BlockInfo.Description, businessModule.Name, businessModule.Description);
                                    }
                                    break;
                                }
                            } 
                        }
                        else
                        {
                            Debug.WriteLine("Current level {0} cannot load module {1} which require level {2}",
                                CurrentContext.UserLevel, businessModule.Name, businessModule.UserLevel);
                        }
                        break;
                    }
                }
            } 
        }

        /// <summary>
        /// 使用新的初始化参数刷新引擎
        /// </summary>
        internal void RefreshEngine()
        {
            //刷新 Block
            //刷新 Module
            try
            {
                // Blocks come first, then modules, because module placement searches the block
                // pool. An exception from either step stops the refresh there and keeps whatever
                // was already pooled.
                RefreshBlocks();
                RefreshModules();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// 初始化配置工具
        /// </summary>
        /// <param name="configUtils"></param>
        public void InitConfigUtils(IConfigUtils configUtils)
        {
            // The config is stored before refreshing, so every later Execute hands it to modules.
            CurrentConfig = configUtils;
            RefreshEngine();
        }

        /// <summary>
        /// 按当前上下文（登录前）装入可用的 Block 与 Module，供登录对话框使用
        /// </summary>
        public void InitUserLogonEngine()
        {
            // Loads whatever the current context's level allows. Refreshing again after the level
            // rises adds newly allowed blocks and modules and leaves loaded ones as they are.
            RefreshEngine();
        }

        /// <summary>
        /// 判断指定的 Block 是否存在当前 API 引擎中
        /// </summary>
        /// <param name="block"> Block 名称</param>
        /// <returns></returns>
        public bool IsExistBlock(string block)
        {
            return BlocksPool.ContainsKey(block);
        }

        /// <summary>
        /// 判断是否存在对应的业务模块
        /// </summary>
        /// <param name="block">业务模块所属的 Block</param>
        /// <param name="module">业务模块名称</param>
        /// <returns>返回是否存在</returns>
        public bool IsExistModule(string block, string module)
        {
            if (IsExistBlock(block))
            {
                // The block is checked first, so a missing block yields false instead of a lookup
                // failure.
                return BlocksPool[block].ModulesPool.ContainsKey(module);
            }
            return false;
        }

        void BusinessEngine_LoggingEvent(object sender, BusinessLoggingEventArgs e)
        {
            // Relays a pooled block's or module's log entry to the engine's own logging.
            OnLogging(e);
        }

        void BusinessEngine_ExceptionEvent(object sender, BusinessExceptionEventArgs e)
        {
            // Relays a pooled block's exception to the engine's own exception reporting.
            OnException(e);
        }
    }
}
