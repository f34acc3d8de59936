/*
 * Code-behind for a WPF user control. The constructor runs InitializeComponent, and the class
 * supplies click handlers for several order buttons and a price-filter button, plus a selection
 * handler for an area combo box.
 */
using cn.fennonex.desktop.fenxiao.ui.control;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    public partial class ShopOrderByControl : UserControl
    {
        public ShopOrderByControl()
        {
              
            // InitializeComponent loads the paired XAML, so any named element is only usable after
            // this call.
            InitializeComponent();
        }

        private void btnOrderByDefault_Click(object sender, RoutedEventArgs e)
        {

        } 
        private void btnOrderByRenqi_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnOrderByVolume_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnOrderByPrice_Click(object sender, RoutedEventArgs e)
        {
        }
        private void vsbtnFilterByPrice_Click(object sender, RoutedEventArgs e)
        {
        }

        private void cmboxArea_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
