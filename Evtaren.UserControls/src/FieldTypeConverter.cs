using System;
using System.Globalization;
using System.Windows.Data;

namespace Evtaren.UserControls
{
    /// <summary>
    /// Turns a row flag (DML_Flag, Seq_Type_Flag) into the protected state of a grid editor: a
    /// flagged row (for DML_Flag, a new row) can be edited, so the result is false; any other
    /// row is protected, so the result is true. It matches BackgroundConverterMandatory.
    /// </summary>
    public sealed class FieldTypeConverter : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !BackgroundConverterMandatory.IsRowFlagSet(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
        #endregion
    }
}
