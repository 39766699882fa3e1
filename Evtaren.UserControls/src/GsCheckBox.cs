/*
 * Extends CheckBox so its checked state mirrors a string: GsInputValue equal to GsCheck checks the
 * box, and every toggle writes GsCheck or GsUnCheck back, so the pair can be bound two-way to
 * string data. GsLocalization, GsFontName and GsFontSize are copied into Content, FontFamily and
 * FontSize when they change. Class-level handlers set the shared GsControlUpdated.boolUpdate flag
 * on clicks and Space, and move focus on Return. Each callback catches its own exceptions and
 * shows them in a message box instead of rethrowing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Evtaren.UserControls
{
    public class GsCheckBox : CheckBox
    {
        #region Variable Declaration
        /// <summary>
        /// These fields are assigned in the static constructor; if a registration there throws, the
        /// ones not yet assigned stay null.
        /// </summary>
        public static readonly DependencyProperty Input_Value;
        public static readonly DependencyProperty ValueToCheck;
        public static readonly DependencyProperty ValueToUnCheck;

        public static readonly DependencyProperty Localization_Value;
        public static readonly DependencyProperty Font_Name;
        public static readonly DependencyProperty Font_Size;
        public static readonly DependencyProperty AdjacentLabel;
        #endregion Variable Declaration

        #region Depedency Properties
        /// <summary>
        /// Only a non-empty value replaces Content; setting it back to empty leaves the last text
        /// shown.
        /// </summary>
        public string GsLocalization
        {
            get { return (string)GetValue(Localization_Value); }
            set { SetValue(Localization_Value, value); }
        }

        /// <summary>
        /// Two-way by default with an empty-string default, so a plain binding receives the GsCheck
        /// or GsUnCheck value written on each toggle.
        /// </summary>
        public string GsInputValue
        {
            get { return (string)GetValue(Input_Value); }
            set { SetValue(Input_Value, value); }
        }
        /// <summary>
        /// Registered without metadata, so GsCheck and GsUnCheck are null until set.
        /// </summary>
        public string GsCheck
        {
            get { return (string)GetValue(ValueToCheck); }
            set { SetValue(ValueToCheck, value); }
        }
        public string GsUnCheck
        {
            get { return (string)GetValue(ValueToUnCheck); }
            set { SetValue(ValueToUnCheck, value); }
        }

        public string GsFontName
        {
            get { return (string)GetValue(Font_Name); }
            set { SetValue(Font_Name, value); }
        }
        /// <summary>
        /// Defaults to 11.0, but a default fires no change callback, so FontSize only follows once
        /// a value is set or bound.
        /// </summary>
        public double GsFontSize
        {
            get { return (double)GetValue(Font_Size); }
            set { SetValue(Font_Size, value); }
        }
        public string GsFieldName
        {
            get { return (string)GetValue(AdjacentLabel); }
            set { SetValue(AdjacentLabel, value); }
        }
        #endregion Depedency Properties

        #region EventHandlers
        static GsCheckBox()
        {
            try
            {
                // The true argument also delivers already-handled events, so this handler still
                // runs after the CheckBox has processed the key itself.
                EventManager.RegisterClassHandler(typeof(GsCheckBox),
                                                   Keyboard.KeyDownEvent,
                                                   new KeyEventHandler(KeyDownHandler), true);

                EventManager.RegisterClassHandler(typeof(GsCheckBox),
                                                 ButtonBase.ClickEvent,
                                                 new RoutedEventHandler(MouseClicked), true);

                // Adds a change callback to the inherited IsChecked property for this type only;
                // it is what carries toggles into GsInputValue.
                ToggleButton.IsCheckedProperty.OverrideMetadata(typeof(GsCheckBox),
                                                                new FrameworkPropertyMetadata(new PropertyChangedCallback(IsCheckedPropertyChange)));

                ValueToCheck = DependencyProperty.Register("GsCheck",
                                                           typeof(string),
                                                           typeof(GsCheckBox));

                ValueToUnCheck = DependencyProperty.Register("GsUnCheck",
                                                         typeof(string),
                                                         typeof(GsCheckBox));

                Input_Value = DependencyProperty.Register("GsInputValue",
                                                         typeof(string),
                                                         typeof(GsCheckBox),
                                                         new FrameworkPropertyMetadata("",
                                                                                       FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                                       new PropertyChangedCallback(OnInputValueValueChanged)));

                Localization_Value = DependencyProperty.Register("GsLocalization",
                                                                    typeof(string),
                                                                    typeof(GsCheckBox),
                                                                    new FrameworkPropertyMetadata(string.Empty,
                                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                    new PropertyChangedCallback(Localization_Changed)));

                Font_Name = DependencyProperty.Register("GsFontName",
                                                         typeof(string),
                                                         typeof(GsCheckBox),
                                                         new FrameworkPropertyMetadata(string.Empty,
                                                         FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                         new PropertyChangedCallback(FontName_Changed)));

                Font_Size = DependencyProperty.Register("GsFontSize",
                                                         typeof(double),
                                                         typeof(GsCheckBox),
                                                         new FrameworkPropertyMetadata(11.0,
                                                         FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                         new PropertyChangedCallback(FontSize_Changed)));

                AdjacentLabel = DependencyProperty.Register("GsFieldName",
                                                         typeof(string),
                                                         typeof(GsCheckBox));
            }
            catch (Exception err)
            {
                // Registration errors are shown, not rethrown, so the type still loads with some
                // properties possibly unregistered.
                MessageBox.Show(err.Message);
            }
        }

        private static void MouseClicked(object sender, RoutedEventArgs e)
        {
            // Sets a shared static flag, not tied to this instance, which the list view converters
            // check in their finally blocks.
            GsControlUpdated.boolUpdate = true;
        }
        private static void KeyDownHandler(object sender, KeyEventArgs e)
        {
            try
            {
                // Space toggles the box, so it marks an update as a click does; Return moves focus
                // to the next control instead of toggling.
                if (e.Key == Key.Space)
                GsControlUpdated.boolUpdate = true;
                else if (e.Key == Key.Return)
                    ((GsCheckBox)sender).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
            catch (Exception E)
            {
                MessageBox.Show(E.Message);
            }
        }
        private static void OnInputValueValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GsCheckBox Gs;
            try
            {
                Gs = ((GsCheckBox)d);
                // Example with GsCheck "Y" and GsUnCheck "N": setting "Y" checks the box and
                // IsCheckedPropertyChange writes "Y" again, which is no change, so the loop stops;
                // setting "X" on a checked box unchecks it and that callback rewrites GsInputValue
                // to "N". On a box already unchecked, IsChecked does not change and "X" stays.
                if (Gs.GsInputValue == Gs.GsCheck)
                    Gs.IsChecked = true;
                else
                    Gs.IsChecked = false;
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
        private static void IsCheckedPropertyChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GsCheckBox Gs;
            try
            {
                Gs = ((GsCheckBox)d);
                // Both false and null (indeterminate) map to GsUnCheck; only true maps to GsCheck.
                if (Gs.IsChecked == true)
                    Gs.GsInputValue = Gs.GsCheck;
                else
                    Gs.GsInputValue = Gs.GsUnCheck;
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
        private static void Localization_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GsCheckBox Gs;
            try
            {
                Gs = ((GsCheckBox)d);
                // A null GsLocalization passes this test and sets Content to null.
                if (Gs.GsLocalization != "")
                {
                    Gs.Content = Gs.GsLocalization;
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
        private static void FontName_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GsCheckBox Gs;
            try
            {
                Gs = ((GsCheckBox)d);
                // An empty name keeps the current FontFamily.
                if (Gs.GsFontName != "")
                {
                    Gs.FontFamily = new FontFamily(Gs.GsFontName);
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
        private static void FontSize_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GsCheckBox Gs;
            try
            {
                Gs = ((GsCheckBox)d);
                // A double never formats to an empty string, so every new GsFontSize is copied; a
                // size the FontSize property rejects ends in the message box.
                if (Gs.GsFontSize.ToString() != "")
                {
                    Gs.FontSize = Gs.GsFontSize;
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
