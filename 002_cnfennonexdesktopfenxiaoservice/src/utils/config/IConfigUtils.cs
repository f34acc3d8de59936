namespace cn.fennonex.desktop.fenxiao.service.utils.config
{
    using configuration = System.Configuration;

    /// <summary>
    /// 取得配置文件信息查询工具类
    /// </summary>
    public interface IConfigUtils
    {
        /// <summary>
        /// Read-only settings.
        /// </summary>
        string BASEURL { get; }

        string MONEYFORMAT { get; }

        string VERSION { get; }

        /// <summary>
        /// Saved login preferences, which can be written back.
        /// </summary>
        bool SAVEPASSWORD { get; set; }

        string ACCOUNT { get; set; }

        string PASSWORD { get; set; }

        bool AUTOLOGON { get; set; }

        /// <summary>
        /// Edition chosen at the last logon ("GH" or "FX"; empty before the first choice).
        /// </summary>
        string LOGONSTATUS { get; set; }

        /// <summary>
        /// Interval of the automatic handling of Taobao orders (App.config "minutes,seconds").
        /// </summary>
        System.TimeSpan AUTOHANDLEORDERS { get; }

        /// <summary>
        /// Looks up a service address by key.
        /// </summary>
        string SERVICEURL(string key);
    }
}
