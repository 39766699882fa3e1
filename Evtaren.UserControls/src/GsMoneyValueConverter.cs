/*
 * Converts decimal values to display strings laid out by a shared, configurable digit pattern, and
 * parses such strings back to decimals. ListViewMoneyValueConverter and
 * ListViewUnitPriceValueConverter hold identical logic but separate static settings, so each can
 * carry its own pattern and separators. Convert derives group sizes, decimal places and a leading
 * pad from the pattern, then formats with the "n" specifier; ConvertBack parses with the
 * configured separators and yields DBNull for blank or invalid text. FontSizeConverter turns a
 * decimal size into a smaller double, and errors are shown in a message box and replaced by a
 * fallback value.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Evtaren.UserControls
{
    /// <summary>
    /// Converter for money columns; every instance shares the static pattern and separators below,
    /// so changing them affects all bindings that use this type.
    /// </summary>
    public sealed class ListViewMoneyValueConverter : IValueConverter
    {
        #region Converter For Value Binding
        /// <summary>
        /// Latched to true by the finally block of Convert whenever GsControlUpdated.boolUpdate is
        /// set at that moment.
        /// </summary>
        internal static bool boolDecimalConvertion = false;
        
        
        /// <summary>
        /// Pattern such as "99,999.00": its segment lengths give the group sizes, and characters
        /// other than 9 set the minimum decimal places and the pad width. Empty skips all pattern
        /// handling.
        /// </summary>
        public static string strinNumberFormat = "";
        /// <summary>
        /// These separators split both the pattern and the value text, and become the output and
        /// parsing separators; when a text lacks them, splitting falls back to ',' or '.'.
        /// </summary>
        public static string stringGroupSeperator = ",";
        public static string stringDecimalSeperator = ".";
        
        /// <summary>
        /// Pattern handling runs only for a non-null value with non-empty text. The culture
        /// argument is not consulted; without a pattern the fresh NumberFormatInfo keeps invariant
        /// defaults, so 1234.5m shows as "1,234.50".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                #region Variable Declaration
                decimal theValue;
                NumberFormatInfo numberFormat;
                string _workingValue;
                string extraSpacing = "";
                string[] Arr_BindedValue = null;
                string[] Arr_FormatValue = null;
                string[] Arr_FormatValue_IntegralLen = null;
                #endregion
                #region Initialize NumberFormat pattern
                numberFormat = new NumberFormatInfo();

                if (strinNumberFormat != "" && value != null && value.ToString().Length > 0)
                {
                    // The value's text is split at the configured decimal separator, or at '.'
                    // when that separator is absent; 12.50m gives "12" and "50".
                    _workingValue = value.ToString().Trim();
                    //splitting the selected textbox value based on decimal
                    if (value.ToString().Contains(stringDecimalSeperator))
                        Arr_BindedValue = value.ToString().Trim().Split(stringDecimalSeperator.ToCharArray());
                    else
                        Arr_BindedValue = value.ToString().Trim().Split('.');
                    //If the binding value has only decimal part .. remove additional zeros
                    if (Arr_BindedValue.Length > 1)
                    {
                        // Trailing zeros of the value's fraction are trimmed so they do not count
                        // as significant places: "500" becomes "5", and "000" becomes empty.
                        if (Arr_BindedValue[1].EndsWith("0"))
                        {
                            bool foundNonZero = true;
                            while (foundNonZero)
                            {
                                Arr_BindedValue[1] = Arr_BindedValue[1].Remove(Arr_BindedValue[1].Length - 1);
                                if (!Arr_BindedValue[1].EndsWith("0"))
                                    foundNonZero = false;
                            }
                        }
                    }
                    //splitting the format string based on decimal 
                    if (strinNumberFormat.Contains(stringDecimalSeperator))
                        Arr_FormatValue = strinNumberFormat.Split(stringDecimalSeperator.ToCharArray());
                    else
                        Arr_FormatValue = strinNumberFormat.Split('.');

                    //Check whether the format value contains comma
                    if (Arr_FormatValue[0].Contains(stringGroupSeperator))
                        Arr_FormatValue_IntegralLen = Arr_FormatValue[0].Split(stringGroupSeperator.ToCharArray());
                    else
                        Arr_FormatValue_IntegralLen = Arr_FormatValue[0].Split(',');

                    //Creating the group sizes based on format string
                    int[] intIntegralGroupSizes = new int[Arr_FormatValue_IntegralLen.Length];
                    // Segment lengths are read right to left because NumberGroupSizes starts at
                    // the decimal point: "99,999,999" gives [3,3,2].
                    int startPointer = Arr_FormatValue_IntegralLen.Length - 1;
                    for (int k = 0; k < intIntegralGroupSizes.Length; k++)
                    {
                        // The last size repeats for longer numbers, so a pattern without
                        // separators such as "9999" groups every four digits: 123456789m becomes
                        // "1,2345,6789".
                        intIntegralGroupSizes[k] = Arr_FormatValue_IntegralLen[startPointer].Length;
                        startPointer--;
                    }

                    //creating the decimal length based on input 
                    if (Arr_BindedValue.Length > 1 && Arr_FormatValue.Length > 1)
                    {
                        // A pattern fraction with no 9 is a fixed count: "00" always gives 2
                        // places.
                        if (!Arr_FormatValue[1].Contains("9"))
                            numberFormat.NumberDecimalDigits = Arr_FormatValue[1].Length;
                        else if (!Arr_FormatValue[1].Contains("0"))
                        {
                            // All 9s: the value's significant places are shown, capped at the
                            // pattern length; with ".999", 1.5m shows as "1.5" and 5.00m as "5".
                            if (Arr_BindedValue[1].Length > Arr_FormatValue[1].Length)
                                numberFormat.NumberDecimalDigits = Arr_FormatValue[1].Length;
                            else
                                numberFormat.NumberDecimalDigits = Arr_BindedValue[1].Length;

                        }
                        else
                        {
                            // Mixed 0s and 9s: the non-9 count is the minimum and the full length
                            // the maximum; with ".0099", 2.1m gives "2.10" and 2.12344m gives
                            // "2.1234".
                            if (Arr_BindedValue[1].Length < Arr_FormatValue[1].Replace("9", "").Length)
                                numberFormat.NumberDecimalDigits = Arr_FormatValue[1].Replace("9", "").Length;
                            else if (Arr_BindedValue[1].Length > Arr_FormatValue[1].Length)
                                numberFormat.NumberDecimalDigits = Arr_FormatValue[1].Length;
                            else
                                numberFormat.NumberDecimalDigits = Arr_BindedValue[1].Length;
                        }
                    }
                    else
                    {
                        // When the value or the pattern has no fraction, only the pattern's non-9
                        // count is used: with ".0099", 7m shows as "7.00"; a pattern without a
                        // fraction gives no places.
                        if (Arr_FormatValue.Length > 1)
                            numberFormat.NumberDecimalDigits = Arr_FormatValue[1].Replace("9", "").Length;
                        else
                            numberFormat.NumberDecimalDigits = 0;
                    }

                    numberFormat.NumberGroupSizes = intIntegralGroupSizes;
                    //Extra space for aligning the integral part

                    if (Arr_BindedValue != null && Arr_BindedValue.Length > 0
                        && Arr_BindedValue[0].Replace(stringGroupSeperator, "").Length < Arr_FormatValue[0].Replace("9", "").Replace(stringGroupSeperator, "").Length)
                    {
                        // The pad is the 9-free integral pattern cut by the value's integral
                        // length; with pattern "0000.00", 12.5m gets "00" and shows as "0012.50".
                        // A pattern of only 9s and group separators never pads.
                        extraSpacing = Arr_FormatValue[0].Replace("9", "").Remove(Arr_FormatValue[0].Replace("9", "").Length - Arr_BindedValue[0].Length);
                        // A group separator left at the front of the pad after the cut is dropped.
                        if (extraSpacing.StartsWith(stringGroupSeperator))
                            extraSpacing = extraSpacing.Remove(0, 1);
                    }
                    // Separators are applied last and only when a pattern is set, because this
                    // whole block is skipped otherwise.
                    numberFormat.NumberDecimalSeparator = stringDecimalSeperator;
                    numberFormat.NumberGroupSeparator = stringGroupSeperator;
                }
                #endregion
                if (value != null)
                {
                    // Only decimals are formatted; other types such as double give an empty
                    // string, and DBNull passes through unchanged.
                    if (value is decimal)
                    {
                        theValue = (decimal)value;
                        // The pad is prepended outside the formatted number, so it is never
                        // grouped.
                        return extraSpacing + theValue.ToString("n", numberFormat);
                    }
                    else
                    {
                        if (value is System.DBNull)
                        {
                            return System.DBNull.Value;
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (ArgumentNullException ex)
            {
                // Each failure is shown to the user and the cell gets empty text instead.
                MessageBox.Show(ex.Message);
                return string.Empty;
            }
            catch (NotSupportedException ex)
            {
                MessageBox.Show(ex.Message);
                return string.Empty;
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
                return string.Empty;
            }
            catch (FormatException ex)
            {
                MessageBox.Show(ex.Message);
                return string.Empty;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return string.Empty;
            }
            finally
            {
                // Runs on every exit, including returns and caught errors.
                if (GsControlUpdated.boolUpdate)
                    boolDecimalConvertion = true;
            }
        }
        #endregion

        #region Converter For Value Back to Binding
        /// <summary>
        /// Turns edited text back into a decimal, or DBNull when the text is null, blank, not a
        /// string or not parseable.
        /// </summary>
        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {
            try
            {
                // Works on a local copy, so the shared static pattern used by Convert stays as
                // configured.
                string parseFormat = strinNumberFormat;
                // With no pattern a fixed placeholder is used, so the branch below builds its own
                // NumberFormatInfo from the configured separators.
                if (parseFormat == "")
                    parseFormat = "0.000000";
                NumberFormatInfo n = null;
                if (parseFormat != "")
                {
                    n = new NumberFormatInfo();
                    // Only the separators are set; other settings keep invariant defaults, and the
                    // same decimal separator is also given for currency and percent text.
                    n.NumberDecimalSeparator = stringDecimalSeperator;
                    n.NumberGroupSeparator = stringGroupSeperator;
                    n.CurrencyDecimalSeparator = stringDecimalSeperator;
                    n.PercentDecimalSeparator = stringDecimalSeperator;
                }
                else
                {
                    n = culture.NumberFormat;
                }
                // A null culture becomes an ArgumentNullException, caught below, which shows a
                // message and returns DBNull.
                if (culture == null)
                    throw new ArgumentNullException("culture");
                if (value != null && value is string && (value as string).Trim().Length > 0)
                {
                    decimal theValue = 0;
                    // NumberStyles.Any lets signs, group separators and surrounding spaces through
                    // the check; "1,234.50" passes and returns 1234.50.
                    bool isStringValid = decimal.TryParse((string)value, NumberStyles.Any, n, out theValue);
                    if (isStringValid)
                        return decimal.Parse((string)value, n);
                    else
                        return System.DBNull.Value;
                }
                return System.DBNull.Value;
            }
            catch (ArgumentNullException ex)
            {
                // Any failure shows a message and hands DBNull back to the source.
                MessageBox.Show(ex.Message);
                return System.DBNull.Value;
            }
            catch (NotSupportedException ex)
            {
                MessageBox.Show(ex.Message);
                return System.DBNull.Value;
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
                return System.DBNull.Value;
            }
            catch (FormatException ex)
            {
                MessageBox.Show(ex.Message);
                return System.DBNull.Value;
            }
            catch (OverflowException ex)
            {
                MessageBox.Show(ex.Message);
                return System.DBNull.Value;
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
                return System.DBNull.Value;
            }
            finally
            {

            }
        }
        #endregion
    }
    /// <summary>
    /// Same logic as ListViewMoneyValueConverter but with its own static pattern and separators, so
    /// unit prices can use a different layout from money amounts.
    /// </summary>
    public sealed class ListViewUnitPriceValueConverter : IValueConverter
    {
        #region Converter For Value Binding
        /// <summary>
        /// Latched like the money converter's flag, but held separately for this class.
        /// </summary>
        internal static bool boolDecimalConvertion = false;
        
        
        /// <summary>
        /// Independent of the money converter's pattern; "9,999.0000" here gives group sizes [3,1]
        /// and four decimal places, so 12345.5m shows as "1,2,345.5000".
        /// </summary>
        public static string strinNumberFormat = "";
        public static string stringGroupSeperator = ",";
        public static string stringDecimalSeperator = ".";
        
        /// <summary>
        /// With pattern "0.99", 3.456m has three significant places, more than the pattern's two,
        /// so two are shown: "3.46".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                #region Variable Declaration
                decimal theValue;
                NumberFormatInfo numberFormat;
                string _workingValue;
                string extraSpacing = "";
                string[] Arr_BindedValue = null;
                string[] Arr_FormatValue = null;
                string[] Arr_FormatValue_IntegralLen = null;
                #endregion
                #region Initialize NumberFormat pattern
                numberFormat = new NumberFormatInfo();

                if (strinNumberFormat != "" && value != null && value.ToString().Length > 0)
                {
                    _workingValue = value.ToString().Trim();
                    //splitting the selected textbox value based on decimal
                    if (value.ToString().Contains(stringDecimalSeperator))
                        Arr_BindedValue = value.ToString().Trim().Split(stringDecimalSeperator.ToCharArray());
                    else
                        Arr_BindedValue = value.ToString().Trim().Split('.');
                    //If the binding value has only decimal part .. remove additional zeros
                    if (Arr_BindedValue.Length > 1)
                    {
                        // Same trailing-zero trim as the money converter; 2.50m counts as one
                        // significant place.
                        if (Arr_BindedValue[1].EndsWith("0"))
                        {
                            bool foundNonZero = true;
                            while (foundNonZero)
                            {
                                Arr_BindedValue[1] = Arr_BindedValue[1].Remove(Arr_BindedValue[1].Length - 1);
                                if (!Arr_BindedValue[1].EndsWith("0"))
                                    foundNonZero = false;
                            }
                        }
                    }
                    //splitting the format string based on decimal 
                    if (strinNumberFormat.Contains(stringDecimalSeperator))
                        Arr_FormatValue = strinNumberFormat.Split(stringDecimalSeperator.ToCharArray());
                    else
                        Arr_FormatValue = strinNumberFormat.Split('.');

                    //Check whether the format value contains comma
                    if (Arr_FormatValue[0].Contains(stringGroupSeperator))
                        Arr_FormatValue_IntegralLen = Arr_FormatValue[0].Split(stringGroupSeperator.ToCharArray());
                    else
                        Arr_FormatValue_IntegralLen = Arr_FormatValue[0].Split(',');

                    //Creating the group sizes based on format string
                    int[] intIntegralGroupSizes = new int[Arr_FormatValue_IntegralLen.Length];
                    // Right-to-left read of the segment lengths, matching the order of
                    // NumberGroupSizes.
                    int startPointer = Arr_FormatValue_IntegralLen.Length - 1;
                    for (int k = 0; k < intIntegralGroupSizes.Length; k++)
                    {
                        intIntegralGroupSizes[k] = Arr_FormatValue_IntegralLen[startPointer].Length;
                        startPointer--;
                    }

                    //creating the decimal length based on input 
                    if (Arr_BindedValue.Length > 1 && Arr_FormatValue.Length > 1)
                    {
                        // Decimal places are fixed when the fraction has no 9, taken from the
                        // value and capped by length when all 9s, and clamped between the non-9
                        // count and the length when mixed.
                        if (!Arr_FormatValue[1].Contains("9"))
                            numberFormat.NumberDecimalDigits = Arr_FormatValue[1].Length;
                        else if (!Arr_FormatValue[1].Contains("0"))
                        {
                            if (Arr_BindedValue[1].Length > Arr_FormatValue[1].Length)
                                numberFormat.NumberDecimalDigits = Arr_FormatValue[1].Length;
                            else
                                numberFormat.NumberDecimalDigits = Arr_BindedValue[1].Length;

                        }
                        else
                        {
                            if (Arr_BindedValue[1].Length < Arr_FormatValue[1].Replace("9", "").Length)
                                numberFormat.NumberDecimalDigits = Arr_FormatValue[1].Replace("9", "").Length;
                            else if (Arr_BindedValue[1].Length > Arr_FormatValue[1].Length)
                                numberFormat.NumberDecimalDigits = Arr_FormatValue[1].Length;
                            else
                                numberFormat.NumberDecimalDigits = Arr_BindedValue[1].Length;
                        }
                    }
                    else
                    {
                        // Whole-number values, or patterns without a fraction, fall back to the
                        // pattern's non-9 count, or to zero places.
                        if (Arr_FormatValue.Length > 1)
                            numberFormat.NumberDecimalDigits = Arr_FormatValue[1].Replace("9", "").Length;
                        else
                            numberFormat.NumberDecimalDigits = 0;
                    }

                    numberFormat.NumberGroupSizes = intIntegralGroupSizes;
                    //Extra space for aligning the integral part

                    if (Arr_BindedValue != null && Arr_BindedValue.Length > 0
                        && Arr_BindedValue[0].Replace(stringGroupSeperator, "").Length < Arr_FormatValue[0].Replace("9", "").Replace(stringGroupSeperator, "").Length)
                    {
                        // The pad is taken from the front of the 9-free integral pattern; pattern
                        // "000.00" pads 5.25m to "005.25".
                        extraSpacing = Arr_FormatValue[0].Replace("9", "").Remove(Arr_FormatValue[0].Replace("9", "").Length - Arr_BindedValue[0].Length);
                        if (extraSpacing.StartsWith(stringGroupSeperator))
                            extraSpacing = extraSpacing.Remove(0, 1);
                    }
                    numberFormat.NumberDecimalSeparator = stringDecimalSeperator;
                    numberFormat.NumberGroupSeparator = stringGroupSeperator;
                }
                #endregion
                if (value != null)
                {
                    if (value is decimal)
                    {
                        theValue = (decimal)value;
                        return extraSpacing + theValue.ToString("n", numberFormat);
                    }
                    else
                    {
                        if (value is System.DBNull)
                        {
                            return System.DBNull.Value;
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (ArgumentNullException ex)
            {
                MessageBox.Show(ex.Message);
                return string.Empty;
            }
            catch (NotSupportedException ex)
            {
                MessageBox.Show(ex.Message);
                return string.Empty;
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
                return string.Empty;
            }
            catch (FormatException ex)
            {
                MessageBox.Show(ex.Message);
                return string.Empty;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return string.Empty;
            }
            finally
            {
                // Sets this class's own flag, independent of the money converter's.
                if (GsControlUpdated.boolUpdate)
                    boolDecimalConvertion = true;
            }
        }
        #endregion

        #region Converter For Value Back to Binding
        /// <summary>
        /// Parses like the money converter's ConvertBack but with this class's separators; with
        /// decimal separator "," and group separator ".", "1.234,5" gives 1234.5.
        /// </summary>
        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {
            try
            {
                // Works on a local copy, so the shared static pattern used by Convert stays as
                // configured.
                string parseFormat = strinNumberFormat;
                if (parseFormat == "")
                    parseFormat = "0.000000";
                NumberFormatInfo n = null;
                if (parseFormat != "")
                {
                    n = new NumberFormatInfo();
                    n.NumberDecimalSeparator = stringDecimalSeperator;
                    n.NumberGroupSeparator = stringGroupSeperator;
                    n.CurrencyDecimalSeparator = stringDecimalSeperator;
                    n.PercentDecimalSeparator = stringDecimalSeperator;
                }
                else
                {
                    n = culture.NumberFormat;
                }
                // A null culture again ends in the ArgumentNullException handler with DBNull.
                if (culture == null)
                    throw new ArgumentNullException("culture");
                if (value != null && value is string && (value as string).Trim().Length > 0)
                {
                    decimal theValue = 0;
                    bool isStringValid = decimal.TryParse((string)value, NumberStyles.Any, n, out theValue);
                    if (isStringValid)
                        return decimal.Parse((string)value, n);
                    else
                        return System.DBNull.Value;
                }
                return System.DBNull.Value;
            }
            catch (ArgumentNullException ex)
            {
                MessageBox.Show(ex.Message);
                return System.DBNull.Value;
            }
            catch (NotSupportedException ex)
            {
                MessageBox.Show(ex.Message);
                return System.DBNull.Value;
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
                return System.DBNull.Value;
            }
            catch (FormatException ex)
            {
                MessageBox.Show(ex.Message);
                return System.DBNull.Value;
            }
            catch (OverflowException ex)
            {
                MessageBox.Show(ex.Message);
                return System.DBNull.Value;
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
                return System.DBNull.Value;
            }
            finally
            {
             
            }
        }
        #endregion
    }
    /// <summary>
    /// Derives a display font size from a decimal setting, five points smaller; any other input
    /// gives 12.
    /// </summary>
    public sealed class FontSizeConverter : IValueConverter
    {
        #region Converter For Value Binding
        public object Convert(object value, Type targetType,
                              object parameter, CultureInfo culture)
        {
            try
            {
                if (value != null)
                {
                    // Only boxed decimals are shifted: a double or int 16 still yields 12.0.
                    if (value is decimal)
                    {
                        decimal fontValue = (decimal)value;
                        // Returns a double. For 16 this gives 11.
                        return (double)(fontValue - 5);
                    }
                    else
                    {
                        if (value is System.DBNull)
                        {
                            // DBNull, other types and null all give the same 12.0.
                            return 12.0;
                        }
                        else
                        {
                            return 12.0;
                        }
                    }
                }
                else
                {
                    return 12.0;
                }
            }
            catch (ArgumentNullException ex)
            {
                MessageBox.Show(ex.Message);
                return 12;
            }
            catch (NotSupportedException ex)
            {
                MessageBox.Show(ex.Message);
                return 12;
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
                return 12;
            }
            catch (FormatException ex)
            {
                MessageBox.Show(ex.Message);
                return 12;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 12;
            }
            finally
            {
            }
        }
        #endregion

        #region Converter For Value Back to Binding
        /// <summary>
        /// Ignores the displayed value and always hands 12 back, so a two-way binding would write
        /// 12 to its source.
        /// </summary>
        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {
            try
            {
                return 12;
            }
            catch (ArgumentNullException ex)
            {
                MessageBox.Show(ex.Message);
                return 12;
            }
            catch (NotSupportedException ex)
            {
                MessageBox.Show(ex.Message);
                return 12;
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
                return 12;
            }
            catch (FormatException ex)
            {
                MessageBox.Show(ex.Message);
                return 12;
            }
            catch (OverflowException ex)
            {
                MessageBox.Show(ex.Message);
                return 12;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 12;
            }
            finally
            {
            }
        }
        #endregion
    }
}
