/*
 * Represents one goods item from a shop list response and its XML form under the shoplist root.
 * Price, quantity and category arrive as strings. Each is stored in a String-suffixed property
 * that XmlSerializer writes. Beside it, an XmlIgnore typed property parses that string on read and
 * formats it on write, giving 0 or -1 when parsing fails. ConvertQueryResponse fills a new item
 * from a key/value map, routing those fields through the typed setters so the strings are
 * regenerated.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

using cn.fennonex.desktop.fenxiao.service.protocol.response;

namespace cn.fennonex.desktop.fenxiao.service.model.shop
{
	/// <summary>
	/// 商品信息
	/// </summary>
    [Serializable]
    [XmlRootAttribute(ElementName="shoplist")]
    public class ShopItem : IMireVoResponseListFieldItem
    {
        /// <summary>
        /// 是否在列表中勾选（界面状态，不随报文传送）
        /// </summary>
        [XmlIgnore]
        public bool IsSelected { get; set; }

        /// <summary>
        /// 微店id
        /// </summary>
        [MireVoResponseField("wid", typeof(String), false)]
        public String WId
        {
            get;
            set;
        }

        /// <summary>
        /// 所属人
        /// </summary>
        [MireVoResponseField("owner", typeof(String), false, AllowNull = true)]

        public String Owner
        {
            get;
            set;
        }

        /// <summary>
        /// 商品名称
        /// </summary>
        [MireVoResponseField("title", typeof(String), false, NeedUrlDecode = true)]
        public String Title
        {
            get;
            set;
        }

        /// <summary>
        /// Raw price text as received. The response attribute marks it SkipOutput and AllowNull,
        /// while the InPrice property below is registered under the same inprice key with a Decimal
        /// type.
        /// </summary>
        [MireVoResponseField("inprice", typeof(String), false, SkipOutput = true, AllowNull = true)]

        public String InPriceString
        {
            get;
            set;
        }

        /// <summary>
        /// 进货价格
        /// </summary>
        [XmlIgnore]

        [MireVoResponseField("inprice", typeof(Decimal), false)]
        public Decimal InPrice
        {
            get
            {
                Decimal p;
                // Reads with the invariant culture and NumberStyles.Number, which allows a sign,
                // thousands commas and a '.' point: "1,250.50" gives 1250.50, while null, "" or
                // "abc" give 0. So 0 stands for both a real zero price and an unreadable one.
                return Decimal.TryParse(this.InPriceString, NumberStyles.Number, CultureInfo.InvariantCulture, out p) ? p : 0;
            }
            set
            {
                // Written and read with a '.' decimal point, as the server sends it, whatever the
                // machine's culture.
                this.InPriceString = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Same raw and typed pairing as inprice, here for the outprice key.
        /// </summary>
        [MireVoResponseField("outprice", typeof(String), false, AllowNull = true, SkipOutput = true)]

        public String OutPriceString
        {
            get;
            set;
        }

        /// <summary>
        /// 出货价
        /// </summary>	
        [MireVoResponseField("outprice", typeof(String), false)]
        [XmlIgnore]

        public Decimal OutPrice
        {
            get
            {
                Decimal p;
                // Same invariant parse as InPrice: "99.9" gives 99.9 on any machine, and a failed
                // parse gives 0.
                return Decimal.TryParse(this.OutPriceString, NumberStyles.Number, CultureInfo.InvariantCulture, out p) ? p : 0;
            }
            set
            {
                // Formatting with the invariant culture means a comma-decimal machine still writes
                // "99.9" rather than "99,9".
                this.OutPriceString = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Raw quantity text; Num is its parsed view.
        /// </summary>
        [MireVoResponseField("num", typeof(String), false, SkipOutput = true, AllowNull = true)]

        public String NumString
        {
            get;
            set;
        }

        /// <summary>
        /// 商品数量
        /// </summary>	
        [XmlIgnore]
        [MireVoResponseField("num", typeof(String), false)]

        public int Num
        {
            get
            {
                Int32 p;
                // Int32.TryParse here uses the current culture and the default integer style, so
                // "12" gives 12, but "12.0", a blank string or null give 0.
                return Int32.TryParse(this.NumString, out p) ? p : 0;
            }
            set
            {
                this.NumString = value.ToString();
            }
        }


        /// <summary>
        /// 商品描述
        /// </summary>		
        [MireVoResponseField("desc", typeof(String), false, NeedUrlDecode = true)]
        public String Desc
        {
            get;
            set;
        }

        /// <summary>
        /// Raw category text; Cid is its parsed view.
        /// </summary>
        [MireVoResponseField("cid", typeof(String), false, SkipOutput = true, AllowNull = true)]
        public String CidString
        {
            get;
            set;
        }

        /// <summary>
        /// 商品分类ID
        /// </summary>
        [MireVoResponseField("cid", typeof(int), false)]
        [XmlIgnore]

        public int Cid
        {
            get
            {
                Int32 p;
                // Unlike Num, a missing or unreadable category reads as -1, not 0, so it is told
                // apart from a real id of 0; setting Cid to -1 stores the text "-1".
                return Int32.TryParse(this.CidString, out p) ? p : -1;
            }
            set
            {
                this.CidString = value.ToString();
            }
        }

        /// <summary>
        /// 图片路径
        /// </summary>		
        [MireVoResponseField("image", typeof(String), false)]
        public String Image
        {
            // Image, PostFee, Size, SContact and TempName are declared without NeedUrlDecode,
            // unlike Title, Desc, Province, City and Color.
            get;
            set;
        }

        /// <summary>
        /// 所属省份
        /// </summary>		
        [MireVoResponseField("province", typeof(String), false, NeedUrlDecode = true)]
        public String Province
        {
            get;
            set;
        }

        /// <summary>
        /// 所属城市
        /// </summary>
        [MireVoResponseField("city", typeof(String), false, NeedUrlDecode = true)]
        public String City
        {
            get;
            set;
        }

        /// <summary>
        /// 运费收取 
        /// </summary>	
        [MireVoResponseField("post_fee", typeof(String), false)]
        public String PostFee
        {
            get;
            set;
        }

        /// <summary>
        /// 商品颜色
        /// </summary>	
        [MireVoResponseField("color", typeof(String), false, NeedUrlDecode = true)]
        public String Color
        {
            get;
            set;
        }

        /// <summary>
        ///商品规格
        /// </summary>		
        [MireVoResponseField("size", typeof(String), false)]

        public String Size
        {
            get;
            set;
        }

        /// <summary>
        /// 保修信息
        /// </summary>
        [MireVoResponseField("scontact", typeof(String), false)]
        public String SContact
        {
            get;
            set;
        }

        /// <summary>
        /// 子分类
        /// </summary>
        [MireVoResponseField("subclass", typeof(int), false)]
        public int SubClass
        {
            // SubClass, PostType, TempType, Shelves and Examine are plain ints with no string
            // backing, so XmlSerializer writes them directly and a new item holds 0 until they are
            // set.
            get;
            set;
        }

        /// <summary>
        /// 运费方式
        /// </summary>
        [MireVoResponseField("posttype", typeof(int), false)]
        public int PostType
        {
            get;
            set;
        }

        /// <summary>
        /// 品牌名称
        /// </summary>	
        [MireVoResponseField("tempname", typeof(String), false)]
        public String TempName
        {
            get;
            set;
        }

        /// <summary>
        /// 品牌ID
        /// </summary>
        [MireVoResponseField("temptype", typeof(int), false)]
        public int TempType
        {
            get;
            set;
        }

        /// <summary>
        /// 上下架状态（1 上架，0 下架）
        /// </summary>
        [MireVoResponseField("shelves", typeof(int), false)]
        public int Shelves
        {
            get;
            set;
        }

        /// <summary>
        /// 审核状态（2 审核通过）
        /// </summary>
        [MireVoResponseField("examine", typeof(int), false)]
        public int Examine
        {
            get;
            set;
        }

        public static ShopItem ConvertQueryResponse(IDictionary<String, Object> responseFields)
        {
            // Builds an item from a map keyed by the response field names, giving each key a
            // default. Cid, Num and the prices go through their typed setters, so the stored
            // strings are reformatted; a decimal 12.5, for example, becomes "12.5". A missing cid
            // yields Cid 0 here, whereas the Cid getter's -1 covers only text that fails to parse.
            ShopItem item = new ShopItem();
            item.Cid = (int)responseFields.GetValueOrDefault("cid", 0);
            item.Color = responseFields.GetValueOrDefault("color", String.Empty) as String;
            item.Desc = responseFields.GetValueOrDefault("desc", String.Empty) as String;
            item.Image = responseFields.GetValueOrDefault("image", String.Empty) as String;
            item.InPrice = (Decimal)responseFields.GetValueOrDefault("inprice", 0.0M);
            item.OutPrice = (Decimal)responseFields.GetValueOrDefault("outprice", 0.0M);
            item.Num = (int)responseFields.GetValueOrDefault("num", 0);
            item.PostFee = responseFields.GetValueOrDefault("post_fee", String.Empty) as String;
            item.PostType = (int)responseFields.GetValueOrDefault("posttype", 0);
            item.Province = responseFields.GetValueOrDefault("province", String.Empty) as String;
            item.City = responseFields.GetValueOrDefault("city", String.Empty) as String;
            item.SContact = responseFields.GetValueOrDefault("scontact", String.Empty) as String;
            item.Size = responseFields.GetValueOrDefault("size", String.Empty) as String;
            item.SubClass = (int)responseFields.GetValueOrDefault("subclass", 0);
            item.TempName = responseFields.GetValueOrDefault("tempname", String.Empty) as String;
            item.TempType = (int)responseFields.GetValueOrDefault("temptype", 0);
            item.Title = responseFields.GetValueOrDefault("title", String.Empty) as String;
            item.WId = responseFields.GetValueOrDefault("wid", String.Empty) as String;
            item.Owner = responseFields.GetValueOrDefault("owner", String.Empty) as String;
            return item;
        }
    }
}
