/*
 * One recommended ware with image and both prices; Mtype is an int recommendation category.
 */
using System;
using System.Collections.Generic;

namespace FennoNex.Material.DomainModule.Wares
{
    /// <summary>推荐商品：Mtype 为所属类别</summary>
    public class WaresRecommandInfo
    {
        public string WaresId { get; set; }
        public string Title { get; set; }
        public string ImageUrl { get; set; }
        public decimal InPrice { get; set; }
        public decimal OutPrice { get; set; }
        public int Mtype { get; set; }
    }
}
