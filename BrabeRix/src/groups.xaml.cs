/*
 * Runs a window that edits groups in one grid and shows, in a second grid, the user memberships of
 * whichever group row is selected. LoadGroupList and LoadUserGroupList fill both grids one page at
 * a time from server proxies. They use shared paging fields, a sort column and order, and a filter
 * expression built in search mode. Each load attaches Datatable_RowChanged, which routes row edits
 * to SetDMLIndicator; that marks rows for insert or update and raises boolSave. BtnEdit_Click
 * saves the marked rows of both tables. SaveConfirmation runs before paging, sorting, searching,
 * switching groups or closing would throw unsaved changes away.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Configuration;
using Evtaren.UserControls;
using Microsoft.Win32;
using Evtaren.G8Proxy.FileTransfer;
using System.Security.Cryptography;
using Evtaren.G8Proxy.Server;
using GSValidationManager;
namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for groups.xaml
    /// </summary>
    public partial class Group : Window
    {
        #region Finals and Variables

        /// <summary>
        /// Group proxy. LoadGroupList creates a new one on every load, and BtnEdit_Click and
        /// ValidateValues use the latest instance, so a load has to happen before either of them
        /// runs.
        /// </summary>
        Evtaren.G8Proxy.Server.Groups objUserGroup;
        CommonFunctions objCommonFunctions;
        GSValidationManager.ValidationManager objValidationManager;
        /// <summary>
        /// Table bound to datagridGroup and replaced on every load. Its rows carry DML_INDICATOR
        /// ('I' or 'U' marks a row to save), DML_Flag, delmark and audit columns.
        /// </summary>
        DataTable objDataTableGroup;
        DataRow objDataRow;
        string[] stringResult;
        /// <summary>
        /// Filter for the group search: an OR of Like conditions built by the second click of
        /// BtnFind_Click. An empty string means the server search runs unfiltered.
        /// </summary>
        string stringExpression = "";
        /// <summary>
        /// True while either table holds marked changes. SetDMLIndicator and DeleteGroup set it. A
        /// completed save, a No in SaveConfirmation, removing the last new row, or running a search
        /// clears it. Paging, sorting and closing read it to decide whether to ask first.
        /// </summary>
        bool boolSave;
        /// <summary>
        /// True between the two clicks of BtnFind_Click, while the current grid holds a single
        /// criteria row instead of data. In that state New, Delete, Save, the close check and
        /// ValidateValues do nothing.
        /// </summary>
        bool boolSearch;
        int intTotalRecord;
        /// <summary>
        /// Column and order are joined into the sort argument: "groupId" + " ASC" gives "groupId
        /// ASC". The leading space in the order value is what separates the two words.
        /// </summary>
        string stringShortingColumn = "groupId";
        string stringShortingOrder = " ASC";
        string stringStatus = "";

        /// <summary>
        /// Inclusive, 1-based row range of the group page on screen. With PageRowCount set to 10,
        /// page 3 covers rows 21 to 30.
        /// </summary>
        int intRecordFrom = 1;
        int intRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
        /// <summary>
        /// Page size used by both grids. Every paging step and page-number calculation moves by
        /// this amount.
        /// </summary>
        int intMaxRow = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);

        /// <summary>
        /// Grid that last got focus. Find, sorting, the record buttons and the audit button act on
        /// this grid rather than on a fixed one.
        /// </summary>
        DataGrid objDataGridCurrent;
        /// <summary>
        /// Element that last got focus in TextBox_GotFocus. Validation before moving rows or
        /// clicking elsewhere runs against it, and focus is handed back to it after reloads.
        /// </summary>
        FrameworkElement objFrameworkElementCurrent;
        /// <summary>
        /// Header check box of the delmark column, captured on first load and kept in step with the
        /// row check boxes by CheckBox_Click.
        /// </summary>
        CheckBox objCheckBoxUserHeader;
        MessageBoxResult objMessageBoxResult;

        /// <summary>
        /// Group grid selection at mouse-down. Datagrid_MouseLeftButtonUp compares it with the
        /// selection at mouse-up to tell whether the click picked another group.
        /// </summary>
        int intLastSelectedIndex;

        /// <summary>
        /// The user-group grid state mirrors the group grid: its own proxy, table, filter, sort and
        /// page range. It shares intMaxRow and is reloaded whenever the selected group changes.
        /// </summary>
        Evtaren.G8Proxy.Server.UserGroups objUserGroups;
        DataTable objDataTableUserGroups;
        string stringUserGroupExpression = "";
        string stringUserGroupShortingColumn = "userId";
        string stringUserGroupShortingOrder = " ASC";
        int intUserGroupTotalRecord;
        CheckBox objCheckBoxUserGroupHeader;
        int intUserGroupRecordFrom = 1;
        int intUserGroupRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
        #endregion

        #region Methods

        public Group()
        {
            // Created before the try so that the catch can still report through ShowException if
            // InitializeComponent throws.
            objCommonFunctions = new CommonFunctions(this);
            try
            {
                InitializeComponent();
                objCommonFunctions.WindowHeight(this);
                objDataGridCurrent = datagridGroup;
                // Both grids go to AddDataGridColumn together with the window's Tag. The same Tag,
                // through StringInfo, keys the proxies created in LoadGroupList and
                // LoadUserGroupList.
                objCommonFunctions.AddDataGridColumn(Tag.ToString(), new DataGrid[] { datagridGroup, datagridUserGroup }, "id", this);
            }

            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }

        }

        #endregion

        #region Control Events

        private void WindowSecurity_Loaded(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                Topmost = false;
                // Groups load first because LoadUserGroupList only fills its grid when the group
                // grid has a selected DataRowView.
                LoadGroupList();
                LoadUserGroupList();
                // LoadUserGroupList ends by moving focus to the user-group grid, so the current
                // grid is set back to the group grid here.
                objDataGridCurrent = datagridGroup;
                objCommonFunctions.ShowTaskbar(this);
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        private void WindowSecurity_Closing(object sender, CancelEventArgs e)
        {
            bool boolValidationError = false;

            try
            {
                // In search mode the grid holds only a criteria row, so the window closes without
                // checks. Otherwise a pending GsTextBox first goes through the uniqueness check,
                // and a failure cancels the close.
                if (boolSearch == false)
                {

                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        boolValidationError = ValidateValues((GsTextBox)objFrameworkElementCurrent);
                    }
                    if (boolValidationError == false)
                    {
                        // If btnSave can take focus and changes are pending, SaveConfirmation
                        // decides: Yes saves and cancels the close only if the save failed, No
                        // discards, Cancel keeps the window. With nothing pending the window
                        // closes. The last branch is focus refused while changes are pending,
                        // which cancels the close.
                        if (btnSave.Focus() && boolSave)
                        {
                            e.Cancel = this.SaveConfirmation();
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
                // Called on every path, including search mode, after e.Cancel has been decided.
                objCommonFunctions.ParentShowInTaskbar(this, e);
                
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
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

                // The key stored in App.objShortcutKey opens the shortcut list. ShowSingleWindow
                // returning false means none is open yet, and the new dialog receives this
                // window's CommandBindings to list.
                if (e.Key == App.objShortcutKey)
                {
                    if (CommonFunctions.ShowSingleWindow("ShortCutKeys1") == false)
                    {
                        objShortCutKeys = new ShortCutKeys();
                        objShortCutKeys._objCommandBindingCol = CommandBindings;
                        objShortCutKeys.Owner = this;
                        objShortCutKeys.Topmost = true;
                        objShortCutKeys.ShowDialog();
                    }

                }

            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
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
                if (this.WindowState == WindowState.Minimized)
                {
                    if (this.Owner != null)
                    {
                    }
                }
                else if (this.WindowState == WindowState.Normal)
                {
                    // Restoring to normal size is turned straight back into Maximized, so the
                    // window is only ever maximized or minimized.
                    this.WindowState = WindowState.Maximized;
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
        }

        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (boolSearch == false)
                {
                    // InsertNew runs only if btnNew can take focus, so a text box that fails
                    // validation blocks adding a row. The user-group grid is then reloaded for
                    // whatever group row is now selected.
                    if (btnNew.Focus())
                    {
                        objCommonFunctions.InsertNew(objDataTableGroup, datagridGroup);
                    }
                    LoadUserGroupList();

                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            bool boolSaveSuccessful = true;
            bool boolEmptyRow = false;
            bool boolSaveSuccessfulUserGroup = true;
            try
            {
                // Save handler, also called by SaveConfirmation with null arguments, which it
                // never reads. It saves only outside search mode, with changes pending, and after
                // btnSave has taken focus, so a text box that refuses to lose focus stops the
                // save.
                if ((boolSearch == false) && (btnSave.Focus()) && boolSave)
                {
                    // saving group grid

                    if (objDataTableGroup != null && (objDataTableGroup.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0))
                    {
                        boolEmptyRow = objCommonFunctions.EmptyVerification(datagridGroup);
                        if (boolEmptyRow == false)
                        {
                            // Save reports through stringStatus; any status other than SUCCESS
                            // shows the messages in stringResult.
                            boolSaveSuccessful = objUserGroup.Save(objDataTableGroup, out stringStatus, out stringResult);
                            {
                                if (stringStatus != "SUCCESS")
                                {
                                    objCommonFunctions.ShowErrorMessage(stringResult);
                                }
                            }
                        }
                    }

                    // Saving User Group grid...

                    if (boolSaveSuccessful && (boolEmptyRow == false) && (objDataTableUserGroups != null) && (objDataTableUserGroups.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0) && boolSave)
                    {
                        boolSaveSuccessfulUserGroup = objUserGroups.Save(objDataTableUserGroups, out stringStatus, out stringResult);
                        {
                            if (stringStatus != "SUCCESS")
                            {
                                objCommonFunctions.ShowErrorMessage(stringResult);
                            }
                        }
                    }

                    // Both lists are reloaded and boolSave is cleared only when both steps
                    // succeeded. A failure or an empty row leaves boolSave true, and
                    // SaveConfirmation reads that as a reason to stop the caller's action.
                    if (boolSaveSuccessfulUserGroup)
                    {
                        if (boolSaveSuccessful && (boolEmptyRow == false))
                        {
                            objCommonFunctions.ShowWindowMessage(MessageWindowTypes.SaveTransaction);
                            LoadGroupList();
                            LoadUserGroupList();
                            boolSave = false;
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (boolSearch == false)
                {
                    // DeleteGroup either removes the row or soft-deletes it. In search mode the
                    // button does nothing, so the criteria row cannot be deleted.
                    DeleteGroup();
                }

            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            DataRow objDataRowSearch;
            string stringWhereCondtion = "";
            try
            {
                if (boolSearch == false)
                {
                    // First click: switch to search mode. Unsaved changes are confirmed first, and
                    // a true result (Cancel, or a Yes whose save failed) sets e.Handled and leaves
                    // the grids untouched.
                    if ((btnSearch.Focus()) && boolSave)
                    {
                        e.Handled = this.SaveConfirmation();
                    }
                    if (e.Handled == false)
                    {
                        if (objDataGridCurrent == datagridGroup)
                        {
                            // Searching the group grid empties both tables, because the user-group
                            // rows belong to a group row that is about to go. One blank row is
                            // then added to take the criteria.
                            objDataTableGroup.Clear();
                            if (objDataTableUserGroups != null)
                            {
                                objDataTableUserGroups.Clear();
                            }
                            //Creates a new datarow for search conditions
                            objDataRowSearch = objDataTableGroup.NewRow();
                            objCommonFunctions.FillAuditrialInfo(true, objDataRowSearch);
                            // Set to an empty string so this column adds no condition unless the
                            // user fills it; the user-group branch does the same for access.
                            objDataRowSearch["delmark"] = "";
                            objDataTableGroup.Rows.Add(objDataRowSearch);
                        }
                        else if (objDataGridCurrent == datagridUserGroup)
                        {
                            objDataTableUserGroups.Clear();
                            objDataRowSearch = objDataTableUserGroups.NewRow();
                            objCommonFunctions.FillAuditrialInfo(true, objDataRowSearch);
                            objDataRowSearch["delmark"] = "";
                            objDataRowSearch["access"] = "";
                            objDataTableUserGroups.Rows.Add(objDataRowSearch);
                        }
                        // Selects the criteria row and focuses the grid so the user can type into
                        // it. boolSearch makes the next click run the search instead.
                        objDataGridCurrent.SelectedIndex = 0;
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                        boolSearch = true;
                    }
                }
                else
                {
                    // Second click: each non-empty cell of the selected criteria row becomes
                    // "column Like 'value'", and the conditions are joined with OR. Both filters
                    // are reset first so stale conditions cannot stay in place.
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        stringExpression = "";
                        stringUserGroupExpression = "";
                        objDataRowSearch = ((DataRowView)objDataGridCurrent.SelectedItem).Row;
                        foreach (DataGridColumn objDataGridColumn in objDataGridCurrent.Columns)
                        {//if textbox is empty,dont include this in expression
                            if (objDataRowSearch[objDataGridColumn.SortMemberPath].ToString().Trim().Length > 0)
                            {//if not contains % add %
                                // A value without % gets one appended, so "adm" matches values
                                // starting with adm. A value already containing % is used as
                                // typed. The appended form is also written back into the criteria
                                // row.
                                if (objDataRowSearch[objDataGridColumn.SortMemberPath].ToString().Trim().Contains("%") == false)
                                {
                                    objDataRowSearch[objDataGridColumn.SortMemberPath] = objDataRowSearch[objDataGridColumn.SortMemberPath] + "%";
                                }
                                // Single quotes are doubled, so a value such as a'b stays inside
                                // the quoted literal as a''b.
                                stringWhereCondtion = stringWhereCondtion + objDataGridColumn.SortMemberPath + " Like '" + objDataRowSearch[objDataGridColumn.SortMemberPath].ToString().Replace("'", "''") + "' OR ";
                            }
                        }
                        if (stringWhereCondtion.Length > 0)
                        {
                            // Removes the trailing "OR " (three characters). Criteria groupId =
                            // "AD" alone become "groupId Like 'AD%' " with one space left at the
                            // end; an empty criteria row leaves the filter empty.
                            stringWhereCondtion = stringWhereCondtion.Remove(stringWhereCondtion.Length - 3);
                        }
                        if (objDataGridCurrent == datagridGroup)
                        {
                            // A group search restarts at page 1 and then reloads the user groups
                            // for the first matching group, with the user-group filter already
                            // cleared above.
                            stringExpression = stringWhereCondtion;
                            intRecordFrom = 1;
                            intRecordTo = intMaxRow;
                            LoadGroupList();
                            // Adding the criteria row went through RowChanged and raised boolSave,
                            // so it is cleared together with boolSearch. LoadUserGroupList runs
                            // after boolSearch is false.
                            boolSave = boolSearch = false;
                            LoadUserGroupList();
                        }
                        else if (objDataGridCurrent == datagridUserGroup)
                        {
                            stringUserGroupExpression = stringWhereCondtion;
                            intUserGroupRecordFrom = 1;
                            intUserGroupRecordTo = intMaxRow;
                            LoadUserGroupList();
                            boolSave = boolSearch = false;
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // The clicked button is focused first, so a text box that fails validation blocks
                // paging. Pending changes then go through SaveConfirmation, whose true result
                // stops the move.
                if ((sender as Button).Focus() && boolSave)
                {
                    e.Handled = this.SaveConfirmation();
                }

                if (e.Handled == false)
                {
                    // btnNext4 pages the user-group grid; any other sender pages the group grid.
                    if (sender == btnNext4)
                    {
                        // Moves one page forward. With 10 rows per page, 25 in total and range
                        // 11–20, 35 > 20 holds and the range becomes 21–30. PageSettings disables
                        // the button on the last page.
                        if (intUserGroupTotalRecord + intMaxRow > intUserGroupRecordTo)
                        {
                            intUserGroupRecordFrom = intUserGroupRecordFrom + intMaxRow;
                            intUserGroupRecordTo = intUserGroupRecordTo + intMaxRow;
                            LoadUserGroupList();
                        }
                    }
                    else
                    {
                        if (intTotalRecord + intMaxRow > intRecordTo)
                        {
                            intRecordFrom = intRecordFrom + intMaxRow;
                            intRecordTo = intRecordTo + intMaxRow;
                            LoadGroupList();
                            // for usergroup
                            intUserGroupRecordFrom = 1;
                            // Any change of group page resets the user-group grid to its first
                            // unfiltered page, because its rows depend on the newly selected
                            // group.
                            intUserGroupRecordTo = intMaxRow;
                            stringUserGroupExpression = "";
                            LoadUserGroupList();
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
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
                if ((sender as Button).Focus() && boolSave)
                {
                    e.Handled = this.SaveConfirmation();
                }
                if (e.Handled == false)
                {
                    if (sender == btnPrevious4)
                    {
                        // Steps back one page unless already at row 1; for example, 21–30 becomes
                        // 11–20.
                        if (intUserGroupRecordFrom > 1)
                        {
                            intUserGroupRecordFrom = intUserGroupRecordFrom - intMaxRow;
                            intUserGroupRecordTo = intUserGroupRecordTo - intMaxRow;
                            LoadUserGroupList();
                        }
                    }
                    else
                    {
                        if (intRecordFrom > 1)
                        {
                            intRecordFrom = intRecordFrom - intMaxRow;
                            intRecordTo = intRecordTo - intMaxRow;
                            LoadGroupList();
                            //for usergroup
                            intUserGroupRecordFrom = 1;
                            intUserGroupRecordTo = intMaxRow;
                            stringUserGroupExpression = "";
                            LoadUserGroupList();
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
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
                if ((sender as Button).Focus() && boolSave)
                {
                    e.Handled = this.SaveConfirmation();
                }
                if (e.Handled == false)
                {
                    // btnFirst4 resets only the user-group range. The group button also resets the
                    // user-group grid to page 1 without a filter.
                    if (sender == btnFirst4)
                    {
                        intUserGroupRecordFrom = 1;
                        intUserGroupRecordTo = intMaxRow;
                        LoadUserGroupList();
                    }
                    else
                    {
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        LoadGroupList();
                        //for usergroup
                        intUserGroupRecordFrom = 1;
                        intUserGroupRecordTo = intMaxRow;
                        stringUserGroupExpression = "";
                        LoadUserGroupList();
                    }
                }

            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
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
                if ((btnLast).Focus() && boolSave)
                {
                    e.Handled = this.SaveConfirmation();
                }
                if (e.Handled == false)
                {

                    if (sender == btnLast4)
                    {
                        // Works out the last page from the total. With 10 per page and 30 rows (an
                        // exact multiple), the range is 30 − 9 = 21 to 30. With 25 rows, 25/10 = 2
                        // full pages, so the range is 21 to 30.
                        if (intUserGroupTotalRecord % intMaxRow == 0)
                        {
                            intUserGroupRecordFrom = (((intUserGroupTotalRecord / intMaxRow) * intMaxRow) - (intMaxRow - 1));
                            intUserGroupRecordTo = (intUserGroupTotalRecord / intMaxRow) * intMaxRow;
                        }
                        else
                        {
                            intUserGroupRecordFrom = (((intUserGroupTotalRecord / intMaxRow) * intMaxRow) + 1);
                            intUserGroupRecordTo = ((intUserGroupTotalRecord / intMaxRow) + 1) * intMaxRow;
                        }
                        LoadUserGroupList();
                    }
                    else
                    {
                        // Same calculation for the group grid: 40 rows give 31–40, and 41 rows
                        // give 41–50.
                        if (intTotalRecord % intMaxRow == 0)
                        {
                            intRecordFrom = (((intTotalRecord / intMaxRow) * intMaxRow) - (intMaxRow - 1));
                            intRecordTo = (intTotalRecord / intMaxRow) * intMaxRow;
                        }
                        else
                        {
                            intRecordFrom = (((intTotalRecord / intMaxRow) * intMaxRow) + 1);
                            intRecordTo = ((intTotalRecord / intMaxRow) + 1) * intMaxRow;
                        }
                        LoadGroupList();
                        //for usergroup
                        intUserGroupRecordFrom = 1;
                        intUserGroupRecordTo = intMaxRow;
                        stringUserGroupExpression = "";
                        LoadUserGroupList();
                    }
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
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
                Close();
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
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
                // Opens the audit dialog for the selected row of the current grid. This needs a
                // selected DataRowView and the same ShowSingleWindow check on the shortcut window
                // to return false.
                if (CommonFunctions.ShowSingleWindow("ShortCutKeys1") == false && objDataGridCurrent.SelectedItem is DataRowView)
                {
                    Audit objAudit = new Audit();
                    objAudit._objDataRowView = objDataGridCurrent.SelectedItem as DataRowView;
                    objAudit.Owner = this;
                    objAudit.Topmost = true;
                    objAudit.ShowDialog();
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        private void BtnNextRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The record buttons move the selection only within the loaded page. Focusing
                // btnHome first lets a text box that fails validation keep focus and cancel the
                // move.
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // −1 means no selection: the selection does not move and no message is
                        // shown.
                        if (objDataGridCurrent.SelectedIndex != -1 && objDataGridCurrent.SelectedIndex != (objDataGridCurrent.Items.Count - 1))
                        {
                            objDataGridCurrent.SelectedIndex = objDataGridCurrent.SelectedIndex + 1;
                            objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem);
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                        }
                        else if ((objDataGridCurrent.SelectedIndex == (objDataGridCurrent.Items.Count - 1)))
                        {
                            objCommonFunctions.ShowInformationMessage("You are in last record");
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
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
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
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
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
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
                        if (objDataGridCurrent.SelectedIndex != (objDataGridCurrent.Items.Count - 1))
                        {
                            objDataGridCurrent.SelectedIndex = (objDataGridCurrent.Items.Count - 1);
                            objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem);
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                        }
                        else if ((objDataGridCurrent.SelectedIndex == (objDataGridCurrent.Items.Count - 1)))
                        {
                            objCommonFunctions.ShowInformationMessage("You are in last record");
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Tracks which grid the user is in, since Find, sorting, the record buttons and
                // the audit button all act on objDataGridCurrent.
                objDataGridCurrent = sender as DataGrid;

                // Focusing a cell puts the grid straight into edit mode. The current GsTextBox
                // text is then selected so that typing replaces it.
                if (e.OriginalSource is DataGridCell)
                {
                    (sender as DataGrid).BeginEdit();
                }
                if (objFrameworkElementCurrent is GsTextBox)
                {
                    (objFrameworkElementCurrent as GsTextBox).SelectAll();
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }

        }

        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            bool boolControlUpdatedStatus;
            DataRow objDataRowCurrent;
            try
            {
                // CheckBoxHeader_Click also calls this handler directly with null event args; e is
                // never read, so that works.
                if (((sender as DataGrid).SelectedItem != null) && (sender as DataGrid).SelectedItem is DataRowView)
                {
                    // boolUpdate is captured before EndEdit because committing the row raises
                    // RowChanged, and SetDMLIndicator reads the flag during that call.
                    boolControlUpdatedStatus = GsControlUpdated.boolUpdate;
                    objDataRowCurrent = ((DataRowView)(sender as DataGrid).SelectedItem).Row;
                    DataRowState intDataRowState = objDataRowCurrent.RowState;
                    objDataRowCurrent.EndEdit();
                    // Only a row that actually changed, through a control that had set boolUpdate,
                    // is marked here. The grid layout is then refreshed to show the new marks.
                    if (objDataRowCurrent.RowState != DataRowState.Unchanged)
                    {
                        if (boolControlUpdatedStatus)
                        {
                            GsControlUpdated.boolUpdate = true;
                            SetDMLIndicator(objDataRowCurrent);
                            objDataGridCurrent.UpdateLayout();
                            
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                objDataRowCurrent = null;
            }
        }

        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Reloading a sorted list throws away unsaved edits, so changes are confirmed
                // first and a true result cancels the sort.
                if (btnSave.Focus() && boolSave)
                {
                    e.Handled = this.SaveConfirmation();
                }
                if (e.Handled == false)
                {
                    // The grid's own sort is replaced by a server-side one: its sort descriptions
                    // are cleared and the event is marked handled before the list is reloaded.
                    objDataGridCurrent.Items.SortDescriptions.Clear();
                    e.Handled = true;
                    if (sender == datagridGroup)
                    {
                        // Clicking the current sort column toggles between ASC and DESC and keeps
                        // the page. A new column starts in ASC order on page 1.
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
                            LoadGroupList();

                        }
                        else
                        {
                            stringShortingColumn = e.Column.SortMemberPath.ToString();
                            stringShortingOrder = " ASC";
                            intRecordFrom = 1;
                            intRecordTo = intMaxRow;
                            LoadGroupList();
                        }
                        //for usergroup
                        stringUserGroupExpression = "";
                        // A new group order changes which group is selected, so the user-group
                        // grid goes back to its first unfiltered page.
                        intUserGroupRecordFrom = 1;
                        intUserGroupRecordTo = intMaxRow;
                        LoadUserGroupList();
                    }
                    else if (sender == datagridUserGroup)
                    {
                        if (e.Column.SortMemberPath == stringUserGroupShortingColumn)
                        {
                            if (stringUserGroupShortingOrder == " ASC")
                            {
                                stringUserGroupShortingOrder = " DESC";
                            }
                            else
                            {
                                stringUserGroupShortingOrder = " ASC";
                            }
                            LoadUserGroupList();
                        }
                        else
                        {
                            stringUserGroupShortingColumn = e.Column.SortMemberPath.ToString();
                            stringUserGroupShortingOrder = " ASC";
                            intUserGroupRecordFrom = 1;
                            intUserGroupRecordTo = intMaxRow;
                            LoadUserGroupList();
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GsTextBox objGsTextBox = null;
            try
            {
                // A click on a text box's own text area (matched by the type name TextBoxView)
                // skips validation so editing can go on. Any other click first validates the
                // element being edited.
                if ((objFrameworkElementCurrent != null) && e.OriginalSource.GetType().FullName != "System.Windows.Controls.TextBoxView")
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        objGsTextBox = objFrameworkElementCurrent as GsTextBox;
                    }
                    objValidationManager = new ValidationManager();
                    // If Validator fails, focus returns to that element and the click is
                    // swallowed. If it passes, the uniqueness check in ValidateValues can still
                    // swallow the click.
                    if (objValidationManager.Validator(objFrameworkElementCurrent) == false)
                    {
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }
                    if ((e.Handled == false) && (objGsTextBox != null))
                    {
                        e.Handled = ValidateValues(objGsTextBox);
                    }
                    if (e.Handled == false)
                    {
                        // Only for clicks let through on the group grid is the pre-click selection
                        // stored, for Datagrid_MouseLeftButtonUp to compare.
                        if (e.Source == datagridGroup)
                        {
                            intLastSelectedIndex = (sender as DataGrid).SelectedIndex;
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                objGsTextBox = null;
            }
        }

        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Saved so the selection can be put back if the user stops the move in the save
                // confirmation below.
                int intSelectedIndexOnKeyDown = (sender as DataGrid).SelectedIndex;
                // Up and Down move the selection in code, after the same validation a mouse click
                // gets. Up is ignored on the first row.
                if (e.Key == Key.Up)
                {
                    if ((sender as DataGrid).SelectedIndex > 0)
                    {
                        bool boolControlUpdatedStatus = GsControlUpdated.boolUpdate;
                        ValidatePreviewKeyDown(e);
                        if (e.Handled == false)
                        {
                            (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex - 1;
                            objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                        }
                        //saving confirmation
                        if ((e.Source == datagridGroup) && (e.Handled == false) && boolSave && (objDataTableUserGroups != null) && (objDataTableUserGroups.Select("DML_INDICATOR = 'U'").Length > 0))
                        {
                            // Leaving a group row while its user groups hold rows marked U asks to
                            // save first. If that returns true, the original row is selected again
                            // and focus is restored.
                            e.Handled = this.SaveConfirmation();
                            if (e.Handled)
                            {
                                (sender as DataGrid).SelectedIndex = intSelectedIndexOnKeyDown;
                                objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                            }
                        }
                    }
                }
                else if (e.Key == Key.Down)
                {
                    if ((sender as DataGrid).SelectedIndex <= (sender as DataGrid).Items.Count)
                    {
                        bool boolControlUpdatedStatus = GsControlUpdated.boolUpdate;
                        ValidatePreviewKeyDown(e);
                        if (e.Handled == false)
                        {
                            (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex + 1;
                            objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                        }
                        //saving confirmation
                        if ((e.Source == datagridGroup) && (e.Handled == false) && boolSave && (objDataTableUserGroups != null) && (objDataTableUserGroups.Select("DML_INDICATOR = 'U'").Length > 0))
                        {
                            e.Handled = this.SaveConfirmation();
                            if (e.Handled)
                            {
                                (sender as DataGrid).SelectedIndex = intSelectedIndexOnKeyDown;
                                objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                            }
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }


        }

        private void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        (objFrameworkElementCurrent as GsTextBox).SelectAll();
                    }
                    // After an arrow key in the group grid, the user-group grid is reloaded
                    // without a filter for the newly selected group, and focus is handed back to
                    // the group grid.
                    if (sender == datagridGroup)
                    {
                        stringUserGroupExpression = "";
                        LoadUserGroupList();
                        objDataGridCurrent = datagridGroup;
                        objCommonFunctions.DataGridControlRetriveFocus(datagridGroup, objFrameworkElementCurrent);
                    }
                }
            }

            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
        }


        private void Datagrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Acts only when the click was not on a column header and changed the group
                // selection recorded at mouse-down.
                if (((e.OriginalSource is DataGridColumnHeader) == false) && ((sender as DataGrid).SelectedIndex != intLastSelectedIndex))
                {
                    // Pending user-group rows marked U are confirmed before switching groups. If
                    // the confirmation stops the switch, the else branch selects the previous row
                    // again.
                    if (boolSave && (objDataTableUserGroups != null) && (objDataTableUserGroups.Select("DML_INDICATOR = 'U'").Length > 0))
                    {
                        e.Handled = this.SaveConfirmation();
                    }
                    if (e.Handled == false)
                    {
                        stringUserGroupExpression = "";
                        LoadUserGroupList();
                        objDataGridCurrent = datagridGroup;
                        // Focus is pulled back to the grid only for rows that already exist, so a
                        // newly added row keeps the focus it has.
                        if (((DataRowView)(sender as DataGrid).SelectedItem).Row.RowState != DataRowState.Added)
                        {
                            objCommonFunctions.DataGridControlRetriveFocus(datagridGroup, objFrameworkElementCurrent);
                        }
                        // A click on a row's GsCheckBox writes delmark as Y or N directly. It
                        // raises boolUpdate so SetDMLIndicator marks the row U.
                        if ((e.OriginalSource is GsCheckBox) && (objDataGridCurrent.SelectedItem is DataRowView))
                        {
                            ((DataRowView)objDataGridCurrent.SelectedItem).Row["delmark"] = (e.OriginalSource as GsCheckBox).IsChecked == true ? "Y" : "N";
                            GsControlUpdated.boolUpdate = true;
                            SetDMLIndicator(((DataRowView)objDataGridCurrent.SelectedItem).Row);
                        }
                    }
                    else
                    {
                        (sender as DataGrid).SelectedIndex = intLastSelectedIndex;
                        objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                    }

                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // For text boxes without GsDBConnection, the trimmed text is stored in
                // CommonFunctions.stringID and the text is selected.
                if ((sender is GsTextBox) && (((GsTextBox)sender).GsDBConnection == false))
                {
                    CommonFunctions.stringID = (((TextBox)(GsTextBox)sender).Text.Trim());
                    ((GsTextBox)sender).SelectAll();
                }


                // Every focused element is remembered, whatever its type, for the validation and
                // refocus steps elsewhere.
                objFrameworkElementCurrent = (FrameworkElement)sender;
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }

            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        private void TextBox_PreviewLostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                objValidationManager = new GSValidationManager.ValidationManager();
                // e.OldFocus is cast to GsTextBox, so this handler expects to be attached only to
                // GsTextBox controls. A failed Validator check keeps focus by marking the event
                // handled.
                if (objValidationManager.Validator((GsTextBox)(object)e.OldFocus) == false)
                {
                    ((GsTextBox)(object)e.OldFocus).SelectAll();
                    e.Handled = true;
                }
                // The uniqueness check is skipped only when focus is moving to btnDelete while an
                // Added row is selected. A new row with a duplicate id can therefore still be
                // deleted.
                if (e.Handled == false) if ((e.NewFocus is Button) == false || (e.NewFocus as Button) != btnDelete || !(objDataGridCurrent.SelectedItem is DataRowView) || ((DataRowView)objDataGridCurrent.SelectedItem).Row.RowState != DataRowState.Added) e.Handled = ValidateValues(sender as GsTextBox);
                if (e.Handled == false)
                {
                    // For a new group row whose stored groupId is still empty, the text in the
                    // groupId box is copied into groupId and groupName of every loaded user-group
                    // row. This ties those rows to the group being created.
                    if (((((GsTextBox)(object)e.OldFocus)).Tag != null) && ((((GsTextBox)(object)e.OldFocus)).Tag.ToString() == "groupId"))
                    {
                        if (objDataGridCurrent == datagridGroup && objDataGridCurrent.SelectedItem is DataRowView && ((DataRowView)objDataGridCurrent.SelectedItem).Row["DML_INDICATOR"].ToString() == "I" && datagridUserGroup.SelectedItem is DataRowView)
                        {
                            if (((DataRowView)objDataGridCurrent.SelectedItem).Row["groupId"].ToString() == "")
                            {
                                try
                                {
                                    foreach (DataRow objDataRow in objDataTableUserGroups.Rows)
                                    {
                                        objDataRow["groupId"] = ((TextBox)(GsTextBox)(object)e.OldFocus).Text.Trim();
                                        objDataRow["groupName"] = ((TextBox)(GsTextBox)(object)e.OldFocus).Text.Trim();


                                    }
                                }
                                catch (Exception objException)
                                {
                                    objCommonFunctions.ShowException(objException);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        private void TxtPageNo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Enter jumps to the typed page. Page p covers rows (p−1)×PageRowCount+1 to
                // p×PageRowCount; with 10 per page, page 3 gives 21 to 30.
                if (e.Key == Key.Return)
                {
                    int intPageNumber;
                    if (sender == txtPageNo)
                    {
                        if (int.TryParse(txtPageNo.Text.Trim(), out intPageNumber))
                        {
                            // Accepted pages run from 1 to total/PageRowCount + 1: with 25 rows
                            // and 10 per page, that is 1 to 3. Anything else, or text that is not
                            // an integer, shows a message.
                            if (intPageNumber >= 1 && intPageNumber <= ((intTotalRecord / intMaxRow) + 1))
                            {
                                intRecordFrom = ((intPageNumber - 1) * intMaxRow) + 1;
                                intRecordTo = intRecordFrom + (intMaxRow - 1);
                                LoadGroupList();

                                // A new group page resets the user-group grid to its first
                                // unfiltered page.
                                intUserGroupRecordFrom = 1;
                                intUserGroupRecordTo = intMaxRow;
                                stringUserGroupExpression = "";
                                LoadUserGroupList();
                            }
                            else
                            {
                                System.Windows.MessageBox.Show("Invalid Window number");
                            }
                        }
                        else
                        {
                            System.Windows.MessageBox.Show("Invalid Integer format");
                        }

                    }
                    else if (sender == txtPageNo4)
                    {
                        if (int.TryParse(txtPageNo4.Text.Trim(), out intPageNumber))
                        {
                            if (intPageNumber >= 1 && intPageNumber <= ((intUserGroupTotalRecord / intMaxRow) + 1))
                            {
                                intUserGroupRecordFrom = ((intPageNumber - 1) * intMaxRow) + 1;
                                intUserGroupRecordTo = intUserGroupRecordFrom + (intMaxRow - 1);
                                LoadUserGroupList();
                            }
                            else
                            {
                                System.Windows.MessageBox.Show("Invalid Window number");
                            }
                        }
                        else
                        {
                            System.Windows.MessageBox.Show("Invalid Integer format");
                        }

                    }
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        private void CheckBoxHeader_Click(object sender, RoutedEventArgs e)
        {
            DataGridColumnHeader objDataGridColumnHeader = null;
            CheckBox objCheckBoxHeader = null;
            DataTable objDataTableCheckBox;
            try
            {
                this.Cursor = Cursors.Wait;
                if (objDataGridCurrent != null)
                {
                    // Ends any open edit on the selected row first, so the pending edit is
                    // committed before every row is overwritten.
                    DataGrid_CellEditEnding(objDataGridCurrent, null);
                }
                objCheckBoxHeader = sender as CheckBox;

                // The header that holds the clicked check box gives the column; its SortMemberPath
                // names the field to set in every row.
                objDataGridColumnHeader = objCommonFunctions.FindVisualParent<DataGridColumnHeader>(sender as UIElement);
                if (objDataGridColumnHeader != null)
                {
                    string stringHeader = objDataGridColumnHeader.Column.SortMemberPath;
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        // The access column belongs to the user-group table; any other header
                        // column belongs to the group table. A row must be selected in the current
                        // grid before anything changes.
                        if (stringHeader == "access")
                        {
                            objDataTableCheckBox = ((DataRowView)datagridUserGroup.SelectedItem).Row.Table;
                        }
                        else
                        {
                            objDataTableCheckBox = ((DataRowView)datagridGroup.SelectedItem).Row.Table;
                        }
                        foreach (DataRow objDataRowCurrent in objDataTableCheckBox.Rows)
                        {
                            // boolUpdate is raised before each write so that Datatable_RowChanged
                            // marks every row it touches as U.
                            GsControlUpdated.boolUpdate = true;
                            if (objCheckBoxHeader.IsChecked == true)
                            {
                                // delmark takes Y or N; any other column takes Enabled or
                                // Disabled.
                                objDataRowCurrent[stringHeader] = stringHeader == "delmark" ? "Y" : "Enabled";
                            }
                            else
                            {
                                objDataRowCurrent[stringHeader] = stringHeader == "delmark" ? "N" : "Disabled";
                            }
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                objDataGridColumnHeader = null;
                objCheckBoxHeader = null;
                objDataTableCheckBox = null;
                this.Cursor = Cursors.Arrow;
            }


        }

        private void HeaderCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The header is captured only on its first Loaded event. It starts checked only
                // when the table has rows and every one has delmark = 'Y'; an empty table leaves
                // it unchecked.
                if (objCheckBoxUserHeader == null)
                {
                    objCheckBoxUserHeader = sender as CheckBox;
                    if (objDataTableGroup != null && objDataTableGroup.Rows.Count > 0 && objDataTableGroup.Rows.Count == objDataTableGroup.Select("delmark = 'Y'").Length)
                    {
                        objCheckBoxUserHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxUserHeader.IsChecked = false;
                    }

                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
        }

        private void HeaderCheckBox1_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same as above for the access header, which starts checked only when every
                // user-group row has access = 'Enabled'.
                if (objCheckBoxUserGroupHeader == null)
                {
                    objCheckBoxUserGroupHeader = sender as CheckBox;
                    if (objDataTableUserGroups != null && objDataTableUserGroups.Rows.Count > 0 && objDataTableUserGroups.Rows.Count == objDataTableUserGroups.Select("access = 'Enabled'").Length)
                    {
                        objCheckBoxUserGroupHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxUserGroupHeader.IsChecked = false;
                    }

                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            int intCheckBoxHeaderCount;
            try
            {
                this.Cursor = Cursors.Wait;
                // Focus moves to btnSave and back to the check box. This runs the focus-change
                // handlers of the element being edited before the counts below are taken.
                btnSave.Focus();
                (sender as CheckBox).Focus();

                if (objDataGridCurrent == datagridUserGroup)
                {
                    // The header follows the rows. Checking a box checks the header only when
                    // every row is then Enabled, for example 5 of 5. Clearing any box clears the
                    // header.
                    intCheckBoxHeaderCount = ((DataRowView)datagridUserGroup.SelectedItem).Row.Table.Select("access = 'Enabled'").Length;
                    if ((sender as CheckBox).IsChecked == true)
                    {
                        if (objCheckBoxUserGroupHeader != null)
                        {
                            if (intCheckBoxHeaderCount == ((DataRowView)datagridUserGroup.SelectedItem).Row.Table.Rows.Count)
                            {
                                objCheckBoxUserGroupHeader.IsChecked = true;
                            }
                        }
                    }
                    else
                    {
                        if (objCheckBoxUserGroupHeader != null)
                            objCheckBoxUserGroupHeader.IsChecked = false;
                    }
                }
                else
                {
                    // Same rule for the group grid, based on rows whose delmark is 'Y'.
                    intCheckBoxHeaderCount = ((DataRowView)datagridGroup.SelectedItem).Row.Table.Select("delmark = 'Y'").Length;
                    if ((sender as CheckBox).IsChecked == true)
                    {
                        if (objCheckBoxUserHeader != null)
                        {
                            if (intCheckBoxHeaderCount == ((DataRowView)datagridGroup.SelectedItem).Row.Table.Rows.Count)
                            {
                                objCheckBoxUserHeader.IsChecked = true;
                            }
                        }
                    }
                    else
                    {
                        if (objCheckBoxUserHeader != null)
                            objCheckBoxUserHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }

        }


        

        #endregion

        #region User Methods

        /// <summary>
        /// Used to load the data to the group data grid.
        /// </summary>
        private void LoadGroupList()
        {
            string stringGroupId = "";
            try
            {
                // A new proxy is created on each load, keyed by the window Tag through StringInfo.
                objUserGroup = new Evtaren.G8Proxy.Server.Groups(objCommonFunctions.StringInfo(Tag.ToString()));
                if (objDataTableGroup != null)
                {
                    // The old table's RowChanged handler is removed before the table is dropped.
                    // The selected groupId is kept and passed to LoadDatas with the new table.
                    objDataTableGroup.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                    if (datagridGroup.SelectedItem is DataRowView)
                    {
                        stringGroupId = ((DataRowView)datagridGroup.SelectedItem).Row["groupId"].ToString();
                    }
                    objDataTableGroup = null;
                }

                // The server search returns one page. It takes the filter, a sort such as
                // "groupName DESC", and the inclusive row range, and it returns the total row
                // count that PageSettings and the paging buttons use.
                objDataTableGroup = objUserGroup.Search(stringExpression, stringShortingColumn + stringShortingOrder, intRecordFrom, intRecordTo, out intTotalRecord, out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    objCommonFunctions.LoadDatas(datagridGroup, objDataTableGroup, objCheckBoxUserHeader, "groupId", stringGroupId);
                    // RowChanged is attached only after LoadDatas, so filling the grid does not
                    // mark rows for saving.
                    objDataTableGroup.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
                    objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                    PageSettings();
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                    // On a failed search the grid is emptied rather than left showing the previous
                    // rows.
                    datagridGroup.ItemsSource = CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                // boolUpdate is cleared after every load, success or not, so only later edits
                // through the controls mark rows U.
                GsControlUpdated.boolUpdate = false;
            }
        }

        /// <summary>
        /// To mark the selected group as deleted.
        /// </summary>

        private void DeleteGroup()
        {
            try
            {
                // With no selection, the cast gives null, reading Row throws, and the catch shows
                // the exception.
                objDataRow = ((DataRowView)datagridGroup.SelectedItem).Row;
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableGroup.Rows.Remove(objDataRow);
                    if (objDataTableGroup.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    objDataRow["delmark"] = "Y";
                    GsControlUpdated.boolUpdate = true;
                    SetDMLIndicator(objDataRow);
                    boolSave = true;

                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
        }

        /// <summary>
        /// Used to load the data to the user group data grid.
        /// </summary>
        private void LoadUserGroupList()
        {
            string stringGroupId = "";
            string stringGroupName = "";
            string stringUserId = "";
            try
            {
                // Membership rows are fetched only for a selected group row; without one the
                // user-group grid is emptied.
                if (datagridGroup.SelectedItem is DataRowView)
                {
                    objUserGroups = new Evtaren.G8Proxy.Server.UserGroups(objCommonFunctions.StringInfo(Tag.ToString()));
                    if (objDataTableUserGroups != null)
                    {
                        objDataTableUserGroups.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                        if (datagridUserGroup.SelectedItem is DataRowView)
                        {
                            stringUserId = ((DataRowView)datagridUserGroup.SelectedItem).Row["userId"].ToString();
                        }
                        objDataTableUserGroups = null;
                    }
                    stringGroupId = ((DataRowView)datagridGroup.SelectedItem).Row["groupId"].ToString();
                    stringGroupName = ((DataRowView)datagridGroup.SelectedItem).Row["groupName"].ToString();
                    // DAPSearch receives the selected group's groupId and groupName plus the
                    // user-group filter, sort, row range and total count, like the group search.
                    objDataTableUserGroups = objUserGroups.DAPSearch(stringGroupId, stringGroupName, stringUserGroupExpression, stringUserGroupShortingColumn + stringUserGroupShortingOrder, intUserGroupRecordFrom, intUserGroupRecordTo, out intUserGroupTotalRecord, out stringStatus, out stringResult);
                    if (stringStatus == "SUCCESS")
                    {
                        objCommonFunctions.LoadDatas(datagridUserGroup, objDataTableUserGroups, null, "userId", stringUserId);
                        if (objCheckBoxUserGroupHeader != null)
                        {

                            // The header reflects the new page: checked only if the page has rows
                            // and every one has access = 'Enabled'.
                            if (objDataTableUserGroups.Rows.Count > 0 && objDataTableUserGroups.Rows.Count == objDataTableUserGroups.Select("access = 'Enabled'").Length)
                            {
                                objCheckBoxUserGroupHeader.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserGroupHeader.IsChecked = false;
                            }

                        }
                        // Attached after binding so that loading does not mark rows, as in
                        // LoadGroupList.
                        objDataTableUserGroups.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
                        objCommonFunctions.DataGridControlRetriveFocus(datagridUserGroup, objFrameworkElementCurrent);
                        UserGroupPageSettings();
                    }
                    else
                    {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                        datagridUserGroup.ItemsSource = CollectionViewSource.GetDefaultView(null);
                    }
                }
                else
                {
                    datagridUserGroup.ItemsSource = CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                GsControlUpdated.boolUpdate = false;
            }
        }
        /// <summary>
        /// Control to validate the PreviewKeyDown In Data Grid Controls .
        /// </summary>
        /// <param name="e"></param>
        private void ValidatePreviewKeyDown(KeyEventArgs e)
        {
            GsTextBox objGsTextBox = null; ;
            try
            {
                // Same check as a grid mouse-down: Validator on the element, then ValidateValues
                // for a GsTextBox. Either failure sets e.Handled, and the caller then skips the
                // key move.
                if (objFrameworkElementCurrent != null)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        objGsTextBox = objFrameworkElementCurrent as GsTextBox;
                    }
                    objValidationManager = new ValidationManager();
                    if (objValidationManager.Validator(objFrameworkElementCurrent) == false)
                    {
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }
                    if ((e.Handled == false) && (objGsTextBox != null))
                    {
                        e.Handled = ValidateValues(objGsTextBox);
                    }
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                objGsTextBox = null;
            }
        }
        /// <summary>
        /// Method used To Validate the values.
        /// Gets the data from the database to check whether the value is unique. 
        /// </summary>
        private bool ValidateValues(GsTextBox objGsTextBox)
        {
            // Returns true on a validation error. It checks only a non-empty GsTextBox with
            // GsDBConnection and Tag groupId, on a new group row (DML_Indicator I), in the group
            // grid, outside search mode.
            bool boolValidationErrorFlag = false;
            try
            {
                if (boolSearch == false)
                {
                    if (objGsTextBox.Text.Trim().Length > 0 && objGsTextBox.GsDBConnection && objDataGridCurrent == datagridGroup)
                    {
                        if (objDataGridCurrent.SelectedItem is DataRowView && boolValidationErrorFlag == false)
                        {
                            if (objGsTextBox.Tag != null && objGsTextBox.Tag.ToString() == "groupId")
                            {
                                if ((((DataRowView)objDataGridCurrent.SelectedItem).Row["DML_Indicator"].ToString() == "I"))
                                {
                                    string stringCode = objUserGroup.GetDescription(((TextBox)objGsTextBox).Text.Trim(), "", out stringStatus, out stringResult);
                                    if (stringStatus == "SUCCESS")
                                    {
                                        // The id counts as a duplicate if the server's
                                        // GetDescription returns a non-null code or the local
                                        // CommonFunctions.GetDescription check returns true. The
                                        // text is then selected for correction.
                                        if (objCommonFunctions.GetDescription(((DataRowView)objDataGridCurrent.SelectedItem).Row, new string[] { "groupId" }, new string[] { ((TextBox)objGsTextBox).Text.Trim() }) || stringCode != null)
                                        {
                                            objCommonFunctions.ShowInformationMessage("Duplicate " + objGsTextBox.GsFieldName + " not allowed");
                                            ((TextBox)objGsTextBox).SelectAll();
                                            boolValidationErrorFlag = true;
                                        }
                                    }
                                    else
                                    {
                                        // A failed server lookup is shown to the user but is not
                                        // counted as a validation error.
                                        objCommonFunctions.ShowErrorMessage(stringResult);
                                    }
                                }
                            }
                        }
                    }
                }
                return boolValidationErrorFlag;
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
                // An exception counts as an error, so focus and navigation stay blocked.
                return true;
            }
        }
        /// <summary>
        /// To verify whether to save the current data.
        /// </summary>
        /// <returns></returns>
        private bool SaveConfirmation()
        {
            try
            {
                // Returns true when the caller should stop its action: on Cancel, or on Yes when
                // the save left boolSave set. No rejects the changes in both tables and returns
                // false, and any other result also returns false.
                objMessageBoxResult = CommonFunctions.ShowConfirmMessage();
                if (objMessageBoxResult == MessageBoxResult.Yes)
                {
                    // Yes runs the save handler; BtnEdit_Click never reads its arguments, so null
                    // is passed.
                    BtnEdit_Click(null, null);
                    if (boolSave)
                    {
                        return true;
                    }
                }
                else if (objMessageBoxResult == MessageBoxResult.No)
                {
                    objDataTableGroup.RejectChanges();
                    objDataTableUserGroups.RejectChanges();
                    boolSave = false;
                    return false;
                }
                else if (objMessageBoxResult == MessageBoxResult.Cancel)
                {
                    // Cancel also returns focus to the group grid.
                    objCommonFunctions.DataGridControlRetriveFocus(datagridGroup, null);
                    return true;
                }
                return false;
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
                return true;
            }
        }

        /// <summary>
        /// Executed when the any of the Row in the databale is chnaged.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Datatable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                // Every row change, including adds and programmatic writes while the handler is
                // attached, goes through SetDMLIndicator.
                SetDMLIndicator(e.Row);
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
        }

        /// <summary>
        /// Used to set the DML_Indicator of the DataRow
        /// </summary>
        /// <param name="objDataRowCurrent">Current DataRow</param>
        private void SetDMLIndicator(DataRow objDataRowCurrent)
        {
            try
            {
                // The handler is detached while DML columns are written. Those writes raise
                // RowChanged again and would otherwise re-enter this method.
                objDataRowCurrent.Table.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);

                // Added rows set DML_Flag to true and raise boolSave.
                if (objDataRowCurrent.RowState == DataRowState.Added)
                {
                    boolSave = true;
                    objDataRowCurrent["DML_Flag"] = true;
                }

                else if (objDataRowCurrent.RowState == DataRowState.Modified && (objDataRowCurrent["DML_Indicator"].ToString() != "U"))
                {
                    // A modified row is marked U, with its audit info filled, only when boolUpdate
                    // shows a control made the change. A row already marked U skips this branch,
                    // so the audit info is filled once.
                    if (GsControlUpdated.boolUpdate)
                    {
                        boolSave = true;
                        objDataRowCurrent["DML_Indicator"] = "U";
                        objCommonFunctions.FillAuditrialInfo(false, objDataRowCurrent);
                    }
                    objDataRowCurrent["DML_Flag"] = false;
                }
                objDataRowCurrent.Table.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
        }

        private void PageSettings()
        {
            try
            {
                int intTotalPage;
                int intPresentPage;
                // Total pages are rounded up: 25 rows at 10 per page gives 2 + 1 = 3, and 0 to 10
                // rows gives 1.
                if (intTotalRecord <= intMaxRow)
                {
                    intTotalPage = 1;
                }
                else
                {
                    intTotalPage = (intTotalRecord / intMaxRow) + ((intTotalRecord % intMaxRow) == 0 ? 0 : 1);
                }

                // The current page comes from intRecordFrom: row 21 gives 21/10 = 2, plus 1 for
                // the remainder, so page 3, shown as "3/3".
                if (intRecordFrom <= intMaxRow)
                {
                    intPresentPage = 1;
                }
                else
                {
                    intPresentPage = (intRecordFrom / intMaxRow) + ((intRecordFrom % intMaxRow) == 0 ? 0 : 1);
                }
                txtPageNo.Text = (intPresentPage).ToString() + "/" + (intTotalPage).ToString();
                // First and Previous start disabled. The branches below enable each direction only
                // where another page exists, and a single page disables all four buttons.
                btnFirst.IsEnabled = false;
                btnPrevious.IsEnabled = false;
                if (intTotalPage == 1)
                {
                    btnNext.IsEnabled = false;
                    btnLast.IsEnabled = false;
                    btnFirst.IsEnabled = false;
                    btnPrevious.IsEnabled = false;

                }
                else
                {
                    if (intPresentPage == intTotalPage)
                    {
                        btnNext.IsEnabled = false;
                        btnLast.IsEnabled = false;
                    }
                    else
                    {
                        btnNext.IsEnabled = true;
                        btnLast.IsEnabled = true;
                    }
                    if (intPresentPage == 1)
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
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
        }

        private void UserGroupPageSettings()
        {
            try
            {
                int intTotalPage;
                int intPresentPage;
                // Same calculation for the user-group pager, which writes to txtPageNo4 and the
                // buttons ending in 4.
                if (intUserGroupTotalRecord <= intMaxRow)
                {
                    intTotalPage = 1;
                }
                else
                {
                    intTotalPage = (intUserGroupTotalRecord / intMaxRow) + ((intUserGroupTotalRecord % intMaxRow) == 0 ? 0 : 1);
                }

                if (intUserGroupRecordFrom <= intMaxRow)
                {
                    intPresentPage = 1;
                }
                else
                {
                    intPresentPage = (intUserGroupRecordFrom / intMaxRow) + ((intUserGroupRecordFrom % intMaxRow) == 0 ? 0 : 1);
                }
                txtPageNo4.Text = (intPresentPage).ToString() + "/" + (intTotalPage).ToString();
                btnFirst4.IsEnabled = false;
                btnPrevious4.IsEnabled = false;
                if (intTotalPage == 1)
                {
                    btnNext4.IsEnabled = false;
                    btnLast4.IsEnabled = false;
                    btnFirst4.IsEnabled = false;
                    btnPrevious4.IsEnabled = false;

                }
                else
                {
                    if (intPresentPage == intTotalPage)
                    {
                        btnNext4.IsEnabled = false;
                        btnLast4.IsEnabled = false;
                    }
                    else
                    {
                        btnNext4.IsEnabled = true;
                        btnLast4.IsEnabled = true;
                    }
                    if (intPresentPage == 1)
                    {
                        btnFirst4.IsEnabled = false;
                        btnPrevious4.IsEnabled = false;
                    }
                    else
                    {
                        btnFirst4.IsEnabled = true;
                        btnPrevious4.IsEnabled = true;
                    }
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
        }

        #endregion
    }
}
