// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): taobao.trade.fullinfo.get.
using System;
using System.Collections.Generic;
using Top.Api.Response;
using Top.Api.Util;

namespace Top.Api.Request
{
    public class TradeFullinfoGetRequest : ITopRequest<TradeFullinfoGetResponse>
    {
        public string Fields { get; set; }

        public Nullable<long> Tid { get; set; }

        public string GetApiName()
        {
            return "taobao.trade.fullinfo.get";
        }

        public IDictionary<string, string> GetParameters()
        {
            var parameters = new TopDictionary();
            parameters.Add("fields", Fields);
            parameters.Add("tid", Tid);
            return parameters;
        }
    }
}
