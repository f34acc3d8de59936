/*
 * Operation codes 1 through 7 for managing wares: listing, delisting, examination, deletion and
 * three distribution-application modes.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Common.FennoNexEnum
{
    /// <summary>管理商品的操作</summary>
    public enum WaresManageType
    {
        UpPost = 1,
        DownPost = 2,
        Examine = 3,
        Delete = 4,
        SetAutoApplyForDistribution = 5,
        SetManualApplyForDistribution = 6,
        SetanNonApplyForDistribution = 7,
    }
}
