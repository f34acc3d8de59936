/*
 * Holds process-wide shared state for trade handling: observable collections of TOPSimpleTradeItem
 * for binding, lists of tid strings already handled or failed for add and send, and the md5pwd
 * string. The static constructor sets every field to an empty collection or string before first
 * use.
 */
using cn.fennonex.desktop.fenxiao.service.model.trade;
using System.Collections.ObjectModel;
using System.Collections.Generic;
namespace cn.fennonex.desktop.fenxiao.common
{
	public class ModelContainer
	{
		public static ObservableCollection<TOPSimpleTradeItem> traditems;
		public static ObservableCollection<TOPSimpleTradeItem> autoRefreshTradItems;
		public static List<string> haveHandledAddTids;
		public static List<string> haveHandledSendTids;
		public static List<string> addFailedTrade;
		public static List<string> sendFailedTrade;
		public static string md5pwd;

		static ModelContainer()
		{
			ModelContainer.traditems = new ObservableCollection<TOPSimpleTradeItem>();
			ModelContainer.autoRefreshTradItems = new ObservableCollection<TOPSimpleTradeItem>();
			ModelContainer.haveHandledAddTids = new List<string>();
			ModelContainer.haveHandledSendTids = new List<string>();
			ModelContainer.addFailedTrade = new List<string>();
			ModelContainer.sendFailedTrade = new List<string>();
			ModelContainer.md5pwd = string.Empty;
		}
	}
}
