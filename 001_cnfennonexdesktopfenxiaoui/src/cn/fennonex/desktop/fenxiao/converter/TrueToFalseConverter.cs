/*
 * Inverts a boolean in both binding directions, so a WPF control can bind to the negation of a
 * bool property.
 */
using System;
using System.Windows;
using System.Windows.Data;
namespace cn.fennonex.desktop.fenxiao.converter
{
    [ValueConversion(typeof(bool), typeof(bool))]
    public class TrueToFalseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed bool; null or any other type throws on unboxing.
            return !(bool)value;
        }
        
        public object ConvertBack(object value, Type targetType, object parameter,System.Globalization.CultureInfo culture)
        {
            return !(bool)value;
        }
    }
}
