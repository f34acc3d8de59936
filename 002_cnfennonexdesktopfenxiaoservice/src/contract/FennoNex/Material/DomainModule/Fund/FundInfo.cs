using cn.fennonex.desktop.fenxiao.service.model.fund;

namespace FennoNex.Material.DomainModule.Fund
{
    /// <summary>
    /// 资金明细中的一笔款项，带所查范围内的总笔数
    /// </summary>
    public class FundInfo : FundListItem
    {
        /// <summary>所查类型与日期范围内的总笔数（每行相同）</summary>
        public int RecordCount { get; set; }
    }
}
