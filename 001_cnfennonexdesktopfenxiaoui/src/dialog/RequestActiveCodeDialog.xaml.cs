/*
 * Collects an activation code and a code type in a dialog window. On confirm, it stores the typed
 * text and the type, clears the text box and returns a true dialog result, so callers read
 * ActiveCode and ActiveCodeType after ShowDialog returns true.
 */
using System.Windows;
using System.Windows.Controls;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// RequestActiveCodeDialog.xaml 的交互逻辑
    /// </summary>
    public partial class RequestActiveCodeDialog : Window
    {
        public RequestActiveCodeDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closing here leaves DialogResult unset, so ShowDialog returns false and the stored
        /// values are not updated.
        /// </summary>
        private void dialogInnerFrameControl_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        string _ActiveCode;
       internal  string ActiveCode
        {
            get { return _ActiveCode; }
            set { _ActiveCode = value; }
        }

        int _ActiveCodeType;
        internal int ActiveCodeType
        {
            get { return _ActiveCodeType; }
            set { _ActiveCodeType = value; }
        }

        private void visualStateButtonConfirm_Click(object sender, RoutedEventArgs e)
        {
            this._ActiveCode = this.visualStateTextBoxActiveCode.Text;
            // The type is 1 when SaleItem is selected and 2 otherwise.
            if (this.SaleItem.IsSelected)
            {
                this._ActiveCodeType = 1;
            }
            else {
                this._ActiveCodeType = 2;
            }
            // The text is already copied to _ActiveCode, so clearing the box does not lose it.
            this.visualStateTextBoxActiveCode.Clear();

            this.DialogResult =true;
            this.Close();
        }
    }
}
