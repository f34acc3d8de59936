/*
 * Dialog that loads the current user's trade templates through the business engine and lets the
 * user pick one. On load it runs TRADE/TRADETEMPLATEGET with this window as executor. The engine's
 * start, completion and exception handlers post their work to the Dispatcher, and each acts only
 * when the event's executor is this window. The start event disables the window and shows the
 * spinner. Success rewrites service-type and destination codes into display text, fills the combo
 * box and preselects CurrentTempId; failure or exception shows a message box, and every path
 * re-enables the window. Picking a template updates the headers, the selected id and name, and the
 * detail grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using cn.fennonex.desktop.fenxiao.ui.control;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using cn.fennonex.desktop.fenxiao.service.model.shop;
using cn.fennonex.desktop.fenxiao.service.model.stat.shop;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// TradeTemplateSelectorDialog.xaml 的交互逻辑
    /// </summary>
    public partial class TradeTemplateSelectorDialog : Window, IBusinessEventHandler
    {
        public TradeTemplateSelectorDialog()
        {
            InitializeComponent();
            // The spinner is hidden at construction and shown only when the executing event for
            // this window arrives.
            progressCycle.Close();

            // Registers this window so its attributed handlers receive engine events;
            // DeatchHandlers removes that registration.
            BusinessEngine.Default.AutoAttachHandler(this);
        }

        /// <summary>
        /// Id to preselect once templates arrive; the caller sets it before the window loads, and
        /// null or empty leaves the combo box unselected.
        /// </summary>
        public String CurrentTempId { get; set; }

        /// <summary>
        /// Updated on every selection change, not only on confirm, so the caller should read it
        /// only after a true DialogResult.
        /// </summary>
        public String SelectedTempId { get; set; }

        public String SelectedTemplateName { get; set; }

        /// <summary>
        /// Set by the success handler; the selection handler searches it by TempId.
        /// </summary>
        public IEnumerable<TemplateItem> CurrentUserTemplateList { get; set; }

        /// <summary>
        /// Mutates each TemplateInfo in place and returns the same sequence, so the bound grid
        /// shows display text. For example, Service_type "ems" becomes "EMS". An already translated
        /// value would map to an empty string if run again.
        /// </summary>
        private IEnumerable<TemplateItem> ReplacedUserTemplateList(IEnumerable<TemplateItem> templateList)
        {
            if ((templateList.Count()) > 0)
            {
                foreach (TemplateItem templateItem in templateList)
                {
                    foreach (TemplateInfo templateInfo in templateItem.TemplateInfoList)
                    {
                        //替换货运方式为中文
                        templateInfo.Service_type = GetServiceTypeCNName(templateInfo.Service_type);
                        //替换省份城市为中文
                        templateInfo.Destination = GetDestinationName(templateInfo.Destination);
                    }
                }
            }
            return templateList;
        }

        /// <summary>
        /// Any code outside the three cases, including null, yields an empty string.
        /// </summary>
        private String GetServiceTypeCNName(String enName)
        {
            String result = "";
            switch (enName)
            {
                case "pst": result = "平邮"; break;
                case "ems": result = "EMS"; break;
                case "kd": result = "快递"; break;
            }
            return result;
        }

        /// <summary>
        /// "0" maps to the nationwide default label. Otherwise the value is a comma-separated list
        /// of area ids, each looked up in both the provinces and the cities tables. Every match
        /// appends its name and a comma. Ids matching nothing are dropped, and an id found in both
        /// tables contributes two names.
        /// </summary>
        private String GetDestinationName(String destination)
        {
            String result = "";
            //默认 
            if ("0".Equals(destination))
            {
                result = "全国默认";
            }
            else
            {
                String[] dests = destination.Split(',');
                if (dests.Count() > 0)
                {
                    for (int i = 0; i < dests.Count(); i++)
                    {
                        //匹配省份
                        TemplateAreaDataSet.ProvincesRow provinceRow = null;
                        provinceRow = StaticFieldsFactory.TemplateAreaSelectedInstance.Provinces.FirstOrDefault(a => a.AreaID.Equals(dests[i]));
                        //匹配城市
                        TemplateAreaDataSet.CitiesRow cityRow = null;
                        cityRow = StaticFieldsFactory.TemplateAreaSelectedInstance.Cities.FirstOrDefault(a => a.AreaID.Equals(dests[i]));
                        if (null != provinceRow)
                        {
                            result += provinceRow.Name + ",";
                        }
                        if (null != cityRow)
                        {
                            result += cityRow.Name + ",";
                        }
                    }
                    //去掉末尾的逗号
                    if (result.Length > 0)
                    {
                        // Drops the trailing comma: with ids "A,B" where only A matches a province
                        // named P, result goes "P," then "P"; with no matches it stays empty.
                        result = result.Substring(0, result.Length - 1);
                    }
                }
            }
            return result;
        }

        /**
        * 处理预定义的异常信息
        */
        [BusinessEventHandler(
            EventChannel = "TRADE",
            EventTopic = "TRADETEMPLATEGET",
            EventArgsType = typeof(BusinessExceptionEventArgs),
            EventDescription = "业务模块执行错误"
        )]
        public void TRADE_TRADETEMPLATEGET_ExceptionHandler(object sender, BusinessExceptionEventArgs args)
        {
            // Engine events may not arrive on the UI thread, so the work that touches controls is
            // posted to this window's Dispatcher.
            this.Dispatcher.BeginInvoke(new BusinessExceptionDelegate(OnBusinessTradeTemplateTradeTemplateGetException), new object[] { sender, args });
        }

        private void OnBusinessTradeTemplateTradeTemplateGetException(object obj, BusinessExceptionEventArgs arg)
        {
            // The engine delivers the topic to every attached handler; this check limits the
            // reaction to runs that this window started.
            if (arg.CurrentExecutor == this)
            {
                FennonexMessageBoxBig msgbox = new FennonexMessageBoxBig();
                msgbox.Title = "交易参数模板";
                msgbox.Message = string.Format("获取交易模板失败:{0}", arg.TraceException.Message);
                // The dialog is re-enabled and the spinner hidden once the message box
                // returns, whatever its result.
                msgbox.ShowDialog(Window.GetWindow(this));
                this.IsEnabled = true;
                this.progressCycle.Close();
            }
        }

        /**
        * 响应业务执行结束消息 
        */
        [BusinessEventHandler(
            EventChannel = "TRADE",
            EventTopic = "TRADETEMPLATEGET",
            EventArgsType = typeof(BusinessModuleExecutedEventArgs),
            EventDescription = "业务模块执行结束"
        )]
        public void TRADE_TRADETEMPLATEGET_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // Any result other than SUCCESS goes to the failure path, which shows the engine's
            // message.
            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS))
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(OnBusinessTradeTemplateTradeTemplateGetSuccessed), new object[] { sender, args });
            }
            else
            {
                this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate(OnBusinessTradeTemplateTradeTemplateGetFailed), new object[] { sender, args });
            }
        }

        private void OnBusinessTradeTemplateTradeTemplateGetSuccessed(object obj, BusinessModuleExecutedEventArgs arg)
        {
            if (arg.CurrentExecutor == this)
            {
                // Results must hold the list under the key "CurrentUserTemplateList"; translation
                // runs before binding so the combo and grid see display text.
                CurrentUserTemplateList = ReplacedUserTemplateList(arg.Results["CurrentUserTemplateList"] as IEnumerable<TemplateItem>);
                this.comboBoxTemplatelist.ItemsSource = CurrentUserTemplateList;
                // Selection values are TempId strings, which the selection handler compares
                // against each template's TempId.
                this.comboBoxTemplatelist.SelectedValuePath = "TempId";
                this.comboBoxTemplatelist.DisplayMemberPath = "TempName";
                if (!String.IsNullOrEmpty(CurrentTempId))
                {
                    if (!"".Equals(CurrentTempId))
                    {
                        // SingleOrDefault throws if two templates share the id and gives null if
                        // none match. Setting SelectedItem raises SelectionChanged, which fills
                        // the grid.
                        this.comboBoxTemplatelist.SelectedItem = CurrentUserTemplateList.SingleOrDefault(c => c.TempId.Equals(CurrentTempId));
                    }
                }
                this.IsEnabled = true;
                this.progressCycle.Close();
            }
        }

        private void OnBusinessTradeTemplateTradeTemplateGetFailed(object obj, BusinessModuleExecutedEventArgs arg)
        {
            if (arg.CurrentExecutor == this)
            {
                FennonexMessageBox msgbox = new FennonexMessageBox();
                msgbox.Title = "交易参数模板";
                // When the results carry no "message" entry, a generic reason text is shown
                // instead.
                msgbox.Message = string.Format("获取交易模板失败({0})", arg.Results.GetValueOrDefault("message", "未指定具体的原因"));
                // Same rule as the exception path: re-enable once the message box returns.
                msgbox.ShowDialog(Window.GetWindow(this));
                this.IsEnabled = true;
                this.progressCycle.Close();
            }
        }


        [BusinessEventHandler(
            EventChannel = "TRADE",
            EventTopic = "TRADETEMPLATEGET",
            EventArgsType = typeof(BusinessModuleExecuteEventArgs),
            EventDescription = "业务模块开始执行"
        )]
        public void TRADE_TRADETEMPLATEGET_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args)
        {
            this.Dispatcher.BeginInvoke(new BusinessModuleExecuteDelegate(OnBusinessTradeTemplateTradeTemplateGetExecuting), new object[] { sender, args });
        }

        private void OnBusinessTradeTemplateTradeTemplateGetExecuting(object obj, BusinessModuleExecuteEventArgs arg)
        {
            if (arg.CurrentExecutor == this)
            {
                // Stays disabled until one of the success, failure or exception handlers
                // re-enables it.
                this.IsEnabled = false;
                this.progressCycle.Show();
            }
        }

        private void tradeTemplateSelectorDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // Passing this as the executor is what the CurrentExecutor checks in the handlers
            // compare against.
            BusinessEngine.Default.Execute(
                "TRADE",
                "TRADETEMPLATEGET",
                BusinessEngine.EmptyParameters,
                this);
        }

        private void visualStateButtonConfirm_Click(object sender, RoutedEventArgs e)
        {
            // Only the confirm button sets a true result; closing through the frame leaves
            // DialogResult unset, so ShowDialog returns false.
            this.DialogResult = true;
            this.Close();
        }

        private void tradeTemplateSelectorDialog_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the borderless dialog be dragged by a left-button press anywhere on it.
            this.DragMove();
        }

        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        public void DeatchHandlers()
        {
            // Call after the dialog is finished so the engine stops delivering events to this
            // window.
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        private List<TemplateInfo> GetTemplateResult(IEnumerable<TemplateInfo> templates)
        {
            if (templates == null) return new List<TemplateInfo>();
            List<TemplateInfo> useResult = new List<TemplateInfo>();
            return useResult;
        }

        private void comboBoxTemplatelist_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // Finds the template whose TempId equals the combo box's SelectedValue, set by
            // SelectedValuePath.
            TemplateItem currentTemplate = CurrentUserTemplateList.SingleOrDefault(c => ((ComboBox)sender).SelectedValue.ToString().Equals(c.TempId));
            if (currentTemplate != null)
            {
                // TempValuation 0, 1 and 2 each set one label on both the start and add headers;
                // other values keep the previous labels.
                switch (currentTemplate.TempValuation)
                {
                    case 0: startStandardHeader.Header = addStandardHeader.Header = "已发货"; break;
                    case 1: startStandardHeader.Header = addStandardHeader.Header = "份 数"; break;
                    case 2: startStandardHeader.Header = addStandardHeader.Header = "重 量 KG"; break;
                }

                SelectedTempId = currentTemplate.TempId;
                SelectedTemplateName = currentTemplate.TempName;
                // The label and SelectedTemplateName track the current choice even if the dialog
                // is later cancelled.
                this.lblTempId.Content = "模板编号:" + SelectedTempId;
                //解析出模板信息,并将其绑定到datagrid上,
                this.dataGridTradeTemplate.ItemsSource = currentTemplate.TemplateInfoList;

            }
        }
    }
}
