/*
 * Parsed service replies share this base, which holds the numeric status and lets each subclass
 * map it to its own status type through GetStatusCode. It also builds a key-to-value view of every
 * field-marked property by reflection. StatusInformation looks up the descriptive attribute on the
 * status member that matches the current code. Fields both checks and changes values, URL-decoding
 * marked strings in place and calling InitFields on list items, so it is meant to be read once the
 * object has been filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Xml.Serialization;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response
{
  [Serializable]
  [XmlRoot(ElementName = "userinfo")]
  public abstract class MireVoResponse<T>
  {
    private int status;

    [MireVoResponseField("status", typeof (int))]
    public int Status
    {
      get { return status; }
      set { status = value; }
    }

    /// <summary>
    /// XmlIgnore keeps XmlSerializer from treating this computed property as an element, and Fields
    /// below is excluded the same way.
    /// </summary>
    [XmlIgnore]
    public MireVoResponseStatusCodeAttribute StatusInformation
    {
      get
      {
        // When T is an enum, its members are public static fields, so the loop finds the member
        // whose value equals the code, for example the member with value 2 when Status is 2. It
        // returns that member's first MireVoResponseStatusCodeAttribute, and an unknown code gives
        // null.
        T status = GetStatusCode();
        Type formType = status.GetType();
        FieldInfo[] fieldInfoArray = formType.GetFields();
        for (int i = 0; i < fieldInfoArray.Length; i++)
        {
          FieldInfo fi = fieldInfoArray[i];
          if (fi.GetValue(status).Equals(GetStatusCode()))
          {
            object[] attributeArray = Attribute.GetCustomAttributes(fi);
            for (int j = 0; j < attributeArray.Length; j++)
            {
              object attribute = attributeArray[j];
              if (attribute is MireVoResponseStatusCodeAttribute)
              {
                return attribute as MireVoResponseStatusCodeAttribute;
              }
            }
          }
        }
        return null;
      }
    }

    [XmlIgnore]
    public Dictionary<string, object> Fields
    {
      get
      {
        // A fresh dictionary is built on every read, and two properties with the same FieldKey
        // make Add throw ArgumentException.
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        Type type = GetType();
        PropertyInfo[] propertyInfoArray = type.GetProperties();
        for (int i = 0; i < propertyInfoArray.Length; i++)
        {
          PropertyInfo attr = propertyInfoArray[i];
          object[] attrs = Attribute.GetCustomAttributes(attr);
          for (int j = 0; j < attrs.Length; j++)
          {
            object ab = attrs[j];
            if (ab is MireVoResponseFieldAttribute)
            {
              var attribute = ab as MireVoResponseFieldAttribute;
              object value = attr.GetValue(this, null);
              if (!attribute.SkipOutput)
              {
                if (value == null)
                {
                  // A null value throws unless the attribute allows null, in which case the key is
                  // still added with null.
                  if (!attribute.AllowNull)
                  {
                    throw new NullReferenceException(string.Format("Service Response [{0}] field [{1}] could not be null", (object)type.FullName, (object)attribute.FieldKey));
                  }
                  dictionary.Add(attribute.FieldKey, null);
                }
                else if (attribute.FieldType.Equals(typeof(string)))
                {
                  string strValue = value as string;
                  // The pattern is matched against the raw text, before decoding.
                  if (attribute.NeedRegExp && !Regex.IsMatch(strValue, attribute.FieldRegExp))
                  {
                    throw new Exception(string.Format("Service Response [{0}] parameter [{1}] value not match regular expressions [{2}]", (object)type.FullName, (object)attribute.FieldKey, (object)attribute.FieldRegExp));
                  }
                  if (attribute.NeedUrlDecode)
                  {
                    strValue = HttpUtility.UrlDecode(strValue);
                    // The decoded text is written back into the property, so each later read of
                    // Fields decodes the stored value again.
                    attr.SetValue(this, strValue, null);
                  }
                  dictionary.Add(attribute.FieldKey, strValue);
                }
                else
                {
                  // Non-string values are added without checks, including those whose FieldType
                  // was never set and so reads as object.
                  dictionary.Add(attribute.FieldKey, value);
                }
              }
            }
            else if (ab is MireVoResponseListFieldAttribute)
            {
              var attribute = ab as MireVoResponseListFieldAttribute;
              object obj = attr.GetValue(this, null);
              if (!attribute.SkipOutput)
              {
                if (obj == null)
                {
                  if (!attribute.AllowNull)
                  {
                    throw new NullReferenceException(string.Format("Service Response [{0}] field [{1}] could not be null", (object)type.FullName, (object)attribute.FieldKey));
                  }
                  dictionary.Add(attribute.FieldKey, null);
                }
                else
                {
                  // Only lists whose first generic argument implements
                  // IMireVoResponseListFieldItem get their items expanded; a list with no generic
                  // argument would make First throw here, outside the try.
                  if (obj is IEnumerable<object> && obj.GetType().GetGenericArguments().First().GetInterfaces().Contains(typeof(IMireVoResponseListFieldItem)))
                  {
                    try
                    {
                      foreach (IMireVoResponseListFieldItem item in (obj as IEnumerable<object>))
                      {
                        item.InitFields();
                      }
                    }
                    catch (Exception)
                    {
                    }
                  }
                  // The list object itself is stored, so callers see the same items that
                  // InitFields has just decoded.
                  dictionary.Add(attribute.FieldKey, obj);
                }
              }
            }
          }
        }
        return dictionary;
      }
    }

    public abstract T GetStatusCode();
  }
}
