/*
 * Lets a DataTable build rows of a chosen DataRow subclass and be enumerated as that type.
 * GetRowType and NewRowFromBuilder tell the DataTable machinery which row class to create, and
 * AddRow fills a new row by column position. ApplySchema copies columns, primary keys and
 * relations from an embedded .xsd onto a data set. It needs every table named in the schema to be
 * in the target already, because it looks each one up by name.
 */
namespace cn.fennonex.desktop.fenxiao.service.model.stat
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// 静态字段的强类型数据表：行的类型为 TRow，列来自数据集的架构文件 (.xsd)
    /// </summary>
    public class StaticDataTable<TRow> : DataTable, IEnumerable<TRow> where TRow : DataRow
    {
        public StaticDataTable(string tableName) : base(tableName)
        {
        }

        protected override Type GetRowType()
        {
            return typeof(TRow);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            // DataTable calls this for every new row; the row constructors are internal or
            // protected internal, so the search includes non-public constructors and passes the
            // builder as the only argument.
            return (TRow)Activator.CreateInstance(typeof(TRow), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new object[] { builder }, null);
        }

        /// <summary>
        /// 按架构中列的顺序加入一行
        /// </summary>
        protected TRow AddRow(params object[] values)
        {
            TRow row = (TRow)NewRow();
            // ItemArray fills columns by position, so values must follow column order, and more
            // values than columns are rejected.
            row.ItemArray = values;
            Rows.Add(row);
            return row;
        }

        public IEnumerator<TRow> GetEnumerator()
        {
            return Rows.Cast<TRow>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// 把嵌入的架构文件中的列、主键与关系应用到数据集中同名的表上
        /// </summary>
        public static void ApplySchema(DataSet target, string schemaResource)
        {
            DataSet schema = new DataSet();
            using (var stream = typeof(StaticFieldsFactory).Assembly.GetManifestResourceStream(schemaResource))
            {
                schema.ReadXmlSchema(stream);
            }
            target.DataSetName = schema.DataSetName;
            foreach (DataTable source in schema.Tables)
            {
                DataTable table = target.Tables[source.TableName];
                foreach (DataColumn column in source.Columns)
                {
                    // Columns a table already defines, such as those added in its constructor, are
                    // kept and never added twice.
                    if (!table.Columns.Contains(column.ColumnName))
                    {
                        table.Columns.Add(column.ColumnName, column.DataType);
                    }
                }
                // Keys are rebuilt on the target's own columns, matched by name, because schema
                // columns belong to another table.
                table.PrimaryKey = source.PrimaryKey.Select(c => table.Columns[c.ColumnName]).ToArray();
            }
            foreach (DataRelation relation in schema.Relations)
            {
                target.Relations.Add(relation.RelationName,
                    relation.ParentColumns.Select(c => target.Tables[c.Table.TableName].Columns[c.ColumnName]).ToArray(),
                    relation.ChildColumns.Select(c => target.Tables[c.Table.TableName].Columns[c.ColumnName]).ToArray());
            }
        }
    }
}
