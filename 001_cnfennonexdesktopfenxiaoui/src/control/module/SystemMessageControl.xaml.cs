/*
 * Sends a private message from a WPF window through the business engine and confirms success with
 * a popup. Serach_Click builds a SendMessagesRequest from the window's text box and labels, then
 * runs USER/SENDMESSAGES with the window as executor. The attributed finish handler shows the
 * confirmation only for that executor.
 */
using FennoNex.Material.ServiceDataContract.Message;
using System;
using System.Windows;
using System.Windows.Controls;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using System.Collections.Generic;
using FennoNex.Material.ServiceDataContract;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// SystemMessageControl.xaml 的交互逻辑
    /// </summary>
    public partial class SysteSendMsg : Window, IBusinessEventHandler
    {
        /// <summary>
        /// Used only to show the success popup.
        /// </summary>
        GlobalHelper helper = new GlobalHelper();

        public SysteSendMsg()
        {            
            InitializeComponent();
            // Registration lets the attributed SENDMESSAGES handler receive finish events;
            // DeatchHandlers removes it.
            BusinessEngine.Default.AutoAttachHandler(this);
        }

        /*
         * 发送私信
         */ 
        private void Serach_Click(object sender, RoutedEventArgs e)
        {
            SendMessagesRequest request = new SendMessagesRequest();

            // Title, message id and receivers are read from label Content. int.Parse throws if the
            // id label is not a whole number, and the request is then never sent.
            request.Content = cutRemark.Text.Trim();
            request.Title = msgTitle.Content.ToString();
            // Token and user name come from the engine's current context.
            request.Token = BusinessEngine.Default.CurrentContext.Token;
            request.UserName = BusinessEngine.Default.CurrentContext.UserName;
            request.PMsgID = int.Parse(mgsid.Content.ToString());
            request.PersonalReceivers = receiveName.Content.ToString();
 
            var parameter = new Dictionary<string, object>();
            parameter.Add(BusinessFactor.SERVICE_INPUT, request);
            // Passing this as the executor lets the finish handler tell this window's sends apart
            // from others.
            BusinessEngine.Default.Execute("USER", "SENDMESSAGES", parameter, this);
        }

        [BusinessEventHandler("USER", "SENDMESSAGES", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
        public void SENDMESSAGES_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
        {
            // The result is handled on the UI thread, and both the executor and the response type
            // must match before the popup appears.
            this.Dispatcher.BeginInvoke(new BusinessModuleExecutedDelegate((obj, arg) =>
            {
                // Only a sent message is reported; a call that yields no SendMessagesResponse
                // shows nothing.
                if (arg.CurrentExecutor == this && arg.Results.GetValueOrDefault(BusinessFieldName.SERVICE_RESPONSE, null) is SendMessagesResponse)
                {
                    helper.showMsg("提示", "短信发送成功", true);
                }
            }), sender, args);
        }

        public void DeatchHandlers()
        {
            // Counterpart of the constructor's AutoAttachHandler.
            BusinessEngine.Default.AutoDetachHandler(this);
        }

        private void visualStateButton2_Click(object sender, RoutedEventArgs e)
        {

        }

        private void visualStateButton1_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void checkBox1_Checked(object sender, RoutedEventArgs e)
        {
            checkBox1.IsChecked = checkBox1.IsChecked;
        }


    }
}
