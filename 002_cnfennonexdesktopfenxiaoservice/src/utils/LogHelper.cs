/*
 * Appends one tab-separated, time-stamped line per call to a daily file in the log folder of the
 * application's base directory. WriteTraceLog and WriteErrorLog join their arguments and pass a
 * kind, trace or error, to Write. Write creates the folder, picks the file for the current day and
 * appends the line while holding a lock.
 */
using System;
using System.IO;
using System.Text;

namespace cn.fennonex.desktop.fenxiao.service.utils
{
    /// <summary>
    /// 操作与错误日志：按日写入程序目录下 log 文件夹中的文本文件
    /// </summary>
    public static class LogHelper
    {
        /// <summary>
        /// Shared by every write, so threads of this process append one whole line at a time.
        /// </summary>
        private static readonly object _Lock = new object();

        /// <summary>
        /// 日志文件夹
        /// </summary>
        public static string LogDirectory
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log"); }
        }

        /// <summary>
        /// 记录一次用户操作，写入 trace_yyyyMMdd.log
        /// </summary>
        /// <param name="category">操作所属的类别（业务块、日志分类等）</param>
        /// <param name="operation">操作名称</param>
        /// <param name="value">操作说明</param>
        /// <param name="message">日志内容</param>
        /// <param name="userName">操作用户</param>
        public static void WriteTraceLog(string category, string operation, string value, string message, string userName)
        {
            // string.Join writes a null argument as an empty field, so the column count stays the
            // same.
            Write("trace", string.Join("\t", category, operation, value, message, userName));
        }

        /// <summary>
        /// 记录一次错误，写入 error_yyyyMMdd.log
        /// </summary>
        /// <param name="title">错误类别</param>
        /// <param name="message">错误信息</param>
        /// <param name="stackTrace">调用堆栈</param>
        public static void WriteErrorLog(string title, string message, string stackTrace)
        {
            // A stack trace usually holds line breaks, so an error entry can span several lines of
            // the file.
            Write("error", string.Join("\t", title, message, stackTrace));
        }

        private static void Write(string kind, string line)
        {
            lock (_Lock)
            {
                // Does nothing when the folder already exists, so calling it on every write is
                // harmless.
                Directory.CreateDirectory(LogDirectory);
                string file = Path.Combine(LogDirectory, string.Format("{0}_{1:yyyyMMdd}.log", kind, DateTime.Now));
                File.AppendAllText(file, string.Format("{0:yyyy-MM-dd HH:mm:ss}\t{1}{2}", DateTime.Now, line, Environment.NewLine), Encoding.UTF8);
            }
        }
    }
}
