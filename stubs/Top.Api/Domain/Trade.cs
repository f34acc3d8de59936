// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): a trade of the seller's shop.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Top.Api.Domain
{
    [Serializable]
    public class Trade
    {
        [XmlElement("tid")]
        public long Tid { get; set; }

        [XmlElement("status")]
        public string Status { get; set; }

        [XmlElement("title")]
        public string Title { get; set; }

        [XmlElement("seller_nick")]
        public string SellerNick { get; set; }

        [XmlElement("buyer_nick")]
        public string BuyerNick { get; set; }

        [XmlElement("buyer_memo")]
        public string BuyerMemo { get; set; }

        [XmlElement("buyer_message")]
        public string BuyerMessage { get; set; }

        [XmlElement("created")]
        public string Created { get; set; }

        [XmlElement("pic_path")]
        public string PicPath { get; set; }

        [XmlElement("num_iid")]
        public long NumIid { get; set; }

        [XmlElement("price")]
        public string Price { get; set; }

        [XmlElement("num")]
        public long Num { get; set; }

        [XmlElement("total_fee")]
        public string TotalFee { get; set; }

        [XmlElement("post_fee")]
        public string PostFee { get; set; }

        [XmlElement("shipping_type")]
        public string ShippingType { get; set; }

        [XmlElement("receiver_name")]
        public string ReceiverName { get; set; }

        [XmlElement("receiver_state")]
        public string ReceiverState { get; set; }

        [XmlElement("receiver_city")]
        public string ReceiverCity { get; set; }

        [XmlElement("receiver_district")]
        public string ReceiverDistrict { get; set; }

        [XmlElement("receiver_address")]
        public string ReceiverAddress { get; set; }

        [XmlElement("receiver_zip")]
        public string ReceiverZip { get; set; }

        [XmlElement("receiver_mobile")]
        public string ReceiverMobile { get; set; }

        /// <summary>
        /// An answer without an orders element leaves an empty list here, while the SDK's Trade
        /// leaves Orders null.
        /// </summary>
        [XmlArray("orders"), XmlArrayItem("order")]
        public List<Order> Orders { get; set; } = new List<Order>();
    }
}
