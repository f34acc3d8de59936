/*
 * Hosts the CSV item import view: the constructor registers the control with the default business
 * engine, and the import button opens the import dialog owned by the containing window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.ui.dialog;


namespace cn.fennonex.desktop.fenxiao.ui.control.module
{
    public partial class CsvItemImportManagementControl : UserControl , IBusinessEventHandler
    {
        public CsvItemImportManagementControl()
        {
            InitializeComponent();
            BusinessEngine.Default.AutoAttachHandler(this);
        }

        private void visualStateButtonImport_Click(object sender, RoutedEventArgs e)
        {
            var view = new InportData();
            view.ShowDialog(Window.GetWindow(this), false, false);
        }

        /// <summary>
        /// Reverses the registration made in the constructor.
        /// </summary>
        public void DeatchHandlers()
        {
            BusinessEngine.Default.AutoDetachHandler(this);
        }


    }
}
