/*
 * Keeps a paged, sortable and searchable list of business organization records in a WPF window,
 * where the data grid and the detail controls share one DataTable. LoadOrganizationList fetches
 * each page from BusinessOrganization.Search using the shared filter, sort and record-window
 * fields, then rebinds the controls and refreshes the pager through PageSettings. Edits reach the
 * table from the grid, the text boxes and the check boxes. The table's RowChanged handler and
 * SetDMLIndicator stamp each changed row and set boolSave, which paging, sorting, searching and
 * closing check through SaveConfirmation before the page is replaced. BtnEdit_Click sends the
 * whole table to BusinessOrganization.Save and reloads after a successful save. boolSearch turns
 * the same table into a one-row criteria form between two Find clicks.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using GSValidationManager;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using Evtaren.G8Proxy.Server;
using Evtaren.UserControls;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for BusOrganization.xaml
    /// </summary>
    public partial class BusOrganization : System.Windows.Window
    {
        #region Initilaize

        /// <summary>
        /// Rebuilt on every LoadOrganizationList call from the window's Tag and reused by
        /// BtnEdit_Click for saving, so a save goes through the instance created by the most recent
        /// load.
        /// </summary>
        BusinessOrganization objBusinessOrganization;

        /// <summary>
        /// Helper bound to this window; every catch block in the class reports through it.
        /// </summary>
        CommonFunctions objCommonFunctions;
        /// <summary>
        /// Replaced with a new ValidationManager before each check instead of being kept between
        /// checks.
        /// </summary>
        GSValidationManager.ValidationManager objValidationManager;

        /// <summary>
        /// Table for the current page. The grid, the detail panel's DataContext, the save call and
        /// the delete logic all work on this one instance, and each load swaps in a new one.
        /// </summary>
        DataTable objDataTableOrganization;
        /// <summary>
        /// Row chosen for deletion. BtnFind_Click declares its own local of the same name, so only
        /// DeleteOrganization sets this field.
        /// </summary>
        DataRow objDataRow;
        /// <summary>
        /// Messages returned by Search and Save, shown through ShowErrorMessage when the status is
        /// not SUCCESS.
        /// </summary>
        string[] stringResult;

        /// <summary>
        /// True while the table holds edits, inserts or delete marks that are not yet saved.
        /// SetDMLIndicator and DeleteOrganization set it; a successful save, a No answer to the
        /// prompt, or a completed search clears it.
        /// </summary>
        bool boolSave = false;
        /// <summary>
        /// True between the first and second Find click, while the table holds a single criteria
        /// row instead of data. New, save, delete and sorting do nothing in this state.
        /// </summary>
        bool boolSearch = false;
        /// <summary>
        /// Total number of matching records reported by the last Search; the pager and the
        /// page-number check derive the page count from it.
        /// </summary>
        private int intTotalRecord = 0;

        /// string to create select expression
        string stringExpression = "";

        /// <summary>
        /// Short by column name
        /// </summary>
        string stringShortingColumn = "bo_id";

        /// <summary>
        /// short by user
        /// </summary>
        string stringShortingOrder = " ASC";
        /// <summary>
        /// Status returned by Search and Save; only the exact text SUCCESS is treated as success.
        /// </summary>
        string stringStatus = "";

        /// <summary>
        /// Grid used by record navigation, search criteria and the audit dialog; the constructor
        /// points it at datagridUserGroup.
        /// </summary>
        DataGrid objDataGridCurrent;
        /// <summary>
        /// Last control that received focus through TextBox_GotFocus. Validation on close, on
        /// clicks and on arrow keys works from it, and so does focus restoration after a reload.
        /// </summary>
        FrameworkElement objFrameworkElementCurrent;
        /// <summary>
        /// Header select-all check box. It is captured once when it loads and then kept in step
        /// with the delmark column.
        /// </summary>
        CheckBox objCheckBoxUserHeader;

        /// <summary>
        /// One-based, inclusive record window sent to Search. With a PageRowCount of 20, the first
        /// page is 1 to 20 and the third is 41 to 60; the paging handlers move both ends together
        /// so the span stays intMaxRow records.
        /// </summary>
        int intRecordFrom = 1;
        int intRecordTo = System.Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
        /// <summary>
        /// Page size from the PageRowCount app setting. It stays fixed while intRecordFrom and
        /// intRecordTo move.
        /// </summary>
        int intMaxRow = System.Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
        MessageBoxResult objMessageBoxResult;

        /// <summary>
        /// user control instantiation
        /// </summary>
        public BusOrganization()
        {
            
            // Created before the try block so that the catch can report a failure inside
            // InitializeComponent itself.
            objCommonFunctions = new CommonFunctions(this);
            
            try
            {
                InitializeComponent();
                objCommonFunctions.WindowHeight(this);

                // The shared grid reference is set before the columns are added, because
                // navigation and search read it.
                objDataGridCurrent = datagridUserGroup;
                // Columns are built at run time from the window's Tag, so Tag must already be set
                // by the markup when this runs.
                objCommonFunctions.AddDataGridColumn(this.Tag.ToString(), new DataGrid[] { datagridUserGroup }, "id", this);

            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
        }

        #endregion

        #region Window Events

        /// <summary>
        /// Object load under window loaded even
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowSecurity_Loaded(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                this.Topmost = false;
                // The first load uses the window 1 to PageRowCount, an empty filter and bo_id
                // ascending.
                LoadOrganizationList();
                // Focus starts in the name field with its text selected, so typing replaces the
                // old value.
                txtName.Focus();
                txtName.SelectAll();
                objCommonFunctions.ShowTaskbar(this);
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }

            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Check the user input error / if input error office screen not to close
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowSecurity_Closing(object sender, CancelEventArgs e)
        {
            bool boolCancel = false;
            try
            {
                // If the active text box fails ValidateValues, closing is cancelled and the window
                // stays open.
                if (objFrameworkElementCurrent is GsTextBox)
                {
                    boolCancel = ValidateValues(objFrameworkElementCurrent as GsTextBox);
                }
                if (!boolCancel)
                {
                    // btnSave.Focus pulls focus out of the active field so that its lost-focus
                    // validation runs. Only when focus actually moved and changes are pending does
                    // the Yes/No/Cancel prompt appear, and its answer decides whether closing
                    // stops.
                    if (!boolSearch && btnSave.Focus() && boolSave)
                    {
                       
                        e.Cancel = SaveConfirmation();
                        
                    }

                    else if (!boolSave)
                    {
                        // Nothing is pending, so the window closes.
                        e.Cancel = false;
                        
                    }
                    else if (!boolSearch)
                    {
                        // Reached when changes are pending but focus could not move to the save
                        // button, as happens when a field refuses to give up focus; closing is
                        // blocked. In search mode with pending changes no branch runs, and Cancel
                        // keeps its incoming value.
                        e.Cancel = true;
                    }
                }
                else
                {
                    e.Cancel = true;
                }
                
                 // Called after Cancel has been decided, whichever branch ran.
                 objCommonFunctions.ParentShowInTaskbar(this, e);
                    
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
        }

        private void WindowSecurity_Closed(object sender, System.EventArgs e)
        {
            
        }
        #endregion

        #region Shortcut Key
        /// <summary>
        /// create instance for short cut key form when call F9
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            ShortCutKeys objShortCutKeys = null;
            try
            {
                Cursor = Cursors.Wait;
                // The key comes from App.objShortcutKey. The dialog receives this window's
                // CommandBindings and opens only when ShowSingleWindow returns false for its name.
                if (e.Key == App.objShortcutKey && !CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                {
                    objShortCutKeys = new ShortCutKeys();
                    objShortCutKeys._objCommandBindingCol = CommandBindings;
                    objShortCutKeys.Owner = this;
                    objShortCutKeys.Topmost = true;
                    objShortCutKeys.ShowDialog();
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                objShortCutKeys = null;
                Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region User Control Event

        /// <summary>
        /// Associate child window with parent window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            try
            {
                // Restoring to Normal is turned straight into Maximized, so the window is shown
                // either maximized or minimized.
                if (WindowState == WindowState.Normal)
                {
                    WindowState = WindowState.Maximized;
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
        }

        /// <summary>
        /// create a new record in data grid view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                // Skipped in search mode, and also when focus cannot move to the New button
                // because a field that failed validation keeps it.
                if (!boolSearch && btnNew.Focus())
                {
                    objCommonFunctions.InsertNew(objDataTableOrganization, datagridUserGroup);
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// if input is val done, save the record to the server database
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            // Stays true unless Save runs.
            bool boolResult = true;
            bool boolEmptyExists = false;
            try
            {
                // In search mode the table holds criteria rather than data, so nothing is saved.
                if (!boolSearch)
                {
                    // Focus is moved away from the active field first so that its lost-focus
                    // validation runs before the table is read.
                    btnSave.Focus();
                    if (boolSave)
                    {
                        // Required-value check across the grid and the detail panel; if any
                        // required value is empty, the save is skipped.
                        boolEmptyExists = objCommonFunctions.EmptyVerification(datagridUserGroup, grdBusinessOrg);
                    }

                    if (boolSave && !boolEmptyExists)
                    {
                        // The whole page table goes to Save; its rows carry DML_Indicator,
                        // DML_Flag and delmark values that mark what changed.
                        boolResult = objBusinessOrganization.Save(objDataTableOrganization, out stringStatus, out stringResult);
                        // A SUCCESS status with a false result shows nothing and leaves boolSave
                        // set, so SaveConfirmation treats the save as not done.
                        if (stringStatus == "SUCCESS")
                        {
                            if (boolResult)
                            {
                                objCommonFunctions.ShowWindowMessage(MessageWindowTypes.SaveTransaction);
                                // The reload replaces the table with fresh server data and drops
                                // the local change marks, and boolSave is cleared after it.
                                LoadOrganizationList();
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
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// delete record on the data grid view control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                // Deleting is not available while the table holds search criteria.
                if (!boolSearch)
                {
                    DeleteOrganization();
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// search the data from the server for searching record
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                DataRow objDataRow;
                //if Search is true set the bool search to false
                if (!boolSearch)
                {
                    // First click: pending changes go through the save prompt, and a true answer
                    // leaves the page as it is.
                    if (btnSearch.Focus() && boolSave)
                    {
                        e.Handled = SaveConfirmation();
                    }
                    if (!e.Handled)
                    {
                        // Clear removes the rows but keeps the columns, so the new row has a cell
                        // for every grid column to take criteria.
                        objDataTableOrganization.Clear();
                        objDataRow = objDataTableOrganization.NewRow();
                        objCommonFunctions.FillAuditrialInfo(true, objDataRow);
                        // delmark is set to an empty string so that the second click does not turn
                        // it into a criterion.
                        objDataRow["delmark"] = "";
                        objDataTableOrganization.Rows.Add(objDataRow);

                        // Selecting the criteria row lets the second click read it through
                        // SelectedItem.
                        objDataGridCurrent.SelectedIndex = 0;
                        boolSearch = true;
                    }
                }
                else
                {
                    // Second click: each non-empty cell of the criteria row becomes a LIKE term,
                    // and the terms are joined with OR, so a record matches when any one criterion
                    // matches.
                    stringExpression = "";
                    //Create Select statement for search
                    objDataRow = (objDataGridCurrent.SelectedItem as DataRowView).Row;

                    foreach (DataGridColumn col in objDataGridCurrent.Columns)
                    {
                        if (objDataRow[col.SortMemberPath].ToString().Trim().Length > 0)
                        {
                            // A value without % gets one appended, which makes it a prefix match;
                            // a value the user already typed with % is used as entered.
                            if (!objDataRow[col.SortMemberPath].ToString().Trim().Contains("%"))
                            {
                                objDataRow[col.SortMemberPath] = objDataRow[col.SortMemberPath] + "%";
                            }
                            // Example: 12 typed under bo_id adds "bo_id Like '12%' OR ", and each
                            // further value adds another term in the same form.
                            stringExpression += col.SortMemberPath + " Like '" + objDataRow[col.SortMemberPath] + "' OR ";
                        }
                    }
                    if (stringExpression.Length > 0)
                    {
                        // Removing the last three characters cuts "OR" from the trailing " OR ",
                        // so "bo_id Like '12%' OR " becomes "bo_id Like '12%' " with one trailing
                        // space.
                        stringExpression = stringExpression.Remove(stringExpression.Length - 3);

                    }
                    // A new filter starts from the first page.
                    intRecordFrom = 1;
                    intRecordTo = intMaxRow;

                    // The results replace the criteria table, and the search and save flags are
                    // reset afterwards. A criteria row left completely empty gives an empty
                    // expression, and the list reloads without a filter.
                    LoadOrganizationList();
                   
                    //Set the search and save variable to default
                    boolSave = boolSearch = false;
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// On click of btnNext it goes to the next record page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                // The prompt appears only when changes are pending and focus could move to the
                // button; a true answer stops the page change.
                if (btnNext.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }

                // Example with 20 per page and 45 records: the window steps 1–20, 21–40, 41–60.
                // PageSettings disables this button on the last page.
                if (!e.Handled && intTotalRecord + intMaxRow > intRecordTo)
                {
                    intRecordFrom += intMaxRow;
                    intRecordTo += intMaxRow;
                    LoadOrganizationList();
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// On Click of the btnPrevious it Goes to the previous Record Page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                if (btnPrevious.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }

                // From 21–40 the window steps back to 1–20; on the first page intRecordFrom is 1
                // and nothing happens.
                if (!e.Handled && intRecordFrom > 1)
                {
                    intRecordFrom -= intMaxRow;
                    intRecordTo -= intMaxRow;
                    LoadOrganizationList();
                }

            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// On Click of the btnFirst it goes to the first record Page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnFirst_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                if (btnFirst.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // The first page is 1 to intMaxRow, for example 1 to 20.
                    intRecordFrom = 1;
                    intRecordTo = intMaxRow;
                    LoadOrganizationList();
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// On Click of the btnLast it goes to the last Record Page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnLast_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                if (btnLast.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }

                if (!e.Handled)
                {
                    // Example with 20 per page: 45 records leave a remainder of 5, giving 41 to
                    // 60; 40 records divide evenly, giving 40 − 19 = 21 to 40.
                    if (intTotalRecord % intMaxRow == 0)
                    {
                        intRecordFrom = (intTotalRecord / intMaxRow) * intMaxRow - (intMaxRow - 1);
                        intRecordTo = (intTotalRecord / intMaxRow) * intMaxRow;
                    }
                    else
                    {
                        intRecordFrom = (intTotalRecord / intMaxRow) * intMaxRow + 1;
                        intRecordTo = ((intTotalRecord / intMaxRow) + 1) * intMaxRow;
                    }
                    LoadOrganizationList();
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// close the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                // Close raises WindowSecurity_Closing, where validation and the save prompt can
                // still cancel it.
                Close();
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// on click of the btnAudit user get the log of the record in database
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAuditTrial_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                // Opens the audit dialog only for a selected data row; when the selection is not a
                // DataRowView, for example when nothing is selected, no dialog opens.
                if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1") && objDataGridCurrent.SelectedItem is DataRowView)
                {
                    Audit objBusAudit = new Audit();
                    objBusAudit._objDataRowView = objDataGridCurrent.SelectedItem as DataRowView;
                    objBusAudit.Owner = this;
                    objBusAudit.Topmost = true;
                    objBusAudit.ShowDialog();
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        #region Function For Data Grid

        /// <summary>
        /// Goes to the next record in the data grid view if it not a last record in the data grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnNextRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Moving focus to the home button makes the current field's lost-focus validation
                // run; if that field keeps focus, the move is skipped.
                if (btnHome.Focus())
                {
                    Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Needs a selected row that is not the last one; with no selection nothing
                        // happens.
                        if (objDataGridCurrent.SelectedIndex != -1 && objDataGridCurrent.SelectedIndex != objDataGridCurrent.Items.Count - 1)
                        {
                            objDataGridCurrent.SelectedIndex = objDataGridCurrent.SelectedIndex + 1;
                            objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem);
                            // The grid and the last active control go to
                            // DataGridControlRetriveFocus after the selection moves.
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                        }
                        else if (objDataGridCurrent.SelectedIndex == objDataGridCurrent.Items.Count - 1)
                        {
                            objCommonFunctions.ShowInformationMessage("You are in last record");
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Goes to the previous record in the data grid view if it not a first record in the data grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnPreviousRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Needs a selected row that is not the first one; with no selection
                        // nothing happens.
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
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Goes to the first record in the data grid view if it not a first record in the data grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnFirstRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Unlike the single-step buttons, this also runs with no selection (index
                        // −1) and jumps to the first row.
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
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Goes to the last record in the data grid view if it not a lst record in the data grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnLastRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // An index of −1 also differs from the last index, so with nothing
                        // selected this jumps to the last row.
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
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }


        #endregion
        #endregion User Control Events

        #region Data Grid

        private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                // Sets the shared grid reference only if it was never set; the constructor
                // normally sets it.
                if (objDataGridCurrent == null)
                {
                    objDataGridCurrent = sender as DataGrid;
                }
                // Focus landing on a cell starts edit mode at once, so typing goes into the cell
                // without another click.
                if (e.OriginalSource is DataGridCell)
                {
                    var grid = sender as DataGrid;
                    if (grid != null)
                    {
                        grid.BeginEdit();
                    }
                }
                // Selecting the text of the last active box lets new input replace the old value.
                if (objFrameworkElementCurrent is GsTextBox)
                {
                    (objFrameworkElementCurrent as GsTextBox).SelectAll();
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Update modified in the data table
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            DataRow objDataRowCurrent;
            bool boolUpdateStatus;
            try
            {
                //validations will raise only data grid if any value is present
                if ((sender as DataGrid).SelectedItem != null)
                {
                    if ((sender as DataGrid).SelectedItem is DataRowView)
                    {
                        // The update flag is read before EndEdit, because EndEdit can raise
                        // RowChanged and run SetDMLIndicator.
                        boolUpdateStatus = GsControlUpdated.boolUpdate;
                        objDataRowCurrent = ((DataRowView)(sender as DataGrid).SelectedItem).Row;
                        // EndEdit commits the proposed values into the row so that RowState
                        // reflects the edit.
                        objDataRowCurrent.EndEdit();
                        // Only a row that really changed, while the update flag was already set,
                        // is stamped and sets boolSave; rows still Unchanged are ignored.
                        if (objDataRowCurrent.RowState != DataRowState.Unchanged)
                        {
                            if (boolUpdateStatus)
                            {
                                GsControlUpdated.boolUpdate = true;
                                SetDMLIndicator(objDataRowCurrent);
                                // Refreshes the grid so the new indicator values are shown.
                                objDataGridCurrent.UpdateLayout();
                            }
                        }

                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                objDataRowCurrent = null;
            }
        }

        /// <summary>
        /// its short the column in the data grid view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                // Sorting reloads the page, so pending changes go through the prompt first; a true
                // answer cancels the sort.
                if (!boolSearch && btnSave.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!boolSearch && !e.Handled)
                {
                    // The grid's own sort is cleared and the event marked handled, because the
                    // order comes from the server query rather than from the loaded page.
                    datagridUserGroup.Items.SortDescriptions.Clear();
                    e.Handled = true;
                    // Clicking the current sort column toggles between ASC and DESC and keeps the
                    // same record window; the order text keeps its leading space, so the sort sent
                    // is, for example, bo_id DESC.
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
                        LoadOrganizationList();
                    }
                    else
                    {
                        // A different column starts ascending from the first page.
                        stringShortingColumn = e.Column.SortMemberPath.ToString();
                        stringShortingOrder = " ASC";
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        LoadOrganizationList();
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Perform cell validation in a data grid view
        /// in perform mouse left button down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GsTextBox objGsTextBoxCurrent = null;
            try
            {
                // Clicks inside a text box's own text area, whose element type is TextBoxView,
                // pass without validation so the caret can be placed; any other click first
                // validates the last active control.
                if (objFrameworkElementCurrent != null && e.OriginalSource.GetType().FullName != "System.Windows.Controls.TextBoxView")
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        objGsTextBoxCurrent = objFrameworkElementCurrent as GsTextBox;
                    }
                    objValidationManager = new GSValidationManager.ValidationManager();
                    // A failed check puts focus back and swallows the click, so the grid selection
                    // cannot move away from an invalid value.
                    if (!objValidationManager.Validator(objFrameworkElementCurrent))
                    {
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }
                    if (!e.Handled && objGsTextBoxCurrent != null)
                    {
                        e.Handled = ValidateValues(objGsTextBoxCurrent);
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                objGsTextBoxCurrent = null;
            }
        }

        /// <summary>
        /// Perform cell validation in a data grid view
        /// in perform Key_Down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Up and Down move the selection by hand after the same validation a mouse click
                // gets; when validation sets Handled, the key does nothing.
                if (e.Key == Key.Up)
                {
                    // Up acts only when there is a row above.
                    if ((sender as DataGrid).SelectedIndex > 0)
                    {
                        ValidatePreviewKeyDown(e);
                        if (!e.Handled)
                        {
                            (sender as DataGrid).SelectedIndex -= 1;
                            objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                        }
                    }
                }
                else if (e.Key == Key.Down)
                {
                    if ((sender as DataGrid).SelectedIndex <= (sender as DataGrid).Items.Count)
                    {
                        ValidatePreviewKeyDown(e);
                        if (!e.Handled)
                        {
                            (sender as DataGrid).SelectedIndex += 1;
                            objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
        }

        /// <summary>
        /// Select all on Key_Up
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // After an arrow move, the text of the active box is selected so the next
                // keystroke replaces it.
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        (objFrameworkElementCurrent as GsTextBox).SelectAll();
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        #endregion

        #region TextBox Event

        /// <summary>
        /// On Got Focus Change Back Ground Color
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                if (sender is GsTextBox)
                {
                    GsTextBox objGsTextBoxCurrent = (GsTextBox)sender;

                    // For boxes not flagged GsDBConnection, the trimmed text is stored in the
                    // static CommonFunctions.stringID and the text is selected.
                    if (!objGsTextBoxCurrent.GsDBConnection)
                    {
                        CommonFunctions.stringID = ((System.Windows.Controls.TextBox)objGsTextBoxCurrent).Text.Trim();
                        objGsTextBoxCurrent.SelectAll();
                    }
                }
                // Every control that gets focus, text box or not, becomes the current element used
                // for validation and refocusing.
                objFrameworkElementCurrent = (FrameworkElement)sender;
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// On Lost Focus Change Fore and BackGround Color
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                objValidationManager = new GSValidationManager.ValidationManager();
                // Handling this preview event cancels the focus change, so a value that fails
                // ValidationManager keeps focus in its box with the text selected.
                if (!objValidationManager.Validator((GsTextBox)e.OldFocus))
                {
                    (((GsTextBox)e.OldFocus)).SelectAll();
                    e.Handled = true;

                }
                if (!e.Handled)
                {
                    // The value check is skipped only when focus is moving to the Delete button
                    // while the selected row is new and unsaved, so an incomplete new row can be
                    // removed without passing the check.
                    if ((!((e.NewFocus is Button) && (((Button)e.NewFocus) == btnDelete) && (objDataGridCurrent.SelectedItem is DataRowView) && ((objDataGridCurrent.SelectedItem as DataRowView).Row.RowState == DataRowState.Added))))
                    {
                        e.Handled = ValidateValues(sender as GsTextBox);
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }
        #endregion TextBox Event

        #region Common Check

        /// <summary>
        /// Page No Validation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtPageNo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                if (e.Key == Key.Return)
                {
                    int intPageNo;
                    if (int.TryParse(txtPageNo.Text.Trim(), out intPageNo))
                    {
                        // Accepts pages from 1 to total/size + 1; with 45 records and 20 per page,
                        // that is 1 to 3.
                        if (intPageNo >= 1 && intPageNo <= (intTotalRecord / intMaxRow) + 1)
                        {
                            // Page 3 at 20 per page gives records 41 to 60.
                            intRecordFrom = ((intPageNo - 1) * intMaxRow) + 1;
                            intRecordTo = intRecordFrom + (intMaxRow - 1);
                            LoadOrganizationList();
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
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// In left side header chekbox is checked all check box will be checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBoxHeader_Click(object sender, RoutedEventArgs e)
        {
            DataGridColumnHeader objDataGridColumnHeader;
            CheckBox objCheckBoxHeader;
            DataTable objDataTableCurrent;
            try
            {
                Cursor = Cursors.Wait;
                objCheckBoxHeader = sender as CheckBox;
                // The column header that holds this check box supplies the column name through its
                // SortMemberPath.
                objDataGridColumnHeader = objCommonFunctions.FindVisualParent<DataGridColumnHeader>(sender as UIElement);
                if (objDataGridColumnHeader != null)
                {
                    string stringColumnName = objDataGridColumnHeader.Column.SortMemberPath;
                    // The table is reached through the selected row, so with no row selected
                    // nothing changes.
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        objDataTableCurrent = ((DataRowView)objDataGridCurrent.SelectedItem).Row.Table;
                        foreach (DataRow objCurrentRow in objDataTableCurrent.Rows)
                        {
                            // The update flag is set before each write so that the RowChanged
                            // handler marks existing rows as updated and sets boolSave.
                            GsControlUpdated.boolUpdate = true;
                            if (objCheckBoxHeader.IsChecked == true)
                            {
                                // Each row gets Y when the header is checked and N when it is
                                // unchecked.
                                objCurrentRow[stringColumnName] = "Y";
                            }
                            else
                            {
                                objCurrentRow[stringColumnName] = "N";
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                objDataGridColumnHeader = null;
                objCheckBoxHeader = null;
                objDataTableCurrent = null;
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// if user right access is true, delmarking is shown as true
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HeaderCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Captured only once; later loads of the header keep the stored check box.
                if (objCheckBoxUserHeader == null)
                {
                    objCheckBoxUserHeader = sender as CheckBox;
                    // Checked only when the table has rows and every one has delmark Y: 3 rows
                    // with 3 marked gives checked, and 0 rows leaves it clear.
                    if (objDataTableOrganization != null && objDataTableOrganization.Rows.Count > 0 && objDataTableOrganization.Rows.Count == objDataTableOrganization.Select("delmark = 'Y'").Length)
                    {
                        objCheckBoxUserHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxUserHeader.IsChecked = false;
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
        /// if user access is not true all check box will be checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                btnSave.Focus();
                (sender as CheckBox).Focus();
                // Counts the rows with delmark Y in the table behind the selected row.
                int intCount = (datagridUserGroup.SelectedItem as DataRowView).Row.Table.Select("delmark = 'Y'").Length;
                // Checking a row ticks the header only when that makes every row Y, for example 5
                // of 5. Unchecking a row clears the header, and checking a row that leaves some
                // rows unmarked leaves the header unchanged.
                if ((sender as CheckBox).IsChecked == true && objCheckBoxUserHeader != null)
                {
                    if (intCount == (datagridUserGroup.SelectedItem as DataRowView).Row.Table.Rows.Count)
                    {
                        objCheckBoxUserHeader.IsChecked = true;
                    }
                }
                else if (objCheckBoxUserHeader != null)
                {
                    objCheckBoxUserHeader.IsChecked = false;
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }
        #endregion


        #region Function
        /// <summary>
        /// LoadOrganizationList from BusinessOrg class
        /// </summary>
        private void LoadOrganizationList()
        {
            // Stays 0 on the first load, when there is no table yet.
            int intCurrentDataGridRow = 0;
            try
            {
                // A new BusinessOrganization is built for each load from the window Tag through
                // StringInfo.
                objBusinessOrganization = new BusinessOrganization(objCommonFunctions.StringInfo(this.Tag.ToString()));
                if (objDataTableOrganization != null)
                {
                    // The handler is detached from the outgoing table, and the selected index is
                    // kept so it can be passed to LoadData for the new page.
                    objDataTableOrganization.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                    intCurrentDataGridRow = datagridUserGroup.SelectedIndex;
                    objDataTableOrganization = null;
                }
                // Search receives the filter, the sort text such as bo_id ASC, and the inclusive
                // window, and returns the total count used for paging.
                objDataTableOrganization = objBusinessOrganization.Search(stringExpression, stringShortingColumn + stringShortingOrder, intRecordFrom, intRecordTo, out intTotalRecord, out stringStatus, out stringResult);

                if (stringStatus == "SUCCESS")
                {
                    objCommonFunctions.LoadData(datagridUserGroup, objDataTableOrganization, objCheckBoxUserHeader, intCurrentDataGridRow);
                    // The detail controls bind to the table's default collection view, so they
                    // show that view's current row.
                    grdBusinessOrg.DataContext = CollectionViewSource.GetDefaultView(objDataTableOrganization);
                    // RowChanged is hooked only after LoadData, so row changes made while binding
                    // do not reach SetDMLIndicator.
                    objDataTableOrganization.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);

                    if (objFrameworkElementCurrent != null)
                    {
                        objFrameworkElementCurrent.Focus();
                    }

                    // Runs after Search has refreshed intTotalRecord.
                    PageSettings();
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                    // On a failed search both bindings are dropped so the old page does not stay
                    // on screen.
                    datagridUserGroup.ItemsSource = null;
                    grdBusinessOrg.DataContext = null;
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                // The update flag is cleared after every load, so only later edits count as
                // updates.
                GsControlUpdated.boolUpdate = false;
            }
        }

        /// <summary>
        /// delete row when user click on 'Delete'
        /// </summary>
        private void DeleteOrganization()
        {
            try
            {
                objDataRow = ((System.Data.DataRowView)datagridUserGroup.SelectedItem).Row;
                // A row added on this page and never saved is simply removed from the table.
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableOrganization.Rows.Remove(objDataRow);
                    if (objDataTableOrganization.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    // A saved row gets delmark Y and goes out with the next save. The RowChanged
                    // raised by this assignment runs while boolUpdate may still be false, so
                    // SetDMLIndicator is called again with the flag on to mark the row U.
                    objDataRow["delmark"] = "Y";
                    GsControlUpdated.boolUpdate = true;
                    SetDMLIndicator(objDataRow);
                    boolSave = true;
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
        }

        /// <summary>
        /// call validation when up arrow key and down arrow key is pressed
        /// </summary>
        /// <param name="e"></param>
        private void ValidatePreviewKeyDown(KeyEventArgs e)
        {
            GsTextBox objGsTextBoxCurrent = null;
            try
            {
                //validations will raise even if there is no data grid items
                if (objFrameworkElementCurrent != null)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        objGsTextBoxCurrent = objFrameworkElementCurrent as GsTextBox;
                    }
                    // The same two-step check as a mouse click: ValidationManager first, then
                    // ValidateValues for text boxes. A failure refocuses the control and marks the
                    // key handled so the caller does not move the row.
                    objValidationManager = new GSValidationManager.ValidationManager();
                    if (!objValidationManager.Validator(objFrameworkElementCurrent))
                    {
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }
                    if (!e.Handled && objGsTextBoxCurrent != null)
                    {
                        e.Handled = ValidateValues(objGsTextBoxCurrent);
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                objGsTextBoxCurrent = null;
            }
        }

        /// <summary>
        /// Does not perform any function for this procedure
        /// </summary>
        /// <param name="objGsTextBox"></param>
        /// <returns></returns>
        private bool ValidateValues(GsTextBox objGsTextBox)
        {
            bool boolValidate = false;
            try
            {
                return boolValidate;
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
                return true;
            }
        }

        /// <summary>
        /// confirm pop-up if a valid transaction is return yes then,if user post yes call click event
        ///is a valid transaction is return no then, goes to the first record in date grid and boolsave set to
        ///false
        /// </summary>
        /// <returns></returns>
        private bool SaveConfirmation()
        {
            try
            {
                // Callers use the return value as Cancel or Handled: true stops their action and
                // false lets it continue.
                objMessageBoxResult = CommonFunctions.ShowConfirmMessage();
                if (objMessageBoxResult == MessageBoxResult.Yes)
                {
                    // Yes runs the save; if boolSave is still set afterwards, the save did not
                    // complete and the action is stopped.
                    BtnEdit_Click(null, null);
                    if (boolSave)
                    {
                        return true;
                    }
                }
                else if (objMessageBoxResult == MessageBoxResult.No)
                {
                    // No discards all edits since the last load, selects the first row and lets
                    // the action continue.
                    objDataTableOrganization.RejectChanges();
                    datagridUserGroup.SelectedIndex = 0;
                    boolSave = false;
                    return false;

                }
                else if (objMessageBoxResult == MessageBoxResult.Cancel)
                {
                    // Cancel returns focus to the grid and stops the action.
                    objCommonFunctions.DataGridControlRetriveFocus(datagridUserGroup, null);
                    return true;
                }
                // Any other answer lets the action continue.
                return false;
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
                // A failure here stops the calling action.
                return true;
            }
        }

        /// <summary>
        /// set DML indicator on Datatable row change event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Datatable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                // Runs for every row change while the handler is attached, including the writes
                // made by the check box handlers and by delete.
                SetDMLIndicator(e.Row);
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
        }

        /// <summary>
        /// Set DMLIndicator in a the data table
        /// 'U' - Update
        /// </summary>
        /// <param name="objDataRowCurrent"></param>
        private void SetDMLIndicator(DataRow objDataRowCurrent)
        {
            try
            {
                // The handler is detached while the flag columns are written, because those writes
                // raise RowChanged again and would call back into this method.
                objDataRowCurrent.Table.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);

                // An added row always counts as unsaved work, whatever boolUpdate says.
                if (objDataRowCurrent.RowState == DataRowState.Added)
                {
                    boolSave = true;
                    objDataRowCurrent["DML_Flag"] = true;
                }
                else if (objDataRowCurrent.RowState == DataRowState.Modified && objDataRowCurrent["DML_Indicator"].ToString() != "U")
                {
                    // A modified row is marked U only while boolUpdate shows a user change, and a
                    // row already marked U skips this branch, so its audit info is not filled
                    // again.
                    if (GsControlUpdated.boolUpdate)
                    {
                        boolSave = true;
                        objDataRowCurrent["DML_Indicator"] = "U";
                        objCommonFunctions.FillAuditrialInfo(false, objDataRowCurrent);

                    }
                    // DML_Flag is cleared for modified rows even when boolUpdate is false.
                    objDataRowCurrent["DML_Flag"] = false;

                }
                // Reattached so the next change is stamped again.
                objDataRowCurrent.Table.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
        }


        /// <summary>
        /// control page no of the organization set
        /// </summary>
        private void PageSettings()
        {
            try
            {
                int TotalPageCount;
                // Example at 20 per page: 45 records give 2 full pages plus 1 for the remainder, 3
                // pages in all; exactly 40 records give 2 pages.
                if (intTotalRecord <= intMaxRow)
                {
                    TotalPageCount = 1;
                }
                else
                {
                    TotalPageCount = (intTotalRecord / intMaxRow) + ((intTotalRecord % intMaxRow) == 0 ? 0 : 1);
                }
                int intCurrentPageCount;
                // The current page comes from intRecordFrom the same way: 41 gives 2 with a
                // remainder of 1, so page 3, and the box shows 3/3.
                if (intRecordFrom <= intMaxRow)
                {
                    intCurrentPageCount = 1;
                }
                else
                {
                    intCurrentPageCount = (intRecordFrom / intMaxRow) + ((intRecordFrom % intMaxRow) == 0 ? 0 : 1);
                }
                txtPageNo.Text = intCurrentPageCount.ToString() + "/" + TotalPageCount.ToString();
                // First and Previous start disabled and are enabled only when not on the first
                // page; Next and Last are disabled on the last page.
                btnFirst.IsEnabled = false;
                btnPrevious.IsEnabled = false;
                if (TotalPageCount == 1)
                {
                    btnNext.IsEnabled = false;
                    btnLast.IsEnabled = false;
                    btnFirst.IsEnabled = false;
                    btnPrevious.IsEnabled = false;
                }
                else
                {
                    if (intCurrentPageCount == TotalPageCount)
                    {
                        btnNext.IsEnabled = false;
                        btnLast.IsEnabled = false;
                    }
                    else
                    {
                        btnNext.IsEnabled = true;
                        btnLast.IsEnabled = true;
                    }
                    if (intCurrentPageCount == 1)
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
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
        }
        #endregion
    }



}
