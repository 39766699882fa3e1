using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Input;
using Evtaren.G8Proxy.Server;

namespace BrabeRix
{
    public partial class ReportingTools
    {
        /// <summary>
        /// Status out-parameter shared by every server call in the window. Each call overwrites it
        /// and the code compares it to "SUCCESS", so it must be read right after its own call and
        /// before the next one.
        /// </summary>
        private string stringStatus = "";
        /// <summary>
        /// Page size taken from the PageRowCount app setting when the window is created. The master
        /// list is fetched in windows of this many rows, and every paging calculation steps or
        /// divides by it.
        /// </summary>
        private int intMaxRow = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
        /// <summary>
        /// Filter for the master search. BtnFind_Click fills it in search mode and
        /// LoadReportingToolList resets it to empty in its finally block, so a filter applies to
        /// exactly one load and later reloads show the unfiltered page.
        /// </summary>
        private string stringExpression = "";
        /// <summary>
        /// Sort column and order for the master query. The order keeps its leading space so the two
        /// concatenate into a clause such as "reportId ASC"; DataGrid_Sorting flips the order when
        /// the same column is clicked again.
        /// </summary>
        private string stringShortingColumn = "reportId";
        private string stringShortingOrder = " ASC";
        /// <summary>
        /// Inclusive, 1-based row window of the current master page. With a page size of 20, page 3
        /// is rows 41 to 60; the paging buttons, the page box and the sort handler always move both
        /// ends together.
        /// </summary>
        private int intRecordFrom = 1;
        private int intRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
        /// <summary>
        /// Filter and sort for the column grid. The sort column also names the column that
        /// BtnNew_Click reads to derive the next position code for new column and style rows.
        /// </summary>
        private string stringUSExpression = "";
        private string stringUSShortingColumn = "ListViewPosition";
        private string stringUSShortingOrder = " ASC";
        /// <summary>
        /// Filter and sort for the column style grid, consumed and reset by
        /// LoadReportingToolColumnStyleList.
        /// </summary>
        private string stringUSStyleExpression = "";
        private string stringUSStyleShortingColumn = "ListViewPosition";
        private string stringUSStyleShortingOrder = " ASC";
        /// <summary>
        /// Filter and sort for the argument grid. LoadReportingToolArgList always prefixes the
        /// filter with the selected report ID and clears it after each load.
        /// </summary>
        private string stringRTAExpression = "";
        private string stringRTAShortingColumn = "argumrntId";
        private string stringRTAShortingOrder = " ASC";
        /// <summary>
        /// Helper bound to this window that shows messages, binds tables to grids, moves focus and
        /// fills audit data. It is created before the constructor's try block so that every catch
        /// block can report through it.
        /// </summary>
        private CommonFunctions objCommonFunctions;

        /// <summary>
        /// Recreated before each validation pass and asked whether the focused control holds an
        /// acceptable value.
        /// </summary>
        private GSValidationManager.ValidationManager objValidationManager;
        /// <summary>
        /// Row picked by the delete methods from the selected item of the grid being deleted from.
        /// </summary>
        private DataRow objDataRow;
        /// <summary>
        /// Messages returned by the last server call, shown through ShowErrorMessage when the
        /// status is not "SUCCESS".
        /// </summary>
        private string[] stringResult;
        /// <summary>
        /// Unsaved-changes flag. SetDMLIndicator, the delete methods and BtnGenerate_Click raise
        /// it; a full save, a discard through SaveConfirmation or a completed search clears it.
        /// Paging, sorting, tab changes and closing ask SaveConfirmation while it is set.
        /// </summary>
        private bool boolSave;
        /// <summary>
        /// True while a grid holds the single criteria row built by BtnFind_Click. New, delete,
        /// save, the closing checks and tab changes are skipped or blocked until the second Find
        /// press runs the search and clears it.
        /// </summary>
        private bool boolSearch;
        /// <summary>
        /// Set after a double-click value list opened from a grid cell, so the next
        /// DataGrid_GotFocus puts focus back into that cell instead of treating the event as a
        /// normal grid focus.
        /// </summary>
        private bool boolMouseDoubleTemp;
        /// <summary>
        /// Grid that new, delete, find, record navigation and audit act on. Focus and tab handlers
        /// switch it between the master grid and the three detail grids.
        /// </summary>
        private DataGrid objDataGridCurrent;
        /// <summary>
        /// Control that last got focus through TextBox_GotFocus. It is revalidated before clicks or
        /// arrow keys move a grid selection and before closing, and it is the target of the value
        /// list button.
        /// </summary>
        private FrameworkElement objFrameworkElementCurrent;
        /// <summary>
        /// Answer to the last confirmation prompt, read only inside SaveConfirmation.
        /// </summary>
        private MessageBoxResult objMessageBoxResult;

        /// <summary>
        /// Server proxy for report rows, rebuilt on every list load and in ValidateValues from the
        /// window's Tag string.
        /// </summary>
        private ReportingTool objReportingTool;
        /// <summary>
        /// Table for the master grid. It is also the DataContext of the grdUsers form, so the form
        /// edits the same report rows the grid shows.
        /// </summary>
        private DataTable objDataTableReportingTool;
        /// <summary>
        /// Text that txtApplicationID or txtID held when it got focus, kept only when non-empty;
        /// TxtApplicationID_LostFocus compares against it to detect a changed application ID.
        /// </summary>
        private string stringGroupTemp;
        /// <summary>
        /// Total number of report rows matching the last master search, as returned by the server;
        /// paging and PageSettings derive the page count and button states from it.
        /// </summary>
        private int intTotalRecord;
        /// <summary>
        /// Header check box of the master grid, kept from its first Loaded event so later loads can
        /// set its state.
        /// </summary>
        private System.Windows.Controls.CheckBox objCheckBoxRTHeader;
        /// <summary>
        /// Proxy for the column and column style settings, rebuilt by both setting loaders and used
        /// by the save and generate paths.
        /// </summary>
        private UserSetting objUserSetting;
        /// <summary>
        /// Table behind the column grid, reloaded for each selected report.
        /// </summary>
        private DataTable objDataTableUserSetting;
        /// <summary>
        /// Header check box of the column grid.
        /// </summary>
        private System.Windows.Controls.CheckBox objCheckBoxUSHeader;

        /// <summary>
        /// Table behind the column style grid.
        /// </summary>
        private DataTable objDataTableUserSettingStyle;
        /// <summary>
        /// Proxy for report arguments, rebuilt by LoadReportingToolArgList.
        /// </summary>
        private ReportingToolArgument objReportingToolArgument;
        /// <summary>
        /// Table behind the argument grid.
        /// </summary>
        private DataTable objDataTableRTA;
        /// <summary>
        /// Header check box of the argument grid.
        /// </summary>
        private System.Windows.Controls.CheckBox objCheckBoxRTAHeader;

        public ReportingTools()
        {
            // Created ahead of the try block because the catch below reports through it.
            objCommonFunctions = new CommonFunctions(this);
            try
            {
                InitializeComponent();
                objCommonFunctions.WindowHeight(this);
                objDataGridCurrent = datagridReportingTool;

                // Passes the window's Tag string and all four grids to AddDataGridColumn. Tag must
                // be set by the markup, since Tag.ToString() on a null Tag throws and ends in the
                // catch below.
                objCommonFunctions.AddDataGridColumn(this.Tag.ToString(),
                    new DataGrid[] { datagridReportingTool, datagridReportingToolColumn, datagridReportingToolArg, datagridReportingToolColumnStyle }, "id", this);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// This event fires when the screen loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowSecurity_Loaded(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                this.Topmost = false;
                // The master list must load first: each detail loader reads the reportId of
                // datagridReportingTool's selected row.
                LoadReportingToolList();
                // Selecting the first row before the detail loads gives them a report to load for;
                // with no rows the selection stays empty.
                datagridReportingTool.SelectedIndex = 0;
                // An empty list starts a new report instead, so the user lands on an entry form
                // with the ID field focused.
                if (datagridReportingTool.Items.Count > 0)
                {
                    LoadReportingToolColumnList();
                    LoadReportingToolArgList();
                    LoadReportingToolColumnStyleList();
                    txtType.Focus();
                }
                else
                {
                    // BtnNew_Click branches on the current grid, so it is pointed at the master
                    // grid first to make it add a report row.
                    objDataGridCurrent = datagridReportingTool;
                    BtnNew_Click(btnNew, null);
                    txtID.Focus();
                }
                objCommonFunctions.ShowTaskbar(this);
                // Applies the mandatory, protected and tab-stop settings of the table, package and
                // function fields for the output form shown for the loaded row.
                TxtOutputform_LostFocus(null,null);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This event fires when the window is about to close
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowSecurity_Closing(object sender, CancelEventArgs e)
        {
            // Becomes true when the focused field fails the server-side checks of ValidateValues,
            // which keeps the window open.
            bool boolValidation = false;

            try
            {
                  // In search mode the window closes without validation or a save prompt.
                  if (!boolSearch)
                  {
                    // Only GsTextBox fields get the server-side checks; any other focused control
                    // leaves the flag false.
                    if (objFrameworkElementCurrent is Evtaren.UserControls.GsTextBox)
                    {
                        boolValidation = ValidateValues(objFrameworkElementCurrent as Evtaren.UserControls.GsTextBox);
                    }

                    if (!boolValidation)
                    {
                        // btnSave.Focus() pulls focus off the field being edited so its
                        // PreviewLostKeyboardFocus validation runs, and returns false when that
                        // handler keeps focus. Pending changes with focus moved ask the user; no
                        // pending changes let the window close; pending changes with focus kept
                        // cancel the close.
                        if (btnSave.Focus() && boolSave)
                        {
                            // SaveConfirmation returns true for Cancel or for a save that left
                            // changes pending, which keeps the window open.
                            e.Cancel = SaveConfirmation();
                        }
                        else if (boolSave == false)
                        {
                            e.Cancel = false;
                        }
                        else
                        {
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                  // Runs whether or not the close was cancelled, receiving the same event args.
                  objCommonFunctions.ParentShowInTaskbar(this, e);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        private void WindowSecurity_Closed(object sender, EventArgs e)
        {

        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            ShortCutKeys objShortCutKeys;
            try
            {
                this.Cursor = Cursors.Wait;
                // The shortcut key opens a modal list built from this window's command bindings,
                // only when ShowSingleWindow("ShortCutKeys1") returns false.
                if (e.Key == App.objShortcutKey && !CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                {
                    objShortCutKeys = new ShortCutKeys();
                    objShortCutKeys._objCommandBindingCol = this.CommandBindings;
                    objShortCutKeys.Owner = this;
                    objShortCutKeys.Topmost = true;
                    objShortCutKeys.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                objShortCutKeys = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            try
            {
                // A restored (Normal) window is pushed back to Maximized, while minimizing stays
                // allowed.
                if ((this.WindowState != WindowState.Minimized) && (this.WindowState != WindowState.Maximized))
                {
                    this.WindowState = WindowState.Maximized;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// This event fires when the new button or ctrl+n is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // btnNew.Focus() moves focus off the edited field and runs its validation; if that
                // keeps focus, or while a search is active, nothing is added.
                if (!boolSearch && btnNew.Focus())
                {
                    if (objDataGridCurrent == datagridReportingTool)
                    {
                        // A new report is unsaved, so Generate, which reads the selected row's
                        // stored values, stays disabled until BtnEdit_Click succeeds.
                        btnGenerate.IsEnabled = false;
                        btnGenerate.Opacity = 0.25;
                        // Shows the entry tab in its fixed-height, top-aligned layout; the
                        // stretched list layout returns when the summary tab or Find is chosen.
                        tabRT.SelectedIndex = 0;
                        tabRT.VerticalAlignment = VerticalAlignment.Top;
                        tabRT.Margin = new Thickness(10, 4, 118, 0);
                        tabRT.Height = 164;
                        tabRTItems.SelectedIndex = 0;
                        // InsertNew adds the blank row to the master table and grid.
                        objCommonFunctions.InsertNew(objDataTableReportingTool, datagridReportingTool);
                        // The detail tables belong to the previous report, so they are emptied
                        // before the detail loaders run for the new row; the column and style
                        // loaders unbind their grids when the selected row's reportId is empty.
                        if (objDataTableUserSetting != null)
                        {
                            objDataTableUserSetting.Clear();
                        }
                        if (objDataTableRTA != null)
                        {
                            objDataTableRTA.Clear();
                        }
                        LoadReportingToolColumnList();
                        LoadReportingToolArgList();
                        LoadReportingToolColumnStyleList();
                        tabRT.SelectedIndex = 0;
                        objDataGridCurrent = datagridReportingTool;
                        // Reapplies the field modes for whatever output form the new row shows; an
                        // empty one leaves all three source fields protected.
                        TxtOutputform_LostFocus(null,null);
                        txtApplicationID.Focus();
                    }
                    else if (objDataGridCurrent == datagridReportingToolColumn)
                    {
                        // New column rows get the next position code. Rows are sorted on
                        // stringUSShortingColumn, the last one is taken, every "C" is stripped and
                        // the rest parsed: "C007" becomes "007", then 7, then "C008". A
                        // non-numeric rest or an empty table gives "C001"; past 999 the format
                        // widens, so "C999" leads to "C1000".
                        DataRow[] objArray = objDataTableUserSetting.Select("", stringUSShortingColumn + stringUSShortingOrder);
                        if (objArray.Length > 0)
                        {
                            string value = objArray[objArray.Length - 1][stringUSShortingColumn].ToString();
                            value = value.Replace("C", "");
                            int j;
                            if (int.TryParse(value, out j))
                            {
                                value = (j + 1).ToString("000");
                                objDataTableUserSetting.Columns[stringUSShortingColumn].DefaultValue = "C" + value;
                            }
                            else
                            {
                                objDataTableUserSetting.Columns[stringUSShortingColumn].DefaultValue = "C001";
                            }
                        }
                        else
                        {
                            objDataTableUserSetting.Columns[stringUSShortingColumn].DefaultValue = "C001";
                        }
                        // New column rows start hidden ("N") and flagged for insert.
                        objDataTableUserSetting.Columns["Visibility"].DefaultValue = "N";
                        objDataTableUserSetting.Columns["DML_Indicator"].DefaultValue = "I";
                        objCommonFunctions.InsertNew(objDataTableUserSetting, datagridReportingToolColumn);
                    }
                    else if (objDataGridCurrent == datagridReportingToolArg)
                    {
                        // New argument rows take the report ID now shown in txtID and are flagged
                        // for insert.
                        objDataTableRTA.Columns["reportId"].DefaultValue = txtID.Text.Trim();
                        objDataTableRTA.Columns["DML_Indicator"].DefaultValue = "I";
                        objCommonFunctions.InsertNew(objDataTableRTA, datagridReportingToolArg);
                    }
                    else if (objDataGridCurrent == datagridReportingToolColumnStyle)
                    {
                        // Style rows are numbered the same way as column rows, using the same sort
                        // column name, from the style table's last row.
                        DataRow[] objArray = objDataTableUserSettingStyle.Select("", stringUSShortingColumn + stringUSShortingOrder);
                        if (objArray.Length > 0)
                        {
                            string value = objArray[objArray.Length - 1][stringUSShortingColumn].ToString();
                            value = value.Replace("C", "");
                            int j;
                            if (int.TryParse(value, out j))
                            {
                                value = (j + 1).ToString("000");
                                objDataTableUserSettingStyle.Columns[stringUSShortingColumn].DefaultValue = "C" + value;
                            }
                            else
                            {
                                objDataTableUserSettingStyle.Columns[stringUSShortingColumn].DefaultValue = "C001";
                            }
                        }
                        else
                        {
                            objDataTableUserSettingStyle.Columns[stringUSShortingColumn].DefaultValue = "C001";
                        }
                        // New style rows also start hidden and flagged for insert.
                        objDataTableUserSettingStyle.Columns["Visibility"].DefaultValue = "N";
                        objDataTableUserSettingStyle.Columns["DML_Indicator"].DefaultValue = "I";
                        objCommonFunctions.InsertNew(objDataTableUserSettingStyle, datagridReportingToolColumnStyle);
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This event fires when the edit button or ctrl+s is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;

            // Success flags start true so a table with nothing to save does not block later steps;
            // the empty-field flags start false and turn true when a mandatory value is missing.
            bool boolRepotingTool = true;
            bool boolReportingToolArgument = true;
            bool boolUserSettingStyle = true;
            bool boolUserSetting = true;
            bool boolUserSettingEMPTY = true;
            bool boolSaveMessage = true;
            bool boolREPORTINGTOOLCOLUMN = false;
            bool boolREPORTINGTOOLARGUMENT = false;
            bool boolREPORTINGTOOLCOLUMNSTYLE = false;
            bool boolUSEREMPTY = false;
            bool boolUSEREMPTYTEMP = false;
            bool boolUSERSTYLEEMPTY = false;

            DataTable objDataTableChanged;
            int intTabIndexSelectedIndex = 0;
            try
            {
                // Kept so the detail tab can be restored after the reload at the end of a
                // successful save.
                intTabIndexSelectedIndex = tabRTItems.SelectedIndex;
                // Runs only outside search mode, with pending changes, and when btnSave can take
                // focus, which first validates the field being edited.
                if (!boolSearch && btnSave.Focus() && boolSave)
                {
                    if (objDataTableReportingTool.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0)
                    {
                        // Checks the mandatory text boxes of the grdUsers form; a blank one shows
                        // a message, takes focus and stops every later step.
                        boolREPORTINGTOOLCOLUMN = EmptyVerification(datagridReportingTool, grdUsers);

                        if (boolSave && !boolREPORTINGTOOLCOLUMN)
                        {
                            // The return value gates the later steps, while the error message
                            // depends on the status string.
                            boolRepotingTool = objReportingTool.Save(objDataTableReportingTool, out stringStatus, out stringResult);
                            if (stringStatus != "SUCCESS")
                            {
                                objCommonFunctions.ShowErrorMessage(stringResult);
                            }
                        }
                    }

                    // Step two: column rows flagged I, U or D are sent only after the report step
                    // succeeded and the form passed its check.
                    if ((boolRepotingTool) && (!boolREPORTINGTOOLCOLUMN) && (objDataTableUserSetting != null) &&
                         (objDataTableUserSetting.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U' OR DML_INDICATOR = 'D'").Length > 0))
                    {
                        boolREPORTINGTOOLCOLUMNSTYLE = objCommonFunctions.EmptyVerification(datagridReportingToolColumn);

                        if (boolSave && !boolREPORTINGTOOLCOLUMNSTYLE)
                        {
                            // A copy is sent so the DisplayName filled in below does not touch the
                            // bound table or fire its RowChanged handler; event handlers do not
                            // travel with a copied DataTable.
                            objDataTableChanged = objDataTableUserSetting.Copy();

                            foreach (DataRow row in objDataTableChanged.Rows)
                            {

                                // Only rows flagged for insert get DisplayName from words; stored
                                // rows keep their own.
                                if (row["DML_INDICATOR"].ToString() == "I")
                                {

                                    row["DisplayName"] = row["words"].ToString();
                                }
                            }
                            // Stored under "REPORTINGTOOLS" with the report ID and the report ID
                            // plus "Level1", the same keys LoadReportingToolColumnList searches
                            // with.
                            boolUserSetting = objUserSetting.SaveR2V1("REPORTINGTOOLS", txtID.Text.Trim(),
                               txtID.Text.Trim() + "Level1", objDataTableChanged, out stringStatus, out stringResult);
                            if (stringStatus != "SUCCESS")
                            {
                                objCommonFunctions.ShowErrorMessage(stringResult);
                            }
                        }
                    }

                    if (boolRepotingTool)
                    {
                        // Step three: arguments are saved only when the report and column steps
                        // passed and some argument row is flagged I, U or D.
                        if ((boolUserSetting) && (!boolREPORTINGTOOLCOLUMN && !boolREPORTINGTOOLCOLUMNSTYLE) && (objDataTableRTA != null) &&
                         (objDataTableRTA != null) && (objDataTableRTA.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U' OR DML_INDICATOR = 'D'").Length > 0))
                        {
                            // The argument tab is selected before its check; if the check fails
                            // the tab stays there, because the remembered tab is restored only on
                            // success.
                            tabRTItems.SelectedIndex = 1;
                            boolREPORTINGTOOLARGUMENT = objCommonFunctions.EmptyVerification(datagridReportingToolArg);
                            if (boolSave && !boolREPORTINGTOOLARGUMENT)
                            {
                                boolReportingToolArgument = objReportingToolArgument.Save(objDataTableRTA, out stringStatus, out stringResult);
                                if (stringStatus != "SUCCESS")
                                {
                                    objCommonFunctions.ShowErrorMessage(stringResult);
                                }
                            }
                        }
                    }

                    if (boolRepotingTool)
                    {
                        if (boolUserSetting)
                        {
                            // Step four: column styles, only after every earlier step passed and
                            // some style row is flagged.
                            if ((boolReportingToolArgument) && (!boolREPORTINGTOOLCOLUMN && !boolREPORTINGTOOLCOLUMNSTYLE && !boolREPORTINGTOOLARGUMENT) && (objDataTableUserSettingStyle != null) &&
                                 (objDataTableUserSettingStyle.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U' OR DML_INDICATOR = 'D'").Length > 0))
                            {
                                boolUSERSTYLEEMPTY = objCommonFunctions.EmptyVerification(datagridReportingToolColumnStyle);
                                if (boolSave && !boolUSERSTYLEEMPTY)
                                {
                                    // Stored under the report ID with a style suffix, next to the
                                    // column settings of the same report.
                                    boolUserSettingStyle = objUserSetting.SaveR2V1("REPORTINGTOOLS", txtID.Text.Trim(),
                                txtID.Text.Trim() + "Style", objDataTableUserSettingStyle, out stringStatus, out stringResult);
                                    if (stringStatus != "SUCCESS")
                                    {
                                        objCommonFunctions.ShowErrorMessage(stringResult);
                                    }
                                }
                            }
                        }
                    }

                    // Every step passed and no mandatory value was missing: report success and
                    // reset the change state.
                    if ((boolRepotingTool) && (boolUserSetting) && (boolReportingToolArgument) && (boolUserSettingStyle) && (boolUserSettingEMPTY) && (boolSaveMessage) &&
                          (!boolREPORTINGTOOLCOLUMN && !boolREPORTINGTOOLCOLUMNSTYLE && !boolREPORTINGTOOLARGUMENT && !boolUSERSTYLEEMPTY && !boolUSEREMPTY && !boolUSEREMPTYTEMP))
                    {
                        objCommonFunctions.ShowWindowMessage(MessageWindowTypes.SaveTransaction);
                        // A saved report can now feed BtnGenerate_Click.
                        btnGenerate.IsEnabled = true;
                        btnGenerate.Opacity = 1;
                        objDataTableReportingTool.RowChanged -= Datatable_RowChanged;
                        foreach (DataRow objDataRow in objDataTableReportingTool.Rows)
                        {
                            if (objDataRow["DML_INDICATOR"].ToString() == "I" || objDataRow["DML_INDICATOR"].ToString() == "U")
                            {
                                objDataRow["DML_INDICATOR"] = "";
                            }
                        }
                        objDataTableReportingTool.AcceptChanges();
                        objDataTableReportingTool.RowChanged += Datatable_RowChanged;

                        // The same clearing runs for the column and argument tables; the style
                        // table is left to its reload below.
                        if (objDataTableUserSetting != null)
                        {
                            objDataTableUserSetting.RowChanged -= Datatable_RowChanged;
                            foreach (DataRow objDataRow in objDataTableUserSetting.Rows)
                            {
                                if (objDataRow["DML_INDICATOR"].ToString() == "I" || objDataRow["DML_INDICATOR"].ToString() == "U")
                                {
                                    objDataRow["DML_INDICATOR"] = "";
                                }
                            }
                            objDataTableUserSetting.AcceptChanges();
                            objDataTableUserSetting.RowChanged += Datatable_RowChanged;
                        }
                        if (objDataTableRTA != null)
                        {
                            objDataTableRTA.RowChanged -= Datatable_RowChanged;
                            foreach (DataRow objDataRow in objDataTableRTA.Rows)
                            {
                                if (objDataRow["DML_INDICATOR"].ToString() == "I" || objDataRow["DML_INDICATOR"].ToString() == "U")
                                {
                                    objDataRow["DML_INDICATOR"] = "";
                                }
                            }
                            objDataTableRTA.AcceptChanges();
                            objDataTableRTA.RowChanged += Datatable_RowChanged;
                        }

                        // All four lists are reloaded from the server so the grids show the stored
                        // state; rows flagged D keep that flag until these reloads replace the
                        // tables.
                        LoadReportingToolList();
                        LoadReportingToolColumnList();
                        LoadReportingToolArgList();
                        LoadReportingToolColumnStyleList();
                        // Cleared only here, so a failure in any step leaves the changes pending,
                        // and SaveConfirmation reads that as a save that did not complete.
                        boolSave = false;
                        tabRTItems.SelectedIndex = intTabIndexSelectedIndex;
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This event fires when the delete button or ctrl+d is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Dispatches to the delete method of the current grid; nothing happens while a
                // search is active.
                if (!boolSearch)
                {
                    if (objDataGridCurrent == datagridReportingTool)
                    {
                        DeleteReportingTool();
                    }
                    else if (objDataGridCurrent == datagridReportingToolColumn)
                    {
                        DeleteReportingToolColumn();
                    }
                    else if (objDataGridCurrent == datagridReportingToolArg)
                    {
                        DeleteReportingToolArguments();
                    }
                    else if (objDataGridCurrent == datagridReportingToolColumnStyle)
                    {
                        DeleteReportingToolColumnStyle();
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This event fires when the search button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            DataRow dataRow;
            string stringExpressionTemp = "";

            try
            {
                if (!boolSearch)
                {
                    // Unsaved changes are settled first. e.Handled serves as a local stop flag:
                    // true from SaveConfirmation (Cancel or an incomplete save) ends the search.
                    if (btnSearch.Focus() && boolSave)
                    {
                        e.Handled = SaveConfirmation();
                    }
                    if (!e.Handled)
                    {
                        // First press: prepare a criteria row in the current grid.
                        if (objDataGridCurrent == datagridReportingTool)
                        {
                            stkpnlUsers.Visibility = Visibility.Visible;
                            tabRT.VerticalAlignment = VerticalAlignment.Stretch;
                            tabRT.Margin = new Thickness(10, 4, 118, 42);
                            tabRT.Height = double.NaN;
                            // From the entry tab the first press only switches to the list tab and
                            // reloads the page; search mode starts when Find is pressed on the
                            // list tab.
                            if (tabRT.SelectedIndex == 0)
                            {
                                tabRT.SelectedIndex = 1;
                                LoadReportingToolList();
                            }
                            else
                            {
                                tabRT.SelectedIndex = 1;
                                // The table is emptied and holds one criteria row for the user to
                                // type into, with audit data filled as for a new row.
                                objDataTableReportingTool.Clear();
                                dataRow = objDataTableReportingTool.NewRow();
                                objCommonFunctions.FillAuditrialInfo(true, dataRow);
                                // delmark is blanked; every column left blank adds nothing to the
                                // filter built on the second press.
                                dataRow["delmark"] = "";
                                objDataTableReportingTool.Rows.Add(dataRow);
                                objDataGridCurrent.SelectedIndex = 0;
                                objDataGridCurrent.UpdateLayout();
                                objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                                // Search mode blocks saving, deleting and tab changes until the
                                // second press.
                                boolSearch = true;
                            }
                        }
                        else if (objDataGridCurrent == datagridReportingToolColumn)
                        {
                            objDataTableUserSetting.Clear();
                            dataRow = objDataTableUserSetting.NewRow();
                            objCommonFunctions.FillAuditrialInfo(true, dataRow);
                            dataRow["delmark"] = "";
                            objDataTableUserSetting.Rows.Add(dataRow);
                            objDataGridCurrent.SelectedIndex = 0;
                            objDataGridCurrent.UpdateLayout();
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                            boolSearch = true;
                        }
                        else if (objDataGridCurrent == datagridReportingToolColumnStyle)
                        {
                            objDataTableUserSettingStyle.Clear();
                            dataRow = objDataTableUserSettingStyle.NewRow();
                            objCommonFunctions.FillAuditrialInfo(true, dataRow);
                            dataRow["delmark"] = "";
                            objDataTableUserSettingStyle.Rows.Add(dataRow);
                            objDataGridCurrent.SelectedIndex = 0;
                            objDataGridCurrent.UpdateLayout();
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                            boolSearch = true;
                        }
                        else if (objDataGridCurrent == datagridReportingToolArg)
                        {
                            objDataTableRTA.Clear();
                            dataRow = objDataTableRTA.NewRow();
                            objCommonFunctions.FillAuditrialInfo(true, dataRow);
                            dataRow["delmark"] = "";
                            objDataTableRTA.Rows.Add(dataRow);
                            objDataGridCurrent.SelectedIndex = 0;
                            objDataGridCurrent.UpdateLayout();
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                            boolSearch = true;
                        }
                    }
                }
                else if (objDataGridCurrent.SelectedItem is DataRowView)
                {
                    // Second press: turn the criteria row into a filter for the grid being
                    // searched.
                    stringExpression = "";
                    stringUSExpression = "";
                    stringRTAExpression = "";
                    if (objDataGridCurrent.SelectedItem == null)
                    {
                        objDataGridCurrent.SelectedIndex = 0;
                    }
                    dataRow = (objDataGridCurrent.SelectedItem as DataRowView).Row;
                    // Each column with a non-empty value gives a LIKE clause on its
                    // SortMemberPath; a value without % gets one appended, quotes are doubled, and
                    // clauses are joined with OR. "R1" in reportId and "Sales" in title give
                    // "reportId Like 'R1%' OR title Like 'Sales%' ".
                    foreach (DataGridColumn dataGridColumn in objDataGridCurrent.Columns)
                    {
                        // Each SortMemberPath must name a column of the row's table; otherwise the
                        // row indexer throws and the search ends in the catch.
                        if (dataRow[dataGridColumn.SortMemberPath].ToString().Trim().Length > 0)
                        {
                            if (!dataRow[dataGridColumn.SortMemberPath].ToString().Trim().Contains("%"))
                            {
                                // The % is written back into the row, so the criteria row shows
                                // the pattern that was searched.
                                dataRow[dataGridColumn.SortMemberPath] = dataRow[dataGridColumn.SortMemberPath] + "%";
                            }
                            stringExpressionTemp += dataGridColumn.SortMemberPath + " Like '" + dataRow[dataGridColumn.SortMemberPath].ToString().Replace("'", "''") + "' OR ";
                        }
                    }
                    if (stringExpressionTemp.Length > 0)
                    {
                        // Cuts the final "OR " and leaves a trailing space after the last clause.
                        stringExpressionTemp = stringExpressionTemp.Remove(stringExpressionTemp.Length - 3);
                    }
                    // The filter goes to the expression of the searched grid; each loader uses it
                    // once and resets it. The master search also returns to the first page.
                    if (objDataGridCurrent == datagridReportingTool)
                    {
                        stringExpression = stringExpressionTemp;
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        LoadReportingToolList();
                        // The criteria row's edits are not real changes, so the unsaved flag is
                        // cleared together with search mode.
                        boolSave = boolSearch = false;
                    }
                    else if (objDataGridCurrent == datagridReportingToolColumn)
                    {
                        stringUSExpression = stringExpressionTemp;
                        LoadReportingToolColumnList();
                        boolSave = boolSearch = false;
                    }
                    else if (objDataGridCurrent == datagridReportingToolColumnStyle)
                    {
                        stringUSStyleExpression = stringExpressionTemp;
                        LoadReportingToolColumnStyleList();
                        boolSave = boolSearch = false;
                    }
                    else if (objDataGridCurrent == datagridReportingToolArg)
                    {
                        stringRTAExpression = stringExpressionTemp;
                        LoadReportingToolArgList();
                        boolSave = boolSearch = false;
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This event fires when the List of values button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnLOV_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the value list for the focused control; true marks the button path, which
                // writes the chosen value into the selected row when the control sits in a grid
                // cell.
                if (objFrameworkElementCurrent != null)
                {
                    ListReferenceLOV(objFrameworkElementCurrent, true);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        private void BtnGenerate_Click(object sender, RoutedEventArgs e)
        {
            GSSecurity obGSSecurity;
            DataTable DT1 = null;
            DataRow DT;
            // Counts generated column rows to build their position codes.
            int ABC = 0;

            try
            {
                // Mouse.OverrideCursor shows the wait cursor over the whole application while the
                // server calls run.
                Mouse.OverrideCursor = Cursors.Wait;
                obGSSecurity = new GSSecurity(objCommonFunctions.StringInfo(this.Tag.ToString()));
                // Output forms "PACKAGE" and "PACKAGE AND TABLE" both start with "PACKAGE", so
                // both rebuild the argument list from the package.
                if (txtOutputform.Text.Trim().StartsWith("PACKAGE"))
                {
                    // Reads appId, reportId, ref_3 and ref_1 of the selected report row; with no
                    // selected row the cast gives null and the call throws into the catch.
                    DT1 = obGSSecurity.LoadArgumentsName(((datagridReportingTool.SelectedItem as DataRowView).Row)["appId"].ToString(), ((datagridReportingTool.SelectedItem as DataRowView).Row)["reportId"].ToString(), ((datagridReportingTool.SelectedItem as DataRowView).Row)["ref_3"].ToString(),((datagridReportingTool.SelectedItem as DataRowView).Row)["ref_1"].ToString(),out stringStatus, out stringResult);
                    if (stringStatus == "SUCCESS")
                    {
                             // Replaces the argument list: rows that came from the server are
                             // flagged D, rows added locally keep their flag, and the table is
                             // saved so the server drops the old arguments before the fetched ones
                             // are merged in.
                             if (objDataTableRTA != null)
                            {
                                 foreach (DataRow row in objDataTableRTA.Rows)
                                {
                                    // Detaching around each write keeps SetDMLIndicator from
                                    // turning the D flag into U.
                                    row.Table.RowChanged -= this.Datatable_RowChanged;
                                     if (row.RowState != DataRowState.Added)
                                     {
                                         row["DML_Indicator"] = "D";
                                     }
                                         Evtaren.UserControls.GsControlUpdated.boolUpdate = true;
                                         boolSave = true;
                                     row.Table.RowChanged += this.Datatable_RowChanged;
                                }
                                 // The local table is cleared only when this save succeeds.
                                 objReportingToolArgument.Save(objDataTableRTA, out stringStatus, out stringResult);
                                 if (stringStatus == "SUCCESS")
                                 {
                                     objDataTableRTA.Clear();
                                 }
                                 else
                                 {
                                     objCommonFunctions.ShowErrorMessage(stringResult);
                                 }
                                 // Defaults for rows created in this table from here on: flagged
                                 // for insert and tied to the report ID in txtID.
                                 objDataTableRTA.Columns["DML_INDICATOR"].DefaultValue = "I";
                                 objDataTableRTA.Columns["reportId"].DefaultValue = txtID.Text.Trim();
                                 // createdOn and modifiedOn accept nulls so merged rows that carry
                                 // no audit dates are accepted.
                                 objDataTableRTA.Columns["createdOn"].AllowDBNull = true;
                                 objDataTableRTA.Columns["modifiedOn"].AllowDBNull = true;
                                 DT1.TableName = objDataTableRTA.TableName;
                                 objDataTableRTA.Merge(DT1);
                            }
                    }
                    else
                    {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                    }
                }

                // A table name means columns come from that table; without one they come from the
                // structure the server generates for the report.
                if (txtTableName.Text.Trim().Length > 0)
                {
                    DT1 = obGSSecurity.GetRepotingToolsColumnNames(((datagridReportingTool.SelectedItem as DataRowView).Row)["appId"].ToString(), ((datagridReportingTool.SelectedItem as DataRowView).Row)["tableName"].ToString(), out stringStatus, out stringResult);
                    if (stringStatus == "SUCCESS")
                    {
                        if (DT1 != null && objDataTableUserSetting != null)
                        {
                            // Same replacement as for arguments: stored rows are flagged D and
                            // deleted through SaveR2V1 under the "Level1" key, and the table is
                            // cleared on success.
                            foreach (DataRow row in objDataTableUserSetting.Rows)
                            {
                                row.Table.RowChanged -= this.Datatable_RowChanged;
                                if (row.RowState != DataRowState.Added)
                                {
                                    row["DML_Indicator"] = "D";
                                }
                                Evtaren.UserControls.GsControlUpdated.boolUpdate = true;
                                boolSave = true;
                                row.Table.RowChanged += this.Datatable_RowChanged;
                            }
                            objUserSetting.SaveR2V1("REPORTINGTOOLS", txtID.Text.Trim(),
                                        txtID.Text.Trim() + "Level1", objDataTableUserSetting, out stringStatus, out stringResult);
                            if (stringStatus == "SUCCESS")
                            {
                                objDataTableUserSetting.Clear();
                            }
                            else
                            {
                                objCommonFunctions.ShowErrorMessage(stringResult);
                            }
                            // Fetched rows need a words column, filled from ColumnName, so each
                            // generated row has a display word that the save later copies into
                            // DisplayName.
                            if (!(DT1.Columns.Contains("words")))
                            {
                                DT1.Columns.Add("words");
                            }

                            foreach (DataRow row in DT1.Rows)
                            {
                                row["words"] = row["ColumnName"].ToString();
                            }
                            // FieldSource and Visibility are added when absent; new rows default
                            // to hidden ("N") and flagged for insert.
                            if (!(objDataTableUserSetting.Columns.Contains("FieldSource")))
                            {
                                objDataTableUserSetting.Columns.Add("FieldSource");
                            }

                            objDataTableUserSetting.Columns["DML_INDICATOR"].DefaultValue = "I";
                            // Name becomes a computed column: a row whose ColumnName is "AMOUNT"
                            // reads "L1_AMOUNT".
                            objDataTableUserSetting.Columns["Name"].Expression = "'L1_'+ColumnName" ;
                            if (!(objDataTableUserSetting.Columns.Contains("Visibility")))
                            {
                                objDataTableUserSetting.Columns.Add("Visibility");
                            }
                           
                            objDataTableUserSetting.Columns["Visibility"].DefaultValue = "N";
                            // The merge keeps local changes and drops any column of DT1 that the
                            // setting table lacks.
                            objDataTableUserSetting.Merge(DT1,true, MissingSchemaAction.Ignore);

                            // The merged rows are unsaved, so the save prompt and BtnEdit_Click
                            // pick them up.
                            boolSave = true;
                        }
                    }
                    else
                    {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                    }
                }
                else
                {
                    // Report IDs beginning with "D" use GenerateDocumentReportStructure, all
                    // others GenerateBIReportStructure.
                    if (txtID.Text.Trim().StartsWith("D"))
                    {
                        // DT1 is passed in as it stands: null, or the argument table fetched above
                        // when the output form starts with "PACKAGE". The package argument joins
                        // ref_3 and ref_1 with a dot, so "A" and "B" give "A.B".
                        DT1 = obGSSecurity.GenerateDocumentReportStructure(DT1, ((datagridReportingTool.SelectedItem as DataRowView).Row)["appId"].ToString(), ((datagridReportingTool.SelectedItem as DataRowView).Row)["reportId"].ToString(), ((datagridReportingTool.SelectedItem as DataRowView).Row)["ref_3"].ToString() + "." + ((datagridReportingTool.SelectedItem as DataRowView).Row)["ref_1"].ToString(), out stringStatus, out stringResult);
                    }
                    else
                    {
                        DT1 = obGSSecurity.GenerateBIReportStructure(DT1, ((datagridReportingTool.SelectedItem as DataRowView).Row)["appId"].ToString(), ((datagridReportingTool.SelectedItem as DataRowView).Row)["reportId"].ToString(), ((datagridReportingTool.SelectedItem as DataRowView).Row)["ref_3"].ToString() + "." + ((datagridReportingTool.SelectedItem as DataRowView).Row)["ref_1"].ToString(), out stringStatus, out stringResult);
                    }
                    if (stringStatus == "SUCCESS")
                    {
                        if (DT1 != null && objDataTableUserSetting != null)
                        {
                            // Same delete-then-clear of the existing column rows as in the table
                            // branch.
                            foreach (DataRow row in objDataTableUserSetting.Rows)
                            {
                                row.Table.RowChanged -= this.Datatable_RowChanged;
                                if (row.RowState != DataRowState.Added)
                                {
                                    row["DML_Indicator"] = "D";
                                }
                                Evtaren.UserControls.GsControlUpdated.boolUpdate = true;
                                boolSave = true;
                                row.Table.RowChanged += this.Datatable_RowChanged;
                            }
                            objUserSetting.SaveR2V1("REPORTINGTOOLS", txtID.Text.Trim(),
                                        txtID.Text.Trim() + "Level1", objDataTableUserSetting, out stringStatus, out stringResult);
                            if (stringStatus == "SUCCESS")
                            {
                                objDataTableUserSetting.Clear();
                            }
                            else
                            {
                                objCommonFunctions.ShowErrorMessage(stringResult);
                            }
                            if (!(objDataTableUserSetting.Columns.Contains("FieldSource")))
                            {
                                objDataTableUserSetting.Columns.Add("FieldSource");
                            }

                            objDataTableUserSetting.Columns["DML_INDICATOR"].DefaultValue = "I";
                            objDataTableUserSetting.Columns["Name"].Expression = "'L1_'+ColumnName";
                            objDataTableUserSetting.Columns["DML_INDICATOR"].DefaultValue = "I";

                            if (!(objDataTableUserSetting.Columns.Contains("Visibility")))
                            {
                                objDataTableUserSetting.Columns.Add("Visibility");
                            }
                           
                            objDataTableUserSetting.Columns["Visibility"].DefaultValue = "N";
                            // Each column of the returned table's schema, not its rows, becomes
                            // one column setting row; BE_ID is skipped.
                            if (DT1 != null)
                            {
                                foreach (DataColumn column in DT1.Columns)
                                {
                                    if (column.ColumnName.ToString() != "BE_ID")
                                    {
                                        DT = objDataTableUserSetting.NewRow();
                                        DT["ColumnName"] = column.ColumnName;
                                        if (objDataTableUserSetting.Columns.Contains("words"))
                                        {
                                            DT["words"] = column.ColumnName;
                                        }
                                        // Every generated row gets width "100" and FieldType
                                        // "MANDATORY".
                                        DT["ColumnWidth"] = "100";
                                        DT["FieldType"] = "MANDATORY";
                                        // CLR type names map to STRING, DATE and DECIMAL; a column
                                        // of any other type leaves dataType unset.
                                        if (column.DataType.ToString().ToUpper() == "SYSTEM.STRING")
                                        {
                                            DT["dataType"] = "STRING";
                                        }
                                        else if (column.DataType.ToString().ToUpper() == "SYSTEM.DATETIME")
                                        {
                                            DT["dataType"] = "DATE";
                                        }
                                        else if (column.DataType.ToString().ToUpper() == "SYSTEM.DECIMAL")
                                        {
                                            DT["dataType"] = "DECIMAL";
                                        }
                                        // Position codes count from C000 and skip BE_ID: ABC 0
                                        // gives "C000", 9 gives "C009", 10 gives "C010", 100 gives
                                        // "C0100". The length test reads ABC before either branch
                                        // increments it.
                                        DT["ListViewPosition"] = "C" + ((ABC.ToString().Length != 1) ? "0" + (ABC++).ToString() : "00" + (ABC++).ToString());
                                        objDataTableUserSetting.Rows.Add(DT);
                                        boolSave = true;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                    }
                }
            }
            catch (Exception obError)
            {
                objCommonFunctions.ShowException(obError);
                obError = null;
            }
            finally
            {
                Mouse.OverrideCursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// This event fires when the next button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Focusing the clicked button validates the edited field; with pending changes
                // SaveConfirmation decides whether paging goes on.
                if ((sender as FrameworkElement).Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                // Acts only for btnNext and only while the window end is below the total plus one
                // page: with a page of 20 and 45 rows, rows 1 to 20 move to 21 to 40. PageSettings
                // disables the button on the last page.
                if (!e.Handled && sender == btnNext && intTotalRecord + intMaxRow > intRecordTo)
                {
                    intRecordFrom = intRecordFrom + intMaxRow;
                    intRecordTo = intRecordTo + intMaxRow;
                    LoadReportingToolList();
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This event fires when the previous button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if ((sender as FrameworkElement).Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                // Steps back one page unless already at row 1; rows 41 to 60 become 21 to 40.
                if (!e.Handled && sender == btnPrevious && intRecordFrom > 1)
                {
                    intRecordFrom = intRecordFrom - intMaxRow;
                    intRecordTo = intRecordTo - intMaxRow;
                    LoadReportingToolList();
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This event fires when the first button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnFirst_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if ((sender as FrameworkElement).Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled && sender == btnFirst)
                {
                    // Returns to rows 1 through the page size.
                    intRecordFrom = 1;
                    intRecordTo = intMaxRow;
                    LoadReportingToolList();
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This event fires when the last button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnLast_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if ((sender as FrameworkElement).Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled && sender == btnLast)
                {
                    // Last page. With a page of 20, 40 rows fall on a page boundary and give rows
                    // 21 to 40; 45 rows give 41 to 60, the window end running past the total.
                    if (intTotalRecord % intMaxRow == 0)
                    {
                        intRecordFrom = (((intTotalRecord / intMaxRow) * intMaxRow) - (intMaxRow - 1));
                        intRecordTo = ((intTotalRecord / intMaxRow) * intMaxRow);
                    }
                    else
                    {
                        intRecordFrom = ((intTotalRecord / intMaxRow) * intMaxRow) + 1;
                        intRecordTo = ((intTotalRecord / intMaxRow) + 1) * intMaxRow;
                    }
                    LoadReportingToolList();
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This event fires when the close button or alt+c is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Close raises WindowSecurity_Closing, which can still cancel it for validation or
                // unsaved changes.
                this.Close();
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This event fires when the Audit button or F2 is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAuditTrial_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Opens the audit dialog for the selected row of the current grid, only when that
                // row is a DataRowView and ShowSingleWindow("ShortCutKeys1") returns false.
                if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1") && objDataGridCurrent.SelectedItem is DataRowView)
                {
                    new Audit() { _objDataRowView = objDataGridCurrent.SelectedItem as DataRowView,
                    Owner = this, Topmost = true
                    }.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This event fires when the Down key(ctrl+down) is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnNextRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // btnHome.Focus() takes focus from the edited field to run its validation; if that
                // keeps focus the selection does not move.
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Moves one row down; with no selection nothing happens, and on the last
                        // row an information message is shown instead.
                        if (objDataGridCurrent.SelectedIndex != -1 && objDataGridCurrent.SelectedIndex != objDataGridCurrent.Items.Count - 1)
                        {
                            objDataGridCurrent.SelectedIndex = objDataGridCurrent.SelectedIndex + 1;
                            objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem);
                            // Focus goes back into the newly selected row, passing the previously
                            // focused control.
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                        }
                        else if (objDataGridCurrent.SelectedIndex == objDataGridCurrent.Items.Count - 1)
                        {
                            objCommonFunctions.ShowInformationMessage("You are in last record");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// This event fires when the up key(ctrl+up) is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnPreviousRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Moves one row up; with no selection nothing happens, and on the first
                        // row a message is shown.
                        if (objDataGridCurrent.SelectedIndex != -1 && objDataGridCurrent.SelectedIndex != 0)
                        {
                            objDataGridCurrent.SelectedIndex = objDataGridCurrent.SelectedIndex - 1;
                            objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem);
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                        }
                        else if (objDataGridCurrent.SelectedIndex == 0)
                        {
                            objCommonFunctions.ShowInformationMessage("You are in first record.");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// This event fires when the first record(ctrl+home) is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnFirstRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Selects the first row unless it is already selected.
                        if (objDataGridCurrent.SelectedIndex != 0)
                        {
                            objDataGridCurrent.SelectedIndex = 0;
                            objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem);
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                        }
                        else if (objDataGridCurrent.SelectedIndex == 0)
                        {
                            objCommonFunctions.ShowInformationMessage("You are in first record.");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// This event fires when the last record(ctrl+end) is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnLastRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Selects the last row unless it is already selected.
                        if (objDataGridCurrent.SelectedIndex != objDataGridCurrent.Items.Count - 1)
                        {
                            objDataGridCurrent.SelectedIndex = objDataGridCurrent.Items.Count - 1;
                            objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem);
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                        }
                        else if (objDataGridCurrent.SelectedIndex == objDataGridCurrent.Items.Count - 1)
                        {
                            objCommonFunctions.ShowInformationMessage("You are in last record");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        private void Grid_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Focus reaching this handler makes the master grid current, so new, delete and
                // find act on report rows.
                objDataGridCurrent = datagridReportingTool;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This event fires when DataGrid got focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // After a double-click value list from a cell, focus returns to the cell named by
                // the current text box's Tag, and the flag is reset so this happens once. The
                // current element must be a GsTextBox here.
                if (boolMouseDoubleTemp)
                {
                    boolMouseDoubleTemp = false;
                    objCommonFunctions.DataGridControlFocus(objDataGridCurrent, (objFrameworkElementCurrent as Evtaren.UserControls.GsTextBox).Tag.ToString());
                    e.Handled = true;
                }
                else
                {
                    // Otherwise the grid getting focus becomes current, a focused cell enters edit
                    // mode, and the current text box's content is selected.
                    objDataGridCurrent = sender as DataGrid;
                    if (e.OriginalSource is DataGridCell)
                    {
                        (sender as DataGrid).BeginEdit();
                    }
                    if (objFrameworkElementCurrent is Evtaren.UserControls.GsTextBox)
                    {
                        (objFrameworkElementCurrent as Evtaren.UserControls.GsTextBox).SelectAll();
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This event fires when the datagrid cell edit ending
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            DataRow objDataRow = null;
            try
            {
                if ((sender as DataGrid).SelectedItem != null && (sender as DataGrid).SelectedItem is DataRowView)
                {
                    // Read before EndEdit commits the row edit; the row is flagged only if it
                    // really changed and a control reported an edit. CheckBoxHeader_Click also
                    // calls this handler with null args, which it never reads.
                    bool boolUpdate = Evtaren.UserControls.GsControlUpdated.boolUpdate;
                    objDataRow = ((DataRowView)(sender as DataGrid).SelectedItem).Row;
                    DataRowState objDataRowState = objDataRow.RowState;
                    objDataRow.EndEdit();
                    if (objDataRow.RowState != DataRowState.Unchanged && boolUpdate)
                    {
                        Evtaren.UserControls.GsControlUpdated.boolUpdate = true;
                        // Flags the row and refreshes the grid so the new indicator shows.
                        SetDMLIndicator(objDataRow);
                        objDataGridCurrent.UpdateLayout();
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                objDataRow = null;
            }
        }

        /// <summary>
        /// This event fires when the data grid sorting
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // btnSave.Focus() validates the edited field first; with pending changes
                // SaveConfirmation can stop the sort.
                if (btnSave.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }

                if (!e.Handled)
                {
                    // The grid's own sort is cleared and cancelled; sorting is done by the server
                    // query instead, so the master list is sorted across all pages, not just the
                    // one shown.
                    objDataGridCurrent.Items.SortDescriptions.Clear();
                    e.Handled = true;
                    if (sender == datagridReportingTool)
                    {
                        // Clicking the sort column again flips ASC and DESC; another column sorts
                        // ascending and, for the master grid, restarts at the first page.
                        if (e.Column.SortMemberPath == stringShortingColumn)
                        {
                            if (stringShortingOrder == " ASC")
                            {
                                stringShortingOrder = " DESC";
                            }
                            else
                            {
                                stringShortingOrder = " ASC";
                            }
                            LoadReportingToolList();
                        }
                        else
                        {
                            stringShortingColumn = e.Column.SortMemberPath.ToString();
                            stringShortingOrder = " ASC";
                            intRecordFrom = 1;
                            intRecordTo = intMaxRow;
                            LoadReportingToolList();
                        }
                    }
                    else if (sender == datagridReportingToolColumn)
                    {
                        // Detail grids follow the same toggle rule but load all their rows, so no
                        // page is reset.
                        if (e.Column.SortMemberPath == stringUSShortingColumn)
                        {
                            if (stringUSShortingOrder == " ASC")
                            {
                                stringUSShortingOrder = " DESC";
                            }
                            else
                            {
                                stringUSShortingOrder = " ASC";
                            }
                            LoadReportingToolColumnList();
                        }
                        else
                        {
                            stringUSShortingColumn = e.Column.SortMemberPath.ToString();
                            stringUSShortingOrder = " ASC";
                            LoadReportingToolColumnList();
                        }
                    }
                    else if (sender == datagridReportingToolColumnStyle)
                    {
                        if (e.Column.SortMemberPath == stringUSStyleShortingColumn)
                        {
                            if (stringUSStyleShortingOrder == " ASC")
                            {
                                stringUSStyleShortingOrder = " DESC";
                            }
                            else
                            {
                                stringUSStyleShortingOrder = " ASC";
                            }
                            LoadReportingToolColumnStyleList();
                        }
                        else
                        {
                            stringUSStyleShortingColumn = e.Column.SortMemberPath.ToString();
                            stringUSStyleShortingOrder = " ASC";
                            LoadReportingToolColumnStyleList();
                        }
                    }
                    else if (sender == datagridReportingToolArg)
                    {
                        if (e.Column.SortMemberPath == stringRTAShortingColumn)
                        {
                            if (stringRTAShortingOrder == " ASC")
                            {
                                stringRTAShortingOrder = " DESC";
                            }
                            else
                            {
                                stringRTAShortingOrder = " ASC";
                            }
                            LoadReportingToolArgList();
                        }
                        else
                        {
                            stringRTAShortingColumn = e.Column.SortMemberPath.ToString();
                            stringRTAShortingOrder = " ASC";
                            LoadReportingToolArgList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This event fires when the user preview(mouse down) datagrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Evtaren.UserControls.GsTextBox objGsTextBoldCurrent = null;
            try
            {
                // TextBoxView is an internal WPF type, so it is matched by full name; clicks
                // inside a text box's text area skip this check, and other clicks validate the
                // focused control before the selection can change.
                if (objFrameworkElementCurrent != null && (e.OriginalSource).GetType().FullName != "System.Windows.Controls.TextBoxView")
                {
                    if (objFrameworkElementCurrent is Evtaren.UserControls.GsTextBox)
                    {
                        objGsTextBoldCurrent = objFrameworkElementCurrent as Evtaren.UserControls.GsTextBox;
                    }
                    objValidationManager = new GSValidationManager.ValidationManager();
                    // An invalid value takes focus back and swallows the click.
                    if (!(objValidationManager.Validator(objFrameworkElementCurrent)))
                    {
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }
                    // Then the server-side checks of ValidateValues run.
                    if (!e.Handled && objGsTextBoldCurrent != null)
                    {
                        e.Handled = ValidateValues(objGsTextBoldCurrent);
                    }
                    // A click on the master grid while a detail grid is current and some column or
                    // argument row is flagged U asks to save first.
                    if (!e.Handled && e.Source == datagridReportingTool)
                    {
                        if (!e.Handled)
                        {
                            if (boolSave && ((Object)objDataGridCurrent == (Object)datagridReportingToolColumn || (Object)objDataGridCurrent == (Object)datagridReportingToolArg))
                            {
                                if ((objDataTableUserSetting != null && objDataTableUserSetting.Select("DML_INDICATOR = 'U'").Length > 0) ||
                                        (objDataTableRTA != null && objDataTableRTA.Select("DML_INDICATOR = 'U'").Length > 0))
                                {
                                    e.Handled = SaveConfirmation();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                objGsTextBoldCurrent = null;
            }
        }

        /// <summary>
        /// This event fires when the Up/Down key is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Up and Down move the selection by code after the same validation as a mouse
                // click; the index guard keeps Up from leaving the first row.
                if (e.Key == Key.Up && (sender as DataGrid).SelectedIndex > 0)
                {
                    bool boolUpdate = Evtaren.UserControls.GsControlUpdated.boolUpdate;
                    ValidatePreviewKeyDown(e);
                    if (!e.Handled)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex - 1;
                        objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                    }
                    // Moving on the master grid while a detail grid is current and column or
                    // argument rows are flagged U asks to save first, as a mouse click does.
                    if (!e.Handled && e.Source == datagridReportingTool && boolSave && ((Object)objDataGridCurrent == (Object)datagridReportingToolColumn || (Object)objDataGridCurrent == (Object)datagridReportingToolArg))
                    {
                        if ((objDataTableUserSetting.Select("DML_INDICATOR = 'U'").Length > 0) || (objDataTableRTA.Select("DML_INDICATOR = 'U'").Length > 0))
                        {
                            e.Handled = SaveConfirmation();
                        }
                    }
                }
                else if (e.Key == Key.Down && ((sender as DataGrid).SelectedIndex <= (sender as DataGrid).Items.Count))
                {
                    // Down runs the same validation and moves the selection one row further on.
                    bool boolUpdate = Evtaren.UserControls.GsControlUpdated.boolUpdate;
                    ValidatePreviewKeyDown(e);
                    if (!e.Handled)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex + 1;
                        objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                    }
                    if (!e.Handled && e.Source == datagridReportingTool && boolSave)
                    {
                        if ((Object)objDataGridCurrent == (Object)datagridReportingToolColumn || (Object)objDataGridCurrent == (Object)datagridReportingToolArg)
                        {
                            if ((objDataTableUserSetting.Select("DML_INDICATOR = 'U'").Length > 0) || (objDataTableRTA.Select("DML_INDICATOR = 'U'").Length > 0))
                            {
                                e.Handled = SaveConfirmation();
                            }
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

        private void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void DatagridUser_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// This event fires when the textbox got focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Text boxes with GsDBConnection false publish their trimmed text in the static
                // CommonFunctions.stringID and select their content.
                if (sender is Evtaren.UserControls.GsTextBox && !((sender as Evtaren.UserControls.GsTextBox).GsDBConnection))
                {
                    CommonFunctions.stringID = (sender as Evtaren.UserControls.GsTextBox).Text.Trim();
                    (sender as Evtaren.UserControls.GsTextBox).SelectAll();
                }
                // Every focused control becomes the current element checked by grid clicks, arrow
                // keys and closing.
                objFrameworkElementCurrent = (FrameworkElement)sender;
                // The application and report ID fields remember their non-empty value for
                // TxtApplicationID_LostFocus and enable the value list button.
                if (sender == txtApplicationID)
                {
                    if (txtApplicationID.Text.Trim().Length > 0)
                    {
                        stringGroupTemp = txtApplicationID.Text.Trim();
                    }
                    btnLOV.IsEnabled = true;
                    imgLOV.Visibility = Visibility.Visible;
                }
                else if (sender == txtID)
                {
                    if (txtID.Text.Trim().Length > 0)
                    {
                        stringGroupTemp = txtID.Text.Trim();
                    }
                    btnLOV.IsEnabled = true;
                    imgLOV.Visibility = Visibility.Visible;
                }
                else if (sender is Evtaren.UserControls.GsTextBox && (sender as Evtaren.UserControls.GsTextBox).Tag != null)
                {
                    // Other text boxes enable the value list button only when tagged tableName or
                    // type.
                    if ((sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "tableName"
                        || (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "type")
                    {
                        btnLOV.IsEnabled = true;
                        imgLOV.Visibility = Visibility.Visible;
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This event preview(lost focus) fires when the keyboard focus of a UIElement changes (defined by WPF as the 
        /// LostKeyboardFocus event).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // The control losing focus is validated first; failing marks the event handled,
                // which keeps focus in it and makes the Focus() calls elsewhere return false.
                objValidationManager = new GSValidationManager.ValidationManager();
                if (sender is Evtaren.UserControls.GsTextBox && !(objValidationManager.Validator((Evtaren.UserControls.GsTextBox)e.OldFocus)))
                {
                    ((Evtaren.UserControls.GsTextBox)e.OldFocus).SelectAll();
                    e.Handled = true;
                }
                else if (sender is Evtaren.UserControls.GsDatePicker && !(objValidationManager.Validator(sender as Evtaren.UserControls.GsDatePicker)))
                {
                    e.Handled = true;
                }
                if (sender is Evtaren.UserControls.GsTextBox && !e.Handled)
                {
                    // Server checks run unless focus is going to the Delete button while the
                    // selected row is newly added, so an unfinished new row can still be deleted.
                    if (!((e.NewFocus is Button && e.NewFocus as Button == btnDelete) && (objDataGridCurrent.SelectedItem is DataRowView && (objDataGridCurrent.SelectedItem as DataRowView).Row.RowState == DataRowState.Added)))
                    {
                        e.Handled = ValidateValues(sender as Evtaren.UserControls.GsTextBox);
                    }
                }
                // Leaving a field tagged type, tableName, ref_1, ref_2 or ref_3 hides the value
                // list button, unless focus is moving to that button.
                if (!e.Handled && sender is Evtaren.UserControls.GsTextBox)
                {
                    if ((sender as Evtaren.UserControls.GsTextBox).Tag != null)
                    {
                        if ((sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "type"
                            || (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "tableName"
                            || (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "ref_1"
                             || (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "ref_2"
                            || (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "ref_3")
                        {
                            if (!(e.NewFocus is Button && e.NewFocus as Button == btnLOV))
                            {
                                btnLOV.IsEnabled = false;
                                imgLOV.Visibility = Visibility.Hidden;
                            }
                          
                        }

                    }

                }



            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This event fires when the mouse double click on textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                ListReferenceLOV(sender, false);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                // Text boxes whose parent is not a Grid sit in grid cells, and the flag makes the
                // next DataGrid_GotFocus refocus that cell; the form fields sit directly in a
                // Grid.
                if (!((sender as FrameworkElement).Parent is Grid))
                {
                    boolMouseDoubleTemp = true;
                }
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This event fires when the user press enter in page count
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtPageNo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Enter jumps to a page. Pages run from 1 to total / size + 1: with a page of 20
                // and 45 rows, 1 to 3, and page 3 is rows 41 to 60. Non-integers and out-of-range
                // numbers get a message.
                if (e.Key == Key.Return && sender == txtPageNo)
                {
                    int intPageNo;
                    if (int.TryParse(txtPageNo.Text.Trim(), out intPageNo))
                    {
                        if (intPageNo >= 1 && intPageNo <= (intTotalRecord / intMaxRow) + 1)
                        {
                            intRecordFrom = ((intPageNo - 1) * intMaxRow) + 1;
                            intRecordTo = intRecordFrom + (intMaxRow - 1);
                            LoadReportingToolList();
                        }
                        else
                        {
                            MessageBox.Show("Invalid Window number");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Invalid Integer format");
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This event fires when textbox text changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // While changes are pending, any text change in a box wired to this handler asks
                // to save first.
                if (boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// This event fires when the mouse double click on textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtComponentID_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Opens the value list unless another handler already handled the double-click.
                if (!e.Handled)
                {
                    ListReferenceLOV(sender, false);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This event fires when the mouse double click on textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtApplicationID_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Same value list path as the component ID field, for the application ID.
                if (!e.Handled)
                {
                    ListReferenceLOV(sender, false);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This event fires when lost focus of textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtApplicationID_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // A changed application ID sends the master list back to the first page and drops
                // any pending filter.
                if (stringGroupTemp != txtApplicationID.Text.Trim())
                {
                    intRecordFrom = 1;
                    intRecordTo = intMaxRow;
                    stringExpression = "";
                }
                // Clearing the field also clears its description and the remembered value.
                if (txtApplicationID.Text.Trim().Length == 0)
                {
                    txtApplicationID.GsDescription = "";
                    stringGroupTemp = "";
                }

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }
        private void TxtOutputform_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The output form decides which of the table, package and function fields are
                // mandatory, which EmptyVerification enforces on save. Non-empty values other than
                // the three handled below leave the fields as they were.
                if (txtOutputform.Text.Trim().Length > 0)
                {
                    
                    // "PACKAGE AND TABLE": all three fields are mandatory, editable and in the tab
                    // order.
                    if (txtOutputform.Text.Trim() == "PACKAGE AND TABLE")
                    {
                        txtTableName.GsFieldType = Evtaren.UserControls.GsTextBox._FieldType.MANDATORY;
                        txtFunctionName.GsFieldType = Evtaren.UserControls.GsTextBox._FieldType.MANDATORY;
                        txtPackageName.GsFieldType = Evtaren.UserControls.GsTextBox._FieldType.MANDATORY;

                        txtTableName.GsProductedField = false;
                        txtFunctionName.GsProductedField = false;
                        txtPackageName.GsProductedField = false;




                        txtTableName.Background = this.FindResource("appManTextbox") as Brush;
                        txtFunctionName.Background = this.FindResource("appManTextbox") as Brush;
                        txtPackageName.Background = this.FindResource("appManTextbox") as Brush;
        

                        txtTableName.IsTabStop = true;
                        txtFunctionName.IsTabStop = true;
                        txtPackageName.IsTabStop = true;

                    }
                    else if (txtOutputform.Text.Trim() == "TABLE")
                    {

                        // "TABLE": only the table field is mandatory; the package and function
                        // fields are protected and out of the tab order.
                        txtTableName.GsFieldType = Evtaren.UserControls.GsTextBox._FieldType.MANDATORY;
                        txtFunctionName.GsFieldType = Evtaren.UserControls.GsTextBox._FieldType.PROTECTED;
                        txtPackageName.GsFieldType = Evtaren.UserControls.GsTextBox._FieldType.PROTECTED;

                        txtTableName.GsProductedField = false;
                        txtFunctionName.GsProductedField = true;
                        txtPackageName.GsProductedField = true;



                        txtTableName.Background = this.FindResource("appManTextbox") as Brush;
                        txtFunctionName.Background = this.FindResource("appRoTextbox") as Brush;
                        txtPackageName.Background = this.FindResource("appRoTextbox") as Brush;


                        txtTableName.IsTabStop = true;
                        txtFunctionName.IsTabStop = false;
                        txtPackageName.IsTabStop = false;
                        // The selected row's ref_1 and ref_3 are blanked; these writes pass
                        // through Datatable_RowChanged while it is attached.
                        if (datagridReportingTool.SelectedItem is DataRowView)
                        {
                            ((datagridReportingTool.SelectedItem as DataRowView).Row)["ref_1"] = "";

                            ((datagridReportingTool.SelectedItem as DataRowView).Row)["ref_3"] = "";

                           
                        }
                   

                    }
                    else if (txtOutputform.Text.Trim() == "PACKAGE")
                    {
                        // "PACKAGE": the package and function fields are mandatory, the table
                        // field protected, and the selected row's tableName is blanked.
                        txtTableName.GsFieldType = Evtaren.UserControls.GsTextBox._FieldType.PROTECTED;
                        txtFunctionName.GsFieldType = Evtaren.UserControls.GsTextBox._FieldType.MANDATORY;
                        txtPackageName.GsFieldType = Evtaren.UserControls.GsTextBox._FieldType.MANDATORY;

                        txtTableName.GsProductedField = true;
                        txtFunctionName.GsProductedField = false;
                        txtPackageName.GsProductedField = false;


                        txtTableName.Background = this.FindResource("appRoTextbox") as Brush;
                        txtFunctionName.Background = this.FindResource("appManTextbox") as Brush;
                        txtPackageName.Background = this.FindResource("appManTextbox") as Brush;

                        txtTableName.IsTabStop = false;
                        txtFunctionName.IsTabStop = true;
                        txtPackageName.IsTabStop = true;

                        if (datagridReportingTool.SelectedItem is DataRowView)
                        {
                            ((datagridReportingTool.SelectedItem as DataRowView).Row)["tableName"] = "";

                        }
                    
                    }

                }
                else
                {
                    // No output form: all three fields are protected and out of the tab order.
                    txtTableName.GsFieldType = Evtaren.UserControls.GsTextBox._FieldType.PROTECTED;
                    txtFunctionName.GsFieldType = Evtaren.UserControls.GsTextBox._FieldType.PROTECTED;
                    txtPackageName.GsFieldType = Evtaren.UserControls.GsTextBox._FieldType.PROTECTED;

                    txtTableName.GsProductedField = true;
                    txtFunctionName.GsProductedField = true;
                    txtPackageName.GsProductedField = true;

                    txtTableName.Background = this.FindResource("appRoTextbox") as Brush;
                    txtFunctionName.Background = this.FindResource("appRoTextbox") as Brush;
                    txtPackageName.Background = this.FindResource("appRoTextbox") as Brush;

                    txtTableName.IsTabStop = false;
                    txtFunctionName.IsTabStop = false;
                    txtPackageName.IsTabStop = false;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        #region Checkbox

        private void CheckBoxHeader_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Primitives.DataGridColumnHeader objDataGridColumnHeader;
            System.Windows.Controls.CheckBox objCheckBox;
            DataTable objTableCurrent;
            try
            {
                this.Cursor = Cursors.Wait;
                // Commits any pending cell edit before the bulk change.
                if (objDataGridCurrent != null)
                {
                    DataGrid_CellEditEnding(objDataGridCurrent, null);
                }
                objCheckBox = sender as System.Windows.Controls.CheckBox;
                // The header's column gives the table column to set in every row.
                objDataGridColumnHeader = objCommonFunctions.FindVisualParent<System.Windows.Controls.Primitives.DataGridColumnHeader>(sender as UIElement);
                if (objDataGridColumnHeader != null)
                {
                    string stringSortMemberPath = objDataGridColumnHeader.Column.SortMemberPath;
                    // Nothing changes unless the current grid has a selected row, whose table is
                    // then updated row by row.
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        objTableCurrent = (objDataGridCurrent.SelectedItem as DataRowView).Row.Table;
                        foreach (DataRow objDataRow in objTableCurrent.Rows)
                        {
                            // boolUpdate is raised for each row so SetDMLIndicator flags it.
                            // Checked writes ENABLED on the master grid and Y elsewhere, unchecked
                            // DISABLED or N; an indeterminate box writes nothing but still calls
                            // SetDMLIndicator.
                            Evtaren.UserControls.GsControlUpdated.boolUpdate = true;
                            if (objCheckBox.IsChecked == true)
                            {
                                objDataRow[stringSortMemberPath] = objDataGridCurrent == datagridReportingTool ? "ENABLED" : "Y";
                            }
                            else if (objCheckBox.IsChecked == false)
                            {
                                objDataRow[stringSortMemberPath] = objDataGridCurrent == datagridReportingTool ? "DISABLED" : "N";
                            }
                            SetDMLIndicator(objDataRow);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                objDataGridColumnHeader = null;
                objCheckBox = null;
                objTableCurrent = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void HeaderCheckBox1_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only the first Loaded event binds the field, so later header reloads do not
                // replace it. The box starts checked only when every row of a non-empty report
                // table has delmark 'N'.
                if (objCheckBoxRTHeader == null)
                {
                    objCheckBoxRTHeader = sender as System.Windows.Controls.CheckBox;
                    if (objDataTableReportingTool != null && objDataTableReportingTool.Rows.Count > 0 &&
                        objDataTableReportingTool.Rows.Count == objDataTableReportingTool.Select("delmark = 'N'").Length)
                    {
                        objCheckBoxRTHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxRTHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }
        private void HeaderCheckBox2_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Starts checked only when every column row of a non-empty table has Visibility
                // 'Y'.
                if (objCheckBoxUSHeader == null)
                {
                    objCheckBoxUSHeader = sender as System.Windows.Controls.CheckBox;
                    if (objDataTableUserSetting != null && objDataTableUserSetting.Rows.Count > 0 &&
                        objDataTableUserSetting.Rows.Count == objDataTableUserSetting.Select("Visibility = 'Y'").Length)
                    {
                        objCheckBoxUSHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxUSHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }
 
        private void HeaderCheckBox3_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Starts checked only when every argument row of a non-empty table has Visibility
                // 'Y'.
                if (objCheckBoxRTAHeader == null)
                {
                    objCheckBoxRTAHeader = sender as System.Windows.Controls.CheckBox;
                    if (objDataTableRTA != null && objDataTableRTA.Rows.Count > 0 &&
                        objDataTableRTA.Rows.Count == objDataTableRTA.Select("Visibility = 'Y'").Length)
                    {
                        objCheckBoxRTAHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxRTAHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Focusing btnSave and then the check box forces the focused field to validate
                // before the rows are counted.
                btnSave.Focus();
                (sender as System.Windows.Controls.CheckBox).Focus();
                int intCheckCount;
                // Keeps the header in step: checking a row whose table then has every row marked
                // (delmark 'Y' on the master grid, Visibility 'Y' elsewhere) checks the header,
                // and unchecking any row clears it. With 5 rows the header checks only when all 5
                // are marked.
                if (objDataGridCurrent == datagridReportingTool)
                {
                    intCheckCount = (datagridReportingTool.SelectedItem as DataRowView).Row.Table.Select("delmark = 'Y'").Length;
                    if ((sender as System.Windows.Controls.CheckBox).IsChecked == true && objCheckBoxRTHeader != null)
                    {
                        if (intCheckCount == (datagridReportingTool.SelectedItem as DataRowView).Row.Table.Rows.Count)
                        {
                            objCheckBoxRTHeader.IsChecked = true;
                        }
                    }
                    else if (objCheckBoxRTHeader != null)
                    {
                        objCheckBoxRTHeader.IsChecked = false;
                    }
                }
                else if (objDataGridCurrent == datagridReportingToolColumn)
                {
                    intCheckCount = (datagridReportingToolColumn.SelectedItem as DataRowView).Row.Table.Select("Visibility = 'Y'").Length;
                    if ((sender as System.Windows.Controls.CheckBox).IsChecked == true && objCheckBoxUSHeader != null)
                    {
                        if (intCheckCount == (datagridReportingToolColumn.SelectedItem as DataRowView).Row.Table.Rows.Count)
                        {
                            objCheckBoxUSHeader.IsChecked = true;
                        }
                    }
                    else if (objCheckBoxUSHeader != null)
                    {
                        objCheckBoxUSHeader.IsChecked = false;
                    }
                }
                else if (objDataGridCurrent == datagridReportingToolArg)
                {
                    intCheckCount = (datagridReportingToolArg.SelectedItem as DataRowView).Row.Table.Select("Visibility = 'Y'").Length;
                    if ((sender as System.Windows.Controls.CheckBox).IsChecked == true && objCheckBoxRTAHeader != null)
                    {
                        if (intCheckCount == (datagridReportingToolArg.SelectedItem as DataRowView).Row.Table.Rows.Count)
                        {
                            objCheckBoxRTAHeader.IsChecked = true;
                        }
                    }
                    else if (objCheckBoxRTAHeader != null)
                    {
                        objCheckBoxRTAHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        /// <summary>
        /// This event fires when the tabitem selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Tabitem_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                // While a search is active, tab items cannot take focus.
                if (e.Source is TabItem)
                {
                    e.Handled = boolSearch;
                }
                if ((e.NewFocus is TabItem) && !boolSearch)
                {
                    // Moving to the report or summary tab with pending changes asks to save;
                    // Cancel or an incomplete save blocks the move.
                    if (btnSave.Focus() && boolSave)
                    {
                        if (e.Source == tabitemRT || e.Source == tabitemSummary)
                        {
                            e.Handled = SaveConfirmation();
                        }
                    }
                    if (!e.Handled)
                    {
                        // The report tab with its first inner tab switches to the fixed-height
                        // entry layout, empties the old detail tables and reloads all three detail
                        // lists for the selected report.
                        if (e.NewFocus == tabitemRT && tabRTItems.SelectedIndex == 0)
                        {
                     
                            stkpnlUsers.Visibility = Visibility.Hidden;
                            tabRT.VerticalAlignment = VerticalAlignment.Top;
                            tabRT.Margin = new Thickness(10, 4, 118, 0);
                            tabRT.Height = 164;
                            tabRT.SelectedIndex = 0;
                            tabRTItems.SelectedIndex = 0;
                            if (datagridReportingTool.SelectedItem is DataRowView)
                            {

                                if (objDataTableUserSetting != null)
                                {
                                    objDataTableUserSetting.Clear();
                                }
                                if (objDataTableRTA != null)
                                {
                                    objDataTableRTA.Clear();
                                }
                                LoadReportingToolColumnList();
                                LoadReportingToolArgList();
                                LoadReportingToolColumnStyleList();

                               
                                
                            }
                        }
                        else if (e.NewFocus == tabitemSummary)
                        {
                            // The summary tab reloads the page and stretches the tab area for the
                            // list.
                            LoadReportingToolList();
                            stkpnlUsers.Visibility = Visibility.Visible;
                            tabRT.VerticalAlignment = VerticalAlignment.Stretch;
                            tabRT.Margin = new Thickness(10, 4, 118, 42);
                            tabRT.Height = double.NaN;
                            tabRT.SelectedIndex = 1;
                           

                        }
                        else if (e.Source == tabitemRTColumns)
                        {
                            // Detail tabs make their grid current so the toolbar acts on it.
                            objDataGridCurrent = datagridReportingToolColumn;
                            tabRTItems.SelectedIndex = 0;
                        }
                        else if (e.Source == tabitemRTArguments)
                        {
                            objDataGridCurrent = datagridReportingToolArg;
                            tabRTItems.SelectedIndex = 1;
                        }
                        else if (e.Source == tabitemRTColumnStyle)
                        {
                            objDataGridCurrent = datagridReportingToolColumnStyle;
                            tabRTItems.SelectedIndex = 2;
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

        private void Tabitem_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Mouse version of the tab switch; while a search is active clicks on tab items
                // are swallowed.
                if (e.Source is TabItem)
                {
                    e.Handled = boolSearch;
                }
                if ((e.Source is TabItem) && !boolSearch)
                {
                    // If btnSave cannot take focus because the edited field failed validation, the
                    // click is swallowed.
                    e.Handled = !btnSave.Focus();
                    if (!e.Handled && boolSave)
                    {
                        if (e.Source == tabitemRT || e.Source == tabitemSummary)
                        {
                            e.Handled = SaveConfirmation();
                        }
                    }
                    if (!e.Handled)
                    {
                        if (e.Source == tabitemRT)
                        {
                            // Unlike the keyboard path, the report tab also makes the master grid
                            // current.
                            objDataGridCurrent = datagridReportingTool;
                            stkpnlUsers.Visibility = Visibility.Hidden;
                            tabRT.VerticalAlignment = VerticalAlignment.Top;
                            tabRT.Margin = new Thickness(10, 4, 118, 0);
                            tabRT.Height = 164;
                            tabRT.SelectedIndex = 0;
                            tabRTItems.SelectedIndex = 0;
                            if (datagridReportingTool.SelectedItem is DataRowView)
                            {
                                if (objDataTableUserSetting != null)
                                {
                                    objDataTableUserSetting.Clear();
                                }
                                if (objDataTableRTA != null)
                                {
                                    objDataTableRTA.Clear();
                                }
                                LoadReportingToolColumnList();
                                LoadReportingToolArgList();
                                LoadReportingToolColumnStyleList();
                            }


                        }
                        else if (e.Source == tabitemSummary)
                        {
                            // The summary tab reloads the page, makes the master grid current and
                            // shows the list layout.
                            LoadReportingToolList();
                            objDataGridCurrent = datagridReportingTool;
                            stkpnlUsers.Visibility = Visibility.Visible;
                            tabRT.VerticalAlignment = VerticalAlignment.Stretch;
                            tabRT.Margin = new Thickness(10, 4, 118, 42);
                            tabRT.Height = double.NaN;
                            tabRT.SelectedIndex = 1;

                        }
                        else if (e.Source == tabitemRTColumns)
                        {
                            objDataGridCurrent = datagridReportingToolColumn;
                            tabRTItems.SelectedIndex = 0;
                        }
                        else if (e.Source == tabitemRTArguments)
                        {
                            objDataGridCurrent = datagridReportingToolArg;
                            tabRTItems.SelectedIndex = 1;
                        }
                        else if (e.Source == tabitemRTColumnStyle)
                        {
                            objDataGridCurrent = datagridReportingToolColumnStyle;
                            tabRTItems.SelectedIndex = 2;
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

        #region Methods

        /// <summary>
        /// This method load Reporting tool
        /// </summary>
        /// <returns></returns>
        private void LoadReportingToolList()
        {
            bool boolReportingTool = true;
            string stringReportingToolsId = "";
            int intTotalRecordTemp = 0;
            try
            {
                objReportingTool = new ReportingTool(objCommonFunctions.StringInfo(this.Tag.ToString()));
                if (objDataTableReportingTool != null)
                {
                    // The handler is detached so replacing and binding the table does not flag
                    // rows; the selected report ID is kept for reselection.
                    objDataTableReportingTool.RowChanged -= Datatable_RowChanged;
                    if (datagridReportingTool.SelectedItem is DataRowView)
                    {
                        stringReportingToolsId = ((datagridReportingTool.SelectedItem as DataRowView).Row)["reportId"].ToString();
                    }
                    objDataTableReportingTool = null;
                }
                // Fetches the current page with filter and sort; intTotalRecord receives the full
                // match count used for paging.
                objDataTableReportingTool = objReportingTool.Search(stringExpression, stringShortingColumn + stringShortingOrder,
                    intRecordFrom, intRecordTo, out intTotalRecord, out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    // With a remembered report and stkpnlUsers Collapsed, the table is replaced by
                    // a lookup of that report alone: an equality filter on stringShortingColumn,
                    // rows 0 to 100. Its count goes to a separate variable, so the page total
                    // stays.
                    if (stringReportingToolsId != null && stringReportingToolsId.Trim().Length > 0 && stkpnlUsers.Visibility == Visibility.Collapsed)
                    {
                        objDataTableReportingTool = objReportingTool.Search(stringShortingColumn + "='" + stringReportingToolsId.Replace("'", "''") + "'",
                        stringShortingColumn + stringShortingOrder, 0, 100, out intTotalRecordTemp, out stringStatus, out stringResult);
                        if (stringStatus != "SUCCESS")
                        {
                            boolReportingTool = false;
                            objCommonFunctions.ShowErrorMessage(stringResult);
                            grdUsers.DataContext = CollectionViewSource.GetDefaultView(null);
                            datagridReportingTool.ItemsSource = CollectionViewSource.GetDefaultView(null);
                        }
                    }
                    if (boolReportingTool)
                    {
                        // LoadDatas binds the table to the grid, given the header check box, the
                        // key column and the remembered ID.
                        objCommonFunctions.LoadDatas(datagridReportingTool, objDataTableReportingTool, objCheckBoxRTHeader, "reportId", stringReportingToolsId);
                        if (objCheckBoxRTHeader != null)
                        {
                            // The header is checked only when every row of a non-empty table has
                            // delmark 'N'.
                            if (objDataTableReportingTool.Rows.Count > 0 &&
                                objDataTableReportingTool.Rows.Count == objDataTableReportingTool.Select("delmark = 'N'").Length)
                            {
                                objCheckBoxRTHeader.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxRTHeader.IsChecked = false;
                            }
                        }
                        // The grdUsers form binds to the same view, so it shows the grid's current
                        // row.
                        grdUsers.DataContext = CollectionViewSource.GetDefaultView(objDataTableReportingTool);
                        TxtOutputform_LostFocus(null, null);

                        // Reattached only after binding, so later edits get flagged but loading
                        // does not.
                        objDataTableReportingTool.RowChanged += Datatable_RowChanged;
                        TxtOutputform_LostFocus(null, null);
                        // Refreshes the page label and paging buttons from the new totals.
                        PageSettings();
                    }
                }
                else
                {
                    // On failure both the form and the grid are unbound.
                    objCommonFunctions.ShowErrorMessage(stringResult);
                    grdUsers.DataContext = CollectionViewSource.GetDefaultView(null);
                    datagridReportingTool.ItemsSource = CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                // The update flag and the filter are reset on every exit, so the next edit starts
                // unflagged and the next load is unfiltered.
                Evtaren.UserControls.GsControlUpdated.boolUpdate = false;
                stringExpression = "";
            }
        }

        /// <summary>
        ///  This method load Reporting tool User setting columns
        /// </summary>
        /// <returns></returns>
        private void LoadReportingToolColumnList()
        {
            DataTable DT = null;
            DataRow[] rowArray;
            // The local count shadows the field, so loading details leaves the master page total
            // alone.
            int intTotalRecord = 0;
            string stringUSIdTemp = "";

            try
            {
                this.Cursor = Cursors.Wait;
                // Requires a selected report with a non-empty reportId; otherwise the grid is just
                // unbound.
                if (datagridReportingTool.SelectedItem is DataRowView && ((datagridReportingTool.SelectedItem as DataRowView).Row)["reportId"].ToString().Length > 0)
                {
                    objUserSetting = new UserSetting(objCommonFunctions.StringInfo(this.Tag.ToString()));
                    if (objDataTableUserSetting != null)
                    {
                        // The selected ColumnName is kept to reselect the same setting after the
                        // reload.
                        objDataTableUserSetting.RowChanged -= Datatable_RowChanged;
                        if (datagridReportingToolColumn.SelectedItem is DataRowView)
                        {
                            stringUSIdTemp = (datagridReportingToolColumn.SelectedItem as DataRowView).Row["ColumnName"].ToString();
                        }
                        objDataTableUserSetting = null;
                    }
                    // Loads every row (1 to Int32.MaxValue) stored under "REPORTINGTOOLS", the
                    // report ID and the report ID plus "Level1", the keys BtnEdit_Click saves
                    // with.
                    objDataTableUserSetting = objUserSetting.SearchR2V1("REPORTINGTOOLS", ((datagridReportingTool.SelectedItem as DataRowView).Row)["reportId"].ToString(),
                         ((datagridReportingTool.SelectedItem as DataRowView).Row)["reportId"].ToString() + "Level1", stringUSExpression, stringUSShortingColumn + stringUSShortingOrder, 1, Int32.MaxValue, out intTotalRecord, out stringStatus, out stringResult);
                    if (stringStatus == "SUCCESS")
                    {
                    // BE_ID rows are hidden from the grid: a table holding only BE_ID is emptied,
                    // and in a larger one the first BE_ID row is removed, so [BE_ID, AMOUNT]
                    // becomes [AMOUNT].
                    if (objDataTableUserSetting.Rows.Count == 1 && objDataTableUserSetting.Rows[0]["ColumnName"].ToString() == "BE_ID")
                    {
                        objDataTableUserSetting.Clear();
                    }
                    else if (objDataTableUserSetting.Rows.Count > 1)
                    {

                        rowArray = objDataTableUserSetting.Select("ColumnName = 'BE_ID'");
                        if (rowArray != null && rowArray.Length > 0)
                        {
                            objDataTableUserSetting.Rows.Remove(rowArray[0]);
                        }
                    }
                    if (stringStatus == "SUCCESS")
                    {
                        // New rows default to insert, and Name is computed as "L1_" plus
                        // ColumnName.
                        objDataTableUserSetting.Columns["DML_INDICATOR"].DefaultValue = "I";
                        objDataTableUserSetting.Columns["Name"].Expression = "'L1_'+ColumnName";
                        if (DT != null)
                        {
                            objDataTableUserSetting.Merge(DT, true, MissingSchemaAction.Ignore);
                        }
                       
                        objDataTableUserSetting.Columns["DML_INDICATOR"].DefaultValue = "I";
                        // AcceptChanges marks every loaded row unchanged, so only later edits
                        // count as changes.
                        objDataTableUserSetting.AcceptChanges();
                        // Binds the table and reselects the remembered ColumnName.
                        objCommonFunctions.LoadDatas(datagridReportingToolColumn, objDataTableUserSetting, null, "ColumnName", stringUSIdTemp);
                        if (objCheckBoxUSHeader != null)
                        {
                            if (objDataTableUserSetting.Rows.Count > 0 &&
                                    objDataTableUserSetting.Rows.Count == objDataTableUserSetting.Select("Visibility = 'Y'").Length)
                            {
                                objCheckBoxUSHeader.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUSHeader.IsChecked = false;
                            }
                        }
                        objDataTableUserSetting.RowChanged += Datatable_RowChanged;
                        // Reattaches the handler only after binding, then puts focus in the words
                        // column.
                        objCommonFunctions.DataGridControlFocus(datagridReportingToolColumn, "words");

                    }
                    else
                    {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                    }
                      }
                    else
                    {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                        datagridReportingToolColumn.ItemsSource = CollectionViewSource.GetDefaultView(null);
                    }

                }
                else
                {
                    datagridReportingToolColumn.ItemsSource = CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                Evtaren.UserControls.GsControlUpdated.boolUpdate = false;
                this.Cursor = Cursors.Arrow;
                stringUSExpression = "";
            }
        }

        /// <summary>
        ///  This method load Reporting tool User setting style
        /// </summary>
        /// <returns></returns>
        private void LoadReportingToolColumnStyleList()
        {
            DataTable DT = null;
            DataRow[] rowArray;
            // The local count shadows the field, so the master page total is untouched.
            int intTotalRecord = 0;
            string stringUSIdTemp = "";

            try
            {
                this.Cursor = Cursors.Wait;
                if (datagridReportingTool.SelectedItem is DataRowView && ((datagridReportingTool.SelectedItem as DataRowView).Row)["reportId"].ToString().Length > 0)
                {
                    objUserSetting = new UserSetting(objCommonFunctions.StringInfo(this.Tag.ToString()));
                    if (objDataTableUserSettingStyle != null)
                    {
                        objDataTableUserSettingStyle.RowChanged -= Datatable_RowChanged;
                        if (datagridReportingToolColumnStyle.SelectedItem is DataRowView)
                        {
                            stringUSIdTemp = (datagridReportingToolColumnStyle.SelectedItem as DataRowView).Row["ColumnName"].ToString();
                        }
                        objDataTableUserSettingStyle = null;
                    }
                    // Same loading as LoadReportingToolColumnList, under the report ID plus
                    // "STYLE", with the style filter and sort; focus lands in the dataType column.
                    objDataTableUserSettingStyle = objUserSetting.SearchR2V1("REPORTINGTOOLS", ((datagridReportingTool.SelectedItem as DataRowView).Row)["reportId"].ToString(),
                         ((datagridReportingTool.SelectedItem as DataRowView).Row)["reportId"].ToString() + "STYLE", stringUSStyleExpression, stringUSStyleShortingColumn + stringUSStyleShortingOrder, 1, Int32.MaxValue, out intTotalRecord, out stringStatus, out stringResult);
                    if (stringStatus == "SUCCESS")
                    {
                        // Same BE_ID removal as for the column table.
                        if (objDataTableUserSettingStyle.Rows.Count == 1 && objDataTableUserSettingStyle.Rows[0]["ColumnName"].ToString() == "BE_ID")
                    {
                        objDataTableUserSettingStyle.Clear();
                    }
                        else if (objDataTableUserSettingStyle.Rows.Count > 1)
                    {

                        rowArray = objDataTableUserSettingStyle.Select("ColumnName = 'BE_ID'");
                        if (rowArray != null && rowArray.Length > 0)
                        {
                            objDataTableUserSettingStyle.Rows.Remove(rowArray[0]);
                        }
                    }
                    if (stringStatus == "SUCCESS")
                    {
                        objDataTableUserSettingStyle.Columns["DML_INDICATOR"].DefaultValue = "I";
                        objDataTableUserSettingStyle.Columns["Name"].Expression = "'L1_'+ColumnName" ;
                        if (DT != null)
                        {
                            objDataTableUserSettingStyle.Merge(DT, true, MissingSchemaAction.Ignore);
                        }
                        objDataTableUserSettingStyle.Columns["DML_INDICATOR"].DefaultValue = "I";
                        objDataTableUserSettingStyle.AcceptChanges();
                        objCommonFunctions.LoadDatas(datagridReportingToolColumnStyle, objDataTableUserSettingStyle, null, "ColumnName", stringUSIdTemp);
                        objDataTableUserSettingStyle.RowChanged += Datatable_RowChanged;
                        objCommonFunctions.DataGridControlFocus(datagridReportingToolColumnStyle, "dataType");

                    }
                    else
                    {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                    }
                     }
                    else
                    {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                        datagridReportingToolColumnStyle.ItemsSource = CollectionViewSource.GetDefaultView(null);
                    }
                     
                }
                else
                {
                    datagridReportingToolColumnStyle.ItemsSource = CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                Evtaren.UserControls.GsControlUpdated.boolUpdate = false;
                this.Cursor = Cursors.Arrow;
                stringUSStyleExpression = "";
            }
        }

        private void LoadReportingToolArgList()
        {
            int intRowIndex = 0;
            string stringReportingToolId = "";
            try
            {
                objReportingToolArgument = new ReportingToolArgument(objCommonFunctions.StringInfo(this.Tag.ToString()));

                // Keeps the selected row index for reselection; unlike the setting loaders it
                // always reloads, even with no report selected.
                if (objDataTableRTA != null)
                {
                    objDataTableRTA.RowChanged -= Datatable_RowChanged;
                    intRowIndex = datagridReportingToolArg.SelectedIndex;
                    objDataTableRTA = null;
                }
                if (datagridReportingTool.SelectedItem is DataRowView)
                {
                    stringReportingToolId = (datagridReportingTool.SelectedItem as DataRowView).Row["reportId"].ToString();
                }
                // The filter is always scoped to the selected report: no search gives "reportId =
                // 'R1'", a search filter gives "(reportId = 'R1') AND " followed by it. Without a
                // selected report the ID is empty.
                if (stringRTAExpression.Length == 0)
                {
                    stringRTAExpression = "reportId = '" + stringReportingToolId.Replace("'", "''") + "'";
                }
                else
                {
                    stringRTAExpression = "(reportId = '" + stringReportingToolId.Replace("'", "''") + "') AND " + stringRTAExpression;
                }
                int intTotalRecord = 0;
                // Loads all argument rows matching the filter; the local count leaves the master
                // total alone.
                objDataTableRTA = objReportingToolArgument.Search(stringRTAExpression,
                    stringRTAShortingColumn + stringRTAShortingOrder, 1, Int32.MaxValue, out intTotalRecord, out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    // LoadData binds the table and reselects by the remembered index.
                    objCommonFunctions.LoadData(datagridReportingToolArg, objDataTableRTA, null, intRowIndex);
                    if (objCheckBoxRTAHeader != null)
                    {
                        if (objDataTableRTA.Rows.Count > 0 &&
                                objDataTableRTA.Rows.Count == objDataTableRTA.Select("Visibility = 'Y'").Length)
                        {
                            objCheckBoxRTAHeader.IsChecked = true;
                        }
                        else
                        {
                            objCheckBoxRTAHeader.IsChecked = false;
                        }
                    }
                    objDataTableRTA.RowChanged += Datatable_RowChanged;
                    datagridReportingToolArg.UpdateLayout();
                    objCommonFunctions.DataGridControlFocus(datagridReportingToolArg, "columnName");
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                    datagridReportingToolArg.ItemsSource = CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                // Resets the update flag and filter on every exit, as the other loaders do.
                Evtaren.UserControls.GsControlUpdated.boolUpdate = false;
                stringRTAExpression = "";
            }
        }

        /// <summary>
        /// This method delete reporting tool form list
        /// </summary>
        /// <returns></returns>
        private void DeleteReportingTool()
        {
            try
            {
                // The selected item must be a DataRowView; otherwise the cast throws into the
                // catch.
                objDataRow = ((DataRowView)datagridReportingTool.SelectedItem).Row;
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableReportingTool.Rows.Remove(objDataRow);
                    if (objDataTableReportingTool.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    // A saved report is not removed: delmark 'Y' is written and the row flagged
                    // through SetDMLIndicator, so the save sends it as an update. boolUpdate is
                    // raised before that call because SetDMLIndicator flags rows only while it is
                    // set.
                    objDataRow["delmark"] = "Y";
                    Evtaren.UserControls.GsControlUpdated.boolUpdate = true;
                    SetDMLIndicator(objDataRow);
                    boolSave = true;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// This method delete reporting tool columns
        /// </summary>
        /// <returns></returns>
        private void DeleteReportingToolColumn()
        {
            int intIndex = 0;
            try
            {
                // The index is kept to pick the next visible row afterwards.
                intIndex = datagridReportingToolColumn.SelectedIndex;
                objDataRow = ((DataRowView)datagridReportingToolColumn.SelectedItem).Row;
                // Unsaved rows are removed outright, as for reports.
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableUserSetting.Rows.Remove(objDataRow);
                    if (objDataTableUserSetting.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    // Saved rows are flagged D with the handler detached, since SetDMLIndicator
                    // would turn D into U; the row stays in the table for the save while its grid
                    // row is collapsed.
                    objDataRow.Table.RowChanged -= Datatable_RowChanged;
                    objDataRow["DML_Indicator"] = "D";
                    Evtaren.UserControls.GsControlUpdated.boolUpdate = true;
                    boolSave = true;
                    objDataRow.Table.RowChanged += Datatable_RowChanged;
                    DataGridRow dataGridRow = (DataGridRow)datagridReportingToolColumn.ItemContainerGenerator.ContainerFromItem(datagridReportingToolColumn.SelectedItem); //find datagridrow
                    if (dataGridRow != null)
                    {
                        dataGridRow.Visibility = Visibility.Collapsed;
                    }
                }

                // Selection moves to the first visible row at or after the old index: deleting row
                // 2 of 5 collapses it, so row 3 is selected. Rows without a generated container
                // are skipped.
                if (datagridReportingToolColumn.Items.Count > 0)
                {
                    for (; intIndex < datagridReportingToolColumn.Items.Count; intIndex++)
                    {
                        DataGridRow dataGridRow = (DataGridRow)this.datagridReportingToolColumn.ItemContainerGenerator.ContainerFromIndex(intIndex);
                        if (dataGridRow != null && dataGridRow.Visibility == Visibility.Visible)
                        {
                            break;
                        }
                    }
                    datagridReportingToolColumn.SelectedIndex = intIndex;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// This method delete reporting tool column styles
        /// </summary>
        /// <returns></returns>
        private void DeleteReportingToolColumnStyle()
        {
            try
            {
                // Same as the column delete, but the selection is not moved afterwards.
                objDataRow = ((DataRowView)datagridReportingToolColumnStyle.SelectedItem).Row;
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableUserSettingStyle.Rows.Remove(objDataRow);
                    if (objDataTableUserSettingStyle.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    objDataRow.Table.RowChanged -= Datatable_RowChanged;
                    objDataRow["DML_Indicator"] = "D";
                    Evtaren.UserControls.GsControlUpdated.boolUpdate = true;
                    boolSave = true;
                    objDataRow.Table.RowChanged += Datatable_RowChanged;
                    DataGridRow dataGridRow = (DataGridRow)datagridReportingToolColumnStyle.ItemContainerGenerator.ContainerFromItem(datagridReportingToolColumnStyle.SelectedItem); //find datagridrow
                    if (dataGridRow != null)
                    {
                        dataGridRow.Visibility = Visibility.Collapsed;
                    }
                }
                
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// This method delete reporting tool arguments
        /// </summary>
        /// <returns></returns>
        private void DeleteReportingToolArguments()
        {
            int intIndex = 0;
            try
            {
                // Same as the column delete, including the move to the next visible row.
                intIndex = datagridReportingToolArg.SelectedIndex;
                objDataRow = ((DataRowView)datagridReportingToolArg.SelectedItem).Row;
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableRTA.Rows.Remove(objDataRow);
                    if (objDataTableRTA.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    objDataRow.Table.RowChanged -= Datatable_RowChanged;
                    objDataRow["DML_Indicator"] = "D";
                    Evtaren.UserControls.GsControlUpdated.boolUpdate = true;
                    boolSave = true;
                    objDataRow.Table.RowChanged += Datatable_RowChanged;
                    // The container is found through objDataGridCurrent's selection, which is the
                    // argument grid when BtnDelete_Click dispatches here.
                    DataGridRow dataGridRow = (DataGridRow)datagridReportingToolArg.ItemContainerGenerator.ContainerFromItem(objDataGridCurrent.SelectedItem); //find datagridrow
                    if (dataGridRow != null)
                    {
                        dataGridRow.Visibility = Visibility.Collapsed;
                    }
                }

                if (datagridReportingToolArg.Items.Count > 0)
                {
                    for (; intIndex < datagridReportingToolArg.Items.Count; intIndex++)
                    {
                        DataGridRow dataGridRow = (DataGridRow)this.datagridReportingToolArg.ItemContainerGenerator.ContainerFromIndex(intIndex);
                        if (dataGridRow != null && dataGridRow.Visibility == Visibility.Visible)
                        {
                            break;
                        }
                    }
                    datagridReportingToolArg.SelectedIndex = intIndex;
                }
            }

            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        #endregion Functions

        #region MYMethods




        private void ListReferenceLOV(object sender, bool boolButton)
        {
            bool boolFound = false;
            ListOfValues objListOfValues = null;
            try
            {
                this.Cursor = Cursors.Wait;
                // Nothing opens when ShowSingleWindow("wndHelpWindow") returns true.
                boolFound = CommonFunctions.ShowSingleWindow("wndHelpWindow");
                if (!boolFound)
                {
                    objListOfValues = new ListOfValues();
                    objListOfValues.Owner = this;
                    // Each field sets the list's ID and name columns and its GsFieldSource:
                    // applications, report components, table names, package names, or procedures
                    // of the package in txtPackageName (upper-cased); any other field falls back
                    // to refId and description.
                    if (sender == txtApplicationID)
                    {
                        objListOfValues._stringID = "appId";
                        objListOfValues._stringName = "appName";
                        (sender as Evtaren.UserControls.GsTextBox).GsFieldSource = "Applications";
                    }
                    else if (sender == txtID)
                    {
                        objListOfValues._stringID = "componentId";
                        objListOfValues._stringName = "title";
                        objListOfValues._stringParentExpression = "componentType = 'REPORT'";
                        (sender as Evtaren.UserControls.GsTextBox).GsFieldSource = "Components";

                    }
                    else if (sender == txtTableName)
                    {
                        objListOfValues._stringID = "TABLE_NAME";
                        objListOfValues._stringApplicationId = txtApplicationID.Text;
                        (sender as Evtaren.UserControls.GsTextBox).GsFieldSource = "RTTableNames";
                    }
                    else if (sender == txtPackageName)
                    {
                        objListOfValues._stringID = "OBJECT_NAME";
                        objListOfValues._stringApplicationId = txtApplicationID.Text;
                        (sender as Evtaren.UserControls.GsTextBox).GsFieldSource = "PACKAGE_NAMES";
                    }
                    else if (sender == txtFunctionName)
                    {
                        objListOfValues._stringID = "PROCEDURE_NAME";
                        objListOfValues._stringApplicationId = txtApplicationID.Text;
                        objListOfValues._stringParentExpression = txtPackageName.Text.ToUpper();
                        (sender as Evtaren.UserControls.GsTextBox).GsFieldSource = "FUNCTION_NAMES";
                    }
                    else
                    {
                        objListOfValues._stringID = "refId";
                        objListOfValues._stringName = "description";
                    }
                    // The dialog gets the text box that asked for the list.
                    objListOfValues._objGsTextBox = sender as Evtaren.UserControls.GsTextBox;
                    objListOfValues.ShowDialog();

                    // A form field, whose parent is a Grid, hides the value list button and moves
                    // focus to the next control.
                    if ((sender as FrameworkElement).Parent is Grid)
                    {
                        btnLOV.IsEnabled = false;
                        imgLOV.Visibility = Visibility.Hidden;
                        (sender as Evtaren.UserControls.GsTextBox).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    }
                    else if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        // A grid cell copies the text box's text into the row column named by its
                        // Tag and refocuses that cell.
                        if (boolButton)
                        {
                            btnLOV.IsEnabled = false;
                            imgLOV.Visibility = Visibility.Hidden;
                            (objDataGridCurrent.SelectedItem as DataRowView).Row[(sender as Evtaren.UserControls.GsTextBox).Tag.ToString()] = (sender as Evtaren.UserControls.GsTextBox).Text.Trim();
                            objCommonFunctions.DataGridControlFocus(objDataGridCurrent, (sender as Evtaren.UserControls.GsTextBox).Tag.ToString());
                        }
                        else
                        {
                            (objDataGridCurrent.SelectedItem as DataRowView).Row[(sender as Evtaren.UserControls.GsTextBox).Tag.ToString()] = (sender as Evtaren.UserControls.GsTextBox).Text.Trim();

                            // On the double-click path DataGrid_GotFocus is detached during the
                            // refocus, and the cell is taken from the current element's Tag.
                            objDataGridCurrent.GotFocus -= DataGrid_GotFocus;
                            objCommonFunctions.DataGridControlFocus(objDataGridCurrent, (objFrameworkElementCurrent as Evtaren.UserControls.GsTextBox).Tag.ToString());
                            objDataGridCurrent.GotFocus += DataGrid_GotFocus;
                            btnLOV.IsEnabled = false;
                            imgLOV.Visibility = Visibility.Hidden;

                        }
                       
                    }
                    // Publishes the chosen value in the static CommonFunctions.stringID.
                    CommonFunctions.stringID = (sender as Evtaren.UserControls.GsTextBox).Text.Trim();
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                objListOfValues = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void ValidatePreviewKeyDown(KeyEventArgs e)
        {
            Evtaren.UserControls.GsTextBox objGsTextBldCurrent = null;
            try
            {
                // The same control check as a mouse click: the generic validator, then
                // ValidateValues; either failure marks the key handled so the selection stays.
                if (objFrameworkElementCurrent != null)
                {
                    if (objFrameworkElementCurrent is Evtaren.UserControls.GsTextBox)
                    {
                        objGsTextBldCurrent = objFrameworkElementCurrent as Evtaren.UserControls.GsTextBox;
                    }
                    objValidationManager = new GSValidationManager.ValidationManager();
                    if (!(objValidationManager.Validator(objFrameworkElementCurrent)))
                    {
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }
                    if (!e.Handled && objGsTextBldCurrent != null)
                    {
                        e.Handled = ValidateValues(objGsTextBldCurrent);
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                objGsTextBldCurrent = null;
            }
        }

        private bool ValidateValues(Evtaren.UserControls.GsTextBox objGsTextBox)
        {
            bool boolValue = false;
            string stringValue = null;
            try
            {
                // Returns true when the value must be rejected. Checks run only for non-empty,
                // server-checked (GsDBConnection) fields while the current grid has a selected row
                // and no search is active; everything else passes.
                if (objGsTextBox.Text.Trim().Length > 0 && objGsTextBox.GsDBConnection && objDataGridCurrent.SelectedItem is DataRowView && !boolSearch)
                {
                    // Report ID, when editable: the component must exist, and no report with that
                    // ID may exist yet; the search asks for rows 1 to 2 with reportId equal to the
                    // text, so one hit means a duplicate.
                    if (!boolValue && (object)objGsTextBox == (Object)txtID && !txtID.GsProductedField)
                    {
                        Evtaren.G8Proxy.Server.ServerComponents objServerComponents = new Evtaren.G8Proxy.Server.ServerComponents(objCommonFunctions.StringInfo(this.Tag.ToString()));
                        stringValue = objServerComponents.GetDescription(txtID.Text.Trim(), "N", out stringStatus, out stringResult);
                        // A server failure shows its message but leaves the result false, so the
                        // value is not blocked.
                        if (stringStatus == "SUCCESS")
                        {
                            if (stringValue == null)
                            {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                ((TextBox)objGsTextBox).SelectAll();
                                boolValue = true;
                            }
                            else if (!objGsTextBox.GsProductedField)
                            {
                                objReportingTool = new ReportingTool(objCommonFunctions.StringInfo(this.Tag.ToString()));
                                int intCount;
                                DataTable objDataTeble = objReportingTool.Search("reportId = '" + ((TextBox)objGsTextBox).Text.Trim().Replace("'", "''") + "'",
                                    "", 1, 2, out intCount, out stringStatus, out stringResult);
                                if (stringStatus == "SUCCESS")
                                {
                                    if (objDataTeble.Rows.Count > 0)
                                    {
                                        objCommonFunctions.ShowInformationMessage("Duplicate " + objGsTextBox.GsFieldName + " not allowed");
                                        ((TextBox)objGsTextBox).SelectAll();
                                        boolValue = true;
                                    }
                                    else
                                    {
                                        objGsTextBox.GsDescription = stringValue;
                                    }
                                }
                                else
                                {
                                    objCommonFunctions.ShowErrorMessage(stringResult);
                                }
                            }
                            else
                            {
                                objGsTextBox.GsDescription = stringValue;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                    else if (!boolValue && (object)objGsTextBox == (object)txtApplicationID)
                    {
                        // Application ID: the application must have a description.
                        Evtaren.G8Proxy.Server.Applications objApplication = new Evtaren.G8Proxy.Server.Applications(objCommonFunctions.StringInfo(this.Tag.ToString()));
                        stringValue = objApplication.GetDescription(((TextBox)objGsTextBox).Text.Trim(), "N", out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (stringValue == null)
                            {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                ((TextBox)objGsTextBox).SelectAll();
                                boolValue = true;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                    else if (!boolValue && (object)objGsTextBox == (object)txtTableName)
                    {
                        // Table name: must be among the application's table names, narrowed by an
                        // extra "AND (object_name = ...)" clause with quotes doubled.
                        Evtaren.G8Proxy.Server.GSSecurity objGsSecurity = new GSSecurity(objCommonFunctions.StringInfo(this.Tag.ToString()));
                        int intCount;
                        DataTable objDataTable1 = objGsSecurity.GetRepotingToolsTableNames(txtApplicationID.Text,"AND (object_name = '"+txtTableName.Text.Replace("'", "''")+"')",
                                             1,
                                           2,
                                           out intCount,
                                           out stringStatus,
                                           out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (objDataTable1 == null || objDataTable1.Rows.Count == 0)
                            {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                ((TextBox)objGsTextBox).SelectAll();
                                boolValue = true;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }

                    else if (!boolValue && (object)objGsTextBox == (object)txtPackageName)
                    {
                        // Package name: looked up upper-cased for the application.
                        Evtaren.G8Proxy.Server.GSSecurity objGSSecurity = new GSSecurity(objCommonFunctions.StringInfo(this.Tag.ToString()));
                        DataTable objDataTable1 = objGSSecurity.LoadPackagesName(((TextBox)txtApplicationID).Text,((TextBox)objGsTextBox).Text.ToUpper(),out  stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (objDataTable1 == null || objDataTable1.Rows.Count == 0)
                            {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                ((TextBox)objGsTextBox).SelectAll();
                                boolValue = true;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }

                    else if (!boolValue && (object)objGsTextBox == (object)txtFunctionName)
                    {
                        // Function name: passes when LoadFunctionsName returns any row for the
                        // application and the package in txtPackageName.
                        Evtaren.G8Proxy.Server.GSSecurity objGSSecurity = new GSSecurity(objCommonFunctions.StringInfo(this.Tag.ToString()));
                        DataTable objDataTable1 = objGSSecurity.LoadFunctionsName(((TextBox)txtApplicationID).Text, ((TextBox)txtPackageName).Text.ToUpper(), out  stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (objDataTable1 == null || objDataTable1.Rows.Count == 0)
                            {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                ((TextBox)objGsTextBox).SelectAll();
                                boolValue = true;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }

                    else if ((object)objGsTextBox == (object)txtType || (object)objGsTextBox == (object)txtOutputform || objGsTextBox.Tag.ToString() == "dataType" || objGsTextBox.Tag.ToString() == "FieldType")
                    {
                        // Reference fields look up the window Tag, a dot and the field Tag
                        // upper-cased, so Tag "type" on window "W" gives "W.TYPE"; no description
                        // means invalid.
                        Evtaren.G8Proxy.Server.Reference objReference = new Evtaren.G8Proxy.Server.Reference(objCommonFunctions.StringInfo(this.Tag.ToString()));
                        stringValue = objReference.GetDescription((this.Tag.ToString()+"."+objGsTextBox.Tag.ToString().ToUpper()), ((TextBox)objGsTextBox).Text.Trim(), "N", out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (stringValue == null)
                            {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                ((TextBox)objGsTextBox).SelectAll();
                                boolValue = true;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                }

                return boolValue;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
                // An exception counts as invalid, which keeps focus or blocks the move.
                return true;
            }
        }

        #endregion Mymethods

        #region CommonMethods

        /// <summary>
        /// This medthod ask user's confirmation.
        /// </summary>
        /// <returns></returns>
        private bool SaveConfirmation()
        {
            // Returns true when the caller must stop: after a Yes whose save left changes pending,
            // after Cancel, or on an exception. No discards local changes in the report, column,
            // column style and argument tables, selects the first row and lets the caller go on.
            try
            {
                objMessageBoxResult = CommonFunctions.ShowConfirmMessage();
                if (objMessageBoxResult == MessageBoxResult.Yes)
                {
                    BtnEdit_Click(null, null);
                    if (boolSave)
                    {
                        return true;
                    }
                }
                else if (objMessageBoxResult == MessageBoxResult.No)
                {
                    if (objDataTableReportingTool != null)
                    {
                        // RejectChanges restores the loaded values, DML_Indicator included, and
                        // drops rows added since the last AcceptChanges.
                        objDataTableReportingTool.RejectChanges();
                    }
                    if (objDataTableUserSetting != null)
                    {
                        objDataTableUserSetting.RejectChanges();
                    }
                    if (objDataTableRTA != null)
                    {
                        objDataTableRTA.RejectChanges();
                    }
                    if (objDataTableUserSettingStyle != null)
                    {
                        objDataTableUserSettingStyle.RejectChanges();
                    }
                    objDataGridCurrent.SelectedIndex = 0;
                    boolSave = false;
                    return false;
                }
                else if (objMessageBoxResult == MessageBoxResult.Cancel)
                {
                    objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                    return true;
                }
                // Any other answer lets the caller go on with changes untouched.
                return false;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
                return true;
            }
        }

        /// <summary>
        /// This event fires when the datatable value changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Datatable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                // Row changes of every attached table go through SetDMLIndicator; loaders and bulk
                // writers detach it while they write.
                SetDMLIndicator(e.Row);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// This meddthod set record as insert stataus
        /// </summary>
        /// <param name="objDataRowCurrent">Current</param>
        private void SetDMLIndicator(DataRow objDataRowCurrent)
        {
            try
            {
                // Detached while this method writes to the row, otherwise each write would
                // re-enter it.
                objDataRowCurrent.Table.RowChanged -= Datatable_RowChanged;
                // Added rows keep their default "I" and only get DML_Flag true.
                if (objDataRowCurrent.RowState == DataRowState.Added)
                {
                    boolSave = true;
                    objDataRowCurrent["DML_Flag"] = true;
                }
                else if (objDataRowCurrent.RowState == DataRowState.Modified && objDataRowCurrent["DML_Indicator"].ToString() != "U" && objDataRowCurrent["DML_Indicator"].ToString() != "I")
                {
                    if (Evtaren.UserControls.GsControlUpdated.boolUpdate)
                    {
                        boolSave = true;
                        if (objDataRowCurrent["DML_Indicator"].ToString() == "DEFAULT")
                        {
                            objDataRowCurrent["DML_Indicator"] = "I";
                        }
                        else
                        {
                            objDataRowCurrent["DML_Indicator"] = "U";
                        }

                        objCommonFunctions.FillAuditrialInfo(false, objDataRowCurrent);
                    }

                    // DML_Flag is false for every modified row, flagged or not; each table passed
                    // in needs DML_Flag and DML_Indicator columns.
                    objDataRowCurrent["DML_Flag"] = false;
                }
                objDataRowCurrent.Table.RowChanged += Datatable_RowChanged;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        private void PageSettings()
        {
            try
            {
                int intTotalPage;
                // The page count rounds up: 45 rows at 20 a page give 2 + 1 = 3 pages, 40 give 2.
                // A total up to one page, zero included, counts as 1.
                if (intTotalRecord <= intMaxRow)
                {
                    intTotalPage = 1;
                }
                else
                {
                    intTotalPage = (intTotalRecord / intMaxRow) + (intTotalRecord % intMaxRow == 0 ? 0 : 1);
                }
                int intPageCurrent;
                // The current page is the one holding intRecordFrom: 41 gives 2 + 1 = 3, 21 gives
                // 2, and the label then reads "3/3" or "2/3".
                if (intRecordFrom <= intMaxRow)
                {
                    intPageCurrent = 1;
                }
                else
                {
                    intPageCurrent = (intRecordFrom / intMaxRow) + (intRecordFrom % intMaxRow == 0 ? 0 : 1);
                }
                txtPageNo.Text = intPageCurrent.ToString() + "/" + intTotalPage.ToString();
                btnFirst.IsEnabled = false;
                btnPrevious.IsEnabled = false;
                // One page disables all four buttons; otherwise Next and Last are off on the last
                // page and First and Previous off on the first.
                if (intTotalPage == 1)
                {
                    btnNext.IsEnabled = false;
                    btnLast.IsEnabled = false;
                    btnFirst.IsEnabled = false;
                    btnPrevious.IsEnabled = false;
                }
                else
                {
                    if (intPageCurrent == intTotalPage)
                    {
                        btnNext.IsEnabled = false;
                        btnLast.IsEnabled = false;
                    }
                    else
                    {
                        btnNext.IsEnabled = true;
                        btnLast.IsEnabled = true;
                    }
                    if (intPageCurrent == 1)
                    {
                        btnFirst.IsEnabled = false;
                        btnPrevious.IsEnabled = false;
                    }
                    else
                    {
                        btnFirst.IsEnabled = true;
                        btnPrevious.IsEnabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                // Commands bound to this handler can run only while imgLOV is visible, which
                // TextBox_GotFocus sets for fields with a value list.
                if (imgLOV.Visibility == Visibility.Visible)
                {
                    e.CanExecute = true;
                }
                else
                {
                    e.CanExecute = false;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// This method verify empty mandatory values in the given grid
        /// </summary>
        /// <param name="objDataGrid">DataGrid</param>
        /// <returns></returns>
        private bool EmptyVerification(DataGrid objDataGrid, Grid objGrid)
        {
            try
            {
                // Only direct children of the grid are scanned; text boxes nested in other panels
                // are not checked. The first mandatory GsTextBox with blank text stops the scan
                // with a message and takes focus.
                foreach (FrameworkElement objFrameworkElement in objGrid.Children)
                {
                    if (objFrameworkElement is Evtaren.UserControls.GsTextBox)

                        if ((objFrameworkElement as Evtaren.UserControls.GsTextBox).GsFieldType == Evtaren.UserControls.GsTextBox._FieldType.MANDATORY &&
                        ((objFrameworkElement as Evtaren.UserControls.GsTextBox)).Text.Trim().Length == 0)
                        {
                            objCommonFunctions.ShowInformationMessage((objFrameworkElement as Evtaren.UserControls.GsTextBox).GsFieldName.ToString() + " should not be null");
                            (objFrameworkElement as Evtaren.UserControls.GsTextBox).Focus();
                            return true;
                        }
                }
                return false;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                // An error counts as a failed check, which stops the save.
                return true;
            }
        }
        #endregion

        
    }
}
