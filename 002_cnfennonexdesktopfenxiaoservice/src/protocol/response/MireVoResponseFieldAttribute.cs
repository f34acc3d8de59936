/*
 * Each response property can be marked with its element name, type, null rule and text checks. The
 * attribute extends XmlElementAttribute, so FieldKey, FieldType and AllowNull live in the base
 * ElementName, Type and IsNullable that XmlSerializer reads. The reflection code in
 * MireVoResponse.Fields and InitFields reads FieldKey, FieldType, AllowNull, NeedRegExp,
 * FieldRegExp, NeedUrlDecode and SkipOutput.
 */
using System;
using System.Xml.Serialization;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response
{
  /// <summary>
  ///   解呗返回数据参数定义
  ///   <br />
  ///   <br />可以设定输出字段名，字段类型，是否允许为空
  ///   <br />可以设定字段格式要求
  /// </summary>
  [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
  public class MireVoResponseFieldAttribute : XmlElementAttribute
  {
    private string fieldRegExp;
    private bool hasRegExp;
    private bool isMD5;
    private bool needConvert;
    private bool needEncode;
    private bool skipOut;
    private Type targetType;

    public string FieldKey
    {
      get { return ElementName; }
      set { ElementName = value; }
    }

    public Type FieldType
    {
      // An unset type reads as object, so Fields and InitFields treat the value as non-string and
      // never pattern-check or decode it.
      get { return Type ?? typeof(object); }
      set { Type = value; }
    }

    public string FieldRegExp
    {
      get { return fieldRegExp; }
      set { fieldRegExp = value; }
    }

    public bool NeedRegExp
    {
      get { return hasRegExp; }
      set { hasRegExp = value; }
    }

    public bool AllowNull
    {
      get { return IsNullable; }
      set { IsNullable = value; }
    }

    public bool IsMD5
    {
      get { return isMD5; }
      set { isMD5 = value; }
    }

    public bool NeedUrlDecode
    {
      get { return needEncode; }
      set { needEncode = value; }
    }

    public bool SkipOutput
    {
      get { return skipOut; }
      set { skipOut = value; }
    }

    public bool NeedTypeConvert
    {
      get { return needConvert; }
      set { needConvert = value; }
    }

    public bool IsRequired { get; set; }

    public Type TargetType
    {
      get { return targetType; }
      set { targetType = value; }
    }

    /// <summary>
    ///   构造函数
    /// </summary>
    /// <param name="fieldKey">字段名</param>
    /// <param name="fieldType">字段类型</param>
    /// <param name="allowNull">是否允许为空</param>
    /// <param name="needRegExp">是否需要正则验证输出</param>
    /// <param name="fieldRegExp">规则</param>
    /// <param name="isMD5">是否需要MD5加密，CNDAL验证需要</param>
    public MireVoResponseFieldAttribute(string fieldKey, Type fieldType = null, bool allowNull = false,
                                        bool needRegExp = false, string fieldRegExp = "",
                                        bool isMD5 = false, bool needUrlEncode = false, bool skipOutput = false,
                                        bool isRequired = true)
    {
      IsRequired = isRequired;
      FieldKey = fieldKey;
      // Passing null leaves the base Type unset, which FieldType then reports as object.
      FieldType = fieldType;
      AllowNull = allowNull;
      NeedRegExp = needRegExp;
      FieldRegExp = fieldRegExp;
      IsMD5 = isMD5;
      // The needUrlEncode argument sets NeedUrlDecode, the flag that makes Fields and InitFields
      // URL-decode the value.
      NeedUrlDecode = needUrlEncode;
      SkipOutput = skipOutput;
    }
  }
}
