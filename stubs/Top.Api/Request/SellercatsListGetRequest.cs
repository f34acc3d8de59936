// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): taobao.sellercats.list.get.
using System;
using System.Collections.Generic;
using Top.Api.Response;
using Top.Api.Util;

namespace Top.Api.Request
{
    public class SellercatsListGetRequest : ITopRequest<SellercatsListGetResponse>
    {
        public string Nick { get; set; }

        public string GetApiName()
        {
            return "taobao.sellercats.list.get";
        }

        public IDictionary<string, string> GetParameters()
        {
            var parameters = new TopDictionary();
            parameters.Add("nick", Nick);
            return parameters;
        }
    }
}
