/*
 * Asks for an operation password in a WPF window and hands it back through PayPassword. The OK
 * handler refuses an empty password with a warning box. Otherwise it sets DialogResult to true,
 * stores the password, clears the box and closes. The OK button is enabled only while the box
 * holds text, and activating the window puts focus back in the box.
 */
using cn.fennonex.desktop.fenxiao.ui.control;

using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    public partial class BuyRequestDialog : Window
    {
        private string _PayPassword;
        /// <summary>
        /// The flag only switches the element named show between Visible and Hidden, and Hidden
        /// still keeps its layout space.
        /// </summary>
        public BuyRequestDialog(bool isshow)
        {
            InitializeComponent();
            if (isshow)
            {
                show.Visibility = System.Windows.Visibility.Visible;
            }
            else
                show.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Stays null unless OK succeeds, so after Cancel or a frame close it returns null.
        /// </summary>
        internal string PayPassword
        {
            get { return _PayPassword; }
        }

        private void visualStateButtonOk_Click(object sender, RoutedEventArgs e)
        {
            if (passwordBoxPassword.Password.Length == 0)
            {
                FennonexMessageBox messageBox = new FennonexMessageBox();
                messageBox.Title = "请输入操作密码";
                messageBox.Message = string.Format("操作密码不可以为空！", MessageBoxButton.OK, MessageBoxImage.Warning);
                messageBox.ShowDialog(Window.GetWindow(this), false, false); 
            }
            else
            {
                // The password is copied before Clear runs, because Clear empties Password and the
                // copy would then be empty.
                base.DialogResult = true;
                _PayPassword = passwordBoxPassword.Password;
                passwordBoxPassword.Clear();
                base.Close();
            }
        }

        private void visualStateButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            base.Close();
        }
        private void passwordBoxPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (passwordBoxPassword.Password.Length > 0)
            {
                visualStateButtonOk.IsEnabled = true;
            }
            else
            {
                visualStateButtonOk.IsEnabled = false;
            }
        }

        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            base.Close();
        }

        private void window_Activated(object sender, EventArgs e)
        {
            passwordBoxPassword.Focus();
        }

        /// <summary>
        /// Lets the user move the window by dragging the inner frame with the left button.
        /// </summary>
        private void dialogInnerFrameControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            base.DragMove();
        }
    }
}
