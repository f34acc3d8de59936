/*
 * Bundles what a module needs for one run: the configuration, the session context, the engine, the
 * request parameters and an executor object. Because it is a struct, it is copied when boxed and
 * unboxed, but every copy shares the referenced objects. So modules that write into
 * CurrentParameters or CurrentContext change what the caller sees.
 */
using System;
using System.Web;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Security;

using cn.fennonex.desktop.fenxiao.service.utils.config;
using cn.fennonex.desktop.fenxiao.service.model;

namespace cn.fennonex.desktop.fenxiao.service.business.module
{
    public struct BusinessModuleExecuteContext
    {
        private IConfigUtils _currentConfig;
        /// <summary>
        /// 提供配置信息
        /// </summary>

        public IConfigUtils CurrentConfig
        {
            get { return _currentConfig; }
            // The setters are internal, so only code in this assembly fills the context, and a
            // default instance has every member null.
            internal set { _currentConfig = value; }
        }

        private Context _currentContext;
        /// <summary>
        /// 提供上下文信息
        /// </summary>
        
        public Context CurrentContext
        {
            get { return _currentContext; }
            internal set { _currentContext = value; }
        }

        private BusinessEngine _currentEngine;
        /// <summary>
        /// 提供业务引擎
        /// </summary>

        public BusinessEngine CurrentEngine
        {
            get { return _currentEngine; }
            internal set { _currentEngine = value; }
        }

        private IDictionary<String, Object> _currentParameters;
        /// <summary>
        /// 提供请求参数
        /// </summary>

        public IDictionary<String, Object> CurrentParameters
        {
            get { return _currentParameters; }
            internal set { _currentParameters = value; }
        }

        private Object _currentExecutor;
        /// <summary>
        /// 提供业务模块执行
        /// </summary>

        public Object CurrentExecutor
        {
            get { return _currentExecutor; }
            internal set { _currentExecutor = value; }
        }
    }
}
