namespace cn.fennonex.desktop.fenxiao.service.model.stat.shop
{
    using System.Data;

    /// <summary>
    /// 商品相关的静态字段数据集，架构见 ShopItemInfoDataSet.xsd
    /// </summary>
    public partial class ShopItemInfoDataSet : DataSet
    {
        public ShopItemInfoDataSet()
        {
            Tables.Add(ShopItemClass = new ShopItemClassDataTable());
            Tables.Add(ShopItemSubClass = new ShopItemSubClassDataTable());
            Tables.Add(ShopItemShelves = new ShopItemShelvesDataTable());
            Tables.Add(ShopItemExamine = new ShopItemExamineDataTable());
            Tables.Add(UndercarriageReason = new UndercarriageReasonDataTable());
            StaticFieldTable.ApplySchema(this, "cn.fennonex.desktop.fenxiao.service.model.stat.shop.ShopItemInfoDataSet.xsd");
        }

        /// <summary>物品分类</summary>
        public ShopItemClassDataTable ShopItemClass { get; private set; }

        /// <summary>物品子分类</summary>
        public ShopItemSubClassDataTable ShopItemSubClass { get; private set; }

        /// <summary>物品上下架状态</summary>
        public ShopItemShelvesDataTable ShopItemShelves { get; private set; }

        /// <summary>物品审核状态</summary>
        public ShopItemExamineDataTable ShopItemExamine { get; private set; }

        /// <summary>物品下架原因</summary>
        public UndercarriageReasonDataTable UndercarriageReason { get; private set; }

        public class ShopItemClassRow : StaticFieldRow
        {
            internal ShopItemClassRow(DataRowBuilder builder) : base(builder)
            {
            }
        }

        public class ShopItemClassDataTable : StaticDataTable<ShopItemClassRow>
        {
            public ShopItemClassDataTable() : base("ShopItemClass")
            {
            }

            public ShopItemClassRow AddShopItemClassRow(int id, string name)
            {
                return AddRow(id, name);
            }
        }

        public class ShopItemSubClassRow : StaticFieldRow
        {
            internal ShopItemSubClassRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int ClassID
            {
                get { return (int)this["ClassID"]; }
            }
        }

        public class ShopItemSubClassDataTable : StaticDataTable<ShopItemSubClassRow>
        {
            public ShopItemSubClassDataTable() : base("ShopItemSubClass")
            {
            }

            public ShopItemSubClassRow AddShopItemSubClassRow(int id, ShopItemClassRow parentShopItemClassRow, string name)
            {
                return AddRow(id, parentShopItemClassRow.ID, name);
            }
        }

        public class ShopItemShelvesDataTable : StaticFieldTable
        {
            public ShopItemShelvesDataTable() : base("ShopItemShelves")
            {
            }

            public StaticFieldRow AddShopItemShelvesRow(int id, string name)
            {
                return AddStaticFieldRow(id, name);
            }
        }

        public class ShopItemExamineDataTable : StaticFieldTable
        {
            public ShopItemExamineDataTable() : base("ShopItemExamine")
            {
            }

            public StaticFieldRow AddShopItemExamineRow(int id, string name)
            {
                return AddStaticFieldRow(id, name);
            }
        }

        public class UndercarriageReasonDataTable : StaticFieldTable
        {
            public UndercarriageReasonDataTable() : base("UndercarriageReason")
            {
            }

            public StaticFieldRow AddUndercarriageReasonRow(int id, string name)
            {
                return AddStaticFieldRow(id, name);
            }
        }
    }
}
