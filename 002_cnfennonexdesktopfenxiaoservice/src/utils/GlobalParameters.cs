namespace cn.fennonex.desktop.fenxiao.service.utils
{
    public static class GlobalParameters
    {
        internal const string MIREVO_TAOBAO_APPSECRET = "YOUR_APP_SECRET";
        internal const string MIREVO_TAOBAO_APPKEY = "YOUR_APP_KEY";

        public static readonly string TAOBAO_GETSESSION_URL = string.Format("http://container.api.taobao.com/container?appkey={0}&encode=utf-8", MIREVO_TAOBAO_APPKEY);
        /// <summary>The open platform's API address: on the server that BASEURL names (this machine).</summary>
        public static string TAOBAO_API_URL { get { return business.BusinessEngine.Default.CurrentConfig.BASEURL + "/router/rest"; } }
        public static readonly string TAOBAO_FALLBACK_URL_HEAD = string.Format("http://portal.example/member/getret.aspx?top_appkey={0}", MIREVO_TAOBAO_APPKEY);
    }
}
