/*
 * Checks the values typed into the application's custom text boxes, date pickers, combo boxes and
 * password boxes on a form. It reports the first problem in a modal message box and moves focus to
 * the control at fault. Check walks a Grid's children and, for each non-Label child, calls
 * EmptyValidation and then, only if that passes, Validator, stopping at the first failure.
 * Validator picks a rule from the text box's data type, relying on TimeFormat to normalise time
 * entries and on DateTimeFormatInformation for the date picker's patterns. The working control,
 * text and parse result live in instance fields that each method overwrites before use, and every
 * public method catches its own exceptions, reports them and returns false or null instead of
 * throwing.
 */
#region Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using System.Windows.Automation;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Windows.Media.Animation;
using Evtaren.ExceptionManager;
using Evtaren.UserControls;

#endregion

namespace GSValidationManager
{
    /// <summary>
    /// Has no per-form settings of its own; every rule is driven by properties read from the
    /// control passed in, such as field name, data type, field type, custom error message and
    /// numeric range.
    /// </summary>
    public class ValidationManager
    {
        #region Private Variables

        /// <summary>
        /// Scratch regular expression shared by Validator and TimeFormat; each assigns it
        /// immediately before matching, so its value after a call says nothing about the other
        /// method.
        /// </summary>
        Regex objRegexExpression;

        Match objMatch;

        /// <summary>
        /// Text box currently under inspection; Validator, EmptyValidation and ControlFocus each
        /// reassign it from their own argument before reading it.
        /// </summary>
        GsTextBox objTextBox;

        /// <summary>
        /// Date picker currently under inspection, reassigned the same way as the text box field.
        /// </summary>
        GsDatePicker objDatePicker;

        TimeSpan objTimeSpan;

        #endregion

        #region Internal Variables

        public static bool boolInsert = false;

        /// <summary>
        /// Result of the latest TryParse; TimeFormat writes it too, so Validator reassigns it right
        /// after calling TimeFormat rather than relying on an earlier value.
        /// </summary>
        bool boolResult;

        /// <summary>
        /// Set by Validator for each text box: true when the box supplies its own error text, which
        /// then replaces the built-in message for most failures; range failures and the integer
        /// parse failure always use the built-in text.
        /// </summary>
        bool boolFieldErrorMessage = false;

        /// <summary>
        /// Custom message copied from the current text box; it is only read while the flag above is
        /// true, so a value left over from an earlier box is never shown.
        /// </summary>
        string stringFieldErrorMessage;

        /// <summary>
        /// Trimmed text of the box being checked; the Web and Time branches replace it with a
        /// modified local copy, while the box's Text changes only where it is rewritten explicitly.
        /// </summary>
        string stringText;

        /// <summary>
        /// Reports every exception caught in this class.
        /// </summary>
        BrabeRix.CommonFunctions objCommonFunctions;

        #endregion

        #region Constructor

        /// <summary>
        /// The helper is created here once and reused by every catch block, so it exists before any
        /// validation call can fail.
        /// </summary>
        public ValidationManager()
        {
            objCommonFunctions = new BrabeRix.CommonFunctions();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Applies the format rule for a single control and returns true when it passes or when the
        /// control is of a kind with no rule here; blank text boxes pass because emptiness is
        /// handled by EmptyValidation. On failure a message is shown through ControlFocus and false
        /// is returned; for the Integer and Time types a passing value is also rewritten in the
        /// box.
        /// </summary>
        public bool Validator(Object objControl)
        {
            try
            {
                if (objControl is GsDatePicker)
                {
                    objDatePicker = objControl as GsDatePicker;

                    // The picker is only checked when something has been typed; a missing edit
                    // site or blank text passes without parsing.
                    if (objDatePicker.EditableTextBoxSite != null && objDatePicker.EditableTextBoxSite.Text.Trim() != "")
                    {

                        DateTimeFormatInfo objDateTimeInfoFormat;

                        DateTime objDateTime;

                        // Builds the format info from the application's configured date and time
                        // patterns, which the exact parses below depend on.
                        DateTimeFormatInformation(out objDateTimeInfoFormat);

                        // A bound Value is round-tripped through ToString and a culture-based
                        // TryParse; only when Value is null is the raw text parsed exactly.
                        if (objDatePicker.Value != null)
                        {
                            boolResult = DateTime.TryParse(objDatePicker.Value.ToString(), out objDateTime);
                        }
                        else if (objDatePicker.GsTimeEnable == true)
                        {
                            // With time enabled the pattern is the configured date format, a space
                            // and the time format, so text lacking the time part fails.
                            boolResult = DateTime.TryParseExact(objDatePicker.EditableTextBoxSite.Text.Trim(), objDateTimeInfoFormat.LongDatePattern, objDateTimeInfoFormat, DateTimeStyles.None, out objDateTime);
                        }
                        else
                        {
                            boolResult = DateTime.TryParseExact(objDatePicker.EditableTextBoxSite.Text.Trim(), objDateTimeInfoFormat.ShortDatePattern, objDateTimeInfoFormat, DateTimeStyles.None, out objDateTime);
                        }

                        #region Invalid DateTime

                        // ControlFocus also resets the picker to today's date before this extra
                        // Focus call.
                        if (boolResult == false)
                        {
                            ControlFocus(objDatePicker, objDatePicker.GsFieldName + " contains invalid datetime");

                            objDatePicker.Focus();

                            return false;
                        }

                        #endregion
                    }
                }

                if (objControl is GsTextBox)
                {
                    objTextBox = objControl as GsTextBox;

                    // The trimmed text is written back to the control so the checks and rewrites
                    // below all work on the same value.
                    objTextBox.Text = objTextBox.Text.TrimEnd().TrimStart();

                    stringText = objTextBox.Text;

                    #region Field Error Message

                    // A null message means no custom text; an empty string still counts as custom
                    // and would be shown as an empty message.
                    if (objTextBox.GsFieldErrorMsg != null)
                    {
                        boolFieldErrorMessage = true;

                        stringFieldErrorMessage = objTextBox.GsFieldErrorMsg;
                    }
                    else
                    {
                        boolFieldErrorMessage = false;
                    }

                    #endregion

                    // Blank text skips every format rule, and the method then returns true.
                    if (stringText != "" && stringText != null)
                    {
                        switch (objTextBox.GsDataType)
                        {
                            #region Alphabets

                            case GsTextBox.ValidationTypes.Alphabets:

                                // Matches any character that is not an ASCII letter, so a match
                                // means failure: 'Smith' passes, while 'Smith2' fails on the digit
                                // and 'Anne Marie' on the space.
                                objRegexExpression = new Regex(@"[^a-zA-Z]\W*");

                                objMatch = objRegexExpression.Match(stringText);

                                if (objMatch.Success == true)
                                {
                                    if (boolFieldErrorMessage == true)
                                    {
                                        ControlFocus(objTextBox, stringFieldErrorMessage);
                                        return false;
                                    }
                                    else
                                    {
                                        ControlFocus(objTextBox, objTextBox.GsFieldName + " should be Alphabets");
                                        return false;
                                    }
                                }

                                break;

                            #endregion

                            #region Alphanumeric

                            case GsTextBox.ValidationTypes.AlphaNum:

                                // Same test with digits and whitespace also allowed, so 'Flat 12B'
                                // passes and 'A-1' fails on the hyphen.
                                objRegexExpression = new Regex(@"[^a-zA-Z0-9\s]\W*");

                                objMatch = objRegexExpression.Match(stringText);

                                if (objMatch.Success == true)
                                {
                                    if (boolFieldErrorMessage == true)
                                    {
                                        ControlFocus(objTextBox, stringFieldErrorMessage);
                                        return false;
                                    }
                                    else
                                    {
                                        ControlFocus(objTextBox, objTextBox.GsFieldName + " should be Alphanumeric");
                                        return false;
                                    }
                                }

                                break;

                            #endregion

                            #region Char

                            case GsTextBox.ValidationTypes.Char:

                                char charValue = ' ';

                                // char.TryParse succeeds only for a string of exactly one
                                // character, so 'x' passes and 'xy' fails.
                                boolResult = char.TryParse(stringText.TrimEnd().TrimStart(), out charValue);

                                if (boolResult == false)
                                {
                                    if (boolFieldErrorMessage == true)
                                    {
                                        ControlFocus(objTextBox, stringFieldErrorMessage);
                                        return false;
                                    }
                                    else
                                    {
                                        ControlFocus(objTextBox, objTextBox.GsFieldName + " should be character");
                                        return false;
                                    }
                                }

                                break;

                            #endregion

                            #region Date

                            case GsTextBox.ValidationTypes.Date:

                                DateTime dateValue;

                                // Parsed with the current culture's date rules; the text is only
                                // checked, not reformatted.
                                boolResult = DateTime.TryParse(stringText.TrimEnd().TrimStart(), out dateValue);

                                if (boolResult == false)
                                {
                                    if (boolFieldErrorMessage == true)
                                    {
                                        ControlFocus(objTextBox, stringFieldErrorMessage);
                                        return false;
                                    }
                                    else
                                    {
                                        ControlFocus(objTextBox, objTextBox.GsFieldName + " should be DateTime");
                                        return false;
                                    }
                                }

                                break;

                            #endregion

                            #region Decimal

                            case GsTextBox.ValidationTypes.Decimal:

                                decimal decimalValue = 0;

                                // Parsed with the current culture, so the accepted decimal
                                // separator follows the user's regional settings.
                                boolResult = decimal.TryParse(stringText.TrimEnd().TrimStart(), out decimalValue);

                                if (boolResult == false)
                                {
                                    if (boolFieldErrorMessage == true)
                                    {
                                        ControlFocus(objTextBox, stringFieldErrorMessage);
                                        return false;
                                    }
                                    else
                                    {
                                        ControlFocus(objTextBox, objTextBox.GsFieldName + " should be Decimal");
                                        return false;
                                    }
                                }

                                // A range of at least Int32.MinValue to Int32.MaxValue counts as
                                // unbounded and skips the check. Otherwise, with GsMinValue 0 and
                                // GsMaxValue 100, '150' fails with the message ending 'range
                                // 0-100' and '99.5' passes; this message ignores any custom error
                                // text.
                                if (objTextBox.GsMinValue <= Int32.MinValue && objTextBox.GsMaxValue >= Int32.MaxValue)
                                {
                                }
                                else if (Convert.ToDouble(stringText) < objTextBox.GsMinValue || Convert.ToDouble(stringText) > objTextBox.GsMaxValue)
                                {
                                    ControlFocus(objTextBox, objTextBox.GsFieldName + " should be in the following range " + objTextBox.GsMinValue + "-" + objTextBox.GsMaxValue);
                                    return false;
                                }

                                break;

                            #endregion

                            #region Email

                            case GsTextBox.ValidationTypes.Email:
                                
                                // Anchored at both ends, so the whole trimmed text must fit: a
                                // local part, '@', then either dotted name labels or a bracketed
                                // numeric prefix, ending in a two-to-four letter suffix or one to
                                // three digits, with an optional closing bracket.
                                objRegexExpression = new Regex(@"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");

                                objMatch = objRegexExpression.Match(stringText);

                                if (objMatch.Success == false)
                                {
                                    if (boolFieldErrorMessage == true)
                                    {
                                        ControlFocus(objTextBox, stringFieldErrorMessage);
                                        return false;
                                    }
                                    else
                                    {
                                        ControlFocus(objTextBox, "Invalid  Email address");
                                        return false;
                                    }
                                }

                                break;

                            #endregion

                            #region Image

                            case GsTextBox.ValidationTypes.Image:

                                if (objTextBox.GsShowListValue == true)
                                {
                                }

                                break;

                            #endregion

                            #region Integer

                            case GsTextBox.ValidationTypes.Int:

                                double integerValue = 0;

                                // Integer text is parsed as a double so decimals are accepted here
                                // and rounded below; a parse failure always shows the built-in
                                // message.
                                boolResult = double.TryParse(stringText.TrimEnd().TrimStart(), out integerValue);

                                if (boolResult == false)
                                {
                                    ControlFocus(objTextBox, objTextBox.GsFieldName + " should be Integer");
                                    return false;
                                }

                                // Only a range spanning the whole double range counts as
                                // unbounded; in that case the text is kept exactly as typed,
                                // decimals included.
                                if (objTextBox.GsMinValue <= double.MinValue && objTextBox.GsMaxValue >= double.MaxValue)
                                {
                                }
                                else
                                {
                                    if (integerValue < objTextBox.GsMinValue || integerValue > objTextBox.GsMaxValue)
                                    {
                                        ControlFocus(objTextBox, objTextBox.GsFieldName + " should be in the following range " + objTextBox.GsMinValue + "-" + objTextBox.GsMaxValue);
                                        return false;
                                    }
                                    else
                                    {
                                        // Within range the value is written back as a whole
                                        // number: with GsRestrictedChar false, '12.7' becomes '13'
                                        // through Math.Round, which rounds halves to even so '2.5'
                                        // becomes '2'; with it true, Math.Truncate turns '12.7'
                                        // into '12'.
                                        if (objTextBox.GsRestrictedChar == false)
                                        {
                                            objTextBox.Text = Math.Round(integerValue).ToString();
                                        }
                                        else
                                        {
                                            objTextBox.Text = Math.Truncate(integerValue).ToString();
                                        }
                                    }
                                }

                                break;

                            #endregion

                            #region Telephone

                            case GsTextBox.ValidationTypes.Telephone:

                                // Four accepted shapes, each anchored only at the end of the text:
                                // '(99) 999-9999', '999-9999', '(99) 9999999' or a run of up to
                                // fifteen digits. The text fails only when none of the four match.
                                Regex telephoneExpression1 = new Regex(@"\(\d{1,5}\)\s\d{1,8}-\d{1,8}$");

                                Match telephoneMatch1 = telephoneExpression1.Match(stringText);

                                Regex telephoneExpression2 = new Regex(@"\d{1,8}-\d{1,8}$");

                                Match telephoneMatch2 = telephoneExpression2.Match(stringText);

                                Regex telephoneExpression3 = new Regex(@"\(\d{1,8}\)\s\d{1,8}$");

                                Match telephoneMatch3 = telephoneExpression3.Match(stringText);

                                Regex telephoneExpression4 = new Regex(@"\d{1,15}$");

                                Match telephoneMatch4 = telephoneExpression4.Match(stringText);

                                if (telephoneMatch1.Success == false && telephoneMatch2.Success == false && telephoneMatch3.Success == false && telephoneMatch4.Success == false)
                                {
                                    if (boolFieldErrorMessage == true)
                                    {
                                        ControlFocus(objTextBox, stringFieldErrorMessage);

                                        telephoneExpression4 = null;

                                        telephoneExpression3 = null;

                                        telephoneExpression2 = null;

                                        telephoneExpression1 = null;

                                        telephoneMatch4 = null;

                                        telephoneMatch3 = null;

                                        telephoneMatch2 = null;

                                        telephoneMatch1 = null;

                                        return false;
                                    }
                                    else
                                    {
                                        ControlFocus(objTextBox, "Invalid Telephone Number or Fax Number\r\nValid Formats are,\r\n(99999) 99999999-99999999\r\n99999999-99999999\r\n(99999999) 99999999\r\n999999999\r\n");

                                        telephoneExpression4 = null;

                                        telephoneExpression3 = null;

                                        telephoneExpression2 = null;

                                        telephoneExpression1 = null;

                                        telephoneMatch4 = null;

                                        telephoneMatch3 = null;

                                        telephoneMatch2 = null;

                                        telephoneMatch1 = null;

                                        return false;
                                    }
                                }

                                break;

                            #endregion

                            #region Title Case

                            case GsTextBox.ValidationTypes.Titlecase:

                                // A fixed en-US culture keeps the rule the same on every machine;
                                // ToTitleCase leaves all-capital words as they are, so 'john
                                // smith' fails while 'John Smith' and 'NASA Office' both pass.
                                TextInfo objTextInfo = new CultureInfo("en-US", false).TextInfo;

                                if (stringText != objTextInfo.ToTitleCase(stringText))
                                {
                                    if (boolFieldErrorMessage == true)
                                    {
                                        ControlFocus(objTextBox, stringFieldErrorMessage);

                                        objTextInfo = null;

                                        return false;
                                    }
                                    else
                                    {
                                        ControlFocus(objTextBox, objTextBox.GsFieldName + " should be in TitleCase");

                                        objTextInfo = null;

                                        return false;
                                    }
                                }

                                break;

                            #endregion

                            #region Web

                            case GsTextBox.ValidationTypes.Web:

                                if (stringText.StartsWith("WWW.") == true || stringText.StartsWith("www.") == true || stringText.StartsWith("http://WWW.") == true || stringText.StartsWith("http://www.") == true)
                                {
                                    Regex webExpression1 = new Regex(@"([\w-]+\.)+[\w-]+");

                                    Regex webExpression2 = new Regex(@"([\w-]+\.)+[\w-]+");

                                    stringText = stringText.Remove(0, 4);

                                    Match webMatch1 = webExpression1.Match(stringText);

                                    Match webMatch2 = webExpression2.Match(stringText);

                                    if (webMatch1.Success == false && webMatch2.Success == false)
                                    {
                                        if (boolFieldErrorMessage == true)
                                        {
                                            ControlFocus(objTextBox, stringFieldErrorMessage);

                                            webExpression2 = null;

                                            webExpression1 = null;

                                            webMatch2 = null;

                                            webMatch1 = null;

                                            return false;
                                        }
                                        else
                                        {
                                            ControlFocus(objTextBox, "Invalid Website Address\r\nValid Formats are,\r\nWWW.abc.com\r\nwww.abc.com\r\nwww.abc.com.abc\r\nhttp://www.abc.com\r\nhttp://www.abc.com\r\n");

                                            webExpression2 = null;

                                            webExpression1 = null;

                                            webMatch2 = null;

                                            webMatch1 = null;

                                            return false;
                                        }
                                    }
                                }
                                else
                                {
                                    if (boolFieldErrorMessage == true)
                                    {
                                        ControlFocus(objTextBox, stringFieldErrorMessage);

                                        return false;
                                    }
                                    else
                                    {
                                        ControlFocus(objTextBox, "Invalid Website Address\r\nValid Formats are,\r\nWWW.abc.com\r\nwww.abc.com\r\nwww.abc.com.abc\r\nhttp://www.abc.com\r\nhttp://www.abc.com\r\n");

                                        return false;
                                    }
                                }

                                break;

                            #endregion

                            #region Time

                            case GsTextBox.ValidationTypes.Time:

                                DateTime objDateTime;

                                // TimeFormat turns short entries into an hours:minutes string or
                                // returns null; a null then fails the TryParse below, which
                                // produces the format message.
                                stringText = TimeFormat(stringText.Trim());

                                boolResult = DateTime.TryParse(stringText, out objDateTime);

                                if (boolResult == false)
                                {
                                    if (boolFieldErrorMessage == true)
                                    {
                                        ControlFocus(objTextBox, stringFieldErrorMessage);

                                        return false;
                                    }
                                    else
                                    {
                                        ControlFocus(objTextBox, objTextBox.GsFieldName + " should be in format like HH24:MI.");

                                        return false;
                                    }
                                }
                                else
                                {
                                    // The box is rewritten in 24-hour form, so '7' ends up as
                                    // '07:00' and '9:30' as '09:30'.
                                    objTextBox.Text = objDateTime.ToString("HH:mm");
                                }

                                break;

                            #endregion
                        }
                    }
                }

                // Reached for valid input and for controls that have no rule in this method.
                return true;
            }
            catch (Exception objException)
            {
                // Any exception is shown to the user and counted as a failed validation.
                objCommonFunctions.ShowException(objException);

                return false;
            }
        }

        /// <summary>
        /// Shows the message with an information icon, then returns focus to the control; a date
        /// picker is also reset to today's date, and a text box has its contents selected. Controls
        /// of other types get no message at all.
        /// </summary>
        private void ControlFocus(Object objControl, string stringMessage)
        {
            try
            {
                if (objControl is GsDatePicker)
                {
                    objDatePicker = objControl as GsDatePicker;

                    MessageBox.Show(stringMessage, "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);

                    objDatePicker.Value = System.DateTime.Today;

                    objDatePicker.Focus();
                }

                if (objControl is GsTextBox)
                {
                    objTextBox = objControl as GsTextBox;

                    MessageBox.Show(stringMessage, "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);

                    objTextBox.Focus();

                    // Selecting the text lets the user's next keystroke replace the rejected
                    // value.
                    objTextBox.SelectAll();
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
        }

        /// <summary>
        /// Validates a grid's direct children in order and returns false at the first failure, so
        /// at most one message appears per call. Only this grid's own Children are read; a nested
        /// panel is not one of the handled control types and passes both checks.
        /// </summary>
        public bool Check(Grid objGrid)
        {
            try
            {
                foreach (FrameworkElement objElement in objGrid.Children)
                {
                    if (!(objElement is Label))
                    {
                        // The || short-circuits, so the format check runs only on controls that
                        // passed the empty check; a blank mandatory box therefore reports 'should
                        // not be empty' rather than a format error.
                        if (EmptyValidation(objElement) == false || Validator(objElement) == false)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);

                return false;
            }
        }

        /// <summary>
        /// Returns false with a 'should not be empty' message when a required control has no value,
        /// otherwise true. Date pickers are required only when their field type is Mandatory and
        /// text boxes only when Mandatory and visible, while enabled combo boxes and enabled,
        /// visible password boxes are always treated as required.
        /// </summary>
        public bool EmptyValidation(Object objControl)
        {
            try
            {
                if (objControl is GsDatePicker)
                {
                    objDatePicker = objControl as GsDatePicker;

                    if (objDatePicker.Value == null || objDatePicker.Value.ToString().Trim().Length == 0)
                    {
                        if (objDatePicker.GsFieldType == GsDatePicker._FieldType.Mandatory)
                        {
                            MessageBox.Show(objDatePicker.GsFieldName + " should not be empty", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);

                            // Unlike the text box branch, the picker is given today's date before
                            // focus returns to it.
                            objDatePicker.Value = System.DateTime.Today;

                            objDatePicker.Focus();

                            return false;
                        }
                    }
                }

                if (objControl is GsTextBox)
                {
                    objTextBox = objControl as GsTextBox;

                    // The trim is written back to the control, so Validator later sees the same
                    // trimmed text when called from Check.
                    objTextBox.Text = objTextBox.Text.TrimEnd().TrimStart();

                    stringText = objTextBox.Text;

                    if (stringText == "" || stringText == null)
                    {
                        if (objTextBox.GsFieldType == GsTextBox._FieldType.Mandatory && objTextBox.Visibility == System.Windows.Visibility.Visible)
                        {
                            MessageBox.Show(objTextBox.GsFieldName + " should not be empty", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            
                            objTextBox.Focus();

                            objTextBox.SelectAll();

                            return false;
                        }
                    }
                }

                if (objControl is GsComboBox)
                {
                    GsComboBox objComboBox = objControl as GsComboBox;

                    if (objComboBox.IsEnabled == true)
                    {
                        // An enabled combo box fails when it has no items or no text, whatever its
                        // field type.
                        if (objComboBox.Items.Count <= 0 || objComboBox.Text == "" || objComboBox.Text == null)
                        {
                            MessageBox.Show(objComboBox.GsFieldName + " should not be empty", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);

                            objComboBox.Focus();

                            return false;
                        }
                    }
                }

                if (objControl is PasswordBox)
                {
                    PasswordBox objPasswordBox = objControl as PasswordBox;

                    // A password of only spaces counts as empty; the Password value itself is not
                    // changed.
                    if (objPasswordBox.IsEnabled == true && objPasswordBox.Visibility == System.Windows.Visibility.Visible && objPasswordBox.Password.Trim() == "")
                    {
                        MessageBox.Show("Password should not be empty", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);

                        objPasswordBox.Focus();

                        return false;
                    }
                }

                return true;
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);

                return false;
            }
        }

        /// <summary>
        /// Normalises a short time entry into a string that DateTime.TryParse can read, choosing a
        /// branch by length from one to five characters. Hours must be 0–23 and minutes 0–59, and a
        /// separator is any single character that is not a letter, digit or whitespace; it is
        /// replaced by ':'. Any shape not handled returns null, as does an exception, which is also
        /// reported.
        /// </summary>
        public string TimeFormat(string stringTime)
        {
            // Matches one character that is not a letter, digit or space; below it recognises
            // separators such as '.', ':' or '-'.
            objRegexExpression = new Regex(@"[^a-zA-Z0-9\s]\W*");

            try
            {
                ushort setExpression;

                ushort setTime;

                // A single digit is an hour: '7' becomes '07:00'.
                if (stringTime.Length == 1)
                {
                    boolResult = UInt16.TryParse(stringTime, out setExpression);

                    if (boolResult == true && (setExpression >= 0 && setExpression < 24))
                    {
                        return stringTime.Insert(0, "0").Insert(2, ":00");
                    }
                }
                else if (stringTime.Length == 2)
                {
                    // Two digits are an hour: '15' becomes '15:00', while '25' falls through to
                    // null.
                    boolResult = UInt16.TryParse(stringTime, out setExpression);

                    if (boolResult == true)
                    {
                        if (setExpression >= 0 && setExpression < 24)
                        {
                            return stringTime.Insert(2, ":00");
                        }
                    }
                    else
                    {
                        // A digit followed by a separator is also an hour: '9.' becomes '9:00'.
                        if (UInt16.TryParse(stringTime.Substring(0, 1), out setExpression) == true)
                        {
                            string hhmm = stringTime.Substring(1, 1);

                            objMatch = objRegexExpression.Match(hhmm);

                            if (objMatch.Success == true)
                            {
                                if (setExpression >= 0 && setExpression < 24)
                                {
                                    return stringTime.Remove(1, 1).Insert(1, ":00");
                                }
                            }
                        }
                    }
                }
                else if (stringTime.Length == 3)
                {
                    // Two-digit hour then separator: '12.' becomes '12:00'. Three digits such as
                    // '930' parse as hour 93 here, fail the separator test and end up returning
                    // null.
                    boolResult = UInt16.TryParse(stringTime.Remove(2), out setExpression);

                    if (boolResult == true)
                    {
                        string hhmm = stringTime.Substring(2, 1);

                        objMatch = objRegexExpression.Match(hhmm);


                        if (objMatch.Success == true)
                        {
                            if (setExpression >= 0 && setExpression < 24)
                            {
                                return stringTime.Remove(2, 1).Insert(2, ":00");
                            }
                        }
                    }
                    else
                    {
                        // Otherwise hour digit, separator and minute digit: '9.5' becomes '9:5'.
                        if (UInt16.TryParse(stringTime.Substring(0, 1), out setExpression) == true)
                        {
                            if (UInt16.TryParse(stringTime.Substring(2, 1), out setTime) == true)
                            {
                                string hhmm = stringTime.Substring(1, 1);

                                objMatch = objRegexExpression.Match(hhmm);

                                if (objMatch.Success == true)
                                {

                                    if (setExpression >= 0 && setExpression < 24)
                                    {
                                        if (setTime >= 0 && setTime <= 59)
                                        {
                                            return stringTime.Remove(1, 1).Insert(1, ":");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (stringTime.Length == 4)
                {
                    // Four characters starting with a two-digit hour: '0930' becomes '09:30', and
                    // '12.5' (hour, separator, one minute digit) becomes '12:5'.
                    boolResult = UInt16.TryParse(stringTime.Remove(2), out setExpression);

                    if (boolResult == true)
                    {
                        if (UInt16.TryParse(stringTime.Substring(2, 2), out setTime) == true)
                        {
                            if (setExpression >= 0 && setExpression < 24)
                            {
                                if (setTime >= 0 && setTime <= 59)
                                {
                                    return stringTime.Insert(2, ":");
                                }
                            }
                        }
                        else
                        {
                            if (UInt16.TryParse(stringTime.Substring(3, 1), out setTime) == true)
                            {
                                string hhmm = stringTime.Substring(2, 1);

                                objMatch = objRegexExpression.Match(hhmm);

                                if (objMatch.Success == true)
                                {
                                    if (setExpression >= 0 && setExpression < 24)
                                    {
                                        if (setTime >= 0 && setTime <= 59)
                                        {
                                            return stringTime.Remove(2, 1).Insert(2, ":");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A one-digit hour, separator and two-digit minutes is padded with a
                        // leading zero: '9:30' becomes '09:30'.
                        if (UInt16.TryParse(stringTime.Substring(0, 1), out setExpression) == true)
                        {
                            if (UInt16.TryParse(stringTime.Substring(2, 2), out setTime) == true)
                            {
                                string hhmm = stringTime.Substring(1, 1);

                                objMatch = objRegexExpression.Match(hhmm);

                                if (objMatch.Success == true)
                                {
                                    if (setExpression >= 0 && setExpression < 24)
                                    {
                                        if (setTime >= 0 && setTime <= 59)
                                        {
                                            return stringTime.Remove(1, 1).Insert(1, ":").Insert(0, "0");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (stringTime.Length == 5)
                {
                    // Five characters must be hour, separator and minutes: '09.30' becomes
                    // '09:30'.
                    boolResult = UInt16.TryParse(stringTime.Remove(2), out setExpression);

                    if (boolResult == true)
                    {
                        if (UInt16.TryParse(stringTime.Substring(3, 2), out setTime) == true)
                        {
                            string hhmm = stringTime.Substring(2, 1);

                            if (setExpression >= 0 && setExpression < 24)
                            {
                                if (setTime >= 0 && setTime <= 59)
                                {
                                    objMatch = objRegexExpression.Match(hhmm);

                                    if (objMatch.Success == true)
                                    {
                                        return stringTime.Remove(2, 1).Insert(2, ":");
                                    }
                                }
                            }
                        }
                    }
                }

                // Empty text, longer entries and any shape that failed a range or separator test
                // end here.
                return null;
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);

                return null;
            }
        }

        /// <summary>
        /// Builds a new DateTimeFormatInfo from the application-wide settings held in
        /// DateTimeValueConverter's static fields and hands it back through the out parameter. The
        /// long pattern joins the date and time formats with a space so a picker with time enabled
        /// can be parsed exactly. If setting a property throws, the exception is reported and the
        /// object is still returned with the properties set so far.
        /// </summary>
        public void DateTimeFormatInformation(out DateTimeFormatInfo objDateTimeFormatInfo)
        {
            objDateTimeFormatInfo = new DateTimeFormatInfo();

            try
            {
                objDateTimeFormatInfo.LongDatePattern = DateTimeValueConverter.stringDateFormat + " " + DateTimeValueConverter.stringTimeFormat;

                objDateTimeFormatInfo.ShortDatePattern = DateTimeValueConverter.stringDateFormat;

                objDateTimeFormatInfo.TimeSeparator = DateTimeValueConverter.stringTimeSeparator;

                objDateTimeFormatInfo.AMDesignator = DateTimeValueConverter.stringAMSymbol;

                objDateTimeFormatInfo.PMDesignator = DateTimeValueConverter.stringPMSymbol;

                // Where the calendar is writable, two-digit years are read into the hundred-year
                // span that ends at this maximum.
                if (objDateTimeFormatInfo.Calendar.IsReadOnly == false)
                {
                    objDateTimeFormatInfo.Calendar.TwoDigitYearMax = 2099;
                }
            }
            catch (ArgumentNullException objArgumentNullException)
            {
                objCommonFunctions.ShowException(objArgumentNullException);

                objArgumentNullException = null;
            }
            catch (InvalidOperationException objInvalidOperationException)
            {
                objCommonFunctions.ShowException(objInvalidOperationException);

                objInvalidOperationException = null;
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);

                objException = null;
            }
        }

        #endregion
    }
}
