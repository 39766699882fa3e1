/*
 * Shows regions in a paged WPF data grid and lets the user add rows, edit cells, mark rows for
 * deletion, search, sort and save. LoadRegion fetches one page through objRegion.Search, using the
 * shared filter (stringExpression), the sort column and order, and the 1-based record window
 * intRecordFrom..intRecordTo. It then binds that page and hooks RowChanged, so each committed row
 * change passes through SetDMLIndicator, which marks the row and sets boolSave. The Save button
 * hands the page table to objRegion.Save and reloads; paging, sorting, Find and closing first call
 * SaveConfirmation while boolSave is true. boolSearch switches the grid into a one-row criteria
 * mode, and the second Find click turns that row into a LIKE filter. Many handlers first call
 * Focus() on a button so the editing text box loses focus and runs its validation, and they act
 * only when that focus move succeeds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Configuration;
using GSValidationManager;
using Evtaren.G8Proxy.Server;
using Evtaren.UserControls;
using Para = Evtaren.UserControls.GsControlUpdated;


namespace BrabeRix
{
    public partial class Regions : Window
    {
        /// <summary>
        /// Replaced by a new instance on every LoadRegion call; BtnEdit_Click and ValidateValues
        /// use whichever instance the latest load created.
        /// </summary>
        Region objRegion; // Create object to call Refion class functions.
        /// <summary>
        /// Created before the constructor's try block so that the catch block can use it to show
        /// exceptions.
        /// </summary>
        CommonFunctions objCommonFunctions;
        ValidationManager objValidationManager;
        /// <summary>
        /// Rows of the current page as returned by Search and bound to datagridRegion; replaced on
        /// each load, with the RowChanged handler moved to the new table.
        /// </summary>
        DataTable objDataTableRegion;
        /// <summary>
        /// Only DeleteRegion assigns this, to the row being removed or marked for deletion.
        /// </summary>
        DataRow objDataRow;
        /// <summary>
        /// Messages filled by Region calls; shown with ShowErrorMessage whenever stringStatus is
        /// not "SUCCESS".
        /// </summary>
        string[] stringResult;

        /// <summary>
        /// True while the page holds unsaved inserts, updates or delete marks. SetDMLIndicator and
        /// DeleteRegion set it; a successful save, a "No" answer in SaveConfirmation or removing
        /// the last pending new row clears it. Every guard that asks before discarding edits reads
        /// it.
        /// </summary>
        bool boolSave = false;
        /// <summary>
        /// True while the grid holds the single search-criteria row; New, Save, Delete, sorting,
        /// value validation and the closing checks all do nothing in this mode.
        /// </summary>
        bool boolSearch = false;
        /// <summary>
        /// Filter passed to Search; empty means no filter. BtnFind_Click builds it and a successful
        /// save clears it.
        /// </summary>
        string stringExpression = "";
        /// <summary>
        /// Concatenated with stringShortingOrder into the sort string for Search, for example
        /// "regionId" + " ASC" gives "regionId ASC"; the leading space in the order values is what
        /// separates the two.
        /// </summary>
        string stringShortingColumn = "regionId";
        string stringShortingOrder = " ASC";
        string stringStatus = "";
        /// <summary>
        /// The page window is 1-based and inclusive: with PageRowCount 20 the first page is 1..20
        /// and the second 21..40.
        /// </summary>
        int intRecordFrom = 1;
        /// <summary>
        /// Total number of matching records, set by each Search call and used by the paging
        /// arithmetic.
        /// </summary>
        int intTotalRecord = 0;
        /// <summary>
        /// PageRowCount must be a positive integer, because the paging arithmetic in BtnLast_Click,
        /// TxtPageNo_KeyDown and PageSettings divides by intMaxRow.
        /// </summary>
        int intRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
        int intMaxRow = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);

        /// <summary>
        /// Grid used by navigation, validation and the audit button; the constructor points it at
        /// datagridRegion.
        /// </summary>
        DataGrid objDataGridCurrent;
        /// <summary>
        /// Last control that received focus through TextBox_GotFocus; the grid handlers validate it
        /// before letting the selection or focus move.
        /// </summary>
        FrameworkElement objFrameworkElementCurrent;
        /// <summary>
        /// Header check box of the delete-mark column, captured the first time it loads and kept in
        /// step by CheckBox_Click.
        /// </summary>
        CheckBox objCheckBoxUserHeader;
        MessageBoxResult objMessageBoxResult;

        #region Constructors
        /// <summary>
        /// Constuctor to instantiate class.
        /// </summary>
        public Regions()
        {
            // Built before InitializeComponent so that exceptions from the rest of construction
            // can still be reported through it.
            objCommonFunctions = new CommonFunctions(this);
            try
            {
                InitializeComponent();
                objCommonFunctions.WindowHeight(this);
                objDataGridCurrent = this.datagridRegion;
                // Adds the grid's columns based on the window's Tag string; Tag.ToString() throws
                // when Tag is null, and the catch block below shows that exception.
                objCommonFunctions.AddDataGridColumn(Tag.ToString(), new DataGrid[] { datagridRegion }, "id",this);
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
        /// Window load event
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void WindowSecurity_Loaded(object sender, RoutedEventArgs e)
        {
            // The wait cursor is restored in finally, whether loading succeeds or fails.
            Cursor = Cursors.Wait;
            try
            {
                Topmost = false;
                // The first load uses the initial state: no filter, "regionId ASC", records
                // 1..PageRowCount.
                LoadRegion();
                objCommonFunctions.ShowTaskbar(this);
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Window closing event
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void WindowSecurity_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool boolEmptyVerification = false;
            try
            {
                // In search mode none of the checks run, e.Cancel stays false and the window
                // closes without asking about edits.
                if (!boolSearch) // To store save status required for search and save question
                {
                    // A true result from ValidateValues means a duplicate key was found in the
                    // focused text box, which cancels closing below.
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        boolEmptyVerification = ValidateValues(objFrameworkElementCurrent as GsTextBox);
                    }
                    if (!boolEmptyVerification)
                    {
                        // Moving focus to btnSave ends the cell edit and runs the text box's
                        // lost-focus validation. Focus returns false when validation keeps focus
                        // in the cell, and then closing with unsaved changes is cancelled.
                        if (btnSave.Focus() && boolSave)
                        {
                            // SaveConfirmation returns true when the user cancels or the save does
                            // not go through, which keeps the window open.
                            e.Cancel = SaveConfirmation();
                        }
                        else if (!boolSave)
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
                objCommonFunctions.ParentShowInTaskbar(this,e); // IF windows closes without load then window is displayed in task bar
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
        }

        /// <summary>
        /// Window closed event
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void WindowSecurity_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Window key up event
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">KeyEventArgs</param>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            ShortCutKeys objShortCutKeys;
            Cursor = Cursors.Wait;
            try
            {

                // Opens the shortcut list only for the configured shortcut key, and only when
                // ShowSingleWindow("ShortCutKeys1") returns false.
                if (e.Key == App.objShortcutKey && !CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                {
                    objShortCutKeys = new ShortCutKeys();
                    objShortCutKeys._objCommandBindingCol = CommandBindings;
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
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Window State Changed event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            try
            {
                // Any restore to Normal is turned straight back into Maximized, so the window is
                // only ever maximized or minimized.
                if (WindowState == System.Windows.WindowState.Normal)
                {
                    WindowState = System.Windows.WindowState.Maximized;
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
        }
        #endregion

        #region Button Events
        /// <summary>
        /// New button click event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {

                // Moving focus to btnNew ends the cell edit and runs the text box's lost-focus
                // validation; when validation keeps focus in the cell, Focus returns false and no
                // row is inserted.
                if (!boolSearch && btnNew.Focus())
                {
                    objCommonFunctions.InsertNew(objDataTableRegion, datagridRegion);
                }
            }
            catch (Exception Ex)
            {

                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Save button click event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            // Starts as true, so only an explicit false from Save blocks the reload.
            bool boolOperationStatus = true;
            bool boolEmptyVerification = false;

            try
            {
                // Focusing btnSave commits the cell being edited and validates it; a failed
                // validation leaves focus in the cell and nothing is saved.
                if (!boolSearch && btnSave.Focus())
                {
                    if (boolSave)
                    {
                        // A true result from EmptyVerification blocks the save.
                        boolEmptyVerification = objCommonFunctions.EmptyVerification(datagridRegion);
                    }

                    if (boolSave && !boolEmptyVerification)
                    {
                        // Passes the page's DataTable, whose rows carry the DML_Indicator,
                        // DML_Flag and delmark values written by SetDMLIndicator and DeleteRegion.
                        boolOperationStatus = objRegion.Save(objDataTableRegion,out stringStatus,out stringResult);
                        // The reload runs only when the status is "SUCCESS" and Save also returned
                        // true; a "SUCCESS" status with a false result shows nothing and keeps
                        // boolSave set.
                        if (stringStatus == "SUCCESS")
                        {
                            if (boolOperationStatus)
                            {
                                objCommonFunctions.ShowWindowMessage(MessageWindowTypes.SaveTransaction);
                                // Clearing the filter makes the reload show all records, but the
                                // current record window is kept.
                                stringExpression = "";
                                LoadRegion();
                                // Cleared only after a successful save, so SaveConfirmation, which
                                // calls this handler with null arguments, can tell whether the
                                // save went through by reading boolSave.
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
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Delete button click event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                // Delete is ignored while search criteria are being entered.
                if (!boolSearch)
                {
                    DeleteRegion();
                }
            }
            catch (Exception Ex)
            {

                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Find button click event
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                DataRow objDataRowExpression;
                // The first click enters criteria mode and the second click, with boolSearch set,
                // runs the search.
                if (!boolSearch) //To clear datagrid for entry search criteria.
                {
                    // Pending edits are offered for saving first; a true result from
                    // SaveConfirmation keeps the current rows and does not enter search mode.
                    if (btnSearch.Focus() && boolSave)
                    {
                        e.Handled = SaveConfirmation();
                    }
                    if (!e.Handled)
                    {
                        // Clearing the table leaves one blank row in the grid for the user to type
                        // criteria into.
                        objDataTableRegion.Clear();
                        objDataRowExpression = objDataTableRegion.NewRow();
                        objCommonFunctions.FillAuditrialInfo(true, objDataRowExpression);//for audit trails details for search(hiding this columns in display)
                        // An empty delmark is skipped by the expression builder, so the check box
                        // column adds no criterion unless the user sets it.
                        objDataRowExpression["delmark"] = "";
                        objDataTableRegion.Rows.Add(objDataRowExpression);
                        objDataGridCurrent.SelectedIndex = 0;
                        // Setting the flag makes New, Save, Delete, sorting and value validation
                        // stand aside until the search runs.
                        boolSearch = true;
                        datagridRegion.UpdateLayout();
                        objCommonFunctions.DataGridControlRetriveFocus(datagridRegion, null);
                    }
                }
                else
                {
                    // If no row is selected, nothing happens and the window stays in search mode.
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        stringExpression = "";
                        objDataRowExpression = (objDataGridCurrent.SelectedItem as DataRowView).Row; //Gets selecetd row of grid
                        foreach (DataGridColumn objDataGridColumn in objDataGridCurrent.Columns) //Get columns of grid
                        {
                            // Columns with blank criteria are skipped; the remaining ones are
                            // joined with OR, so a record matching any one criterion is returned.
                            if (objDataRowExpression[objDataGridColumn.SortMemberPath].ToString().Trim().Length > 0)
                            {
                                if (!objDataRowExpression[objDataGridColumn.SortMemberPath].ToString().Trim().Contains("%"))
                                {
                                    // A value without a wildcard becomes a prefix match, for
                                    // example "N" becomes "N%"; the changed value is written back
                                    // into the criteria row.
                                    objDataRowExpression[objDataGridColumn.SortMemberPath] = objDataRowExpression[objDataGridColumn.SortMemberPath] + "%";
                                }
                                // Single quotes are doubled for the filter literal, so O'B becomes
                                // 'O''B%', giving for example "regionId Like 'N%' OR ".
                                stringExpression = stringExpression + objDataGridColumn.SortMemberPath + " Like '" + objDataRowExpression[objDataGridColumn.SortMemberPath].ToString().Replace("'", "''") + "' OR ";
                            }
                        }
                        if (stringExpression.Length > 0)
                        {
                            // Removing three characters strips the trailing "OR " and leaves one
                            // space: "regionId Like 'N%' OR " becomes "regionId Like 'N%' ".
                            stringExpression = stringExpression.Remove(stringExpression.Length - 3);
                        }
                        // A new filter always starts from the first page.
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        LoadRegion();
                        // Both flags are cleared after the reload, which replaces the criteria row
                        // with the results.
                        boolSave = boolSearch = false;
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

                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Next button click event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                // Focusing the button first commits and validates the cell being edited; a true
                // result from SaveConfirmation cancels the page change.
                if (btnNext.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // Moves forward one page; for example, with 45 records, a page size of 20 and
                    // a window of 1..20, 45 + 20 > 20, so the window becomes 21..40. PageSettings
                    // disables this button on the last page.
                    if (intTotalRecord + intMaxRow > intRecordTo)
                    {
                        intRecordFrom = intRecordFrom + intMaxRow;
                        intRecordTo = intRecordTo + intMaxRow;
                        LoadRegion();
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
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Previous button click event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                if (btnPrevious.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // On the first page nothing happens; otherwise the window shifts back one page
                    // size, for example from 21..40 to 1..20.
                    if (intRecordFrom > 1)
                    {
                        intRecordFrom = intRecordFrom - intMaxRow;
                        intRecordTo = intRecordTo - intMaxRow;
                        LoadRegion();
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
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// First button click event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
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
                    // Always resets to the first window, 1..PageRowCount.
                    intRecordFrom = 1;
                    intRecordTo = intMaxRow;
                    LoadRegion();
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Last button click event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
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
                    // With an exact multiple, for example 40 records and a page size of 20, the
                    // window becomes 21..40. Otherwise, for example with 45 records, it becomes
                    // 41..60, and Search returns only the records that exist. PageSettings
                    // disables this button when there is only one page.
                    if (intTotalRecord % intMaxRow == 0)
                    {
                        intRecordFrom = ((intTotalRecord / intMaxRow) * intMaxRow) - (intMaxRow - 1);
                        intRecordTo = (intTotalRecord / intMaxRow) * intMaxRow;
                    }
                    else
                    {
                        intRecordFrom = ((intTotalRecord / intMaxRow) * intMaxRow) + 1;
                        intRecordTo = ((intTotalRecord / intMaxRow) + 1) * intMaxRow;
                    }
                    LoadRegion();
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Close button click event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {

                // Close raises the Closing event, which can still cancel the close to protect
                // unsaved edits.
                Close();
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Audit trial click event
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void BtnAuditTrial_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;

                // Opens the audit window for the selected row, and only when
                // ShowSingleWindow("ShortCutKeys1") returns false.
                if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1") && objDataGridCurrent.SelectedItem is DataRowView)
                {
                    Audit objAudit = new Audit()
                    {
                        _objDataRowView = objDataGridCurrent.SelectedItem as DataRowView,
                        Owner = this,
                        Topmost = true
                    };
                    objAudit.ShowDialog();
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Next record click event for binding in datagrid
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void BtnNextRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Focusing btnHome ends the cell edit and runs validation; when validation keeps
                // focus in the cell, the selection does not move.
                if (btnHome.Focus())
                {
                    Cursor = Cursors.Wait;

                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Does nothing when no row is selected; on the last row it shows a message
                        // instead of moving.
                        if ((objDataGridCurrent.SelectedIndex != -1) && (objDataGridCurrent.SelectedIndex != objDataGridCurrent.Items.Count - 1))
                        {
                            objDataGridCurrent.SelectedIndex = objDataGridCurrent.SelectedIndex + 1;
                            objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem);
                            // The last focused control is passed so that focus returns into the
                            // grid on the newly selected row.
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
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Previous record click event for binding in datagrid
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void BtnPreviousRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    Cursor = Cursors.Wait;

                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Does nothing when no row is selected; on the first row it shows a
                        // message instead of moving.
                        if ((objDataGridCurrent.SelectedIndex != -1) && (objDataGridCurrent.SelectedIndex != 0))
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
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// First record click event for binding in datagrid
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void BtnFirstRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    Cursor = Cursors.Wait;

                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Also selects the first row when nothing is selected (index -1).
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
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Last record click event for binding in datagrid
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void BtnLastRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Also selects the last row when nothing is selected.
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
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }
        #endregion

        #region Grid Events
        /// <summary>
        /// Datagrid got focus event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                // Only a fallback: the constructor already sets the field, so this matters only if
                // it is still null.
                if (objDataGridCurrent == null)
                {
                    objDataGridCurrent = sender as DataGrid;
                }
                // Focus landing on a cell starts edit mode at once, so the cell's editor is active
                // without a second click.
                if (e.OriginalSource is DataGridCell)
                {
                    (sender as DataGrid).BeginEdit();
                }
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
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Datagrid cell editing ending event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">DataGridCellEditEndingEventArgs</param>
        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            DataRow objDataRow;
            try
            {

                // CheckBoxHeader_Click also calls this handler with null event arguments, which is
                // fine because the arguments are never read.
                if ((sender as DataGrid).SelectedItem != null)
                {
                    if ((sender as DataGrid).SelectedItem is DataRowView)
                    {
                        // The shared update flag is read before EndEdit, and the row is marked
                        // updated only if the flag was already set.
                        bool boolOldValue = Para.boolUpdate;
                        objDataRow = ((sender as DataGrid).SelectedItem as DataRowView).Row;

                        // EndEdit commits the pending values, which raises RowChanged and so also
                        // runs SetDMLIndicator through Datatable_RowChanged.
                        objDataRow.EndEdit();
                        if (objDataRow.RowState != DataRowState.Unchanged)
                        {
                            // Calling SetDMLIndicator again with boolUpdate true writes the "U"
                            // indicator and audit data for a modified row that is not yet marked.
                            if (boolOldValue)
                            {
                                Para.boolUpdate = true;
                                SetDMLIndicator(objDataRow);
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
                objDataRow = null;
            }
        }

        /// <summary>
        /// Datagrid Sorting event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">DataGridSortingEventArgs</param>
        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                // Sorting is ignored in search mode.
                if (!boolSearch)
                {
                    // Focusing btnSave commits the edited cell; a true result from
                    // SaveConfirmation cancels the sort.
                    if (btnSave.Focus() && boolSave)
                    {
                        e.Handled = SaveConfirmation();
                    }
                    if (!e.Handled)
                    {
                        // The grid's own sorting is cleared and suppressed, so ordering comes from
                        // Search across all records rather than only the rows on this page.
                        datagridRegion.Items.SortDescriptions.Clear();
                        e.Handled = true;
                        // Clicking the current sort column flips its order and keeps the page, for
                        // example "regionId ASC" becomes "regionId DESC". A different column
                        // starts ascending from the first page.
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
                            LoadRegion();
                        }
                        else
                        {
                            stringShortingColumn = e.Column.SortMemberPath.ToString();
                            stringShortingOrder = " ASC";
                            intRecordFrom = 1;
                            intRecordTo = intMaxRow;
                            LoadRegion();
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
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Datagrid preview mouse left button down event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">MouseButtonEventArgs</param>
        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GsTextBox objGsTextBox = null;
            try
            {
                if (objFrameworkElementCurrent != null)
                {
                    // Clicks that land on a TextBoxView pass through without validation, so the
                    // user can click inside text without being stopped.
                    if (e.OriginalSource.GetType().FullName != "System.Windows.Controls.TextBoxView")
                    {
                        if (objFrameworkElementCurrent is GsTextBox)
                        {
                            objGsTextBox = objFrameworkElementCurrent as GsTextBox;
                        }
                        objValidationManager = new ValidationManager();
                        if (!objValidationManager.Validator(objFrameworkElementCurrent))// Raises exception when validation fails for focus control
                        {
                            // Marking the click handled cancels it, so the selection stays and
                            // focus returns to the control that failed validation.
                            objFrameworkElementCurrent.Focus();
                            e.Handled = true;
                        }
                        if (!e.Handled)
                        {
                            if (objGsTextBox != null)
                            {
                                // A duplicate-key result also cancels the click.
                                e.Handled = ValidateValues(objGsTextBox);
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
                objGsTextBox = null;
            }
        }

        /// <summary>
        /// Datagrid PreviewKeyDown event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">KeyEventArgs</param>
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Up is handled here only when there is a row above; the selection is moved by
                // hand after the focused control passes validation.
                if (e.Key == Key.Up && (sender as DataGrid).SelectedIndex > 0)
                {
                    ValidatePreviewKeyDown(e);
                    if (!e.Handled)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex - 1;
                        objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                    }
                }
                else if (e.Key == Key.Down && (sender as DataGrid).SelectedIndex <= (sender as DataGrid).Items.Count)
                {
                    ValidatePreviewKeyDown(e);
                    if (!e.Handled)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex + 1;
                        objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
        }

        private void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // After an arrow key moves the row, the focused text box's content is selected,
                // ready to be overwritten.
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        (objFrameworkElementCurrent as GsTextBox).SelectAll();
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
        }
        #endregion

        #region GsTextBox Events
        /// <summary>
        /// GotFocus event for Gstextbox.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                // For text boxes without GsDBConnection, the trimmed text is stored in the static
                // CommonFunctions.stringID before the content is selected.
                if (sender is GsTextBox && !((GsTextBox)sender).GsDBConnection)
                {
                    CommonFunctions.stringID = ((TextBox)((GsTextBox)sender)).Text.Trim();
                    ((GsTextBox)sender).SelectAll();
                }

                // Every control that gains focus this way becomes the target of the grid's later
                // validation checks.
                objFrameworkElementCurrent = (FrameworkElement)sender;
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Previewlostfocus event for Gstextbox.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">KeyboardFocusChangedEventArgs</param>
        private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                objValidationManager = new GSValidationManager.ValidationManager();
                // e.OldFocus is cast to GsTextBox, so a focus change from any other element
                // throws, and the exception is shown by the catch block.
                if (!objValidationManager.Validator((GsTextBox)e.OldFocus)) // Raises exception when validation fails for focus control
                {
                    ((GsTextBox)e.OldFocus).SelectAll();
                    // Handling the event keeps keyboard focus in the text box that failed
                    // validation.
                    e.Handled = true;
                }
                if (!e.Handled)
                {
                    // When focus moves to Delete on a newly added row, the duplicate check is
                    // skipped so that a row with a duplicate key can still be removed.
                    if (e.NewFocus is Button && e.NewFocus as Button == btnDelete)
                    {
                        if (!(objDataGridCurrent.SelectedItem is DataRowView && (objDataGridCurrent.SelectedItem as DataRowView).Row.RowState == DataRowState.Added))
                        {
                            e.Handled = ValidateValues(sender as GsTextBox);
                        }
                    }
                    else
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
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }
        #endregion

        #region Textbox Page no. Events
        
        /// <summary>
        /// keydown event of pageno textbox
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">KeyEventArgs</param>
        private void TxtPageNo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;

                // After each load the box shows "current/total", for example "2/3", so the user
                // must replace it with a plain number before pressing Enter.
                if (e.Key == Key.Enter)
                {
                    int intPageNo;
                    if (Int32.TryParse(txtPageNo.Text.Trim(), out intPageNo))
                    {
                        // The upper bound is (total / page size) + 1; with 45 records and a page
                        // size of 20 it accepts pages 1 to 3.
                        if (intPageNo >= 1 && intPageNo <= ((intTotalRecord / intMaxRow) + 1))
                        {
                            // Page 3 with a page size of 20 gives the window 41..60.
                            intRecordFrom = ((intPageNo - 1) * intMaxRow) + 1;
                            intRecordTo = intRecordFrom + (intMaxRow - 1);
                            LoadRegion();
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
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }
        #endregion

        #region CheckBox Events

        /// <summary>
        /// Datagrid Checkbox checked event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void CheckBoxHeader_Click(object sender, RoutedEventArgs e)
        {
            DataGridColumnHeader objDataGridColumnHeader;
            CheckBox objCheckBox;
            DataTable objDataTable;
            Cursor = Cursors.Wait;
            try
            {
                if (objDataGridCurrent != null)
                {
                    // Commits the cell being edited before the whole column is rewritten; the null
                    // event arguments are not read by that handler.
                    this.DataGrid_CellEditEnding(objDataGridCurrent, null);
                }
                objCheckBox = sender as CheckBox;
                // The header that contains the clicked check box tells which column to set,
                // through its SortMemberPath.
                objDataGridColumnHeader = objCommonFunctions.FindVisualParent<DataGridColumnHeader>(sender as UIElement);
                if (objDataGridColumnHeader != null)
                {
                    string stringBindPath = objDataGridColumnHeader.Column.SortMemberPath;
                    // Works on the selected row's table, which is the whole page, and does nothing
                    // when no row is selected.
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        objDataTable = (objDataGridCurrent.SelectedItem as DataRowView).Row.Table;
                        foreach (DataRow objDataRow in objDataTable.Rows)
                        {
                            // The flag is set before each write, so the RowChanged handler marks
                            // every modified row "U" and sets boolSave; checking gives every row
                            // "Y" and unchecking gives every row "N".
                            Para.boolUpdate = true;
                            if (objCheckBox.IsChecked == true)
                            {
                                objDataRow[stringBindPath] = "Y";
                            }
                            else
                            {
                                objDataRow[stringBindPath] = "N";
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
                objCheckBox = null;
                objDataTable = null;
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Datagrid Header checkbox Loaded event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void HeaderCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only the first Loaded event is used; later loads of the header check box keep
                // the captured instance.
                if (objCheckBoxUserHeader == null)
                {
                    objCheckBoxUserHeader = sender as CheckBox;
                    if (objDataTableRegion != null)
                    {
                        // The header is checked only when the page has rows and every row has
                        // delmark "Y"; for example 5 of 5 gives checked, while 4 of 5 or an empty
                        // page gives unchecked.
                        if (objDataTableRegion.Rows.Count > 0 && objDataTableRegion.Rows.Count == objDataTableRegion.Select("delmark = 'Y'").Length)
                        {
                            objCheckBoxUserHeader.IsChecked = true;
                        }
                        else
                        {
                            objCheckBoxUserHeader.IsChecked = false;
                        }
                    }
                    else
                    {
                        objCheckBoxUserHeader.IsChecked = false;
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
        /// Datagrid Checkbox event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                // Moving focus to btnSave and back ends the cell edit, so the clicked row's
                // delmark value is committed before the count below.
                btnSave.Focus();
                (sender as CheckBox).Focus();
                // Throws when no row is selected, and the exception is shown by the catch block.
                int intItemChecked = (datagridRegion.SelectedItem as DataRowView).Row.Table.Select("delmark = 'Y'").Length;
                if ((sender as CheckBox).IsChecked == true)
                {
                    if (this.objCheckBoxUserHeader != null)
                    {
                        // Checking a row checks the header only when every row on the page is now
                        // marked; unchecking any row always unchecks the header.
                        if (intItemChecked == (datagridRegion.SelectedItem as DataRowView).Row.Table.Rows.Count)
                        {
                            this.objCheckBoxUserHeader.IsChecked = true;
                        }
                    }
                }
                else
                {
                    if (this.objCheckBoxUserHeader != null)
                    {
                        this.objCheckBoxUserHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// To Load Region.
        /// </summary>
        private void LoadRegion()
        {
            string stringCurrentRowID = "";
            try
            {
                // A fresh Region instance is built for each load from the window Tag's string
                // info.
                objRegion = new Region(objCommonFunctions.StringInfo(Tag.ToString()));
                if (objDataTableRegion != null)
                {
                    // The handler is taken off the old table so that only the table about to be
                    // bound reports row changes.
                    objDataTableRegion.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                    if (datagridRegion.SelectedItem is DataRowView)
                    {
                        // The selected regionId is remembered and passed to LoadDatas so it can
                        // select the same record after the reload.
                        stringCurrentRowID = ((datagridRegion.SelectedItem as DataRowView).Row["regionId"].ToString());
                    }
                    objDataTableRegion = null;
                }
                // Search returns only the requested page and reports the total match count through
                // intTotalRecord, which PageSettings needs.
                objDataTableRegion = objRegion.Search(stringExpression, stringShortingColumn + stringShortingOrder, intRecordFrom, intRecordTo, out intTotalRecord, out stringStatus, out stringResult);

                if (stringStatus == "SUCCESS")
                {
                    objCommonFunctions.LoadDatas(datagridRegion, objDataTableRegion, objCheckBoxUserHeader, "regionId", stringCurrentRowID);
                    // The handler is attached only after binding, so the rows being loaded are not
                    // marked as changed.
                    objDataTableRegion.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
                    objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                    PageSettings();
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                    // On failure the grid is unbound and an error is shown; the paging controls
                    // are not updated.
                    datagridRegion.ItemsSource = CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
            finally
            {
                // The shared update flag is reset after every load, successful or not, so no
                // update marking carries over to the new rows.
                Para.boolUpdate = false;
            }
        }

        /// <summary>
        /// To delete Region.
        /// </summary>
        private void DeleteRegion()
        {
            try
            {
                // Throws when no row is selected, and the exception is shown by the catch block.
                objDataRow = ((DataRowView)datagridRegion.SelectedItem).Row;
                // A new, unsaved row is simply removed from the table, and boolSave is cleared if
                // no other row is marked 'I' or 'U'.
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableRegion.Rows.Remove(objDataRow);
                    if ((objDataTableRegion.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0))
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    // An existing row is only marked for deletion. This assignment raises
                    // RowChanged before Para.boolUpdate is set, so that first pass sets only
                    // DML_Flag; the explicit call below, with the flag now true, writes "U" and
                    // the audit data.
                    objDataRow["delmark"] = "Y";
                    Para.boolUpdate = true;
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
        /// To validate control in PreviewKeyDown event.
        /// </summary>
        /// <param name="e">KeyEventArgs object</param>
        private void ValidatePreviewKeyDown(KeyEventArgs e)
        {
            GsTextBox objGsTextBox = null;
            try
            {
                // Nothing is validated until some control has received focus through
                // TextBox_GotFocus.
                if (objFrameworkElementCurrent != null)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        objGsTextBox = objFrameworkElementCurrent as GsTextBox;
                    }

                    objValidationManager = new ValidationManager();
                    if (!objValidationManager.Validator(objFrameworkElementCurrent)) // Raises exception when validation fails for focus control
                    {
                        // Handling the key stops the row change and returns focus to the control
                        // that failed validation.
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }
                    if (!e.Handled)
                    {
                        if (objGsTextBox != null)
                        {
                            // A duplicate key also stops the row change.
                            e.Handled = ValidateValues(objGsTextBox);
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
                objGsTextBox = null;
            }
        }
        /// <summary>
        /// To validate the controls naturally
        /// </summary>
        /// <param name="objGsTextBox">GsTextBox</param>
        /// <returns>bool</returns>
        private bool ValidateValues(GsTextBox objGsTextBox)
        {
            // True means "stop": a duplicate was found or an exception occurred; false lets focus
            // or the selection move on.
            bool boolReturn = false;
            try
            {
                if (!boolSearch)
                {
                    // Only non-empty text boxes with GsDBConnection are checked.
                    if (((TextBox)objGsTextBox).Text.Trim().Length > 0 && objGsTextBox.GsDBConnection)
                    {
                        if (objDataGridCurrent.SelectedItem is DataRowView)
                        {
                            if (!boolReturn)
                            {
                                // Tag property is used to store column acutal name
                                if (((FrameworkElement)objGsTextBox).Tag != null)
                                {
                                    // Only the regionId column of rows marked 'I' is checked, so
                                    // keys of rows loaded from Search are not checked here.
                                    if (((FrameworkElement)objGsTextBox).Tag.ToString() == "regionId")
                                    {
                                        if ((objDataGridCurrent.SelectedItem as DataRowView).Row["DML_Indicator"].ToString() == "I")
                                        {
                                            // Looks up a description for the typed id; a non-null
                                            // description counts as a duplicate.
                                            string stringDescription = objRegion.GetDescription(((TextBox)objGsTextBox).Text.Trim(), "", out stringStatus, out stringResult);
                                            if (stringStatus == "SUCCESS")
                                            {
                                                // A true result from CommonFunctions.GetDescription
                                                // for the row, the regionId column and the typed
                                                // value also counts as a duplicate.
                                                if (objCommonFunctions.GetDescription((objDataGridCurrent.SelectedItem as DataRowView).Row, new string[] { "regionId" }, new string[] { ((TextBox)objGsTextBox).Text.Trim() })
                                                    || stringDescription != null)
                                                {
                                                    objCommonFunctions.ShowInformationMessage("Duplicate " + objGsTextBox.GsFieldName + " not allowed");
                                                    ((TextBox)objGsTextBox).SelectAll();
                                                    boolReturn = true;
                                                }
                                            }
                                            else
                                            {
                                                // When the lookup fails, the error is shown but the
                                                // result stays false, so focus can still move on.
                                                objCommonFunctions.ShowErrorMessage(stringResult);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return boolReturn;
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
                // Returning true on an exception blocks the focus or selection change.
                return true;
            }
        }
        /// <summary>
        /// To save confirmation.
        /// </summary>
        /// <returns></returns>
        private bool SaveConfirmation()
        {
            try
            {
                // The result means "stop the caller's action": true keeps the user where they are,
                // and false lets the caller go on.
                objMessageBoxResult = CommonFunctions.ShowConfirmMessage();
                if (objMessageBoxResult == MessageBoxResult.Yes)
                {
                    // Yes saves through the Save button handler; if boolSave is still set
                    // afterwards, the save did not go through and the caller is stopped. After a
                    // successful save, execution falls through to return false.
                    BtnEdit_Click(null, null);
                    if (boolSave)
                    {
                        return true;
                    }
                }
                else if (objMessageBoxResult == MessageBoxResult.No)
                {
                    // No discards every pending change on the page: RejectChanges removes added
                    // rows and restores modified ones to their original values.
                    objDataTableRegion.RejectChanges();
                    datagridRegion.SelectedIndex = 0;
                    boolSave = false;
                    return false;
                }
                else if (objMessageBoxResult == MessageBoxResult.Cancel)
                {
                    // Cancel puts focus back in the grid and stops the caller's action.
                    objCommonFunctions.DataGridControlRetriveFocus(datagridRegion, null);
                    return true;
                }
                // Any other result, or a Yes whose save succeeded, lets the caller go on.
                return false;
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
                // An exception stops the caller's action.
                return true;
            }
        }

        /// <summary>
        /// To save on activation of datagrid record
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">DataRowChangeEventArgs</param>
        private void Datatable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                // Runs for each committed change on the bound page table while the handler is
                // attached.
                SetDMLIndicator(e.Row);
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
        }


        /// <summary>
        /// To Set DML Indicator.
        /// </summary>
        /// <param name="objDataRowCurrent">DataRow</param>
        private void SetDMLIndicator(DataRow objDataRowCurrent)
        {
            try
            {
                // The handler is detached while the flags are written, because each write to
                // DML_Flag or DML_Indicator would otherwise raise RowChanged again and call this
                // method again.
                objDataRowCurrent.Table.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                // Added rows get DML_Flag true and set boolSave; their DML_Indicator is left as it
                // is.
                if (objDataRowCurrent.RowState == DataRowState.Added) // Check row state is inserted
                {
                    boolSave = true;
                    objDataRowCurrent["DML_Flag"] = true;
                }
                else if (objDataRowCurrent.RowState == DataRowState.Modified && objDataRowCurrent["DML_Indicator"].ToString() != "U") // Check row state is modified
                {
                    if (Para.boolUpdate)
                    {
                        boolSave = true;
                        objDataRowCurrent["DML_Indicator"] = "U";
                        objCommonFunctions.FillAuditrialInfo(false, objDataRowCurrent);
                    }
                    objDataRowCurrent["DML_Flag"] = false;
                }
                objDataRowCurrent.Table.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                Ex = null;
            }
        }

        private void PageSettings()
        {
            try
            {
                int intTotalPage;
                // Example: 45 records with a page size of 20 give 2 + 1 = 3 pages, 40 records give
                // 2, and 0 records still count as 1 page.
                if (intTotalRecord <= intMaxRow)
                {
                    intTotalPage = 1;
                }
                else
                {
                    intTotalPage = (intTotalRecord / intMaxRow) + ((intTotalRecord % intMaxRow) == 0 ? 0 : 1);
                }

                int intCurrentPageNo;
                // The page number comes from the window start: 21 gives 1 + 1 = 2 and 41 gives 2 +
                // 1 = 3.
                if (intRecordFrom <= intMaxRow)
                {
                    intCurrentPageNo = 1;
                }
                else
                {
                    intCurrentPageNo = (intRecordFrom / intMaxRow) + ((intRecordFrom % intMaxRow) == 0 ? 0 : 1);
                }
                // Shown as "current/total", for example "3/3"; TxtPageNo_KeyDown expects a plain
                // number typed in its place.
                txtPageNo.Text = intCurrentPageNo.ToString() + "/" + intTotalPage.ToString();

                // First and Previous start disabled and are enabled below only when the current
                // page is not the first.
                btnFirst.IsEnabled = false;
                btnPrevious.IsEnabled = false;
                // With a single page all four paging buttons are disabled, which also keeps
                // BtnLast_Click and BtnNext_Click from running with an empty or one-page result.
                if (intTotalPage == 1)
                {
                    btnNext.IsEnabled = false;
                    btnLast.IsEnabled = false;
                    btnFirst.IsEnabled = false;
                    btnPrevious.IsEnabled = false;
                }
                else
                {
                    if (intCurrentPageNo == intTotalPage)
                    {
                        btnNext.IsEnabled = false;
                        btnLast.IsEnabled = false;
                    }
                    else
                    {
                        btnNext.IsEnabled = true;
                        btnLast.IsEnabled = true;
                    }

                    if (intCurrentPageNo == 1)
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
