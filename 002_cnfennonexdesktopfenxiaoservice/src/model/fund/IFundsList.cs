/*
 * Describes a funds statement: its date range, a download link and its records in an observable
 * collection.
 */
namespace cn.fennonex.desktop.fenxiao.service.model.fund
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// 资金交易列表
    /// </summary>
    public interface IFundsList
    {
        DateTime StartDate { get; set; }

        DateTime EndDate { get; set; }

        string DownloadUrl { get; set; }

        ObservableCollection<FundListItem> FundsList { get; set; }
    }
}
