using System;
using System.Globalization;
using System.Windows.Data;
using UpdateManager.Properties;

namespace UpdateManager.Converter
{
    /// <summary>
    /// Looks texts up by key in the resources of the current UI culture. In XAML the key is the
    /// converter parameter, or else the bound value.
    /// </summary>
    public class LocalizationConverter : IValueConverter
    {
        public string GetText(string key)
        {
            return key == null ? string.Empty : Resources.ResourceManager.GetString(key, CultureInfo.CurrentUICulture) ?? key;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return GetText((parameter ?? value) as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
