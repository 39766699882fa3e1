/*
 * Copies each change of a string dependency property, GsLocalization, into the column's Header,
 * and keeps GsColumnName as a plain stored string. The static constructor registers the property
 * with an empty default and a change callback. Any exception there or in the callback is shown in
 * a message box rather than thrown.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Evtaren.UserControls
{
    /// <summary>
    /// A list-view column that knows the data column it sorts on (GsColumnName) and takes a
    /// localized header through GsLocalization.
    /// </summary>
    public class GsGridViewColumn : GridViewColumn
    {
        #region Variable Declaration
        public static readonly DependencyProperty Localization_Value;
        #endregion Variable Declaration

        #region Depedency Properties
        public string GsLocalization
        {
            get { return (string)GetValue(Localization_Value); }
            set { SetValue(Localization_Value, value); }
        }
        #endregion Depedency Properties

        #region Properties
        /// <summary>
        /// This is a plain CLR property, not a dependency property, so it takes literal values only
        /// and cannot be the target of a binding.
        /// </summary>
        public string GsColumnName { get; set; }
        #endregion Properties

        #region EventHandlers
        static GsGridViewColumn()
        {
            try
            {
                Localization_Value = DependencyProperty.Register("GsLocalization",
                                                                 typeof(string),
                                                                 typeof(GsGridViewColumn),
                                                                 new FrameworkPropertyMetadata(string.Empty,
                                                                                               new PropertyChangedCallback(Localization_Changed)));
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// WPF calls this only when the effective value changes, so setting the same string twice
        /// updates Header once, and the registered default never triggers it.
        /// </summary>
        private static void Localization_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GsGridViewColumn Gs;
            try
            {
                Gs = ((GsGridViewColumn)d);
                // As in GsCheckBox, an empty value (or a binding that found nothing) leaves the
                // current Header as it is.
                if (!string.IsNullOrEmpty(Gs.GsLocalization))
                {
                    // Header is set directly, so a later non-empty GsLocalization replaces
                    // whatever Header was given in XAML or code.
                    Gs.Header = Gs.GsLocalization;
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
            finally
            {
                Gs = null;
            }
        }
        #endregion EventHandlers
    }
}
