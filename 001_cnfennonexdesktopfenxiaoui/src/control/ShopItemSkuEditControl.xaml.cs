/*
 * Drives an editor for an item's SKUs in four linked steps. First, four cascading category combo
 * boxes narrow a shared category dataset down to a leaf whose TOPID picks the sale-property
 * definition. Second, up to three sale properties each get a combo of tickable values, and the
 * visibility of their grid column headers records which properties the category uses. Third,
 * ticking or unticking a value rebuilds SelectedSaleProps as the cross product of the ticked
 * values, and Condition reads the header visibility plus which per-property lists are null to
 * choose the layout. Fourth, GetNewSkuDataList reads stock and price cells back out of the grid
 * and turns rows into WaresSkuInfo objects with "pid:vid" strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using cn.fennonex.desktop.fenxiao.service.model.stat.shop;
using FennoNex.Material.DomainModule.Wares;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using DataGrid = System.Windows.Controls.DataGrid;
using DataGridTemplateColumn = System.Windows.Controls.DataGridTemplateColumn;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// ShopItemSkuEditControl.xaml 的交互逻辑
    /// </summary>
    public partial class ShopItemSkuEditControl : UserControl
    {
        public ParsedWaresSkuInfo ParsedWaresSkuInfo { get; set; }

        /// <summary>
        /// While true, the level handlers still refresh and cascade but don't overwrite the stored
        /// ShopItemLevel* values; every level handler resets it to false once its guard passes.
        /// </summary>
        private bool isFirstLoaded;

        /// <summary>
        /// Property names taken as the item's own sale properties: they start as these defaults and
        /// are replaced by the category's names in GetOriginalSkuDataList. UnCheckSalePropComboBox
        /// compares them with the grid column headers.
        /// </summary>
        private string OriginalPropOneName;
        private string OriginalPropTwoName;
        private string OriginalPropThreeName;
        /// <summary>
        /// Rows rebuilt from the loaded SkuDataList on a first bind, in SkuDataList order, and
        /// shown in the grid until a category change rebinds it.
        /// </summary>
        private List<ShopItemSelectedSalePropValueModel> OriginalSaleProps;

        public ShopItemSkuEditControl()
        {
            isFirstLoaded = false;
            OriginalPropOneName = "颜色";
            OriginalPropTwoName = "尺码";
            OriginalPropThreeName = "风格";
            // SelectedSaleProps starts empty but not null, because GetNewSkuDataList reads its
            // Count without a null check.
            OriginalSaleProps = new List<ShopItemSelectedSalePropValueModel>();
            SelectedSaleProps = new List<ShopItemSelectedSalePropValueModel>();
            InitializeComponent();
        }

        /// <summary>
        /// Set by BindSaleProps to whatever id it was last called with, whereas TbCid is set only
        /// by the category handlers.
        /// </summary>
        public string CurrentTbCid { get; set; }

        /// <summary>
        /// Rows shown in the grid after the first load: one entry per combination of ticked values,
        /// rebuilt by BindDataGridSaleProps and replaced with an empty list by
        /// UnCheckSalePropComboBox.
        /// </summary>
        public List<ShopItemSelectedSalePropValueModel> SelectedSaleProps;

        /// <summary>
        /// Ticked values for each sale-property position. Null means nothing is ticked for that
        /// position, and Condition depends on that, so an emptied list is always set back to null.
        /// </summary>
        private List<ShopItemSelectedSalePropValueModel> SelectedSalePropOnes { get; set; }

        private List<ShopItemSelectedSalePropValueModel> SelectedSalePropTwos { get; set; }

        private List<ShopItemSelectedSalePropValueModel> SelectedSalePropThrees { get; set; }

        private List<string> SelectedSalePropOneNames { get; set; }

        private List<string> SelectedSalePropTwoNames { get; set; }

        private List<string> SelectedSalePropThreeNames { get; set; }

        /// <summary>
        /// SKU数据源
        /// </summary>
        public ObservableCollection<WaresSkuInfo> SkuDataList { get; set; }
        /// <summary>
        /// 新的SKU数据源
        /// </summary>
        public ObservableCollection<WaresSkuInfo> NewSkuDataList { get; set; }

        /// <summary>
        /// 最低进价
        /// </summary>
        public double MinInPrice { get; set; }
        /// <summary>
        /// 存放分类关系信息对象
        /// </summary>

        public ShopItemInfoDataSet ShopItemInfoClass
        {
            // Category tables shared through StaticFieldsFactory, so every instance of this
            // control filters the same rows.
            get { return StaticFieldsFactory.ShopItemInfoInstance; }
        }

        public ShopItemSalePropModel SkuSalePropInstance { get; set; }

        private List<SkuListInfoMessage> SkuInfoMes { get; set; }

        /// <summary>
        /// The ShopItemLevel* properties hold the user's current choice and filter the next combo's
        /// items; the Original* ones are only read by the Bind* methods to restore a saved
        /// selection.
        /// </summary>
        public int? ShopItemLevel { get; set; }

        public int? OriginalShopItemLevel { get; set; }

        public int? ShopItemLevelOne { get; set; }

        public int? OriginalShopItemLevelOne { get; set; }

        public int? ShopItemLevelTwo { get; set; }

        public int? OriginalShopItemLevelTwo { get; set; }

        public int? ShopItemLevelThree { get; set; }

        public int? OriginalShopItemLevelThree { get; set; }

        /// <summary>
        /// Leaf category id copied from the selected row's TOPID by the level handlers and passed
        /// to BindSaleProps.
        /// </summary>
        public string TbCid { get; set; }

        /// <summary>
        /// When false, category rows whose ID is -1 are filtered out of the combo sources; any
        /// change refreshes the sources through OnParamsChanged.
        /// </summary>
        public bool AllowUnKnown
        {
            get { return (bool)GetValue(AllowUnKnownProperty); }
            set { SetValue(AllowUnKnownProperty, value); }
        }

        /// <summary>
        /// Defaults to false, and the change callback keeps the combo sources in step with the new
        /// value.
        /// </summary>
        public static DependencyProperty AllowUnKnownProperty =
            DependencyProperty.Register("AllowUnKnown", typeof(bool), typeof(ShopItemSkuEditControl),
                    new PropertyMetadata(false, new PropertyChangedCallback(OnParamsChanged)));

        /// <summary>
        /// Rebuilds the sources for the first three category combos so rows with ID -1 appear or
        /// vanish at once. The fourth combo is refreshed only when the level above it changes.
        /// </summary>
        private static void OnParamsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is ShopItemSkuEditControl)
            {
                ShopItemSkuEditControl skuEditControl = obj as ShopItemSkuEditControl;

                // The registered type is bool, so this check only screens out a cleared value
                // before the refreshes run.
                if (args.NewValue != null && args.NewValue is bool)
                {
                    bool isShow = (bool)args.NewValue;
                    skuEditControl.RefreshLevelItems();
                    skuEditControl.RefreshLevelOneItems();
                    skuEditControl.RefreshLevelTwoItems();
                }
            }
        }

        #region SalePropOne ComboBox
        private void comboBoxSalePropOne_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The combo is only a host for tickable values, so any selection is cleared at once.
            // Setting -1 raises SelectionChanged once more, and in that pass the assignment
            // changes nothing, so it stops there.
            comboBoxSalePropOne.SelectedIndex = -1;
        }
        #endregion

        #region SalePropTwo ComboBox
        private void comboBoxSalePropTwo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            comboBoxSalePropTwo.SelectedIndex = -1;
        }
        #endregion

        #region SalePropThree ComboBox
        private void comboBoxSalePropThree_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            comboBoxSalePropThree.SelectedIndex = -1;
        }
        #endregion

        #region Level ComboBox
        /// <summary>
        /// Top of the category cascade: storing the level, refilling the next combo and selecting
        /// its first row sets off the next handler in turn, down to a leaf that binds sale
        /// properties.
        /// </summary>
        private void comboBoxLevel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marks the category as changed before the guard, so even a change to no selection
            // sets it.
            ReadyToUpdateLevel = true;
            if (null != comboBoxLevel.SelectedValue
                && comboBoxLevel.SelectedValue is Int32)
            {
                // With isFirstLoaded true the stored level stays as it was, although the child
                // combo is still refilled from it.
                if (!isFirstLoaded)
                {
                    ShopItemLevel = (int)comboBoxLevel.SelectedValue;
                }
                RefreshLevelOneItems();
                // Choosing index 0 makes comboBoxLevelOne raise its own SelectionChanged, which
                // continues the cascade. If the filtered source is empty nothing is selected and
                // the cascade stops.
                comboBoxLevelOne.SelectedIndex = 0;
                // Every category change throws away ticked sale-property values, because the next
                // leaf may use other properties.
                UnCheckSalePropComboBox();
                e.Handled = true;
                isFirstLoaded = false; 
            }
        }
        
        /// <summary>
        /// Second step of the cascade: stores the level-one id, refills level two, and either goes
        /// on to level two or, when level two has no rows, treats this row as the leaf.
        /// </summary>
        private void comboBoxLevelOne_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ReadyToUpdateLevel = true;
            if (null != comboBoxLevel.SelectedValue 
                && null !=comboBoxLevelOne.SelectedValue
                && comboBoxLevelOne.SelectedValue is Int32)
            {
                if (!isFirstLoaded)
                {
                    ShopItemLevelOne = (int)comboBoxLevelOne.SelectedValue; 
                }
                RefreshLevelTwoItems();
                UnCheckSalePropComboBox();
                // Both lower combos are shown first and collapsed again below if level two turns
                // out to be empty.
                comboBoxLevelTwo.Visibility = Visibility.Visible;
                comboBoxLevelThree.Visibility = Visibility.Visible;
                // 动态显示选择范围
                if (comboBoxLevelTwo.ItemsSource.GetEnumerator().MoveNext() == false)
                {
                    // ItemsSource is a lazy Where query, so MoveNext runs the filter until the
                    // first match; false means no child rows, and this level-one row becomes the
                    // leaf.
                    comboBoxLevelTwo.Visibility = Visibility.Collapsed;
                    comboBoxLevelThree.Visibility = Visibility.Collapsed;

                    // When SelectedItem isn't a level-one row the id stays 0, and the lookup below
                    // searches for ID 0.
                    int TopClassID = 0;
                    ShopItemInfoDataSet.ShopItemLevelOneRow levelOneRow = (comboBoxLevelOne.SelectedItem as ShopItemInfoDataSet.ShopItemLevelOneRow);
                    if (levelOneRow != null)
                    {
                        TopClassID = levelOneRow.ID;
                    }
                    // First throws InvalidOperationException when no row has this ID, so the null
                    // check below never sees a miss.
                    ShopItemInfoDataSet.ShopItemLevelOneRow self = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelOne.First(
                    sub =>
                        {
                            if (sub.ID == TopClassID)
                                return true;
                            else
                                return false;
                        });
                    if (self != null)
                    {
                        // The row's TOPID is the leaf id: it is stored in TbCid, and
                        // BindSaleProps, not on a first load, rebuilds the sale-property combos
                        // and points the grid at SelectedSaleProps.
                        TbCid = self.TOPID;
                        BindSaleProps(TbCid, false);
                    }
                    
                }
                else
                {
                    // Selecting the first level-two row hands control to
                    // comboBoxLevelTwo_SelectionChanged.
                    comboBoxLevelTwo.SelectedIndex = 0;
                }
                e.Handled = true;
                isFirstLoaded = false;
            }
        }

        /// <summary>
        /// Third step: the same leaf test as level one, one level lower. It binds sale properties
        /// when level three is empty, or else selects the first level-three row.
        /// </summary>
        private void comboBoxLevelTwo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ReadyToUpdateLevel = true;
            if (null != comboBoxLevel.SelectedValue
                && null != comboBoxLevelOne.SelectedValue
                && null != comboBoxLevelTwo.SelectedValue
                && comboBoxLevelTwo.SelectedValue is Int32)
            {
                if (!isFirstLoaded)
                {
                    ShopItemLevelTwo = (int)comboBoxLevelTwo.SelectedValue; 
                }
                RefreshLevelThreeItems();
                UnCheckSalePropComboBox();
                // Shown first and collapsed below if no level-three row belongs to this level-two
                // id.
                comboBoxLevelThree.Visibility = Visibility.Visible;

                // 动态显示选择范围
                if (comboBoxLevelThree.ItemsSource.GetEnumerator().MoveNext() == false)
                {
                    // The variable is named levelOneRow but holds the selected level-two row; its
                    // ID is looked up again in the shared ShopItemLevelTwo table.
                    comboBoxLevelThree.Visibility = Visibility.Collapsed;
                    int TopClassID = 0;
                    ShopItemInfoDataSet.ShopItemLevelTwoRow levelOneRow = (comboBoxLevelTwo.SelectedItem as ShopItemInfoDataSet.ShopItemLevelTwoRow);
                    if (levelOneRow != null)
                    {
                        TopClassID = levelOneRow.ID;
                    }
                    ShopItemInfoDataSet.ShopItemLevelTwoRow self = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelTwo.First(
                    sub =>
                    {
                        if (sub.ID == TopClassID)
                            return true;
                        else
                            return false;
                    });
                    if (self != null)
                    {
                        TbCid = self.TOPID;
                        BindSaleProps(TbCid, false);
                    }
                }
                else
                {
                    // Hands control to comboBoxLevelThree_SelectionChanged, which always binds the
                    // leaf.
                    comboBoxLevelThree.SelectedIndex = 0;
                }
                e.Handled = true;
                isFirstLoaded = false;
            }
        }

        /// <summary>
        /// Last step: the deepest level is always a leaf, so its TOPID is bound without testing for
        /// children. Unlike the other handlers, the guard doesn't check the value is an Int32
        /// before the cast.
        /// </summary>
        private void comboBoxLevelThree_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ReadyToUpdateLevel = true;
            if (null != comboBoxLevel.SelectedValue
                && null != comboBoxLevelOne.SelectedValue
                && null != comboBoxLevelTwo.SelectedValue
                && null != comboBoxLevelThree.SelectedValue)
            {
                if (!isFirstLoaded)
                {
                    // A non-null SelectedValue that isn't an int makes this cast throw
                    // InvalidCastException.
                    ShopItemLevelThree = (int)comboBoxLevelThree.SelectedValue; 
                }
                UnCheckSalePropComboBox();
                int TopClassID = 0;
                ShopItemInfoDataSet.ShopItemLevelThreeRow levelOneRow = (comboBoxLevelThree.SelectedItem as ShopItemInfoDataSet.ShopItemLevelThreeRow);
                if (levelOneRow != null)
                {
                    TopClassID = levelOneRow.ID;
                }
                // First throws InvalidOperationException if the ID is missing from
                // ShopItemLevelThree, so self is never null at the check below.
                ShopItemInfoDataSet.ShopItemLevelThreeRow self = StaticFieldsFactory.ShopItemInfoInstance.ShopItemLevelThree.First(
                sub =>
                {
                    if (sub.ID == TopClassID)
                        return true;
                    else
                        return false;
                });
                if (self != null)
                {
                    TbCid = self.TOPID;
                    BindSaleProps(TbCid, false);
                }
                e.Handled = true;
                isFirstLoaded = false;
            }
        }
        #endregion

        #region Binding
        /// <summary>
        /// Restores a saved category path: each combo that has rows is shown and set to its
        /// Original* value. The item sources must already be filled by the Refresh* methods, or
        /// Items.Count is 0 and the combo stays collapsed.
        /// </summary>
        public void BindLevels()
        {
            comboBoxLevel.Visibility = System.Windows.Visibility.Collapsed;
            comboBoxLevelOne.Visibility = System.Windows.Visibility.Collapsed;
            comboBoxLevelTwo.Visibility = System.Windows.Visibility.Collapsed;
            comboBoxLevelThree.Visibility = System.Windows.Visibility.Collapsed;
            
            // Setting SelectedValue raises SelectionChanged, and the handler selects index 0 in
            // the next combo. The next block then overwrites that with the saved value, so the
            // order top to bottom matters.
            if (comboBoxLevel.Items.Count > 0)
            {
                comboBoxLevel.Visibility = System.Windows.Visibility.Visible;
                // A null Original value, or one no row matches, leaves the combo with nothing
                // selected, and its handler's guard then stops the cascade.
                comboBoxLevel.SelectedValue = OriginalShopItemLevel;
            }

            if (comboBoxLevelOne.Items.Count > 0)
            {
                comboBoxLevelOne.Visibility = System.Windows.Visibility.Visible;

                comboBoxLevelOne.SelectedValue = OriginalShopItemLevelOne;
            }

            if (comboBoxLevelTwo.Items.Count > 0)
            {
                comboBoxLevelTwo.Visibility = System.Windows.Visibility.Visible;

                comboBoxLevelTwo.SelectedValue = OriginalShopItemLevelTwo;
            }

            if (comboBoxLevelThree.Items.Count > 0)
            {
                comboBoxLevelThree.Visibility = System.Windows.Visibility.Visible;

                comboBoxLevelThree.SelectedValue = OriginalShopItemLevelThree;
            }
        }

        /// <summary>
        /// Single-level forms of BindLevels: each collapses one combo and, if it has rows, shows it
        /// and selects the saved value, which fires that combo's handler.
        /// </summary>
        public void BindLevel()
        {
            comboBoxLevel.Visibility = System.Windows.Visibility.Collapsed;

            if (comboBoxLevel.Items.Count > 0)
            {
                comboBoxLevel.Visibility = System.Windows.Visibility.Visible;
                comboBoxLevel.SelectedValue = OriginalShopItemLevel;
            }
        }

        public void BindLevelOne()
        {
            comboBoxLevelOne.Visibility = System.Windows.Visibility.Collapsed;

            if (comboBoxLevelOne.Items.Count > 0)
            {
                comboBoxLevelOne.Visibility = System.Windows.Visibility.Visible;
                comboBoxLevelOne.SelectedValue = OriginalShopItemLevelOne;
            }
        }

        public void BindLevelTwo()
        {
            comboBoxLevelTwo.Visibility = System.Windows.Visibility.Collapsed;

            if (comboBoxLevelTwo.Items.Count > 0)
            {
                comboBoxLevelTwo.Visibility = System.Windows.Visibility.Visible;
                comboBoxLevelTwo.SelectedValue = OriginalShopItemLevelTwo;
            }
        }

        public void BindLevelThree()
        {
            comboBoxLevelThree.Visibility = System.Windows.Visibility.Collapsed;

            if (comboBoxLevelThree.Items.Count > 0)
            {
                comboBoxLevelThree.Visibility = System.Windows.Visibility.Visible;
                comboBoxLevelThree.SelectedValue = OriginalShopItemLevelThree;
            }
        }
        #endregion

        #region Refresh
        /// <summary>
        /// The filter is a deferred Where over the shared table, so AllowUnKnown is read each time
        /// the combo enumerates, not once here.
        /// </summary>
        public void RefreshLevelItems()
        {
            comboBoxLevel.ItemsSource = ShopItemInfoClass.ShopItemLevel.Where(row =>
            {
                if (!AllowUnKnown)
                    return row.ID != -1;
                else
                    return true;
            });
        }

        /// <summary>
        /// Only rows whose LevelID equals the stored ShopItemLevel pass; while ShopItemLevel is
        /// null the lifted comparison is false and the list is empty. Example: ShopItemLevel 3 with
        /// AllowUnKnown false keeps rows with LevelID 3 and an ID other than -1.
        /// </summary>
        public void RefreshLevelOneItems()
        {
            comboBoxLevelOne.ItemsSource = ShopItemInfoClass.ShopItemLevelOne.Where(row =>
            {
                return row.LevelID == ShopItemLevel &&
                    ShopItemLevel != null &&
                    (!AllowUnKnown ? row.ID != -1 : true);
            });
        }

        /// <summary>
        /// Filters level two by the stored ShopItemLevelOne in the same way; a null parent value
        /// gives an empty source, which the level-one handler reads as a leaf.
        /// </summary>
        public void RefreshLevelTwoItems()
        {
            comboBoxLevelTwo.ItemsSource = ShopItemInfoClass.ShopItemLevelTwo.Where(row =>
            {
                return row.LevelOneID == ShopItemLevelOne &&
                    ShopItemLevelOne != null &&
                    (!AllowUnKnown ? row.ID != -1 : true);
            });
        }

        /// <summary>
        /// Filters level three by the stored ShopItemLevelTwo; an empty result makes the level-two
        /// handler treat its row as the leaf.
        /// </summary>
        public void RefreshLevelThreeItems()
        {
            comboBoxLevelThree.ItemsSource = ShopItemInfoClass.ShopItemLevelThree.Where(row =>
            {
                return row.LevelTwoID == ShopItemLevelTwo &&
                    ShopItemLevelTwo != null &&
                    (!AllowUnKnown ? row.ID != -1 : true);
            });
        }
        #endregion

        /// <summary>
        /// 更新规格
        /// </summary>
        public bool ReadyToUpdate { get; set; }

        /// <summary>
        /// 更新类目
        /// </summary>
        public bool ReadyToUpdateLevel { get; set; }

        #region NewSkuDataList
        /// <summary>
        /// Builds the SKU list to save. With ticked values it makes new WaresSkuInfo objects from
        /// the grid rows. With none ticked it updates the loaded SkuDataList in place with the
        /// stock and price cells, matched to grid rows by index.
        /// </summary>
        public ObservableCollection<WaresSkuInfo> GetNewSkuDataList()
        {
            if (SelectedSaleProps.Count > 0)
            {
                // Grid rows are SelectedSaleProps in the same order, so stock cell i belongs to
                // entry i. The array length is the grid's item count, and each index up to
                // SelectedSaleProps.Count is read from it.
                int[] skuNums = GetSkuNums(dataGridSalePropList);

                for (int i = 0; i < SelectedSaleProps.Count; i++)
                {
                    // Only stock is read back from the grid here; SkuPrice below comes from
                    // InPrice as it is held on the model.
                    SelectedSaleProps[i].Num = skuNums[i];
                }

                // A fresh collection each call, so earlier results handed out by this method stay
                // as they were.
                NewSkuDataList = new ObservableCollection<WaresSkuInfo>();

                #region 数据处理
                // Condition is evaluated again for each branch, and it also sets ReadyToUpdate as
                // a side effect. At most one branch runs because it returns a single value; 0
                // matches none and leaves the list empty.
                if (Condition() == 1) // 3个销售属性
                {
                    foreach (ShopItemSelectedSalePropValueModel item in SelectedSaleProps)
                    {
                        ShopItemSelectedSalePropValueModel entity = item as ShopItemSelectedSalePropValueModel;
                        // SkuPropId joins "pid:vid" pairs with ';', and SkuPropNameValue joins
                        // "pid:vid:name:value" quadruples. Example: PidOne 10, VidOne 100,
                        // PNameOne Colour, SalePropOne Red gives "10:100" and "10:100:Colour:Red"
                        // for the first part. Convert.ToInt32 turns a null SkuId into 0.
                        var newSkuInfo = new WaresSkuInfo
                        {
                            SkuId = Convert.ToInt32(entity.SkuId),
                            SkuPropId = entity.PidOne + ":" + entity.VidOne + ";" + entity.PidTwo + ":" + entity.VidTwo + ";" + entity.PidThree + ":" + entity.VidThree,//正确的属性ID
                            SkuPropNameValue = entity.PidOne + ":" + entity.VidOne + ":" + entity.PNameOne + ":" + entity.SalePropOne + ";" + entity.PidTwo + ":" + entity.VidTwo + ":" + entity.PNameTwo + ":" + entity.SalePropTwo + ";" + entity.PidThree + ":" + entity.VidThree + ":" + entity.PNameThree + ":" + entity.SalePropThree,//正确的属性名和属性值
                            SkuPrice = decimal.Parse(entity.InPrice.ToString()),
                            SkuStock = entity.Num
                        };
                        NewSkuDataList.Add(newSkuInfo);
                    }
                }
                // Case 2 uses only properties two and three, in that order, so the strings have
                // two parts.
                if (Condition() == 2) // 2个销售属性
                {
                    foreach (ShopItemSelectedSalePropValueModel item in SelectedSaleProps)
                    {
                        ShopItemSelectedSalePropValueModel entity = item as ShopItemSelectedSalePropValueModel;
                        var newSkuInfo = new WaresSkuInfo
                        {
                            SkuId = Convert.ToInt32(entity.SkuId),
                            SkuPropId = entity.PidTwo + ":" + entity.VidTwo + ";" + entity.PidThree + ":" + entity.VidThree,//正确的属性ID
                            SkuPropNameValue = entity.PidTwo + ":" + entity.VidTwo + ":" + entity.PNameTwo + ":" + entity.SalePropTwo + ";" + entity.PidThree + ":" + entity.VidThree + ":" + entity.PNameThree + ":" + entity.SalePropThree,//正确的属性名和属性值
                            SkuPrice = decimal.Parse(entity.InPrice.ToString()),
                            SkuStock = entity.Num
                        };
                        NewSkuDataList.Add(newSkuInfo);
                    }
                }
                // Case 3 uses properties one and three; the property-two fields on the row are
                // skipped.
                if (Condition() == 3) // 2个销售属性
                {
                    foreach (ShopItemSelectedSalePropValueModel item in SelectedSaleProps)
                    {
                        ShopItemSelectedSalePropValueModel entity = item as ShopItemSelectedSalePropValueModel;
                        var newSkuInfo = new WaresSkuInfo
                        {
                            SkuId = Convert.ToInt32(entity.SkuId),
                            SkuPropId = entity.PidOne + ":" + entity.VidOne + ";" + entity.PidThree + ":" + entity.VidThree,//正确的属性ID
                            SkuPropNameValue = entity.PidOne + ":" + entity.VidOne + ":" + entity.PNameOne + ":" + entity.SalePropOne + ";" + entity.PidThree + ":" + entity.VidThree + ":" + entity.PNameThree + ":" + entity.SalePropThree,//正确的属性名和属性值
                            SkuPrice = decimal.Parse(entity.InPrice.ToString()),
                            SkuStock = entity.Num
                        };
                        NewSkuDataList.Add(newSkuInfo);
                    }
                }
                // Case 4 uses properties one and two.
                if (Condition() == 4) // 2个销售属性
                {
                    foreach (ShopItemSelectedSalePropValueModel item in SelectedSaleProps)
                    {
                        ShopItemSelectedSalePropValueModel entity = item as ShopItemSelectedSalePropValueModel;
                        var newSkuInfo = new WaresSkuInfo
                        {
                            SkuId = Convert.ToInt32(entity.SkuId),
                            SkuPropId = entity.PidOne + ":" + entity.VidOne + ";" + entity.PidTwo + ":" + entity.VidTwo,//正确的属性ID
                            SkuPropNameValue = entity.PidOne + ":" + entity.VidOne + ":" + entity.PNameOne + ":" + entity.SalePropOne + ";" + entity.PidTwo + ":" + entity.VidTwo + ":" + entity.PNameTwo + ":" + entity.SalePropTwo,//正确的属性名和属性值
                            SkuPrice = decimal.Parse(entity.InPrice.ToString()),
                            SkuStock = entity.Num
                        };
                        NewSkuDataList.Add(newSkuInfo);
                    }
                }
                // Cases 5 to 7 each use a single property (three, two and one), so the strings
                // have no ';'.
                if (Condition() == 5) // 1个销售属性
                {
                    foreach (ShopItemSelectedSalePropValueModel item in SelectedSaleProps)
                    {
                        ShopItemSelectedSalePropValueModel entity = item as ShopItemSelectedSalePropValueModel;
                        var newSkuInfo = new WaresSkuInfo
                        {
                            SkuId = Convert.ToInt32(entity.SkuId),
                            SkuPropId = entity.PidThree + ":" + entity.VidThree,//正确的属性ID
                            SkuPropNameValue = entity.PidThree + ":" + entity.VidThree + ":" + entity.PNameThree + ":" + entity.SalePropThree,//正确的属性名和属性值
                            SkuPrice = decimal.Parse(entity.InPrice.ToString()),
                            SkuStock = entity.Num
                        };
                        NewSkuDataList.Add(newSkuInfo);
                    }
                }
                if (Condition() == 6) // 1个销售属性
                {
                    foreach (ShopItemSelectedSalePropValueModel item in SelectedSaleProps)
                    {
                        ShopItemSelectedSalePropValueModel entity = item as ShopItemSelectedSalePropValueModel;
                        var newSkuInfo = new WaresSkuInfo
                        {
                            SkuId = Convert.ToInt32(entity.SkuId),
                            SkuPropId = entity.PidTwo + ":" + entity.VidTwo,//正确的属性ID
                            SkuPropNameValue = entity.PidTwo + ":" + entity.VidTwo + ":" + entity.PNameTwo + ":" + entity.SalePropTwo,//正确的属性名和属性值
                            SkuPrice = decimal.Parse(entity.InPrice.ToString()),
                            SkuStock = entity.Num
                        };
                        NewSkuDataList.Add(newSkuInfo);
                    }
                }
                if (Condition() == 7) // 1个销售属性
                {
                    foreach (ShopItemSelectedSalePropValueModel item in SelectedSaleProps)
                    {
                        ShopItemSelectedSalePropValueModel entity = item as ShopItemSelectedSalePropValueModel;
                        var newSkuInfo = new WaresSkuInfo
                        {
                            SkuId = Convert.ToInt32(entity.SkuId),
                            SkuPropId = entity.PidOne + ":" + entity.VidOne,//正确的属性ID
                            SkuPropNameValue = entity.PidOne + ":" + entity.VidOne + ":" + entity.PNameOne + ":" + entity.SalePropOne,//正确的属性名和属性值
                            SkuPrice = decimal.Parse(entity.InPrice.ToString()),
                            SkuStock = entity.Num
                        };
                        NewSkuDataList.Add(newSkuInfo);
                    }
                }
                #endregion
            }
            else
            {
                // No ticked values: the loaded collection itself is reused, so the stock and price
                // writes below change the objects in SkuDataList too.
                NewSkuDataList = SkuDataList;

                // On a first load the grid shows OriginalSaleProps, built in SkuDataList order, so
                // row i lines up with SKU i.
                int[] skuNums = GetSkuNums(dataGridSalePropList);
                double[] skuPrices = GetSkuPrices(dataGridSalePropList);

                if (NewSkuDataList != null && NewSkuDataList.Count > 0)
                {
                    // A null or empty SkuDataList is returned unchanged. Rows beyond the arrays'
                    // lengths keep their loaded stock and price.
                    for (int i = 0; i < NewSkuDataList.Count; i++)
                    {
                        if (i < skuNums.Length)
                        {
                            NewSkuDataList[i].SkuStock = skuNums[i];
                        }
                        // Prices are overwritten only when the grid produced one for the row.
                        // Otherwise SkuPrice keeps its loaded value.
                        if (i < skuPrices.Length)
                        {
                            // The double is turned into decimal by formatting it and parsing it
                            // back, so the result follows the current culture's number format.
                            NewSkuDataList[i].SkuPrice = decimal.Parse(skuPrices[i].ToString());
                        }
                    }
                }
            }
            // Null if SkuDataList was null and nothing was ticked.
            return NewSkuDataList;
        }
        #endregion 

        /// <summary>
        /// 绑定规格数据源DataGrid
        /// </summary>
        private List<ShopItemSelectedSalePropValueModel> BindDataGridSaleProps()
        {
            // Builds one grid row per combination of ticked values, a cross product whose shape
            // Condition chooses. Example: two values at position one and three at position two,
            // with position three collapsed, gives case 4 and 2 × 3 = 6 rows.
            List<ShopItemSelectedSalePropValueModel> itemSaleProps = new List<ShopItemSelectedSalePropValueModel>();
            ShopItemSelectedSalePropValueModel update = null;

            // Case 1 nests all three lists, so 2 × 2 × 2 ticked values give 8 rows. These rows get
            // no SkuId, and price and stock come from the position-one entry.
            if (Condition() == 1) // 3个销售属性
            {
                List<int> counts = new List<int>();
                counts.Add(SelectedSalePropOnes.Count);
                counts.Add(SelectedSalePropTwos.Count);
                counts.Add(SelectedSalePropThrees.Count);
                counts.Sort();

                // The row order is position one outermost and position three innermost, and the
                // grid shows rows in this order.
                for (int i = 0; i < SelectedSalePropOnes.Count; i++)
                {
                    for (int j = 0; j < SelectedSalePropTwos.Count; j++)
                    {
                        for (int k = 0; k < SelectedSalePropThrees.Count; k++)
                        {

                            update = new ShopItemSelectedSalePropValueModel();
                            update.SalePropOne = SelectedSalePropOnes[i].SalePropOne;
                            update.SalePropTwo = SelectedSalePropTwos[j].SalePropTwo;
                            update.SalePropThree = SelectedSalePropThrees[k].SalePropThree;
                            update.VidOne = SelectedSalePropOnes[i].VidOne;
                            update.VidTwo = SelectedSalePropTwos[j].VidTwo;
                            update.VidThree = SelectedSalePropThrees[k].VidThree;
                            update.PidOne = SelectedSalePropOnes[i].PidOne;
                            update.PidTwo = SelectedSalePropTwos[j].PidTwo;
                            update.PidThree = SelectedSalePropThrees[k].PidThree;
                            update.PNameOne = SelectedSalePropOnes[i].PNameOne;
                            update.PNameTwo = SelectedSalePropTwos[j].PNameTwo;
                            update.PNameThree = SelectedSalePropThrees[k].PNameThree;
                            // A price of 0 on the source entry falls back to MinInPrice; the
                            // entries made by the tick handler carry no price of their own.
                            update.InPrice = 0 == SelectedSalePropOnes[i].InPrice ? MinInPrice : SelectedSalePropOnes[i].InPrice;
                            // When Num is 0 the result is 0, and otherwise it is Num, so this
                            // always copies Num.
                            update.Num = 0 == SelectedSalePropOnes[i].Num ? 0  : SelectedSalePropOnes[i].Num;
                            itemSaleProps.Add(update);
                        }
                    }
                }
            }
            // Case 2 crosses positions two and three; price and stock come from the position-two
            // entry.
            if (Condition() == 2) // 2个销售属性
            {
                for (int j = 0; j < SelectedSalePropTwos.Count; j++)
                {
                    for (int k = 0; k < SelectedSalePropThrees.Count; k++)
                    {
                        update = new ShopItemSelectedSalePropValueModel();
                        // The SkuId comes from whichever list is longer. With equal counts neither
                        // test passes and SkuId is left unset on the new row.
                        if (SelectedSalePropTwos.Count > SelectedSalePropThrees.Count)
                            update.SkuId = SelectedSalePropTwos[j].SkuId;
                        if (SelectedSalePropTwos.Count < SelectedSalePropThrees.Count)
                            update.SkuId = SelectedSalePropThrees[k].SkuId;

                        update.SalePropTwo = SelectedSalePropTwos[j].SalePropTwo;
                        update.SalePropThree = SelectedSalePropThrees[k].SalePropThree;
                        update.VidTwo = SelectedSalePropTwos[j].VidTwo;
                        update.VidThree = SelectedSalePropThrees[k].VidThree;
                        update.PidTwo = SelectedSalePropTwos[j].PidTwo;
                        update.PidThree = SelectedSalePropThrees[k].PidThree;
                        update.PNameTwo = SelectedSalePropTwos[j].PNameTwo;
                        update.PNameThree = SelectedSalePropThrees[k].PNameThree;
                        // The price falls back to MinInPrice when the position-two entry's price
                        // is 0.
                        update.InPrice = 0 == SelectedSalePropTwos[j].InPrice ? MinInPrice : SelectedSalePropTwos[j].InPrice;
                        update.Num = 0 == SelectedSalePropTwos[j].Num ? 0 : SelectedSalePropTwos[j].Num;
                        itemSaleProps.Add(update);
                    }
                }
            }
            // Case 3 crosses positions one and three, using the position-one entry for price and
            // stock; SkuId is taken as in case 2.
            if (Condition() == 3) // 2个销售属性
            {
                for (int i = 0; i < SelectedSalePropOnes.Count; i++)
                {
                    for (int k = 0; k < SelectedSalePropThrees.Count; k++)
                    {
                        update = new ShopItemSelectedSalePropValueModel();
                        if (SelectedSalePropOnes.Count > SelectedSalePropThrees.Count)
                            update.SkuId = SelectedSalePropOnes[i].SkuId;
                        if (SelectedSalePropOnes.Count < SelectedSalePropThrees.Count)
                            update.SkuId = SelectedSalePropThrees[k].SkuId;
                        update.SalePropOne = SelectedSalePropOnes[i].SalePropOne;
                        update.SalePropThree = SelectedSalePropThrees[k].SalePropThree;
                        update.VidOne = SelectedSalePropOnes[i].VidOne;
                        update.VidThree = SelectedSalePropThrees[k].VidThree;
                        update.PidOne = SelectedSalePropOnes[i].PidOne;
                        update.PidThree = SelectedSalePropThrees[k].PidThree;
                        update.PNameOne = SelectedSalePropOnes[i].PNameOne;
                        update.PNameThree = SelectedSalePropThrees[k].PNameThree;
                        update.InPrice = 0 == SelectedSalePropOnes[i].InPrice ? MinInPrice : SelectedSalePropOnes[i].InPrice;
                        update.Num = 0 == SelectedSalePropOnes[i].Num ? 0 : SelectedSalePropOnes[i].Num;
                        itemSaleProps.Add(update);
                    }
                }
            }
            // Case 4 crosses positions one and two, with the same SkuId rule and price and stock
            // taken from position one.
            if (Condition() == 4) // 2个销售属性
            {
                for (int i = 0; i < SelectedSalePropOnes.Count; i++)
                {
                    for (int j = 0; j < SelectedSalePropTwos.Count; j++)
                    {
                        update = new ShopItemSelectedSalePropValueModel();
                        if (SelectedSalePropOnes.Count > SelectedSalePropTwos.Count)
                            update.SkuId = SelectedSalePropOnes[i].SkuId;
                        if (SelectedSalePropOnes.Count < SelectedSalePropTwos.Count)
                            update.SkuId = SelectedSalePropTwos[j].SkuId;
                        update.SalePropOne = SelectedSalePropOnes[i].SalePropOne;
                        update.SalePropTwo = SelectedSalePropTwos[j].SalePropTwo;
                        update.VidOne = SelectedSalePropOnes[i].VidOne;
                        update.VidTwo = SelectedSalePropTwos[j].VidTwo;
                        update.PidOne = SelectedSalePropOnes[i].PidOne;
                        update.PidTwo = SelectedSalePropTwos[j].PidTwo;
                        update.PNameOne = SelectedSalePropOnes[i].PNameOne;
                        update.PNameTwo = SelectedSalePropTwos[j].PNameTwo;
                        update.InPrice = 0 == SelectedSalePropOnes[i].InPrice ? MinInPrice : SelectedSalePropOnes[i].InPrice;
                        update.Num = 0 == SelectedSalePropOnes[i].Num ? 0 : SelectedSalePropOnes[i].Num;
                        itemSaleProps.Add(update);
                    }
                }
            }
            // Cases 5 to 7 have one property, so each ticked value becomes exactly one row and
            // keeps its own SkuId.
            if (Condition() == 5) // 1个销售属性
            {
                for (int i = 0; i < SelectedSalePropThrees.Count; i++)
                {
                    update = new ShopItemSelectedSalePropValueModel();
                    update.SkuId = SelectedSalePropThrees[i].SkuId;
                    update.SalePropThree = SelectedSalePropThrees[i].SalePropThree;
                    update.VidThree = SelectedSalePropThrees[i].VidThree;
                    update.PidThree = SelectedSalePropThrees[i].PidThree;
                    update.PNameThree = SelectedSalePropThrees[i].PNameThree;
                    update.InPrice = 0 == SelectedSalePropThrees[i].InPrice ? MinInPrice : SelectedSalePropThrees[i].InPrice;
                    update.Num = 0 == SelectedSalePropThrees[i].Num ? 0 : SelectedSalePropThrees[i].Num;
                    itemSaleProps.Add(update);
                }
            }
            if (Condition() == 6) // 1个销售属性
            {
                for (int i = 0; i < SelectedSalePropTwos.Count; i++)
                {
                    update = new ShopItemSelectedSalePropValueModel();
                    update.SkuId = SelectedSalePropTwos[i].SkuId;
                    update.SalePropTwo = SelectedSalePropTwos[i].SalePropTwo;
                    update.VidTwo = SelectedSalePropTwos[i].VidTwo;
                    update.PidTwo = SelectedSalePropTwos[i].PidTwo;
                    update.PNameTwo = SelectedSalePropTwos[i].PNameTwo;
                    update.InPrice = 0 == SelectedSalePropTwos[i].InPrice ? MinInPrice : SelectedSalePropTwos[i].InPrice;
                    update.Num = 0 == SelectedSalePropTwos[i].Num ? 0 : SelectedSalePropTwos[i].Num;
                    itemSaleProps.Add(update);
                }
            }
            if (Condition() == 7) // 1个销售属性
            {
                for (int i = 0; i < SelectedSalePropOnes.Count; i++)
                {
                    update = new ShopItemSelectedSalePropValueModel();
                    update.SkuId = SelectedSalePropOnes[i].SkuId;
                    update.SalePropOne = SelectedSalePropOnes[i].SalePropOne;
                    update.VidOne = SelectedSalePropOnes[i].VidOne;
                    update.PidOne = SelectedSalePropOnes[i].PidOne;
                    update.PNameOne = SelectedSalePropOnes[i].PNameOne;
                    update.InPrice = 0 == SelectedSalePropOnes[i].InPrice ? MinInPrice : SelectedSalePropOnes[i].InPrice;
                    update.Num = 0 == SelectedSalePropOnes[i].Num ? 0 : SelectedSalePropOnes[i].Num;
                    itemSaleProps.Add(update);
                }
            }
            // Empty when Condition returns 0, for example when no property has anything ticked.
            return itemSaleProps;
        }

        /// <summary>
        /// 条件
        /// </summary>
        /// <returns></returns>
        private int Condition()
        {
            // Which properties the category uses is read from the grid column headers, so
            // BindSalePropComboBox must have run first.
            bool isOneVisibility = Visibility.Visible == dataGridColumnHeaderOne.Visibility;
            bool isTwoVisibility = Visibility.Visible == dataGridColumnHeaderTwo.Visibility;
            bool isThreeVisibility = Visibility.Visible == dataGridColumnHeaderThree.Visibility;

            // These flags are true when the list is null, meaning nothing is ticked for that
            // position.
            bool isPropOne = null == SelectedSalePropOnes;
            bool isPropTwo = null == SelectedSalePropTwos;
            bool isPropThree = null == SelectedSalePropThrees;
            // Codes: 1 = positions one, two and three; 2 = two and three; 3 = one and three; 4 =
            // one and two; 5 = three only; 6 = two only; 7 = one only; 0 = nothing to cross.
            int value = 0;

            #region 销售属性分析
            // With all three shown, a list with nothing ticked drops out of the cross product.
            // Example: only position one null gives 2, crossing two and three. ReadyToUpdate is
            // true only when all three have ticks or none do.
            if (isOneVisibility && isTwoVisibility && isThreeVisibility)
            {
                if (!isPropOne && !isPropTwo && !isPropThree)
                {
                    value = 1;// 1 OK
                    ReadyToUpdate = true;
                }
                if (!isPropOne && !isPropTwo && isPropThree)
                {
                    value = 4;// 4
                    ReadyToUpdate = false;
                }
                if (!isPropOne && isPropTwo && !isPropThree)
                {
                    value = 3;// 3
                    ReadyToUpdate = false;
                }
                if (isPropOne && !isPropTwo && !isPropThree)
                {
                    value = 2;// 2
                    ReadyToUpdate = false;
                }
                if (!isPropOne && isPropTwo && isPropThree)
                {
                    value = 7;// 7
                    ReadyToUpdate = false;
                }
                if (isPropOne && !isPropTwo && isPropThree)
                {
                    value = 6;// 6
                    ReadyToUpdate = false;
                }
                if (isPropOne && isPropTwo && !isPropThree)
                {
                    value = 5; // 5
                    ReadyToUpdate = false;
                }
                // Nothing ticked at any position: value stays 0, so no rows are built, but
                // ReadyToUpdate is still set to true.
                if (isPropOne && isPropTwo && isPropThree)
                {
                    ReadyToUpdate = true;
                }
            }
            // Two shown columns follow the same rule: the code covers whichever of them have
            // ticks, and ReadyToUpdate is true only when both have ticks or neither does.
            if (!isOneVisibility && isTwoVisibility && isThreeVisibility)
            {
                if (!isPropTwo && !isPropThree)
                {
                    value = 2; // 2
                    ReadyToUpdate = true;
                }
                if (!isPropTwo && isPropThree)
                {
                    value = 6; // 6
                    ReadyToUpdate = false;
                }
                if (isPropTwo && !isPropThree)
                {
                    value = 5; // 5
                    ReadyToUpdate = false;
                }
                if (isPropTwo && isPropThree)
                {
                    ReadyToUpdate = true;
                }
            }
            if (isOneVisibility && !isTwoVisibility && isThreeVisibility)
            {
                if (!isPropOne && !isPropThree)
                {
                    value = 3; // 3
                    ReadyToUpdate = true;
                }
                if (!isPropOne && isPropThree)
                {
                    value = 7; // 7
                    ReadyToUpdate = false;
                }
                if (isPropOne && !isPropThree)
                {
                    value = 5; // 5
                    ReadyToUpdate = false;
                }
                if (isPropOne && isPropThree)
                    ReadyToUpdate = true;
            }
            if (isOneVisibility && isTwoVisibility && !isThreeVisibility)
            {
                if (!isPropOne && !isPropTwo)
                {
                    value = 4; // 4
                    ReadyToUpdate = true;
                }
                if (!isPropOne && isPropTwo)
                {
                    value = 7; // 7
                    ReadyToUpdate = false;
                }
                if (isPropOne && !isPropTwo)
                {
                    value = 6; // 6
                    ReadyToUpdate = false;
                }
                if (isPropOne && isPropTwo)
                {
                    ReadyToUpdate = true;
                }
            }
            // With one shown column ReadyToUpdate is always true; value is that column's
            // single-property code, or 0 when it has no ticks.
            if (isOneVisibility && !isTwoVisibility && !isThreeVisibility)
            {
                if (!isPropOne)
                {
                    value = 7; // 7
                    ReadyToUpdate = true;
                }
                if (isPropOne)
                {
                    ReadyToUpdate = true;
                }
            }
            if (!isOneVisibility && isTwoVisibility && !isThreeVisibility)
            {
                if (!isPropTwo)
                {
                    value = 6; // 6
                    ReadyToUpdate = true;
                }
                if (isPropTwo)
                {
                    ReadyToUpdate = true;
                }
            }
            if (!isOneVisibility && !isTwoVisibility && isThreeVisibility)
            {
                if (!isPropThree)
                {
                    value = 5; // 5
                    ReadyToUpdate = true;
                }
                if (isPropThree)
                {
                    ReadyToUpdate = true;
                }
            }
            #endregion
            // When no header is visible none of the branches match, so the result is 0 and
            // ReadyToUpdate keeps its previous value.
            return value;
        }

        /// <summary>
        /// 销售属性下拉列表
        /// </summary>
        /// <param name="tbCid">叶子分类ID</param>
        /// <param name="isFirst">是不是初次加载</param>
        public void BindSaleProps(string tbCid, bool isFirst)
        {
            // Recorded before the lookup, so it changes even when no sale-property definition
            // matches.
            CurrentTbCid = tbCid;

            // tbCid must be numeric text; non-numeric text makes Convert.ToInt32 throw
            // FormatException, and null becomes 0.
            var salePropResults = StaticFieldsFactory.ShopItemSalePropInstance.Where(
               c =>
               {
                   if (c.TOPClassID == Convert.ToInt32(tbCid))
                       return true;
                   else
                       return false;
               }).ToList();

                // With no matching definition the grid and combos keep whatever they showed
                // before.
                if (salePropResults.Count() > 0)
                {
                    ShopItemSalePropModel salePropRow = salePropResults.FirstOrDefault();

                    // A first bind needs SkuDataList already set, because GetOriginalSkuDataList
                    // reads it into grid rows; later binds show the current SelectedSaleProps.
                    if (isFirst)
                    {
                        GetOriginalSkuDataList(salePropRow);
                        dataGridSalePropList.ItemsSource = OriginalSaleProps;
                    }
                    else
                    {
                        dataGridSalePropList.ItemsSource = SelectedSaleProps;
                    }
                    // This sets the column header visibility that Condition later reads, so it
                    // must run before any rows are built.
                    BindSalePropComboBox(salePropRow, isFirst);
                }
        }

        /// <summary>
        /// 原始规格列表
        /// </summary>
        /// <param name="salePropRow"></param>
        private void GetOriginalSkuDataList(ShopItemSalePropModel salePropRow)
        {
            // Each loaded SKU becomes one row holding its price, stock and parsed property parts.
            // Rows are appended to OriginalSaleProps, which is not cleared here, so each call adds
            // another full set.
            var SkuInfos = SkuDataList;
            foreach (var item in SkuInfos)
            {
                ShopItemSelectedSalePropValueModel itemRow = new ShopItemSelectedSalePropValueModel();
                itemRow.InPrice = double.Parse(item.SkuPrice.ToString());
                itemRow.Num = item.SkuStock;

                string salePropOne = string.Empty;
                string salePropTwo = string.Empty;
                string salePropThree = string.Empty;
                string pidOne = string.Empty;
                string pidTwo = string.Empty;
                string pidThree = string.Empty;
                string vidOne = string.Empty;
                string vidTwo = string.Empty;
                string vidThree = string.Empty;
                string propOneName = string.Empty;
                string propTwoName = string.Empty;
                string propThreeName = string.Empty;

                // SkuPropNameValue is split into "pid:vid:name:value" segments. Example:
                // "10:100:Colour:Red;20:200:Size:L" with PropOneID 10 and PropTwoID 20 fills
                // PidOne 10, VidOne 100, PNameOne Colour and SalePropOne Red, then PidTwo 20,
                // VidTwo 200, PNameTwo Size and SalePropTwo L.
                var propResults = item.SkuPropNameValue.Split(';');
                foreach (var result in propResults)
                {
                    if (!string.IsNullOrEmpty(salePropRow.PropOneID))
                    {
                        // The category's property name replaces the constructor default, and
                        // UnCheckSalePropComboBox later compares it with the column header.
                        OriginalPropOneName = salePropRow.PropOneName;
                        // The match is a substring test on the whole segment, not only its pid
                        // part, and a later matching segment overwrites an earlier one.
                        if (result.Contains(salePropRow.PropOneID))
                        {
                            // A matching segment needs at least four ':' parts; fewer make the
                            // indexing throw IndexOutOfRangeException.
                            var salePropResults = result.Split(':');
                            itemRow.PidOne = salePropResults[0];
                            itemRow.VidOne = salePropResults[1];
                            itemRow.PNameOne = salePropResults[2];
                            itemRow.SalePropOne = salePropResults[3];
                        }
                    }
                    if (!string.IsNullOrEmpty(salePropRow.PropTwoID))
                    {
                        OriginalPropTwoName = salePropRow.PropTwoName;
                        if (result.Contains(salePropRow.PropTwoID))
                        {
                            var salePropResults = result.Split(':');
                            itemRow.PidTwo = salePropResults[0];
                            itemRow.VidTwo = salePropResults[1];
                            itemRow.PNameTwo = salePropResults[2];
                            itemRow.SalePropTwo = salePropResults[3];
                        }
                    }
                    if (!string.IsNullOrEmpty(salePropRow.PropThreeID))
                    {
                        OriginalPropThreeName = salePropRow.PropThreeName;
                        if (result.Contains(salePropRow.PropThreeID))
                        {
                            var salePropResults = result.Split(':');
                            itemRow.PidThree = salePropResults[0];
                            itemRow.VidThree = salePropResults[1];
                            itemRow.PNameThree = salePropResults[2];
                            itemRow.SalePropThree = salePropResults[3];
                        }
                    }
                }
                // SKUs that match no property are still added, with only price and stock set.
                OriginalSaleProps.Add(itemRow);
            }
        }

        /// <summary>
        /// 销售属性下拉列表
        /// </summary>
        /// <param name="salePropRow"></param>
        /// <param name="isFirst">是不是初次加载</param>
        private void BindSalePropComboBox(ShopItemSalePropModel salePropRow, bool isFirst)
        {
            #region 属性
            // Sets up each property position in the same way: label, combo and grid column are
            // shown, the de-duplicated values for that property id are loaded, and values already
            // in use are ticked. Any ID other than string.Empty, null included, takes this branch.
            if (string.Empty != salePropRow.PropOneID)
            {
                visualStateLabelSalePropOne.Visibility = Visibility.Visible;
                comboBoxSalePropOne.Visibility = Visibility.Visible;
                dataGridColumnHeaderOne.Visibility = Visibility.Visible;

                visualStateLabelSalePropOne.Content = salePropRow.PropOneName + ":";
                dataGridColumnHeaderOne.Header = salePropRow.PropOneName;

                // The value objects are references into the shared StaticFieldsFactory list, so
                // the IsSelected flags set below are written onto those shared objects.
                var salePropOneResults = StaticFieldsFactory.ShopItemSalePropValueInstance.Where(
                    c => c.PID == salePropRow.PropOneID).ToList();

                // Removing duplicates also resets IsSelected on every kept value, so ticks from an
                // earlier bind don't carry over.
                var detailsResults = GetSalePropValueListDistinct(salePropOneResults);

                // A first bind ticks the values found in the loaded SKUs; later binds tick from
                // the per-property list, which is null right after a category change, so nothing
                // is ticked.
                var SelectedResults = isFirst ? OriginalSaleProps : SelectedSalePropOnes;
                if (null != SelectedResults)
                {
                    foreach (var itemSalePropOne in SelectedResults)
                    {
                        foreach (var item in detailsResults)
                        {
                            if (item.Name.Equals(itemSalePropOne.SalePropOne))
                            {
                                item.IsSelected = true;
                            }
                        }
                    }
                }
                // The combo's source is this List; the tick handlers cast ItemsSource back to
                // List<ShopItemSalePropValueModel> to find the ticked value.
                comboBoxSalePropOne.ItemsSource = detailsResults;
            }
            else
            {
                visualStateLabelSalePropOne.Visibility = Visibility.Collapsed;
                comboBoxSalePropOne.Visibility = Visibility.Collapsed;
                dataGridColumnHeaderOne.Visibility = Visibility.Collapsed;
            }
            // Position two, handled like position one. The Name comparison throws
            // NullReferenceException if a value's Name is null.
            if (string.Empty != salePropRow.PropTwoID)
            {
                visualStateLabelSalePropTwo.Visibility = Visibility.Visible;
                comboBoxSalePropTwo.Visibility = Visibility.Visible;
                dataGridColumnHeaderTwo.Visibility = Visibility.Visible;

                visualStateLabelSalePropTwo.Content = salePropRow.PropTwoName + ":";
                dataGridColumnHeaderTwo.Header = salePropRow.PropTwoName;

                var salePropTwoResults = StaticFieldsFactory.ShopItemSalePropValueInstance.Where(
                    c => c.PID == salePropRow.PropTwoID).ToList();

                var detailsTowResults = GetSalePropValueListDistinct(salePropTwoResults);

                var SelectedResults = isFirst ? OriginalSaleProps : SelectedSalePropTwos;
                if (null != SelectedResults)
                {
                    foreach (var itemSalePropTwo in SelectedResults)
                    {
                        foreach (var item in detailsTowResults)
                        {
                            if (item.Name.Equals(itemSalePropTwo.SalePropTwo))
                            {
                                item.IsSelected = true;
                            }
                        }
                    }
                }
                comboBoxSalePropTwo.ItemsSource = detailsTowResults;
            }
            else
            {
                visualStateLabelSalePropTwo.Visibility = Visibility.Collapsed;
                comboBoxSalePropTwo.Visibility = Visibility.Collapsed;
                dataGridColumnHeaderTwo.Visibility = Visibility.Collapsed;
            }
            // Position three, handled like the other two; a collapsed header here is what makes
            // Condition leave position three out.
            if (string.Empty != salePropRow.PropThreeID)
            {
                visualStateLabelSalePropThree.Visibility = Visibility.Visible;
                comboBoxSalePropThree.Visibility = Visibility.Visible;
                dataGridColumnHeaderThree.Visibility = Visibility.Visible;

                visualStateLabelSalePropThree.Content = salePropRow.PropThreeName + ":";
                dataGridColumnHeaderThree.Header = salePropRow.PropThreeName;

                var salePropThreeResults = StaticFieldsFactory.ShopItemSalePropValueInstance.Where(
                    c => c.PID == salePropRow.PropThreeID).ToList();

                var detailsThreeResults = GetSalePropValueListDistinct(salePropThreeResults);

                var SelectedResults = isFirst ? OriginalSaleProps : SelectedSalePropThrees;
                if (null !=SelectedResults)
                {
                    foreach (var itemSalePropThreel in SelectedResults)
                    {
                        foreach (var item in detailsThreeResults)
                        {
                            if (item.Name.Equals(itemSalePropThreel.SalePropThree))
                            {
                                item.IsSelected = true;
                            }
                        }
                    }
                }
                comboBoxSalePropThree.ItemsSource = detailsThreeResults;
            }
            else
            {
                visualStateLabelSalePropThree.Visibility = Visibility.Collapsed;
                comboBoxSalePropThree.Visibility = Visibility.Collapsed;
                dataGridColumnHeaderThree.Visibility = Visibility.Collapsed;
            }
            #endregion
        }

        /// <summary>
        /// 销售属性去重
        /// </summary>
        /// <param name="propOne"></param>
        /// <returns></returns>
        private static List<ShopItemSalePropValueModel> GetSalePropValueListDistinct(List<ShopItemSalePropValueModel> propOne)
        {
            // Keeps the first value for each (VID, Name) pair, in input order. Example: (v1, A),
            // (v1, A), (v2, B) gives (v1, A), (v2, B), each with IsSelected false. Each item is
            // checked against the whole kept list, so the cost grows with the square of the count.
            List<ShopItemSalePropValueModel> sspvmInfoList = new List<ShopItemSalePropValueModel>();
            foreach (var item in propOne)
            {
                // Both VID and Name must match; equal names with different VIDs are both kept.
                if (0 == sspvmInfoList.Where(a => a.VID.Equals(item.VID) && a.Name.Equals(item.Name)).Count())
                {
                    item.IsSelected = false;
                    sspvmInfoList.Add(item);
                }
            }
            return sspvmInfoList;
        }

        /// <summary>
        /// Drops every ticked value and unticks the combo items. A property's ticks survive when
        /// its column header still equals the name recorded as original for that position, i.e. the
        /// item's own property. The grid is then rebound to the emptied SelectedSaleProps.
        /// </summary>
        private void UnCheckSalePropComboBox()
        {
            // Nulling the lists, rather than clearing them, is what Condition reads as nothing
            // ticked.
            SelectedSalePropOnes = null;
            SelectedSalePropTwos = null;
            SelectedSalePropThrees = null;
            // A new list rather than Clear, so an earlier list still held by the grid or a caller
            // is left unchanged.
            SelectedSaleProps = new List<ShopItemSelectedSalePropValueModel>();
            
            object itemIsSelected;

            // Header is an object, and string.Equals(object) is true only for a string with the
            // same text. The defaults apply until GetOriginalSkuDataList has replaced them with
            // the category's names.
            if (!OriginalPropOneName.Equals(dataGridColumnHeaderOne.Header))
            {
                foreach (var item in comboBoxSalePropOne.Items)
                {
                    itemIsSelected = item;
                    (itemIsSelected as ShopItemSalePropValueModel).IsSelected = false;
                }
            }
            if (!OriginalPropTwoName.Equals(dataGridColumnHeaderTwo.Header))
            {
                foreach (var item in comboBoxSalePropTwo.Items)
                {
                    itemIsSelected = item;
                    (itemIsSelected as ShopItemSalePropValueModel).IsSelected = false;
                }
            }
            if (!OriginalPropThreeName.Equals(dataGridColumnHeaderThree.Header))
            {
                foreach (var item in comboBoxSalePropThree.Items)
                {
                    itemIsSelected = item;
                    (itemIsSelected as ShopItemSalePropValueModel).IsSelected = false;
                }
            }
            
            // The grid now shows an empty list until something is ticked again.
            dataGridSalePropList.ItemsSource = SelectedSaleProps;
        }

        #region 销售属性添加
        /// <summary>
        /// Adds the ticked value to its position's list, unless a value with that name is already
        /// there, then rebuilds every grid row. The control is disabled while this runs.
        /// </summary>
        private void chkBoxSaleProp_Checked(object sender, RoutedEventArgs e)
        {
            this.IsEnabled = false;
            var chk = sender as CheckBox;
            // 如果选择的是销售属性一
            int salePropType = 0;
            // The position is chosen by the CheckBox's Name; any other name leaves salePropType 0,
            // so no list changes, but the rows are still rebuilt.
            switch (chk.Name)
            {
                case "chkBoxSalePropOne":
                    salePropType = 1;
                    break;
                case "chkBoxSalePropTwo":
                    salePropType = 2;
                    break;
                case "chkBoxSalePropThree":
                    salePropType = 3;
                    break;
                default:
                    break;
            }
            if (1 == salePropType)
            {
                // Ticking creates the list on first use, turning position one from not chosen into
                // chosen for Condition.
                if (null == SelectedSalePropOnes)
                    SelectedSalePropOnes = new List<ShopItemSelectedSalePropValueModel>();
                List<ShopItemSalePropValueModel> sspOne = comboBoxSalePropOne.ItemsSource as List<ShopItemSalePropValueModel>;
                // The value is found by its display name, the CheckBox Content, in the combo's own
                // source list.
                ShopItemSalePropValueModel sspvmOne = sspOne.Where(a => a.Name.Equals(chk.Content.ToString())).FirstOrDefault();

                // Matching is by name, so ticking the same value twice adds one entry. These
                // entries carry ids and names but no price or stock, so rows built from them use
                // MinInPrice.
                if (0 == SelectedSalePropOnes.Where(
                      a => a.SalePropOne.Equals(sspvmOne.Name)).Count())
                {
                    SelectedSalePropOnes.Add(new ShopItemSelectedSalePropValueModel()
                    {
                        PidOne = sspvmOne.PID,
                        PNameOne = sspvmOne.PName,
                        VidOne = sspvmOne.VID,
                        SalePropOne = sspvmOne.Name
                    });

                }
            }
            else if (2 == salePropType)
            {
                if (null == SelectedSalePropTwos)
                    SelectedSalePropTwos = new List<ShopItemSelectedSalePropValueModel>();
                List<ShopItemSalePropValueModel> sspTwo = comboBoxSalePropTwo.ItemsSource as List<ShopItemSalePropValueModel>;
                ShopItemSalePropValueModel sspvmTwo = sspTwo.Where(a => a.Name.Equals(chk.Content.ToString())).FirstOrDefault();
                if (0 == SelectedSalePropTwos.Where(
                    a => a.SalePropTwo.Equals(sspvmTwo.Name)).Count())
                {
                    SelectedSalePropTwos.Add(new ShopItemSelectedSalePropValueModel()
                    {
                        PidTwo = sspvmTwo.PID,
                        PNameTwo = sspvmTwo.PName,
                        VidTwo = sspvmTwo.VID,
                        SalePropTwo = sspvmTwo.Name
                    });
                }
            }
            else if (3 == salePropType)
            {
                if (null == SelectedSalePropThrees)
                    SelectedSalePropThrees = new List<ShopItemSelectedSalePropValueModel>();
                List<ShopItemSalePropValueModel> sspThree = comboBoxSalePropThree.ItemsSource as List<ShopItemSalePropValueModel>;
                ShopItemSalePropValueModel sspvmThree = sspThree.Where(a => a.Name.Equals(chk.Content.ToString())).FirstOrDefault();
                if (0 == SelectedSalePropThrees.Where(
                    a => a.SalePropThree.Equals(sspvmThree.Name)).Count())
                {
                    SelectedSalePropThrees.Add(new ShopItemSelectedSalePropValueModel()
                    {
                        PidThree = sspvmThree.PID,
                        PNameThree = sspvmThree.PName,
                        VidThree = sspvmThree.VID,
                        SalePropThree = sspvmThree.Name
                    });
                }
            }
            
            // The whole cross product is rebuilt, so stock typed into the grid for earlier rows is
            // not kept.
            SelectedSaleProps = BindDataGridSaleProps();
            dataGridSalePropList.ItemsSource = SelectedSaleProps;
            // Control is enabled again only after the grid has its new rows.
            this.IsEnabled = true;
        }
        #endregion

        #region 销售属性删除

        /// <summary>
        /// Removes the unticked value from its position's list and rebuilds all grid rows, like the
        /// tick handler.
        /// </summary>
        private void chkBoxSaleProp_Unchecked(object sender, RoutedEventArgs e)
        {
            this.IsEnabled = false;

            var chk = sender as CheckBox;
            ShopItemSelectedSalePropValueModel updateEntity = null;

            if ("chkBoxSalePropOne".Equals(chk.Name) && null != SelectedSalePropOnes)
            {
                // SingleOrDefault throws InvalidOperationException if two entries share the name;
                // the tick handler only adds a name once.
                updateEntity = SelectedSalePropOnes.Where(
                     a => a.SalePropOne.Equals(chk.Content.ToString())).SingleOrDefault();
                if (null != (updateEntity as ShopItemSelectedSalePropValueModel))
                {
                    SelectedSalePropOnes.Remove(updateEntity);
                    // An emptied list goes back to null. An empty but non-null list would count as
                    // chosen in Condition, and the cross product with zero values would leave no
                    // rows at all.
                    SelectedSalePropOnes = SelectedSalePropOnes.Count > 0 ? SelectedSalePropOnes : null;
                }
            }
            if ("chkBoxSalePropTwo".Equals(chk.Name) && null != SelectedSalePropTwos)
            {
                updateEntity = SelectedSalePropTwos.Where(
                    a => a.SalePropTwo.Equals(chk.Content.ToString())).SingleOrDefault();
                if (null != (updateEntity as ShopItemSelectedSalePropValueModel))
                {
                    SelectedSalePropTwos.Remove(updateEntity);
                    SelectedSalePropTwos = SelectedSalePropTwos.Count > 0 ? SelectedSalePropTwos : null;
                }
            }
            if ("chkBoxSalePropThree".Equals(chk.Name) && null != SelectedSalePropThrees)
            {
                updateEntity = SelectedSalePropThrees.Where(
                    a => a.SalePropThree.Equals(chk.Content.ToString())).SingleOrDefault();
                if (null != (updateEntity as ShopItemSelectedSalePropValueModel))
                {
                    SelectedSalePropThrees.Remove(updateEntity);
                    SelectedSalePropThrees = SelectedSalePropThrees.Count > 0 ? SelectedSalePropThrees : null;
                }
            }
            // Rebuilt even when nothing was removed, so any grid edits are replaced by the values
            // rebuilt from the lists.
            SelectedSaleProps = BindDataGridSaleProps();
            dataGridSalePropList.ItemsSource = SelectedSaleProps;
            this.IsEnabled = true;
        }
        #endregion

        /// <summary>
        /// 获取规格库存
        /// </summary>
        /// <param name="dataGridSalePropList"></param>
        /// <returns></returns>
        private int[] GetSkuNums(DataGrid dataGridSalePropList)
        {
            // Stock is read from the last grid column, whose cell template has a
            // NumberPickerControl named txtNum. The array has one slot per grid item; rows with no
            // picker found keep 0.
            int[] skuNums = new int[dataGridSalePropList.Items.Count];
            // This depends on the stock column staying last; adding a column after it changes
            // which column is read.
            int index = dataGridSalePropList.Columns.Count - 1;
            var column = (dataGridSalePropList.Columns[index] as DataGridTemplateColumn);

            for (int i = 0; i < skuNums.Length; i++)
            {
                // WPF returns cell content only for rows that have been generated, so a row
                // scrolled out of a virtualized grid may yield no picker.
                FrameworkElement item = column.GetCellContent(dataGridSalePropList.Items[i]);
                var txtNum = column.CellTemplate.FindName("txtNum", item) as NumberPickerControl;
                // The picker's Value is converted with Convert.ToInt32, which rounds a fractional
                // value to the nearest integer.
                if (null != txtNum)
                {
                    skuNums[i] = Convert.ToInt32(txtNum.Value);
                }
            }
            return skuNums;
        }

        /// <summary>
        /// 获取商品价格
        /// </summary>
        /// <param name="dataGridSalePropList"></param>
        /// <returns></returns>
        private double[] GetSkuPrices(DataGrid dataGridSalePropList)
        {
            double[] skuPrices = new double[dataGridSalePropList.Items.Count];
            // Price is read from the second-to-last column, through a VisualStateTextBox named
            // txtPrice in its cell template.
            int index = dataGridSalePropList.Columns.Count - 2;
            var column = (dataGridSalePropList.Columns[index] as DataGridTemplateColumn);

            for (int i = 0; i < skuPrices.Length; i++)
            {
                FrameworkElement item = column.GetCellContent(dataGridSalePropList.Items[i]);
                var txtPrice = column.CellTemplate.FindName("txtPrice", item) as VisualStateTextBox;

                if (null != txtPrice)
                {
                    skuPrices[i] = Convert.ToDouble(txtPrice.Text);
                }
            }
            return skuPrices;
        }
    }
}
