/*
 * Plain data for one recommended brand; Mtype is an int category code.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.DomainModule.Wares
{
    /// <summary>推荐品牌：品牌（公司）名、所有者用户名、图片与所属推荐类别</summary>
    public class BrandRecommandInfo
    {
        public string Company { get; set; }
        public string UserName { get; set; }
        public string ImageUrl { get; set; }
        public int Mtype { get; set; }
    }
}
