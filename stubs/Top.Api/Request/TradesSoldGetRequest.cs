// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): taobao.trades.sold.get.
using System;
using System.Collections.Generic;
using Top.Api.Response;
using Top.Api.Util;

namespace Top.Api.Request
{
    /// <summary>
    /// Without Validate, this stub checks no parameter before sending, unlike the SDK's request.
    /// </summary>
    public class TradesSoldGetRequest : ITopRequest<TradesSoldGetResponse>
    {
        public string Fields { get; set; }

        public string Status { get; set; }

        public Nullable<long> PageNo { get; set; }

        public Nullable<long> PageSize { get; set; }

        public Nullable<DateTime> StartCreated { get; set; }

        public Nullable<DateTime> EndCreated { get; set; }

        public string GetApiName()
        {
            return "taobao.trades.sold.get";
        }

        public IDictionary<string, string> GetParameters()
        {
            var parameters = new TopDictionary();
            parameters.Add("fields", Fields);
            parameters.Add("status", Status);
            parameters.Add("page_no", PageNo);
            parameters.Add("page_size", PageSize);
            parameters.Add("start_created", StartCreated);
            parameters.Add("end_created", EndCreated);
            return parameters;
        }
    }
}
