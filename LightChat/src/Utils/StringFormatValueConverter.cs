/*
 * One-way binding converter that formats the bound value with a format string fixed at
 * construction.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace LightChat.Utils
{
    public class StringFormatValueConverter : IValueConverter
    {
        private readonly string formatString;

        public StringFormatValueConverter(string formatString)
        {
            this.formatString = formatString;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Ignores the culture argument and uses the UI culture, so a format of "{0} users"
            // with a value of 3 gives "3 users".
            return string.Format(
                CultureInfo.CurrentUICulture,
                this.formatString,
                value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
