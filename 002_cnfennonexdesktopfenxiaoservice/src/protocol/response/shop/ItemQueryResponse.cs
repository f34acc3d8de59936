/*
 * Holds one shop item returned by an item query, with shopinfo as the XML root. Cost price, retail
 * price, stock, category and template type are each declared twice. A string property marked
 * AllowNull and SkipOutput keeps the raw text. A typed property with the same field name parses
 * that string on read and writes it on set. The typed property is XmlIgnore'd, so XML
 * serialization carries only the string form. The title, description, province, city, color and
 * template name fields are flagged NeedUrlDecode.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.shop
{
    /// <summary>
    /// 查询店铺内商品响应
    /// </summary>
    [Serializable]
    [XmlRootAttribute("shopinfo")]
    public class ItemQueryResponse : MireVoResponse<ShopResponseStatusCode>
    {
        /// <summary>
        /// 获取授权所返回的商品编码，是操作允许操作授权商品的唯一性依据
        /// </summary>
        [MireVoResponseField("wid", typeof(String), false)]
        public String WId { get; set; }

        /// <summary>
        /// 商品标题
        /// </summary>
        [MireVoResponseField("title", typeof(String), false, NeedUrlDecode = true)]
        public String Title { get; set; }

        /// <summary>
        /// 商品成本价
        /// </summary>
        [MireVoResponseField("inprice", typeof(String), false, AllowNull = true, SkipOutput = true)]
        public String InPriceString { get; set; }
        /// <summary>
        /// 商品成本价
        /// </summary>
        [MireVoResponseField("inprice", typeof(Decimal), false)]
        [XmlIgnore]
        public Decimal InPrice { get { return Decimal.TryParse(InPriceString, NumberStyles.Number, CultureInfo.InvariantCulture, out var tmp) ? tmp : 0; } set { InPriceString = value.ToString(CultureInfo.InvariantCulture); } }

        /// <summary>
        /// 标准零售价格，以"元"为单位，精确到小数点后2位
        /// </summary>
        [MireVoResponseField("outprice", typeof(String), false, AllowNull = true, SkipOutput = true)]
        public String OutPriceString { get; set; }

        /// <summary>
        /// 标准零售价格，以"元"为单位，精确到小数点后2位
        /// </summary>
        [MireVoResponseField("outprice", typeof(Decimal), false)]
        [XmlIgnore]
        public Decimal OutPrice { get { return Decimal.TryParse(OutPriceString, NumberStyles.Number, CultureInfo.InvariantCulture, out var tmp) ? tmp : 0; } set { OutPriceString = value.ToString(CultureInfo.InvariantCulture); } }

        /// <summary>
        /// 库存量\数量
        /// </summary>
        [MireVoResponseField("num", typeof(String), false, AllowNull = true, SkipOutput = true)]
        public String NumString { get; set; }

        /// <summary>
        /// 库存量\数量
        /// </summary>
        [MireVoResponseField("num", typeof(Int32), false)]
        [XmlIgnore]
        public Int32 Num {
            // Int32.TryParse uses the current culture and integer style. For example, "35" gives
            // 35, while null, empty, "12.5" or "1,000" all give 0, so a missing stock count reads
            // the same as a real zero. Cid and TempType parse the same way, but Cid falls back to
            // -1. The price properties instead use NumberStyles.Number with the invariant culture,
            // so "1,234.50" parses as 1234.50 and is written back as "1234.50" on any machine
            // locale.
            get { return Int32.TryParse(NumString, out var tmp) ? tmp : 0; } set { NumString = value.ToString(); } }

        /// <summary>
        /// 商品描述
        /// </summary>
        [MireVoResponseField("desc", typeof(String), false, NeedUrlDecode = true)]
        public String Desc { get; set; }

        /// <summary>
        /// 所在的类目编号
        /// </summary>
        [MireVoResponseField("cid", typeof(String), false, AllowNull = true, SkipOutput = true)]
        public String CidString { get; set; }
        /// <summary>
        /// 所在的类目编号
        /// </summary>
        [MireVoResponseField("cid", typeof(Int32), false)]
        [XmlIgnore]
        public Int32 Cid { get { return Int32.TryParse(CidString, out var tmp) ? tmp : -1; } set { CidString = value.ToString(); } }

        /// <summary>
        /// 商品图片url，CDN加速
        /// </summary>
        [MireVoResponseField("image", typeof(String), false)]
        public String Image { get; set; }

        /// <summary>
        /// 发货地所在省
        /// </summary>
        [MireVoResponseField("province", typeof(String), false, NeedUrlDecode = true)]
        public String Province { get; set; }

        /// <summary>
        /// 发货地所在省市
        /// </summary>
        [MireVoResponseField("city", typeof(String), false, NeedUrlDecode = true)]
        public String City { get; set; }

        /// <summary>
        /// 邮费
        /// </summary>
        [MireVoResponseField("post_fee", typeof(String), false)]
        public String PostFee { get; set; }

        /// <summary>
        /// 颜色
        /// </summary>
        [MireVoResponseField("color", typeof(String), false, NeedUrlDecode = true)]
        public String Color { get; set; }

        /// <summary>
        /// 尺码
        /// </summary>
        [MireVoResponseField("size", typeof(String), false)]
        public String Size { get; set; }

        /// <summary>
        /// 供应商和你的联系方式
        /// </summary>
        [MireVoResponseField("scontact", typeof(String), false)]
        public String SContact { get; set; }

        /// <summary>
        /// 商品子类型
        /// </summary>
        [MireVoResponseField("subclass", typeof(Int32), false)]
        public Int32 SubClass { get; set; }

        /// <summary>
        /// 邮费类型(0指定邮费 1快递 -1邮费模板)
        /// </summary>
        [MireVoResponseField("posttype", typeof(Int32), false)]
        public Int32 PostType { get; set; }

        /// <summary>
        /// 邮费模板名称
        /// </summary>
        [MireVoResponseField("tempname", typeof(String), false, AllowNull = true, NeedUrlDecode = true)]
        public String TempName { get; set; }
        /// <summary>
        /// 模板类型
        /// </summary>
        [MireVoResponseField("temptype", typeof(String), false, AllowNull = true, SkipOutput = true)]
        public String TempTypeString { get; set; }
        /// <summary>
        /// 模板类型
        /// </summary>
        [MireVoResponseField("temptype", typeof(Int32), false)]
        [XmlIgnore]
        public Int32 TempType { get { return Int32.TryParse(TempTypeString, out var tmp) ? tmp : 0; } set { TempTypeString = value.ToString(); } }

        /// <summary>
        /// 邮费模板owner,如果为非零，则返回该值的邮费模板列表传递
        /// </summary>
        [MireVoResponseField("owner", typeof(String), false, AllowNull = true)]
        public String Owner { get; set; }

        /// <summary>
        /// 获取响应状态码 
        /// 返回该次请求的业务执行结果
        /// </summary>
        public override ShopResponseStatusCode GetStatusCode()
        {
            // Casts the inherited Status value to the shop status code type, so callers of the
            // generic base get the shop-specific codes. It does no parsing of its own and reflects
            // whatever Status holds at the time of the call.
            return (ShopResponseStatusCode)Status;
        }
    }
}
