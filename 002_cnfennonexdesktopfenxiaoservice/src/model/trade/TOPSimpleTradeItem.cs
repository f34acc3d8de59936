namespace cn.fennonex.desktop.fenxiao.service.model.trade
{
    /// <summary>
    /// 从淘宝取得、待在平台上下单或发货的一笔淘宝订单的简要信息
    /// </summary>
    public class TOPSimpleTradeItem
    {
    }
}
