// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): an item of the seller's shop.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Top.Api.Domain
{
    [Serializable]
    public class Item
    {
        [XmlElement("num_iid")]
        public long NumIid { get; set; }

        [XmlElement("cid")]
        public string Cid { get; set; }

        [XmlElement("seller_cids")]
        public string SellerCids { get; set; }

        [XmlElement("title")]
        public string Title { get; set; }

        [XmlElement("desc")]
        public string Desc { get; set; }

        [XmlElement("price")]
        public string Price { get; set; }

        [XmlElement("num")]
        public long Num { get; set; }

        [XmlElement("pic_url")]
        public string PicUrl { get; set; }

        [XmlElement("outer_id")]
        public string OuterId { get; set; }

        [XmlElement("props")]
        public string Props { get; set; }

        [XmlElement("props_name")]
        public string PropsName { get; set; }

        [XmlElement("input_pids")]
        public string InputPids { get; set; }

        [XmlElement("input_str")]
        public string InputStr { get; set; }

        [XmlElement("property_alias")]
        public string PropertyAlias { get; set; }

        [XmlElement("location")]
        public Location Location { get; set; }

        [XmlElement("freight_payer")]
        public string FreightPayer { get; set; }

        [XmlElement("post_fee")]
        public string PostFee { get; set; }

        [XmlElement("express_fee")]
        public string ExpressFee { get; set; }

        [XmlElement("ems_fee")]
        public string EmsFee { get; set; }

        [XmlElement("postage_id")]
        public long PostageId { get; set; }

        [XmlElement("approve_status")]
        public string ApproveStatus { get; set; }

        [XmlElement("modified")]
        public string Modified { get; set; }

        [XmlArray("skus"), XmlArrayItem("sku")]
        public List<Sku> Skus { get; set; } = new List<Sku>();
    }
}
