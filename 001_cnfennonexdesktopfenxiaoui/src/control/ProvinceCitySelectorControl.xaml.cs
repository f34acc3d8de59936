/*
 * A province, city and district picker for an address form that fills a zip text box from the
 * chosen district. Provinces and cities come from
 * StaticFieldsFactory.TemplateAreaSelectedInstance, while the district list is always built empty.
 * Each combo box's handler rebuilds the next box's items and sets its SelectedIndex, which
 * normally raises that box's SelectionChanged, so one choice runs down the chain to the zip box. A
 * selected value of "0" marks the placeholder entry that means nothing is chosen.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using JPay.Material.ServiceDataContract;
using JPay.Material.DomainModule;
using System.Collections.ObjectModel;
using System.Linq;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// ProvinceCitySelectorControl.xaml 的交互逻辑
    /// </summary>
    public partial class ProvinceCitySelectorControl : UserControl
    {
        public ProvinceCitySelectorControl()
        {
            InitializeComponent();
            // The province list is read from the program's area data when the control is built.
            this.RefreshProvinceItems();
        }



        private void comboBoxProvince_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected value is compared as text, so "0" matches the placeholder province with
            // ID 0 that RefreshProvinceItems puts at the top of the list.
            if (comboBoxProvince.SelectedValue.ToString() != "0")
            {

                GetCityListRequest request = new GetCityListRequest();
                request.ProvinceID = Convert.ToInt32(comboBoxProvince.SelectedValue.ToString());

                request.Token = BusinessEngine.Default.CurrentContext.Token;
                request.UserName = BusinessEngine.Default.CurrentContext.UserName;

                // The area lists are the program's own data (StaticFieldsFactory.TemplateAreaSelectedInstance).
                GetCityListResponse response = new GetCityListResponse { CityList = StaticFieldsFactory.TemplateAreaSelectedInstance.Cities.Where(c => c.ProvinceID == request.ProvinceID).Select(c => new CityInfo { ID = c.ID, Name = c.Name }).ToList() };
                // If no city has this ProvinceID, the city box keeps the items it already had, and
                // index 0 of that older list is still selected.
                if (response != null && response.CityList.Count > 0)
                {
                    comboBoxCity.ItemsSource = new ObservableCollection<CityInfo>(response.CityList);
                 
                }
                // Selecting the first city passes control to comboBoxCity_SelectionChanged, which
                // rebuilds the districts and the zip for that city.
                comboBoxCity.SelectedIndex = 0;

                
            }
            else
            {
                // For the placeholder province, the city box gets one entry with ID 0 and no name.
                // The city handler then sees "0" in both boxes and installs the matching district
                // placeholder.
                List<CityInfo> list = new List<CityInfo>();
                list.Add(new CityInfo { ID = 0, Name = null });
                comboBoxCity.ItemsSource = new ObservableCollection<CityInfo>(list);
                comboBoxCity.SelectedIndex = 0;
            }
          

        }

        private void comboBoxCity_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is checked first because replacing ItemsSource can leave the city box
            // with no selection.
            if (comboBoxCity.SelectedItem != null && comboBoxCity.SelectedValue.ToString() != "0")
            {
                var request = new GetDistrictListRequest();
                request.CityID = Convert.ToInt32(comboBoxCity.SelectedValue.ToString());

                // The province ID is read again from the province box, since this handler has no
                // other record of it.
                request.ProvinceID = Convert.ToInt32(comboBoxProvince.SelectedValue.ToString());

                request.Token = BusinessEngine.Default.CurrentContext.Token;
                request.UserName = BusinessEngine.Default.CurrentContext.UserName;

                // The area data holds no districts: the zip is typed in.
                var response = new GetDistrictListResponse { DistrictList = new List<DistrictInfo>() };
                if (response != null && response.DistrictList.Count > 0)
                {

                    comboBoxDistrict.ItemsSource = new ObservableCollection<DistrictInfo>(response.DistrictList);
                }
                else
                {
                    comboBoxDistrict.ItemsSource = null;
                }
                // With no items, index 0 selects nothing, so SelectedItem stays null and the zip
                // box is cleared below.
                comboBoxDistrict.SelectedIndex = 0;

                if (comboBoxDistrict.SelectedItem != null)
                {
                    zip.Text = (comboBoxDistrict.SelectedItem as DistrictInfo).Zip;
                }
                else
                {
                    zip.Text = "";
                }
            }
            else
            {
                // A district placeholder is set only when the city and the province are both
                // placeholders. A placeholder city under a real province, or an empty city
                // selection, clears the districts instead.
                if (comboBoxCity.SelectedItem != null && comboBoxCity.SelectedValue.ToString() == "0" && comboBoxProvince.SelectedValue.ToString() == "0")
                {
                    List<DistrictInfo> list = new List<DistrictInfo>();
                    list.Add(new DistrictInfo { ID = 0, Name =null });
                    comboBoxDistrict.ItemsSource = new ObservableCollection<DistrictInfo>(list);
                    comboBoxDistrict.SelectedIndex = 0;
                }
                else
                {
                    comboBoxDistrict.ItemsSource = null;
                }
            }

        }

        private void comboBoxDistrict_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When the selection becomes null, the zip box keeps its current text.
            if (comboBoxDistrict.SelectedItem != null)
            {
                zip.Text = (comboBoxDistrict.SelectedItem as DistrictInfo).Zip;
            }
        }

        /// <summary>
        /// Public so a caller can reload the provinces. Selecting the placeholder at index 0
        /// cascades placeholder entries into the city and district boxes.
        /// </summary>
        public void RefreshProvinceItems()
        {
            GetProvinceListRequest request = new GetProvinceListRequest();

            request.Token = BusinessEngine.Default.CurrentContext.Token;
            request.UserName = BusinessEngine.Default.CurrentContext.UserName;

            GetProvinceListResponse response = new GetProvinceListResponse { ProvinceList = StaticFieldsFactory.TemplateAreaSelectedInstance.Provinces.Select(p => new ProvinceInfo { ID = p.ID, Name = p.Name }).ToList() };
            if (response != null)
            {
                // The placeholder is added even when the area data has no provinces, so the count
                // check below passes and the box always gets at least this entry.
                response.ProvinceList.Insert(0,new ProvinceInfo{ ID= 0,Name="请选择"});
            }
            if (response !=null && response.ProvinceList.Count > 0)
            {
                comboBoxProvince.ItemsSource = new ObservableCollection<ProvinceInfo>(response.ProvinceList);
                comboBoxProvince.SelectedIndex = 0;
            }
        }
    }
}
