/*
 * A label that switches its named visual states as the mouse enters, leaves or is released over
 * it, as it gains or loses focus, and as it is enabled or disabled. Each handler calls
 * VisualStateManager.GoToState with transitions; if the label's template defines no state with
 * that name, the call changes nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;


namespace cn.fennonex.desktop.fenxiao.ui.control
{
    public class VisualStateLabel : Label
    {
        /// <summary>
        /// Hooks all the state handlers and sets a fixed font family when the label is created.
        /// </summary>
        public VisualStateLabel()
        {
            
            this.IsEnabledChanged += VisualStateLabel_IsEnabledChanged;
            this.GotFocus += VisualStateLabel_GotFocus;
            this.LostFocus += VisualStateLabel_LostFocus;
            this.MouseEnter += VisualStateLabel_MouseEnter;
            this.MouseLeave += VisualStateLabel_MouseLeave;
           
            this.MouseUp += VisualStateLabel_MouseUp;
            
            this.FontFamily = new FontFamily("汉仪中圆简");
            
        }
        private void VisualStateLabel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The state name is used exactly as the template must spell it; a template without
            // that name makes this call do nothing.
            VisualStateManager.GoToState(this, "MaouseUp", true);
        }

        private void VisualStateLabel_MouseLeave(object sender, MouseEventArgs e)
        {

            // Leaving with the mouse goes back to Normal, even if the label still has focus.
            VisualStateManager.GoToState(this, "Normal", true);
        }

        private void VisualStateLabel_MouseEnter(object sender, MouseEventArgs e)
        {

            VisualStateManager.GoToState(this, "MouseOver", true);
        }

        private void VisualStateLabel_LostFocus(object sender, RoutedEventArgs e)
        {

            VisualStateManager.GoToState(this, "Normal", true);
        }

        private void VisualStateLabel_GotFocus(object sender, RoutedEventArgs e)
        {

            // Focus maps to Selected, and LostFocus returns the label to Normal.
            VisualStateManager.GoToState(this, "Selected", true);
        }

        /// <summary>
        /// Disabled takes priority here, but a later mouse or focus event can still move the label
        /// to another state.
        /// </summary>
        private void VisualStateLabel_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsEnabled)
            {
                VisualStateManager.GoToState(this, "Normal", true);
            }
            else
            {
                VisualStateManager.GoToState(this, "Disabled", true);
            }
        }

    }
}
