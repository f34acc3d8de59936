/*
 * Supplies application settings from two sources: fixed values from the embedded resources (base
 * URL, update URL, version, money format, service URLs) and user-editable values kept in the
 * executable's appSettings configuration file. The Default singleton opens that configuration
 * once, and every setter removes and re-adds its key, saves the modified sections, then refreshes
 * the appSettings section. The refresh lets getters that read through
 * ConfigurationManager.AppSettings see the new value at once. The password is kept encrypted with
 * DPAPI for the current Windows user and Base64-encoded, and turning SAVEPASSWORD off also clears
 * that password and disables automatic logon.
 */
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.Properties;
using cn.fennonex.desktop.fenxiao.service.utils.config;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Configuration;
using System.Security.Cryptography;

namespace cn.fennonex.desktop.fenxiao
{
    class DefaultConfigUtils:IConfigUtils
    {
        /// <summary>
        /// Created lazily on the first read of Default; the constructor is private, so Default is
        /// the only way to obtain an instance.
        /// </summary>
        protected static DefaultConfigUtils _Default = null;
        public static DefaultConfigUtils Default
        {
            get {
                if (_Default == null)
                {
                    _Default = new DefaultConfigUtils();
                }
                return _Default;
            }
        }
        protected Configuration currentExecConfiguration = null;
        private DefaultConfigUtils()
        {
            // ConfigurationUserLevel.None opens the application's own .exe.config rather than a
            // per-user file, and every setter below writes to it.
            this.currentExecConfiguration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        }
        public string BASEURL
        {
            get
            {
                return cn.fennonex.desktop.fenxiao.Properties.Resources.BASEURL;
            }
        }

        public string UPDATE_CONFIG_URL
        {
            get
            {
                return cn.fennonex.desktop.fenxiao.Properties.Resources.UPDATE_CONFIG_URL;
            }
        }

        /// <summary>
        /// 当前应用程序的版本号.
        /// </summary>
        public string VERSION
        {
            get {
                return cn.fennonex.desktop.fenxiao.Properties.Resources.VERSION;
            }
        }
        public bool SAVEPASSWORD
        {
            get {
                // A missing key reads as false; a present value must parse as a bool ("True" or
                // "False", any case) or bool.Parse throws.
                if (this.currentExecConfiguration.AppSettings.Settings.AllKeys.Contains("SAVEPASSWORD")) 
                    return bool.Parse(this.currentExecConfiguration.AppSettings.Settings["SAVEPASSWORD"].Value); 
                else
                    return false;
            }
            set {
                // Removing before adding replaces the entry whether or not it already exists.
                currentExecConfiguration.AppSettings.Settings.Remove("SAVEPASSWORD");
                currentExecConfiguration.AppSettings.Settings.Add("SAVEPASSWORD", value.ToString());
                currentExecConfiguration.Save(ConfigurationSaveMode.Modified);
                // Without this refresh, reads through ConfigurationManager.AppSettings, as in
                // AUTOLOGON and PASSWORD, could return the cached value from before the save.
                ConfigurationManager.RefreshSection("appSettings");
                // Disabling password saving writes an empty password and sets AUTOLOGON to false,
                // and each of these setters saves the file again.
                if (!value) 
                {
                    this.PASSWORD = string.Empty;
                    this.AUTOLOGON = false;
                }
            }
        }

        public string ACCOUNT
        {
            get
            {
                // Requires an ACCOUNT entry in appSettings.
                return this.currentExecConfiguration.AppSettings.Settings["ACCOUNT"].Value;
            }
            set
            {
                currentExecConfiguration.AppSettings.Settings.Remove("ACCOUNT");
                currentExecConfiguration.AppSettings.Settings.Add("ACCOUNT", value.ToString());
                currentExecConfiguration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
        }

        public string PASSWORD
        {
            get
            {
                return UnprotectValue(ConfigurationManager.AppSettings["PASSWORD"]);
            }
            set
            {
                currentExecConfiguration.AppSettings.Settings.Remove("PASSWORD");
                // The stored text is the Base64 form of the DPAPI-encrypted UTF-8 bytes, so only
                // the same Windows user can read it back.
                currentExecConfiguration.AppSettings.Settings.Add("PASSWORD", ProtectValue(value.ToString()));
                currentExecConfiguration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
        }

        private static string ProtectValue(string value)
        {
            // Null or empty input is returned unchanged, so an empty password is written as an
            // empty string, not as ciphertext.
            if (string.IsNullOrEmpty(value))
                return value;
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        private static string UnprotectValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            // Reverses ProtectValue; text that is not valid Base64 or cannot be decrypted for this
            // user is returned exactly as stored.
            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException)
            {
                return value;
            }
            catch (CryptographicException)
            {
                return value;
            }
        }
        public bool AUTOLOGON
        {
            get
            {
                // A missing key reads as false, the same as in SAVEPASSWORD.
                return ConfigurationManager.AppSettings.AllKeys.Contains("AUTOLOGON")?bool.Parse(ConfigurationManager.AppSettings["AUTOLOGON"]):false;
            }
            set
            {
                currentExecConfiguration.AppSettings.Settings.Remove("AUTOLOGON");
                currentExecConfiguration.AppSettings.Settings.Add("AUTOLOGON", value.ToString());
                currentExecConfiguration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
        }


        public string SERVICEURL(string key)
        {
            // Maps a dotted key to a resource name, e.g. "trade.get" becomes "TRADE_GET";
            // ResourceManager returns null when no resource has that name.
            return cn.fennonex.desktop.fenxiao.Properties.Resources.ResourceManager.GetString(key.ToUpper().Replace('.', '_'));
        }

        public string MONEYFORMAT
        {
            get { return cn.fennonex.desktop.fenxiao.Properties.Resources.MONEYFORMAT; }
        }
        public string GETKEY
        {
            get { return cn.fennonex.desktop.fenxiao.Properties.Resources.GETKEY; }
        }
        /// <summary>
        /// Static and shared by all callers; it holds default(VersionTag) until a caller sets
        /// CurrentVersionTag.
        /// </summary>
        static VersionTag versionTag = default(VersionTag);
        public static VersionTag CurrentVersionTag
        {
            get { return versionTag; }
            set { versionTag = value; }
        }
        public bool SAVELOGIONSTATUS
        {
            get
            {
                return ConfigurationManager.AppSettings.AllKeys.Contains("SAVELOGIONSTATUS") ? bool.Parse(ConfigurationManager.AppSettings["SAVELOGIONSTATUS"]) : false;
            }
            set
            {
                currentExecConfiguration.AppSettings.Settings.Remove("SAVELOGIONSTATUS");
                currentExecConfiguration.AppSettings.Settings.Add("SAVELOGIONSTATUS", value.ToString());
                currentExecConfiguration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
        }
        /// <summary>
        /// 最近登录状态(存储在配置文件appSetting中,会频繁的还原和保存)
        /// </summary>
        public string LOGONSTATUS
        {
            get
            {
                // Returns null when no LOGONSTATUS entry exists.
                return ConfigurationManager.AppSettings["LOGONSTATUS"];
            }
            set
            {
                currentExecConfiguration.AppSettings.Settings.Remove("LOGONSTATUS");
                currentExecConfiguration.AppSettings.Settings.Add("LOGONSTATUS", value.ToString());
                currentExecConfiguration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
        }
        public TimeSpan AUTOHANDLEORDERS
        {
            get
            {
                // Expects "minutes,seconds", e.g. "5,30" gives new TimeSpan(0, 5, 30), five
                // minutes thirty seconds; the key must exist and both parts must be integers.
                string values = this.currentExecConfiguration.AppSettings.Settings["AUTOHANDLEORDERS"].Value;
                string[] ss = values.Split(',');
                return new TimeSpan(0,int.Parse(ss[0]),int.Parse(ss[1]));
            }
        }
    }
}
