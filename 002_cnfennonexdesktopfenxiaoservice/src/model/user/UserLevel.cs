/*
 * Bit flags for user levels; each member is a distinct power of two, so levels combine with
 * bitwise OR.
 */
namespace cn.fennonex.desktop.fenxiao.service.model.user
{
    using System;

    /// <summary>
    /// 用户级别
    /// </summary>
    [Flags]
    public enum UserLevel
    {
        NORMAL = 1,

        LOGON = 2,

        TRIAL = 4,

        SALE = 8,

        SUPPLY = 16,

        TAOBAO = 32,

        PAIPAI = 64,

        SIGN = 128,

        JYT = 256
    }
}
