/*
 * Combines several bound values into one boolean for a WPF multi-binding, acting as a logical OR
 * over them.
 */
using System;
using System.Windows.Data;

namespace cn.fennonex.desktop.fenxiao.converter
{
    public class AnyTrueToTrueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            foreach (object value in values)
            {
                // Values that are not bool, such as null, are skipped, so an empty array or an
                // array of only such values yields false.
                if (value is bool)
                {
                    if ((bool)value == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Wraps the value in a one-element array, whatever the number of target types.
            return new object[] { value };
        }

    }
}
