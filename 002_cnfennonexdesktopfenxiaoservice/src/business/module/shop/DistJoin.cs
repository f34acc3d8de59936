/*
 * Holds the helpers the distribution search modules share: it turns a list item into the UI detail
 * contract, parses its time text, tests date ranges, turns empty filters into null and pages a
 * list in memory. Callers build details with placeholder counts first and overwrite RecordCount
 * and PageCount once the locally filtered total is known.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.shop
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using cn.fennonex.desktop.fenxiao.service.model.shop;
    using FennoNex.Material.DomainModule.Wares;

    /// <summary>
    /// 分销申请（cn.fennonex.api.distlist 的 DistItem）与界面契约之间的转换
    /// </summary>
    internal static class DistJoin
    {
        /// <summary>
        /// An unparsable apply time becomes DateTime.MinValue, so the item passes Within only when
        /// no lower apply bound is set; an unparsable approve time stays null.
        /// </summary>
        public static DistributionDetailInfo ToDetail(DistItem d, int total, int pageSize)
        {
            return new DistributionDetailInfo
            {
                ID = d.Id,
                WaresId = d.WId,
                WaresName = d.Title,
                SupplierName = d.Supplier,
                DistributorName = d.Distributor,
                Category = d.Cid,
                CategoryII = d.SubClass,
                PurchasePrice = d.InPrice,
                SalePrice = d.OutPrice,
                DistributionStatus = d.Status,
                CreateTime = Time(d.ApplyTime) ?? DateTime.MinValue,
                ApproveTime = Time(d.ApproveTime),
                Remark = d.Remark,
                waresInfo = new WaresInfo { WaresId = d.WId, Title = d.Title, Owner = d.Supplier, InPrice = d.InPrice, OutPrice = d.OutPrice, Category = d.Cid, CategoryOne = d.SubClass },
                RecordCount = total,
                PageCount = Pages(total, pageSize)
            };
        }

        /// <summary>An application as its distributor sees it: once approved, its put-up state (processing until reported).</summary>
        public static DistributionDetailInfo ToPublished(DistItem d)
        {
            // Passing zero counts gives RecordCount 0 and PageCount 1 until the caller overwrites
            // them.
            DistributionDetailInfo detail = ToDetail(d, 0, 0);
            if (d.Status == ApproveStatus.APPROVED_OK)
            {
                detail.DistributionStatus = string.IsNullOrEmpty(d.Publish) ? "processing" : d.Publish;
                detail.Remark = d.PublishRemark;
            }
            return detail;
        }

        public static int Pages(int total, int pageSize)
        {
            // This is ceiling division: 25 items at 10 per page give (25+9)/10 = 3 and zero items
            // give 0; a page size below 1 counts as one page.
            return pageSize < 1 ? 1 : (total + pageSize - 1) / pageSize;
        }

        /// <summary>True when the time lies in [from, to] (to counts its whole day); a missing bound does not limit.</summary>
        public static bool Within(DateTime? time, DateTime? from, DateTime? to)
        {
            if (from == null && to == null)
            {
                return true;
            }
            // A null time fails whenever either bound is set. For example, a from of 09:30 is cut
            // to midnight, so 08:00 that day passes; a to of 15:00 becomes the following midnight,
            // so 23:59 that day passes.
            return time != null && (from == null || time >= from.Value.Date) && (to == null || time < to.Value.Date.AddDays(1));
        }

        public static DateTime? Time(string text)
        {
            DateTime time;
            // Only this exact pattern parses; null, empty or any other format gives null.
            return DateTime.TryParseExact(text, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out time) ? time : (DateTime?)null;
        }

        public static string Blank(string value)
        {
            return string.IsNullOrEmpty(value) ? null : value;
        }

        public static IEnumerable<T> Page<T>(IEnumerable<T> all, int pageNo, int pageSize)
        {
            // Page 3 at 10 per page skips 20 and takes 10; a page number or size below 1 returns
            // the whole list unpaged.
            return pageNo < 1 || pageSize < 1 ? all : all.Skip((pageNo - 1) * pageSize).Take(pageSize);
        }
    }
}
