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
            Tables.Add(TradeStatus = new TradeStatusDataTable());
            StaticFieldTable.ApplySchema(this, "cn.fennonex.desktop.fenxiao.service.model.stat.trade.TradeItemInfoDataSet.xsd");
        }

        /// <summary>交易状态</summary>
        public TradeStatusDataTable TradeStatus { get; private set; }

        public class TradeStatusDataTable : StaticFieldTable
        {
            public TradeStatusDataTable() : base("TradeStatus")
            {
            }

            public StaticFieldRow AddTradeStatusRow(int id, string name)
            {
                return AddStaticFieldRow(id, name);
            }
        }
    }
}
