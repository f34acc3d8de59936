/*
 * Runs a looping busy indicator: Show makes the control visible and starts the storyboard named
 * CycleStoryboard, and Close collapses the control and stops that storyboard.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    public partial class ProgressCycle : UserControl
    {
        Storyboard CycleStoryboard
        {
            get
            {
                // The resource is looked up by key on each access, so FindResource throws if the
                // key cannot be resolved from this control.
                return this.FindResource("CycleStoryboard") as Storyboard;
            }
        }

        public ProgressCycle()
        {
            InitializeComponent();
        }

        public void Show()
        {
            this.Visibility = Visibility.Visible;
            CycleStoryboard.Begin();
        }

        public void Close()
        {
            this.Visibility = Visibility.Collapsed;
            CycleStoryboard.Stop();
        }
    }
}
