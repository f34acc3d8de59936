/*
 * Uses reflection to collect the public methods of a business event handler that carry a
 * BusinessEventHandlerAttribute. Each method is keyed by that attribute, so a caller can look up
 * which method handles which event.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module {
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    /// <summary>
    /// 业务事件处理器扩展
    /// </summary>
    public static class BusinessEventHandlerExtension {

        /// <summary>
        /// 获得处理器中可以处理的消息列表
        /// </summary>
        /// <param name="target">目标处理器</param>
        /// <returns>消息对应处理器方法</returns>
        public static Dictionary<BusinessEventHandlerAttribute, MethodInfo> GetHandlerMethods(this IBusinessEventHandler target) {
            Dictionary<BusinessEventHandlerAttribute, MethodInfo> result = new Dictionary<BusinessEventHandlerAttribute, MethodInfo>();
            Type type = target.GetType();
            MethodInfo[] methods = type.GetMethods();
            for (int i = 0; i < methods.Length; i++) {
                MethodInfo method = methods[i];
                // GetMethods() returns public instance and static methods, inherited ones
                // included. With GetCustomAttributes(false), attributes inherited through
                // overrides are skipped.
                object[] attributes = method.GetCustomAttributes(false);
                for (int j = 0; j < attributes.Length; j++) {
                    Attribute attribute = (Attribute)attributes[j];
                    if (attribute is BusinessEventHandlerAttribute) {
                        // Only the first matching attribute on each method is taken.
                        // Dictionary.Add throws if an equal attribute key is already present.
                        result.Add(attribute as BusinessEventHandlerAttribute, method);
                        break;
                    }
                }
            }
            return result;
        }
    }
}
