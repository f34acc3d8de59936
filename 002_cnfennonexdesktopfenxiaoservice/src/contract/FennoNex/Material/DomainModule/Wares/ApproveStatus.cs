/*
 * String codes for review results. Each value equals its constant's name, matched as exact text.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.DomainModule.Wares
{
    /// <summary>分销申请的审核结果</summary>
    public static class ApproveStatus
    {
        public const string APPROVED_OK = "APPROVED_OK";
        public const string APPROVED_ERROR = "APPROVED_ERROR";
        public const string WAITCHECK = "WAITCHECK";
    }
}
