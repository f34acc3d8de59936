/*
 * Converts a bound value to true only when it is a string holding at least one non-whitespace
 * character; null, non-string, empty and all-whitespace values give false.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace cn.fennonex.desktop.fenxiao.converter
{
    [ValueConversion(typeof(string), typeof(bool))]
    public class NonEmptyStringToTrueConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string)
            {
                // Trim makes a value such as "   " count as empty.
                if (!String.IsNullOrEmpty((value as string).Trim()))
                {
                    return true;
                }
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
