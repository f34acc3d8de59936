/*
 * Lets the user pick a shipping method and fee from a template. On load it asks BusinessEngine for
 * the template by TemplateID, fills a province list from the parsed details, then works out the
 * Post, Express and EMS fees for the chosen area and Num. The engine reports start, success or
 * failure, and errors to handlers tagged with attributes; these act only when this dialog is the
 * current executor, and they run their UI work on the Dispatcher. Each province or city change
 * recomputes the fees and hides any method whose fee is zero. OK writes the checked method and its
 * fee into Posttype and Post_fee and closes with DialogResult true.
 */
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using FennoNex.Material.DomainModule.Template;
using FennoNex.Material.ServiceDataContract.Template;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace cn.fennonex.desktop.fenxiao.ui.dialog {
    /// <summary>
    /// tradeTemplateSelectorDialog.xaml 的交互逻辑
    /// </summary>
    public partial class TemplateSelectedDialog : Window, IBusinessEventHandler {
        /// <summary>
        /// Used only to show the message when the template has no details.
        /// </summary>
        GlobalHelper helper = new GlobalHelper();
        /// <summary>
        /// Output read by the caller after OK; it is parsed from the text box of the checked
        /// method.
        /// </summary>
        public decimal Post_fee { get; set; }
        /// <summary>
        /// Output set by OK to 3, 1 or 2 for the Post, Express or EMS option; it keeps its previous
        /// value if no option is checked.
        /// </summary>
        public int Posttype { get; set; }
        public string Postinfo { get; set; }
        /// <summary>
        /// Item count fed to CalcPostFee; it must be set before a province is chosen.
        /// </summary>
        public int Num { get; set; }
        /// <summary>
        /// Input that must be set before the window loads, since the Loaded handler sends it as the
        /// request Tid.
        /// </summary>
        public string TemplateID { get; set; }

        /// <summary>
        /// Set only by the success handler; the selection handlers and fee calculation read it, so
        /// they must not run before the response arrives.
        /// </summary>
        private QueryTemplateByIdResponse templateResponse;

        public TemplateSelectedDialog() {
            InitializeComponent();
            // Registers this dialog's tagged handlers with the engine; window_Closing undoes this
            // through DeatchHandlers so a closed dialog stops receiving engine events.
            BusinessEngine.Default.AutoAttachHandler(this);
        }

        private void dialogInnerFrameControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            this.DragMove();
        }

        private void window_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            DeatchHandlers();
        }

        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e) {
            this.Close();
        }

        private void visualStateButtonCancel_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Tests Post, Express and EMS in that order, each overwriting the result, so if several
        /// were checked the last one tested wins. Convert.ToDecimal throws if the checked text box
        /// does not hold a number.
        /// </summary>
        private void visualStateButtonOk_Click(object sender, RoutedEventArgs e) {
            if (radioButtonPost != null && Convert.ToBoolean(radioButtonPost.IsChecked)) {
                Posttype = 3;
                Post_fee = Convert.ToDecimal(visualStateTextBoxPost.Text);
            }

            if (radioButtonExpress != null && Convert.ToBoolean(radioButtonExpress.IsChecked)) {
                Posttype = 1;
                Post_fee = Convert.ToDecimal(visualStateTextBoxExpress.Text);
            }

            if (radioButtonEms != null && Convert.ToBoolean(radioButtonEms.IsChecked)) {
                Posttype = 2;
                Post_fee = Convert.ToDecimal(visualStateTextBoxEms.Text);
            }

            // DialogResult is set even when no option is checked, so the caller can get true with
            // unchanged Posttype and Post_fee.
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Passing this as the executor lets the handlers ignore events from other requests on the
        /// same module and action.
        /// </summary>
        private void tradeTemplateSelectorDialog_Loaded(object sender, RoutedEventArgs e) {

            IDictionary<string, object> request = new Dictionary<string, object>();
            QueryTemplateByIdRequest qtbr = new QueryTemplateByIdRequest();
            qtbr.Tid = TemplateID;
            request.Add("QueryTemplateByIdRequest", qtbr);
            BusinessEngine.Default.Execute("SHOP", "TEMP_GET_BYID", request, this);
        }

        private void comboBoxTemplateProvince_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // The selected province object is itself the dictionary key, so the lookup depends on
            // the items bound in the success handler.
            List<TemplateCityInfo> TemplateCityInfoList = templateResponse.TemplateWithDetailsInfo.ParsedTemplateDetail[(TemplateProvinceInfo)comboBoxTemplateProvince.SelectedItem];
            if (TemplateCityInfoList.Count == 0) {
                comboBoxTemplateCity.Visibility = Visibility.Collapsed;
                // Clearing the city selection makes CalcAndShowPostFee fall back to the default
                // area ID, because SelectedValue becomes null.
                comboBoxTemplateCity.SelectedIndex = -1;
                CalcAndShowPostFee();
            } else {
                comboBoxTemplateCity.Visibility = Visibility.Visible;
                List<TemplateCityInfo> list = templateResponse.TemplateWithDetailsInfo.ParsedTemplateDetail[(TemplateProvinceInfo)comboBoxTemplateProvince.SelectedItem];
                comboBoxTemplateCity.ItemsSource = new ObservableCollection<TemplateCityInfo>(list);
                comboBoxTemplateCity.DisplayMemberPath = "Name";
                comboBoxTemplateCity.SelectedValuePath = "ID";
                // Setting index 0 on a fresh source raises the city SelectionChanged handler, and
                // that handler computes the fees, so this branch needs no direct call.
                comboBoxTemplateCity.SelectedIndex = 0;
            }
        }

        private void comboBoxTemplateCity_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            CalcAndShowPostFee();
        }

        /// <summary>
        /// For each service type, takes the first template detail whose destination covers the
        /// selected area, then prices it for Num and shows the result.
        /// </summary>
        private void CalcAndShowPostFee() {
            decimal p1 = 0;
            decimal p2 = 0;
            decimal p3 = 0;

            // Used when no city is selected. Substring(0, 2) below requires every area ID to have
            // at least two characters.
            string selectAreaID = "0100";
            if (comboBoxTemplateCity.SelectedValue != null)
                selectAreaID = comboBoxTemplateCity.SelectedValue.ToString();
            TemplateDetailsInfo info = templateResponse.TemplateWithDetailsInfo.TemplateDetailList.Find(item => {
                // Wrapping with ",%" and "%," makes the first and last entries look like the inner
                // ones. A detail matches on the full area ID or on its two-character prefix. For
                // example, ID "0105" matches a destination holding "0105" or "01".
                string strDestination = ",%" + item.Destination + "%,";
                return item.Service_type == ((int)PostTypeEnum.Post).ToString() && 
                (strDestination.Contains(",%" + selectAreaID + "%,") || strDestination.Contains(",%" + selectAreaID.Substring(0, 2) + "%,"));
            });
            TemplateDetailsInfo info2 = templateResponse.TemplateWithDetailsInfo.TemplateDetailList.Find(item => {
                string strDestination = ",%" + item.Destination + "%,";
                return item.Service_type == ((int)PostTypeEnum.Express).ToString() &&
                (strDestination.Contains(",%" + selectAreaID + "%,") || strDestination.Contains(",%" + selectAreaID.Substring(0, 2) + "%,"));
            });
            TemplateDetailsInfo info3 = templateResponse.TemplateWithDetailsInfo.TemplateDetailList.Find(item => {
                string strDestination = ",%" + item.Destination + "%,";
                return item.Service_type == ((int)PostTypeEnum.Ems).ToString() &&
                (strDestination.Contains(",%" + selectAreaID + "%,") || strDestination.Contains(",%" + selectAreaID.Substring(0, 2) + "%,"));
            });

            // A missing detail gives 0, and a fee of 0 is treated below as the method being
            // unavailable.
            p1 = CalcPostFee(info, Num);
            p2 = CalcPostFee(info2, Num);
            p3 = CalcPostFee(info3, Num);

            // Options are set checked in EMS, Express, Post order, so Post is the last one marked
            // checked when it is available. A hidden option keeps whatever IsChecked state it had
            // before.
            if (p3 == 0) {
                radioButtonEms.Visibility = Visibility.Collapsed;
                visualStateTextBoxEms.Visibility = Visibility.Collapsed;
            } else {
                radioButtonEms.Visibility = Visibility.Visible;
                radioButtonEms.IsChecked = true;
                visualStateTextBoxEms.Visibility = Visibility.Visible;
                visualStateTextBoxEms.Text = p3.ToString();
            }

            if (p2 == 0) {
                radioButtonExpress.Visibility = Visibility.Collapsed;
                visualStateTextBoxExpress.Visibility = Visibility.Collapsed;
            } else {
                radioButtonExpress.Visibility = Visibility.Visible;
                radioButtonExpress.IsChecked = true;
                visualStateTextBoxExpress.Visibility = Visibility.Visible;
                visualStateTextBoxExpress.Text = p2.ToString();
            }

            if (p1 == 0) {
                radioButtonPost.Visibility = Visibility.Collapsed;
                visualStateTextBoxPost.Visibility = Visibility.Collapsed;
            } else {
                radioButtonPost.Visibility = Visibility.Visible;
                radioButtonPost.IsChecked = true;
                visualStateTextBoxPost.Visibility = Visibility.Visible;
                visualStateTextBoxPost.Text = p1.ToString();
            }
        }

        /// <summary>
        /// Returns Start_fee plus Add_fee for each started Add_standard step beyond Start_standard.
        /// Example: num 5, Start_standard 2, Add_standard 2 gives ceil(1.5) = 2 steps; with
        /// Start_fee 10 and Add_fee 3 that is 16. num 1 gives ceil(-0.5), clamped to 0 by Math.Max,
        /// so 10.
        /// </summary>
        private decimal CalcPostFee(TemplateDetailsInfo tempDetail, int num) {
            if (tempDetail == null)
                return 0;

            double tempPostAdd = Math.Max(0, Math.Ceiling((num - Convert.ToDouble(tempDetail.Start_standard)) / Convert.ToDouble(tempDetail.Add_standard)));
            decimal fee = tempDetail.Start_fee + tempDetail.Add_fee * Convert.ToDecimal(tempPostAdd);
            return fee;
        }

        #region 路由
        [BusinessEventHandler("SHOP", "TEMP_GET_BYID", typeof(BusinessExceptionEventArgs), "业务模块执行错误")]
        public void SHOP_ADD_ExceptionHandler(object sender, BusinessExceptionEventArgs args) {
            // The engine may call this off the UI thread, so the window is only touched inside the
            // Dispatcher callback.
            Dispatcher.BeginInvoke(
                new BusinessExceptionDelegate((obj, arg) => {
                    if (arg.CurrentExecutor == this) {
                        FennonexMessageBoxBig message = new FennonexMessageBoxBig();
                        message.Title = "错误";
                        message.Message = string.Format("请求失败\n原因：{0}", arg.TraceException.Message);
                        // The window is re-enabled and the progress indicator closed only when the
                        // message box returns true; any other result leaves the dialog disabled.
                        if (StudioExtension.ShowDialog(
                            message,
                            Window.GetWindow(this),
                            false, false) ?? false) {
                            this.IsEnabled = true;
                            progressCycle.Close();
                        }
                    }
                }), sender, args);
        }

        [BusinessEventHandler("SHOP", "TEMP_GET_BYID", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SHOP_ADD_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args) {
            // This early return makes the inner executor check in the failure branch redundant but
            // harmless.
            if (args.CurrentExecutor != this) return;

            if (args.Result.Equals(BusinessModuleExecuteResult.SUCCESS)) {
                Dispatcher.BeginInvoke(
                   new BusinessModuleExecutedDelegate((obj, arg) => {
                       // The "as" cast yields null if the result is of another type, and the next
                       // line would then throw.
                       templateResponse = arg.Results["GetTemplateByIdResult"] as QueryTemplateByIdResponse;

                       // The dialog closes itself when the template has no details, so the caller
                       // sees no DialogResult of true.
                       if (templateResponse.TemplateWithDetailsInfo == null) {
                           helper.showMsg("查询不到该模板详情", "错误", this.progressCycle);
                           this.IsEnabled = true;
                           Close();
                           return;
                       }
                       List<TemplateProvinceInfo> ProvinceList = new List<TemplateProvinceInfo>();
                       foreach (TemplateProvinceInfo key in templateResponse.TemplateWithDetailsInfo.ParsedTemplateDetail.Keys) {
                           ProvinceList.Add(key);
                       }
                       // No province is preselected; fees are only computed once the user picks
                       // one.
                       comboBoxTemplateProvince.ItemsSource = ProvinceList;
                       comboBoxTemplateProvince.DisplayMemberPath = "Name";
                       comboBoxTemplateProvince.SelectedValuePath = "ID";

                       // Undoes the disabling done by the start handler.
                       this.IsEnabled = true;
                       progressCycle.Close();
                   }), sender, args);
            } else {
                Dispatcher.BeginInvoke(
                   new BusinessModuleExecutedDelegate((obj, arg) => {
                       if (arg.CurrentExecutor == this) {
                           FennonexMessageBox message = new FennonexMessageBox();
                           message.Title = "错误";
                           // The failure reason comes from the "Message" entry of the module
                           // results.
                           message.Message = string.Format("获取模板详情失败！\n原因：{0}", arg.Results["Message"]);
                           if (StudioExtension.ShowDialog(
                               message,
                               Window.GetWindow(this),
                               false, false) ?? false) {
                               this.IsEnabled = true;
                               progressCycle.Close();
                           }
                       }
                   }), sender, args);
            }
        }

        /// <summary>
        /// Runs when the request starts; it blocks input and shows progress until the success or
        /// failure handler re-enables the window.
        /// </summary>
        [BusinessEventHandler("SHOP", "TEMP_GET_BYID", typeof(BusinessModuleExecuteEventArgs), "业务模块开始执行")]
        public void SHOP_ADD_ExecuteHandler(object sender, BusinessModuleExecuteEventArgs args) {
            Dispatcher.BeginInvoke(
                new BusinessModuleExecuteDelegate((obj, arg) => {
                    if (arg.CurrentExecutor == this) {
                        this.IsEnabled = false;
                        progressCycle.Show();
                    }

                }), sender, args);
        }

        /// <summary>
        /// Called from window_Closing so that the engine registration made in the constructor ends
        /// with the window.
        /// </summary>
        public void DeatchHandlers() {
            BusinessEngine.Default.AutoDetachHandler(this);
        }
        #endregion
    }
}
