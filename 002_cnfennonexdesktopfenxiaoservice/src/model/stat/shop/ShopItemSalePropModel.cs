/*
 * Plain data holder pairing a category number (TOPClassID) with three property slots, each an ID
 * and a display name; by the class summary, an empty ID marks an unused slot.
 */
namespace cn.fennonex.desktop.fenxiao.service.model.stat.shop
{
    /// <summary>
    /// 一个类目（TOPClassID）的销售属性：至多三个属性（颜色、尺码等）的编号与名称，空编号表示没有该属性
    /// </summary>
    public class ShopItemSalePropModel
    {
        public int TOPClassID { get; set; }

        /// <summary>
        /// The One, Two and Three slots repeat the same ID-plus-name pair, so code reading them
        /// must check each ID before using its name.
        /// </summary>
        public string PropOneID { get; set; }

        public string PropOneName { get; set; }

        public string PropTwoID { get; set; }

        public string PropTwoName { get; set; }

        public string PropThreeID { get; set; }

        public string PropThreeName { get; set; }
    }
}
