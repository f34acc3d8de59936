/*
 * Drives a two-level category picker: on load, the first combo box gets a placeholder row followed
 * by the shared shop item levels. Each selection there refills the second combo box with the
 * level-one items whose LevelID matches the chosen value.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using cn.fennonex.desktop.fenxiao.service.model.stat.shop;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    public partial class CategoryControl : UserControl
    {
        
        public CategoryControl()
        {
            this.InitializeComponent();
        }
      

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Builds the list only while the box is empty, so a repeated Loaded event doesn't
            // rebuild it.
            if (categoryone.Items.Count < 1)
            {
                var shopItemLevelDataTable = new ShopItemInfoDataSet.ShopItemLevelDataTable();
                // The placeholder row with key 0 is added before the merge, so index 0 selects it.
                shopItemLevelDataTable.Rows.Add(0, "请选择");
                shopItemLevelDataTable.Merge(StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevel);
                categoryone.ItemsSource = shopItemLevelDataTable;
                categoryone.SelectedIndex = 0;
            }
        }


        private void categoryone_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var value = categoryone.SelectedValue.ToString();
            // For example, a selected value of 3 keeps only the items with LevelID 3.
            var list = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelOne.ToList().FindAll(item => item.LevelID == int.Parse(categoryone.SelectedValue.ToString()));
            categorytwo.ItemsSource = list;
            categorytwo.SelectedIndex = 0;
        }
    }
}
