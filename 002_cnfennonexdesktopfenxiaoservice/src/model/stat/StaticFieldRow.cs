/*
 * Row and table pair for plain ID and Name lookups. The table adds no columns itself, so both come
 * from an applied schema in the ID, Name order that AddStaticFieldRow passes. The getters cast
 * stored values directly, so an empty cell throws on read.
 */
namespace cn.fennonex.desktop.fenxiao.service.model.stat
{
    using System.Data;

    /// <summary>
    /// 静态字段的一行：编号与名称
    /// </summary>
    public class StaticFieldRow : DataRow
    {
        protected internal StaticFieldRow(DataRowBuilder builder) : base(builder)
        {
        }

        public int ID
        {
            get { return (int)this["ID"]; }
        }

        public string Name
        {
            get { return (string)this["Name"]; }
        }
    }

    /// <summary>
    /// 只有编号与名称两列的静态字段表
    /// </summary>
    public class StaticFieldTable : StaticDataTable<StaticFieldRow>
    {
        public StaticFieldTable(string tableName) : base(tableName)
        {
        }

        public StaticFieldRow AddStaticFieldRow(int id, string name)
        {
            return AddRow(id, name);
        }
    }
}
