/*
 * Maps one entry of a distribution-list reply onto properties through MireVoResponseField
 * attributes, each naming the wire field and its type, with the same false third argument on every
 * field. Title, supplier, distributor, remark and publishremark carry NeedUrlDecode. The two
 * times, remark and both publish fields carry AllowNull. XmlRoot lets the class also serialize as
 * a distlist element.
 */
namespace cn.fennonex.desktop.fenxiao.service.model.shop
{
    using System;
    using System.Xml.Serialization;
    using cn.fennonex.desktop.fenxiao.service.protocol.response;

    /// <summary>
    /// 一条分销申请：分销商申请分销供货商的一件商品，供货商审核（status：WAITCHECK 待审核，APPROVED_OK 通过，
    /// APPROVED_ERROR 未通过）；文字字段以 URL 编码传送
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "distlist")]
    public class DistItem : IMireVoResponseListFieldItem
    {
        [MireVoResponseField("id", typeof(int), false)]
        public int Id { get; set; }

        [MireVoResponseField("wid", typeof(string), false)]
        public string WId { get; set; }

        [MireVoResponseField("title", typeof(string), false, NeedUrlDecode = true)]
        public string Title { get; set; }

        [MireVoResponseField("supplier", typeof(string), false, NeedUrlDecode = true)]
        public string Supplier { get; set; }

        [MireVoResponseField("distributor", typeof(string), false, NeedUrlDecode = true)]
        public string Distributor { get; set; }

        [MireVoResponseField("cid", typeof(int), false)]
        public int Cid { get; set; }

        [MireVoResponseField("subclass", typeof(int), false)]
        public int SubClass { get; set; }

        /// <summary>
        /// Both prices are declared decimal in their attributes, so amounts are read as decimals,
        /// not text.
        /// </summary>
        [MireVoResponseField("inprice", typeof(decimal), false)]
        public decimal InPrice { get; set; }

        [MireVoResponseField("outprice", typeof(decimal), false)]
        public decimal OutPrice { get; set; }

        /// <summary>
        /// Kept as the raw status code and not parsed, so checks compare exact text.
        /// </summary>
        [MireVoResponseField("status", typeof(string), false)]
        public string Status { get; set; }

        /// <summary>
        /// Both times stay as the strings received; no date parsing happens here.
        /// </summary>
        [MireVoResponseField("applytime", typeof(string), false, AllowNull = true)]
        public string ApplyTime { get; set; }

        [MireVoResponseField("approvetime", typeof(string), false, AllowNull = true)]
        public string ApproveTime { get; set; }

        [MireVoResponseField("remark", typeof(string), false, AllowNull = true, NeedUrlDecode = true)]
        public string Remark { get; set; }

        /// <summary>上传到分销商网店的结果（success、failure），未上传为空</summary>
        [MireVoResponseField("publish", typeof(string), false, AllowNull = true)]
        public string Publish { get; set; }

        [MireVoResponseField("publishremark", typeof(string), false, AllowNull = true, NeedUrlDecode = true)]
        public string PublishRemark { get; set; }
    }
}
