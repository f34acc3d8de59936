// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): taobao.items.list.get.
using System;
using System.Collections.Generic;
using Top.Api.Response;
using Top.Api.Util;

namespace Top.Api.Request
{
    public class ItemsListGetRequest : ITopRequest<ItemsListGetResponse>
    {
        public string Fields { get; set; }

        public string NumIids { get; set; }

        public string GetApiName()
        {
            return "taobao.items.list.get";
        }

        public IDictionary<string, string> GetParameters()
        {
            var parameters = new TopDictionary();
            parameters.Add("fields", Fields);
            parameters.Add("num_iids", NumIids);
            return parameters;
        }
    }
}
