/*
 * Subclasses turn into service calls by declaring a service name with MireVoRequestAttribute and
 * form fields with MireVoRequestParameterAttribute; Execute then posts those fields and parses the
 * XML reply into T. Parameters is rebuilt by reflection on every read and applies the null,
 * length, pattern, MD5 and URL-encoding rules to each property. AutoApply fills properties from a
 * shared dictionary and has to run before Execute for those values to be posted. Validate reads
 * Parameters once before the post, so a rule that throws stops the call before any network
 * traffic.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using cn.fennonex.desktop.fenxiao.service.protocol.parser;
using cn.fennonex.desktop.fenxiao.service.protocol.response;
using cn.fennonex.desktop.fenxiao.service.utils;
using cn.fennonex.desktop.fenxiao.service.utils.config;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request
{
  /// <summary>
  ///   解呗API接口公用方法
  /// </summary>
  /// <typeparam name="T"></typeparam>
  /// <typeparam name="U"></typeparam>
  public abstract class MireVoRequest<T, U> where T : MireVoResponse<U>
  {
    /// <summary>
    ///   执行当前请求,返回对应的响应数据
    /// </summary>
    /// <param name="configUtils"></param>
    /// <returns></returns>
    public T Execute(IConfigUtils configUtils)
    {
      // This runs outside the try, so exceptions from the parameter checks and from ServiceName
      // reach the caller, while failures in posting or parsing become a null result.
      Validate();
      MireVoWebUtils webUtils = new MireVoWebUtils();
      string serviceUrl = GetServiceUrl(configUtils);
      Debug.WriteLine("{0} request message to {1}", ServiceName, serviceUrl);
      try
      {
        string ret = webUtils.DoPost(serviceUrl, Parameters);
        Debug.WriteLine("Request message to {0} get response {1}", serviceUrl, ret);
        var parser = new MireVoXmlParser<T, U>();
        object o = parser.Parse(ret);
        // The as cast also yields null when the parser returns an object of another type, so
        // callers must handle null from this path as well as from the catch.
        return o as T;
      }
      catch (Exception ex)
      {
        Debug.WriteLine("Error create Object {0} from XML with error{1}",typeof(T),ex.StackTrace);
        return null;
      }
    }

    /// <summary>
    ///   请求对应的服务端接口名
    /// </summary>
    public string ServiceName
    {
      get
      {
        Type t = GetType();
        foreach (var attr in Attribute.GetCustomAttributes(t))
        {
          // Needs an exact type match, so a subclass of MireVoRequestAttribute is not found.
          if (attr.GetType() == typeof(MireVoRequestAttribute))
          {
            return (attr as MireVoRequestAttribute).ServiceName;
          }
        }
        // This is thrown when the class carries no exact MireVoRequestAttribute; it escapes
        // Execute because GetServiceUrl runs before the try.
        throw new TypeLoadException(string.Format("Service Request [{0}] required attribute -- MireVoRequestAttribute",t.FullName));
      }
    }

    public string GetServiceUrl(IConfigUtils configUtils)
    {
      // The configured base is joined to the per-service path with one slash, so base "B" and path
      // "p" give "B/p"; neither side is trimmed.
      return string.Format("{0}/{1}", configUtils.BASEURL, configUtils.SERVICEURL(ServiceName));
    }

    /// <summary>
    ///   请求数据，请求参数
    /// </summary>
    public Dictionary<string, string> Parameters
    {
      // Builds the posted form values from properties that carry a
      // MireVoRequestParameterAttribute; only the first such attribute on each property is used.
      get
      {
        var result = new Dictionary<string, string>();
        Type t = GetType();
        PropertyInfo[] proerties = t.GetProperties();
        for (int i = 0; i < proerties.Length; i++)
        {
          PropertyInfo proerty = proerties[i];
          object[] propertyAttributes = Attribute.GetCustomAttributes(proerty);
          for (int j = 0; j < propertyAttributes.Length; j++)
          {
            object attr = propertyAttributes[j];
            if (attr.GetType() == typeof(MireVoRequestParameterAttribute))
            {
              var parameterAttr = attr as MireVoRequestParameterAttribute;
              object parameter = proerty.GetValue(this, null);
              // A null value on a CheckSkip parameter leaves its key out entirely, and the break
              // also ends the attribute loop for this property.
              if (parameterAttr.CheckSkip && parameter == null)
              {
                break;
              }
              // When two properties map to one key, property order decides the outcome:
              // CanOverride replaces the earlier value, and otherwise the earlier value stays and
              // this one is dropped.
              if (result.ContainsKey(parameterAttr.ParamKey))
              {
                if (parameterAttr.CanOverride)
                {
                  result.Remove(parameterAttr.ParamKey);
                }
                else
                {
                  break; 
                }
              }
              if (parameter == null)
              {
                if(!parameterAttr.AllowNull)
                {
                  throw new NullReferenceException(string.Format("Service Request [{0}] parameter [{1}] could not be null", t.FullName,parameterAttr.ParamKey));
                }
                // An allowed null is posted as an empty string without the length and pattern
                // checks.
                result.Add(parameterAttr.ParamKey,string.Empty);
              }
              else
              {
                // An int equal to the attribute's Int32Null marks an optional value as unset, and
                // it is left out of the form.
                if(parameterAttr.ParamType.Equals(typeof(int)) && (int)parameter == parameterAttr.Int32Null)
                {
                  //非必要参数空值设定
                  break;
                }
                // Invariant culture keeps the text stable across machines, so 12.5m formats as
                // "12.5" even where the local separator is a comma; the limits below are checked
                // against the length of this string.
                string strValue = string.Format(CultureInfo.InvariantCulture, parameterAttr.ParamFormat, parameter);
                if (strValue.Length < parameterAttr.ParamMinLength || strValue.Length > parameterAttr.ParamMaxLength)
                {
                  throw new Exception(string.Format("Service Request [{0}] parameter [{1}] value not in range [{2}-{3}] after convert to string using format [{4}]", t.FullName, parameterAttr.ParamKey, parameterAttr.ParamMinLength, parameterAttr.ParamMaxLength, parameterAttr.ParamFormat));
                }
                if (parameterAttr.NeedRegExp && !Regex.IsMatch(strValue, parameterAttr.ParamRegExp))
                {
                  throw new Exception(string.Format("Service Request [{0}] parameter [{1}] value not match regular expressions [{2}]", t.FullName, parameterAttr.ParamKey, parameterAttr.ParamRegExp));
                }
                if (parameterAttr.IsMD5)
                {
                  // The MD5 hex digest is upper-cased and the 16 characters starting at index 8
                  // are posted, which are characters 9 to 24 of a 32-character digest; this branch
                  // applies no URL encoding.
                  result.Add(parameterAttr.ParamKey, FormsAuthentication.HashPasswordForStoringInConfigFile(strValue, "MD5").ToUpper().Substring(8, 16));
                }
                else
                {
                  if (parameterAttr.NeedUrlEncode)
                  {
                    // Encoding happens after the length and pattern checks, so those limits apply
                    // to the raw text.
                    strValue = HttpUtility.UrlEncode(strValue);
                  }
                  result.Add(parameterAttr.ParamKey, strValue);
                }
              }
              break;
            }
          }
        }
        return result;
      }
    }

    /// <summary>
    ///   应用公用参数
    /// </summary>
    /// <param name="parameters"></param>
    public void AutoApply(IDictionary<string, object> parameters)
    {
      Type t = GetType();
      PropertyInfo[] proerties = t.GetProperties();
      for (int i = 0; i < proerties.Length; i++)
      {
        PropertyInfo proerty = proerties[i];
        object[] propertyAttributes = Attribute.GetCustomAttributes(proerty);
        for (int j = 0; j < propertyAttributes.Length; j++)
        {
          object attr = propertyAttributes[j];
          if (attr.GetType() == typeof(MireVoRequestParameterAttribute))
          {
            var parameterAttr = attr as MireVoRequestParameterAttribute;
            if (parameters.ContainsKey(parameterAttr.ApplyParam))
            {
              // The dictionary value is assigned as is, so its runtime type must fit the property
              // or SetValue throws; a key missing from the dictionary leaves the property
              // unchanged.
              proerty.SetValue(this, parameters[parameterAttr.ApplyParam], null);
            }
            break;
          }
        }
      }
    }

    /// <summary>
    ///   请求前验证
    /// </summary>
    public virtual void Validate()
    {
      // Reading Parameters here triggers all of its checks before the post, and an override that
      // skips the base call loses that early check.
      Debug.WriteLine("Validate {0} parameters of {1}", Parameters.Count, GetType().FullName);
    }
  }
}
