/*
 * Converts values for list view bindings in both directions. Two converters turn DateTime values
 * into date or date-and-time text and parse that text back. Four converters (quantity, volume,
 * weight and exchange rate) render decimal values through a digit mask and parse edited text back
 * to decimal. The date converters read their pattern, time separator and AM/PM symbols from static
 * settings on DateTimeValueConverter, and fall back to the binding culture when the date pattern
 * is empty. Each numeric converter repeats the same mask algorithm but keeps its own static mask
 * and separators, shared by every instance of that class. Those fields must therefore be set
 * before bindings convert, and changing them affects every column using that class.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;
namespace Evtaren.UserControls
{
    /// <summary>
    /// Date-only converter. When DateTimeValueConverter.stringDateFormat is non-empty, that pattern
    /// wins over the binding culture. Otherwise the culture's short date pattern is used.
    /// </summary>
    public sealed class ListViewDateValueConverter : IValueConverter
    {
        #region IValueConverter Members
        /// <summary>
        /// Formats a DateTime with ShortDatePattern from the chosen format info. Example: with a
        /// shared pattern of "dd/MM/yyyy", 5 March 2020 becomes "05/03/2020". With no shared
        /// pattern and an en-US culture, the same date becomes "3/5/2020".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The culture is checked first because the no-shared-pattern branch below reads
            // culture.DateTimeFormat.
            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }
            DateTimeFormatInfo dateFormat;
            if (DateTimeValueConverter.stringDateFormat != "")
            {
                // A fresh DateTimeFormatInfo is writable and separate from the culture. The shared
                // settings are assigned to it below, so the binding culture's own format object is
                // not modified.
                dateFormat = new DateTimeFormatInfo();
            }
            else
            {
                // In this branch the override block below does not run, so the culture's object is
                // only read, never written.
                dateFormat = culture.DateTimeFormat;
            }
            if (dateFormat == null)
            {
                throw new ArgumentNullException("culture.DateTimeFormat");
            }
            // Anything that is not a DateTime shows as empty text, including null, DBNull and
            // strings.
            if (value != null && value is DateTime)
            {
                DateTime dt = (DateTime)value;
                if (DateTimeValueConverter.stringDateFormat != "")
                {
                    // Only ShortDatePattern is used for output here, but both patterns get the
                    // same string. A "/" in the pattern prints the default "/" because
                    // DateSeparator is never assigned. A ":" prints stringTimeSeparator.
                    dateFormat.LongDatePattern = DateTimeValueConverter.stringDateFormat;
                    dateFormat.ShortDatePattern = DateTimeValueConverter.stringDateFormat;
                    dateFormat.TimeSeparator = DateTimeValueConverter.stringTimeSeparator;
                    dateFormat.AMDesignator = DateTimeValueConverter.stringAMSymbol;
                    dateFormat.PMDesignator = DateTimeValueConverter.stringPMSymbol;
                }

                // The pattern is passed as a custom format string, so its characters are read as
                // format specifiers against dateFormat.
                return dt.ToString(dateFormat.ShortDatePattern, dateFormat);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Reverse direction. Text is parsed into a DateTime with the same format settings used for
        /// display. A DateTime is turned into display text, and anything else, including null,
        /// becomes null. A parse failure from DateTime.Parse is not caught in this method.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTimeFormatInfo dateFormat;
            if (DateTimeValueConverter.stringDateFormat != "")
            {
                dateFormat = new DateTimeFormatInfo();
            }
            else
            {
                dateFormat = culture.DateTimeFormat;
            }
            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }

            // Strings and DateTime values are accepted here. Every other type falls through to the
            // null result.
            if (value != null && (value is string || value is DateTime))
            {
                // The patterns are set the same way as in Convert, so text the grid displayed is
                // read back under the same settings.
                if (DateTimeValueConverter.stringDateFormat != "")
                {
                    dateFormat.ShortDatePattern = DateTimeValueConverter.stringDateFormat;
                    dateFormat.LongDatePattern = DateTimeValueConverter.stringDateFormat;
                    dateFormat.TimeSeparator = DateTimeValueConverter.stringTimeSeparator;
                    dateFormat.AMDesignator = DateTimeValueConverter.stringAMSymbol;
                    dateFormat.PMDesignator = DateTimeValueConverter.stringPMSymbol;
                }
                // DateTime.Parse reads the text using dateFormat as its provider. That means the
                // shared settings, not the culture's, are in effect when a shared pattern exists.
                if (value is string)
                    return DateTime.Parse((string)value, dateFormat);
                else
                {
                    // A DateTime arriving here is returned as text in the short pattern, not as a
                    // DateTime.
                    return ((DateTime)value).ToString(dateFormat.ShortDatePattern, dateFormat);
                }
            }
            else
            {
                // Null and unsupported types map to null for the source.
                return null;
            }
        }

        #endregion
    }


    /// <summary>
    /// Date-and-time converter. With a shared date pattern it appends stringTimeFormat; without one
    /// it uses the culture's general "G" format.
    /// </summary>
    public sealed class ListViewDateTimeValueConverter : IValueConverter
    {
        #region IValueConverter Members
        /// <summary>
        /// Converts a DateTime using the same fresh-or-culture format info choice as the date-only
        /// converter. Non-DateTime input gives empty text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The culture is checked before use, since the fallback branch reads its
            // DateTimeFormat.
            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }
            DateTimeFormatInfo dateFormat;
            // A non-empty shared date pattern selects a private writable format info. An empty one
            // selects the culture's.
            if (DateTimeValueConverter.stringDateFormat != "")
            {
                dateFormat = new DateTimeFormatInfo();
            }
            else
            {
                dateFormat = culture.DateTimeFormat;
            }
            if (dateFormat == null)
            {
                throw new ArgumentNullException("culture.DateTimeFormat");
            }
            // Null and non-DateTime values, such as DBNull, show as empty text.
            if (value != null && value is DateTime)
            {
                DateTime dt = (DateTime)value;
                // LongDatePattern carries the combined pattern, and Convert formats with it. For
                // example, "dd/MM/yyyy" and "HH:mm" give "dd/MM/yyyy HH:mm", shown as "05/03/2020
                // 14:30". With no shared pattern the culture's general date and time ("G") is used.
                if (DateTimeValueConverter.stringDateFormat != "")
                {
                    dateFormat.LongDatePattern = DateTimeValueConverter.stringDateFormat + " " + DateTimeValueConverter.stringTimeFormat;
                    dateFormat.ShortDatePattern = DateTimeValueConverter.stringDateFormat;
                    // ":" in the combined pattern prints stringTimeSeparator, and "tt" prints the
                    // AM or PM symbol. Example: pattern "dd/MM/yyyy hh:mm tt", separator "." and
                    // PM symbol "pm" render 14:30 on 5 March 2020 as "05/03/2020 02.30 pm".
                    dateFormat.TimeSeparator = DateTimeValueConverter.stringTimeSeparator;
                    dateFormat.AMDesignator = DateTimeValueConverter.stringAMSymbol;
                    dateFormat.PMDesignator = DateTimeValueConverter.stringPMSymbol;
                }
                // "G" gives the culture's short date plus long time. For en-US that is "3/5/2020
                // 2:30:00 PM".
                return dt.ToString(DateTimeValueConverter.stringDateFormat != "" ? dateFormat.LongDatePattern : "G", dateFormat);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Parses display text back to a DateTime, or re-formats a DateTime as text with the same
        /// pattern choice as Convert. Any other input returns null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTimeFormatInfo dateFormat;
            if (DateTimeValueConverter.stringDateFormat != "")
            {
                dateFormat = new DateTimeFormatInfo();
            }
            else
            {
                dateFormat = culture.DateTimeFormat;
            }
            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }
            // Only string and DateTime inputs are handled. Null yields null.
            if (value != null && (value is string || value is DateTime))
            {
                if (DateTimeValueConverter.stringDateFormat != "")
                {
                    dateFormat.ShortDatePattern = DateTimeValueConverter.stringDateFormat;
                    // The combined date-and-time pattern is rebuilt exactly as in Convert, so
                    // formatting and parsing agree.
                    dateFormat.LongDatePattern = DateTimeValueConverter.stringDateFormat + " " + DateTimeValueConverter.stringTimeFormat;
                    dateFormat.TimeSeparator = DateTimeValueConverter.stringTimeSeparator;
                    dateFormat.AMDesignator = DateTimeValueConverter.stringAMSymbol;
                    dateFormat.PMDesignator = DateTimeValueConverter.stringPMSymbol;
                }
                // Parsing goes through dateFormat, so the shared time separator and AM/PM symbols
                // are the ones recognised.
                if (value is string)
                    return DateTime.Parse((string)value, dateFormat);
                else
                {
                    // Same pattern selection as Convert: combined pattern when a shared date
                    // pattern exists, otherwise "G".
                    return ((DateTime)value).ToString(DateTimeValueConverter.stringDateFormat != "" ? dateFormat.LongDatePattern : "G", dateFormat);
                }
            }
            else
            {
                return null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Mask-driven decimal formatter for quantity columns. The static mask and separators are
    /// shared by every instance and read on each conversion.
    /// </summary>
    public sealed class ListViewQtyValueConverter : IValueConverter
    {
        /// <summary>
        /// Digit mask. An empty string turns masking off. In the fractional part, characters other
        /// than '9' set a minimum digit count and the full length sets a maximum. In the integer
        /// part, the lengths of the separator-delimited groups set the grouping, and non-'9'
        /// characters pad short values on the left.
        /// </summary>
        public static string strinNumberFormat = "";
        /// <summary>
        /// Used both to split the mask and as the output group separator. Every character of the
        /// string counts as a split point.
        /// </summary>
        public static string stringGroupSeperator = ",";
        /// <summary>
        /// Splits the value text and the mask into integer and fractional parts, and is the output
        /// decimal separator. If it does not occur, '.' is used for splitting.
        /// </summary>
        public static string stringDecimalSeperator = ".";
        /// <summary>
        /// Set to true after a Convert that runs while GsControlUpdated.boolUpdate is set. This
        /// class never clears it.
        /// </summary>
        internal static bool boolDecimalConvertion = false;
        #region IValueConverter Members
        /// <summary>
        /// Builds a NumberFormatInfo from the mask and the value's own digits, then formats
        /// decimals with "n". A left padding prefix from the mask may be added. Decimals are the
        /// only values that produce number text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            decimal number;
            NumberFormatInfo numberFormat;
            string strValue;
            string strNumberFormat = "";
            string[] arrValue = null;
            string[] arrNumberFormat = null;
            string[] arrNumberGroup = null;
            try
            {
                // A new NumberFormatInfo starts from invariant settings: two decimals, groups of
                // three, "," and ".". Without a mask, 1234.5 therefore shows as "1,234.50"
                // whatever the culture.
                numberFormat = new NumberFormatInfo();
                // The mask is applied only when one is configured and the value has non-empty
                // text. Otherwise the invariant defaults above are used.
                if (strinNumberFormat != "" && value != null && value.ToString().Length > 0)
                {
                    strValue = value.ToString().Trim();
                    // The text comes from value.ToString(), which for a decimal uses the current
                    // culture. Example: 1234.50 splits into "1234" and "50".
                    if (value.ToString().Contains(stringDecimalSeperator))
                        arrValue = value.ToString().Trim().Split(stringDecimalSeperator.ToCharArray());
                    else
                        arrValue = value.ToString().Trim().Split('.');
                    if (arrValue.Length > 1)
                    {
                        // Trailing zeros are stripped from the fraction so only significant digits
                        // count. "50" becomes "5", and "00" becomes "", which ends the loop
                        // because an empty string does not end with "0".
                        if (arrValue[1].EndsWith("0"))
                        {
                            bool stop;
                            stop = true;
                            while (stop)
                            {
                                arrValue[1] = arrValue[1].Remove(arrValue[1].Length - 1);
                                if (!arrValue[1].EndsWith("0")) stop = false;
                            }

                        }
                    }
                    // The mask is split the same way. Example: "99,999.99" gives "99,999" and
                    // "99".
                    if (strinNumberFormat.Contains(stringDecimalSeperator))
                        arrNumberFormat = strinNumberFormat.Split(stringDecimalSeperator.ToCharArray());
                    else
                        arrNumberFormat = strinNumberFormat.Split('.');
                    // Its integer part is split into groups. "99,999" gives "99" and "999".
                    if (arrNumberFormat[0].Contains(stringGroupSeperator))
                        arrNumberGroup = arrNumberFormat[0].Split(stringGroupSeperator.ToCharArray());
                    else
                        arrNumberGroup = arrNumberFormat[0].Split(',');

                    // Group lengths are stored right to left, as NumberGroupSizes expects.
                    // Example: mask groups "99", "99", "999" give sizes [3,2,2], so 1234567 prints
                    // as "12,34,567".
                    int[] groupSize;
                    groupSize = new int[arrNumberGroup.Length];
                    int j;
                    j = arrNumberGroup.Length - 1;
                    for (int i = 0; i < groupSize.Length; i++)
                    {
                        groupSize[i] = arrNumberGroup[j].Length;
                        j--;
                    }
                    // Decimal places are chosen only when both the value and the mask have a
                    // fractional part.
                    if (arrValue.Length > 1 && arrNumberFormat.Length > 1)
                    {
                        // A fraction with no '9', such as "00", fixes the count at its length, so
                        // 1.5 prints as "1.50".
                        if (!arrNumberFormat[1].Contains("9"))
                            numberFormat.NumberDecimalDigits = arrNumberFormat[1].Length;
                        else if (!arrNumberFormat[1].Contains("0"))
                        {
                            if (arrValue[1].Length > arrNumberFormat[1].Length)
                                numberFormat.NumberDecimalDigits = arrNumberFormat[1].Length;
                            else
                                numberFormat.NumberDecimalDigits = arrValue[1].Length;
                        }
                        else
                        {
                            // In a mixed fraction such as "0099", the non-'9' count (2) is the
                            // minimum and the full length (4) the maximum. So 1.5 gives "1.50",
                            // 1.123 gives "1.123" and 1.123456 gives "1.1235".
                            if (arrValue[1].Length < arrNumberFormat[1].Replace("9", "").Length)
                                numberFormat.NumberDecimalDigits = arrNumberFormat[1].Replace("9", "").Length;
                            else
                            {
                                if (arrValue[1].Length > arrNumberFormat[1].Length)
                                    numberFormat.NumberDecimalDigits = arrNumberFormat[1].Length;
                                else
                                    numberFormat.NumberDecimalDigits = arrValue[1].Length;
                            }
                        }

                    }
                    else
                    {
                        // When the value has no fractional part, or the mask has none, the count
                        // is the mask's non-'9' fraction characters. With mask "99.00", 7 prints
                        // as "7.00"; with no fraction in the mask it prints as "7".
                        if (arrNumberFormat.Length > 1)
                            numberFormat.NumberDecimalDigits = arrNumberFormat[1].Replace("9", "").Length;
                        else
                            numberFormat.NumberDecimalDigits = 0;
                    }
                    numberFormat.NumberGroupSizes = groupSize;
                    // A padding prefix is built when the value has fewer integer characters than
                    // the mask's mandatory ones. Example: mask "000.00" and 5.5 give the prefix
                    // "00", so the output is "005.50".
                    if (arrValue != null && arrValue.Length > 0 && arrValue[0].Replace(stringGroupSeperator, "").Length < arrNumberFormat[0].Replace("9", "").Replace(stringGroupSeperator, "").Length)
                    {
                        // The prefix keeps the leading characters of the mask's integer part, with
                        // '9's removed, after dropping as many as the value has integer
                        // characters.
                        strNumberFormat = arrNumberFormat[0].Replace("9", "").Remove(arrNumberFormat[0].Replace("9", "").Length - arrValue[0].Length);
                        // A group separator left at the front of the prefix is removed.
                        if (strNumberFormat.StartsWith(stringGroupSeperator)) strNumberFormat = strNumberFormat.Remove(0, 1);
                    }
                    // The separators are applied last. Any exception in the configuration above
                    // skips straight to a catch block, so the cell shows empty text.
                    numberFormat.NumberDecimalSeparator = stringDecimalSeperator;
                    numberFormat.NumberGroupSeparator = stringGroupSeperator;
                }
                // Only boxed decimal values are formatted. DBNull passes through unchanged, and
                // any other type, including int or double, shows as empty text.
                if (value != null)
                {
                    if (value is decimal)
                    {
                        number = (decimal)value;
                        // "n" uses NumberDecimalDigits, NumberGroupSizes and both separators set
                        // above. The padding prefix is placed before the formatted number.
                        return strNumberFormat + number.ToString("n", numberFormat);
                    }
                    else if (value is DBNull)
                    {
                        return DBNull.Value;
                    }
                    return string.Empty;
                }
                else
                    return string.Empty;
            }
            catch (ArgumentNullException ae)
            {
                // Each failure shows the exception message in a message box and leaves the cell
                // blank. The specific catches come before the general one, as C# requires.
                MessageBox.Show(ae.Message);
                return string.Empty;
            }
            catch (NotSupportedException ne)
            {
                MessageBox.Show(ne.Message);
                return string.Empty;
            }
            catch (InvalidOperationException ie)
            {
                MessageBox.Show(ie.Message);
                return string.Empty;
            }
            catch (FormatException fe)
            {
                MessageBox.Show(fe.Message);
                return string.Empty;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return string.Empty;
            }
            finally
            {
                // The finally block runs on every exit, including returns from the catch blocks,
                // so the flag is raised whether or not formatting succeeded.
                if (GsControlUpdated.boolUpdate)
                    boolDecimalConvertion = true;
                strValue = null;
                strNumberFormat = null;
                arrValue = null;
                arrNumberFormat = null;
                arrNumberGroup = null;
            }
        }

        /// <summary>
        /// Parses edited text into a decimal using the configured separators. Blank, non-string or
        /// unparsable input becomes DBNull.Value.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Works on a local copy, so the shared mask used by Convert stays as configured.
                string parseFormat = strinNumberFormat;
                // With no mask configured, "00.00" fills the local copy. The separator-based
                // format info below is therefore the one built.
                if (parseFormat == "")
                    parseFormat = "00.00";
                NumberFormatInfo numberFormat;
                if (parseFormat != "")
                {
                    // NumberStyles.Any, used below, includes the currency style, so the currency
                    // and percent decimal separators are set to the configured decimal separator
                    // too.
                    numberFormat = new NumberFormatInfo();
                    numberFormat.NumberDecimalSeparator = stringDecimalSeperator;
                    numberFormat.NumberGroupSeparator = stringGroupSeperator;
                    numberFormat.CurrencyDecimalSeparator = stringDecimalSeperator;
                    numberFormat.PercentDecimalSeparator = stringDecimalSeperator;
                }
                else
                {
                    numberFormat = culture.NumberFormat;
                }
                if (culture == null)
                {
                    // Thrown inside the try, so it ends up in the ArgumentNullException catch
                    // below and returns DBNull.Value.
                    throw new ArgumentNullException("culture");
                }
                // A blank or whitespace-only cell, or any non-string value, writes DBNull.Value
                // back to the source.
                if (value != null && value is string && (value as string).Trim().Length > 0)
                {
                    decimal number;
                    // TryParse accepts surrounding whitespace, signs, group separators and
                    // currency symbols. Example: with "," for groups and "." for decimals,
                    // "1,234.50" becomes 1234.50. Text that fails TryParse returns DBNull.Value
                    // without a message box.
                    if (decimal.TryParse((string)value, NumberStyles.Any, numberFormat, out number))
                        return decimal.Parse((string)value, numberFormat);
                    else
                        return DBNull.Value;
                }

                else
                    return DBNull.Value;

            }
            catch (ArgumentNullException ae)
            {
                // Each parse failure shows its message and sends DBNull.Value to the source.
                MessageBox.Show(ae.Message);
                return DBNull.Value;
            }
            catch (NotSupportedException ne)
            {
                MessageBox.Show(ne.Message);
                return DBNull.Value;
            }
            catch (InvalidOperationException ie)
            {
                MessageBox.Show(ie.Message);
                return DBNull.Value;
            }
            catch (FormatException fe)
            {
                MessageBox.Show(fe.Message);
                return DBNull.Value;
            }
            catch (OverflowException oe)
            {
                MessageBox.Show(oe.Message);
                return DBNull.Value;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return DBNull.Value;
            }
            finally
            {
            }
        }
        #endregion
    }

    /// <summary>
    /// Volume counterpart of the quantity converter. It has its own static mask, separators and
    /// flag, so settings made on one numeric converter class do not reach the others.
    /// </summary>
    public sealed class ListViewVolumeValueConverter : IValueConverter
    {
        /// <summary>
        /// Volume digit mask, with the same rules as the quantity mask. ConvertBack in this class
        /// can overwrite it.
        /// </summary>
        public static string strinNumberFormat = "";
        public static string stringGroupSeperator = ",";
        public static string stringDecimalSeperator = ".";
        internal static bool boolDecimalConvertion = false;
        #region IValueConverter Members
        /// <summary>
        /// Same masking steps as the quantity converter, but reading this class's static fields.
        /// Example: mask "9,999.00" and 42.5 give two fixed decimals, group sizes [3,1] and no
        /// prefix, so the output is "42.50".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            decimal number;
            NumberFormatInfo numberFormat;
            string strValue;
            string strNumberFormat = "";
            string[] arrValue = null;
            string[] arrNumberFormat = null;
            string[] arrNumberGroup = null;
            try
            {
                numberFormat = new NumberFormatInfo();
                // Masking needs a non-empty mask and non-empty value text. Otherwise the invariant
                // defaults apply.
                if (strinNumberFormat != "" && value != null && value.ToString().Length > 0)
                {

                    strValue = value.ToString().Trim();
                    // The split follows the value's text as produced by ToString, so the culture's
                    // decimal separator must match stringDecimalSeperator for the fractional part
                    // to be found.
                    if (value.ToString().Contains(stringDecimalSeperator))
                        arrValue = value.ToString().Trim().Split(stringDecimalSeperator.ToCharArray());
                    else
                        arrValue = value.ToString().Trim().Split('.');
                    if (arrValue.Length > 1)
                    {
                        // Trailing zeros come from a decimal's stored scale. 2.500 splits into "2"
                        // and "500", and the fraction trims to "5".
                        if (arrValue[1].EndsWith("0"))
                        {
                            bool stop;
                            stop = true;
                            while (stop)
                            {
                                arrValue[1] = arrValue[1].Remove(arrValue[1].Length - 1);
                                if (!arrValue[1].EndsWith("0")) stop = false;
                            }

                        }
                    }
                    if (strinNumberFormat.Contains(stringDecimalSeperator))
                        arrNumberFormat = strinNumberFormat.Split(stringDecimalSeperator.ToCharArray());
                    else
                        arrNumberFormat = strinNumberFormat.Split('.');
                    if (arrNumberFormat[0].Contains(stringGroupSeperator))
                        arrNumberGroup = arrNumberFormat[0].Split(stringGroupSeperator.ToCharArray());
                    else
                        arrNumberGroup = arrNumberFormat[0].Split(',');

                    // The piece lengths are reversed into NumberGroupSizes, so the rightmost mask
                    // group governs the first group left of the decimal point.
                    int[] groupSize;
                    groupSize = new int[arrNumberGroup.Length];
                    int j;
                    j = arrNumberGroup.Length - 1;
                    for (int i = 0; i < groupSize.Length; i++)
                    {
                        groupSize[i] = arrNumberGroup[j].Length;
                        j--;
                    }
                    // The same three fraction cases as the quantity converter. All fixed digits
                    // sets a fixed count, only '9's gives the significant digits up to a cap, and
                    // mixed masks give a floor and a cap.
                    if (arrValue.Length > 1 && arrNumberFormat.Length > 1)
                    {
                        if (!arrNumberFormat[1].Contains("9"))
                            numberFormat.NumberDecimalDigits = arrNumberFormat[1].Length;
                        else if (!arrNumberFormat[1].Contains("0"))
                        {
                            if (arrValue[1].Length > arrNumberFormat[1].Length)
                                numberFormat.NumberDecimalDigits = arrNumberFormat[1].Length;
                            else
                                numberFormat.NumberDecimalDigits = arrValue[1].Length;
                        }
                        else
                        {
                            if (arrValue[1].Length < arrNumberFormat[1].Replace("9", "").Length)
                                numberFormat.NumberDecimalDigits = arrNumberFormat[1].Replace("9", "").Length;
                            else
                            {
                                if (arrValue[1].Length > arrNumberFormat[1].Length)
                                    numberFormat.NumberDecimalDigits = arrNumberFormat[1].Length;
                                else
                                    numberFormat.NumberDecimalDigits = arrValue[1].Length;
                            }
                        }

                    }
                    else
                    {
                        // Without a fractional part on both sides, the mask's mandatory fraction
                        // digits decide, or zero when the mask has no fraction.
                        if (arrNumberFormat.Length > 1)
                            numberFormat.NumberDecimalDigits = arrNumberFormat[1].Replace("9", "").Length;
                        else
                            numberFormat.NumberDecimalDigits = 0;
                    }
                    numberFormat.NumberGroupSizes = groupSize;
                    // Left padding works as in the quantity converter. With mask "00.00", 5.5 gets
                    // the prefix "0" and shows as "05.50".
                    if (arrValue != null && arrValue.Length > 0 && arrValue[0].Replace(stringGroupSeperator, "").Length < arrNumberFormat[0].Replace("9", "").Replace(stringGroupSeperator, "").Length)
                    {
                        strNumberFormat = arrNumberFormat[0].Replace("9", "").Remove(arrNumberFormat[0].Replace("9", "").Length - arrValue[0].Length);
                        if (strNumberFormat.StartsWith(stringGroupSeperator)) strNumberFormat = strNumberFormat.Remove(0, 1);
                    }
                    numberFormat.NumberDecimalSeparator = stringDecimalSeperator;
                    numberFormat.NumberGroupSeparator = stringGroupSeperator;
                }
                // Decimal values become text, DBNull stays DBNull, and any other value shows as
                // empty text.
                if (value != null)
                {
                    if (value is decimal)
                    {
                        number = (decimal)value;
                        return strNumberFormat + number.ToString("n", numberFormat);
                    }
                    else if (value is DBNull)
                    {
                        return DBNull.Value;
                    }
                    return string.Empty;
                }
                else
                    return string.Empty;
            }
            catch (ArgumentNullException ae)
            {
                // Errors are reported in a message box and the cell is left empty, as in the
                // quantity converter.
                MessageBox.Show(ae.Message);
                return string.Empty;
            }
            catch (NotSupportedException ne)
            {
                MessageBox.Show(ne.Message);
                return string.Empty;
            }
            catch (InvalidOperationException ie)
            {
                MessageBox.Show(ie.Message);
                return string.Empty;
            }
            catch (FormatException fe)
            {
                MessageBox.Show(fe.Message);
                return string.Empty;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return string.Empty;
            }
            finally
            {
                // Runs after every Convert, raising the volume flag when
                // GsControlUpdated.boolUpdate is set.
                if (GsControlUpdated.boolUpdate)
                    boolDecimalConvertion = true;
                strValue = null;
                strNumberFormat = null;
                arrValue = null;
                arrNumberFormat = null;
                arrNumberGroup = null;
            }
        }

        /// <summary>
        /// Parses edited volume text into a decimal with the configured separators, or returns
        /// DBNull.Value.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // This assignment writes the default into the shared static mask. Every later
                // Convert in this class then masks with "00.00", so 5.5 shows as "05.50" instead
                // of the unmasked "5.50".
                if (strinNumberFormat == "")
                    strinNumberFormat = "00.00";
                NumberFormatInfo numberFormat;
                if (strinNumberFormat != "")
                {
                    // The format info carries the configured separators; the currency and percent
                    // decimal separators match because the parse below uses NumberStyles.Any.
                    numberFormat = new NumberFormatInfo();
                    numberFormat.NumberDecimalSeparator = stringDecimalSeperator;
                    numberFormat.NumberGroupSeparator = stringGroupSeperator;
                    numberFormat.CurrencyDecimalSeparator = stringDecimalSeperator;
                    numberFormat.PercentDecimalSeparator = stringDecimalSeperator;
                }
                else
                {
                    numberFormat = culture.NumberFormat;
                }
                if (culture == null)
                {
                    throw new ArgumentNullException("culture");
                }
                // Empty or whitespace input and non-string values clear the source to
                // DBNull.Value.
                if (value != null && value is string && (value as string).Trim().Length > 0)
                {
                    decimal number;
                    // Input rejected by TryParse returns DBNull.Value quietly. The message boxes
                    // appear only for exceptions.
                    if (decimal.TryParse((string)value, NumberStyles.Any, numberFormat, out number))
                        return decimal.Parse((string)value, numberFormat);
                    else
                        return DBNull.Value;
                }

                else
                    return DBNull.Value;

            }
            catch (ArgumentNullException ae)
            {
                // As elsewhere, failures show a message and give DBNull.Value.
                MessageBox.Show(ae.Message);
                return DBNull.Value;
            }
            catch (NotSupportedException ne)
            {
                MessageBox.Show(ne.Message);
                return DBNull.Value;
            }
            catch (InvalidOperationException ie)
            {
                MessageBox.Show(ie.Message); return DBNull.Value;
            }
            catch (FormatException fe)
            {
                MessageBox.Show(fe.Message);
                return DBNull.Value;
            }
            catch (OverflowException oe)
            {
                MessageBox.Show(oe.Message);
                return DBNull.Value;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message); return DBNull.Value;
            }
            finally
            {
            }
        }
        #endregion
    }

    /// <summary>
    /// Weight counterpart of the masked decimal converters, with its own shared static mask,
    /// separators and flag.
    /// </summary>
    public sealed class ListViewWeightValueConverter : IValueConverter
    {
        /// <summary>
        /// Weight digit mask. It is empty until configured, and is set to "00.00" by this class's
        /// ConvertBack when found empty.
        /// </summary>
        public static string strinNumberFormat = "";
        public static string stringGroupSeperator = ",";
        public static string stringDecimalSeperator = ".";
        internal static bool boolDecimalConvertion = false;
        #region IValueConverter Members
        /// <summary>
        /// Same mask algorithm as the other numeric converters. Example: mask "999.999" and 12.25
        /// give fraction "25", whose length 2 is within the cap of 3, so the output is "12.25".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            decimal number;
            NumberFormatInfo numberFormat;
            string strValue;
            string strNumberFormat = "";
            string[] arrValue = null;
            string[] arrNumberFormat = null;
            string[] arrNumberGroup = null;
            try
            {
                numberFormat = new NumberFormatInfo();
                // Without a configured mask, decimals format with the invariant two-decimal
                // defaults.
                if (strinNumberFormat != "" && value != null && value.ToString().Length > 0)
                {
                    strValue = value.ToString().Trim();
                    if (value.ToString().Contains(stringDecimalSeperator))
                        arrValue = value.ToString().Trim().Split(stringDecimalSeperator.ToCharArray());
                    else
                        arrValue = value.ToString().Trim().Split('.');
                    if (arrValue.Length > 1)
                    {
                        // Stripping trailing zeros lets 12.2500 and 12.25 pick the same number of
                        // decimals.
                        if (arrValue[1].EndsWith("0"))
                        {
                            bool stop;
                            stop = true;
                            while (stop)
                            {
                                arrValue[1] = arrValue[1].Remove(arrValue[1].Length - 1);
                                if (!arrValue[1].EndsWith("0")) stop = false;
                            }

                        }
                    }
                    if (strinNumberFormat.Contains(stringDecimalSeperator))
                        arrNumberFormat = strinNumberFormat.Split(stringDecimalSeperator.ToCharArray());
                    else
                        arrNumberFormat = strinNumberFormat.Split('.');
                    if (arrNumberFormat[0].Contains(stringGroupSeperator))
                        arrNumberGroup = arrNumberFormat[0].Split(stringGroupSeperator.ToCharArray());
                    else
                        arrNumberGroup = arrNumberFormat[0].Split(',');

                    // A mask without any group separator yields one group, whose length repeats
                    // across the whole integer part.
                    int[] groupSize;
                    groupSize = new int[arrNumberGroup.Length];
                    int j;
                    j = arrNumberGroup.Length - 1;
                    for (int i = 0; i < groupSize.Length; i++)
                    {
                        groupSize[i] = arrNumberGroup[j].Length;
                        j--;
                    }
                    // Decimal places come from the mask's fraction rules combined with the value's
                    // significant fraction digits.
                    if (arrValue.Length > 1 && arrNumberFormat.Length > 1)
                    {
                        if (!arrNumberFormat[1].Contains("9"))
                            numberFormat.NumberDecimalDigits = arrNumberFormat[1].Length;
                        else if (!arrNumberFormat[1].Contains("0"))
                        {
                            if (arrValue[1].Length > arrNumberFormat[1].Length)
                                numberFormat.NumberDecimalDigits = arrNumberFormat[1].Length;
                            else
                                numberFormat.NumberDecimalDigits = arrValue[1].Length;
                        }
                        else
                        {
                            // Example for a mixed fraction "0099": 3.4 has one significant digit,
                            // below the minimum of two, so it shows as "3.40".
                            if (arrValue[1].Length < arrNumberFormat[1].Replace("9", "").Length)
                                numberFormat.NumberDecimalDigits = arrNumberFormat[1].Replace("9", "").Length;
                            else
                            {
                                if (arrValue[1].Length > arrNumberFormat[1].Length)
                                    numberFormat.NumberDecimalDigits = arrNumberFormat[1].Length;
                                else
                                    numberFormat.NumberDecimalDigits = arrValue[1].Length;
                            }
                        }

                    }
                    else
                    {
                        if (arrNumberFormat.Length > 1)
                            numberFormat.NumberDecimalDigits = arrNumberFormat[1].Replace("9", "").Length;
                        else
                            numberFormat.NumberDecimalDigits = 0;
                    }
                    numberFormat.NumberGroupSizes = groupSize;
                    // Integer padding follows the same rule: mandatory mask characters beyond the
                    // value's integer length become a prefix.
                    if (arrValue != null && arrValue.Length > 0 && arrValue[0].Replace(stringGroupSeperator, "").Length < arrNumberFormat[0].Replace("9", "").Replace(stringGroupSeperator, "").Length)
                    {
                        strNumberFormat = arrNumberFormat[0].Replace("9", "").Remove(arrNumberFormat[0].Replace("9", "").Length - arrValue[0].Length);
                        if (strNumberFormat.StartsWith(stringGroupSeperator)) strNumberFormat = strNumberFormat.Remove(0, 1);
                    }
                    numberFormat.NumberDecimalSeparator = stringDecimalSeperator;
                    numberFormat.NumberGroupSeparator = stringGroupSeperator;

                }
                // Output for decimals only. DBNull is returned as-is, and everything else is empty
                // text.
                if (value != null)
                {
                    if (value is decimal)
                    {
                        number = (decimal)value;
                        return strNumberFormat + number.ToString("n", numberFormat);
                    }
                    else if (value is DBNull)
                    {
                        return DBNull.Value;
                    }
                    return string.Empty;
                }
                else
                    return string.Empty;
            }
            catch (ArgumentNullException ae)
            {
                // Any exception during weight formatting shows a message box and blanks the cell.
                MessageBox.Show(ae.Message);
                return string.Empty;
            }
            catch (NotSupportedException ne)
            {
                MessageBox.Show(ne.Message);
                return string.Empty;
            }
            catch (InvalidOperationException ie)
            {
                MessageBox.Show(ie.Message);
                return string.Empty;
            }
            catch (FormatException fe)
            {
                MessageBox.Show(fe.Message);
                return string.Empty;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return string.Empty;
            }
            finally
            {
                // The finally block sets the weight flag after each conversion while
                // GsControlUpdated.boolUpdate is set.
                if (GsControlUpdated.boolUpdate)
                    boolDecimalConvertion = true;
                strValue = null;
                strNumberFormat = null;
                arrValue = null;
                arrNumberFormat = null;
                arrNumberGroup = null;
            }
        }

        /// <summary>
        /// Reads edited weight text back as a decimal using the configured separators. Blank or
        /// invalid text gives DBNull.Value.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Writing "00.00" into the static field also changes this class's later Convert
                // output, which then pads and fixes two decimals.
                if (strinNumberFormat == "")
                    strinNumberFormat = "00.00";
                NumberFormatInfo numberFormat;
                if (strinNumberFormat != "")
                {
                    numberFormat = new NumberFormatInfo();
                    numberFormat.NumberDecimalSeparator = stringDecimalSeperator;
                    numberFormat.NumberGroupSeparator = stringGroupSeperator;
                    numberFormat.CurrencyDecimalSeparator = stringDecimalSeperator;
                    numberFormat.PercentDecimalSeparator = stringDecimalSeperator;
                }
                else
                {
                    numberFormat = culture.NumberFormat;
                }
                if (culture == null)
                {
                    throw new ArgumentNullException("culture");
                }
                // Only non-blank strings are parsed. Everything else becomes DBNull.Value.
                if (value != null && value is string && (value as string).Trim().Length > 0)
                {
                    decimal number;
                    // Example with "." for groups and "," for decimals: "2.500,75" parses to
                    // 2500.75.
                    if (decimal.TryParse((string)value, NumberStyles.Any, numberFormat, out number))
                        return decimal.Parse((string)value, numberFormat);
                    else
                        return DBNull.Value;
                }
                else
                    return DBNull.Value;
            }
            catch (ArgumentNullException ae)
            {
                // Failures are reported and answered with DBNull.Value.
                MessageBox.Show(ae.Message);
                return DBNull.Value;
            }
            catch (NotSupportedException ne)
            {
                MessageBox.Show(ne.Message);
                return DBNull.Value;
            }
            catch (InvalidOperationException ie)
            {
                MessageBox.Show(ie.Message);
                return DBNull.Value;
            }
            catch (FormatException fe)
            {
                MessageBox.Show(fe.Message);
                return DBNull.Value;
            }
            catch (OverflowException oe)
            {
                MessageBox.Show(oe.Message);
                return DBNull.Value;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return DBNull.Value;
            }
            finally
            {
            }
        }
        #endregion
    }

    /// <summary>
    /// Exchange-rate counterpart of the masked decimal converters. Its default mask in ConvertBack
    /// allows six decimal places.
    /// </summary>
    public sealed class ListViewExrateValueConverter : IValueConverter
    {
        /// <summary>
        /// Exchange-rate digit mask, shared by every instance of this class. It may be filled with
        /// "0.000000" by ConvertBack.
        /// </summary>
        public static string strinNumberFormat = "";
        public static string stringGroupSeperator = ",";
        public static string stringDecimalSeperator = ".";
        internal static bool boolDecimalConvertion = false;
        #region IValueConverter Members
        /// <summary>
        /// Same masking as the other numeric converters. Example: mask "0.000000" and 1.25 give six
        /// fixed decimals and no prefix, so the output is "1.250000".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            decimal number;
            NumberFormatInfo numberFormat;
            string strValue;
            string strNumberFormat = "";
            string[] arrValue = null;
            string[] arrNumberFormat = null;
            string[] arrNumberGroup = null;
            try
            {
                numberFormat = new NumberFormatInfo();
                // Without a mask, rates show with the invariant two decimals, so 1.2575 would
                // appear as "1.26".
                if (strinNumberFormat != "" && value != null && value.ToString().Length > 0)
                {
                    strValue = value.ToString().Trim();
                    if (value.ToString().Contains(stringDecimalSeperator))
                        arrValue = value.ToString().Trim().Split(stringDecimalSeperator.ToCharArray());
                    else
                        arrValue = value.ToString().Trim().Split('.');
                    if (arrValue.Length > 1)
                    {
                        // A rate such as 0.750000 trims to fraction "75" before its significant
                        // digits are counted.
                        if (arrValue[1].EndsWith("0"))
                        {
                            bool stop;
                            stop = true;
                            while (stop)
                            {
                                arrValue[1] = arrValue[1].Remove(arrValue[1].Length - 1);
                                if (!arrValue[1].EndsWith("0")) stop = false;
                            }

                        }
                    }
                    if (strinNumberFormat.Contains(stringDecimalSeperator))
                        arrNumberFormat = strinNumberFormat.Split(stringDecimalSeperator.ToCharArray());
                    else
                        arrNumberFormat = strinNumberFormat.Split('.');
                    if (arrNumberFormat[0].Contains(stringGroupSeperator))
                        arrNumberGroup = arrNumberFormat[0].Split(stringGroupSeperator.ToCharArray());
                    else
                        arrNumberGroup = arrNumberFormat[0].Split(',');

                    // Group sizes come from the mask's integer groups, read right to left.
                    int[] groupSize;
                    groupSize = new int[arrNumberGroup.Length];
                    int j;
                    j = arrNumberGroup.Length - 1;
                    for (int i = 0; i < groupSize.Length; i++)
                    {
                        groupSize[i] = arrNumberGroup[j].Length;
                        j--;
                    }
                    // With an all-'9' fraction such as "999999", 1.2575 keeps its four significant
                    // decimals. Longer fractions are rounded to six.
                    if (arrValue.Length > 1 && arrNumberFormat.Length > 1)
                    {
                        if (!arrNumberFormat[1].Contains("9"))
                            numberFormat.NumberDecimalDigits = arrNumberFormat[1].Length;
                        else if (!arrNumberFormat[1].Contains("0"))
                        {
                            if (arrValue[1].Length > arrNumberFormat[1].Length)
                                numberFormat.NumberDecimalDigits = arrNumberFormat[1].Length;
                            else
                                numberFormat.NumberDecimalDigits = arrValue[1].Length;
                        }
                        else
                        {
                            if (arrValue[1].Length < arrNumberFormat[1].Replace("9", "").Length)
                                numberFormat.NumberDecimalDigits = arrNumberFormat[1].Replace("9", "").Length;
                            else
                            {
                                if (arrValue[1].Length > arrNumberFormat[1].Length)
                                    numberFormat.NumberDecimalDigits = arrNumberFormat[1].Length;
                                else
                                    numberFormat.NumberDecimalDigits = arrValue[1].Length;
                            }
                        }

                    }
                    else
                    {
                        if (arrNumberFormat.Length > 1)
                            numberFormat.NumberDecimalDigits = arrNumberFormat[1].Replace("9", "").Length;
                        else
                            numberFormat.NumberDecimalDigits = 0;
                    }
                    numberFormat.NumberGroupSizes = groupSize;
                    // A prefix is added only when the mask has more mandatory integer characters
                    // than the value has integer characters.
                    if (arrValue != null && arrValue.Length > 0 && arrValue[0].Replace(stringGroupSeperator, "").Length < arrNumberFormat[0].Replace("9", "").Replace(stringGroupSeperator, "").Length)
                    {
                        strNumberFormat = arrNumberFormat[0].Replace("9", "").Remove(arrNumberFormat[0].Replace("9", "").Length - arrValue[0].Length);
                        if (strNumberFormat.StartsWith(stringGroupSeperator)) strNumberFormat = strNumberFormat.Remove(0, 1);
                    }
                    numberFormat.NumberDecimalSeparator = stringDecimalSeperator;
                    numberFormat.NumberGroupSeparator = stringGroupSeperator;
                }
                // Decimals are formatted, DBNull passes through, and other types show empty text.
                if (value != null)
                {
                    if (value is decimal)
                    {
                        number = (decimal)value;
                        return strNumberFormat + number.ToString("n", numberFormat);
                    }
                    else if (value is DBNull)
                    {
                        return DBNull.Value;
                    }
                    return string.Empty;
                }
                else
                    return string.Empty;
            }
            catch (ArgumentNullException ae)
            {
                // Formatting errors show a message box and an empty cell.
                MessageBox.Show(ae.Message);
                return string.Empty;
            }
            catch (NotSupportedException ne)
            {
                MessageBox.Show(ne.Message);
                return string.Empty;
            }
            catch (InvalidOperationException ie)
            {
                MessageBox.Show(ie.Message);
                return string.Empty;
            }
            catch (FormatException fe)
            {
                MessageBox.Show(fe.Message);
                return string.Empty;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return string.Empty;
            }
            finally
            {
                // Raises this class's flag after each conversion while GsControlUpdated.boolUpdate
                // is set.
                if (GsControlUpdated.boolUpdate)
                    boolDecimalConvertion = true;
                strValue = null;
                strNumberFormat = null;
                arrValue = null;
                arrNumberFormat = null;
                arrNumberGroup = null;
            }
        }

        /// <summary>
        /// Parses edited rate text to a decimal with the configured separators. Blank or invalid
        /// input gives DBNull.Value.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // The default written here is kept in the shared field. Later Convert calls in
                // this class then show six fixed decimals.
                if (strinNumberFormat == "")
                    strinNumberFormat = "0.000000";
                NumberFormatInfo numberFormat;
                if (strinNumberFormat != "")
                {
                    numberFormat = new NumberFormatInfo();
                    numberFormat.NumberDecimalSeparator = stringDecimalSeperator;
                    numberFormat.NumberGroupSeparator = stringGroupSeperator;
                    numberFormat.CurrencyDecimalSeparator = stringDecimalSeperator;
                    numberFormat.PercentDecimalSeparator = stringDecimalSeperator;
                }
                else
                {
                    numberFormat = culture.NumberFormat;
                }
                if (culture == null)
                {
                    throw new ArgumentNullException("culture");
                }
                // Blank cells and non-string values clear the rate to DBNull.Value.
                if (value != null && value is string && (value as string).Trim().Length > 0)
                {
                    decimal number;
                    // Text that TryParse rejects returns DBNull.Value without any message.
                    if (decimal.TryParse((string)value, NumberStyles.Any, numberFormat, out number))
                        return decimal.Parse((string)value, numberFormat);
                    else
                        return DBNull.Value;
                }

                else
                    return DBNull.Value;

            }
            catch (ArgumentNullException ae)
            {
                // Exceptions are shown to the user and the source receives DBNull.Value.
                MessageBox.Show(ae.Message);
                return DBNull.Value;
            }
            catch (NotSupportedException ne)
            {
                MessageBox.Show(ne.Message);
                return DBNull.Value;
            }
            catch (InvalidOperationException ie)
            {
                MessageBox.Show(ie.Message);
                return DBNull.Value;
            }
            catch (FormatException fe)
            {
                MessageBox.Show(fe.Message);
                return DBNull.Value;
            }
            catch (OverflowException oe)
            {
                MessageBox.Show(oe.Message);
                return DBNull.Value;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return DBNull.Value;
            }
            finally
            {
            }
        }
        #endregion
    }
}
