using System;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request
{
    /// <summary>
    /// Request参数标签定义
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class MireVoRequestParameterAttribute : Attribute
    {
        /// <summary>
        /// 参数键名
        /// </summary>
        public string ParamKey { get; set; }

        /// <summary>
        /// 参数数据类型
        /// </summary>
        public Type ParamType { get; set; }

        /// <summary>
        /// 最大长度
        /// </summary>
        public int ParamMaxLength { get; set; }

        /// <summary>
        /// 最小长度
        /// </summary>
        public int ParamMinLength { get; set; }

        /// <summary>
        /// 格式
        /// </summary>
        public string ParamFormat { get; set; }

        /// <summary>
        /// 正则表达式
        /// </summary>
        public string ParamRegExp { get; set; }

        /// <summary>
        /// 需要正则表达式
        /// </summary>
        public bool NeedRegExp { get; set; }

        /// <summary>
        /// 允许为空
        /// </summary>
        public bool AllowNull { get; set; }

        /// <summary>
        /// 是否需要MD5加密
        /// </summary>
        public bool IsMD5 { get; set; }

        /// <summary>
        /// 需要编码
        /// </summary>
        public bool NeedUrlEncode { get; set; }

        /// <summary>
        /// 允许覆盖
        /// </summary>
        public bool CanOverride { get; set; }

        /// <summary>
        /// 别名应用
        /// </summary>
        /// <remarks>若为ture, 则Key中使用ParamAlias;若为false, 则Key中使用ParamKey</remarks>
        public bool AliasApply { get; set; }

        /// <summary>
        /// 参数别名
        /// </summary>
        public string ParamAlias { get; set; }

        /// <summary>
        /// 是否跳过自动检查
        /// </summary>
        public bool CheckSkip { get; set; }

        /// <summary>
        /// 当参数类型为Int32类型时为其设置空值
        /// </summary>
        public Int32 Int32Null { get; set; }

        /// <summary>
        /// 空值
        /// </summary>
        public object NullValue { get; set; }

        /// <summary>
        /// 作用的参数
        /// </summary>
        public string ApplyParam { get { return this.AliasApply ? this.ParamAlias : this.ParamKey; } }

        /// <summary>
        /// Callers pass the minimum before the maximum, but the body assigns the maximum first. If
        /// the two numbers are swapped at a call site, the range is inverted with no error.
        /// </summary>
        public MireVoRequestParameterAttribute(string paramKey, Type paramType, int paramMinLength, int paramMaxLength, string paramFormat = "{0}", bool allowNull = false, bool needRegExp = false, string paramRegExp = "", bool isMD5 = false, bool needUrlEncode = false, bool canOverride = false, bool aliasApply = false, string alias = "", bool checkSkip = false, int int32Null = Int32.MinValue)
        {
            this.ParamKey = paramKey;

            this.ParamType = paramType;

            this.ParamMaxLength = paramMaxLength;

            this.ParamMinLength = paramMinLength;

            this.ParamFormat = paramFormat;

            this.AllowNull = allowNull;

            this.NeedRegExp = needRegExp;

            this.ParamRegExp = paramRegExp;

            this.IsMD5 = isMD5;

            this.NeedUrlEncode = needUrlEncode;

            this.CanOverride = canOverride;

            // AliasApply chooses whether ApplyParam returns ParamAlias or ParamKey. With the
            // default of false, any alias that is given is ignored.
            this.AliasApply = aliasApply;

            this.ParamAlias = alias;

            this.CheckSkip = checkSkip;

            // Int32Null defaults to Int32.MinValue. An int parameter that does not pass int32Null
            // therefore takes that value as its empty marker.
            this.Int32Null = int32Null;
        }

    }

    /// <summary>
    /// Request标签定义
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class MireVoRequestAttribute : Attribute
    {
        /// <summary>
        /// 请求服务的名称
        /// </summary>
        public string ServiceName { get; set; }

        /// <summary>
        /// 请求服务的描述
        /// </summary>
        public string ServiceDescription { get; set; }

        /// <summary>
        /// Each request class gives its service name here, such as "cn.fennonex.api.itemadd",
        /// together with a readable description.
        /// </summary>
        public MireVoRequestAttribute(string serviceName, string serviceDescription)
        {
            this.ServiceName = serviceName;

            this.ServiceDescription = serviceDescription;

        }

    }

}
