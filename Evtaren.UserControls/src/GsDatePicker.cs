using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Evtaren.UserControls
{
    /// <summary>
    /// A date picker: an editable text box plus a drop-down calendar (template in
    /// Themes/Generic.xaml). Value is the committed date; Text is what the box shows. Text that
    /// reads as a date in the shared pattern (DateTimeValueConverter) sets Value, any other text
    /// leaves Value null, so the validator can tell the user. With GsTimeEnable the pattern is the
    /// date, a space, then the time.
    /// </summary>
    [TemplatePart(Name = "PART_EditableTextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_DropDownButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_Popup", Type = typeof(Popup))]
    [TemplatePart(Name = "PART_Calendar", Type = typeof(System.Windows.Controls.Calendar))]
    public class GsDatePicker : Control
    {
        #region Enums
        /// <summary>
        /// Optional comes first, so a picker without a field type is not mandatory.
        /// </summary>
        public enum _FieldType
        {
            Optional,
            Mandatory,
            Readonly
        }
        #endregion Enums

        #region Variable Declaration
        public static readonly DependencyProperty ValueProperty;
        public static readonly DependencyProperty TextProperty;
        public static readonly DependencyProperty DpAdjacentLabel;
        public static readonly DependencyProperty DpField_Type;
        public static readonly DependencyProperty Producted_Field;

        private ButtonBase objDropDownButton;
        private Popup objPopup;
        private System.Windows.Controls.Calendar objCalendar;

        // Guards, so Value and Text do not rewrite each other while one of them is being set,
        // and a date put into the calendar by code is not taken as a pick.
        private bool boolTextUpdating;
        private bool boolValueUpdating;
        private bool boolCalendarUpdating;
        #endregion Variable Declaration

        #region Depedency Properties
        public DateTime? Value
        {
            get { return (DateTime?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Never null: an empty box is "".
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public string GsFieldName
        {
            get { return (string)GetValue(DpAdjacentLabel); }
            set { SetValue(DpAdjacentLabel, value); }
        }

        public _FieldType GsFieldType
        {
            get { return (_FieldType)GetValue(DpField_Type); }
            set { SetValue(DpField_Type, value); }
        }

        /// <summary>
        /// A protected picker cannot be edited: the box is read-only and the calendar does not
        /// open.
        /// </summary>
        public bool GsProductedField
        {
            get { return (bool)GetValue(Producted_Field); }
            set { SetValue(Producted_Field, value); }
        }
        #endregion Depedency Properties

        #region Properties
        public bool GsTimeEnable { get; set; }

        /// <summary>
        /// The text box of the template; null until the template is applied.
        /// </summary>
        public TextBox EditableTextBoxSite { get; private set; }
        #endregion Properties

        #region Constructor
        static GsDatePicker()
        {
            try
            {
                DefaultStyleKeyProperty.OverrideMetadata(typeof(GsDatePicker), new FrameworkPropertyMetadata(typeof(GsDatePicker)));

                ValueProperty = DependencyProperty.Register("Value",
                                                            typeof(DateTime?),
                                                            typeof(GsDatePicker),
                                                            new FrameworkPropertyMetadata(null,
                                                                                          FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                                          new PropertyChangedCallback(Value_Changed)));

                TextProperty = DependencyProperty.Register("Text",
                                                           typeof(string),
                                                           typeof(GsDatePicker),
                                                           new FrameworkPropertyMetadata(string.Empty,
                                                                                         FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                                         new PropertyChangedCallback(Text_Changed),
                                                                                         new CoerceValueCallback(CoerceText)));

                DpAdjacentLabel = DependencyProperty.Register("GsFieldName",
                                                              typeof(string),
                                                              typeof(GsDatePicker),
                                                              new FrameworkPropertyMetadata(string.Empty));

                DpField_Type = DependencyProperty.Register("GsFieldType",
                                                           typeof(_FieldType),
                                                           typeof(GsDatePicker),
                                                           new FrameworkPropertyMetadata(_FieldType.Optional));

                Producted_Field = DependencyProperty.Register("GsProductedField",
                                                              typeof(bool),
                                                              typeof(GsDatePicker),
                                                              new FrameworkPropertyMetadata(false,
                                                                                            new PropertyChangedCallback(ProductedField_Changed)));
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }
        #endregion Constructor

        #region Template
        public override void OnApplyTemplate()
        {
            if (EditableTextBoxSite != null)
                EditableTextBoxSite.TextChanged -= EditableTextBox_TextChanged;
            if (objDropDownButton != null)
                objDropDownButton.Click -= DropDownButton_Click;
            if (objPopup != null)
            {
                objPopup.Opened -= Popup_Opened;
                objPopup.Closed -= Popup_Closed;
            }
            if (objCalendar != null)
                objCalendar.SelectedDatesChanged -= Calendar_SelectedDatesChanged;

            base.OnApplyTemplate();

            EditableTextBoxSite = GetTemplateChild("PART_EditableTextBox") as TextBox;
            objDropDownButton = GetTemplateChild("PART_DropDownButton") as ButtonBase;
            objPopup = GetTemplateChild("PART_Popup") as Popup;
            objCalendar = GetTemplateChild("PART_Calendar") as System.Windows.Controls.Calendar;

            if (EditableTextBoxSite != null)
                EditableTextBoxSite.TextChanged += EditableTextBox_TextChanged;
            if (objDropDownButton != null)
                objDropDownButton.Click += DropDownButton_Click;
            if (objPopup != null)
            {
                objPopup.Opened += Popup_Opened;
                objPopup.Closed += Popup_Closed;
            }
            if (objCalendar != null)
                objCalendar.SelectedDatesChanged += Calendar_SelectedDatesChanged;

            UpdateProductedState();
        }
        #endregion Template

        #region Focus
        /// <summary>
        /// Focus given to the picker itself (Focus(), a focus attacher) goes on to its text box,
        /// so the user can type at once. The event is not marked handled, so GotFocus handlers of
        /// the window still run.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (e.OriginalSource == this && EditableTextBoxSite != null)
            {
                EditableTextBoxSite.Focus();
            }
        }

        /// <summary>
        /// When focus leaves the picker (moving into the calendar does not count), the calendar
        /// closes and a committed date is shown again in the set pattern.
        /// </summary>
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            if (!DatePickerHelper.IsDescendant(this, e.NewFocus as Visual))
            {
                if (objPopup != null)
                    objPopup.IsOpen = false;
                if (Value.HasValue)
                    ShowValue();
            }
        }
        #endregion Focus

        #region EventHandlers
        private static void Value_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GsDatePicker Gs = (GsDatePicker)d;
            // A Value that came from the typed text leaves the text as the user typed it.
            if (!Gs.boolTextUpdating)
                Gs.ShowValue();
        }

        private static void Text_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GsDatePicker Gs = (GsDatePicker)d;
            if (!Gs.boolValueUpdating)
            {
                Gs.boolTextUpdating = true;
                try
                {
                    Gs.Value = Gs.ParseText(Gs.Text);
                }
                finally
                {
                    Gs.boolTextUpdating = false;
                }
            }
        }

        private static object CoerceText(DependencyObject d, object baseValue)
        {
            return baseValue ?? string.Empty;
        }

        private static void ProductedField_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GsDatePicker)d).UpdateProductedState();
        }

        /// <summary>
        /// Typing in the box (not text shown for a new Value) is a user edit.
        /// </summary>
        private void EditableTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!boolValueUpdating && EditableTextBoxSite.IsFocused && !EditableTextBoxSite.IsReadOnly)
                GsControlUpdated.boolUpdate = true;
        }

        private void DropDownButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (objPopup == null || objCalendar == null || GsProductedField)
                    return;
                boolCalendarUpdating = true;
                try
                {
                    objCalendar.SelectedDate = Value.HasValue ? Value.Value.Date : (DateTime?)null;
                    objCalendar.DisplayDate = Value.HasValue ? Value.Value.Date : DateTime.Today;
                }
                finally
                {
                    boolCalendarUpdating = false;
                }
                objPopup.IsOpen = true;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// A day the user picks becomes the Value (keeping the time of day when time is enabled),
        /// and the calendar closes.
        /// </summary>
        private void Calendar_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (boolCalendarUpdating || !objCalendar.SelectedDate.HasValue)
                    return;
                DateTime dateSelected = objCalendar.SelectedDate.Value;
                if (GsTimeEnable && Value.HasValue)
                    dateSelected = dateSelected.Add(Value.Value.TimeOfDay);
                GsControlUpdated.boolUpdate = true;
                Value = dateSelected;
                objPopup.IsOpen = false;
                if (EditableTextBoxSite != null)
                    EditableTextBoxSite.Focus();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        // While the calendar is open the button takes no clicks, so the click that closes the
        // calendar (StaysOpen is false) does not open it again.
        private void Popup_Opened(object sender, EventArgs e)
        {
            if (objDropDownButton != null)
                objDropDownButton.IsHitTestVisible = false;
        }

        private void Popup_Closed(object sender, EventArgs e)
        {
            if (objDropDownButton != null)
                objDropDownButton.IsHitTestVisible = true;
        }
        #endregion EventHandlers

        #region Methods
        private void UpdateProductedState()
        {
            if (EditableTextBoxSite != null)
                EditableTextBoxSite.IsReadOnly = GsProductedField;
            if (objDropDownButton != null)
                objDropDownButton.IsEnabled = !GsProductedField;
            if (GsProductedField && objPopup != null)
                objPopup.IsOpen = false;
        }

        private void ShowValue()
        {
            boolValueUpdating = true;
            try
            {
                Text = FormatValue(Value);
            }
            finally
            {
                boolValueUpdating = false;
            }
        }

        /// <summary>
        /// The same patterns ValidationManager checks the text with: the shared date pattern, or
        /// the date, a space and the time pattern when time is enabled. With no shared pattern the
        /// current culture's patterns are used.
        /// </summary>
        private string DatePattern(out DateTimeFormatInfo objDateTimeFormatInfo)
        {
            if (DateTimeValueConverter.stringDateFormat != "")
            {
                objDateTimeFormatInfo = new DateTimeFormatInfo();
                objDateTimeFormatInfo.ShortDatePattern = DateTimeValueConverter.stringDateFormat;
                objDateTimeFormatInfo.LongDatePattern = DateTimeValueConverter.stringDateFormat + " " + DateTimeValueConverter.stringTimeFormat;
                objDateTimeFormatInfo.TimeSeparator = DateTimeValueConverter.stringTimeSeparator;
                objDateTimeFormatInfo.AMDesignator = DateTimeValueConverter.stringAMSymbol;
                objDateTimeFormatInfo.PMDesignator = DateTimeValueConverter.stringPMSymbol;
                return GsTimeEnable ? objDateTimeFormatInfo.LongDatePattern : objDateTimeFormatInfo.ShortDatePattern;
            }
            objDateTimeFormatInfo = CultureInfo.CurrentCulture.DateTimeFormat;
            if (GsTimeEnable)
                return objDateTimeFormatInfo.ShortDatePattern + " " + objDateTimeFormatInfo.LongTimePattern;
            return objDateTimeFormatInfo.ShortDatePattern;
        }

        private string FormatValue(DateTime? dateValue)
        {
            if (!dateValue.HasValue)
                return string.Empty;
            DateTimeFormatInfo objDateTimeFormatInfo;
            string stringPattern = DatePattern(out objDateTimeFormatInfo);
            try
            {
                return dateValue.Value.ToString(stringPattern, objDateTimeFormatInfo);
            }
            catch (FormatException)
            {
                return dateValue.Value.ToString(CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Text in the exact pattern gives its date; blank or other text gives null.
        /// </summary>
        private DateTime? ParseText(string stringText)
        {
            DateTimeFormatInfo objDateTimeFormatInfo;
            DateTime dateValue;
            if (stringText == null || stringText.Trim().Length == 0)
                return null;
            string stringPattern = DatePattern(out objDateTimeFormatInfo);
            if (DateTime.TryParseExact(stringText.Trim(), stringPattern, objDateTimeFormatInfo, DateTimeStyles.None, out dateValue))
                return dateValue;
            return null;
        }
        #endregion Methods
    }
}
