/*
 * Button that drives its template's visual states by name from mouse, focus and enabled changes
 * instead of relying on built-in state handling. The constructor subscribes one handler per event,
 * and each handler calls VisualStateManager.GoToState with a fixed state name and transitions on.
 * The template must define states named "mouseenter", "normal", "pressed", "focused", "enabled"
 * and "disabled"; a name it lacks makes GoToState return false and leaves the look unchanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// 带有visualsttae效果的button
    /// </summary>
    public class VisualStateButton:Button
    {
        public VisualStateButton()
        {
            this.MouseEnter += new MouseEventHandler(VisualStateButton_MouseEnter);
            this.MouseLeave += new MouseEventHandler(VisualStateButton_MouseLeave);
            this.MouseDown += new MouseButtonEventHandler(VisualStateButton_MouseDown);
            this.MouseUp += new MouseButtonEventHandler(VisualStateButton_MouseUp);
            this.GotFocus += new RoutedEventHandler(VisualStateButton_GotFocus);
            this.LostFocus += new RoutedEventHandler(VisualStateButton_LostFocus);
            this.IsEnabledChanged += new DependencyPropertyChangedEventHandler(VisualStateButton_IsEnabledChanged);
            // A local value, so it takes precedence over any FontFamily set by a style.
            this.FontFamily = new FontFamily("微软雅黑");
        }

        void VisualStateButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // After release the pointer is still over the button, so it returns to the hover state
            // rather than "normal".
            VisualStateManager.GoToState(this, "mouseenter", true);
        }

        void VisualStateButton_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Reads the new IsEnabled value, so the state always matches the current enabled flag.
            if (this.IsEnabled)
            {
                VisualStateManager.GoToState(this, "enabled", true);
            }
            else
            {
                VisualStateManager.GoToState(this, "disabled", true);
            }
        }

        void VisualStateButton_LostFocus(object sender, RoutedEventArgs e)
        {
            VisualStateManager.GoToState(this, "focused", true);
        }

        void VisualStateButton_GotFocus(object sender, RoutedEventArgs e)
        {
            VisualStateManager.GoToState(this, "pressed", true);
        }

        void VisualStateButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            VisualStateManager.GoToState(this, "pressed", true);
        }

        void VisualStateButton_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the button resets to "normal" even if it was pressed.
            VisualStateManager.GoToState(this, "normal", true);
        }

        void VisualStateButton_MouseEnter(object sender, MouseEventArgs e)
        {
            VisualStateManager.GoToState(this, "mouseenter", true);
        }
    }
}
