/*
 * Adds or edits one custom date/time format record: a short date pattern, a time pattern, a time
 * separator and the AM and PM symbols. On load, the transaction status decides whether the fields
 * come from the supplied DataRow (edit) or from defaults (insert). A text change enables Save and
 * sets a dirty flag. Save and Preview first check which letters each pattern may contain; Save
 * then runs the grid validation, looks up any matching ID and calls CreateNew or Edit on a
 * CustomDateFormat object. Closing with unsaved changes asks the user and may run the save path
 * itself.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Evtaren.UserControls;
using GSValidationManager;
using Evtaren.G8Proxy.Server;

namespace BrabeRix
{
    public partial class DateFormat : Window
    {
        #region Private Veriables

        CustomDateFormat objCustomDateFormat;
        GSSystemInformation objSystemInformation;
        ValidationManager objValidationManager;

        TransactionStatus objTransactionStatus;//Transaction status
        CommonFunctions objCommonFunctions = new CommonFunctions();//Create object for the CommonFunction Class
        /// <summary>
        /// ID that GetID returns for the typed patterns; in insert mode a non-empty value means the
        /// pair already exists.
        /// </summary>
        string stringExsistID;
        /// <summary>
        /// Dirty flag, set by the first text change and cleared by LoadValues, LoadDefaultValues
        /// and a successful edit; Closing reads it, even after a save it started, to decide whether
        /// to stay open.
        /// </summary>
        bool boolTextChanged;
        /// <summary>
        /// Set as soon as closing begins, so a save started from Closing does not call Close a
        /// second time.
        /// </summary>
        bool boolWindowClosed;
        /// <summary>
        /// True while a save runs, and after the user declines to save on close; while true,
        /// leaving a textbox does not run the field validator.
        /// </summary>
        bool boolSave;
        bool boolResult;
        Brush objBrushDisableTextBox;
        Button objButton;
        GsTextBox objTextbox;
        /// <summary>
        /// Element that had focus before the Cancel button took it; focus goes back to it if the
        /// user cancels the close prompt.
        /// </summary>
        FrameworkElement objFrameworkElement;
        DataRow objDataRowData;
        MessageBoxResult objMessageBoxResult;
        string stringStatus;
        string[] stringResult;

        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Called after a successful insert so the owner can react to the new record.
        /// </summary>
        public delegate void AddDateFormat();

        public AddDateFormat delAddDateFormat;

        /// <summary>
        /// The caller sets Edit before showing the window to get edit mode; any other value is
        /// turned into Insert when the window loads.
        /// </summary>
        public TransactionStatus _objTransactionStatus
        {
            get { return objTransactionStatus; }
            set { objTransactionStatus = value; }
        }

        /// <summary>
        /// Row being edited; it must hold the columns shortDatePattern, timePattern, timeSeparator,
        /// amSymbol and pmSymbol.
        /// </summary>
        public DataRow _objDatarowData
        {
            get { return objDataRowData; }
            set { objDataRowData = value; }
        }

        public DateFormat()
        {
            try
            {
                InitializeComponent();
                objSystemInformation = new GSSystemInformation();
                // FindResource throws if the resource is missing; the catch below shows the
                // exception.
                objBrushDisableTextBox = (Brush)this.FindResource("DisableTextboxBrush");
            }
            catch (Exception e)
            {
                objCommonFunctions.ShowException(e);
                e = null;
            }
        }

        #endregion

        #region Window Events
        private void WindowDateFormat_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (objTransactionStatus == TransactionStatus.Edit)
                {
                    this.Title = "Edit Date Format";
                    LoadValues();
                    txtShortDateFormat.Focus();
                    txtShortDateFormat.SelectAll();
                }
                else
                {
                    this.Title = "Add Date Format";
                    objTransactionStatus = TransactionStatus.Insert;
                    LoadDefaultValues();
                    txtShortDateFormat.Focus();
                }
                // Runs after the fields are filled, so any enabling caused by setting their text
                // during loading is undone and Save starts disabled until the user types.
                CtrlsEnabled(1);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        private void WindowDateFormat_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            boolWindowClosed = true;

            try
            {
                if (boolTextChanged)
                {
                    objMessageBoxResult = CommonFunctions.ShowConfirmMessage();

                    if (objMessageBoxResult == MessageBoxResult.Yes)
                    {
                        // Runs the full save path. If a check fails or the edit save fails,
                        // boolTextChanged stays true and the close is cancelled. After an insert,
                        // LoadDefaultValues clears the flag, so the window closes.
                        BtnSave_Click(null, null);

                        if (boolTextChanged)
                        {
                            e.Cancel = true;
                        }
                        else
                        {
                            e.Cancel = false;
                        }
                    }
                    else if (objMessageBoxResult == MessageBoxResult.No)
                    {
                        e.Cancel = false;
                        // Stops the lost-focus validator from holding focus in a field while the
                        // window shuts.
                        boolSave = true;
                    }
                    else if (objMessageBoxResult == MessageBoxResult.Cancel)
                    {
                        e.Cancel = true;

                        // Returns focus to the field that was left for the Cancel button, so the
                        // user can resume there.
                        if (objFrameworkElement != null)
                        {
                            objFrameworkElement.Focus();
                            objFrameworkElement = null;
                        }
                    }
                }
                else if (!boolTextChanged)
                {
                    e.Cancel = false;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        private void WindowDateFormat_Closed(object sender, EventArgs e)
        {
            try
            {
                // Drops references once the window has closed.
                objCustomDateFormat = null;
                objSystemInformation = null;
                objValidationManager = null;
                stringExsistID = null;
                objBrushDisableTextBox = null;
                objButton = null;
                objTextbox = null;
                objDataRowData = null;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        #endregion

        #region Button Events

        private void BtnPreview_Click(object sender, RoutedEventArgs e)
        {
            objValidationManager = new ValidationManager();

            // Grid validation runs first, then the letter checks for the date and time patterns.
            if (objValidationManager.Check(grdDate))
            {
                if (IsInputValid(txtShortDateFormat.Text.Trim(), true))
                {
                    if (IsInputValid(txtTimePattern.Text.Trim(), false))
                    {
                        PreviewDateSample();
                    }
                }
            }
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (IsInputValid(txtShortDateFormat.Text.Trim(), true))
                {
                    if (IsInputValid(txtTimePattern.Text.Trim(), false))
                    {
                        SaveDateFormat();
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        private void BtnCancel_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Button-to-button moves are ignored so the last real input field is kept.
            if (e.OldFocus != null && e.OldFocus != e.NewFocus && !(e.OldFocus is Button))
            {
                objFrameworkElement = e.OldFocus as FrameworkElement;
            }
        }
        #endregion

        #region Control Events

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                ((GsTextBox)sender).SelectAll();
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Only the first change acts, so Save is enabled once per dirty period.
                if (!boolTextChanged)
                {
                    CtrlsEnabled(2);
                    boolTextChanged = true;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                if (!boolSave && btnSave.IsEnabled == true)
                {
                    // Moves to Cancel skip validation so the user can leave with invalid input;
                    // any target that is not a button keeps the empty-named Button created here,
                    // so it is validated.
                    objTextbox = (GsTextBox)e.OldFocus;
                    objButton = new Button();

                    if (e.NewFocus is Button)
                    {
                        objButton = e.NewFocus as Button;
                    }

                    if (objButton.Name != btnCancel.Name)
                    {
                        objValidationManager = new ValidationManager();

                        if (!objValidationManager.Validator(objTextbox))
                        {
                            objTextbox.SelectAll();
                            // Handling the event keeps focus in the invalid box.
                            e.Handled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        #endregion

        #region User Defined Functions

        // Load Values
        private void LoadValues()
        {
            try
            {
                // If no row was supplied, the indexer throws and the catch shows the exception.
                txtShortDateFormat.Text = objDataRowData["shortDatePattern"].ToString();
                txtTimePattern.Text = objDataRowData["timePattern"].ToString();
                txtTimeSeparator.Text = objDataRowData["timeSeparator"].ToString();
                txtAMSymbol.Text = objDataRowData["amSymbol"].ToString();
                txtPMSymbol.Text = objDataRowData["pmSymbol"].ToString();

                objTransactionStatus = TransactionStatus.Edit;
                boolTextChanged = false;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        // Save 
        private void SaveDateFormat()
        {
            // Resets the outcome and the lookup, and marks a save as running so focus changes made
            // by message boxes are not validated.
            boolResult = false;
            boolSave = true;
            stringExsistID = null;
            try
            {
                //Create New Ids
                objCustomDateFormat = new CustomDateFormat(objCommonFunctions.ServiceSettings(null));
                // A new sequence ID is requested before any validation; only the insert path uses
                // it.
                string stringGenerate = objCustomDateFormat.GetSequenceID(out stringStatus, out stringResult);

                objValidationManager = new ValidationManager();

                if (!objValidationManager.Check(grdDate))
                {
                    // boolTextChanged stays set, so a save started from Closing cancels the close.
                    boolSave = false;
                    return;
                }

                stringExsistID = objCustomDateFormat.GetID(txtShortDateFormat.Text, txtTimePattern.Text.Trim(), "N", out stringStatus, out stringResult);

                //Insert Mode
                if (objTransactionStatus == TransactionStatus.Insert)
                {
                    // An existing ID for the same date and time pattern pair blocks the insert.
                    if (stringExsistID != null && stringExsistID.Trim().Length > 0)
                    {
                        objCommonFunctions.ShowInformationMessage(txtShortDateFormat.Text + " " + txtTimePattern.Text.Trim() + " format already exist");
                        txtShortDateFormat.Focus();
                    }
                    else
                    {
                        boolResult = objCustomDateFormat.CreateNew(stringGenerate, txtShortDateFormat.Text.Trim(), txtTimePattern.Text.Trim(), "", txtTimeSeparator.Text.Trim(), txtAMSymbol.Text.Trim(), txtPMSymbol.Text.Trim(), objSystemInformation.getCreatedAt(), objSystemInformation.getCreatedBy(), objSystemInformation.getModifiedBy(), objSystemInformation.getModifiedAt(), out stringStatus, out stringResult);
                        if (boolResult)
                        {
                            if (delAddDateFormat != null)
                            {
                                delAddDateFormat();
                            }
                            objCommonFunctions.ShowWindowMessage(MessageWindowTypes.save);
                            // After an insert the form resets for another entry and stays open;
                            // LoadDefaultValues clears the dirty flag.
                            ClearValues();
                            LoadDefaultValues();
                        }
                    }
                }
                //Edit Mode
                else if (objTransactionStatus == TransactionStatus.Edit)
                {
                    // Edit passes the ID of the row being edited, looked up from its original
                    // date and time patterns.
                    string stringEditID = objCustomDateFormat.GetID(objDataRowData["shortDatePattern"].ToString(), objDataRowData["timePattern"].ToString(), "N", out stringStatus, out stringResult);
                    // If the ID lookup returns null, Trim throws and the exception is shown by the
                    // catch below.
                    boolResult = objCustomDateFormat.Edit(stringEditID.Trim(), txtShortDateFormat.Text.Trim(), txtTimePattern.Text.Trim(), "", txtTimeSeparator.Text.Trim(), txtAMSymbol.Text.Trim(), txtPMSymbol.Text.Trim(), objSystemInformation.getModifiedBy(), objSystemInformation.getModifiedAt(), out stringStatus, out stringResult);
                    if (boolResult)
                    {
                        objCommonFunctions.ShowWindowMessage(MessageWindowTypes.update);
                        boolTextChanged = false;
                        // When the save was started from Closing, that close is already under way.
                        if (!boolWindowClosed)
                        {
                            this.Close();
                        }
                    }
                }
                // Turns the per-field validation on leaving a textbox back on.
                boolSave = false;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        // Enable or disable buttons
        private void CtrlsEnabled(int intIndex)
        {
            try
            {
                // Case 1 is the clean state with Save disabled; case 2 is the dirty state with
                // Save enabled; Cancel stays enabled in both, and other values change nothing.
                switch (intIndex)
                {
                    case 1:
                        btnSave.IsEnabled = false;
                        btnCancel.IsEnabled = true;
                        break;
                    case 2:
                        btnSave.IsEnabled = true;
                        btnCancel.IsEnabled = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        // Clear values
        private void ClearValues()
        {
            try
            {
                txtShortDateFormat.Clear();
                txtTimePattern.Clear();
                txtTimeSeparator.Clear();
                txtAMSymbol.Clear();
                txtPMSymbol.Clear();
                txtShortDateFormat.Focus();
                // Save is disabled again after the fields are emptied.
                CtrlsEnabled(1);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        // Preview date format
        private void PreviewDateSample()
        {
            try
            {
                // Starts from the en-US culture but swaps in a fresh DateTimeFormatInfo that
                // carries the user's separator and AM and PM designators. For example, with time
                // pattern "hh:mm tt", separator "." and AM symbol "am", a time of 9:15 in the
                // morning shows as "09.15 am".
                System.Globalization.CultureInfo objCultureInfo = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
                System.Globalization.DateTimeFormatInfo objDateformat = new System.Globalization.DateTimeFormatInfo();

                objDateformat.TimeSeparator = txtTimeSeparator.Text.Trim();
                objDateformat.LongDatePattern = txtShortDateFormat.Text.Trim() + " " + txtTimePattern.Text.Trim();
                objDateformat.AMDesignator = txtAMSymbol.Text.Trim();
                objDateformat.PMDesignator = txtPMSymbol.Text.Trim();
                objCultureInfo.DateTimeFormat = objDateformat;
                txtPreview.Text = DateTime.Now.ToString(objDateformat.LongDatePattern, objCultureInfo);
            }
            catch (Exception ex)
            {
                // A pattern that ToString rejects is reported as plain information, and the user
                // is sent back to the date field.
                objCommonFunctions.ShowInformationMessage(ex.Message);
                txtShortDateFormat.Focus();
                ex = null;
            }
        }

        // Load default values
        private void LoadDefaultValues()
        { 
            txtAMSymbol.Text = "AM";
            txtPMSymbol.Text = "PM";
            txtTimeSeparator.Text = ":";

            // Setting the defaults counts as text changes, so the dirty flag is reset to leave the
            // form clean.
            boolTextChanged = false;
        }

        // Check the pattern for invalid characters
        private bool IsInputValid(string stringInput, bool boolDateFormat)
        {
            // The date pattern may use only d, M, h, H and y as letters. The time pattern may use
            // only m, g, z, h, H, s and t. Digits count as invalid, and symbols such as '/', ':'
            // or '-' always pass.
            char[] datearray = { 'd', 'M', 'h', 'H', 'y' };
            char[] charac = { 'm', 'g', 'z', 'h', 'H', 's', 't' };

            // Whitespace is skipped, and empty input returns true. For example, "dd/MM/yyyy" and
            // "hh:mm tt" pass, while "DD/MM" fails on 'D' and the time pattern "hh:MM" fails on
            // 'M'.
            foreach (var objValue in stringInput.Trim().ToCharArray())
            {
                if (!char.IsWhiteSpace(objValue))
                {
                    if (boolDateFormat)
                    {
                        if (Array.IndexOf(datearray, objValue) < 0 && char.IsLetterOrDigit(objValue))
                        {
                            objCommonFunctions.ShowInformationMessage(txtShortDateFormat.GsFieldName + " contain invalid charectors.");
                            txtShortDateFormat.Focus();
                            txtShortDateFormat.SelectAll();
                            // On the first bad character the user is told which field is wrong,
                            // and that field is focused and selected.
                            return false;
                        }
                    }
                    else
                    {
                        if (Array.IndexOf(charac, objValue) < 0 && char.IsLetterOrDigit(objValue))
                        {
                            objCommonFunctions.ShowInformationMessage(txtTimePattern.GsFieldName + " contain invalid charectors.");
                            txtTimePattern.Focus();
                            txtTimePattern.SelectAll();
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        #endregion
    }
}
