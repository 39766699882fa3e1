/*
 * A WPF window for editing the settings rows of applications. The upper grid shows one
 * server-paged page of applications from Applications.Search. Selecting an application loads its
 * settings rows through SystemVariables.Search into a second grid and a detail panel. Edits pass
 * through Datatable_RowChanged and SetDMLIndicator, which mark rows and raise boolSave;
 * BtnEdit_Click sends the whole table to SaveR2V1. Paging, sorting, tab changes, searching and
 * closing first ask SaveConfirmation whether to save or drop pending work. The window fields
 * shared by every handler are the paging window, the filter and sort strings, boolSave/boolSearch
 * and the currently focused control.
 */
using System;
using System.Configuration;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using BrabeRix;
using Evtaren.UserControls;
using GSValidationManager;
using Evtaren.G8Proxy.Server;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for ApplicationVariables.xaml
    /// </summary>
    public partial class ApplicationVariables : Window
    {
        /// <summary>
        /// Recreated by each LoadSystemVariables call; BtnEdit_Click saves through this instance,
        /// so a settings load must have happened before a save.
        /// </summary>
        SystemVariables objSystemVariables;
        CommonFunctions objCommonFunctions;
        ValidationManager objValidationManager;
        /// <summary>
        /// Replaced on every LoadApplication call and used only to run the application search.
        /// </summary>
        Applications objGsApplications;
        /// <summary>
        /// The first table holds the current page of applications, or the single criteria row while
        /// searching; the second holds the selected application's settings rows. Each gets
        /// Datatable_RowChanged attached after loading and detached before it is replaced.
        /// </summary>
        DataTable objDataTableApplication, objDataTableSystemVariables;
        /// <summary>
        /// Working row for DeleteSystemVariables only.
        /// </summary>
        DataRow objDataRow;
        /// <summary>
        /// Receives the message returned by server calls; it is passed to ShowErrorMessage whenever
        /// stringStatus is not "SUCCESS".
        /// </summary>
        string[] stringResult;
        /// <summary>
        /// stringExpression is the filter given to Applications.Search; empty means no filter. The
        /// sort argument is the column name joined with the order string, which starts with a
        /// space, so the default is "appId ASC". stringStatus receives the status of every server
        /// call.
        /// </summary>
        string stringRegion = "", stringExpression = "", stringShortingColumn = "appId", stringShortingOrder = " ASC", stringStatus = "";
        /// <summary>
        /// boolSave is true while the settings table has unsaved changes. boolSearch is true
        /// between the first and second Find press on the application tab; most edit handlers do
        /// nothing while it is set.
        /// </summary>
        bool boolSave, boolSearch;

        /// <summary>
        /// Paging uses an inclusive, 1-based row window. intMaxRow is the page size from the
        /// PageRowCount setting, and intTotalRecord is filled by Applications.Search. With
        /// PageRowCount 10 the first window is 1..10 and the second is 11..20.
        /// </summary>
        int intRecordFrom = 1, intRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]), intMaxRow = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]), intTotalRecord;
        /// <summary>
        /// Grid that record navigation, the audit view and validation act on. The constructor sets
        /// it to the settings grid, and DataGrid_GotFocus only assigns it while it is null.
        /// </summary>
        DataGrid objDataGridCurrent;
        /// <summary>
        /// Last control that raised TextBox_GotFocus; used by the LOV button, by validation before
        /// moves, and to restore focus after reloads.
        /// </summary>
        FrameworkElement objFrameworkElementCurrent;
        /// <summary>
        /// Header check box of the mark column, captured once by HeaderCheckBox_Loaded.
        /// </summary>
        CheckBox objCheckBoxUserHeader;
        MessageBoxResult objMessageBoxResult;

        public ApplicationVariables()
        {
            try
            {
                // Created before InitializeComponent so that the catch block can report a failure
                // while the window is being built.
                objCommonFunctions = new CommonFunctions(this);
                InitializeComponent();

                objCommonFunctions.WindowHeight(this);
                objDataGridCurrent = datagridSystemVariables;
                // Sends the window's Tag text, both grids and the "id" column name to the shared
                // column builder. Tag must be set before this line, since Tag.ToString() is also
                // used for every server object created later.
                objCommonFunctions.AddDataGridColumn(Tag.ToString(), new System.Windows.Controls.DataGrid[] { datagridSystemVariables, datagridApplicationVariables }, "id", this);
            }
            catch (Exception e)
            {
                objCommonFunctions.ShowException(e);
                e = null;
            }
        }

        #region Window Events

        /// <summary>
        /// Loads applications before settings because LoadSystemVariables reads the selected
        /// application row. It then fills the lookup descriptions, and only after that clears
        /// boolUpdate and boolSave, so changes made during loading do not count as unsaved work.
        /// </summary>
        private void WindowSecurity_Loaded(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                this.Topmost = false;
                LoadApplication();
                LoadSystemVariables();
                // Lays out the detail panel that LoadSystemVariables just rebound, before GetNames
                // reads the text in its lookup boxes.
                grdSystemVariables.UpdateLayout();
                GetNames();
                GsControlUpdated.boolUpdate = false;
                boolSave = false;
                txtApplication.Focus();
                objCommonFunctions.ShowTaskbar(this);
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Decides whether the window may close. A focused lookup box holding an invalid value
        /// always stops the close. Otherwise pending edits lead to the save prompt, and a clean
        /// window closes.
        /// </summary>
        private void WindowSecurity_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // True means ValidateValues rejected the focused lookup box.
            bool result = false;
            try
            {
                if (objFrameworkElementCurrent is Evtaren.UserControls.GsTextBox)
                {
                    result = ValidateValues(objFrameworkElementCurrent as Evtaren.UserControls.GsTextBox);
                }

                if (result == false)
                {
                    // Prompts only when there is unsaved work and btnSave could take focus. With
                    // unsaved work but no focus change, the close is cancelled outside search mode.
                    if (btnSave.Focus() == true && boolSave == true)
                    {
                        // SaveConfirmation returns true for Cancel or for a save that did not
                        // complete, so either one keeps the window open.
                        e.Cancel = SaveConfirmation();
                    }
                    else if (boolSave == false)
                    {
                        e.Cancel = false;
                    }
                    else if (!boolSearch)
                    {
                        e.Cancel = true;
                    }
                }
                else
                {
                    // The focused lookup value is invalid, so the window stays open with focus
                    // still on that box.
                    e.Cancel = true;
                }
                
                // Runs after e.Cancel is decided, whether or not the close goes ahead, and
                // receives the same event args.
                objCommonFunctions.ParentShowInTaskbar(this, e);
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }

        private void WindowSecurity_Closed(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Opens the shortcut list when the application-wide shortcut key is released, passing it
        /// this window's CommandBindings. A false result from ShowSingleWindow allows a new list
        /// window to be created.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            ShortCutKeys objShortCutKeys = null;
            try
            {
                this.Cursor = Cursors.Wait;
                if (e.Key == App.objShortcutKey)
                {
                    if (CommonFunctions.ShowSingleWindow("ShortCutKeys1") == false)
                    {
                        objShortCutKeys = new ShortCutKeys();
                        objShortCutKeys._objCommandBindingCol = this.CommandBindings;
                        objShortCutKeys.Owner = this;
                        objShortCutKeys.Topmost = true;
                        objShortCutKeys.ShowDialog();
                    }
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
            }
            finally
            {
                objShortCutKeys = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// A window restored to Normal is pushed back to Maximized; minimizing is left as it is.
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.WindowState == System.Windows.WindowState.Minimized)
                {
                }
                else if (this.WindowState == System.Windows.WindowState.Normal)
                {
                    this.WindowState = System.Windows.WindowState.Maximized;
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }
        #endregion

        #region Button Events

        /// <summary>
        /// Adds a blank settings row for the selected application. The btnNew.Focus() test makes
        /// the focused control give up focus first, and a validation handler that keeps focus makes
        /// it return false, which skips the insert. The method is also called with null arguments
        /// from the tab handlers and from LoadSystemVariables.
        /// </summary>
        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (boolSearch == false && btnNew.Focus() == true)
                {
                    // The new settings row takes the selected application's appId as its id
                    // through the column default. AcceptChanges runs before InsertNew only when
                    // no edit is pending, so a No at the save prompt can still reject earlier edits.
                    objDataTableSystemVariables.Columns["id"].DefaultValue = ((DataRowView)datagridApplicationVariables.SelectedItem).Row["appId"].ToString();
                    if (boolSave == false)
                    {
                        objDataTableSystemVariables.AcceptChanges();
                    }
                    objCommonFunctions.InsertNew(objDataTableSystemVariables, datagridSystemVariables);
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        
        /// <summary>
        /// Saves the settings table. The btnSave.Focus() test first makes the focused control pass
        /// its validation. SaveConfirmation also calls this method and then reads boolSave to learn
        /// whether the save completed.
        /// </summary>
        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            bool boolResult = true, boolBlankIDs = false;
            try
            {
                if (boolSearch == false && btnSave.Focus() == true)
                {
                    if (boolSave == true)
                    {
                        // True means required values are blank; the first tab is then selected so
                        // the user sees them, and nothing is sent.
                        boolBlankIDs = objCommonFunctions.EmptyVerification(datagridSystemVariables, grdSystemVariables);
                        if (boolBlankIDs == true)
                        {
                            tabUserGroups.SelectedIndex = 0;
                        }
                    }
                    if (boolSave == true && boolBlankIDs == false)
                    {
                       // The whole settings table is sent in one call. A SUCCESS status with a
                       // false result shows nothing and leaves boolSave set.
                       boolResult = objSystemVariables.SaveR2V1(objDataTableSystemVariables, out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (boolResult == true)
                            {
                                objCommonFunctions.ShowWindowMessage(MessageWindowTypes.SaveTransaction);
                                // Reloads before clearing boolSave, so a blank row that the reload
                                // inserts for an empty result is not counted as pending work.
                                LoadSystemVariables();
                                boolSave = false;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }

                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Marks or removes the selected settings row; ignored in search mode.
        /// </summary>
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (boolSearch == false)
                {
                    DeleteSystemVariables();
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        
        /// <summary>
        /// Works in three states. Outside search mode on the first tab, it only switches to the
        /// application tab. On the application tab, it replaces the application page with one blank
        /// criteria row and enters search mode. In search mode, it turns the criteria row into a
        /// LIKE filter and reloads from the first page.
        /// </summary>
        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (boolSearch == false)
                {
                    // When there is unsaved work, an answer of Cancel or a failed save sets
                    // e.Handled and stops the search.
                    if (btnSearch.Focus() == true && boolSave == true)
                    {
                        e.Handled = SaveConfirmation();
                    }
                    if (e.Handled == false)
                    {
                        if (tabUserGroups.SelectedIndex == 0)
                        {
                            tabUserGroups.SelectedIndex = 1;
                        }
                        else
                        {
                            objDataTableApplication.Clear();
                            // The criteria row gets audit information, an "I" indicator and an
                            // empty mark. Adding it goes through Datatable_RowChanged, which can
                            // raise boolSave; the search branch clears it again.
                            DataRow objDataRow = objDataTableApplication.NewRow();
                            objCommonFunctions.FillAuditrialInfo(true, objDataRow);
                            objDataRow["DML_INDICATOR"] = "I";
                            objDataRow["delmark"] = "";
                            objDataTableApplication.Rows.Add(objDataRow);
                            datagridApplicationVariables.SelectedIndex = 0;
                            boolSearch = true;
                        }
                    }
                }
                else
                {
                    // Each non-blank criterion without a "%" gets one appended, and the new value
                    // is written back into the criteria row. Quotes are doubled, and the terms are
                    // joined with OR. Example: appId "AB" with every other column blank first
                    // gives "appId Like 'AB%' OR ".
                    if (datagridApplicationVariables.SelectedItem is DataRowView)
                    {
                        stringExpression = "";
                        DataRow objDatarow = (datagridApplicationVariables.SelectedItem as DataRowView).Row;
                        foreach (DataGridColumn tempColumn in datagridApplicationVariables.Columns)
                        {
                            if (objDatarow[tempColumn.SortMemberPath].ToString().Trim().Length > 0)
                            {
                                if (objDatarow[tempColumn.SortMemberPath].ToString().Trim().Contains("%") == false)
                                    objDatarow[tempColumn.SortMemberPath] = objDatarow[tempColumn.SortMemberPath] + "%";
                                stringExpression = stringExpression + tempColumn.SortMemberPath + " Like '" + objDatarow[tempColumn.SortMemberPath].ToString().Replace("'", "''") + "' OR ";
                            }
                        }
                        if (stringExpression.Length > 0)
                        {
                            // Cuts the last three characters, "OR ", so the example becomes "appId
                            // Like 'AB%' " with a trailing space. With no criteria the expression
                            // stays empty and the search is unfiltered.
                            stringExpression = stringExpression.Remove(stringExpression.Length - 3);
                        }
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        LoadApplication();
                        // LoadApplication has already replaced the criteria row with real results,
                        // so both flags are cleared and normal editing resumes.
                        boolSave = boolSearch = false;
                    }
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        
        /// <summary>
        /// Opens the custom date-format dialog modally in insert mode, then puts focus back on the
        /// date-time box.
        /// </summary>
        private void BtnCustomFormat_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DateFormat objFormat = new DateFormat();
                objFormat.Owner = this;
                objFormat.Topmost = true;
                objFormat._objTransactionStatus = TransactionStatus.Insert;
                objFormat.ShowDialog();
                txtDateTimeFormat.Focus();
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }

        /// <summary>
        /// The LOV button is enabled only while one of the two lookup boxes has focus (see
        /// TextBox_GotFocus), so the stored element is normally one of them.
        /// </summary>
        private void BtnLOV_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (objFrameworkElementCurrent != null)
                {
                    ListReferenceLOV(objFrameworkElementCurrent as Evtaren.UserControls.GsTextBox);
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }

        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Moves one page forward after any save prompt. Example: total 25, page size 10,
                // window 1..10: 25+10 > 10, so the window becomes 11..20.
                if (btnNext.Focus() == true && boolSave == true)
                {
                    e.Handled = SaveConfirmation();
                }
                if (e.Handled == false && intTotalRecord + intMaxRow > intRecordTo)
                {
                    intRecordFrom = intRecordFrom + intMaxRow;
                    intRecordTo = intRecordTo + intMaxRow;
                    LoadApplication();
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        private void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (btnPrevious.Focus() == true && boolSave == true)
                {
                    e.Handled = SaveConfirmation();
                }
                // Steps the window back one page size unless it already starts at row 1; for
                // example 11..20 becomes 1..10.
                if (e.Handled == false && intRecordFrom > 1)
                {
                    intRecordFrom = intRecordFrom - intMaxRow;
                    intRecordTo = intRecordTo - intMaxRow;
                    LoadApplication();
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        private void BtnFirst_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (btnFirst.Focus() == true && boolSave == true)
                {
                    e.Handled = SaveConfirmation();
                }
                if (e.Handled == false)
                {
                    // Resets the window to the first page, whatever the current page is.
                    intRecordFrom = 1;
                    intRecordTo = intMaxRow;
                    LoadApplication();
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        private void BtnLast_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (btnLast.Focus() == true && boolSave == true)
                {
                    e.Handled = SaveConfirmation();
                }
                if (e.Handled == false)
                {
                    // Example with page size 10: a total of 30 divides evenly, so the window is
                    // 3*10-9 = 21 to 30. A total of 25 gives 2*10+1 = 21 to (2+1)*10 = 30, and the
                    // search returns the five rows that exist.
                    if (intTotalRecord % intMaxRow == 0)
                    {
                        intRecordFrom = (intTotalRecord / (intMaxRow)) * intMaxRow - (intMaxRow - 1);
                        intRecordTo = (intTotalRecord / (intMaxRow)) * intMaxRow;
                    }
                    else
                    {
                        intRecordFrom = (intTotalRecord / intMaxRow) * intMaxRow + 1;
                        intRecordTo = ((intTotalRecord / intMaxRow) + 1) * intMaxRow;
                    }
                    LoadApplication();
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Goes through WindowSecurity_Closing, which may cancel the close.
                this.Close();
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        
        private void BtnAuditTrial_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Opens the audit view for the selected row of the current grid. It needs a
                // selected DataRowView and a false result from the single-window check on
                // "ShortCutKeys1".
                if (CommonFunctions.ShowSingleWindow("ShortCutKeys1") == false && objDataGridCurrent.SelectedItem is DataRowView)
                {
                    Audit objAudit = new Audit();
                    objAudit._objDataRowView = objDataGridCurrent.SelectedItem as DataRowView;
                    objAudit.Owner = this;
                    objAudit.Topmost = true;
                    objAudit.ShowDialog();
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion
        
        #region Command Events

        /// <summary>
        /// btnHome.Focus() makes the focused control pass validation before the selection moves.
        /// The selection moves down one row unless nothing is selected (-1) or it is already on the
        /// last row, and focus goes back into the matching control of the new row.
        /// </summary>
        private void BtnNextRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        if (objDataGridCurrent.SelectedIndex != -1 && objDataGridCurrent.SelectedIndex != objDataGridCurrent.Items.Count - 1)
                        {
                            objDataGridCurrent.SelectedIndex = objDataGridCurrent.SelectedIndex + 1;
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

            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        private void BtnPreviousRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Moves up one row. With nothing selected it does nothing; on row 0 it
                        // only shows the message.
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

            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }

        }

        private void BtnFirstRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Any selection other than 0, including none (-1), jumps to the first row.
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
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        private void BtnLastRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Any selection other than the last row, including none, jumps to the last
                        // row.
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

            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region TextBox Events

        /// <summary>
        /// Records the focused control for the LOV button, validation and refocusing. For a
        /// GsTextBox with GsDBConnection false, its trimmed text is copied into the static
        /// CommonFunctions.stringID and all of it is selected.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (sender is GsTextBox)
                {
                    if (((GsTextBox)sender).GsDBConnection == false)
                    {
                        CommonFunctions.stringID = ((Evtaren.UserControls.GsTextBox)sender).Text.Trim();
                        ((GsTextBox)sender).SelectAll();
                    }
                }
                objFrameworkElementCurrent = (FrameworkElement)sender;
                if (sender is GsTextBox)
                {
                    // Only the language and date-time boxes enable the LOV button and its image;
                    // only the date-time box also enables the custom-format button.
                    if (sender == txtSVLanguage || sender == txtDateTimeFormat)
                    {
                        btnLOV.IsEnabled = true;
                        imgLOV.Visibility = System.Windows.Visibility.Visible;
                        if (sender == txtDateTimeFormat)
                        {
                            btnCustomFormat.IsEnabled = true;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Runs before a GsTextBox loses focus. Setting e.Handled keeps focus in the box. The cast
        /// assumes focus is leaving a GsTextBox.
        /// </summary>
        private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                objValidationManager = new ValidationManager();
                // The general validator runs first; a failure selects the old text and keeps focus
                // there.
                if (objValidationManager.Validator((Evtaren.UserControls.GsTextBox)e.OldFocus) == false)
                {
                    ((GsTextBox)e.OldFocus).SelectAll();
                    e.Handled = true;
                }
                if (e.Handled == false)
                {
                    // Skips the lookup check when focus is moving to the delete button while the
                    // current settings row is still unsaved, so an invalid new row can still be
                    // deleted.
                    if (!(e.NewFocus is Button && e.NewFocus as Button == btnDelete && objDataGridCurrent.SelectedItem is DataRowView && (objDataGridCurrent.SelectedItem as DataRowView).Row.RowState == DataRowState.Added))
                    {
                        e.Handled = ValidateValues(sender as Evtaren.UserControls.GsTextBox);
                    }
                }
                // After a successful leave, the LOV controls are hidden unless focus is moving to
                // the LOV button itself. The custom-format button stays enabled while focus moves
                // to it.
                if (e.Handled == false && sender is GsTextBox)
                {
                    if (sender == txtSVLanguage || sender == txtDateTimeFormat)
                    {
                        if (!(e.NewFocus is Button && e.NewFocus as Button == btnLOV))
                        {
                            btnLOV.IsEnabled = false;
                            imgLOV.Visibility = System.Windows.Visibility.Hidden;
                            if (sender == txtDateTimeFormat)
                            {
                                if (!(e.NewFocus is Button && e.NewFocus as Button == btnCustomFormat))
                                {
                                    btnCustomFormat.IsEnabled = false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// On Enter, the page number is turned into a row window. Example: total 25, page size 10:
        /// pages 1..3 are accepted, and page 3 gives rows (3-1)*10+1 = 21 to 21+9 = 30.
        /// </summary>
        private void TxtPageNo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (e.Key == Key.Return)
                {
                    int intpageno;
                    if (int.TryParse(txtPageNo.Text.Trim(), out intpageno))
                    {
                        if (intpageno >= 1 && intpageno <= (intTotalRecord / intMaxRow) + 1)
                        {
                            intRecordFrom = ((intpageno - 1) * intMaxRow) + 1;
                            intRecordTo = intRecordFrom + (intMaxRow - 1);
                            LoadApplication();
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
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// A double-click opens the lookup list for the box that was clicked; ListReferenceLOV sets
        /// its columns only for the language and date-time boxes.
        /// </summary>
        private void TextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                ListReferenceLOV(sender as Evtaren.UserControls.GsTextBox);
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region CheckBox Events

        /// <summary>
        /// Sets the header's column to "Y" or "N" in every row of the selected row's table. It
        /// needs a selected DataRowView in the current grid. boolUpdate is set before each write so
        /// that the RowChanged pass in SetDMLIndicator marks the changed saved rows "U".
        /// </summary>
        private void CheckBoxHeader_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Primitives.DataGridColumnHeader objDataGridColumnHeader;
            CheckBox objCheckBoxHeader;
            DataTable objDataTable;
            try
            {
                this.Cursor = Cursors.Wait;
                objCheckBoxHeader = sender as CheckBox;
                objDataGridColumnHeader = objCommonFunctions.FindVisualParent<System.Windows.Controls.Primitives.DataGridColumnHeader>(sender as System.Windows.UIElement);
                if (objDataGridColumnHeader != null)
                {
                    string stringSortMemberPath = objDataGridColumnHeader.Column.SortMemberPath;
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        objDataTable = (objDataGridCurrent.SelectedItem as DataRowView).Row.Table;
                        foreach (DataRow tempDataRow in objDataTable.Rows)
                        {
                            GsControlUpdated.boolUpdate = true;
                            if (objCheckBoxHeader.IsChecked == true)
                            {
                                tempDataRow[stringSortMemberPath] = "Y";
                            }
                            else
                            {
                                tempDataRow[stringSortMemberPath] = "N";
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                objDataTable = null;
                objCheckBoxHeader = null;
                objDataGridColumnHeader = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Takes the header state only the first time any header check box loads. It starts checked
        /// only when the table has rows and all of them have delmark 'Y': 3 rows with 3 marked
        /// gives checked; an empty table gives unchecked.
        /// </summary>
        private void HeaderCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (objCheckBoxUserHeader == null)
                {
                    objCheckBoxUserHeader = sender as CheckBox;
                    if (objDataTableSystemVariables != null && objDataTableSystemVariables.Rows.Count > 0 && objDataTableSystemVariables.Rows.Count == objDataTableSystemVariables.Select("delmark = 'Y'").Length)
                    {
                        objCheckBoxUserHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxUserHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }

        /// <summary>
        /// Keeps the header check box in step with the row boxes. Checking a box checks the header
        /// once the 'Y' count equals the row count (for example 4 of 4); unchecking any box clears
        /// the header.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                btnSave.Focus();
                (sender as CheckBox).Focus();
                int intCheckedCount = (datagridSystemVariables.SelectedItem as DataRowView).Row.Table.Select("delmark = 'Y'").Length;
                if ((sender as CheckBox).IsChecked == true && objCheckBoxUserHeader != null)
                {
                    if (intCheckedCount == (datagridSystemVariables.SelectedItem as DataRowView).Row.Table.Rows.Count)
                    {
                        objCheckBoxUserHeader.IsChecked = true;
                    }
                }
                else if (objCheckBoxUserHeader != null)
                {
                    objCheckBoxUserHeader.IsChecked = false;
                }

            }

            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region DataGrid Events

        /// <summary>
        /// When focus reaches a cell, the grid starts editing right away so typing goes into that
        /// cell. The focused lookup box has its text reselected.
        /// </summary>
        private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;

                if (objDataGridCurrent == null)
                {
                    objDataGridCurrent = sender as DataGrid;
                }
                if (e.OriginalSource is DataGridCell)
                {
                    (sender as DataGrid).BeginEdit();
                }
                if (objFrameworkElementCurrent is Evtaren.UserControls.GsTextBox)
                {
                    ((Evtaren.UserControls.GsTextBox)objFrameworkElementCurrent).SelectAll();
                }
            }

            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Commits the edited row with EndEdit, then marks it through SetDMLIndicator only if it
        /// changed and boolUpdate was already true. Every loader here resets boolUpdate to false,
        /// so changes made during loading are not marked.
        /// </summary>
        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            DataRow objDataRow = null;
            try
            {
                if ((sender as DataGrid).SelectedItem != null && (sender as DataGrid).SelectedItem is DataRowView)
                {
                    bool boolUpdateEdit = GsControlUpdated.boolUpdate;
                    objDataRow = (((DataRowView)(sender as DataGrid).SelectedItem).Row as DataRow);
                    objDataRow.EndEdit();
                    if (objDataRow.RowState != DataRowState.Unchanged)
                    {
                        if (boolUpdateEdit == true)
                        {
                            GsControlUpdated.boolUpdate = true;
                            SetDMLIndicator(objDataRow);
                            objDataGridCurrent.UpdateLayout();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                objDataRow = null;
            }
        }

        /// <summary>
        /// Sorting is done on the server. The grid's own sort descriptions are cleared and the
        /// event is marked handled, so only the reloaded application page decides the order. After
        /// any save prompt, clicking the current sort column flips ASC/DESC and keeps the page; a
        /// new column starts ascending from page 1.
        /// </summary>
        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (btnSave.Focus() == true && boolSave == true)
                {
                    e.Handled = SaveConfirmation();
                }
                if (e.Handled == false)
                {
                    datagridSystemVariables.Items.SortDescriptions.Clear();
                    e.Handled = true;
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
                        LoadApplication();
                    }
                    else
                    {
                        stringShortingColumn = e.Column.SortMemberPath.ToString();
                        stringShortingOrder = " ASC";
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        LoadApplication();
                    }
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// A click anywhere in a grid except inside a text editor first validates the focused
        /// control. A failure puts focus back on it and cancels the click, so the selection does
        /// not change.
        /// </summary>
        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Evtaren.UserControls.GsTextBox objTextBox = null;
            try
            {
                if (objFrameworkElementCurrent != null && e.OriginalSource.GetType().FullName != "System.Windows.Controls.TextBoxView")
                {
                    if (objFrameworkElementCurrent is Evtaren.UserControls.GsTextBox)
                    {
                        objTextBox = objFrameworkElementCurrent as Evtaren.UserControls.GsTextBox;
                    }
                    objValidationManager = new ValidationManager();
                    if (objValidationManager.Validator(objFrameworkElementCurrent) == false)
                    {
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }
                    if (e.Handled == false && objTextBox != null)
                    {
                        e.Handled = ValidateValues(objTextBox);
                    }
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                objTextBox = null;
            }
        }

        /// <summary>
        /// Up and Down move the selection in code after the same validation that clicks use; a
        /// failed check leaves the row unchanged. Up does nothing on row 0.
        /// </summary>
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Up && (sender as DataGrid).SelectedIndex > 0)
                {
                    ValidatePreviewKeyDown(e);
                    if (e.Handled == false)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex - 1;
                        objCommonFunctions.DataGridControlRetriveFocus((sender as DataGrid), objFrameworkElementCurrent);
                    }
                }
                else if (e.Key == Key.Down && (sender as DataGrid).SelectedIndex <= (sender as DataGrid).Items.Count)
                {
                    ValidatePreviewKeyDown(e);
                    if (e.Handled == false)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex + 1;
                        objCommonFunctions.DataGridControlRetriveFocus((sender as DataGrid), objFrameworkElementCurrent);
                    }
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }

        /// <summary>
        /// After an arrow-key move, the text in the focused lookup box is selected again.
        /// </summary>
        private void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    if (objFrameworkElementCurrent is Evtaren.UserControls.GsTextBox)
                    {
                        ((Evtaren.UserControls.GsTextBox)objFrameworkElementCurrent).SelectAll();
                    }
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
            }
        }

        /// <summary>
        /// A click on a grid reloads the settings table from the server for the selected
        /// application and refreshes the lookup descriptions.
        /// </summary>
        private void DataGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                LoadSystemVariables();
                GetNames();
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
            }
        }
        #endregion

        #region Tab Events

        /// <summary>
        /// Clicking the settings tab is swallowed in search mode. If the application box is empty
        /// and an application is selected, a blank settings row is added. Clicking another tab
        /// first asks about unsaved work and then selects tab 1 unless the answer stopped it.
        /// </summary>
        private void TabItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.Source is TabItem)
                {
                    if (e.Source == tabitemSystemVariable)
                    {
                        if (boolSearch == true)
                        {
                            e.Handled = true;
                        }
                        if (txtApplication.Text.Trim().Length == 0 && datagridApplicationVariables.SelectedItem is DataRowView)
                        {
                            BtnNew_Click(null, null);
                        }
                    }
                    else
                    {
                        if (btnSave.Focus() == true && boolSave == true)
                        {
                            e.Handled = SaveConfirmation();
                        }
                        if (e.Handled == false)
                        {
                            tabUserGroups.SelectedIndex = 1;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }

        /// <summary>
        /// Same rules as the mouse handler, applied when keyboard focus reaches a tab.
        /// </summary>
        private void TabItem_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                if (e.Source is TabItem)
                {
                    if (e.Source == tabitemSystemVariable)
                    {
                        if (boolSearch == true)
                        {
                            e.Handled = true;
                        }
                        if (txtApplication.Text.Trim().Length == 0 && datagridApplicationVariables.SelectedItem is DataRowView)
                        {
                            BtnNew_Click(null, null);
                        }
                    }
                    else
                    {
                        if (btnSave.Focus() == true && boolSave == true)
                        {
                            e.Handled = SaveConfirmation();
                        }
                        if (e.Handled == false)
                        {
                            tabUserGroups.SelectedIndex = 1;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }
#endregion

        /// <summary>
        /// Reloads the current page of applications with the current filter, sort and row window.
        /// The old table's RowChanged handler is removed before the table is dropped. The new
        /// table's handler is attached only after LoadData, so binding the rows does not mark them.
        /// </summary>
        private void LoadApplication()
        {
            int intCurrentRow = 0;
            try
            {
                objGsApplications = new Applications(objCommonFunctions.StringInfo(Tag.ToString()));
                if (objDataTableApplication != null)
                {
                    objDataTableApplication.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                    intCurrentRow = datagridApplicationVariables.SelectedIndex;
                    objDataTableApplication = null;
                }
                // Also sets intTotalRecord, which the paging handlers and PageSettings rely on.
                objDataTableApplication = objGsApplications.Search(stringExpression, stringShortingColumn + stringShortingOrder, intRecordFrom, intRecordTo, out intTotalRecord, out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    objCommonFunctions.LoadData(datagridApplicationVariables, objDataTableApplication, null, intCurrentRow);
                    objDataTableApplication.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
                    // The first row is selected after every load, whatever index was saved before
                    // the reload.
                    datagridApplicationVariables.SelectedIndex = 0;
                    PageSettings();
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                    // On failure the grid is emptied, but the paging labels keep their previous
                    // values.
                    datagridApplicationVariables.ItemsSource = null;
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                // Runs on success, failure or exception, so the loaded values never count as user
                // edits.
                GsControlUpdated.boolUpdate = false;
            }
        }

        /// <summary>
        /// Replaces the settings table with the rows of the selected application. The old table's
        /// handler is removed first and the new one is attached after binding. With no application
        /// selected, both the grid and the detail panel are emptied.
        /// </summary>
        private void LoadSystemVariables()
        {
            int intCurrentRow = 0, intVariablesTotal;
            try
            {
                if (datagridApplicationVariables.SelectedItem is DataRowView)
                {
                    objSystemVariables = new SystemVariables(objCommonFunctions.StringInfo(Tag.ToString()));
                    if (objDataTableSystemVariables != null)
                    {
                        objDataTableSystemVariables.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                        intCurrentRow = datagridSystemVariables.SelectedIndex;
                        objDataTableSystemVariables = null;
                    }
                    string stringCode = ((DataRowView)datagridApplicationVariables.SelectedItem).Row["appId"].ToString();
                    // Fetches only rows 1..2 that match the selected appId, with quotes doubled.
                    // Its count goes to intVariablesTotal, so intTotalRecord stays the applications
                    // total that the paging code reads.
                    objDataTableSystemVariables = objSystemVariables.Search("id ='" + stringCode.Replace("'", "''") + "'", "", 1, 2, out intVariablesTotal, out stringStatus, out stringResult);
                    if (stringStatus == "SUCCESS")
                    {
                        objCommonFunctions.LoadData(datagridSystemVariables, objDataTableSystemVariables, objCheckBoxUserHeader, intCurrentRow);
                        // Binds the detail panel to the default collection view of the same table
                        // the grid shows.
                        grdSystemVariables.DataContext = CollectionViewSource.GetDefaultView(objDataTableSystemVariables);
                        objDataTableSystemVariables.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
                        if (objFrameworkElementCurrent != null)
                        {
                            objFrameworkElementCurrent.Focus();
                        }
                        // An application with no settings rows gets a blank row at once through
                        // BtnNew_Click.
                        if (objDataTableSystemVariables.Rows.Count == 0)
                        {
                            BtnNew_Click(null, null);
                        }
                    }
                    else
                    {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                        datagridSystemVariables.ItemsSource = null;
                        grdSystemVariables.DataContext = null;
                    }
                }
                else
                {
                    datagridSystemVariables.ItemsSource = null;
                    grdSystemVariables.DataContext = null;
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                GsControlUpdated.boolUpdate = false;
            }
        }

        /// <summary>
        /// A row added since the last load is simply removed. boolSave is cleared once no rows with
        /// an "I" or "U" indicator remain. A saved row is kept, given delmark "Y", and saved as an
        /// update.
        /// </summary>
        private void DeleteSystemVariables()
        {
            try
            {
                objDataRow = ((DataRowView)datagridSystemVariables.SelectedItem).Row;
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableSystemVariables.Rows.Remove(objDataRow);
                    if (objDataTableSystemVariables.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    // Setting the mark already raises Datatable_RowChanged, but that pass may run
                    // with boolUpdate false and only clear DML_Flag. Forcing boolUpdate and
                    // calling SetDMLIndicator again marks the row "U".
                    objDataRow["delmark"] = "Y";
                    GsControlUpdated.boolUpdate = true;
                    SetDMLIndicator(objDataRow);
                    boolSave = true;
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }

        /// <summary>
        /// Opens the lookup list unless the single-window check for "wndHelpWindow" reports one
        /// already open. The id and name columns and GsFieldSource are set from which box asked.
        /// After the modal list closes, a box placed directly in a Grid hides the LOV controls and
        /// moves focus to the next control, and the box's final text is copied to
        /// CommonFunctions.stringID.
        /// </summary>
        private void ListReferenceLOV(Evtaren.UserControls.GsTextBox objGsTextBox)
        {
            bool result = false;
            ListOfValues objListOfValues;
            try
            {
                this.Cursor = Cursors.Wait;
                result = CommonFunctions.ShowSingleWindow("wndHelpWindow");
                if (result == false)
                {
                    objListOfValues = new ListOfValues();
                    objListOfValues.Owner = this;
                    if (objGsTextBox == txtSVLanguage)
                    {
                        objListOfValues._stringID = "id";
                        objListOfValues._stringName = "languageName";

                        objGsTextBox.GsFieldSource = "Language";
                    }
                    else if (objGsTextBox == txtDateTimeFormat)
                    {

                        objListOfValues._stringID = "ID";
                        objListOfValues._stringName = "shortDatePattern";

                        objGsTextBox.GsFieldSource = "DateTimeFormat";
                    }
                    objListOfValues._objGsTextBox = objGsTextBox;
                    objListOfValues.ShowDialog();
                    if (objGsTextBox.Parent is Grid)
                    {
                        btnLOV.IsEnabled = false;
                        imgLOV.Visibility = System.Windows.Visibility.Hidden;
                        objGsTextBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    }
                    CommonFunctions.stringID = ((TextBox)objGsTextBox).Text.Trim();
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                objListOfValues = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Fills the descriptions of the language, application and date-time boxes from three
        /// lookups. Each lookup reports its own error and does not stop the others. The local
        /// objGsApplications hides the field, so the field still holds the instance created by
        /// LoadApplication.
        /// </summary>
        private void GetNames()
        {
            try
            {
                Language objLanguage = new Language(objCommonFunctions.StringInfo(Tag.ToString()));
                String stringDefaultDescription;
                stringDefaultDescription = objLanguage.GetDescription(txtSVLanguage.Text.Trim(), "N", out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    txtSVLanguage.GsDescription = stringDefaultDescription;
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                }

                Applications objGsApplications = new Applications(objCommonFunctions.StringInfo(Tag.ToString()));
                stringDefaultDescription = objGsApplications.GetDescription(txtApplication.Text.Trim(), "N", out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    txtApplication.GsDescription = stringDefaultDescription;
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                }
                CustomDateFormat objGsFormat = new CustomDateFormat(objCommonFunctions.StringInfo(Tag.ToString()));
                stringDefaultDescription = objGsFormat.GetDescription(txtDateTimeFormat.Text.Trim(), "N", out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    txtDateTimeFormat.GsDescription = stringDefaultDescription;
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }

        /// <summary>
        /// Returns true when the caller must stop its action. Yes saves and returns true only if
        /// boolSave is still set afterwards, meaning the save did not complete. No rejects every
        /// change since the last accept, selects row 0, clears boolSave and returns false. Cancel
        /// puts focus back in the settings grid and returns true. An exception also returns true.
        /// </summary>
        private bool SaveConfirmation()
        {
            try
            {
                objMessageBoxResult = CommonFunctions.ShowConfirmMessage();
                if (objMessageBoxResult == MessageBoxResult.Yes)
                {
                    BtnEdit_Click(null, null);
                    if (boolSave == true)
                    {
                        return true;
                    }
                }
                else if (objMessageBoxResult == MessageBoxResult.No)
                {
                    // RejectChanges removes rows added since the last AcceptChanges and restores
                    // edited rows to their earlier values.
                    objDataTableSystemVariables.RejectChanges();
                    datagridSystemVariables.SelectedIndex = 0;
                    boolSave = false;
                    return false;
                }
                else if (objMessageBoxResult == MessageBoxResult.Cancel)
                {
                    objCommonFunctions.DataGridControlRetriveFocus(datagridSystemVariables, null);
                    return true;
                }
                return false;
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
                return true;
            }
        }

        /// <summary>
        /// Returns true when the value is invalid or checking it threw an exception; callers use
        /// that as e.Handled or e.Cancel. The check runs only outside search mode, for non-blank
        /// GsDBConnection boxes, with a row selected in the current grid. A null description means
        /// the value does not exist. A non-SUCCESS status shows the error but still returns false.
        /// </summary>
        private bool ValidateValues(Evtaren.UserControls.GsTextBox objGsTextBox)
        {
            bool result = false;
            try
            {
                if (boolSearch == false && objGsTextBox.Text.Trim().Length > 0 && objGsTextBox.GsDBConnection == true && objDataGridCurrent.SelectedItem is DataRowView)
                {
                    string stringCheckFlag;
                    if (result == false && objGsTextBox == txtSVLanguage)
                    {
                        Language objLanguage = new Language(objCommonFunctions.StringInfo(Tag.ToString()));
                        stringCheckFlag = objLanguage.GetDescription(txtSVLanguage.Text.Trim(), "N", out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (stringCheckFlag == null)
                            {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                result = true;
                            }
                            else
                            {
                                objGsTextBox.GsDescription = stringCheckFlag;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                    else if (result == false && objGsTextBox.Tag != null && objGsTextBox == txtDateTimeFormat)
                    {
                        CustomDateFormat objGsFormat = new CustomDateFormat(objCommonFunctions.StringInfo(Tag.ToString()));
                        stringCheckFlag = objGsFormat.GetDescription(objGsTextBox.Text.Trim(), "N", out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (stringCheckFlag == null)
                            {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                result = true;
                            }
                            else
                            {
                                objGsTextBox.GsDescription = stringCheckFlag;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                }
                return result;
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
                return true;
            }
        }

        /// <summary>
        /// Shared check before a grid row changes by keyboard: the general validator and then the
        /// lookup check. e.Handled is set when either one fails, and focus goes back to the control
        /// when the general validator fails.
        /// </summary>
        private void ValidatePreviewKeyDown(KeyEventArgs e)
        {
            Evtaren.UserControls.GsTextBox objTextBox = null;
            try
            {
                if (objFrameworkElementCurrent != null)
                {
                    if (objFrameworkElementCurrent is Evtaren.UserControls.GsTextBox)
                    {
                        objTextBox = objFrameworkElementCurrent as Evtaren.UserControls.GsTextBox;
                    }
                    objValidationManager = new ValidationManager();
                    if (objValidationManager.Validator(objFrameworkElementCurrent) == false)
                    {
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }
                    if (e.Handled == false && objTextBox != null)
                    {
                        e.Handled = ValidateValues(objTextBox);
                    }
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
            finally
            {
                objTextBox = null;
            }
        }

        /// <summary>
        /// Raised for every change to either loaded table, including changes made by bindings;
        /// SetDMLIndicator decides whether the change counts.
        /// </summary>
        private void Datatable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                SetDMLIndicator(e.Row);
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }

        /// <summary>
        /// The handler is detached during the writes because writing DML_Flag or DML_Indicator
        /// would raise RowChanged again and re-enter this method. New rows always set boolSave and
        /// DML_Flag true. A modified row not yet "U" is marked "U" with update audit information
        /// only when boolUpdate is true, and DML_Flag is set to false in both cases. Unchanged rows
        /// and rows already marked "U" are left alone.
        /// </summary>
        private void SetDMLIndicator(DataRow objDataRowCurrent)
        {
            try
            {
                objDataRowCurrent.Table.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                if (objDataRowCurrent.RowState == DataRowState.Added)
                {
                    boolSave = true;
                    objDataRowCurrent["DML_Flag"] = true;
                }
                else if (objDataRowCurrent.RowState == DataRowState.Modified && objDataRowCurrent["DML_Indicator"].ToString() != "U")
                {
                    if (GsControlUpdated.boolUpdate == true)
                    {
                        boolSave = true;
                        objDataRowCurrent["DML_Indicator"] = "U";
                        objCommonFunctions.FillAuditrialInfo(false, objDataRowCurrent);
                    }
                    objDataRowCurrent["DML_Flag"] = false;
                }
                objDataRowCurrent.Table.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }

        private void PageSettings()
        {
            //currPage and maxPage are calculated based on the recordFrom and recordTo and total records
            try
            {
                Int32 intTotalPage, intCurrPage;

                // Example: total 25, page size 10 gives 2 + 1 = 3 pages; a window starting at 21
                // gives 21/10 = 2 + 1 = page 3, so "3/3" is shown, Next/Last are disabled and
                // First/Previous are enabled.
                if (intTotalRecord <= intMaxRow)
                {
                    intTotalPage = 1;
                }
                else
                {
                    intTotalPage = (intTotalRecord / (intMaxRow) + (intTotalRecord % (intMaxRow) == 0 ? 0 : 1));
                }
                if (intRecordFrom <= intMaxRow)
                {
                    intCurrPage = 1;
                }
                else
                {
                    intCurrPage = (intRecordFrom / (intMaxRow) + (intRecordFrom % (intMaxRow) == 0 ? 0 : 1));
                }
                //show the current page and maxPage
                txtPageNo.Text = intCurrPage.ToString() + "/" + intTotalPage.ToString();

                // Both are disabled first so that a single page ends with all four buttons off.
                btnFirst.IsEnabled = false;
                btnPrevious.IsEnabled = false;
                //enable / disable buttons based on the currPage and maxPapge
                if (intTotalPage == 1)
                {
                    btnNext.IsEnabled = false;
                    btnLast.IsEnabled = false;
                    btnFirst.IsEnabled = false;
                    btnPrevious.IsEnabled = false;
                }
                else
                {
                    if (intCurrPage == intTotalPage)
                    {
                        btnNext.IsEnabled = false;
                        btnLast.IsEnabled = false;
                    }
                    else
                    {
                        btnNext.IsEnabled = true;
                        btnLast.IsEnabled = true;
                    }
                    if (intCurrPage == 1)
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
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }

        /// <summary>
        /// Bound commands can run only while the LOV image is visible, which TextBox_GotFocus and
        /// TextBox_PreviewLostKeyboardFocus limit to the time a lookup box has focus.
        /// </summary>
        private void CommandBinding_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (imgLOV.Visibility == System.Windows.Visibility.Visible)
                {
                    e.CanExecute = true;
                }
                else
                {
                    e.CanExecute = false;
                }
            }
            catch (Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }
    }
}
