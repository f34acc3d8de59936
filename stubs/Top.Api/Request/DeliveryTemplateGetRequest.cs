// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): taobao.delivery.template.get.
using System;
using System.Collections.Generic;
using Top.Api.Response;
using Top.Api.Util;

namespace Top.Api.Request
{
    public class DeliveryTemplateGetRequest : ITopRequest<DeliveryTemplateGetResponse>
    {
        public string Fields { get; set; }

        public string TemplateIds { get; set; }

        public string GetApiName()
        {
            return "taobao.delivery.template.get";
        }

        public IDictionary<string, string> GetParameters()
        {
            var parameters = new TopDictionary();
            parameters.Add("fields", Fields);
            parameters.Add("template_ids", TemplateIds);
            return parameters;
        }
    }
}
