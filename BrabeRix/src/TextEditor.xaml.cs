/*
 * A find-and-replace editor window for the text of one GsTextBox, which the caller hands over
 * through _objTextbox before the window loads. On Loaded it copies the source box's text, length
 * limit, casing, colors and validation settings onto txtEditor. It makes the editor, find and
 * replace boxes read-only for label, protected or read-only fields. Find Next, Replace and Replace
 * All share intIndex, intReplaceStartIndex and the match-case flag, and changing the search text
 * resets the first two. OK validates txtEditor and, if the check passes, passes the text to
 * delLoadText and closes; the source box is only read here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Evtaren.UserControls;
using GSValidationManager;

namespace BrabeRix
{
    public partial class TextEditor : Window
    {
        #region Veriables
        /// <summary>
        /// Used for messages and exception display. Several catch blocks replace it with a new
        /// instance instead of reporting the error.
        /// </summary>
        CommonFunctions objCommonFunctions;

        /// <summary>
        /// Signature of the callback that receives the edited text when OK passes validation.
        /// </summary>
        public delegate void LoadText(String input);
        /// <summary>
        /// Called by OK with the edited text. If it is null, OK does nothing and the window stays
        /// open.
        /// </summary>
        public TextEditor.LoadText delLoadText;
        /// <summary>
        /// Source box whose settings and text are copied in Loaded. It is assigned through
        /// _objTextbox and cleared on close.
        /// </summary>
        GsTextBox objGsTextBox;
        /// <summary>
        /// Set by the Match Case checkbox. When false, searches use ordinal case-insensitive
        /// comparison.
        /// </summary>
        bool boolMatchCase = false;
        /// <summary>
        /// Start of the last match in txtEditor.Text; with no last match it is 0 and the next search
        /// begins at the top.
        /// </summary>
        int intIndex = 0;
        /// <summary>
        /// -1 means no match is currently selected, and Replace acts only when it is not -1. After
        /// a match it holds the match start minus one, or 0 for a match at position 0.
        /// </summary>
        int intReplaceStartIndex = -1;
        #endregion

        #region Constructor
        /// <summary>
        /// If InitializeComponent throws, the catch still creates the helper so later handlers have
        /// one.
        /// </summary>
        public TextEditor()
        {
            try
            {
                InitializeComponent();
                objCommonFunctions = new CommonFunctions();
            }
            catch (Exception)
            {
                objCommonFunctions = new CommonFunctions();
            }
        }
        #endregion

        #region PublicMethods
        /// <summary>
        /// Write-only, and it must be set before the window loads. Otherwise Loaded dereferences
        /// null, the exception is swallowed and the editor stays empty.
        /// </summary>
        public GsTextBox _objTextbox
        {
            set
            {
                objGsTextBox = value;
            }
        }
        #endregion

        #region ControlEvents
        private void WndEditor_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                //==========To set the status of textboxes===============
                if (objGsTextBox.GsFieldType == GsTextBox._FieldType.LABEL || objGsTextBox.GsProductedField || objGsTextBox.IsReadOnly == true)
                {
                    // With the find box read-only its TextChanged never fires from typing, so
                    // Replace and Replace All stay disabled for such fields.
                    txtEditor.IsReadOnly = true;
                    txtFind.IsReadOnly = true;
                    txtReplace.IsReadOnly = true;
                }
                else
                {
                    txtEditor.IsReadOnly = false;
                }
                // Replace and Replace All start disabled and are enabled only once the search text
                // is non-blank.
                CtrlsEnabled(1);
                //============To set the properties of Textboxes for proper validation================
                txtFind.MaxLength = objGsTextBox.MaxLength;
                txtReplace.MaxLength = objGsTextBox.MaxLength;
                // Find, replace and editor share the source length limit; the replace methods also
                // cut the text back to this limit afterwards.
                txtEditor.MaxLength = objGsTextBox.MaxLength;
                txtEditor.CharacterCasing = objGsTextBox.CharacterCasing;
                txtReplace.CharacterCasing = objGsTextBox.CharacterCasing;
                txtEditor.Text = objGsTextBox.Text;
                txtEditor.Background = objGsTextBox.Background;
                txtEditor.Foreground = objGsTextBox.Foreground;
                txtEditor.Tag = objGsTextBox.Tag;
                // These settings are copied so that ValidationManager.Validator, run by OK, checks
                // the edited text with the source box's rules.
                txtEditor.GsDataType = objGsTextBox.GsDataType;
                txtEditor.GsDescription = objGsTextBox.GsDescription;
                txtEditor.GsFieldErrorMsg = objGsTextBox.GsFieldErrorMsg;
                txtEditor.GsFieldLength = objGsTextBox.GsFieldLength;
                txtEditor.GsFieldName = objGsTextBox.GsFieldName;
                txtEditor.GsFieldSource = objGsTextBox.GsFieldSource;
                txtEditor.GsFieldType = objGsTextBox.GsFieldType;
                txtEditor.GsMaxValue = objGsTextBox.GsMaxValue;
                txtEditor.GsMinValue = objGsTextBox.GsMinValue;
                txtEditor.GsProductedField = objGsTextBox.GsProductedField;
                txtEditor.GsRestrictedChar = objGsTextBox.GsRestrictedChar;
                txtEditor.GsShowListValue = objGsTextBox.GsShowListValue;
                txtEditor.GsValidated = objGsTextBox.GsValidated;
                //===========================================
                txtEditor.Focus();
            }
            catch (Exception)
            {
                objCommonFunctions = new CommonFunctions();
            }
        }

        private void WndEditor1_Closed(object sender, EventArgs e)
        {
            try
            {
                // Releases the source box once the window has closed.
                objGsTextBox = null;
            }
            catch (Exception)
            {
                objCommonFunctions = new CommonFunctions();
            }
        }

        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SearchText(txtFind.Text);
            }
            catch (Exception)
            {
                objCommonFunctions = new CommonFunctions();
            }
        }

        private void BtnReplace_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Replaces the match that the last Find Next selected and then moves on to the
                // next one.
                ReplaceText(txtFind.Text);
            }
            catch (Exception)
            {
                objCommonFunctions = new CommonFunctions();
            }
        }

        private void BtnReplaceAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Replaces every occurrence of the find text with the replace text in one pass.
                ReplaceAllText(txtFind.Text, txtReplace.Text);
            }
            catch (Exception)
            {
                objCommonFunctions = new CommonFunctions();
            }
        }

        /// <summary>
        /// Any change to the search text restarts Find Next from the top and drops the last match.
        /// </summary>
        private void TxtFind_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Whitespace-only search text counts as empty and disables both replace buttons.
                if (txtFind.Text.Trim().Length == 0)
                {
                    CtrlsEnabled(1);
                }
                else
                {
                    CtrlsEnabled(2);
                }
                // A new search term must not continue from a position found with the old one, so
                // the search restarts at the top with no current match.
                intIndex = 0;
                intReplaceStartIndex = -1;
            }
            catch (Exception)
            {
                objCommonFunctions = new CommonFunctions();
            }
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            ValidationManager objValidationManager = null;
            try
            {
                if (delLoadText != null)
                {
                    objValidationManager = new ValidationManager();
                    // The flag copied from the source box is cleared before every check.
                    txtEditor.GsValidated = false;
                    if (objValidationManager.Validator(txtEditor))
                    {
                        // The window closes only after a passing check. On failure focus returns
                        // to the editor and the window stays open.
                        delLoadText(txtEditor.Text);
                        this.Close();
                    }
                    else
                    {
                        this.txtEditor.Focus();
                    }
                }
            }
            catch (Exception)
            {
                objCommonFunctions = new CommonFunctions();
            }
            finally { objValidationManager = null; }
        }

        private void ChkMatchCase_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                boolMatchCase = false;
            }
            catch (Exception)
            {
                objCommonFunctions = new CommonFunctions();
            }
        }

        private void ChkMatchCase_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                boolMatchCase = true;
            }
            catch (Exception)
            {
                objCommonFunctions = new CommonFunctions();
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            Evtaren.UserControls.GsTextBox objGsTextBox;
            try
            {
                objGsTextBox = sender as Evtaren.UserControls.GsTextBox;

                // Enter and Tab both move focus to the next control. The sender is cast with as,
                // so a sender of another type throws and the exception is swallowed.
                if (e.Key == Key.Return || e.Key == Key.Tab)
                {
                    objGsTextBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
            }
            catch (Exception)
            {
                objCommonFunctions = new CommonFunctions();
            }
            finally { objGsTextBox = null; }
        }
        #endregion

        #region FunctionalityMethods
        private void SearchText(String stringInputText)
        {
            String stringEditorText = "";
            try
            {
                stringEditorText = txtEditor.Text;
                // When the search text is longer than the editor text no search runs; only the
                // message below is shown.
                if (stringEditorText.Length >= stringInputText.Length)
                {
                    if (intIndex + 1 <= stringEditorText.Length && intIndex != -1)
                    {
                        // Moves past the start of the last match, so a match at 5 makes the next
                        // search start at 6; with no last match, 1 is turned back into 0 so that
                        // position 0 is searched on a fresh start.
                        intIndex += 1;
                        // A match at 0 sets intReplaceStartIndex to 0 rather than -1, so the next
                        // search is not reset and starts at 1. For example, in "abcabc" searching
                        // "bc" finds 1, then searching from 2 finds 4, then searching from 5
                        // fails.
                        if (intIndex == 1 && intReplaceStartIndex == -1)
                        {
                            intIndex = 0;
                        }
                        if (boolMatchCase == false)
                        {
                            intIndex = stringEditorText.IndexOf(stringInputText, intIndex, StringComparison.OrdinalIgnoreCase);
                        }
                        else
                        {
                            intIndex = stringEditorText.IndexOf(stringInputText, intIndex);
                        }
                        if (intIndex != -1)
                        {
                            // Any value other than -1 marks that a match is selected, which is the
                            // condition ReplaceText checks.
                            if (intIndex != 0)
                            {
                                intReplaceStartIndex = intIndex - 1;
                            }
                            else
                            {
                                intReplaceStartIndex = 0;
                            }
                            txtEditor.Focus();
                            // The editor is focused first so that the selection is visible.
                            txtEditor.Select(intIndex, stringInputText.Length);
                        }
                        else
                        {
                            // A miss resets both fields, so the next Find Next wraps to the top of
                            // the text.
                            objCommonFunctions.ShowInformationMessage("No more instances found.");
                            intIndex = 0;
                            intReplaceStartIndex = -1;
                        }
                    }
                    else
                    {
                        objCommonFunctions.ShowInformationMessage("No more instances found.");
                        intReplaceStartIndex = -1;
                        intIndex = 0;
                    }
                }
                else
                {
                    // The search position is left unchanged in this case.
                    objCommonFunctions.ShowInformationMessage("Search pattern greater than original data!");
                }
            }
            catch (ArgumentOutOfRangeException objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            catch (ArgumentNullException objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            catch (ArgumentException objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            catch (Exception)
            {
                // Any other failure is swallowed; only a new helper is created.
                objCommonFunctions = new CommonFunctions();
            }
            finally { stringEditorText = null; }
        }

        private void ReplaceText(String stringInputText)
        {
            String stringEditorText = txtEditor.Text;
            String stringModifiedData = "";
            String stringReplaceWith = txtReplace.Text;

            try
            {
                if (stringEditorText.Length >= stringInputText.Length)
                {
                    // Without a current match, Replace does nothing and shows no message.
                    if (intReplaceStartIndex != -1)
                    {
                        // The removed span runs from intIndex for the search text's length. It
                        // matches the selected text only while the editor text is unchanged since
                        // Find Next. For example, "abcabc" with "bc" at 1 replaced by "X" gives
                        // "aXabc".
                        stringModifiedData = stringEditorText.Remove(intIndex, stringInputText.Length);
                        stringModifiedData = stringModifiedData.Insert(intIndex, stringReplaceWith);
                        txtEditor.Text = stringModifiedData;
                        // A MaxLength of 0 means no limit, so text is cut back only when a
                        // positive limit is exceeded.
                        if (txtEditor.MaxLength > 0 && txtEditor.Text.Length > txtEditor.MaxLength)
                        {
                            txtEditor.Text = txtEditor.Text.Remove(txtEditor.MaxLength - 1);
                        }
                        // Deleting shifts the following text onto intIndex, so searching from
                        // intIndex + 1 could skip it. For example, deleting "bc" at 0 in "bcbc"
                        // leaves "bc" at 0, which only a restart from the top finds.
                        if (stringReplaceWith.Length == 0)
                        {
                            intIndex = 0;
                            intReplaceStartIndex = -1;
                        }
                        // Selecting the next match lets repeated Replace clicks walk through the
                        // text.
                        SearchText(txtFind.Text);
                    }
                }
                else
                {
                    objCommonFunctions.ShowInformationMessage("Search pattern greater than original data!");
                }
            }
            catch (ArgumentOutOfRangeException objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            catch (ArgumentNullException objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            catch (ArgumentException objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            catch (Exception)
            {
                objCommonFunctions = new CommonFunctions();
            }
            finally
            {
                stringEditorText = null;
                stringModifiedData = null;
                stringReplaceWith = null;
            }
        }

        private void ReplaceAllText(String stringInputText, String stringReplaceWith)
        {
            String stringEditorText = "";
            int intStartIndex = 0;
            try
            {
                stringEditorText = txtEditor.Text;
                // Whitespace-only editor text or search text makes Replace All do nothing, without
                // any message.
                if (stringEditorText.Trim().Length > 0 && txtFind.Text.Trim().Length > 0)
                {
                    if (boolMatchCase == false)
                    {
                        // This first lookup only decides whether anything matches; the replacement
                        // below rescans the whole text.
                        intStartIndex = stringEditorText.IndexOf(stringInputText, 0, StringComparison.OrdinalIgnoreCase);
                    }
                    else
                    {
                        intStartIndex = stringEditorText.IndexOf(stringInputText);
                    }
                    if (intStartIndex == -1)
                    {
                        objCommonFunctions.ShowInformationMessage("No more instances found.");
                        intStartIndex = 0;
                    }
                    else
                    {
                        if (boolMatchCase == false)
                        {
                            // Escaping makes the search text literal, and doubling "$" makes the
                            // replacement literal, because "$" starts substitutions; for example
                            // "$5" becomes "$$5" and inserts "$5".
                            txtEditor.Text = Regex.Replace(stringEditorText, Regex.Escape(stringInputText), (stringReplaceWith ?? "").Replace("$", "$$"), RegexOptions.IgnoreCase);
                        }
                        else
                        {
                            // String.Replace is an ordinal, case-sensitive replacement of every
                            // occurrence.
                            txtEditor.Text = stringEditorText.Replace(stringInputText, stringReplaceWith);
                        }
                        // The same length cap as in ReplaceText is applied after replacing
                        // everything.
                        if (txtEditor.MaxLength > 0 && txtEditor.Text.Length > txtEditor.MaxLength)
                        {
                            txtEditor.Text = txtEditor.Text.Remove(txtEditor.MaxLength - 1);
                        }
                    }
                }
            }
            catch (ArgumentOutOfRangeException objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            catch (ArgumentNullException objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            catch (ArgumentException objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            catch (Exception)
            {
                objCommonFunctions = new CommonFunctions();
            }
            finally
            {
                stringEditorText = null;
            }
        }
        #endregion

        #region UIMethods
        /// <summary>
        /// 1 disables Replace and Replace All and 2 enables them. Any other value changes nothing,
        /// and the Find button is never affected.
        /// </summary>
        private void CtrlsEnabled(int index)
        {
            try
            {
                switch (index)
                {
                    case 1:
                        btnReplace.IsEnabled = false;
                        btnReplaceAll.IsEnabled = false;
                        break;
                    case 2:
                        btnReplace.IsEnabled = true;
                        btnReplaceAll.IsEnabled = true;
                        break;
                }
            }
            catch (Exception)
            {
                objCommonFunctions = new CommonFunctions();
            }
        }
        #endregion
    }
}
