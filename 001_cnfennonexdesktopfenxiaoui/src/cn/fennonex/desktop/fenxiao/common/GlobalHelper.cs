/*
 * Helpers shared by the desktop UI, most of them static: area and district lookups over the data
 * held in StaticFieldsFactory, a per-user startup registry entry, input checks, select-all for a
 * shop grid, and a shortened MD5 string. The instance showMsg overloads each build a modal message
 * box owned by the window that Window.GetWindow returns for this object. Some of them also close a
 * ProgressCycle once the box returns. The static sign and data properties hold one value each for
 * the whole process, so any caller can overwrite what another caller stored.
 */
using cn.fennonex.desktop.fenxiao.service.model.shop;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using cn.fennonex.desktop.fenxiao.service.model.stat.shop;
using cn.fennonex.desktop.fenxiao.ui.control;
using cn.fennonex.desktop.fenxiao.ui.dialog;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
namespace cn.fennonex.desktop.fenxiao.common
{
	public class GlobalHelper : DependencyObject
	{
		public enum SetOrRemoveRegEnum
		{
			Set,
			Remove
		}

		public enum statementtype
		{
			/// <summary>
			/// Numbering starts at 1, so the three members are 1, 2 and 3 when cast to int.
			/// </summary>
			buytaobaocount = 1,
			upfxlevel,
			upghlevel
		}

		public enum manageType
		{
			/// <summary>
			/// Explicit start at 1 makes the members 1 to 4.
			/// </summary>
			up = 1,
			down,
			pass,
			delete
		}

		public enum shopClassType
		{
			all,
			clothbag,
			digitron,
			beautiful,
			food,
			action
		}

		public enum ExamineType
		{
			NotExamine,
			Examing,
			ExitExamine,
			NoExamine
		}

		/// <summary>
		/// Backing field for the static sign property, shared by every caller.
		/// </summary>
		private static bool signValue;

		private static object dataValue;

		public static bool sign
		{
			get
			{
				return GlobalHelper.signValue;
			}
			set
			{
				GlobalHelper.signValue = value;
			}
		}

		public static object data
		{
			get
			{
				return GlobalHelper.dataValue;
			}
			set
			{
				GlobalHelper.dataValue = value;
			}
		}

		/// <summary>
		/// The sign argument picks the format: 1 gives one name, matched first as a province and
		/// then as a city by AreaID, and 2 gives "Province-City". A destination of "0" always gives
		/// a fixed label, and any other sign value gives an empty string.
		/// </summary>
		public static string GetDestinationName(string destination, int sign)
		{
            string value;

            try
            {
                value = "";
                if ("0".Equals(destination))
                {
                    value = "全国";
                }
                else
                {
                    if (sign == 1)
                    {
                        TemplateAreaDataSet.ProvincesRow province = (from a in StaticFieldsFactory.TemplateAreaSelectedInstance.Provinces
                                                                    where a.AreaID.Equals(destination)
                                                                    select a).FirstOrDefault();
                        // If neither table has the AreaID, reading city.Name throws, and the catch
                        // turns that into an empty string.
                        if (province == null)
                        {
                            TemplateAreaDataSet.CitiesRow city = (from a in StaticFieldsFactory.TemplateAreaSelectedInstance.Cities
                                                                     where a.AreaID.Equals(destination)
                                                                     select a).FirstOrDefault();
                            value = city.Name;
                        }
                        else
                        {
                            value = province.Name;
                        }
                    }
                    if (sign == 2)
                    {
                        // The city is found by AreaID and its ProvinceID is then matched against
                        // the province ID, so a city named Y in province X yields "X-Y".
                        TemplateAreaDataSet.CitiesRow CitiesRow = (from a in StaticFieldsFactory.TemplateAreaSelectedInstance.Cities
                                                                   where a.AreaID.Equals(destination)
                                                                   select a).FirstOrDefault();
                        TemplateAreaDataSet.ProvincesRow ProvincesRow = (from a in StaticFieldsFactory.TemplateAreaSelectedInstance.Provinces
                                                                         where a.ID.Equals(CitiesRow.ProvinceID)
                                                                         select a).FirstOrDefault();
                        value = ProvincesRow.Name + "-" + CitiesRow.Name;
                    }
                }
                return value;
            }
            catch (Exception)
            {
                return "";
            }
        }

		public static DataTable getCityByProvinceName(string provinceName)
		{
			DataTable dataTable = new DataTable();
			// An unknown province name returns a new DataTable with no columns or rows.
			TemplateAreaDataSet.ProvincesRow province = (from a in StaticFieldsFactory.TemplateAreaSelectedInstance.Provinces
			where a.Name.Equals(provinceName)
			select a).FirstOrDefault<TemplateAreaDataSet.ProvincesRow>();
			// CopyToDataTable throws when the province has no matching cities, because it needs at
			// least one row.
			if (province != null)
				dataTable = TypedTableBaseExtensions.Where<TemplateAreaDataSet.CitiesRow>(StaticFieldsFactory.TemplateAreaSelectedInstance.Cities, (TemplateAreaDataSet.CitiesRow b) => b.ProvinceID == province.ID).CopyToDataTable<TemplateAreaDataSet.CitiesRow>();
			return dataTable;
		}

		public void showMsg(string title, string message, ProgressCycle progresscycle)
		{
			FennonexMessageBox jpayMessageBox = new FennonexMessageBox();
			jpayMessageBox.Title = title;
			jpayMessageBox.Message = message;
			jpayMessageBox.ShowDialog(Window.GetWindow(this), false, false);
			// The progress indicator closes once the message box returns, whatever its result.
			progresscycle.Close();
		}

		public void showMsg(string title, string message)
		{
			FennonexMessageBox jpayMessageBox = new FennonexMessageBox();
			jpayMessageBox.Title = title;
			jpayMessageBox.Message = message;
			jpayMessageBox.ShowDialog(Window.GetWindow(this), false, false);
		}

		public void showMsg(string title, string message, ProgressCycle progresscycle, bool sign)
		{
			FennonexMessageBox jpayMessageBox = new FennonexMessageBox();
			jpayMessageBox.Title = title;
			jpayMessageBox.Message = message;
			if (sign)
			{
				// With sign true the box shows the image at this pack URI in place of its default
				// one.
				jpayMessageBox.ImgAddr = "pack://application:,,,/jieStudio;component/images/SuccessMessageBox.png";
			}
			jpayMessageBox.ShowDialog(Window.GetWindow(this), false, false);
			progresscycle.Close();
		}

		public void showMsg(string message)
		{
			FennonexMessageBox jpayMessageBox = new FennonexMessageBox();
			// This overload always uses a fixed title and always shows the image used for success.
			jpayMessageBox.Title = "提示";
			jpayMessageBox.Message = message;
			jpayMessageBox.ImgAddr = "pack://application:,,,/jieStudio;component/images/SuccessMessageBox.png";
			jpayMessageBox.ShowDialog(Window.GetWindow(this), false, false);
		}

		public void showMsg(string title, string message, bool sign)
		{
			FennonexMessageBox jpayMessageBox = new FennonexMessageBox();
			jpayMessageBox.Title = title;
			jpayMessageBox.Message = message;
			if (sign)
			{
				jpayMessageBox.ImgAddr = "pack://application:,,,/jieStudio;component/images/SuccessMessageBox.png";
			}
			jpayMessageBox.ShowDialog(Window.GetWindow(this), false, false);
		}

		public static bool SetOrRemoveReg(GlobalHelper.SetOrRemoveRegEnum setOrRemoveReg, string keyName, string keyValue)
		{
			// Values under the current user's Run key start programs when that user logs on, and
			// the key is opened writable so it can be changed.
			RegistryKey registryKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
			if (registryKey == null)
			{
				registryKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run");
			}
			bool result;
			// Set writes or overwrites keyName, while Remove deletes it. Deleting a name that is
			// not present throws, which makes the method return false.
			if (setOrRemoveReg == GlobalHelper.SetOrRemoveRegEnum.Set)
			{
				try
				{
					registryKey.SetValue(keyName, keyValue);
					registryKey.Close();
				}
				catch
				{
					result = false;
					return result;
				}
			}
			if (setOrRemoveReg == GlobalHelper.SetOrRemoveRegEnum.Remove)
			{
				try
				{
					registryKey.DeleteValue(keyName);
					registryKey.Close();
				}
				catch
				{
					result = false;
					return result;
				}
			}
			result = true;
			return result;
		}

		public static string getZipbydistrict(string districtname)
		{
			string result = "";
			// The list is searched by exact name and only the first match is used, so a district
			// that is not found gives an empty zip.
			DistrictModel districtModel = ((IEnumerable<DistrictModel>)StaticFieldsFactory.DistrictModelInstance).ToList<DistrictModel>().Find(delegate(DistrictModel item)
			{
				return item.Name == districtname;
			});
			if (districtModel != null)
			{
				result = districtModel.Zip;
			}
			return result;
		}

		/// <summary>
		/// Null or empty input counts as valid. Otherwise the string must be 6 to 10 ASCII digits:
		/// "123456" passes, while "12345" (too short) and "12a456" fail.
		/// </summary>
		public static bool IsNumeric(string str)
		{
			bool result;
			if (!string.IsNullOrEmpty(str))
			{
				Regex regex = new Regex("^[0-9]*$");
				if (!regex.IsMatch(str) || str.Length > 10 || str.Length < 6)
				{
					result = false;
					return result;
				}
				result = true;
			}
			else
			{
				result = true;
			}
			return result;
		}

		public static void checkAll(System.Windows.Controls.DataGrid dg, CheckBox cb)
		{
			// Rows that are not ShopItem are skipped. An indeterminate checkbox (null) clears the
			// selection.
			foreach (object current in dg.Items)
			{
				if (current is ShopItem)
				{
					(current as ShopItem).IsSelected = cb.IsChecked.GetValueOrDefault();
				}
			}
			// Refresh makes the grid re-read IsSelected, so the row checkboxes show the new
			// values.
			dg.Items.Refresh();
		}

		public static string GetMd5Str(string ConvertString)
		{
			MD5CryptoServiceProvider mD5CryptoServiceProvider = new MD5CryptoServiceProvider();
			// The input is encoded with Encoding.Default, hashed to 16 bytes, and bytes 4 through
			// 11 are taken as hyphenated uppercase hex. Removing the hyphens leaves 16 hex
			// characters.
			string text = BitConverter.ToString(mD5CryptoServiceProvider.ComputeHash(Encoding.Default.GetBytes(ConvertString)), 4, 8);
			text = text.Replace("-", "");
			return text;
		}
	}
}
