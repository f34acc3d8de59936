/*
 * Turns order-type, status and reason codes into the Chinese text shown in the UI, and tests
 * whether a string starts with a Chinese character. Each lookup is a plain switch that returns an
 * empty string for any code it does not list.
 */
using System.Text.RegularExpressions;
using FennoNex.Material.DomainModule;
using cn.fennonex.desktop.fenxiao.service.business;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// 转换成文字，供前台显示
    /// </summary>
    public static class TraderfHelper
    {
        /// <summary>
        /// Codes 1 to 4 are mapped; 0, negatives and anything above 4 give an empty string.
        /// </summary>
        public static string GetOrdertypeDescribe(int value)
        {
            string str = "";
            switch (value)
            {
                case 1:
                    str = "授权申请";
                    break;
                case 2:
                    str = "驳回授权申请";
                    break;
                case 3:
                    str = "审核通过";
                    break;
                case 4:
                    str = "审核未通过";
                    break;
            }
            return str;
        }
        /// <summary>
        /// Codes 4 and 5 yield the same text; codes outside 1 to 6 give an empty string.
        /// </summary>
        public static string GetRf_statusDescribe(int value)
        {
            string str = "";
            switch (value)
            {
                case 1:
                    str = "代理中";
                    break;
                case 2:
                    str = "取消";
                    break;
                case 3:
                    str = "失效";
                    break;
                case 4:
                    str = "暂停";
                    break;
                case 5:
                    str = "暂停";
                    break;
                case 6:
                    str = "审核中";
                    break;
            }
            return str;
        }
        public static string GetReasonDescribe(string value)
        {
            string str = "";

            // Matching is exact and case-sensitive, so "price" or null falls through every case
            // and gives an empty string.
            switch (value)
            {
                case "PRICE":
                    str = "价格偏高";
                    break;
                case "DISPLAY":
                    str = "场地有限";
                    break;
                case "FLOW":
                    str = "客流量小";
                    break;
                case "CHANGE":
                    str = "经营项目调整";
                    break;
                case "STOCK":
                    str = "仓库有限";
                    break;
                case "AGE":
                    str = "年龄限制";
                    break;
                case "LINE":
                    str = "人员有限";
                    break;
                case "COMPANY":
                    str = "专卖店偏好";
                    break;
                case "OTHER":
                    str = "其它原因";
                    break;
            }

            return str;
        }

        /// <summary>
        /// 匹配中文
        /// </summary>
        /// <param name="words"></param>
        /// <returns></returns>
        public static bool IsChina(string words)
        {
            // Null or empty input counts as not Chinese.
            if (string.IsNullOrEmpty(words))
                return false;
            // The pattern accepts zero or more characters in U+4E00 to U+9FA5, the basic CJK
            // ideograph range.
            Regex exp = new Regex(@"^[\u4e00-\u9fa5]{0,}$");
            // Only the first character is tested: "中abc" returns true and "a中" returns false.
            if (exp.IsMatch(words[0].ToString()))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


    }


}
