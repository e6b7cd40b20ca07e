/*
 * Multi-binding converter that returns the bound values, in binding order, as a new List<object>,
 * so one command parameter can carry several values; ConvertBack always throws
 * NotSupportedException.
 */
using System;
using System.Linq;
using System.Windows.Data;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// 把多个绑定值合成命令参数列表
    /// </summary>
    public class ParamsConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return values.ToList();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
