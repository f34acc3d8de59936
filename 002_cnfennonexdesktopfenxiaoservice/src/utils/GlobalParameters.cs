/*
 * Holds the app key and secret constants and exposes service addresses looked up in
 * BusinessEngine.Default's configuration on every access. Nothing is cached, so a changed setting
 * shows up on the next read.
 */
namespace cn.fennonex.desktop.fenxiao.service.utils
{
    public static class GlobalParameters
    {
        internal const string MIREVO_TAOBAO_APPSECRET = "YOUR_APP_SECRET";
        internal const string MIREVO_TAOBAO_APPKEY = "YOUR_APP_KEY";

        // The Taobao addresses are settings (SERVICEURL of the program's IConfigUtils), which point
        // at this machine; {0} is the app key.
        public static string TAOBAO_API_URL { get { return business.BusinessEngine.Default.CurrentConfig.SERVICEURL("TAOBAO_API_URL"); } }
        /// <summary>
        /// string.Format throws if the setting is null or contains braces that are not valid
        /// placeholders.
        /// </summary>
        public static string TAOBAO_GETSESSION_URL { get { return string.Format(business.BusinessEngine.Default.CurrentConfig.SERVICEURL("TAOBAO_GETSESSION_URL"), MIREVO_TAOBAO_APPKEY); } }
        public static string TAOBAO_LOGOUT_URL { get { return business.BusinessEngine.Default.CurrentConfig.SERVICEURL("TAOBAO_LOGOUT_URL"); } }
        public static string TAOBAO_FALLBACK_URL_HEAD { get { return string.Format(business.BusinessEngine.Default.CurrentConfig.SERVICEURL("TAOBAO_FALLBACK_URL_HEAD"), MIREVO_TAOBAO_APPKEY); } }
    }
}
