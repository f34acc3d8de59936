/*
 * Shows and saves the login settings held on BusinessEngine.Default.CurrentConfig: the
 * save-password and auto-logon check boxes and the GH/FX logon status radio buttons. On Loaded the
 * controls are filled from the config. When the stored logon status is an empty string,
 * DefaultConfigUtils.CurrentVersionTag picks the default instead. The radio buttons and their
 * label are hidden unless UserLevelInt is 3. The Checked/Unchecked handlers keep the two check
 * boxes consistent, and btnSave_Click writes every control back to the config, with account and
 * password, then shows a confirmation dialog.
 */
using System.Windows;
using System.Windows.Controls;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using cn.fennonex.desktop.fenxiao.common;
using cn.fennonex.desktop.fenxiao.service.business;

namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    /// <summary>
    /// SystemSettingsManagementControl.xaml 的交互逻辑
    /// </summary>
    public partial class SystemSettingsManagementControl : UserControl
    {
        public SystemSettingsManagementControl()
        {
            InitializeComponent();
           
        }

        private void SystemSettingsManagementControl_Loaded(object sender, RoutedEventArgs e)
        {
            checkBoxSavePassword.IsChecked = BusinessEngine.Default.CurrentConfig.SAVEPASSWORD;
            checkBoxAutoLogon.IsChecked = BusinessEngine.Default.CurrentConfig.AUTOLOGON;
            // A stored status that is neither empty, "GH" nor "FX" leaves both radio buttons
            // untouched by this code.
            if (BusinessEngine.Default.CurrentConfig.LOGONSTATUS != "")
            {

                if (BusinessEngine.Default.CurrentConfig.LOGONSTATUS == "GH")
                {
                    rdoGH.IsChecked = true;
                }
                if (BusinessEngine.Default.CurrentConfig.LOGONSTATUS == "FX")
                {
                    rdoFX.IsChecked = true;
                }
            }
            else
            {

                // With no stored status, the version tag picks the option, so a fresh config still
                // shows a choice when the tag is FX or GH.
                if (DefaultConfigUtils.CurrentVersionTag == cn.fennonex.desktop.fenxiao.common.VersionTag.FX)
                {
                    rdoFX.IsChecked = true;
                }
                if (DefaultConfigUtils.CurrentVersionTag == cn.fennonex.desktop.fenxiao.common.VersionTag.GH)
                {
                    rdoGH.IsChecked = true;
                }
            }

            // The controls are only hidden, not disabled, so their checked state is still written
            // back by btnSave_Click.
            if (BusinessEngine.Default.CurrentContext.UserLevelInt != 3)
            {
                label1.Visibility = Visibility.Hidden;
                rdoGH.Visibility =System.Windows.Visibility.Hidden;
                rdoFX.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Auto-logon needs a saved password, so checking it also checks save-password;
        /// checkBoxSavePassword_Unchecked keeps the same rule from the other side.
        /// </summary>
        private void checkBoxAutoLogon_Checked(object sender, RoutedEventArgs e)
        {
            checkBoxSavePassword.IsChecked = true;
        }

        private void checkBoxAutoLogon_Unchecked(object sender, RoutedEventArgs e)
        {

        }

        private void checkBoxSavePassword_Checked(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Clearing save-password also clears auto-logon, so auto-logon is never left on without a
        /// saved password.
        /// </summary>
        private void checkBoxSavePassword_Unchecked(object sender, RoutedEventArgs e)
        {
            checkBoxAutoLogon.IsChecked = false;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if((bool)checkBoxSavePassword.IsChecked )
            {
                BusinessEngine.Default.CurrentConfig.SAVEPASSWORD = true;
            }
            else
            {
                BusinessEngine.Default.CurrentConfig.SAVEPASSWORD = false;
            }
            if ((bool)checkBoxAutoLogon.IsChecked)
            {
                BusinessEngine.Default.CurrentConfig.AUTOLOGON = true;
            }
            else
            {
                BusinessEngine.Default.CurrentConfig.AUTOLOGON = false;
            }
            // GH is tested first, so it wins if both are checked; with neither checked the status
            // becomes an empty string, and the next Loaded then falls back to the version tag.
            if ((bool)rdoGH.IsChecked)
            {
                BusinessEngine.Default.CurrentConfig.LOGONSTATUS = "GH";
            }
            else if ((bool)rdoFX.IsChecked)
            {
                BusinessEngine.Default.CurrentConfig.LOGONSTATUS = "FX";
            }
            else
            {
                BusinessEngine.Default.CurrentConfig.LOGONSTATUS = "";
            }
            // The current user's name is stored with the settings on every save;
            // ModelContainer.md5pwd is stored only when saving the password is chosen.
            BusinessEngine.Default.CurrentConfig.ACCOUNT = BusinessEngine.Default.CurrentContext.User.UserName;
            BusinessEngine.Default.CurrentConfig.PASSWORD = (bool)checkBoxSavePassword.IsChecked ? ModelContainer.md5pwd : "";
            FennonexMessageBox box = new FennonexMessageBox
            {
                Title = "系统设置",
                ImgAddr = "../../../Resources/icons/yellow-tip50.png",
                Message = string.Format("保存成功", new object[0])
            };
            box.ShowDialog(Window.GetWindow(this), false, false);
        }
    }
}
