/*
 * Supplies the fixed list of carriers offered when shipping, and checks a waybill number against
 * its carrier's pattern. Both helpers are static and keep no state.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace FennoNex.Common.Util
{
    /// <summary>
    /// 物流公司
    /// </summary>
    public class CompanyInfo
    {
        public string CompanyCode { get; set; }
        public string CompanyName { get; set; }
    }

    /// <summary>
    /// 发货可选的物流公司与运单号的检查
    /// </summary>
    public static class LogisticsHelper
    {
        /// <summary>“其他”：物流公司另行填写</summary>
        public const string OTHER = "其他";

        /// <summary>
        /// Builds a new list on each call, so callers may change it freely. The last entry uses
        /// OTHER as both its code and its name.
        /// </summary>
        public static List<CompanyInfo> GetCompanyInfoList()
        {
            return new List<CompanyInfo>
            {
                new CompanyInfo { CompanyCode = "SF", CompanyName = "顺丰速运" },
                new CompanyInfo { CompanyCode = "EMS", CompanyName = "EMS" },
                new CompanyInfo { CompanyCode = "STO", CompanyName = "申通快递" },
                new CompanyInfo { CompanyCode = "YTO", CompanyName = "圆通速递" },
                new CompanyInfo { CompanyCode = "ZTO", CompanyName = "中通快递" },
                new CompanyInfo { CompanyCode = "YUNDA", CompanyName = "韵达快递" },
                new CompanyInfo { CompanyCode = OTHER, CompanyName = OTHER }
            };
        }

        /// <summary>
        /// 运单号是否像该物流公司的单号：顺丰 12 位数字，EMS 两个字母、9 位数字、两个字母，其他公司
        /// 10 到 20 位数字或字母
        /// </summary>
        public static bool ValidateMailNo(string companyCode, string mailNo)
        {
            // Null or empty numbers fail before any pattern is tried.
            if (string.IsNullOrEmpty(mailNo))
            {
                return false;
            }
            // Codes other than SF and EMS fall to the default pattern, and so do OTHER, YTO and a
            // null code.
            switch (companyCode)
            {
                case "SF":
                    // Exactly twelve digits: 123456789012 passes, while 12345678901 fails.
                    return Regex.IsMatch(mailNo, "^[0-9]{12}$");
                case "EMS":
                    // For example, AB123456789CN passes; lowercase letters are accepted as well.
                    return Regex.IsMatch(mailNo, "^[A-Za-z]{2}[0-9]{9}[A-Za-z]{2}$");
                default:
                    // For example, YT1234567890 (12 characters) passes, while a 9-character or a
                    // 21-character value fails.
                    return Regex.IsMatch(mailNo, "^[A-Za-z0-9]{10,20}$");
            }
        }
    }
}
