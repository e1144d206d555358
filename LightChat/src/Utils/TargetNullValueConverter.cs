/*
 * Converter that maps empty strings to null on the way out and maps null back to an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace LightChat.Utils
{
    public class TargetNullValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a string makes the cast throw.
            return string.IsNullOrEmpty((string)value) ? null : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ?? string.Empty;
        }
    }
}
