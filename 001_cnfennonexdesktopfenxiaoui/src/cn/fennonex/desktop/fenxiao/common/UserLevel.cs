/*
 * Lists three user levels, numbered 1 to 3, each with a Description attribute for display text.
 */
using System.ComponentModel;
namespace cn.fennonex.desktop.fenxiao.common
{
    public enum UserLevel
    {
        [Description("体验版")]
        TYB = 1,

        [Description("分销商")]
        FXS = 2,

        [Description("供货商")]
        GHS = 3
    }
}
