/*
 * Carries one SKU row: a SKU ID with its purchase price (a double) and stock count, plus three
 * groups that each hold a property ID, value ID, property name and value text.
 */
namespace cn.fennonex.desktop.fenxiao.service.model.stat.shop
{
    /// <summary>
    /// 一个 SKU 行：至多三个销售属性的 属性编号:值编号:属性名:值，及其进价与库存
    /// </summary>
    public class ShopItemSelectedSalePropValueModel
    {
        public string SkuId { get; set; }

        public double InPrice { get; set; }

        public int Num { get; set; }

        /// <summary>
        /// The One, Two and Three groups share this four-field layout; fields of a group that is
        /// never assigned keep their default of null.
        /// </summary>
        public string PidOne { get; set; }

        public string VidOne { get; set; }

        public string PNameOne { get; set; }

        public string SalePropOne { get; set; }

        public string PidTwo { get; set; }

        public string VidTwo { get; set; }

        public string PNameTwo { get; set; }

        public string SalePropTwo { get; set; }

        public string PidThree { get; set; }

        public string VidThree { get; set; }

        public string PNameThree { get; set; }

        public string SalePropThree { get; set; }
    }
}
