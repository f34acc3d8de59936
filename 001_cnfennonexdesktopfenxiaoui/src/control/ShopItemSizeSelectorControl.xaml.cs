/*
 * Tracks which sizes are chosen for a shop item and whether that choice differs from an original
 * set. The state lives in dependency properties, so parent views can bind to it. Assigning
 * OriginalSelectedSizes copies it into SelectedSizes and recomputes ReadyToUpdate. Assigning a new
 * SelectedSizes list also recomputes ReadyToUpdate. Changing CurrentShopTOPItemID calls
 * RefreashComboBoxSizeItems, and the size combo box clears its own selection whenever one is made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// ShopItemSizeSelectorControl.xaml 的交互逻辑
    /// </summary>
    public partial class ShopItemSizeSelectorControl : UserControl
    {


        #region "SelectedSizes"

        /// <summary>
        /// Gets or sets selected sizes.
        /// </summary>
        public List<string> SelectedSizes
        {
            // The "as" cast yields null rather than throwing if the stored value is not a
            // List<string>. Change callbacks run only when a different list object is assigned, so
            // adding to or removing from the current list does not recompute ReadyToUpdate.
            get { return base.GetValue(SelectedSizesProperty) as List<string>; }
            set { base.SetValue(SelectedSizesProperty, value); }
        }
        /// <summary>
        /// 定义选中字段
        /// </summary>
        public static DependencyProperty SelectedSizesProperty = DependencyProperty.Register("SelectedSizes", typeof(List<string>), typeof(ShopItemSizeSelectorControl), new PropertyMetadata(new List<string>(), new PropertyChangedCallback(OnSelectedSizesPropertyChanged)));

        /// <summary>
        /// 检测属性改变后
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        private static void OnSelectedSizesPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {

            if (obj is ShopItemSizeSelectorControl)
            {
                ShopItemSizeSelectorControl SettingValueCheckBoxControl = obj as ShopItemSizeSelectorControl;
                if (args.NewValue != null && args.NewValue is List<string>)
                {
                    List<string> selectedSizes = args.NewValue as List<string>;
                    // Compares the newly assigned selection against OriginalSelectedSizes, so
                    // ReadyToUpdate follows each reassignment of the selection.
                    SettingValueCheckBoxControl.CheckReadyToUpdate();
                }
            }

        }
        #endregion "SelectedSizes"

        #region "OriginalSelectedSizes"

        /// <summary>
        /// Gets or sets original selected sizes.
        /// </summary>
        public List<string> OriginalSelectedSizes
        {
            get { return base.GetValue(OriginalSelectedSizesProperty) as List<string>; }
            set { base.SetValue(OriginalSelectedSizesProperty, value); }
        }
        /// <summary>
        /// 定义选中字段
        /// </summary>
        public static DependencyProperty OriginalSelectedSizesProperty = DependencyProperty.Register("OriginalSelectedSizes", typeof(List<string>), typeof(ShopItemSizeSelectorControl), new PropertyMetadata(new List<string>(), new PropertyChangedCallback(OnOriginalSelectedSizesPropertyChanged)));

        /// <summary>
        /// 检测属性改变后
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        private static void OnOriginalSelectedSizesPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {

            if (obj is ShopItemSizeSelectorControl)
            {
                ShopItemSizeSelectorControl SettingValueCheckBoxControl = obj as ShopItemSizeSelectorControl;
                if (args.NewValue != null && args.NewValue is List<string>)
                {
                    List<string> selectedSizes = args.NewValue as List<string>;
                    // The selection starts as a copy, so editing it in place leaves the original
                    // sizes as they were for the comparison.
                    SettingValueCheckBoxControl.SelectedSizes = new List<string>(selectedSizes);
                    // Runs after SelectedSizes is reset, so the rebinding sees the copied
                    // selection rather than the previous one.
                    SettingValueCheckBoxControl.BindComboBoxOriginalSizes();
                    SettingValueCheckBoxControl.CheckReadyToUpdate();
                }
            }

        }
        #endregion "OriginalSelectedSizes"

        #region "CurrentShopTOPItemID"

        // Using a DependencyProperty as the backing store for CurrentShopTOPItemID.  This enables animation, styling, binding, etc...

        /// <summary>
        /// 定义字段
        /// </summary>
        public static DependencyProperty CurrentShopTOPItemIDProperty = DependencyProperty.Register("CurrentShopTOPItemID", typeof(int), typeof(ShopItemSizeSelectorControl), new PropertyMetadata(-1, new PropertyChangedCallback(CurrentShopTOPItemIDPropertyChanged)));

        /// <summary>
        /// 检测属性改变后
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        private static void CurrentShopTOPItemIDPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is ShopItemSizeSelectorControl)
            {
                ShopItemSizeSelectorControl ShopItemSpecEditor = obj as ShopItemSizeSelectorControl;
                if (args.NewValue != null && args.NewValue is Int32)
                {
                    Int32 currentShopTOPItemID = (Int32)args.NewValue;
                    // Each change of item ID refreshes the size choices offered by the combo box,
                    // independently of the selected and original size lists.
                    ShopItemSpecEditor.RefreashComboBoxSizeItems();
                }
            }

        }

        /// <summary>
        /// Gets or sets 当前选中的商品模型ID.
        /// </summary>
        public int CurrentShopTOPItemID
        {
            // The value is stored boxed, so this unboxes it. The registered type int and the -1
            // default keep the value an int.
            get { return (int)base.GetValue(CurrentShopTOPItemIDProperty); }
            set { base.SetValue(CurrentShopTOPItemIDProperty, value); }
        }

        #endregion "CurrentShopTOPItemID"

        #region "SelectedTOPSizeIDs"

        /// <summary>
        /// Gets or sets selected TOP size IDs.
        /// </summary>
        public List<string> SelectedTOPSizeIDs
        {
            // A direct cast, unlike the "as" casts used by the other list properties, so a wrongly
            // typed value would throw here instead of returning null.
            get { return (List<string>)base.GetValue(SelectedTOPSizeIDsProperty); }
            set { base.SetValue(SelectedTOPSizeIDsProperty, value); }
        }
        /// <summary>
        /// 定义选中字段
        /// </summary>
        public static DependencyProperty SelectedTOPSizeIDsProperty = DependencyProperty.Register("SelectedTOPSizeIDs", typeof(List<string>), typeof(ShopItemSizeSelectorControl), new PropertyMetadata(new List<string>(), new PropertyChangedCallback(OnSelectedTOPSizeIDsPropertyChanged)));

        /// <summary>
        /// 检测属性改变后
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="arg"></param>
        private static void OnSelectedTOPSizeIDsPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {

            if (obj is ShopItemSizeSelectorControl)
            {
                ShopItemSizeSelectorControl view = obj as ShopItemSizeSelectorControl;
                if (arg.NewValue != null && arg.NewValue is List<string>)
                {
                    List<string> selectedSizes = arg.NewValue as List<string>;
                }
            }

        }
        #endregion "SelectedTOPSizeIDs"

        private void comboBoxSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Resetting the index to -1 leaves the combo box with no chosen item after every pick.
            // The change raises this handler once more. Setting -1 again while already -1 raises
            // no further change, so the handler does not loop.
            comboBoxSize.SelectedIndex = -1;
        }

        public ShopItemSizeSelectorControl()
        {
            InitializeComponent();
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {

        }
        #region "ReadyToUpdate"
        /// <summary>
        /// True when the current selection differs from the original sizes, as computed by
        /// CheckReadyToUpdate. It is exposed as a dependency property so bound views can react to
        /// it.
        /// </summary>
        public bool ReadyToUpdate
        {
            get { return (bool)base.GetValue(ReadyToUpdateProperty); }
            set { base.SetValue(ReadyToUpdateProperty, value); }
        }
        /// <summary>
        /// 定义字段
        /// </summary>
        public static DependencyProperty ReadyToUpdateProperty = DependencyProperty.Register("ReadyToUpdate", typeof(bool), typeof(ShopItemSizeSelectorControl), new PropertyMetadata(false, new PropertyChangedCallback(OnReadyToUpdatePropertyChanged)));

        /// <summary>
        /// 检测属性改变后
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        private static void OnReadyToUpdatePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {

            if (obj is ShopItemSizeSelectorControl)
            {
                ShopItemSizeSelectorControl SettingValueCheckBoxControl = obj as ShopItemSizeSelectorControl;
                if (args.NewValue != null && args.NewValue is bool)
                {
                    bool selectedSizes = (bool)args.NewValue;
                }
            }

        }
        #endregion "ReadyToUpdate"

        public void RefreashComboBoxSizeItems()
        {

        }

        public void BindComboBoxOriginalSizes()
        {
           
        }

      
        /// <summary>
        /// Both lists must be non-null. The callbacks call this only after their own property
        /// received a non-null list, but the other list is not checked here.
        /// </summary>
        private void CheckReadyToUpdate()
        {
            // A different count settles the question at once. For example, original [S, M] against
            // selected [S] sets true without looking at any element.
            if (SelectedSizes.Count != OriginalSelectedSizes.Count)
            {
                ReadyToUpdate = true;
            }
            else
            {
                // With equal counts, the selection changes only if some selected size is missing
                // from the original. For example, selected [S, L] against original [S, M] finds L
                // missing and returns true early. Selected [M, S] against original [S, M] finds
                // every element, so order does not matter.
                foreach (string size in SelectedSizes)
                {
                    if (!OriginalSelectedSizes.Contains(size))
                    {
                        ReadyToUpdate = true;
                        return;
                    }
                }
                // Reached only when every selected size occurs in the original. With duplicates,
                // selected [S, S] against original [S, M] also ends here as false, because each S
                // is found even though M is absent.
                ReadyToUpdate = false;
            }
        }
    }
}
