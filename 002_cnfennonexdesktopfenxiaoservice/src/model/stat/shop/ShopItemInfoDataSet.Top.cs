/*
 * Adds marketplace lookup tables to the item data set on demand: each property creates and
 * registers its table on first read and returns the same instance after that. The category tables
 * stay empty until LoadTOPItemCats or LoadTOPSellerCats fills them, while the status table gets
 * its two fixed rows at creation. These tables define their own columns in their constructors
 * instead of relying on the schema.
 */
namespace cn.fennonex.desktop.fenxiao.service.model.stat.shop
{
    using System.Collections.Generic;
    using System.Data;
    using Top.Api.Domain;

    /// <summary>
    /// 淘宝宝贝导入用的静态字段：淘宝类目、卖家店铺类目、宝贝状态（首次读取时建表）
    /// </summary>
    public partial class ShopItemInfoDataSet
    {
        private TOPCatDataTable _TOPItemCats;
        private TOPCatDataTable _TOPSellerCats;
        private TOPItemStatusDataTable _TOPItemStatus;

        /// <summary>淘宝类目（cid, name），第一行 0 为全部</summary>
        public TOPCatDataTable TOPItemCats
        {
            // The table is absent from Tables until this property is first read.
            get { return _TOPItemCats ?? (_TOPItemCats = AddTable(new TOPCatDataTable("TOPItemCats"))); }
        }

        /// <summary>卖家店铺的类目（cid, name），第一行 0 为全部</summary>
        public TOPCatDataTable TOPSellerCats
        {
            get { return _TOPSellerCats ?? (_TOPSellerCats = AddTable(new TOPCatDataTable("TOPSellerCats"))); }
        }

        /// <summary>宝贝状态（value, name）：出售中 ON_SALE，仓库中 IN_STOCK</summary>
        public TOPItemStatusDataTable TOPItemStatus
        {
            get
            {
                if (_TOPItemStatus == null)
                {
                    _TOPItemStatus = AddTable(new TOPItemStatusDataTable());
                    _TOPItemStatus.AddTOPItemStatusRow("ON_SALE", "出售中");
                    _TOPItemStatus.AddTOPItemStatusRow("IN_STOCK", "仓库中");
                }
                return _TOPItemStatus;
            }
        }

        /// <summary>
        /// Tables rejects a duplicate table name; the null checks in the getters avoid that by
        /// adding each table only once.
        /// </summary>
        private T AddTable<T>(T table) where T : DataTable
        {
            Tables.Add(table);
            return table;
        }

        public class TOPCatRow : DataRow
        {
            internal TOPCatRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int cid
            {
                // A DBNull cell makes this cast throw.
                get { return (int)this["cid"]; }
            }

            public string name
            {
                get { return (string)this["name"]; }
            }
        }

        public class TOPCatDataTable : StaticDataTable<TOPCatRow>
        {
            public TOPCatDataTable(string tableName) : base(tableName)
            {
                // The column order cid, name is the order that AddRow values follow.
                Columns.Add("cid", typeof(int));
                Columns.Add("name", typeof(string));
            }

            public void LoadTOPItemCats(IEnumerable<ItemCat> cats)
            {
                // Rows are appended, not replaced, so a second call adds another 0 row and repeats
                // the categories.
                AddRow(0, "全部类目");
                // A null source leaves only the 0 row.
                foreach (ItemCat cat in cats ?? new ItemCat[0])
                {
                    AddRow((int)cat.Cid, cat.Name);
                }
            }

            public void LoadTOPSellerCats(IEnumerable<SellerCat> cats)
            {
                AddRow(0, "全部分类");
                foreach (SellerCat cat in cats ?? new SellerCat[0])
                {
                    AddRow((int)cat.Cid, cat.Name);
                }
            }
        }

        public class TOPItemStatusRow : DataRow
        {
            internal TOPItemStatusRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string value
            {
                get { return (string)this["value"]; }
            }

            public string name
            {
                get { return (string)this["name"]; }
            }
        }

        public class TOPItemStatusDataTable : StaticDataTable<TOPItemStatusRow>
        {
            public TOPItemStatusDataTable() : base("TOPItemStatus")
            {
                // value holds the status code and name holds its display text, in the order
                // AddTOPItemStatusRow passes them.
                Columns.Add("value", typeof(string));
                Columns.Add("name", typeof(string));
            }

            public TOPItemStatusRow AddTOPItemStatusRow(string value, string name)
            {
                return AddRow(value, name);
            }
        }
    }
}
