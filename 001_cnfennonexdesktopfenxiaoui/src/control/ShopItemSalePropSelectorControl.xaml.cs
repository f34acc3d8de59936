/*
 * Multi-select control for the sale property values of one item. CurrentShopTOPItemID filters the
 * shared value list in StaticFieldsFactory into the combo box. Check boxes inside it add or remove
 * a value's name in SelectedSaleProps and its VID in SelectedTOPSalePropIDs.
 * OriginalSelectedSaleProps seeds the selection and marks matching items as selected, so the item
 * ID must be set first for there to be items to mark. Each change to the selected or original
 * names recomputes ReadyToUpdate, and the lists are replaced rather than edited in place so that
 * the property callbacks fire.
 */
using cn.fennonex.desktop.fenxiao.service.model.stat;
using cn.fennonex.desktop.fenxiao.service.model.stat.shop;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    public partial class ShopItemSalePropSelectorControl : UserControl
    {
        /// <summary>
        /// The default is an empty list, so Contains and Count in the handlers and in
        /// CheckReadyToUpdate work before any value is assigned.
        /// </summary>
        public static DependencyProperty SelectedSalePropsProperty = DependencyProperty.Register("SelectedSaleProps", typeof(List<string>), typeof(ShopItemSalePropSelectorControl), new PropertyMetadata(new List<string>(),
            new PropertyChangedCallback(SelectedSalePropsChanged)));

        public static DependencyProperty OriginalSelectedSalePropsProperty = DependencyProperty.Register("OriginalSelectedSaleProps", typeof(List<string>), typeof(ShopItemSalePropSelectorControl), new PropertyMetadata(new List<string>(),
            new PropertyChangedCallback(OriginalSelectedSalePropsChanged)));

        /// <summary>
        /// The default -1 means no item has been chosen yet; the combo box items are only rebuilt
        /// when this value actually changes, so assigning the same ID again does not refresh them.
        /// </summary>
        public static DependencyProperty CurrentShopTOPItemIDProperty = DependencyProperty.Register("CurrentShopTOPItemID", typeof(int), typeof(ShopItemSalePropSelectorControl), new PropertyMetadata(-1,
            new PropertyChangedCallback(CurrentShopTOPItemIDChanged)));

        public static DependencyProperty SelectedTOPSalePropIDsProperty = DependencyProperty.Register("SelectedTOPSalePropIDs", typeof(List<string>), typeof(ShopItemSalePropSelectorControl), new PropertyMetadata(new List<string>(),
                    new PropertyChangedCallback(SelectedTOPSalePropIDsChanged)));

        public static DependencyProperty ReadyToUpdateProperty = DependencyProperty.Register("ReadyToUpdate", typeof(bool), typeof(ShopItemSalePropSelectorControl), new PropertyMetadata(false,
                            new PropertyChangedCallback(ReadyToUpdateChanged)));

        public ShopItemSalePropSelectorControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 选中的销售属性
        /// </summary>
        public List<string> SelectedSaleProps
        {
            get { return GetValue(SelectedSalePropsProperty) as List<string>; }
            set { SetValue(SelectedSalePropsProperty, value); }
        }

        /// <summary>
        /// 集市商品 原始选中的销售属性
        /// </summary>
        public List<string> OriginalSelectedSaleProps
        {
            get { return GetValue(OriginalSelectedSalePropsProperty) as List<string>; }
            set { SetValue(OriginalSelectedSalePropsProperty, value); }
        }

        /// <summary>
        /// 当前操作的集市商品ID
        /// </summary>
        public int CurrentShopTOPItemID
        {
            get { return (int)GetValue(CurrentShopTOPItemIDProperty); }
            set
            {
                SetValue(CurrentShopTOPItemIDProperty, value);
            }
        }

        /// <summary>
        /// 选中的集市商品销售属性vid列表
        /// </summary>
        public List<string> SelectedTOPSalePropIDs
        {
            get { return (List<string>)GetValue(SelectedTOPSalePropIDsProperty); }
            set { SetValue(SelectedTOPSalePropIDsProperty, value); }
        }

        private void comboBoxSaleProp_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the index keeps the combo box from holding a selection, so choosing happens
            // only through the check boxes; the second SelectionChanged raised by this reset sets
            // -1 again, which is no change, so it does not loop.
            this.comboBoxSaleProp.SelectedIndex = -1;
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            var chk = sender as CheckBox;

            // The check box label text is the key for the selected names, and the Contains test
            // keeps that list free of duplicates.
            if (!this.SelectedSaleProps.Contains(chk.Content.ToString()))
            {
                // A new list is built and assigned because WPF raises the change callback only
                // when the stored value differs, and List equality is by reference; adding to the
                // existing list would skip SelectedSalePropsChanged and leave ReadyToUpdate stale.
                List<string> temp = new List<string>(this.SelectedSaleProps);
                temp.Add(chk.Content.ToString());
                this.SelectedSaleProps = temp;
            }

            // This looks up the value by name among the values of the current item only.
            ShopItemSalePropValueModel model = StaticFieldsFactory.ShopItemSalePropValueInstance.Find(s => s.Name == chk.Content.ToString() && int.Parse(s.PID) == this.CurrentShopTOPItemID);

            // Find returns the first matching entry. When nothing matches, only the name list has
            // changed and the VID list stays as it was.
            if (model != null)
            {
                if (!this.SelectedTOPSalePropIDs.Contains(model.VID))
                {
                    List<string> temp = new List<string>(this.SelectedTOPSalePropIDs);
                    temp.Add(model.VID);
                    this.SelectedTOPSalePropIDs = temp;
                }
            }
        }

        /// <summary>
        /// Mirrors CheckBox_Checked: removes the label from SelectedSaleProps and the matching VID
        /// from SelectedTOPSalePropIDs, again through copied lists so the callbacks run.
        /// </summary>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            var chk = sender as CheckBox;

            if (this.SelectedSaleProps.Contains(chk.Content.ToString()))
            {
                List<string> temp = new List<string>(this.SelectedSaleProps);
                temp.Remove(chk.Content.ToString());
                this.SelectedSaleProps = temp;
            }

            ShopItemSalePropValueModel model = StaticFieldsFactory.ShopItemSalePropValueInstance.Find(s => s.Name == chk.Content.ToString() && int.Parse(s.PID) == this.CurrentShopTOPItemID);

            if (model != null)
            {
                if (this.SelectedTOPSalePropIDs.Contains(model.VID))
                {
                    List<string> temp = new List<string>(this.SelectedTOPSalePropIDs);
                    temp.Remove(model.VID);
                    this.SelectedTOPSalePropIDs = temp;
                }
            }
        }

        /// <summary>
        /// 刷新销售属性列表(级联属性列表)
        /// </summary>
        public void RefreashComboBoxSalePropItems()
        {
            // Where is lazy, so the filter runs when the combo box enumerates it. Each PID must
            // parse as an integer or int.Parse throws. With the default ID of -1, only entries
            // whose PID parses to -1 would show.
            this.comboBoxSaleProp.ItemsSource = StaticFieldsFactory.ShopItemSalePropValueInstance.Where(c => int.Parse(c.PID) == this.CurrentShopTOPItemID);
        }

        /// <summary>
        /// 根据 原始选中的销售属性 进行绑定
        /// </summary>
        public void BindComboBoxOriginalSaleProps()
        {
            // Needs RefreashComboBoxSalePropItems to have run, so CurrentShopTOPItemID must be set
            // before OriginalSelectedSaleProps; otherwise there is nothing to mark and the method
            // does nothing.
            if (this.comboBoxSaleProp.ItemsSource != null)
            {
                IEnumerable<ShopItemSalePropValueModel> list = this.comboBoxSaleProp.ItemsSource as IEnumerable<ShopItemSalePropValueModel>;

                if (list != null)
                {
                    List<ShopItemSalePropValueModel> temp = new List<ShopItemSalePropValueModel>();

                    foreach (var item in list)
                    {
                        // Each item is copied into a new model, so setting IsSelected here does
                        // not touch the shared entries in StaticFieldsFactory.
                        ShopItemSalePropValueModel model = new ShopItemSalePropValueModel();
                        model.ID = item.ID;
                        model.Name = item.Name;
                        model.PID = item.PID;
                        model.VID = item.VID;
                        // Matching is by display name. For example, with originals ["Red"], the
                        // item named "Red" is marked and every other item of this ID is cleared.
                        if (this.OriginalSelectedSaleProps.Contains(item.Name))
                            model.IsSelected = true;
                        else
                            model.IsSelected = false;

                        temp.Add(model);
                    }

                    // Replacing ItemsSource with the materialized copies also ends the lazy query,
                    // so later enumerations reuse these marked models.
                    this.comboBoxSaleProp.ItemsSource = temp;
                }
            }
        }

        private void CheckReadyToUpdate()
        {
            // For example, originals ["Red","Blue"] and selection ["Blue","Red"] have equal counts
            // and every name is found, so the result is false. A selection of ["Red"] differs in
            // count and gives true straight away.
            if (this.SelectedSaleProps.Count != this.OriginalSelectedSaleProps.Count)
            {
                this.ReadyToUpdate = true;
            }
            else
            {
                foreach (var item in this.SelectedSaleProps)
                {
                    if (!this.OriginalSelectedSaleProps.Contains(item))
                    {
                        this.ReadyToUpdate = true;
                        return;
                    }
                }

                this.ReadyToUpdate = false;
            }
        }

        public bool ReadyToUpdate
        {
            get { return (bool)GetValue(ReadyToUpdateProperty); }
            set { SetValue(ReadyToUpdateProperty, value); }
        }

        /// <summary>
        /// Runs only when a different list instance is assigned, which the check box handlers
        /// ensure by copying.
        /// </summary>
        private static void SelectedSalePropsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is ShopItemSalePropSelectorControl)
            {
                var control = obj as ShopItemSalePropSelectorControl;

                if (args.NewValue != null && args.NewValue is List<string>)
                {
                    control.CheckReadyToUpdate();
                }
            }
        }

        private static void OriginalSelectedSalePropsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is ShopItemSalePropSelectorControl)
            {
                var control = obj as ShopItemSalePropSelectorControl;

                if (args.NewValue != null && args.NewValue is List<string>)
                {
                    var v = args.NewValue as List<string>;
                    // Both properties now share one list instance. The handlers copy before adding
                    // or removing, so the original list itself is not changed by later clicks.
                    control.SelectedSaleProps = v;
                    control.BindComboBoxOriginalSaleProps();
                    control.CheckReadyToUpdate();
                }
            }
        }

        private static void CurrentShopTOPItemIDChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is ShopItemSalePropSelectorControl)
            {
                var control = obj as ShopItemSalePropSelectorControl;

                // The boxed int is always present here, so every real change of the item ID
                // reloads the value list.
                if (args.NewValue != null && args.NewValue is int)
                {
                    control.RefreashComboBoxSalePropItems();
                }
            }
        }

        /// <summary>
        /// Empty callback: a change to the VID list causes no further work in this control.
        /// </summary>
        private static void SelectedTOPSalePropIDsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
        }

        /// <summary>
        /// Empty callback: ReadyToUpdate is only published for bindings and is not read back here.
        /// </summary>
        private static void ReadyToUpdateChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
        }
    }
}
