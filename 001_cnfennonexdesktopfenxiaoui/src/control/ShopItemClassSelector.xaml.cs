/*
 * A WPF user control that lets the user pick a four-level shop item class from cascading combo
 * boxes and reports whether the choice differs from a saved one. Loading fills the top list; each
 * selection stores the chosen ID in its current dependency property, rebuilds the next list
 * filtered by that ID and selects its first entry, so choices ripple downward until the last level
 * copies its row's TOPID into TbCid. Setting an Original property copies the value into the
 * matching current property and combo box, and the isFirstLoaded flag tells the selection handlers
 * raised by that not to write back. Each change of a current or original level to a non-null value
 * reruns CheckReadyToUpdate, which compares the four current values with the four saved ones.
 */
using cn.fennonex.desktop.fenxiao.service.model.stat;
using cn.fennonex.desktop.fenxiao.service.model.stat.shop;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// ShopItemClassSelector.xaml 的交互逻辑
    /// </summary>
    public partial class ShopItemClassSelector : UserControl
    {
        /// <summary>
        /// Read from StaticFieldsFactory on every access; the four Refresh methods filter its
        /// ShopItemLevel, ShopItemLevelOne, ShopItemLevelTwo and ShopItemLevelThree tables.
        /// </summary>
        public ShopItemInfoDataSet ShopItemInfoClass
        {
            get
            {
                return StaticFieldsFactory.ShopItemInfoInstance;
            }
        }

        /// <summary>
        /// Current top-level ID, chosen in the combo box or copied from OriginalShopItemLevel;
        /// levels one to three follow the same current and Original pairing, and CheckReadyToUpdate
        /// compares each pair.
        /// </summary>
        public static DependencyProperty ShopItemLevelProperty;
        public int? ShopItemLevel
        {
            get
            {
                return (int?)GetValue(ShopItemLevelProperty);
            }
            set
            {
                SetValue(ShopItemLevelProperty, value);
            }
        }

        /// <summary>
        /// Saved top-level ID set from outside; its change callback pushes the value into
        /// ShopItemLevel and selects it in the top combo box.
        /// </summary>
        public static DependencyProperty OriginalShopItemLevelProperty;
        public int? OriginalShopItemLevel
        {
            get
            {
                return (int?)GetValue(OriginalShopItemLevelProperty);
            }
            set
            {
                SetValue(OriginalShopItemLevelProperty, value);
            }
        }

        public static DependencyProperty ShopItemLevelOneProperty;
        public int? ShopItemLevelOne
        {
            get
            {
                return (int?)GetValue(ShopItemLevelOneProperty);
            }
            set
            {
                SetValue(ShopItemLevelOneProperty, value);
            }
        }

        public static DependencyProperty OriginalShopItemLevelOneProperty;
        public int? OriginalShopItemLevelOne
        {
            get
            {
                return (int?)GetValue(OriginalShopItemLevelOneProperty);
            }
            set
            {
                SetValue(OriginalShopItemLevelOneProperty, value);
            }
        }

        public static DependencyProperty ShopItemLevelTwoProperty;
        public int? ShopItemLevelTwo
        {
            get
            {
                return (int?)GetValue(ShopItemLevelTwoProperty);
            }
            set
            {
                SetValue(ShopItemLevelTwoProperty, value);
            }
        }

        public static DependencyProperty OriginalShopItemLevelTwoProperty;
        public int? OriginalShopItemLevelTwo
        {
            get
            {
                return (int?)GetValue(OriginalShopItemLevelTwoProperty);
            }
            set
            {
                SetValue(OriginalShopItemLevelTwoProperty, value);
            }
        }

        public static DependencyProperty ShopItemLevelThreeProperty;
        public int? ShopItemLevelThree
        {
            get
            {
                return (int?)GetValue(ShopItemLevelThreeProperty);
            }
            set
            {
                SetValue(ShopItemLevelThreeProperty, value);
            }
        }

        public static DependencyProperty OriginalShopItemLevelThreeProperty;
        public int? OriginalShopItemLevelThree
        {
            get
            {
                return (int?)GetValue(OriginalShopItemLevelThreeProperty);
            }
            set
            {
                SetValue(OriginalShopItemLevelThreeProperty, value);
            }
        }

        /// <summary>
        /// Holds the TOPID of the chosen level three row; the stored value defaults to the empty
        /// string and the getter returns it through ToString.
        /// </summary>
        public static DependencyProperty TbCidProperty;
        public string TbCid
        {
            get
            {
                return GetValue(TbCidProperty).ToString();
            }
            set
            {
                SetValue(TbCidProperty, value);
            }
        }


        /// <summary>
        /// When false, rows whose ID is -1 are left out of every list built by the Refresh methods.
        /// </summary>
        public static DependencyProperty AllowUnKnownProperty;
        public bool AllowUnKnown
        {
            get
            {
                return (bool)GetValue(AllowUnKnownProperty);
            }
            set
            {
                SetValue(AllowUnKnownProperty, value);
            }
        }

        private void comboBoxLevel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The int check skips events where the selection was cleared or holds no int value.
            if (comboBoxLevel.SelectedValue != null && comboBoxLevel.SelectedValue is int)
            {
                // After an Original callback has set the flag the property already holds this
                // value, so the write is skipped; otherwise the user's pick is stored, which
                // reruns CheckReadyToUpdate through the property callback.
                if (!isFirstLoaded)
                {
                    ShopItemLevel = (int)comboBoxLevel.SelectedValue;
                }
                // The level one list is rebuilt from the new ShopItemLevel and its first entry
                // selected, which can raise the level one handler and so cascade down to level
                // three.
                RefreshLevelOneItems();
                comboBoxLevelOne.SelectedIndex = 0;
                // Marks the routed SelectionChanged as handled so it does not reach handlers of
                // parent elements as it bubbles.
                e.Handled = true;
                // Handlers raised by the SelectedIndex assignment above run synchronously before
                // this reset, so a set flag suppresses write-back for the whole cascade; the
                // deepest handler that passes its guard clears it first.
                isFirstLoaded = false;
            }
        }

        /// <summary>
        /// Set by the Original callbacks before they select a value in code; each selection handler
        /// that passes its guard clears it at its end.
        /// </summary>
        bool isFirstLoaded = false;
        private void comboBoxLevelOne_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Level one is only handled while the top combo also has a selection.
            if (comboBoxLevel.SelectedValue != null && comboBoxLevelOne.SelectedValue != null && comboBoxLevelOne.SelectedValue is int)
            {
                if (!isFirstLoaded)
                {
                    ShopItemLevelOne = (int)comboBoxLevelOne.SelectedValue;
                }
                RefreshLevelTwoItems();
                comboBoxLevelTwo.Visibility = System.Windows.Visibility.Visible;
                comboBoxLevelThree.Visibility = System.Windows.Visibility.Visible;
                // MoveNext on a fresh enumerator tests emptiness by running the deferred query
                // against the current ShopItemLevelOne; with no level two rows both lower combos
                // are hidden, and Hidden keeps their layout space.
                if (!comboBoxLevelTwo.ItemsSource.GetEnumerator().MoveNext())
                {
                    comboBoxLevelTwo.Visibility = System.Windows.Visibility.Hidden;
                    comboBoxLevelThree.Visibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    comboBoxLevelTwo.SelectedIndex = 0;
                }
                e.Handled = true;
                isFirstLoaded = false;
            }
        }

        private void comboBoxLevelTwo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboBoxLevel.SelectedValue != null && comboBoxLevelOne.SelectedValue != null && comboBoxLevelTwo.SelectedValue != null && comboBoxLevelTwo.SelectedValue is int)
            {
                if (!isFirstLoaded)
                {
                    ShopItemLevelTwo = (int)comboBoxLevelTwo.SelectedValue;
                }
                RefreshLevelThreeItems();
                comboBoxLevelThree.Visibility = System.Windows.Visibility.Visible;
                // Same emptiness test for level three: with no rows the combo is hidden, otherwise
                // its first entry is selected, which raises the level three handler.
                if (!comboBoxLevelThree.ItemsSource.GetEnumerator().MoveNext())
                {
                    comboBoxLevelThree.Visibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    comboBoxLevelThree.SelectedIndex = 0;
                }
                e.Handled = true;
                isFirstLoaded = false;
            }
        }

        private void comboBoxLevelThree_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboBoxLevel.SelectedValue != null && comboBoxLevelOne.SelectedValue != null && comboBoxLevelTwo.SelectedValue != null && comboBoxLevelThree.SelectedValue != null)
            {
                if (!isFirstLoaded)
                {
                    ShopItemLevelThree = (int)comboBoxLevelThree.SelectedValue;
                }
                // The selected row's ID is looked up again in the ShopItemLevelThree table and
                // that row's TOPID copied into TbCid; if the selected item is not a level three
                // row, the lookup uses ID 0.
                var topClassID = 0;
                var selectItem = comboBoxLevelThree.SelectedItem as ShopItemInfoDataSet.ShopItemLevelThreeRow;
                if ((comboBoxLevelThree.SelectedItem as ShopItemInfoDataSet.ShopItemLevelThreeRow) != null)
                {
                    topClassID = selectItem.ID;
                }
                var matchItem = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelThree.First(sub => sub.ID == topClassID);

                if (matchItem != null)
                {
                    TbCid = matchItem.TOPID;
                }
                e.Handled = true;
                isFirstLoaded = false;
            }
        }

        private void userControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Fills the top list and selects its first entry, starting the downward cascade; WPF
            // can raise Loaded again when the control re-enters the visual tree, and each time the
            // top selection is set back to the first entry.
            RefreshLevelItems();
            comboBoxLevel.SelectedIndex = 0;
        }

        private void RefreshLevelItems()
        {
            // ItemsSource gets a deferred LINQ query whose lambda reads AllowUnKnown when
            // enumerated, not when assigned. Example: with AllowUnKnown false and rows of ID -1, 1
            // and 2, only 1 and 2 are listed.
            comboBoxLevel.ItemsSource = ShopItemInfoClass.ShopItemLevel.Where(row => { return AllowUnKnown ? true : row.ID != -1; });
        }

        private void RefreshLevelOneItems()
        {
            // Keeps rows whose LevelID equals ShopItemLevel; a null ShopItemLevel matches nothing,
            // so the list is empty. Example: ShopItemLevel 3 keeps only rows with LevelID 3.
            comboBoxLevelOne.ItemsSource = ShopItemInfoClass.ShopItemLevelOne.Where(row => { return row.LevelID == ShopItemLevel && ShopItemLevel != null && (AllowUnKnown ? true : row.ID != -1); });
        }

        private void RefreshLevelTwoItems()
        {
            // Keeps rows under the current ShopItemLevelOne; a null level one gives an empty list,
            // which the level one handler reads as a reason to hide the lower combos.
            comboBoxLevelTwo.ItemsSource = ShopItemInfoClass.ShopItemLevelTwo.Where(row => { return row.LevelOneID == ShopItemLevelOne && ShopItemLevelOne != null && (AllowUnKnown ? true : row.ID != -1); });
        }

        private void RefreshLevelThreeItems()
        {
            // Keeps rows under the current ShopItemLevelTwo, built from the level two handler.
            comboBoxLevelThree.ItemsSource = ShopItemInfoClass.ShopItemLevelThree.Where(row => { return row.LevelTwoID == ShopItemLevelTwo && ShopItemLevelTwo != null && (AllowUnKnown ? true : row.ID != -1); });
        }

        /// <summary>
        /// True when the current levels differ from the saved ones; set in this control only by
        /// CheckReadyToUpdate.
        /// </summary>
        public static DependencyProperty ReadyToUpdateProperty;
        public bool ReadyToUpdate
        {
            get
            {
                return (bool)GetValue(ReadyToUpdateProperty);
            }
            set
            {
                SetValue(ReadyToUpdateProperty, value);
            }
        }

        /// <summary>
        /// ReadyToUpdate is true when any of the four current levels differs from its saved
        /// value. Level three is compared as well. Nullable == treats null == null as equal, and null
        /// against a value as different. Example: saved (3, 7, 12), current (3, 8, 12) gives true.
        /// </summary>
        private void CheckReadyToUpdate()
        {
            if (ShopItemLevel == OriginalShopItemLevel
                && ShopItemLevelOne == OriginalShopItemLevelOne
                && ShopItemLevelTwo == OriginalShopItemLevelTwo
                && ShopItemLevelThree == OriginalShopItemLevelThree
                )
            {
                ReadyToUpdate = false;
            }
            else
            {
                ReadyToUpdate = true;
            }
        }

        /// <summary>
        /// Registers each dependency property with its default and change callback; WPF calls a
        /// callback only when the stored value really changes, so assigning a level its present
        /// value does nothing.
        /// </summary>
        static ShopItemClassSelector()
        {
            // Current-level callbacks rerun CheckReadyToUpdate only for a non-null new value, so
            // setting a level back to null leaves ReadyToUpdate as it was.
            ShopItemLevelProperty = DependencyProperty.Register("ShopItemLevel", typeof(int?), typeof(ShopItemClassSelector), new PropertyMetadata(null, (obj, args) =>
            {
                if (obj is ShopItemClassSelector)
                {
                    ShopItemClassSelector control = obj as ShopItemClassSelector;
                    if (args.NewValue != null && args.NewValue is int?)
                    {
                        int? ItemLevel = (int?)args.NewValue;
                        control.CheckReadyToUpdate();
                    }
                }
            }));

            OriginalShopItemLevelProperty = DependencyProperty.Register("OriginalShopItemLevel", typeof(int?), typeof(ShopItemClassSelector), new PropertyMetadata(null, (obj, args) =>
            {
                if (obj is ShopItemClassSelector)
                {
                    ShopItemClassSelector control = obj as ShopItemClassSelector;
                    if (args.NewValue != null && args.NewValue is int?)
                    {
                        int? ItemLevel = (int?)args.NewValue;
                        // The flag is set first so the selection handler raised by setting
                        // SelectedValue keeps the value just stored. Example: original 3 with
                        // current 5 sets ShopItemLevel to 3, selects ID 3 in the top combo and
                        // lists level one rows with LevelID 3.
                        control.isFirstLoaded = true;
                        // Setting the current property raises its own callback, which already
                        // reruns CheckReadyToUpdate when the value changes.
                        control.ShopItemLevel = ItemLevel;
                        control.comboBoxLevel.SelectedValue = ItemLevel;
                        control.RefreshLevelOneItems();
                        // Runs the comparison again after the combo and the level one list are
                        // updated, against the current lower levels.
                        control.CheckReadyToUpdate();
                    }
                }
            }));

            ShopItemLevelOneProperty = DependencyProperty.Register("ShopItemLevelOne", typeof(int?), typeof(ShopItemClassSelector), new PropertyMetadata(null, (obj, args) =>
            {
                if (obj is ShopItemClassSelector)
                {
                    ShopItemClassSelector control = obj as ShopItemClassSelector;
                    if (args.NewValue != null && args.NewValue is int?)
                    {
                        int? ItemLevelOne = (int?)args.NewValue;
                        control.CheckReadyToUpdate();
                    }
                }
            }));

            OriginalShopItemLevelOneProperty = DependencyProperty.Register("OriginalShopItemLevelOne", typeof(int?), typeof(ShopItemClassSelector), new PropertyMetadata(null, (obj, args) =>
            {
                if (obj is ShopItemClassSelector)
                {
                    ShopItemClassSelector control = obj as ShopItemClassSelector;
                    if (args.NewValue != null && args.NewValue is int?)
                    {
                        int? ItemLevelOne = (int?)args.NewValue;
                        // Same sequence for level one without a direct refresh; the level one
                        // handler, if the selection change raises it, rebuilds the level two list.
                        control.isFirstLoaded = true;
                        control.ShopItemLevelOne = ItemLevelOne;
                        control.comboBoxLevelOne.SelectedValue = ItemLevelOne;
                        control.CheckReadyToUpdate();
                    }
                }
            }));

            ShopItemLevelTwoProperty = DependencyProperty.Register("ShopItemLevelTwo", typeof(int?), typeof(ShopItemClassSelector), new PropertyMetadata(null, (obj, args) =>
            {
                if (obj is ShopItemClassSelector)
                {
                    ShopItemClassSelector control = obj as ShopItemClassSelector;
                    if (args.NewValue != null && args.NewValue is int?)
                    {
                        int? ItemLevelTwo = (int?)args.NewValue;
                        control.CheckReadyToUpdate();
                    }
                }
            }));

            OriginalShopItemLevelTwoProperty = DependencyProperty.Register("OriginalShopItemLevelTwo", typeof(int?), typeof(ShopItemClassSelector), new PropertyMetadata(null, (obj, args) =>
            {
                if (obj is ShopItemClassSelector)
                {
                    ShopItemClassSelector control = obj as ShopItemClassSelector;
                    if (args.NewValue != null && args.NewValue is int?)
                    {
                        int? ItemLevelTwo = (int?)args.NewValue;
                        // Level two follows the same sequence; a raised level two handler rebuilds
                        // and shows or hides the level three list.
                        control.isFirstLoaded = true;
                        control.ShopItemLevelTwo = ItemLevelTwo;
                        control.comboBoxLevelTwo.SelectedValue = ItemLevelTwo;
                        control.CheckReadyToUpdate();
                    }
                }
            }));

            ShopItemLevelThreeProperty = DependencyProperty.Register("ShopItemLevelThree", typeof(int?), typeof(ShopItemClassSelector), new PropertyMetadata(null, (obj, args) =>
            {
                if (obj is ShopItemClassSelector)
                {
                    ShopItemClassSelector control = obj as ShopItemClassSelector;
                    if (args.NewValue != null && args.NewValue is int?)
                    {
                        int? ItemLevelThree = (int?)args.NewValue;
                        control.CheckReadyToUpdate();
                    }
                }
            }));

            OriginalShopItemLevelThreeProperty = DependencyProperty.Register("OriginalShopItemLevelThree", typeof(int?), typeof(ShopItemClassSelector), new PropertyMetadata(null, (obj, args) =>
            {
                if (obj is ShopItemClassSelector)
                {
                    ShopItemClassSelector control = obj as ShopItemClassSelector;
                    if (args.NewValue != null && args.NewValue is int?)
                    {
                        int? ItemLevelThree = (int?)args.NewValue;
                        // For level three a raised handler also refreshes TbCid from the selected
                        // row.
                        control.isFirstLoaded = true;
                        control.ShopItemLevelThree = ItemLevelThree;
                        control.comboBoxLevelThree.SelectedValue = ItemLevelThree;
                        control.CheckReadyToUpdate();
                    }
                }
            }));

            // TbCid defaults to the empty string; its callback only tests the type of the new
            // value.
            TbCidProperty = DependencyProperty.Register("TbCid", typeof(string), typeof(ShopItemClassSelector), new PropertyMetadata("", (obj, arg) =>
            {
                if (obj is ShopItemClassSelector)
                {
                    ShopItemClassSelector control = obj as ShopItemClassSelector;
                    if (arg.NewValue != null && arg.NewValue is string)
                    {
                    }
                }
            }));

            // Changing AllowUnKnown rebuilds the top, level one and level two lists so rows with
            // ID -1 appear or disappear; the level three list is rebuilt when the next level two
            // selection is handled.
            AllowUnKnownProperty = DependencyProperty.Register("AllowUnKnown", typeof(bool), typeof(ShopItemClassSelector), new PropertyMetadata(false, (obj, args) =>
            {
                if (obj is ShopItemClassSelector)
                {
                    ShopItemClassSelector control = obj as ShopItemClassSelector;
                    if (args.NewValue != null && args.NewValue is bool)
                    {
                        bool allowUnKnown = (bool)args.NewValue;
                        control.RefreshLevelItems();
                        control.RefreshLevelOneItems();
                        control.RefreshLevelTwoItems();
                    }
                }
            }));

            // Defaults to false, so a new control reports no pending change until a level
            // comparison says otherwise.
            ReadyToUpdateProperty = DependencyProperty.Register("ReadyToUpdate", typeof(bool), typeof(ShopItemClassSelector), new PropertyMetadata(false, (obj, args) =>
            {
                if (obj is ShopItemClassSelector)
                {
                    ShopItemClassSelector control = obj as ShopItemClassSelector;
                    if (args.NewValue != null && args.NewValue is bool)
                    {
                        bool ready = (bool)args.NewValue;
                    }
                }
            }));
        }

        public ShopItemClassSelector()
        {
            // Clears the flag before InitializeComponent creates the combo boxes, so selection
            // events raised while the control is built store their values.
            isFirstLoaded = false;
            InitializeComponent();
        }
    }
}
