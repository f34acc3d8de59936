/*
 * Lets the user pick a province and a city from two combo boxes filled from a shared area data
 * set, and sets ReadyToUpdate when that pick differs from the original pair. Picking a province
 * refills the city list and moves it to its first entry. Each pick writes the row's AreaID into
 * CurrentProvince or CurrentCity, and their change callbacks rerun the comparison. Setting
 * OriginalProvince or OriginalCiy selects the matching entry and copies the value into the current
 * pair. OriginalProvince should be set before OriginalCiy, because a province change resets the
 * city to the first entry of the new list.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using cn.fennonex.desktop.fenxiao.service.model.stat.shop;
using cn.fennonex.desktop.fenxiao.service.model.stat;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// 模板行政区选择控件
    /// </summary>
    public partial class TemplateSelectedAreaControl : UserControl
    {
        /// <summary>
        /// 初始化选择控件
        /// </summary>
        public TemplateSelectedAreaControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registers the six dependency properties once for the type. The strings start out as
        /// String.Empty rather than null and the flags as false, and each registration wires a
        /// change callback below.
        /// </summary>
        static TemplateSelectedAreaControl()
        {
            OriginalProvinceProperty = DependencyProperty.Register(nameof(OriginalProvince), typeof(String), typeof(TemplateSelectedAreaControl), new PropertyMetadata(String.Empty, OnOriginalProvinceChanged));
            OriginalCiyProperty = DependencyProperty.Register(nameof(OriginalCiy), typeof(String), typeof(TemplateSelectedAreaControl), new PropertyMetadata(String.Empty, OnOriginalCitySelected));
            CurrentProvinceProperty = DependencyProperty.Register(nameof(CurrentProvince), typeof(String), typeof(TemplateSelectedAreaControl), new PropertyMetadata(String.Empty, OnCurrentProvinceChanged));
            CurrentCityProperty = DependencyProperty.Register(nameof(CurrentCity), typeof(String), typeof(TemplateSelectedAreaControl), new PropertyMetadata(String.Empty, OnCurrentCitySelected));
            AllowUnKnownProperty = DependencyProperty.Register(nameof(AllowUnKnown), typeof(bool), typeof(TemplateSelectedAreaControl), new PropertyMetadata(false, OnAllowUnknownChanged));
            ReadyToUpdateProperty = DependencyProperty.Register(nameof(ReadyToUpdate), typeof(bool), typeof(TemplateSelectedAreaControl), new PropertyMetadata(false, OnReadyToUpdateChanged));
        }

        /// <summary>
        /// 设置或获取原始省份
        /// </summary>
        public String OriginalProvince
        {
            get { return GetValue(OriginalProvinceProperty) as String; }
            set { SetValue(OriginalProvinceProperty, value); }
        }

        /// <summary>
        /// 设置或获取原始市
        /// </summary>
        public String OriginalCiy
        {
            get { return GetValue(OriginalCiyProperty) as String; }
            set { SetValue(OriginalCiyProperty, value); }
        }

        /// <summary>
        /// 设置或获取当前省份
        /// </summary>
        public String CurrentProvince
        {
            get { return GetValue(CurrentProvinceProperty) as String; }
            set { SetValue(CurrentProvinceProperty, value); }
        }

        /// <summary>
        /// 设置或获取当前市
        /// </summary>
        public String CurrentCity
        {
            get { return GetValue(CurrentCityProperty) as String; }
            set { SetValue(CurrentCityProperty, value); }
        }

        /// <summary>
        /// 是否允许未知
        /// </summary>
        public bool AllowUnKnown
        {
            get { return (bool)GetValue(AllowUnKnownProperty); }
            set { SetValue(AllowUnKnownProperty, value); }
        }

        /// <summary>
        /// 是否已经准备好数据进行更新
        /// </summary>
        public bool ReadyToUpdate
        {
            get { return (bool)GetValue(ReadyToUpdateProperty); }
            set { SetValue(ReadyToUpdateProperty, value); }
        }

        /// <summary>
        /// 原始省份选项变量
        /// </summary>
        public static DependencyProperty OriginalProvinceProperty;
        /// <summary>
        /// 原始市选项变量
        /// </summary>
        public static DependencyProperty OriginalCiyProperty;
        /// <summary>
        /// 当前省份变更通知
        /// </summary>
        public static DependencyProperty CurrentProvinceProperty;
        /// <summary>
        /// 当前市变更通知
        /// </summary>
        public static DependencyProperty CurrentCityProperty;
        /// <summary>
        /// 允许未知通知
        /// </summary>
        public static DependencyProperty AllowUnKnownProperty;
        /// <summary>
        /// 允许更新变更通知
        /// </summary>
        public static DependencyProperty ReadyToUpdateProperty;
        #region 赋于回调属性

        /// <summary>
        /// Runs when the user picks a province and also when code changes the selection, as
        /// RefreshProvinceItems and the SelectedValue assignments do, so each of those paths
        /// overwrites CurrentProvince and refills the city list.
        /// </summary>
        private void comboBoxTemplateProvince_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboBoxTemplateProvince.SelectedItem != null)
            {
                // If the item is not a province row the cast yields null and the event is left
                // unhandled.
                TemplateAreaDataSet.ProvincesRow province = comboBoxTemplateProvince.SelectedItem as TemplateAreaDataSet.ProvincesRow;

                if (province != null)
                {
                    CurrentProvince = province.AreaID;
                    //刷新cityItems
                    RefreshCityItems();
                    //Set cursor
                    this.comboBoxTemplateCity.SelectedIndex = 0;
                    // Marks the routed event handled so it does not bubble further up the element
                    // tree.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Mirrors the province handler: the city row's AreaID becomes CurrentCity, and that
        /// property's callback reruns CheckReadyToUpdate.
        /// </summary>
        private void comboBoxTemplateCity_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboBoxTemplateCity.SelectedItem != null)
            {
                TemplateAreaDataSet.CitiesRow city = comboBoxTemplateCity.SelectedItem as TemplateAreaDataSet.CitiesRow;
                if (city != null)
                {
                    CurrentCity = city.AreaID;
                    e.Handled = true;
                }
            }
        }

        #endregion

        #region  控件操作方法

        private void provinceCitySelectorControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The current pair is saved first because RefreshProvinceItems selects index 0. That
            // can fire the province handler, which overwrites CurrentProvince and, through the
            // city reset, CurrentCity. The saved values are reapplied below.
            string province = CurrentProvince;
            string city = CurrentCity;
            RefreshProvinceItems();
            // An empty value keeps the first-entry selection made by the refresh.
            if (!String.IsNullOrEmpty(province))
            {
                comboBoxTemplateProvince.SelectedValue = province;
                // Assigned again so the saved id is kept even if selecting by value did not change
                // the selection and the handler stayed silent.
                CurrentProvince = province;
                RefreshCityItems();
            }
            if (!String.IsNullOrEmpty(city))
            {
                comboBoxTemplateCity.SelectedValue = city;
                CurrentCity = city;
            }
            CheckReadyToUpdate();
        }


        /// <summary>
        /// 刷新省份项目
        /// </summary>
        public void RefreshProvinceItems()
        {
            // Distinct drops repeated entries using the rows' default equality.
            comboBoxTemplateProvince.ItemsSource = StaticFieldsFactory.TemplateAreaSelectedInstance.Provinces.Distinct();
            // Selecting index 0 can fire the province handler, which also refills and resets the
            // city list.
            comboBoxTemplateProvince.SelectedIndex = 0;
        }

        /// <summary>
        /// 刷新市区项目
        /// </summary>
        void RefreshCityItems()
        {
            // With no province selected, the city list keeps the items it already had.
            if (comboBoxTemplateProvince.SelectedItem != null)
            {
                TemplateAreaDataSet.ProvincesRow selectedProvince = comboBoxTemplateProvince.SelectedItem as TemplateAreaDataSet.ProvincesRow;
                if (selectedProvince != null)
                {
                    // Cities are matched on the province row's ID, not on its AreaID, which is the
                    // value kept in CurrentProvince.
                    comboBoxTemplateCity.ItemsSource = StaticFieldsFactory.TemplateAreaSelectedInstance.Cities.Where(c => c.ProvinceID == selectedProvince.ID);
                    this.comboBoxTemplateCity.SelectedIndex = 0;
                }

            }
        }

        /// <summary>
        /// 检查可更新状态
        /// </summary>
        private void CheckReadyToUpdate()
        {
            // string.Compare treats two nulls as equal and null as less than any string, so the
            // flag is true as soon as either part differs. For example, original A/X and current
            // A/Y gives true, while current A/X gives false.
            if (string.Compare(CurrentProvince, OriginalProvince) != 0 || string.Compare(CurrentCity, OriginalCiy) != 0)
            {
                ReadyToUpdate = true;
            }
            else
            {
                ReadyToUpdate = false;
            }
        }
        #endregion

        private static void OnOriginalProvinceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is TemplateSelectedAreaControl)
            {
                TemplateSelectedAreaControl control = obj as TemplateSelectedAreaControl;
                // The is check also rejects null, so setting the property to null changes nothing.
                if (args.NewValue != null && args.NewValue is String)
                {
                    string provinceId = args.NewValue as String;
                    // Selecting by value fires the province handler only when the selection
                    // actually changes. CurrentProvince is then set directly so it holds the id
                    // even when the handler did not run.
                    control.comboBoxTemplateProvince.SelectedValue = provinceId;
                    control.CurrentProvince = provinceId;

                    // Refills the city list for the province now selected and moves it to the
                    // first city, which replaces CurrentCity. This is why the original city has to
                    // be applied afterwards.
                    control.RefreshCityItems();
                    control.CheckReadyToUpdate();
                }
            }
        }

        private static void OnOriginalCitySelected(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is TemplateSelectedAreaControl)
            {
                TemplateSelectedAreaControl control = obj as TemplateSelectedAreaControl;
                if (args.NewValue != null && args.NewValue is string)
                {
                    string cityId = args.NewValue as String;
                    control.comboBoxTemplateCity.SelectedValue = cityId;
                    control.CurrentCity = cityId;
                    control.CheckReadyToUpdate();
                }
            }
        }

        private static void OnCurrentProvinceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is TemplateSelectedAreaControl)
            {
                TemplateSelectedAreaControl control = obj as TemplateSelectedAreaControl;
                if (args.NewValue != null && args.NewValue is string)
                {
                    string provinceId = args.NewValue as String;
                    // The only effect is a new comparison, so every write to CurrentProvince,
                    // whether from the selection handlers or the Original callbacks, refreshes
                    // ReadyToUpdate.
                    control.CheckReadyToUpdate();
                }
            }
        }

        private static void OnCurrentCitySelected(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is TemplateSelectedAreaControl)
            {
                TemplateSelectedAreaControl control = obj as TemplateSelectedAreaControl;
                if (args.NewValue != null && args.NewValue is string)
                {
                    // Same as the province callback: any new CurrentCity string reruns the
                    // comparison.
                    control.CheckReadyToUpdate();
                }
            }
        }

        private static void OnAllowUnknownChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is TemplateSelectedAreaControl)
            {
                TemplateSelectedAreaControl control = obj as TemplateSelectedAreaControl;
                if (args.NewValue != null && args.NewValue is bool)
                {
                    bool allowFlag = (bool)args.NewValue;
                    //刷新省份和城市的数据
                    control.RefreshProvinceItems();
                    // The province refresh already refills the cities through its handler when the
                    // selection changes. This call also refills them when the first province was
                    // already selected.
                    control.RefreshCityItems();
                }
            }
        }

        private static void OnReadyToUpdateChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
        }

    }
}
