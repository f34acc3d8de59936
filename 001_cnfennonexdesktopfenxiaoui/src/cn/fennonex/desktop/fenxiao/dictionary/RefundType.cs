/*
 * Refund kinds stored in RefundInfo.RefundType: 1 means refund only, 2 means return the goods and
 * refund.
 */
namespace cn.fennonex.desktop.fenxiao.dictionary
{
    /// <summary>
    /// 退款类型（RefundInfo.RefundType）
    /// </summary>
    public enum RefundType
    {
        仅退款 = 1,
        退货退款 = 2
    }
}
