/*
 * Two extension helpers support the response classes: a dictionary lookup that falls back to a
 * value the caller supplies, and a reflective pass over one list item. The pass URL-decodes the
 * item's marked string properties in place and then repeats on every item of its nested lists, so
 * decoding started from MireVoResponse.Fields reaches every level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Web;
using cn.fennonex.desktop.fenxiao.service.protocol.response;


public static class GlobalExtension
{
    /// <summary>
    /// 没有返回字段时取默认值
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    /// <param name="obj"></param>
    /// <param name="key"></param>
    /// <param name="defValue">默认值</param>
    /// <returns></returns>
    public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> obj, TKey key, TValue defValue)
    {
        // Starting from the fallback means a missing key returns defValue, while a present key
        // returns whatever is stored, even null; for example, {"a": null} with key "a" and
        // defValue "x" gives null.
        TValue value = defValue;
        if (obj.ContainsKey(key))
        {
            value = obj[key];;
        }
        return value;
    }

    /// <summary>
    /// 展开树结构集合的子集
    /// </summary>
    /// <param name="obj"></param>
    public static void InitFields(this IMireVoResponseListFieldItem obj)
    {
        // Does for one list item what MireVoResponse.Fields does for decoding: URL-decodes marked
        // strings in place, then expands nested lists.
        Type t = obj.GetType();
        // Every public property is examined, but only those carrying one of the two response field
        // attributes are touched, and the attribute loop does not stop at the first match.
        PropertyInfo[] proerties = t.GetProperties();
        for (int i = 0; i < proerties.Length; i++)
        {
            PropertyInfo proerty = proerties[i];
            object[] propertyAttributes = Attribute.GetCustomAttributes(proerty);
            for (int j = 0; j < propertyAttributes.Length; j++)
            {
                object attr = propertyAttributes[j];
                if (attr is MireVoResponseFieldAttribute)
                {
                    var attribute = attr as MireVoResponseFieldAttribute;
                    object value = proerty.GetValue(obj, null);
                    if (!attribute.SkipOutput)
                    {
                        if (value != null)
                        {
                            // Only properties declared as string are decoded; there is no pattern
                            // check here, unlike in Fields, and a null value is left alone.
                            if (attribute.FieldType.Equals(typeof(string)))
                            {
                                string strValue = value as string;
                                if (attribute.NeedUrlDecode)
                                {
                                    strValue = HttpUtility.UrlDecode(strValue);
                                    // The decoded text replaces the stored value, so a second pass
                                    // decodes again; for example, "a%2525b" becomes "a%25b" and
                                    // then "a%b".
                                    proerty.SetValue(obj, strValue, null);
                                }
                            }
                        }
                    }
                }
                else if (attr is MireVoResponseListFieldAttribute)
                {
                    MireVoResponseListFieldAttribute attribute = attr as MireVoResponseListFieldAttribute;
                    object list = proerty.GetValue(obj, null);
                    if (!attribute.SkipOutput)
                    {
                        if (list != null)
                        {
                            // Only a collection whose runtime type is exactly ObservableCollection
                            // of IMireVoResponseListFieldItem is expanded; a collection of a
                            // concrete item type is skipped.
                            if (list is ObservableCollection<IMireVoResponseListFieldItem>)
                            {
                                foreach(IMireVoResponseListFieldItem subItem in (list as ObservableCollection<IMireVoResponseListFieldItem>))
                                {
                                    // Each nested list adds one level of recursion, so the stack
                                    // depth follows the depth of the tree.
                                    subItem.InitFields();
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
