using FennoNex.Material.ServiceDataContract.Message;
using System;
using System.Windows;
using System.Windows.Controls;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service;
using cn.fennonex.desktop.fenxiao.service.business;
using FennoNex.Material.ServiceDataContract;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// SystemMessageControl.xaml 的交互逻辑
    /// </summary>
    public partial class SysteSendMsg : Window
    {
        /// <summary>
        /// Shared helper used to show the result dialog after a send.
        /// </summary>
        GlobalHelper helper = new GlobalHelper();

        public SysteSendMsg()
        {            
            InitializeComponent();
        }

        /*
         * 发送私信
         */ 
        private void Serach_Click(object sender, RoutedEventArgs e)
        {
            // Before a click, mgsid must hold an integer and msgTitle, receiveName and mgsid must
            // have Content set: int.Parse and ToString throw otherwise.
            SendMessagesRequest request = new SendMessagesRequest();

            request.Content = cutRemark.Text.Trim();
            request.Title = msgTitle.Content.ToString();
            request.Token = BusinessEngine.Default.CurrentContext.Token;
            request.UserName = BusinessEngine.Default.CurrentContext.UserName;
            request.PMsgID = int.Parse(mgsid.Content.ToString());
            request.PersonalReceivers = receiveName.Content.ToString();
 
            SendMessagesResponse response = WSAgent.Invoke(RequestType.SendMessages.Name, request) as SendMessagesResponse;

            // A null response shows nothing, so the user gets no message when the call yields no
            // SendMessagesResponse.
            if (response != null)
            {
                helper.showMsg("提示", "短信发送成功", true);
            }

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
