/*
 * Carries one log entry as event data: a tag, a timestamp and the text. Each value sits in a
 * private field behind a read-write property, and either constructor can fill them.
 */
using System;

namespace cn.fennonex.desktop.fenxiao.service.business
{
    #region BusinessLoggingEventArgs
    /// <summary>
    /// 配置日志事件参数
    /// </summary>
    public class BusinessLoggingEventArgs : EventArgs
    {

        #region BusinessLoggingEventArgs

        private string _content;

        private DateTime _date;

        private string _tag;

        public string Content { get { return _content; } set { _content = value; } }

        public DateTime Date { get { return _date; } set { _date = value; } }

        public string Tag { get { return _tag; } set { _tag = value; } }
        #endregion

        #region 构造
        /// <summary>
        /// Leaves Tag and Content null and Date at DateTime's default value until the properties
        /// are set.
        /// </summary>
        public BusinessLoggingEventArgs()
        {

        }

        public BusinessLoggingEventArgs(string tag, DateTime date, string content)
        {
            this.Tag = tag;

            this.Date = date;

            this.Content = content;
        }
        #endregion

    }
    #endregion
}
