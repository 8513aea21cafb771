using System;
using System.Globalization;
using System.Windows.Data;
using ToolbarTerminator.Entities;

namespace ToolbarTerminator.Views
{
    /// <summary>
    /// A definition's localized description, falling back to the one in the definitions file.
    /// </summary>
    public class ToolbarDescriptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var definition = value as CrapDefinition;
            return definition == null ? null : Language.Instance.GetToolbarDescription(definition.Name, definition.Description);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
