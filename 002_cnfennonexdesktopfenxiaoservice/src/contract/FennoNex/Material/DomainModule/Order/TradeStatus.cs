/*
 * Numeric codes for order and refund status, plus two yes-or-no codes used when applying for a
 * refund. 0 is defined in none of the three enums. TradeRefundSending shares the value 1 with
 * WAIT_BUYER_PAY, so converting 1 back to a name may yield either.
 */
namespace FennoNex.Material.DomainModule.Order
{
    /// <summary>
    /// 交易状态（OrderInfo.OrderStatus）与退款状态（OrderInfo.RefundStatus）的值，与平台的编号相同
    /// </summary>
    public enum TradeStatus
    {
        /// <summary>买家已付款，等卖家发货</summary>
        WAIT_BUYER_PAY = 1,
        /// <summary>卖家已发货，等买家确认收货</summary>
        WAIT_SELLER_SEND_GOODS = 2,
        /// <summary>退款申请中（RefundStatus）</summary>
        TradeRefundSending = 1
    }

    /// <summary>
    /// 申请退款时买家是否已收到货（TradeItemInfoDataSet.TradeRefuseRecStatus 的编号）
    /// </summary>
    public enum TradeRefuseRecStatusType
    {
        TRADE_REFUSE_REC_NO = 1,
        TRADE_REFUSE_REC_YES = 2
    }

    /// <summary>
    /// 申请退款时是否退货（TradeItemInfoDataSet.TradeRefuseRetStatus 的编号）
    /// </summary>
    public enum TradeRefusesStatusType
    {
        TRADE_REFUSESSTATUS_NO = 1,
        TRADE_REFUSESSTATUS_YES = 2
    }
}
