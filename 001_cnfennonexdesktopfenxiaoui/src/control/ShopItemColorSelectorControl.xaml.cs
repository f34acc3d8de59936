/*
 * Lets the user pick colors for a shop item and reports through the ReadyToUpdate property whether
 * the current selection differs from the original one. Setting OriginalSelectedColors copies that
 * list reference into SelectedColors and reruns the comparison, and assigning SelectedColors
 * reruns it as well. CurrentShopTOPItemID filters the color combo box down to the sale properties
 * whose TOPClassID matches the current item. The combo box clears its own selection after each
 * pick, so it acts as a picker and not as a display of the chosen value.
 */
using FennoNex.Material.DomainModule.Wares;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using cn.fennonex.desktop.fenxiao.service.model.stat.shop;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// ShopItemColorSelectorControl.xaml 的交互逻辑
    /// </summary>
    public partial class ShopItemColorSelectorControl : UserControl
    {
        public ShopItemColorSelectorControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The change callback runs only when a different list instance is assigned; adding or
        /// removing strings in the existing list does not rerun CheckReadyToUpdate.
        /// </summary>
        public static DependencyProperty SelectedColorsProperty = DependencyProperty.Register("SelectedColors", typeof(List<string>), typeof(ShopItemColorSelectorControl), new PropertyMetadata(new List<string>(), 
            (DependencyObject obj, DependencyPropertyChangedEventArgs args) =>
            {
                if (obj is ShopItemColorSelectorControl)
                {
                    ShopItemColorSelectorControl ownerControl = obj as ShopItemColorSelectorControl;
                    if (args.NewValue != null && args.NewValue is List<string>)
                    {
                        ownerControl.CheckReadyToUpdate();
                    }
                }
            }));

        public List<string> SelectedColors
        {
            get { return (List<string>)this.GetValue(SelectedColorsProperty); }
            set { this.SetValue(SelectedColorsProperty, value); }
        }

        /// <summary>
        /// Assigning this property resets the working selection to the given list and recalculates
        /// ReadyToUpdate.
        /// </summary>
        public static DependencyProperty OriginalSelectedColorsProperty = DependencyProperty.Register("OriginalSelectedColors", typeof(List<string>), typeof(ShopItemColorSelectorControl), new PropertyMetadata(new List<string>(),
        (DependencyObject obj, DependencyPropertyChangedEventArgs args) =>
        {
            if (obj is ShopItemColorSelectorControl)
            {
                ShopItemColorSelectorControl ownerControl = obj as ShopItemColorSelectorControl;
                if (args.NewValue != null && args.NewValue is List<string>)
                {
                    List<string> originalSelectedColors = (List<string>)args.NewValue;
                    // SelectedColors now refers to the same list instance as the original, so the
                    // later check finds equal counts and contents and sets ReadyToUpdate to false.
                    ownerControl.SelectedColors = originalSelectedColors;
                    ownerControl.BindComboBoxOriginalColors();
                    //对比是否体现要查看是否可以更新 bool类型的ReadyToUpdate属性

                    ownerControl.CheckReadyToUpdate();
                }
            }
        }));

        public List<string> OriginalSelectedColors
        {
            get { return (List<string>)this.GetValue(OriginalSelectedColorsProperty); }
            set { this.SetValue(OriginalSelectedColorsProperty, value); }
        }

        /// <summary>
        /// Reads the item ID through CurrentShopTOPItemIDProperty; assigning it refilters the combo
        /// box items.
        /// </summary>
        public int CurrentShopTOPItemID
        {
            get { return (int)this.GetValue(CurrentShopTOPItemIDProperty); }
            set { this.SetValue(CurrentShopTOPItemIDProperty, value); }
        }
        /// <summary>
        /// 该属性用来动态刷新选项
        /// </summary>
        public static DependencyProperty CurrentShopTOPItemIDProperty = DependencyProperty.Register("CurrentShopTOPItemID", typeof(int), typeof(ShopItemColorSelectorControl), new PropertyMetadata(-1,
        (DependencyObject arg1, DependencyPropertyChangedEventArgs arg2) =>
        {
            if (arg1 is ShopItemColorSelectorControl)
            {
                ShopItemColorSelectorControl owner = arg1 as ShopItemColorSelectorControl;
                if (arg2.NewValue != null && arg2.NewValue is int)
                {
                    owner.RefreashComboBoxColorItems();
                }
            }
        }));

        public List<string> SelectedTOPColorIDs
        {
            get { return (List<string>)this.GetValue(SelectedTOPColorIDsProperty); }
            set { this.SetValue(SelectedTOPColorIDsProperty, value); }
        }

        public static DependencyProperty SelectedTOPColorIDsProperty = DependencyProperty.Register("SelectedTOPColorIDs", typeof(List<string>), typeof(ShopItemColorSelectorControl), new PropertyMetadata(new List<string>(),
            (DependencyObject arg1, DependencyPropertyChangedEventArgs arg2) =>
            {
                if (arg1 is ShopItemColorSelectorControl)
                {
                    ShopItemColorSelectorControl owner = arg1 as ShopItemColorSelectorControl;
                    if (arg2.NewValue != null && arg2.NewValue is List<string>)
                    {
                        List<string> IDs = arg2.NewValue as List<string>;
                    }
                }
            }));

        private void comboBoxShopItemColor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //选中的颜色不显示
            comboBoxColor.SelectedIndex = -1;
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Compares the two lists as sets by count and membership; order does not matter. For
        /// example, original {"a","b"} and selected {"b","a"} give false, selected {"a"} gives true
        /// because the counts differ, and selected {"a","a"} against {"a","b"} gives false because
        /// every entry is found.
        /// </summary>
        private void CheckReadyToUpdate()
        {
            // A difference in count alone is enough to mark the selection as changed, without
            // looking at the entries.
            if (this.SelectedColors.Count != this.OriginalSelectedColors.Count)
            {
                this.ReadyToUpdate = true;
            }
            else
            {
                foreach (string id in this.SelectedColors)
                {
                    if (!this.OriginalSelectedColors.Contains(id))
                    {
                        this.ReadyToUpdate = true;
                        // Returning on the first entry that is not in the original list skips the
                        // final reset to false.
                        return;
                    }
                }
                this.ReadyToUpdate = false;
            }
        }


        /// <summary>
        /// ReadyToUpdate is a plain bool that CheckReadyToUpdate writes; it defaults to false.
        /// </summary>
        public static DependencyProperty ReadyToUpdateProperty = DependencyProperty.Register("ReadyToUpdate", typeof(bool), typeof(ShopItemColorSelectorControl), new PropertyMetadata(false,
            (DependencyObject obj,DependencyPropertyChangedEventArgs args)=>
            {
                if(obj is ShopItemColorSelectorControl)
                {
                    ShopItemColorSelectorControl ownerControl = obj as ShopItemColorSelectorControl;
                    if (args.NewValue != null && args.NewValue is bool)
                    {
                        bool needChange = (bool)args.NewValue;
                        
                    }
                }
            }));

        public bool ReadyToUpdate
        {
            get { return (bool)this.GetValue(ShopItemColorSelectorControl.ReadyToUpdateProperty); }
            set { this.SetValue(ShopItemColorSelectorControl.ReadyToUpdateProperty, value); }
        }

        public void RefreashComboBoxColorItems()
        {
            // Where returns a lazy query whose lambda reads CurrentShopTOPItemID each time the
            // combo box enumerates it. The combo box therefore lists only the shared sale
            // properties whose TOPClassID equals the current item ID.
            comboBoxColor.ItemsSource = StaticFieldsFactory.ShopItemSalePropInstance.Where(c => c.TOPClassID == this.CurrentShopTOPItemID);
        }

        public void BindComboBoxOriginalColors()
        {
        }
    }
}
