// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): taobao.item.add.
using System;
using System.Collections.Generic;
using Top.Api.Response;
using Top.Api.Util;

namespace Top.Api.Request
{
    /// <summary>
    /// This stub has no Validate step, so missing required parameters go out unchecked, whereas the
    /// SDK's client gets an error answer first. Unlike the SDK's request, it is not an upload
    /// request and takes no image file.
    /// </summary>
    public class ItemAddRequest : ITopRequest<ItemAddResponse>
    {
        public Nullable<long> Cid { get; set; }

        public string Props { get; set; }

        public string InputPids { get; set; }

        public string InputStr { get; set; }

        public string PropertyAlias { get; set; }

        public string Propnames { get; set; }

        public string Title { get; set; }

        public string Desc { get; set; }

        public string Price { get; set; }

        public string LocationState { get; set; }

        public string LocationCity { get; set; }

        public Nullable<long> Num { get; set; }

        public string PicPath { get; set; }

        public string OuterId { get; set; }

        public string StuffStatus { get; set; }

        public string Type { get; set; }

        public string ApproveStatus { get; set; }

        public string FreightPayer { get; set; }

        public string PostFee { get; set; }

        public string ExpressFee { get; set; }

        public string EmsFee { get; set; }

        public Nullable<long> PostageId { get; set; }

        public string SkuProperties { get; set; }

        public string SkuQuantities { get; set; }

        public string SkuPrices { get; set; }

        public string SkuOuterIds { get; set; }

        public string GetApiName()
        {
            return "taobao.item.add";
        }

        public IDictionary<string, string> GetParameters()
        {
            var parameters = new TopDictionary();
            parameters.Add("cid", Cid);
            parameters.Add("props", Props);
            parameters.Add("input_pids", InputPids);
            parameters.Add("input_str", InputStr);
            parameters.Add("property_alias", PropertyAlias);
            parameters.Add("propnames", Propnames);
            parameters.Add("title", Title);
            parameters.Add("desc", Desc);
            parameters.Add("price", Price);
            parameters.Add("location.state", LocationState);
            parameters.Add("location.city", LocationCity);
            parameters.Add("num", Num);
            parameters.Add("pic_path", PicPath);
            parameters.Add("outer_id", OuterId);
            parameters.Add("stuff_status", StuffStatus);
            parameters.Add("type", Type);
            parameters.Add("approve_status", ApproveStatus);
            parameters.Add("freight_payer", FreightPayer);
            parameters.Add("post_fee", PostFee);
            parameters.Add("express_fee", ExpressFee);
            parameters.Add("ems_fee", EmsFee);
            parameters.Add("postage_id", PostageId);
            parameters.Add("sku_properties", SkuProperties);
            parameters.Add("sku_quantities", SkuQuantities);
            parameters.Add("sku_prices", SkuPrices);
            parameters.Add("sku_outer_ids", SkuOuterIds);
            return parameters;
        }
    }
}
