/*
 * Collects six lookup tables for trade screens (trade status, after-sale type, the received-goods
 * and return flags, refund reason, and post way) into one DataSet. The constructor creates each
 * table and adds it to Tables, then calls StaticFieldTable.ApplySchema with the embedded XSD name.
 * Every table derives from StaticFieldTable and differs only in its table name and in a named
 * Add…Row wrapper. Each wrapper forwards id and name to AddStaticFieldRow, so all rows share the
 * StaticFieldRow shape.
 */
namespace cn.fennonex.desktop.fenxiao.service.model.stat.trade
{
    using System.Data;

    /// <summary>
    /// 交易相关的静态字段数据集，架构见 TradeItemInfoDataSet.xsd
    /// </summary>
    public class TradeItemInfoDataSet : DataSet
    {
        public TradeItemInfoDataSet()
        {
            // Each table is created, stored in its read-only property and added to Tables in one
            // expression, so the property and the collection always hold the same instance.
            Tables.Add(TradeStatus = new TradeStatusDataTable());
            Tables.Add(TradeRefuseType = new TradeRefuseTypeDataTable());
            Tables.Add(TradeRefuseRecStatus = new TradeRefuseRecStatusDataTable());
            Tables.Add(TradeRefuseRetStatus = new TradeRefuseRetStatusDataTable());
            Tables.Add(TradeRefuseReason = new TradeRefuseReasonDataTable());
            Tables.Add(PostWay = new PostWayDataTable());
            // Comes after all six Add calls, so every table is in the set when the schema is
            // applied; a table added after this point would not be covered.
            StaticFieldTable.ApplySchema(this, "cn.fennonex.desktop.fenxiao.service.model.stat.trade.TradeItemInfoDataSet.xsd");
        }

        /// <summary>交易状态</summary>
        public TradeStatusDataTable TradeStatus { get; private set; }

        /// <summary>售后类型</summary>
        public TradeRefuseTypeDataTable TradeRefuseType { get; private set; }

        /// <summary>申请退款时是否已收到货</summary>
        public TradeRefuseRecStatusDataTable TradeRefuseRecStatus { get; private set; }

        /// <summary>申请退款时是否退货</summary>
        public TradeRefuseRetStatusDataTable TradeRefuseRetStatus { get; private set; }

        /// <summary>退款原因</summary>
        public TradeRefuseReasonDataTable TradeRefuseReason { get; private set; }

        /// <summary>邮寄方式</summary>
        public PostWayDataTable PostWay { get; private set; }

        /// <summary>
        /// The name passed to the base constructor becomes the TableName and must be unique in this
        /// DataSet, because DataTableCollection.Add throws DuplicateNameException on a repeat.
        /// </summary>
        public class TradeStatusDataTable : StaticFieldTable
        {
            public TradeStatusDataTable() : base("TradeStatus")
            {
            }

            /// <summary>
            /// Forwards to AddStaticFieldRow and returns its row; e.g. AddTradeStatusRow(1, name)
            /// adds one row with id 1. The wrapper adds no duplicate check of its own.
            /// </summary>
            public StaticFieldRow AddTradeStatusRow(int id, string name)
            {
                return AddStaticFieldRow(id, name);
            }
        }

        /// <summary>
        /// Same pattern as TradeStatusDataTable, with the table name TradeRefuseType.
        /// </summary>
        public class TradeRefuseTypeDataTable : StaticFieldTable
        {
            public TradeRefuseTypeDataTable() : base("TradeRefuseType")
            {
            }

            public StaticFieldRow AddTradeRefuseTypeRow(int id, string name)
            {
                return AddStaticFieldRow(id, name);
            }
        }

        /// <summary>
        /// Same pattern, table name TradeRefuseRecStatus.
        /// </summary>
        public class TradeRefuseRecStatusDataTable : StaticFieldTable
        {
            public TradeRefuseRecStatusDataTable() : base("TradeRefuseRecStatus")
            {
            }

            public StaticFieldRow AddTradeRefuseRecStatusRow(int id, string name)
            {
                return AddStaticFieldRow(id, name);
            }
        }

        /// <summary>
        /// Same pattern, table name TradeRefuseRetStatus.
        /// </summary>
        public class TradeRefuseRetStatusDataTable : StaticFieldTable
        {
            public TradeRefuseRetStatusDataTable() : base("TradeRefuseRetStatus")
            {
            }

            public StaticFieldRow AddTradeRefuseRetStatusRow(int id, string name)
            {
                return AddStaticFieldRow(id, name);
            }
        }

        /// <summary>
        /// Same pattern, table name TradeRefuseReason.
        /// </summary>
        public class TradeRefuseReasonDataTable : StaticFieldTable
        {
            public TradeRefuseReasonDataTable() : base("TradeRefuseReason")
            {
            }

            public StaticFieldRow AddTradeRefuseReasonRow(int id, string name)
            {
                return AddStaticFieldRow(id, name);
            }
        }

        /// <summary>
        /// Same pattern, table name PostWay.
        /// </summary>
        public class PostWayDataTable : StaticFieldTable
        {
            public PostWayDataTable() : base("PostWay")
            {
            }

            public StaticFieldRow AddPostWayRow(int id, string name)
            {
                return AddStaticFieldRow(id, name);
            }
        }
    }
}
