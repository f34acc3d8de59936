/*
 * Shows a dialog that loads version-switch questions through the business engine and lets the user
 * mark each with a radio button; on agreement it sets the current version tag and logon status to
 * FX or GH. The window registers itself with BusinessEngine.Default in its constructor. Loading
 * then runs the USER/GETVERSIONSWITCHQUESTIONLIST module, whose start, finish and error events
 * come back to the three attributed handlers: these show the progress indicator, fill the grid, or
 * report the error. DeatchHandlers detaches the window from the engine again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using FennoNex.Material.DomainModule;
using FennoNex.Material.ServiceDataContract.User;

namespace cn.fennonex.desktop.fenxiao.ui.dialog {
    /// <summary>
    /// VersionSwitchHint.xaml 的交互逻辑
    /// </summary>
    public partial class VersionSwitchHint : Window, IBusinessEventHandler {
        public VersionSwitchHint() {
            InitializeComponent();

            //负责处理后续一切期望发生的消息（透传者）
            BusinessEngine.Default.AutoAttachHandler(this);
        }
        
        /// <summary>
        /// The request object is stored under the key the module reads it from, and the window
        /// itself is passed as the handler that receives the module's events.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            IDictionary<string, object> inputArgs = new Dictionary<string, object>();
            inputArgs.Add("Fennonex.Key.GetVersionSwitchQuestionListRequest", new GetVersionSwitchQuestionListRequest());
            BusinessEngine.Default.Execute("USER", "GETVERSIONSWITCHQUESTIONLIST", inputArgs, this);
        }

        private void btnAgree_Click(object sender, RoutedEventArgs e)
        {
            bool[] booleans = new bool[dataGridResults.Items.Count];
            int count = 0;
            // Only the last grid column is read; it is expected to be a template column whose cell
            // template contains an element named radioButton.
            int columnCount = this.dataGridResults.Columns.Count - 1;
            System.Windows.Controls.DataGridTemplateColumn dataGridTemplateColumn1 = this.dataGridResults.Columns[columnCount] as System.Windows.Controls.DataGridTemplateColumn;
            for (int i = 0; i < dataGridResults.Items.Count; i++)
            {
                FrameworkElement cell = dataGridTemplateColumn1.GetCellContent(dataGridResults.Items[i]) as FrameworkElement;
                booleans[i] = (bool)(dataGridTemplateColumn1.CellTemplate.FindName("radioButton", cell) as RadioButton).IsChecked;
                string answer = (dataGridResults.Items[i] as VersionSwitchQuestionInfo).Answer;
                // A row matches when its checked state agrees with the stored answer: checked with
                // Answer "1", or unchecked with Answer "0". Checked with "0", or any other Answer
                // value, never counts.
                if((booleans[i] && answer == "1") || (!booleans[i] && answer == "0"))
                {
                    count++;
                }
            }
            // A single match is enough. For example, with 3 questions and 1 match the result is FX
            // with LOGONSTATUS "FX". Zero matches, including an empty list, give GH with "GH".
            if(count > 0)
            {
                DefaultConfigUtils.CurrentVersionTag = common.VersionTag.FX;
                BusinessEngine.Default.CurrentConfig.LOGONSTATUS = "FX";
            }
            else
            {
                DefaultConfigUtils.CurrentVersionTag = common.VersionTag.GH;
                BusinessEngine.Default.CurrentConfig.LOGONSTATUS = "GH";
            }
            Close();
        }


        /// <summary>
        /// Called by the engine when the module fails; the work is queued on the window's
        /// dispatcher so the message box and controls are touched on the UI thread.
        /// </summary>
        [BusinessEventHandlerAttribute("USER", "GETVERSIONSWITCHQUESTIONLIST",
         typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void USER_GETVERSIONSWITHQUESTIONLIST_ExceptionHandler(object sender,
            BusinessExceptionEventArgs args) {
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(delegate(object obj,
                BusinessExceptionEventArgs arg) {
                FennonexMessageBoxBig messageBox = new FennonexMessageBoxBig();
                messageBox.Title = "加载问题列表出错";
                messageBox.Message = string.Format("呃……遇到了一些问题(>﹏<)，\n原因是：{0}, 是否重试？", arg.TraceException.Message);
                // The window is re-enabled and the progress indicator hidden once the message box
                // returns, whatever its result.
                messageBox.ShowDialog(Window.GetWindow(this), false, false);
                this.IsEnabled = true;
                progressCycle.Close();
            }), sender, args);
        }

        [BusinessEventHandlerAttribute("USER", "GETVERSIONSWITCHQUESTIONLIST",
            typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void USER_GETVERSIONSWITHQUESTIONLIST_ExecutedHandler(object sender,
            BusinessModuleExecutedEventArgs args) {
            // Only a SUCCESS result fills the grid; any other result leaves the grid and the
            // progress indicator as they are.
            if(args.Result.Equals(BusinessModuleExecuteResult.SUCCESS)) {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(delegate(object obj,
                    BusinessModuleExecutedEventArgs arg) {
                    // If the entry under the response key is not a List of
                    // VersionSwitchQuestionInfo, the cast yields null and the grid is left with no
                    // items.
                    List<VersionSwitchQuestionInfo> list = arg.Results["Fennonex.Key.GetVersionSwitchQuestionListResponse"] as List<VersionSwitchQuestionInfo>;
                    this.dataGridResults.ItemsSource = list;
                    progressCycle.Close();
                }), sender, args);
            }
        }

        [BusinessEventHandlerAttribute("USER", "GETVERSIONSWITCHQUESTIONLIST",
            typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void USER_GETVERSIONSWITHQUESTIONLIST_ExecuteHandler(object sender,
            BusinessModuleExecuteEventArgs args) {
            // Shows the progress indicator when the module starts; the success or error handler
            // closes it again.
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(delegate(object obj,
                BusinessModuleExecuteEventArgs arg) {
                progressCycle.Show();
            }), sender, args);
        }

        /// <summary>
        /// Detaches this window from the engine so it stops receiving module events; this undoes
        /// the constructor's AutoAttachHandler call.
        /// </summary>
        public void DeatchHandlers() {
            BusinessEngine.Default.AutoDetachHandler(this);
        }
    }
}
