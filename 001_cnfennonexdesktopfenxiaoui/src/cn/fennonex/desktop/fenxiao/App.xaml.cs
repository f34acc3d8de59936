/*
 * Checks for conflicting processes at startup and handles exceptions left unhandled on the UI
 * dispatcher. At startup the application exits if another process with the same name runs from the
 * same executable file, or if any process with one fixed tool name is running. A dispatcher
 * exception is logged, shown to the user in a dialog and marked handled instead of ending the
 * application. Both paths report through the shared helper instance.
 */
using System;
using System.Windows;
using cn.fennonex.desktop.fenxiao.common;
using System.Text;
using System.Diagnostics;
using cn.fennonex.desktop.fenxiao.service.utils;

namespace cn.fennonex.desktop.fenxiao
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        GlobalHelper helper = new GlobalHelper();

        /// <summary>
        /// The dialog text holds the outer message and, when there is one, the inner message,
        /// falling back to the outer message again. The log entry takes the inner exception when
        /// present, otherwise the outer one.
        /// </summary>
        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            StringBuilder str = new StringBuilder();
            str.AppendFormat("【错误】：{0}\n", e.Exception.Message);

            if (e.Exception.InnerException != null)
            {
                str.AppendFormat("【描述】：{0}\n", e.Exception.InnerException.Message);
            }
            else
            {
                str.AppendFormat("【描述】：{0}\n", e.Exception.Message);
            }

            // If logging itself throws, that failure is shown first; the finally block still shows
            // the original error and marks it handled.
            try
            {
                if (e.Exception.InnerException != null)
                {
                    LogHelper.WriteErrorLog("错误类型:", e.Exception.InnerException.Message, e.Exception.InnerException.StackTrace);
                }
                else
                {
                    LogHelper.WriteErrorLog("错误类型:", e.Exception.Message, e.Exception.StackTrace);
                }
            }
            catch (Exception ex)
            {
               helper.showMsg("提示",ex.Message);
            }
            finally
            {
                helper.showMsg("错误", str.ToString());
                // Marking the exception handled keeps the dispatcher running, so the application
                // is not shut down.
                e.Handled = true;
            }
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Process currentProcess = Process.GetCurrentProcess();
            // A name match alone could pick up an unrelated program, so the main module path is
            // compared below as well.
            Process[] processesByName = Process.GetProcessesByName(currentProcess.ProcessName);
            //防止已经有一个程序运行
            foreach (Process process in processesByName)
            {
                if (process.Id != currentProcess.Id)
                {
                    if (process.MainModule.FileName == currentProcess.MainModule.FileName)
                    {
                        helper.showMsg("欢迎使用星桥网络_星桥微店网上商城系统", "程序正在运行.....");
                        Environment.Exit(0);
                        break;
                    }
                }
            }

            //防止有另外的工具程序运行
            if (Process.GetProcessesByName("MireVoCapture").Length > 0)
            {
                helper.showMsg("欢迎使用星桥网络_星桥微店网上商城系统", "星桥微店接受程序正在运行。\n" +
                    "\n因为星桥微店管理器与接受程序功能有相近之处, 管理器在运行是请把接受程序退出, 避免产生冲突。");
                Environment.Exit(0);
            }
        }
    }
}
