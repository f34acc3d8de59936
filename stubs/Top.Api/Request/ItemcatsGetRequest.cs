// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): taobao.itemcats.get.
using System;
using System.Collections.Generic;
using Top.Api.Response;
using Top.Api.Util;

namespace Top.Api.Request
{
    public class ItemcatsGetRequest : ITopRequest<ItemcatsGetResponse>
    {
        public string Fields { get; set; }

        public Nullable<long> ParentCid { get; set; }

        public string GetApiName()
        {
            return "taobao.itemcats.get";
        }

        public IDictionary<string, string> GetParameters()
        {
            var parameters = new TopDictionary();
            parameters.Add("fields", Fields);
            parameters.Add("parent_cid", ParentCid);
            return parameters;
        }
    }
}
