using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Evtaren.UserControls
{
    /// <summary>
    /// A text box that carries the field settings the forms validate with (name, field type, data
    /// type, range, lookup source and description). Text the user changes sets
    /// GsControlUpdated.boolUpdate; a protected field (GsProductedField) cannot be edited.
    /// </summary>
    public class GsTextBox : TextBox
    {
        #region Enums
        /// <summary>
        /// Optional comes first, so a box without a field type is not mandatory. MANDATORY is the
        /// same value as Mandatory, so both spellings (and XAML "MANDATORY") mean one thing.
        /// </summary>
        public enum _FieldType
        {
            Optional,
            Mandatory,
            Readonly,
            PROTECTED,
            LABEL,
            MANDATORY = Mandatory
        }

        /// <summary>
        /// None comes first, so a box without a data type gets no format check. Integer is the
        /// same value as Int.
        /// </summary>
        public enum ValidationTypes
        {
            None,
            Alphabets,
            AlphaNum,
            Char,
            Date,
            Decimal,
            Email,
            Image,
            Int,
            Telephone,
            Titlecase,
            Web,
            Time,
            Integer = Int
        }
        #endregion Enums

        #region Variable Declaration
        public static readonly DependencyProperty AdjacentLabel;
        public static readonly DependencyProperty Field_Type;
        public static readonly DependencyProperty Table;
        public static readonly DependencyProperty ValidationRule;
        public static readonly DependencyProperty Producted_Field;
        public static readonly DependencyProperty MaximumValue;
        public static readonly DependencyProperty MinimumValue;
        public static readonly DependencyProperty DescriptionProperty;
        public static readonly DependencyProperty DBConnectionProperty;
        #endregion Variable Declaration

        #region Depedency Properties
        public string GsFieldName
        {
            get { return (string)GetValue(AdjacentLabel); }
            set { SetValue(AdjacentLabel, value); }
        }

        public _FieldType GsFieldType
        {
            get { return (_FieldType)GetValue(Field_Type); }
            set { SetValue(Field_Type, value); }
        }

        public string GsFieldSource
        {
            get { return (string)GetValue(Table); }
            set { SetValue(Table, value); }
        }

        public ValidationTypes GsDataType
        {
            get { return (ValidationTypes)GetValue(ValidationRule); }
            set { SetValue(ValidationRule, value); }
        }

        public bool GsProductedField
        {
            get { return (bool)GetValue(Producted_Field); }
            set { SetValue(Producted_Field, value); }
        }

        public long GsMaxValue
        {
            get { return (long)GetValue(MaximumValue); }
            set { SetValue(MaximumValue, value); }
        }

        public long GsMinValue
        {
            get { return (long)GetValue(MinimumValue); }
            set { SetValue(MinimumValue, value); }
        }

        public string GsDescription
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        public bool GsDBConnection
        {
            get { return (bool)GetValue(DBConnectionProperty); }
            set { SetValue(DBConnectionProperty, value); }
        }
        #endregion Depedency Properties

        #region Properties
        /// <summary>
        /// Null means "no custom message": the validator then builds its own.
        /// </summary>
        public string GsFieldErrorMsg { get; set; }
        public int GsFieldLength { get; set; }
        public bool GsRestrictedChar { get; set; }
        public bool GsShowListValue { get; set; }
        public bool GsValidated { get; set; }
        #endregion Properties

        #region EventHandlers
        static GsTextBox()
        {
            try
            {
                // handledEventsToo, as in GsCheckBox, so the change is seen whatever handles it.
                EventManager.RegisterClassHandler(typeof(GsTextBox),
                                                  TextBoxBase.TextChangedEvent,
                                                  new TextChangedEventHandler(TextChangedHandler), true);

                // A protected field is read-only whatever IsReadOnly was set to; the set value
                // comes back once the field is no longer protected.
                TextBoxBase.IsReadOnlyProperty.OverrideMetadata(typeof(GsTextBox),
                                                                new FrameworkPropertyMetadata(false, null, new CoerceValueCallback(CoerceIsReadOnly)));

                AdjacentLabel = DependencyProperty.Register("GsFieldName",
                                                            typeof(string),
                                                            typeof(GsTextBox));

                Field_Type = DependencyProperty.Register("GsFieldType",
                                                         typeof(_FieldType),
                                                         typeof(GsTextBox),
                                                         new FrameworkPropertyMetadata(_FieldType.Optional));

                Table = DependencyProperty.Register("GsFieldSource",
                                                    typeof(string),
                                                    typeof(GsTextBox),
                                                    new FrameworkPropertyMetadata(string.Empty));

                ValidationRule = DependencyProperty.Register("GsDataType",
                                                             typeof(ValidationTypes),
                                                             typeof(GsTextBox),
                                                             new FrameworkPropertyMetadata(ValidationTypes.None));

                Producted_Field = DependencyProperty.Register("GsProductedField",
                                                              typeof(bool),
                                                              typeof(GsTextBox),
                                                              new FrameworkPropertyMetadata(false,
                                                                                            new PropertyChangedCallback(ProductedField_Changed)));

                // Int64, because the grid editors pass an Int64 limit. The extremes mean "no
                // limit", so a box without a range is not held to 0.
                MaximumValue = DependencyProperty.Register("GsMaxValue",
                                                           typeof(long),
                                                           typeof(GsTextBox),
                                                           new FrameworkPropertyMetadata(long.MaxValue));

                MinimumValue = DependencyProperty.Register("GsMinValue",
                                                           typeof(long),
                                                           typeof(GsTextBox),
                                                           new FrameworkPropertyMetadata(long.MinValue));

                // Other boxes show the looked-up description by binding their Text to this.
                DescriptionProperty = DependencyProperty.Register("GsDescription",
                                                                  typeof(string),
                                                                  typeof(GsTextBox),
                                                                  new FrameworkPropertyMetadata(string.Empty,
                                                                                                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

                DBConnectionProperty = DependencyProperty.Register("GsDBConnection",
                                                                   typeof(bool),
                                                                   typeof(GsTextBox),
                                                                   new FrameworkPropertyMetadata(false));
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// A text change counts as a user edit only while the box has focus and can be edited.
        /// Text set by bindings or by code while another control has focus does not.
        /// </summary>
        private static void TextChangedHandler(object sender, TextChangedEventArgs e)
        {
            GsTextBox Gs = sender as GsTextBox;
            if (Gs != null && Gs.IsFocused && !Gs.IsReadOnly)
                GsControlUpdated.boolUpdate = true;
        }

        private static object CoerceIsReadOnly(DependencyObject d, object baseValue)
        {
            if (((GsTextBox)d).GsProductedField)
                return true;
            return baseValue;
        }

        private static void ProductedField_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                d.CoerceValue(TextBoxBase.IsReadOnlyProperty);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }
        #endregion EventHandlers
    }
}
