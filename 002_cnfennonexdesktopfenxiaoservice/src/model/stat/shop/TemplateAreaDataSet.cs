/*
 * Builds a typed DataSet of the provinces and cities offered when choosing freight-template areas.
 * The constructor creates both tables and adds them to Tables, then passes the whole set to
 * StaticFieldTable.ApplySchema with the name of an embedded XSD. Neither table declares columns
 * itself, so the columns that the row accessors read by name must come from that schema step. Rows
 * come out typed because each table's NewRowFromBuilder returns its own row class. A city points
 * to its province only by holding that province's ID in ProvinceID.
 */
namespace cn.fennonex.desktop.fenxiao.service.model.stat.shop
{
    using System;
    using System.Data;

    /// <summary>
    /// 运费模板可选的地区数据集：省份与城市，架构见 TemplateAreaDataSet.xsd
    /// </summary>
    public class TemplateAreaDataSet : DataSet
    {
        public TemplateAreaDataSet()
        {
            Tables.Add(Provinces = new ProvincesDataTable());
            Tables.Add(Cities = new CitiesDataTable());
            // Runs after both Add calls, so both tables are in the set when the schema is applied;
            // a table added after this line would miss this step.
            StaticFieldTable.ApplySchema(this, "cn.fennonex.desktop.fenxiao.service.model.stat.shop.TemplateAreaDataSet.xsd");
        }

        /// <summary>省份</summary>
        public ProvincesDataTable Provinces { get; private set; }

        /// <summary>城市</summary>
        public CitiesDataTable Cities { get; private set; }

        public class ProvincesRow : DataRow
        {
            /// <summary>
            /// Internal, so code outside this assembly cannot create rows directly; rows come from
            /// the table's NewRowFromBuilder.
            /// </summary>
            internal ProvincesRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int ID
            {
                // A direct cast: a DBNull in this column throws InvalidCastException instead of
                // giving a default, and the same holds for every accessor in both row types.
                get { return (int)this["ID"]; }
            }

            /// <summary>地区编码</summary>
            public string AreaID
            {
                get { return (string)this["AreaID"]; }
            }

            public string Name
            {
                get { return (string)this["Name"]; }
            }
        }

        public class CitiesRow : DataRow
        {
            internal CitiesRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int ID
            {
                get { return (int)this["ID"]; }
            }

            /// <summary>所属省份的 ID</summary>
            public int ProvinceID
            {
                // Holds the ID of the ProvincesRow this city belongs to; cities are matched to
                // provinces by this value alone.
                get { return (int)this["ProvinceID"]; }
            }

            /// <summary>地区编码</summary>
            public string AreaID
            {
                get { return (string)this["AreaID"]; }
            }

            public string Name
            {
                get { return (string)this["Name"]; }
            }
        }

        /// <summary>
        /// TypedTableBase&lt;ProvincesRow&gt; lets callers enumerate rows as ProvincesRow, which
        /// works only because NewRowFromBuilder below creates that type.
        /// </summary>
        public class ProvincesDataTable : TypedTableBase<ProvincesRow>
        {
            public ProvincesDataTable()
            {
                // Tables can look the table up by this name, e.g. ds.Tables["Provinces"].
                TableName = "Provinces";
            }

            protected override Type GetRowType()
            {
                return typeof(ProvincesRow);
            }

            /// <summary>
            /// DataTable calls this for each new row; returning ProvincesRow is what makes the
            /// typed casts on enumeration succeed.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ProvincesRow(builder);
            }
        }

        /// <summary>
        /// Same pattern as ProvincesDataTable, with the name "Cities" and CitiesRow as the row
        /// type.
        /// </summary>
        public class CitiesDataTable : TypedTableBase<CitiesRow>
        {
            public CitiesDataTable()
            {
                TableName = "Cities";
            }

            protected override Type GetRowType()
            {
                return typeof(CitiesRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new CitiesRow(builder);
            }
        }
    }
}
