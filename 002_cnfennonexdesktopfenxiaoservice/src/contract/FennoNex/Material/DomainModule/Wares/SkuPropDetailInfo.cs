/*
 * One sale property value split into parts. For the pair 10:20, Pid is "10" and Vid is "20", with
 * PName and VName as text.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.DomainModule.Wares
{
    /// <summary>SKU 的一个销售属性值：属性编号、值编号、属性名与值</summary>
    public class SkuPropDetailInfo
    {
        public string Pid { get; set; }
        public string Vid { get; set; }
        public string PName { get; set; }
        public string VName { get; set; }
    }
}
