/*
 * Holds one selectable value of a sale property: PID and PName identify the property, VID and Name
 * the value, and IsSelected records the tick in the list.
 */
namespace cn.fennonex.desktop.fenxiao.service.model.stat.shop
{
    /// <summary>
    /// 销售属性（PID，名称 PName）的一个可选值（VID），IsSelected 为界面上的勾选状态
    /// </summary>
    public class ShopItemSalePropValueModel
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string PID { get; set; }

        public string PName { get; set; }

        public string VID { get; set; }

        public bool IsSelected { get; set; }
    }
}
