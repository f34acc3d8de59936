/*
 * Builds the item lookup data set from nine typed tables. The constructor creates and registers
 * each table, then ApplySchema reads the embedded ShopItemInfoDataSet.xsd and adds columns,
 * primary keys and relations to the tables by name. Most tables declare no columns of their own,
 * so their row accessors and Add methods work only after that step; ShopItemLevel defines ID and
 * Name itself. Categories form a chain: level-one rows point to a level through LevelID, level-two
 * rows to level one, and level-three rows to level two, each carrying a TOPID.
 */
namespace cn.fennonex.desktop.fenxiao.service.model.stat.shop
{
    using System.Data;
    using System.Linq;

    /// <summary>
    /// 商品相关的静态字段数据集，架构见 ShopItemInfoDataSet.xsd
    /// </summary>
    public partial class ShopItemInfoDataSet : DataSet
    {
        public ShopItemInfoDataSet()
        {
            // Each property is assigned inside the Add call, so the property and its Tables entry
            // are the same object.
            Tables.Add(ShopItemClass = new ShopItemClassDataTable());
            Tables.Add(ShopItemSubClass = new ShopItemSubClassDataTable());
            Tables.Add(ShopItemShelves = new ShopItemShelvesDataTable());
            Tables.Add(ShopItemExamine = new ShopItemExamineDataTable());
            Tables.Add(UndercarriageReason = new UndercarriageReasonDataTable());
            Tables.Add(ShopItemLevel = new ShopItemLevelDataTable());
            Tables.Add(ShopItemLevelOne = new ShopItemLevelOneDataTable());
            Tables.Add(ShopItemLevelTwo = new ShopItemLevelTwoDataTable());
            Tables.Add(ShopItemLevelThree = new ShopItemLevelThreeDataTable());
            // Must follow all the Tables.Add calls, because ApplySchema finds each schema table by
            // name in Tables. This is the static method that StaticDataTable defines, reached
            // through StaticFieldTable, so the row type plays no part.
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

        /// <summary>商品类目（顶级，与物品分类同号）</summary>
        public ShopItemLevelDataTable ShopItemLevel { get; private set; }

        /// <summary>一级类目（LevelID 为所属顶级类目；TOPID 为叶类目在淘宝的类目号）</summary>
        public ShopItemLevelOneDataTable ShopItemLevelOne { get; private set; }

        /// <summary>二级类目</summary>
        public ShopItemLevelTwoDataTable ShopItemLevelTwo { get; private set; }

        /// <summary>三级类目</summary>
        public ShopItemLevelThreeDataTable ShopItemLevelThree { get; private set; }

        /// <summary>
        /// Adds nothing to StaticFieldRow; the separate type lets ShopItemClassDataTable build rows
        /// of its own kind.
        /// </summary>
        public class ShopItemClassRow : StaticFieldRow
        {
            internal ShopItemClassRow(DataRowBuilder builder) : base(builder)
            {
            }
        }

        /// <summary>
        /// Columns come from the schema; the constructor only names the table.
        /// </summary>
        public class ShopItemClassDataTable : StaticDataTable<ShopItemClassRow>
        {
            public ShopItemClassDataTable() : base("ShopItemClass")
            {
            }

            /// <summary>
            /// Values go in as id then name, the ID and Name order that StaticFieldRow reads.
            /// </summary>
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

            /// <summary>
            /// Parent class id; GetShopItemSubClassRows matches it against a level row's ID.
            /// </summary>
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

            /// <summary>
            /// Takes the parent row and stores its ID, so values go in as id, ClassID, name, and
            /// the schema column order must match.
            /// </summary>
            public ShopItemSubClassRow AddShopItemSubClassRow(int id, ShopItemClassRow parentShopItemClassRow, string name)
            {
                return AddRow(id, parentShopItemClassRow.ID, name);
            }
        }

        /// <summary>
        /// The shelves, examine and reason tables reuse the plain ID and Name table, so their Add
        /// methods return StaticFieldRow rather than a dedicated row type.
        /// </summary>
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

        public class ShopItemLevelRow : StaticFieldRow
        {
            internal ShopItemLevelRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>同号物品分类的子分类</summary>
            public ShopItemSubClassRow[] GetShopItemSubClassRows()
            {
                // Scans every subclass row on each call and keeps those whose ClassID equals this
                // ID: a level row with ID 3 returns all subclasses with ClassID 3, or an empty
                // array if none match. It works only while the row's table sits in a
                // ShopItemInfoDataSet, so a standalone ShopItemLevelDataTable can add rows but
                // cannot call this.
                return ((ShopItemInfoDataSet)Table.DataSet).ShopItemSubClass.Where(row => row.ClassID == ID).ToArray();
            }
        }

        public class ShopItemLevelDataTable : StaticDataTable<ShopItemLevelRow>
        {
            /// <summary>Also usable on its own (outside the data set), so it defines its two columns itself.</summary>
            public ShopItemLevelDataTable() : base("ShopItemLevel")
            {
                // ID then Name is the order that AddShopItemLevelRow's values follow; if the
                // schema lists these columns too, ApplySchema keeps these and adds none twice.
                Columns.Add("ID", typeof(int));
                Columns.Add("Name", typeof(string));
            }

            public ShopItemLevelRow AddShopItemLevelRow(int id, string name)
            {
                return AddRow(id, name);
            }
        }

        public class ShopItemLevelOneRow : StaticFieldRow
        {
            internal ShopItemLevelOneRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int LevelID
            {
                get { return (int)this["LevelID"]; }
            }

            /// <summary>
            /// Marketplace category numbers are kept as text; an empty cell makes the cast throw.
            /// </summary>
            public string TOPID
            {
                get { return (string)this["TOPID"]; }
            }
        }

        public class ShopItemLevelOneDataTable : StaticDataTable<ShopItemLevelOneRow>
        {
            public ShopItemLevelOneDataTable() : base("ShopItemLevelOne")
            {
            }

            /// <summary>
            /// Values are positional, so the schema must order the columns ID, LevelID, Name, TOPID
            /// for each value to land in its cell.
            /// </summary>
            public ShopItemLevelOneRow AddShopItemLevelOneRow(int id, int levelID, string name, string topID)
            {
                return AddRow(id, levelID, name, topID);
            }
        }

        public class ShopItemLevelTwoRow : StaticFieldRow
        {
            internal ShopItemLevelTwoRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// Links to the ID of a ShopItemLevelOne row.
            /// </summary>
            public int LevelOneID
            {
                get { return (int)this["LevelOneID"]; }
            }

            public string TOPID
            {
                get { return (string)this["TOPID"]; }
            }
        }

        public class ShopItemLevelTwoDataTable : StaticDataTable<ShopItemLevelTwoRow>
        {
            public ShopItemLevelTwoDataTable() : base("ShopItemLevelTwo")
            {
            }

            /// <summary>
            /// Same positional rule: id, parent id, name, TOPID.
            /// </summary>
            public ShopItemLevelTwoRow AddShopItemLevelTwoRow(int id, int levelOneID, string name, string topID)
            {
                return AddRow(id, levelOneID, name, topID);
            }
        }

        public class ShopItemLevelThreeRow : StaticFieldRow
        {
            internal ShopItemLevelThreeRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// Links to the ID of a ShopItemLevelTwo row, the last step of the category chain.
            /// </summary>
            public int LevelTwoID
            {
                get { return (int)this["LevelTwoID"]; }
            }

            public string TOPID
            {
                get { return (string)this["TOPID"]; }
            }
        }

        public class ShopItemLevelThreeDataTable : StaticDataTable<ShopItemLevelThreeRow>
        {
            public ShopItemLevelThreeDataTable() : base("ShopItemLevelThree")
            {
            }

            /// <summary>
            /// Positional like the other level tables, so id, levelTwoID, name, topID must match
            /// the schema column order.
            /// </summary>
            public ShopItemLevelThreeRow AddShopItemLevelThreeRow(int id, int levelTwoID, string name, string topID)
            {
                return AddRow(id, levelTwoID, name, topID);
            }
        }
    }
}
