/*
 * Event arguments that carry a single WaresSummaryInfo, fixed when constructed because the
 * property's setter is private.
 */
using System;

using FennoNex.Material.DomainModule.Wares;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    public class ShopItemNavigateEventArgs : EventArgs
    {
        // 构造函数
        public ShopItemNavigateEventArgs(WaresSummaryInfo shopItem)
            : base()
        {
            ShopItem = shopItem;
        }

        public WaresSummaryInfo ShopItem
        {
            get;
            private set;
        }
    }
}
