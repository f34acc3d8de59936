/*
 * Builds the fixed lookup data used by the shop and trade screens and caches it for the whole
 * process. The data covers item classes and subclasses, shelf, review and delisting states, trade
 * and refund codes, post ways, sale properties with their values, and freight-template areas. Each
 * cached property builds its object on the first get, stores it in a private static field and then
 * keeps returning that same mutable instance to every caller. The sale-property list reads
 * ShopItemInfoInstance, so asking for it first also builds the category dataset. ReadProvince and
 * ReadCityByProvinceId instead build a new DataTable from the Areas array on every call.
 */
namespace cn.fennonex.desktop.fenxiao.service.model.stat
{
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using cn.fennonex.desktop.fenxiao.service.model.stat.shop;
    using cn.fennonex.desktop.fenxiao.service.model.stat.trade;

    /// <summary>
    /// 静态字段值的工厂.
    /// Factory for static field instance.
    /// </summary>
    public static class StaticFieldsFactory
    {
        /// <summary>
        /// 商品相关的静态字段实例数据集.
        /// </summary>
        private static ShopItemInfoDataSet _ShopItemInfoInstance;

        /// <summary>
        /// 交易相关的静态字段实例数据集.
        /// </summary>
        private static TradeItemInfoDataSet _TradeItemInfoInstance;

        /// <summary>
        /// Builds the item category dataset on first access and returns the cached one after that.
        /// It adds class rows with IDs -1 to 5, each followed by its subclasses, and every class
        /// gets a -1 "未知" subclass. It then adds the shelf, review and delisting code tables, and
        /// finally the two derived level tables.
        /// </summary>
        public static ShopItemInfoDataSet ShopItemInfoInstance
        {
            get
            {
                if (_ShopItemInfoInstance == null)
                {
                    // 物品分类
                    _ShopItemInfoInstance = new ShopItemInfoDataSet();
                    // r1 keeps the class row just added so the subclass rows after it can take it
                    // as their parent. r1 is reassigned before each new class, so moving a
                    // subclass line to another block changes its parent.
                    ShopItemInfoDataSet.ShopItemClassRow r1 = _ShopItemInfoInstance.ShopItemClass.AddShopItemClassRow(-1, "未知");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(-1, r1, "未知");
                    r1 = _ShopItemInfoInstance.ShopItemClass.AddShopItemClassRow(1, "服装");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(-1, r1, "未知"); 
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(1, r1, "男装");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(2, r1, "女装");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(3, r1, "童装");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(4, r1, "运动服");
                    r1 = _ShopItemInfoInstance.ShopItemClass.AddShopItemClassRow(2, "鞋包");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(-1, r1, "未知"); 
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(1, r1, "男鞋");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(2, r1, "女鞋");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(3, r1, "运动鞋");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(4, r1, "男包");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(5, r1, "女包");
                    r1 = _ShopItemInfoInstance.ShopItemClass.AddShopItemClassRow(3, "3C电子、小家电");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(-1, r1, "未知");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(1, r1, "笔记本");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(2, r1, "手机");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(3, r1, "相机");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(4, r1, "小家电");
                    r1 = _ShopItemInfoInstance.ShopItemClass.AddShopItemClassRow(4, "小商品");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(-1, r1, "未知"); 
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(1, r1, "服装配饰");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(2, r1, "皮带");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(3, r1, "帽子");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(4, r1, "围巾");
                    r1 = _ShopItemInfoInstance.ShopItemClass.AddShopItemClassRow(5, "其他热门");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(-1, r1, "未知");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(1, r1, "化妆品");
                    // This class adds subclass IDs 1, 3 and 4 but no 2. The level-one numbering
                    // below counts rows rather than these IDs, so it is not affected.
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(3, r1, "家居日用");
                    _ShopItemInfoInstance.ShopItemSubClass.AddShopItemSubClassRow(4, r1, "母婴用品");
                    // 物品上下架状态信息
                    _ShopItemInfoInstance.ShopItemShelves.AddShopItemShelvesRow(-1, "未知");
                    _ShopItemInfoInstance.ShopItemShelves.AddShopItemShelvesRow(0, "下架");
                    _ShopItemInfoInstance.ShopItemShelves.AddShopItemShelvesRow(1, "上架");
                    // 物品审核状态信息
                    _ShopItemInfoInstance.ShopItemExamine.AddShopItemExamineRow(-1, "未知");
                    _ShopItemInfoInstance.ShopItemExamine.AddShopItemExamineRow(0, "等待审核");
                    _ShopItemInfoInstance.ShopItemExamine.AddShopItemExamineRow(1, "审核中");
                    _ShopItemInfoInstance.ShopItemExamine.AddShopItemExamineRow(2, "审核通过");
                    _ShopItemInfoInstance.ShopItemExamine.AddShopItemExamineRow(3, "审核未通过");
                    // 物品下架原因状态信息
                    _ShopItemInfoInstance.UndercarriageReason.AddUndercarriageReasonRow(-1, "未知");
                    _ShopItemInfoInstance.UndercarriageReason.AddUndercarriageReasonRow(0, "审核未通过");
                    _ShopItemInfoInstance.UndercarriageReason.AddUndercarriageReasonRow(1, "商品售完");
                    _ShopItemInfoInstance.UndercarriageReason.AddUndercarriageReasonRow(2, "我下架的");
                    // 商品类目：顶级类目即物品分类，一级类目即其子分类；一级类目都是叶类目，
                    // TOPID 为其销售属性所属的类目号（见 ShopItemSalePropInstance）
                    foreach (ShopItemInfoDataSet.ShopItemClassRow classRow in _ShopItemInfoInstance.ShopItemClass)
                    {
                        // Copies every class row, including the -1 "未知" class, into ShopItemLevel
                        // with the same ID and name. It must run after all the class rows above
                        // have been added.
                        _ShopItemInfoInstance.ShopItemLevel.AddShopItemLevelRow(classRow.ID, classRow.Name);
                    }
                    // Level-one IDs are a running count over the subclass rows in insertion order,
                    // starting at 1. They are not the subclass IDs, which repeat across classes.
                    int levelOneID = 0;
                    // Skipping ID -1 drops every "未知" subclass, which leaves 4 + 5 + 4 + 4 + 3 =
                    // 20 rows, so the level-one IDs run from 1 to 20.
                    foreach (ShopItemInfoDataSet.ShopItemSubClassRow subRow in _ShopItemInfoInstance.ShopItemSubClass.Where(row => row.ID != -1))
                    {
                        // Adding or reordering subclass rows above shifts every later level-one ID
                        // and TOPID, and with them the TOPClassID values built in
                        // ShopItemSalePropInstance.
                        levelOneID++;
                        // The second argument is the subclass's parent class ID and the last is
                        // its sale-property category number. For example, 男装 becomes level-one 1
                        // with TOPID "50010001", and 母婴用品 becomes 20 with TOPID "50010020".
                        _ShopItemInfoInstance.ShopItemLevelOne.AddShopItemLevelOneRow(levelOneID, subRow.ClassID, subRow.Name, (TOPClassBase + levelOneID).ToString());
                    }
                }
                return _ShopItemInfoInstance;
            }
        }

        /// <summary>
        /// Fills the trade lookup tables once and caches them: trade status 0 to 4, refund action
        /// types 1 to 9, receipt and return flags 1 to 2, refund reasons 1 to 5 and post ways 1 to
        /// 4.
        /// </summary>
        public static TradeItemInfoDataSet TradeItemInfoInstance
        {
            get
            {
                if (_TradeItemInfoInstance == null)
                {
                    // 交易信息
                    _TradeItemInfoInstance = new TradeItemInfoDataSet();
                    // Status 0 stands for all trades and is listed ahead of the actual states 1 to
                    // 4.
                    _TradeItemInfoInstance.TradeStatus.AddTradeStatusRow(0, "全部交易");
                    // 交易状态
                    _TradeItemInfoInstance.TradeStatus.AddTradeStatusRow(1, "买家已经付款");
                    _TradeItemInfoInstance.TradeStatus.AddTradeStatusRow(2, "卖家已经发货");
                    _TradeItemInfoInstance.TradeStatus.AddTradeStatusRow(3, "交易成功");
                    _TradeItemInfoInstance.TradeStatus.AddTradeStatusRow(4, "交易撤销");
                    // 售后类型：买家一方 1 至 4，卖家一方 5 至 9
                    _TradeItemInfoInstance.TradeRefuseType.AddTradeRefuseTypeRow(1, "平台介入");
                    _TradeItemInfoInstance.TradeRefuseType.AddTradeRefuseTypeRow(2, "买家拒绝");
                    _TradeItemInfoInstance.TradeRefuseType.AddTradeRefuseTypeRow(3, "发起协商");
                    _TradeItemInfoInstance.TradeRefuseType.AddTradeRefuseTypeRow(4, "拒绝退款协议");
                    _TradeItemInfoInstance.TradeRefuseType.AddTradeRefuseTypeRow(5, "同意退款协议");
                    _TradeItemInfoInstance.TradeRefuseType.AddTradeRefuseTypeRow(6, "补寄发货");
                    _TradeItemInfoInstance.TradeRefuseType.AddTradeRefuseTypeRow(7, "卖家发起协商");
                    _TradeItemInfoInstance.TradeRefuseType.AddTradeRefuseTypeRow(8, "拒绝退款");
                    _TradeItemInfoInstance.TradeRefuseType.AddTradeRefuseTypeRow(9, "确认退款");
                    // 申请退款时是否已收到货
                    _TradeItemInfoInstance.TradeRefuseRecStatus.AddTradeRefuseRecStatusRow(1, "未收到货");
                    _TradeItemInfoInstance.TradeRefuseRecStatus.AddTradeRefuseRecStatusRow(2, "已收到货");
                    // 申请退款时是否退货
                    _TradeItemInfoInstance.TradeRefuseRetStatus.AddTradeRefuseRetStatusRow(1, "不退货");
                    _TradeItemInfoInstance.TradeRefuseRetStatus.AddTradeRefuseRetStatusRow(2, "需要退货");
                    // 退款原因
                    _TradeItemInfoInstance.TradeRefuseReason.AddTradeRefuseReasonRow(1, "商品质量问题");
                    _TradeItemInfoInstance.TradeRefuseReason.AddTradeRefuseReasonRow(2, "商品与描述不符");
                    _TradeItemInfoInstance.TradeRefuseReason.AddTradeRefuseReasonRow(3, "尺码不合适");
                    _TradeItemInfoInstance.TradeRefuseReason.AddTradeRefuseReasonRow(4, "未收到货");
                    _TradeItemInfoInstance.TradeRefuseReason.AddTradeRefuseReasonRow(5, "其他原因");
                    // 邮寄方式：4 为卖家承担运费
                    _TradeItemInfoInstance.PostWay.AddPostWayRow(1, "快递");
                    _TradeItemInfoInstance.PostWay.AddPostWayRow(2, "EMS");
                    _TradeItemInfoInstance.PostWay.AddPostWayRow(3, "平邮");
                    _TradeItemInfoInstance.PostWay.AddPostWayRow(4, "卖家承担运费");
                }
                return _TradeItemInfoInstance;
            }
        }

        /// <summary>一级类目 n 的销售属性类目号为 TOPClassBase + n</summary>
        public const int TOPClassBase = 50010000;

        /// <summary>
        /// Cache for ShopItemSalePropInstance; it stays null until that getter first runs.
        /// </summary>
        private static List<ShopItemSalePropModel> _ShopItemSalePropInstance;

        /// <summary>
        /// Cache for ShopItemSalePropValueInstance; it stays null until that getter first runs.
        /// </summary>
        private static List<ShopItemSalePropValueModel> _ShopItemSalePropValueInstance;

        /// <summary>
        /// 各叶类目的销售属性：服装为颜色与尺码，鞋包为颜色与鞋码，其余为颜色
        /// </summary>
        public static List<ShopItemSalePropModel> ShopItemSalePropInstance
        {
            get
            {
                if (_ShopItemSalePropInstance == null)
                {
                    var props = new List<ShopItemSalePropModel>();
                    // Reading ShopItemInfoInstance here builds the category dataset if it is not
                    // built yet. One sale-property entry is produced per level-one row, 20 in all,
                    // in the same order.
                    foreach (ShopItemInfoDataSet.ShopItemLevelOneRow row in ShopItemInfoInstance.ShopItemLevelOne)
                    {
                        // Every entry starts with colour 1627207 and empty strings, not null, for
                        // the other properties. TOPID is parsed back to an int, which works
                        // because it was written as TOPClassBase plus a small count.
                        var prop = new ShopItemSalePropModel { TOPClassID = int.Parse(row.TOPID), PropOneID = "1627207", PropOneName = "颜色", PropTwoID = string.Empty, PropTwoName = string.Empty, PropThreeID = string.Empty, PropThreeName = string.Empty };
                        // The 1 and 2 tested here match the class IDs of 服装 and 鞋包. For example,
                        // 男装 gets 20509 尺码, 男鞋 gets 20549 鞋码, and 手机 keeps only colour; PropThree
                        // stays empty for every entry.
                        if (row.LevelID == 1)
                        {
                            prop.PropTwoID = "20509";
                            prop.PropTwoName = "尺码";
                        }
                        if (row.LevelID == 2)
                        {
                            prop.PropTwoID = "20549";
                            prop.PropTwoName = "鞋码";
                        }
                        props.Add(prop);
                    }
                    // The list is stored only after every entry has been added, so the cache never
                    // holds a partly built list.
                    _ShopItemSalePropInstance = props;
                }
                return _ShopItemSalePropInstance;
            }
        }

        /// <summary>
        /// 销售属性（PID）的可选值（VID）
        /// </summary>
        public static List<ShopItemSalePropValueModel> ShopItemSalePropValueInstance
        {
            get
            {
                if (_ShopItemSalePropValueInstance == null)
                {
                    var values = new List<ShopItemSalePropValueModel>();
                    // Each row holds the property ID and name, then pairs of value ID and value
                    // name. The property IDs match PropOneID and PropTwoID above. A row must keep
                    // an even length, or list[i + 1] reads past the end and throws
                    // IndexOutOfRangeException.
                    string[][] lists =
                    {
                        new[] { "1627207", "颜色", "28320", "白色", "28341", "黑色", "28326", "红色", "28338", "蓝色", "28335", "绿色", "28332", "浅灰色" },
                        new[] { "20509", "尺码", "28314", "S", "28315", "M", "28316", "L", "28317", "XL", "28318", "XXL" },
                        new[] { "20549", "鞋码", "28381", "38", "28382", "39", "28383", "40", "28384", "41", "28385", "42" }
                    };
                    foreach (string[] list in lists)
                    {
                        // Starting at 2 skips the property ID and name, and stepping by 2 visits
                        // each value pair.
                        for (int i = 2; i < list.Length; i += 2)
                        {
                            // ID is values.Count + 1, a 1-based number that runs across all three
                            // rows: colours get 1 to 6, sizes 7 to 11 and shoe sizes 12 to 16.
                            values.Add(new ShopItemSalePropValueModel { ID = values.Count + 1, PID = list[0], PName = list[1], VID = list[i], Name = list[i + 1] });
                        }
                    }
                    _ShopItemSalePropValueInstance = values;
                }
                return _ShopItemSalePropValueInstance;
            }
        }

        /// <summary>发货地省份（Id、Name）</summary>
        public static DataTable ReadProvince()
        {
            // A new table is built on each call, so a caller can change it without affecting
            // others. It gets one row per Areas entry in array order, with the province code as
            // Id.
            var table = new DataTable("Province");
            table.Columns.Add("Id", typeof(string));
            table.Columns.Add("Name", typeof(string));
            foreach (string[] province in Areas)
            {
                table.Rows.Add(province[0], province[1]);
            }
            return table;
        }

        /// <summary>一个省份（ReadProvince 的 Id）的城市（Id、Name）</summary>
        public static DataTable ReadCityByProvinceId(string provinceId)
        {
            var table = new DataTable("City");
            table.Columns.Add("Id", typeof(string));
            table.Columns.Add("Name", typeof(string));
            // The province code is matched as an exact string. An unknown or null id yields an
            // empty table that still has both columns.
            foreach (string[] province in Areas.Where(p => p[0] == provinceId))
            {
                for (int i = 2; i < province.Length; i++)
                {
                    // City Id is the province code followed by the city's array index as two
                    // digits, so numbering starts at 02. For "33" 浙江, 杭州 is "3302", 宁波 is "3303"
                    // and 义乌 is "3305", while 北京 gives a single city "1102". Reordering cities
                    // changes their IDs.
                    table.Rows.Add(province[0] + i.ToString("D2"), province[i]);
                }
            }
            return table;
        }

        /// <summary>省份编号、名称及其城市</summary>
        private static readonly string[][] Areas =
        {
            new[] { "11", "北京", "北京" },
            new[] { "31", "上海", "上海" },
            new[] { "33", "浙江", "杭州", "宁波", "温州", "义乌" },
            new[] { "32", "江苏", "南京", "苏州", "无锡" },
            new[] { "44", "广东", "广州", "深圳", "东莞", "汕头" },
            new[] { "35", "福建", "福州", "厦门", "泉州" },
            new[] { "37", "山东", "济南", "青岛" },
            new[] { "42", "湖北", "武汉" }
        };

        private static TemplateAreaDataSet _TemplateAreaSelectedInstance;

        private static List<DistrictModel> _DistrictModelInstance;

        /// <summary>
        /// 运费模板可选的省份与城市
        /// </summary>
        public static TemplateAreaDataSet TemplateAreaSelectedInstance
        {
            get
            {
                if (_TemplateAreaSelectedInstance == null)
                {
                    _TemplateAreaSelectedInstance = new TemplateAreaDataSet();
                    // The resource name must equal the embedded XML file's full manifest name. The
                    // stream is disposed once ReadXml has copied its rows.
                    using (var stream = typeof(StaticFieldsFactory).Assembly.GetManifestResourceStream("cn.fennonex.desktop.fenxiao.service.model.stat.shop.TemplateAreaDataSet.xml"))
                    {
                        // IgnoreSchema reads only the data, into the tables TemplateAreaDataSet
                        // already defines, and ignores any inline schema in the file. Elements
                        // that match no existing table or column are not loaded.
                        _TemplateAreaSelectedInstance.ReadXml(stream, System.Data.XmlReadMode.IgnoreSchema);
                    }
                }
                return _TemplateAreaSelectedInstance;
            }
        }

        /// <summary>
        /// 区县及其邮政编码
        /// </summary>
        public static List<DistrictModel> DistrictModelInstance
        {
            get
            {
                if (_DistrictModelInstance == null)
                {
                    // The list is created empty and never filled here. Every caller gets the same
                    // list, so entries one caller adds are seen by all later callers.
                    _DistrictModelInstance = new List<DistrictModel>();
                }
                return _DistrictModelInstance;
            }
        }
    }
}
