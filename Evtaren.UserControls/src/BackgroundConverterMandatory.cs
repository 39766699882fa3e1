using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Evtaren.UserControls
{
    /// <summary>
    /// Turns a row flag (DML_Flag, Seq_Type_Flag) into the background of a grid cell: a flagged
    /// row (for DML_Flag, a new row) can be edited and gets the mandatory brush, any other row
    /// gets the read-only brush. The brushes are the application's appManTextbox and appRoTextbox.
    /// </summary>
    public sealed class BackgroundConverterMandatory : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Brush brush = null;
            if (IsRowFlagSet(value))
            {
                if (Application.Current != null)
                    brush = Application.Current.TryFindResource("appManTextbox") as Brush;
                return brush ?? Brushes.White;
            }
            else
            {
                if (Application.Current != null)
                    brush = Application.Current.TryFindResource("appRoTextbox") as Brush;
                return brush ?? Brushes.LightGray;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
        #endregion

        #region IsRowFlagSet
        /// <summary>
        /// True for a bool true, or text "Y"/"True" in any case. Null, DBNull and anything else are
        /// false.
        /// </summary>
        internal static bool IsRowFlagSet(object value)
        {
            if (value is bool)
                return (bool)value;
            if (value is string)
            {
                string stringValue = ((string)value).Trim();
                return stringValue.Equals("Y", StringComparison.OrdinalIgnoreCase) || stringValue.Equals("True", StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }
        #endregion
    }
}
