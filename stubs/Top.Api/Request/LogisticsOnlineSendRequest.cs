// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): taobao.logistics.online.send.
using System;
using System.Collections.Generic;
using Top.Api.Response;
using Top.Api.Util;

namespace Top.Api.Request
{
    /// <summary>
    /// Without Validate, this stub sends a null Tid unchecked, unlike the SDK.
    /// </summary>
    public class LogisticsOnlineSendRequest : ITopRequest<LogisticsOnlineSendResponse>
    {
        public Nullable<long> Tid { get; set; }

        public string CompanyCode { get; set; }

        public string OutSid { get; set; }

        public string GetApiName()
        {
            return "taobao.logistics.online.send";
        }

        public IDictionary<string, string> GetParameters()
        {
            var parameters = new TopDictionary();
            parameters.Add("tid", Tid);
            parameters.Add("company_code", CompanyCode);
            parameters.Add("out_sid", OutSid);
            return parameters;
        }
    }
}
