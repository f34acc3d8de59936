/*
 * Modal prompt for the pay password. When OK is clicked with six or more characters, the dialog
 * stores the password, sets DialogResult true and closes, and the caller then reads PayPassword or
 * its MD5 form PayPasswordMd5. Cancel, the frame's close button or any other close leaves the
 * password unset.
 */
using System;
using System.Windows;
using System.Windows.Input;
using cn.fennonex.desktop.fenxiao.common;

namespace cn.fennonex.desktop.fenxiao.ui.dialog {
    /// <summary>
    /// 支付密码输入框
    /// </summary>
    public partial class RequestPayPWDDialog : Window {
        #region 依赖属性
        public static readonly DependencyProperty MessageProperty =
                                    DependencyProperty.Register("Message", typeof(string),
                                                                typeof(RequestPayPWDDialog),
                                                                    new PropertyMetadata("请输入您的支付密码：", new PropertyChangedCallback(MessagePropertyChanged)));

        private static void MessagePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
        }
        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public RequestPayPWDDialog() {
            InitializeComponent();
        }
        #endregion
        #region 私有成员
        /// <summary>
        /// Stays null until OK accepts an entry; nothing else sets it.
        /// </summary>
        private string _PayPassword;
        #endregion
        #region 公共属性
        public string Message {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }
        /// <summary>
        ///  获取输入的密码数据
        /// </summary>
        internal string PayPassword {
            get { return _PayPassword; }
        }

        /// <summary>
        /// The hash is taken from the stored password on each read and is not kept.
        /// </summary>
        internal string PayPasswordMd5 {
            get { return GlobalHelper.GetMd5Str(_PayPassword); }
        }
        #endregion
        #region 事件处理器
        /// <summary>
        /// 确认
        /// </summary>
        private void visualStateButtonOk_Click(object sender, RoutedEventArgs e) {
            // A five-character entry shows the hint and keeps the dialog open with nothing stored;
            // a six-character entry is accepted.
            if (passwordBoxPassword.Password.Length < 6) {
                FennonexMessageBox msg = new FennonexMessageBox();
                msg.Title = "提示";
                msg.Message = "密码至少需要6位。";

                StudioExtension.ShowDialog(msg, Window.GetWindow(this), false, false);
            }
            else {
                DialogResult = true;
                // The password is copied before Clear, because Clear empties the box.
                _PayPassword = passwordBoxPassword.Password;
                passwordBoxPassword.Clear();
                this.Close();
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void visualStateButtonCancel_Click(object sender, RoutedEventArgs e) {
            // No DialogResult is set here, so ShowDialog returns false.
            this.Close();
        }

        /// <summary>
        /// 密码更改时
        /// </summary>
        private void passwordBoxPassword_PasswordChanged(object sender, RoutedEventArgs e) {
            // Any non-empty entry enables OK; entries of one to five characters are then stopped
            // by the six-character check in the click handler.
            if (passwordBoxPassword.Password.Length > 0) {
                visualStateButtonOk.IsEnabled = true;
            }
            else {
                visualStateButtonOk.IsEnabled = false;
            }
        }

        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e) {
            Close();
        }

        /// <summary>
        /// This runs on every activation, so focus goes back to the box each time the window comes
        /// to the front.
        /// </summary>
        private void window_Activated(object sender, EventArgs e) {
            passwordBoxPassword.Focus();
        }

        /// <summary>
        /// This lets a press on the frame drag the window; DragMove needs the left button held,
        /// which this event ensures.
        /// </summary>
        private void dialogInnerFrameControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            DragMove();
        }
        #endregion
    }
}
