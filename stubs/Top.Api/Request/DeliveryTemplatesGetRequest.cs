// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): taobao.delivery.templates.get.
using System;
using System.Collections.Generic;
using Top.Api.Response;
using Top.Api.Util;

namespace Top.Api.Request
{
    public class DeliveryTemplatesGetRequest : ITopRequest<DeliveryTemplatesGetResponse>
    {
        public string Fields { get; set; }

        public string GetApiName()
        {
            return "taobao.delivery.templates.get";
        }

        public IDictionary<string, string> GetParameters()
        {
            var parameters = new TopDictionary();
            parameters.Add("fields", Fields);
            return parameters;
        }
    }
}
