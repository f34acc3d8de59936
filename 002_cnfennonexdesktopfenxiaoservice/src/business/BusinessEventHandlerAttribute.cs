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
        #endregion

    }
    #endregion

}
