/*
 * Multi-binding converter that returns false as soon as any bound value is a boolean false, and
 * true otherwise.
 */
using System;
using System.Windows.Data;

namespace cn.fennonex.desktop.fenxiao.converter
{
    /// <summary>
    /// 该转换器将任何为false的属性绑定转换为False.
    /// </summary>
    public class AnyFalseToFalseConverter : IMultiValueConverter
    {
        /// <summary>
        /// 将属性绑定转换为布尔类型
        /// </summary>
        /// <param name="values">属性绑定集合</param>
        /// <param name="targetType">绑定目标类型</param>
        /// <param name="parameter">转换器参数</param>
        /// <param name="culture">程序集语言特性类型</param>
        /// <returns>转换对象</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Values that are not bool, such as null or unset bindings, are skipped rather than
            // counted as false.
            foreach (object value in values)
            {
                if (value is bool)
                {
                    if (!((bool)value))
                        return false;
                }
            }
            // Reached when no false was found, which includes an empty array; for example, [true,
            // "x"] gives true.
            return true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[] { value };
        }
    }
}
