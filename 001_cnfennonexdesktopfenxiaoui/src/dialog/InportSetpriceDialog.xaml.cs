/*
 * Modal prompt that collects a purchase price and a contact text and hands them back to the
 * caller. The constructor picks the prompt text from a type key. The OK handler validates the
 * price box, converts it according to the combo box selection, stores the results in InPrice, Sign
 * and QQWangw, and closes with DialogResult true. Cancel and the frame's close button set isclose
 * instead, so after ShowDialog returns, a caller tells the outcomes apart by DialogResult or
 * isclose.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using cn.fennonex.desktop.fenxiao.ui.control;
using System.Text.RegularExpressions;
using System.Windows.Controls.Primitives;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// 设置进货单价
    /// </summary>
    public partial class InportSetpriceDialog : Window
    {
        public string Message { get; set; }

        private string _InPrice;

        public bool isclose { get; set; }

        internal string InPrice { get { return _InPrice; } }

        /// <summary>
        /// Static, so the prompt is shared by all instances: a type key other than the three
        /// handled leaves the text chosen by an earlier dialog.
        /// </summary>
        private static string content;

        public string QQWangw
        {
            get;
            set;
        }

        
        public int Sign
        {
            get;
            set;
        }

        public InportSetpriceDialog(string type)
        {
            switch (type)
            {
                case "inprice":
                    content = "  请设置该商品的进货单价：";
                    break;
                case "QQName":
                    content = "  请填写QQ或旺旺：";
                    break;
                case "all":
                    content = "  请设置该商品的进货单价：";
                    break;
            }
            InitializeComponent();
            
            visualStateTextBoxMessage.Text = content;
        }

        private void visualStateButtonOk_Click(object sender, RoutedEventArgs e)
        {
            int sel = this.comboBox1.SelectedIndex;
            // An empty box is rejected before any parsing, and the dialog stays open on both error
            // paths.
            if (inprice.Text.Length == 0)
            {
                FennonexMessageBox messageWindow = new FennonexMessageBox();
                messageWindow.Title = "温馨提示";
                messageWindow.Message = string.Format("小伙伴，请填写进价之后再次点击按钮", MessageBoxButton.OK, MessageBoxImage.Warning);
                messageWindow.ShowDialog(Window.GetWindow(this), false, false);
            }
            else
            {
                if (!IsNumeric(inprice.Text,sel))
                {
                    FennonexMessageBox messageWindow = new FennonexMessageBox();
                    messageWindow.Title = "温馨提示";
                    messageWindow.Message = string.Format(sel==1?"小伙伴，您填写的进价不能超过100，进价只需填写百分比的佣金数字，比如300%，只需填写300":"小伙伴，您需填写数字格式的进价", MessageBoxButton.OK, MessageBoxImage.Warning);
                    messageWindow.ShowDialog(Window.GetWindow(this), false, false);
                }
                else
                {
                    // Index 0 keeps the text as typed. Index 1 treats it as a percentage, e.g.
                    // "35" becomes "0.35", and sets Sign to 1. For any other index InPrice and
                    // Sign keep their earlier values, yet the dialog still closes with success.
                    if (sel.Equals(0))
                    {
                        this._InPrice = inprice.Text;
                    }
                    else if (sel.Equals(1))
                    {
                        this._InPrice = (double.Parse(inprice.Text) / 100).ToString();
                        Sign = (int)sel;
                    }
                    QQWangw = QQWw.Text.Trim();
                    this.DialogResult = true;
                    // InPrice already holds its own string, so clearing the box leaves the result
                    // intact.
                    this.inprice.Clear();
                    this.Close();
                }
            }
        }

        private void visualStateButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            // No DialogResult is set, so a modal ShowDialog returns false, and isclose records the
            // cancel for the caller.
            this.isclose = true;
        }

        private void passwordBoxPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // OK is enabled only while the price box holds text.
            if (inprice.Text.Length > 0)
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
            this.Close();
            this.isclose = true;
        }

        private void window_Activated(object sender, EventArgs e)
        {
            // The price box gets focus every time the window is activated, not only when it is
            // first shown.
            this.inprice.Focus();
        }

        private void dialogInnerFrameControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }


        /// <summary>
        /// Accepts only unsigned digits with an optional fraction of one to three digits: "12.5"
        /// passes, while "-3", ".5" and "1.2345" fail. For type 1 (percentage), values above 100
        /// also fail, so "100" passes but "100.5" does not.
        /// </summary>
        private static bool IsNumeric(string str,int type)
        {
            Regex reg1 = new Regex(@"^[0-9]+(\.[0-9]{1,3})?$");
            //用Regex类判断str是否为数字
            if (reg1.IsMatch(str))
            {
                double d = double.Parse(str);
                if (type == 1)
                {
                    if (d > 100)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
    }
}
