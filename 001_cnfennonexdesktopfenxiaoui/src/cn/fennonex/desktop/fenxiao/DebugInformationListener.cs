/*
 * Trace listener that appends each trace message, prefixed with the current time, to a text file
 * in the user's Personal folder. The constructor fixes the file path once, so the date in the name
 * is the day the listener was created, not the day a message is written. Write and WriteLine each
 * open, append, flush and close the file on every call, so no handle stays open between messages.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace cn.fennonex.desktop.fenxiao
{
    /// <summary>
    /// 调试信息写入日志文件管理器（如果需要程序以Release模式运行）
    /// </summary>
    class DebugInformationListener
        : TraceListener
    {
        #region DebugInformationListener

        /// <summary>
        /// 实例化DebugInformationListener
        /// 调试信息写入日志文件管理器（如果需要程序以Release模式运行）
        /// </summary>
        public DebugInformationListener()
            : base()
        {
            // The path is the Personal folder plus a name that carries an eight-digit
            // year-month-day stamp of the creation time, so a listener kept alive past midnight
            // keeps writing to the earlier day's file.
            _DebugLogFilInfo = new FileInfo(
                String.Format(
                    "{0}{1}",
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    String.Format(
                        "\\JB财务中心调试日志({0}).txt",
                        DateTime.Now.ToString("yyyyMMdd")
                    )
                )
            );
        }

        #endregion

        #region 私有成员

        private FileInfo _DebugLogFilInfo;

        #endregion

        #region 公有成员

        /// <summary>
        /// 写入调试日志
        /// </summary>
        /// <param name="message">调试信息</param>
        public override void Write(string message)
        {
            // AppendText creates the file if it does not exist; Write adds no line break, so
            // consecutive Write calls run together on one line, each with its own timestamp.
            var writer = _DebugLogFilInfo.AppendText();
            writer.Write(String.Format("{0}：{1}", DateTime.Now, message));
            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// 写入调试日志并追加结束标记
        /// </summary>
        /// <param name="message">调试信息</param>
        public override void WriteLine(string message)
        {
            var writer = _DebugLogFilInfo.AppendText();
            writer.WriteLine(String.Format("{0}：{1}", DateTime.Now, message));
            writer.Flush();
            writer.Close();
        }

        #endregion
    }
}
