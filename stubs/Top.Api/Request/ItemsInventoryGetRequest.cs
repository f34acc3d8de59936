// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): taobao.items.inventory.get.
using System;
using System.Collections.Generic;
using Top.Api.Response;
using Top.Api.Util;

namespace Top.Api.Request
{
    /// <summary>
    /// This stub has no Validate step, so no parameter is checked before sending; in the SDK, a
    /// failed check makes the client return an error answer.
    /// </summary>
    public class ItemsInventoryGetRequest : ITopRequest<ItemsInventoryGetResponse>
    {
        public string Fields { get; set; }

        public string Q { get; set; }

        public string Banner { get; set; }

        public Nullable<long> Cid { get; set; }

        public string SellerCids { get; set; }

        public Nullable<long> PageNo { get; set; }

        public Nullable<long> PageSize { get; set; }

        public Nullable<bool> IsTaobao { get; set; }

        public string OrderBy { get; set; }

        public Nullable<DateTime> StartModified { get; set; }

        public Nullable<DateTime> EndModified { get; set; }

        public string GetApiName()
        {
            return "taobao.items.inventory.get";
        }

        public IDictionary<string, string> GetParameters()
        {
            var parameters = new TopDictionary();
            parameters.Add("fields", Fields);
            parameters.Add("q", Q);
            parameters.Add("banner", Banner);
            parameters.Add("cid", Cid);
            parameters.Add("seller_cids", SellerCids);
            parameters.Add("page_no", PageNo);
            parameters.Add("page_size", PageSize);
            parameters.Add("is_taobao", IsTaobao);
            parameters.Add("order_by", OrderBy);
            parameters.Add("start_modified", StartModified);
            parameters.Add("end_modified", EndModified);
            return parameters;
        }
    }
}
