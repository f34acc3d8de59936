namespace cn.fennonex.desktop.fenxiao.service.business.module.trade
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using cn.fennonex.desktop.fenxiao.service.model.stat;
    using cn.fennonex.desktop.fenxiao.service.model.trade;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;
    using FennoNex.Material.DomainModule.Order;

    /// <summary>
    /// What the trade modules share where they meet the screens' contracts (FennoNex.Material...Order):
    /// the platform's trade fields turned into OrderInfo, and the platform's times.
    /// </summary>
    internal static class TradeContractJoin
    {
        /// <summary>
        /// A contract text that the request sends only when it holds something: an empty text
        /// becomes null, which an AllowNull parameter sends empty and leaves out of its checks.
        /// </summary>
        public static string Text(string value)
        {
            return string.IsNullOrEmpty(value) ? null : value;
        }

        /// <summary>
        /// The platform's times: yyyy-MM-dd HH:mm:ss, or a number yyyyMMddHHmmss (0 when not yet).
        /// </summary>
        public static DateTime Time(string value)
        {
            DateTime time;
            if (DateTime.TryParseExact(value, new[] { "yyyy-MM-dd HH:mm:ss", "yyyyMMddHHmmss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
            {
                return time;
            }
            return DateTime.MinValue;
        }

        private static string StatusName(int status)
        {
            StaticFieldRow row = StaticFieldsFactory.TradeItemInfoInstance.TradeStatus.FirstOrDefault(r => r.ID == status);
            return row == null ? string.Empty : row.Name;
        }

        /// <summary>One row of a trade search.</summary>
        public static OrderInfo ToOrderInfo(TradeInfoItem item)
        {
            return new OrderInfo
            {
                OrderId = item.Orderid.ToString(),
                Tid = item.Tid,
                Waresid = item.Waresid,
                WaresTitle = item.Title,
                WaresImageUrl = item.Image,
                PropNames = string.Empty,
                Inprice = item.Inprice,
                Num = item.Num,
                TotalPrice = item.Total,
                Seller = item.Seller,
                Buyer = item.Buyer,
                OrderStatus = item.Status,
                OrderStatusName = StatusName(item.Status),
                RefundStatus = item.Rfstatus,
                AddTime = Time(item.Dgtime),
                Consignee = item.ReceiverName,
                Address = item.ReceiverAddress,
                Telphone = item.ReceiverMobile,
                Province = item.ReceiverState,
                City = item.ReceiverCity,
                PostId = item.Outsid,
                PostCompany = item.CompanyCode,
                Remark = item.Memo,
                SellerInfo = new SellerInfo()
            };
        }

        /// <summary>The details of one trade.</summary>
        public static OrderInfo ToOrderInfo(TradegetResponse response)
        {
            return new OrderInfo
            {
                OrderId = response.Orderid.ToString(),
                Tid = response.Tid,
                Waresid = response.Waresid,
                WaresTitle = response.Title,
                WaresImageUrl = response.Image,
                PropNames = string.Empty,
                Inprice = response.Inprice,
                Num = response.Num,
                TotalPrice = response.Total,
                Seller = response.SellerName,
                Buyer = response.BuyerName,
                OrderStatus = response.TradeStatus,
                OrderStatusName = StatusName(response.TradeStatus),
                RefundStatus = response.Rfstatus,
                AddTime = Time(response.Dgtime.ToString(CultureInfo.InvariantCulture)),
                Consignee = response.ReceiverName,
                Address = response.ReceiverAddress,
                Telphone = response.ReceiverMobile,
                Province = response.ReceiverState,
                City = response.ReceiverCity,
                PostId = response.Outsid,
                PostCompany = response.CompanyCode,
                Remark = response.Memo,
                SellerInfo = new SellerInfo()
            };
        }

        /// <summary>
        /// The error path of a trade module: the status text and code as the siblings report
        /// them, and the same text under each key the screens' handlers read it from.
        /// </summary>
        public static void AddError(IDictionary<string, object> results, string description, object statusCode, params string[] keys)
        {
            results["statusinfo"] = description;
            results["status"] = statusCode;
            foreach (string key in keys)
            {
                results[key] = description;
            }
        }
    }
}
