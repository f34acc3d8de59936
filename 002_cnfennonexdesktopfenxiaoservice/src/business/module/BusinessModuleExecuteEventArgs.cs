/*
 * Carries one module execution's configuration, session context, engine, executor object and
 * parameter dictionary to event handlers. Every property has a private setter, so the values are
 * fixed once the constructor has run. The constructor stores each argument as given, without null
 * checks, and keeps the caller's dictionary reference rather than building its own.
 */
using System;
using System.Collections.Generic;
using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.utils.config;

namespace cn.fennonex.desktop.fenxiao.service.business.module
{
    public class BusinessModuleExecuteEventArgs : EventArgs
    {
        private IConfigUtils _currentconfig;

        public IConfigUtils CurrentConfig
        {
            get { return this._currentconfig; }
            private set { this._currentconfig = value; }
        }

        private Context _currentcontext;

        public Context CurrentContext
        {
            get { return this._currentcontext; }
            private set { this._currentcontext = value; }
        }

        private BusinessEngine _currentengine;

        public BusinessEngine CurrentEngine
        {
            get { return this._currentengine; }
            private set { this._currentengine = value; }
        }

        /// <summary>
        /// Typed as object, so a handler must cast it to whatever type the raising code passed in.
        /// </summary>
        private object _currentexecutor;

        public object CurrentExecutor
        {
            get { return this._currentexecutor; }
            private set { this._currentexecutor = value; }
        }

        private IDictionary<string, object> _parameters;

        public IDictionary<string, object> Parameters
        {
            get { return this._parameters; }
            private set { this._parameters = value; }
        }

        /// <summary>
        /// The order of the assignments has no effect, because each setter only stores its value.
        /// </summary>
        public BusinessModuleExecuteEventArgs(IConfigUtils currentConfig, Context currentContext, BusinessEngine currentEngine, object currentExecutor, IDictionary<string, object> parameters)
            : base()
        {
            CurrentConfig = currentConfig;

            CurrentContext = currentContext;

            CurrentEngine = currentEngine;

            Parameters = parameters;

            CurrentExecutor = currentExecutor;
        }
    }
}
