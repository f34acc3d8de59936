using System;

namespace cn.fennonex.desktop.fenxiao.service.business
{
    #region BusinessEventHandlerAttribute

    /// <summary>
    /// 事件处理函数
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class BusinessEventHandlerAttribute : Attribute
    {
        #region BusinessEventHandlerAttribute
        /// <summary>
        /// 事件处理的业务块名称
        /// </summary>
        public string Block { get; set; }

        /// <summary>
        /// 事件处理的业务模块名称
        /// </summary>
        public string Module { get; set; }

        /// <summary>
        /// 处理的事件的类型
        /// </summary>
        public Type EventArgsType { get; set; }

        /// <summary>
        /// 业务描述服务描述
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Block and Module name the business block and the module whose events the marked method
        /// handles. EventArgsType is the event argument type that method expects.
        /// </summary>
        public BusinessEventHandlerAttribute(string block, string module, Type eventArgsType, string desc = null)
        {
            this.Block = block;

            this.Module = module;

            this.EventArgsType = eventArgsType;

            this.Description = desc;
        }

        /// <summary>
        /// The form another version of the screens writes: the names as named arguments
        /// (EventChannel, EventTopic, EventArgsType, EventDescription).
        /// </summary>
        public BusinessEventHandlerAttribute()
        {
        }

        /// <summary>Block under its other name.</summary>
        public string EventChannel
        {
            get { return Block; }
            set { Block = value; }
        }

        /// <summary>Module under its other name.</summary>
        public string EventTopic
        {
            get { return Module; }
            set { Module = value; }
        }

        /// <summary>Description under its other name.</summary>
        public string EventDescription
        {
            get { return Description; }
            set { Description = value; }
        }
        #endregion

    }
    #endregion

}
