/*
 * Copies values between properties of a WPF element and a string-keyed parameter dictionary,
 * guided by a property attribute. The attribute records a key, an optional alias and flags for
 * null handling. AutoApply writes dictionary values into marked properties, looking each one up by
 * its alias when the alias flag is set. AutoParameters reads marked properties back into a new
 * dictionary keyed by the plain key, adding empty strings or throwing for nulls as the flags say.
 * Both find the element's public properties through reflection.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Reflection;

namespace cn.fennonex.desktop.fenxiao
{
    /// <summary>
    /// With AllowMultiple false, a property carries at most one of these attributes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    class BusinessFieldAttribute : Attribute
    {
        /// <summary>
        /// 参数的KEY
        /// </summary>
        public string ParamKey { get; set; }
        /// <summary>
        /// 参数的类型
        /// </summary>
        public Type ParamType { get; set; }
        /// <summary>
        /// 是否允许为空
        /// </summary>
        public bool AllowNull { get; set; }
        /// <summary>
        /// 是否使用Alias取代原有的ParamKey
        /// </summary>
        public bool AliasApply { get; set; }
        /// <summary>
        /// Alias
        /// </summary>
        public string ParamAlias { get; set; }
        /// <summary>
        /// 是否需要检查赋值
        /// </summary>
        public bool CheckSkip { get; set; }
        /// <summary>
        /// 应用的最终参数
        /// </summary>
        public string ApplyParam
        {
            get
            {
                // Example: key "id" with aliasApply true and alias "uid" gives "uid". With
                // aliasApply false it gives "id" even when an alias is set.
                return AliasApply ? ParamAlias : ParamKey;
            }
        }
        /// <summary>
        /// 最基本的特性
        /// </summary>
        public BusinessFieldAttribute(string paramKey, Type paramType, bool allowNull = false, bool aliasApply = false, string alias = "", bool checkSkip = false)
        {
            this.ParamKey = paramKey; this.ParamType = paramType; this.AllowNull = allowNull;
            this.AliasApply = aliasApply; this.ParamAlias = alias; this.CheckSkip = checkSkip;
        }
    }

    static class BusinessFiledExtension
    {
        /// <summary>
        /// 自动应用参数值
        /// </summary>
        internal static void AutoApply(this FrameworkElement target, IDictionary<string, object> parameters)
        {
            // A marked property is set only when the dictionary has its applied key; other marked
            // properties keep their values. ParamType is not consulted, and SetValue throws if the
            // stored value does not fit the property type.
            var targetType = target.GetType();
            foreach (var targetProperty in targetType.GetProperties())
            {
                foreach (var ca in Attribute.GetCustomAttributes(targetProperty))
                {
                    // This is an exact type comparison, so a subclass of the attribute does not
                    // match here, unlike the is test in AutoParameters.
                    if (ca.GetType() == typeof(BusinessFieldAttribute))
                    {
                        var biz = ca as BusinessFieldAttribute;
                        if (parameters.ContainsKey(biz.ApplyParam))
                        {
                            targetProperty.SetValue(target, parameters[biz.ApplyParam], null);
                        }
                        // Stops scanning this property's attributes after the first match.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 自动生成 BusinessFieldAttribute 字典
        /// </summary>
        /// <exception cref="System.NullReferenceException">参数值为空且不允许为空</exception>
        internal static Dictionary<string, object> AutoParameters(this FrameworkElement target)
        {
            // Keys are the plain ParamKey, not ApplyParam, so an alias does not change this
            // output.
            var parameters = new Dictionary<string, object>();
            var targetType = target.GetType();
            foreach (var targetProperty in targetType.GetProperties())
            {
                foreach (var ca in Attribute.GetCustomAttributes(targetProperty))
                {
                    if (ca is BusinessFieldAttribute)
                    {
                        var biz = ca as BusinessFieldAttribute;
                        var propertyValue = targetProperty.GetValue(target, null);

                        // With CheckSkip set, a null property is left out of the result entirely,
                        // before AllowNull is looked at.
                        if (biz.CheckSkip && propertyValue == null)
                            break;

                        if (propertyValue == null)
                        {
                            if (biz.AllowNull)
                            {
                                // An allowed null becomes an empty string rather than a null
                                // entry.
                                parameters.Add(biz.ParamKey, string.Empty);
                            }
                            else
                            {
                                // A null is rejected only when neither CheckSkip nor AllowNull is
                                // set; the message names the element type and the key.
                                throw new NullReferenceException(string.Format("参数  {{{0}.{1} }} 的值为空！", targetType.FullName, biz.ParamKey));
                            }
                        }
                        else
                        {
                            // Dictionary.Add throws ArgumentException if two marked properties
                            // share a ParamKey.
                            parameters.Add(biz.ParamKey, propertyValue);
                        }
                        break;
                    }
                }
            }
            return parameters;
        }
    }
}
