/*
 * Lists three version tags numbered 0 to 2, each with a Description attribute for display text.
 */
using System.ComponentModel;

namespace cn.fennonex.desktop.fenxiao.common
{
    public enum VersionTag
    {
        /// <summary>
        /// Being 0, GH is also the value of an unassigned or default VersionTag.
        /// </summary>
        [Description("供货版")]
        GH = 0,
        /// <summary>
        /// 分销版
        /// </summary>
        [Description("分销版")]
        FX = 1,
        /// <summary>
        /// 体验版
        /// </summary>
        [Description("体验版")]
        TY = 2,
    }
}
