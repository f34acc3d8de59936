/*
 * Numeric codes Down 0 and Up 1 for whether a ware is listed.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Common.FennoNexEnum
{
    /// <summary>商品上下架状态</summary>
    public enum ShelvesStatus
    {
        Down = 0,
        Up = 1,
    }
}
