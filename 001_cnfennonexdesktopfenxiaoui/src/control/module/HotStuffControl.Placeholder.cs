using System.Windows.Controls;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// Placeholder that lets BusinessModuleButton, which resets a HotStuffControl screen before
    /// activating it, compile while that screen (ShopSearchHotStuffControl.xaml, issue 7 shop screens)
    /// is out of the build; no menu entry holds one yet. This file goes when that screen joins: its
    /// ResetModule then clashes with this one.
    /// </summary>
    public partial class HotStuffControl : UserControl
    {
        public void ResetModule()
        {
        }
    }
}
