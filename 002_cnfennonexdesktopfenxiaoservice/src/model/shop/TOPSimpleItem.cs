/*
 * Holds one marketplace item as a selectable import row; the constructor sets every property from
 * its arguments and keeps Price as text.
 */
namespace cn.fennonex.desktop.fenxiao.service.model.shop
{
    /// <summary>
    /// 淘宝店铺中的一件宝贝（导入淘宝宝贝的列表中的一行）
    /// </summary>
    public class TOPSimpleItem
    {
        public TOPSimpleItem(bool isSelected, long numIid, string title, string price, long postageId)
        {
            IsSelected = isSelected;
            NumIid = numIid;
            Title = title;
            Price = price;
            PostageId = postageId;
            // Each new row starts white; BackColor stays settable, so a row can be recoloured
            // later.
            BackColor = "#FFFFFF";
        }

        /// <summary>是否选中导入</summary>
        public bool IsSelected { get; set; }

        /// <summary>淘宝商品编号</summary>
        public long NumIid { get; set; }

        public string Title { get; set; }

        public string Price { get; set; }

        /// <summary>运费模板编号（0 为无）</summary>
        public long PostageId { get; set; }

        /// <summary>行背景色</summary>
        public string BackColor { get; set; }
    }
}
