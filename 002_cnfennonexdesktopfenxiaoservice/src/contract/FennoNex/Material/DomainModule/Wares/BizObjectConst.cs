/*
 * Text codes for an upload outcome; the values are the lowercase strings "success" and "failure".
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.DomainModule.Wares
{
    /// <summary>分销商品上传到网店的结果</summary>
    public static class BizObjectConst
    {
        public const string DISTRIBUTION_STATUS_Normal = "success";
        public const string DISTRIBUTION_STATUS_Exception = "failure";
    }
}
