/*
 * Adds a WPF window ShowDialog overload that sets owner, topmost and taskbar visibility, then
 * opens the window modally and returns its dialog result.
 */
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Windows;


namespace cn.fennonex.desktop.fenxiao
{
    /// <summary>
    /// 窗体扩展
    /// </summary>
    static class StudioExtension
    {
        /// <summary>
        /// 对话框扩展
        /// </summary>
        /// <param name="obj">窗体</param>
        /// <param name="owner">拥有者</param>
        /// <param name="topMost">是否顶层窗体</param>
        /// <param name="showInTaskBar">是否在任务栏上显示</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool? ShowDialog(this Window obj, Window owner,bool topMost = false,bool showInTaskBar = false)
        {
            obj.Owner = owner;
            obj.Topmost = topMost;
            obj.ShowInTaskbar = showInTaskBar;
            // Blocks until the window closes. With the defaults, the dialog is not topmost and is
            // hidden from the taskbar.
            return obj.ShowDialog();
        }
    }
}
