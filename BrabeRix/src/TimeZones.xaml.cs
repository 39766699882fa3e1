/*
 * Edits a paged list of time-zone rows in a DataGrid. LoadTimeZonesList asks GSTimeZone.Search for
 * one page, using the current filter, sort column, sort order and record range, then binds the
 * returned DataTable and refreshes the pager. Committed edits reach SetDMLIndicator through the
 * table's RowChanged event. It marks rows as added or updated and raises boolSave, so saving,
 * paging, sorting, searching and closing all go through SaveConfirmation first. Find switches the
 * grid into a search mode in which one blank row collects LIKE patterns. The id text box is
 * checked against the loaded rows and the server for duplicates before focus may leave it.
 */
using System;
using System.Configuration;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Evtaren.G8Proxy.Server;
using Evtaren.UserControls;
using GSValidationManager;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for TimeZones.xaml
    /// </summary>
    public partial class TimeZones : Window
    {
        #region Global Variables
        /// <summary>
        /// Data access object for this window. LoadTimeZonesList recreates it on every load from
        /// the string CommonFunctions.StringInfo builds from the window Tag. Save and
        /// GetDescription are then called on that instance.
        /// </summary>
        GSTimeZone objTimeZone;

        /// <summary>
        /// Header check box of the delmark column. It is captured once in HeaderCheckBox_Loaded and
        /// is kept in step with the row check boxes by CheckBox_Click.
        /// </summary>
        CheckBox objCheckBoxUserHeader;
        CommonFunctions objCommonFunctions;
        ValidationManager objValidationManager;
        /// <summary>
        /// Table for the current page, bound to datagridTimeZone. Every load replaces it, so the
        /// RowChanged handler has to be moved from the old instance to the new one.
        /// </summary>
        DataTable objDataTableTimeZone;
        /// <summary>
        /// Row that DeleteTimeZones last removed or marked for deletion.
        /// </summary>
        DataRow objDataRow;
        /// <summary>
        /// Messages returned next to a non-SUCCESS status by Search, Save and GetDescription; they
        /// are passed to ShowErrorMessage.
        /// </summary>
        string[] stringResult;
        /// <summary>
        /// boolSave is true while the table holds unsaved inserts, updates or delete marks.
        /// boolSearch is true while the grid shows the single search-criteria row instead of data.
        /// Most handlers check one or both before acting.
        /// </summary>
        bool boolSave, boolSearch;
        /// <summary>
        /// Filter handed to Search: clauses of the form column Like 'value%' joined by OR, or empty
        /// for no filter.
        /// </summary>
        string stringExpression = "";
        /// <summary>
        /// Sort key handed to Search as this column name followed directly by stringShortingOrder.
        /// </summary>
        string stringShortingColumn = "id";
        /// <summary>
        /// Holds " ASC" or " DESC". The leading space lets the value be appended straight after the
        /// column name, giving for example "id DESC".
        /// </summary>
        string stringShortingOrder = " ASC";
        string stringStatus = "";
        /// <summary>
        /// The current page is the inclusive, one-based record range intRecordFrom..intRecordTo.
        /// intMaxRow is the page size and intTotalRecord is the match count from the last Search.
        /// With PageRowCount 20, page 1 is 1..20 and page 2 is 21..40.
        /// </summary>
        int intTotalRecord, intRecordFrom = 1, intRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]), intMaxRow = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
        /// <summary>
        /// Grid that paging, record navigation and the focus helpers act on. It is set to
        /// datagridTimeZone in the constructor.
        /// </summary>
        DataGrid objDataGridCurrent;
        /// <summary>
        /// Editor control that last received focus. It is re-validated before the selection moves,
        /// and focus is returned to it after reloads.
        /// </summary>
        FrameworkElement objFrameworkElementCurrent;
        MessageBoxResult objMessageBoxResult;

        #endregion Global Variables

        #region constructor
        public TimeZones()
        {
            // CommonFunctions is created before InitializeComponent, so the catch block can still
            // report errors thrown while the XAML is built or while the columns are added from the
            // window Tag.
            objCommonFunctions = new CommonFunctions(this);
            try
            {
                InitializeComponent();
                objCommonFunctions.WindowHeight(this);
                objDataGridCurrent = datagridTimeZone;
                // The column set is keyed by the window Tag, and "id" is the key column. A null
                // Tag throws here, and the error goes to ShowException.
                objCommonFunctions.AddDataGridColumn(this.Tag.ToString(), new DataGrid[] { datagridTimeZone }, "id", this);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }
        #endregion constructor

        #region events
        private void WindowSecurity_Loaded(object sender, RoutedEventArgs e)
        {
            // The first page is loaded once the window has loaded. The wait cursor is reset in
            // finally even when loading fails.
            this.Cursor = Cursors.Wait;
            try
            {
                Topmost = false;
                LoadTimeZonesList();
                objCommonFunctions.ShowTaskbar(this);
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

        private void WindowSecurity_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // _isvalid holds the result of ValidateValues, which is true when the value is
            // rejected. A rejected id therefore cancels the close.
            bool _isvalid = false;
            try
            {
                // In search mode the window closes without validation or a save prompt, because
                // the criteria row is never saved.
                if (!boolSearch)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        _isvalid = ValidateValues(objFrameworkElementCurrent as GsTextBox);
                    }
                    if (!_isvalid)
                    {
                        // The close continues without a prompt when there is nothing to save. When
                        // Focus fails with pending changes, the close is cancelled.
                        if (btnSave.Focus() && boolSave)
                        {
                            // SaveConfirmation returns true after Cancel or a failed save, and
                            // that keeps the window open. After Yes with a successful save, or
                            // after No, the close goes ahead.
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
                // The cancel decision is passed in e, so ParentShowInTaskbar runs after it has
                // been settled.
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
        //Shortcut keys
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            ShortCutKeys objShortCutKeys;
            try
            {
                this.Cursor = Cursors.Wait;
                // Releasing the application-wide shortcut key opens the shortcut list for this
                // window's command bindings, unless ShowSingleWindow returns true for that name.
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
                // The cursor is reset in finally whether or not the dialog opened.
                objShortCutKeys = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            try
            {
                // Restoring to Normal is turned straight into Maximized, so the window is only
                // ever shown maximized or minimized.
                if (WindowState == WindowState.Minimized)
                {
                    if (this.Owner != null)
                    {

                    }
                }
                else if (WindowState == WindowState.Normal)
                {
                    WindowState = WindowState.Maximized;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Focusing btnNew first makes the current editor run its lost-focus validation. If
                // the editor keeps focus, Focus returns false and no row is inserted. InsertNew
                // adds the blank row to the page table shown in the grid.
                if (!boolSearch && btnNew.Focus())
                {
                    objCommonFunctions.InsertNew(objDataTableTimeZone, datagridTimeZone);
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

        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            // boolResult starts true so that a page with no pending changes counts as nothing
            // failed.
            bool boolResult = true;
            bool boolEmptyVerification = false;
            try
            {
                // This handler is the Save action. SaveConfirmation also calls it with null
                // arguments, which works because neither argument is read. Focusing btnSave first
                // validates the current editor, and a refused focus change saves nothing.
                if (!boolSearch && btnSave.Focus())
                {
                    if (boolSave)
                    {
                        // When EmptyVerification returns true, nothing is sent to Save.
                        boolEmptyVerification = objCommonFunctions.EmptyVerification(datagridTimeZone);
                    }
                    if (boolSave && !boolEmptyVerification)
                    {
                        // The whole page table goes to Save, with the DML_Indicator, DML_Flag and
                        // delmark values that SetDMLIndicator and DeleteTimeZones wrote on each
                        // row.
                        boolResult = objTimeZone.Save(objDataTableTimeZone, out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            // If the status is SUCCESS but Save returns false, no message is shown
                            // and boolSave stays true. A following SaveConfirmation then reports
                            // the save as not done.
                            if (boolResult)
                            {
                                objCommonFunctions.ShowWindowMessage(MessageWindowTypes.SaveTransaction);
                                // The filter is cleared but the record range is kept, so the
                                // reload shows the same page position of the unfiltered list. The
                                // reload also resets boolUpdate in its finally block.
                                stringExpression = "";
                                LoadTimeZonesList();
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

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Deleting is ignored in search mode, since the criteria row is not a data row.
                if (!boolSearch)
                {
                    DeleteTimeZones();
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

        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // The first Find click enters search mode and the second one runs the search. A
                // pending save is confirmed first, and a true result from SaveConfirmation leaves
                // the grid as it is.
                if (!boolSearch)
                {
                    if (btnSearch.Focus() && boolSave)
                    {
                        e.Handled = SaveConfirmation();
                    }
                    if (!e.Handled)
                    {
                        objDataTableTimeZone.Clear();
                        // The criteria row gets audit fields and an empty delmark, so those
                        // columns exist on the row. Only non-blank cells take part in the filter
                        // later.
                        DataRow _dr = objDataTableTimeZone.NewRow();
                        objCommonFunctions.FillAuditrialInfo(true, _dr);
                        _dr["delmark"] = "";
                        objDataTableTimeZone.Rows.Add(_dr);
                        // The selection is set to the criteria row and UpdateLayout lets the grid
                        // generate its cells. Only then does DataGridControlRetriveFocus move
                        // focus into the row.
                        objDataGridCurrent.SelectedIndex = 0;
                        boolSearch = true;


                        objDataGridCurrent.UpdateLayout();
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                    }
                }
                else if (objDataGridCurrent.SelectedItem is DataRowView)
                {
                    stringExpression = "";
                    DataRow _dr = (objDataGridCurrent.SelectedItem as DataRowView).Row;
                    // Each grid column is read through its SortMemberPath, which is the table
                    // column it binds. For example, A = "x" and B = "y'z" give "A Like 'x%' OR B
                    // Like 'y''z%' OR ", with single quotes doubled for the filter syntax.
                    foreach (DataGridColumn col in objDataGridCurrent.Columns)
                    {
                        if (_dr[col.SortMemberPath].ToString().Trim().Length > 0)
                        {
                            //Checking for Wild Character is already found, if Found it will not append one more time
                            if (!_dr[col.SortMemberPath].ToString().Trim().Contains("%"))
                            {
                                _dr[col.SortMemberPath] = _dr[col.SortMemberPath] + "%";
                            }
                            stringExpression = stringExpression + col.SortMemberPath + " Like '" + _dr[col.SortMemberPath].ToString().Replace("'", "''") + "' OR ";
                        }
                    }
                    if (stringExpression.Length > 0)
                    {
                        // Removing the last three characters drops the final "OR " and leaves a
                        // trailing space. When every cell is blank, the expression stays empty and
                        // the search is unfiltered.
                        stringExpression = stringExpression.Remove(stringExpression.Length - 3);
                    }
                    // A new filter always starts again at page 1.
                    intRecordFrom = 1;
                    intRecordTo = intMaxRow;
                    LoadTimeZonesList();
                    // Typing the criteria marked the table as changed. Clearing boolSave here
                    // keeps that from causing a save prompt on the freshly loaded data.
                    boolSave = boolSearch = false;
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

        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // As with every paging action, focusing the button runs editor validation, and
                // pending changes are confirmed first. A true result from SaveConfirmation cancels
                // the move.
                if (btnNext.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled && intTotalRecord + intMaxRow > intRecordTo)
                {
                    // Both ends of the range move forward by one page size. Next is normally
                    // enabled only while PageSettings finds a later page.
                    intRecordFrom = intRecordFrom + intMaxRow;
                    intRecordTo = intRecordTo + intMaxRow;
                    LoadTimeZonesList();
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

        private void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (btnPrevious.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                // The range moves back one page only when it does not already start at record 1.
                if (!e.Handled && intRecordFrom > 1)
                {
                    intRecordFrom = intRecordFrom - intMaxRow;
                    intRecordTo = intRecordTo - intMaxRow;
                    LoadTimeZonesList();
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

        private void BtnFirst_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (btnFirst.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // Jumps to records 1..intMaxRow whatever the current position.
                    intRecordFrom = 1;
                    intRecordTo = intMaxRow;
                    LoadTimeZonesList();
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

        private void BtnLast_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (btnLast.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // With size 20: a total of 45 is not a multiple, so the range is 41..60. A
                    // total of 40 is a multiple, so the range is 21..40.
                    if (intTotalRecord % intMaxRow == 0)
                    {
                        intRecordFrom = ((intTotalRecord / intMaxRow) * intMaxRow) - (intMaxRow - 1);
                        intRecordTo = (intTotalRecord / intMaxRow) * intMaxRow;
                    }
                    else
                    {
                        intRecordFrom = (intTotalRecord / intMaxRow) * intMaxRow + 1;
                        intRecordTo = ((intTotalRecord / intMaxRow) + 1) * intMaxRow;
                    }
                    LoadTimeZonesList();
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

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Close raises Closing, so the validation and unsaved-changes prompt in
                // WindowSecurity_Closing still run.
                Close();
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

        private void BtnAuditTrial_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // The Audit dialog opens for the selected row only when a data row is selected and
                // ShowSingleWindow returns false for the same name the shortcut dialog uses.
                if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1") && objDataGridCurrent.SelectedItem is DataRowView)
                {
                    new Audit()
                    {
                        _objDataRowView = objDataGridCurrent.SelectedItem as DataRowView,
                        Owner = this,
                        Topmost = true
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
        //ShortCut Keys
        private void BtnNextRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Focusing btnHome pulls focus out of the current editor so its validation runs.
                // If the editor refuses to give up focus, the selection does not move.
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // With no selection (-1) nothing happens. On the last row an information
                        // message is shown instead of moving.
                        if (objDataGridCurrent.SelectedIndex != -1 && objDataGridCurrent.SelectedIndex != objDataGridCurrent.Items.Count - 1)
                        {
                            // The row is scrolled into view and focus goes back to the editor
                            // column that was active, now in the new row.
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

        private void BtnPreviousRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Moves up one row. On row 0 an information message is shown instead; with
                        // no selection nothing happens.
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

        private void BtnFirstRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Any selection other than row 0, including none, jumps to the first row.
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

        private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // objDataGridCurrent is normally set in the constructor. The sender is only used
                // as a fallback when it is null.
                if (objDataGridCurrent == null)
                {
                    objDataGridCurrent = sender as DataGrid;
                }
                // Editing starts as soon as a cell gets focus, so typing goes straight into the
                // cell editor. The editor's text is selected so new input replaces it.
                if (e.OriginalSource is DataGridCell)
                {
                    (sender as DataGrid).BeginEdit();
                }
                if (objFrameworkElementCurrent is GsTextBox)
                {
                    (objFrameworkElementCurrent as GsTextBox).SelectAll();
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

        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // CheckBoxHeader_Click calls this handler with a null e, which works because e is
            // never read.
            DataRow datarow = null;
            try
            {
                if ((sender as DataGrid).SelectedItem != null && (sender as DataGrid).SelectedItem is DataRowView)
                {
                    // The update flag is read before EndEdit. EndEdit commits the row and raises
                    // RowChanged, which calls SetDMLIndicator.
                    bool controlUpdateBoolUpdate = GsControlUpdated.boolUpdate;
                    datarow = (((sender as DataGrid).SelectedItem)as DataRowView).Row;
                    DataRowState _datarowstate = datarow.RowState;
                    datarow.EndEdit();
                    // A row is re-marked only when the committed values differ from the original
                    // ones and a control reported a user update.
                    if (datarow.RowState != DataRowState.Unchanged)
                    {
                        if (controlUpdateBoolUpdate)
                        {
                            GsControlUpdated.boolUpdate = true;
                            SetDMLIndicator(datarow);
                            objDataGridCurrent.UpdateLayout();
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
                datarow = null;
            }
        }

        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Sorting is done by the server across all records, not just the loaded page.
                // Pending changes are therefore confirmed first, and a true result keeps the
                // current order.
                if (!boolSearch && btnSave.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!boolSearch && !e.Handled)
                {
                    // Clearing the grid's own sort descriptions and handling the event stop WPF
                    // from re-sorting only the rows on screen.
                    datagridTimeZone.Items.SortDescriptions.Clear();
                    e.Handled = true;
                    // Clicking the current sort column toggles between ASC and DESC and keeps the
                    // page. A different column starts ascending at page 1.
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
                        LoadTimeZonesList();
                    }
                    else
                    {
                        stringShortingColumn = e.Column.SortMemberPath.ToString();
                        stringShortingOrder = " ASC";
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        LoadTimeZonesList();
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

        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GsTextBox _objGsTextBox = null;
            try
            {
                // Clicks inside a text box's own view are let through, so placing the caret does
                // not trigger validation. Any other click in the grid validates the current editor
                // first.
                if (objFrameworkElementCurrent != null && e.OriginalSource.GetType().FullName != "System.Windows.Controls.TextBoxView")
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        _objGsTextBox = objFrameworkElementCurrent as GsTextBox;
                    }
                    objValidationManager = new ValidationManager();
                    if (!objValidationManager.Validator(objFrameworkElementCurrent))
                    {
                        // A failed Validator check puts focus back into the editor and swallows
                        // the click, so the selection does not change.
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }
                    if (!e.Handled && _objGsTextBox != null)
                    {
                        // A rejected duplicate id also swallows the click.
                        e.Handled = ValidateValues(_objGsTextBox);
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
                _objGsTextBox = null;
            }
        }

        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Up and Down are handled here: the current editor is validated before the
                // selection moves one row. Focus is then returned to the same editor column in the
                // new row.
                if (e.Key == Key.Up && (sender as DataGrid).SelectedIndex > 0)
                {
                    bool _boolControlUpdate = GsControlUpdated.boolUpdate;
                    ValidatePreviewKeyDown(e);
                    if (!e.Handled)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex - 1;
                        objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                    }
                }
                else if (e.Key == Key.Down && (sender as DataGrid).SelectedIndex <= (sender as DataGrid).Items.Count)
                {
                    bool _boolControlUpdate = GsControlUpdated.boolUpdate;
                    ValidatePreviewKeyDown(e);
                    if (!e.Handled)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex + 1;
                        objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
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
            try
            {
                // After the row change made in PreviewKeyDown, the editor's text is selected again
                // so typing replaces it.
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
        //Datagrid Control Events
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // For text boxes without GsDBConnection, the trimmed text is stored in the static
                // CommonFunctions.stringID and then selected.
                if ((sender is GsTextBox) && (!(sender as GsTextBox).GsDBConnection))
                {
                    CommonFunctions.stringID = (sender as TextBox).Text.Trim();
                    (sender as GsTextBox).SelectAll();
                }
                // Every focused control is recorded, because validation and focus restoring act on
                // objFrameworkElementCurrent.
                objFrameworkElementCurrent = (sender as FrameworkElement);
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

        private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                objValidationManager = new ValidationManager();
                // A failed Validator check handles the event, which cancels the focus change, and
                // selects the text for correction.
                if (!(objValidationManager.Validator(e.OldFocus as GsTextBox)))
                {
                    (e.OldFocus as GsTextBox).SelectAll();
                    e.Handled = true;
                }
                if (!e.Handled)
                {
                    // When focus moves to Delete while a newly added row is selected, the
                    // duplicate check is skipped. That lets an unsaved row with a clashing id
                    // still be removed.
                    if (e.NewFocus is Button && (e.NewFocus as Button) == btnDelete && objDataGridCurrent.SelectedItem is DataRowView && (objDataGridCurrent.SelectedItem as DataRowView).Row.RowState == DataRowState.Added)
                    {

                    }
                    else
                    {
                        // A true result from ValidateValues, meaning a duplicate or an error,
                        // keeps focus in the box.
                        e.Handled = ValidateValues(sender as GsTextBox);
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

        private void TxtPageNo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (e.Key == Key.Return)
                {
                    Int32 pageno;
                    // Enter jumps to the typed page. With size 20, page 3 gives records 41..60.
                    // The upper bound is (intTotalRecord / intMaxRow) + 1, which is 3 for 45
                    // records.
                    if (Int32.TryParse(txtPageNo.Text.Trim(), out pageno))
                    {
                        if (pageno >= 1 && pageno <= (intTotalRecord / intMaxRow) + 1)
                        {
                            intRecordFrom = ((pageno - 1) * intMaxRow) + 1;
                            intRecordTo = ((intRecordFrom + (intMaxRow - 1)));
                            LoadTimeZonesList();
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

        private void CheckBoxHeader_Click(object sender, RoutedEventArgs e)
        {
            DataGridColumnHeader _DataGridColumnHeader = null;
            CheckBox _objCheckBox = null;
            DataTable _dt = null;
            try
            {
                this.Cursor = Cursors.Wait;
                // Any pending cell edit in the current row is committed first, so it is not lost
                // when every row is rewritten.
                if (objDataGridCurrent != null)
                {
                    DataGrid_CellEditEnding(objDataGridCurrent, null);
                }
                _objCheckBox = sender as CheckBox;
                // The header is found by walking up the visual tree from the check box. The
                // column's SortMemberPath names the table column to set.
                _DataGridColumnHeader = objCommonFunctions.FindVisualParent<DataGridColumnHeader>(sender as UIElement);
                if (_DataGridColumnHeader != null)
                {
                    string _strDataField = _DataGridColumnHeader.Column.SortMemberPath;
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        // Every row of the page table is set, not only the rows in view: "Y" when
                        // the header is checked and "N" otherwise.
                        _dt = (((objDataGridCurrent.SelectedItem) as DataRowView).Row.Table);
                        foreach (DataRow _dr in _dt.Rows)
                        {
                            // boolUpdate is raised before each write, so the RowChanged event
                            // fired by the write makes SetDMLIndicator mark the row "U".
                            GsControlUpdated.boolUpdate = true;
                            if (_objCheckBox.IsChecked == true)
                            {
                                _dr[_strDataField] = "Y";
                            }
                            else
                            {
                                _dr[_strDataField] = "N";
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
                _DataGridColumnHeader = null;
                _objCheckBox = null;
                _dt = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void HeaderCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The header box is captured only the first time it loads. It starts checked only
                // when the table has rows and all of them have delmark 'Y'. For example, 5 rows
                // all 'Y' give checked, and 0 rows give unchecked.
                if (objCheckBoxUserHeader == null)
                {
                    objCheckBoxUserHeader = (sender as CheckBox);
                    if (objDataTableTimeZone != null && objDataTableTimeZone.Rows.Count > 0 && objDataTableTimeZone.Rows.Count == objDataTableTimeZone.Select("delmark = 'Y'").Length)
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

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Focus moves to btnSave and back to the check box so lost-focus handling for the
                // previous editor runs before the delete marks are counted.
                btnSave.Focus();
                (sender as CheckBox).Focus();
                // Counts rows already marked 'Y' in the table of the selected row.
                Int32 intDelMarkCounter = (((datagridTimeZone.SelectedItem) as DataRowView).Row.Table).Select("delmark = 'Y'").Length;
                if ((sender as CheckBox).IsChecked == true && objCheckBoxUserHeader != null)
                {
                    // The header becomes checked only when checking this box makes every row 'Y'.
                    // Unchecking any row always clears the header.
                    if (intDelMarkCounter == (((datagridTimeZone.SelectedItem) as DataRowView).Row.Table).Rows.Count)
                    {
                        objCheckBoxUserHeader.IsChecked = true;
                    }
                }
                else if (objCheckBoxUserHeader != null)
                {
                    objCheckBoxUserHeader.IsChecked = false;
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
        #endregion events

        #region methods
        private void LoadTimeZonesList()
        {
            string stringSavedSelectedItem = string.Empty;
            try
            {
                // A new GSTimeZone is created from the Tag-derived string on each load, so later
                // Save and GetDescription calls use the latest instance.
                objTimeZone = new GSTimeZone(objCommonFunctions.StringInfo(this.Tag.ToString()));
                if (objDataTableTimeZone != null)
                {
                    // The handler is detached from the outgoing table. The selected id is
                    // remembered so LoadDatas can select the same record again in the new page, if
                    // it is present.
                    objDataTableTimeZone.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                    if (datagridTimeZone.SelectedItem is DataRowView)
                    {
                        stringSavedSelectedItem = ((datagridTimeZone.SelectedItem as DataRowView).Row["id"]).ToString();
                    }
                    objDataTableTimeZone = null;
                }
                // Search gets the filter, the sort key such as "id ASC", and the record range, and
                // reports the total match count in intTotalRecord for the pager.
                objDataTableTimeZone = objTimeZone.Search(stringExpression, stringShortingColumn + stringShortingOrder, intRecordFrom, intRecordTo, out intTotalRecord, out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    objCommonFunctions.LoadDatas(datagridTimeZone, objDataTableTimeZone, objCheckBoxUserHeader, "id", stringSavedSelectedItem);
                    // RowChanged is attached only after LoadDatas has bound the table, so loading
                    // and binding do not mark rows as changed.
                    objDataTableTimeZone.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
                    objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                    PageSettings();
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                    // When the search fails, the grid is emptied rather than left showing rows
                    // from the previous page.
                    datagridTimeZone.ItemsSource = null;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                // The update flag is reset after every load, so later programmatic row changes do
                // not count as user edits until a control raises it again.
                GsControlUpdated.boolUpdate = false;
            }
        }

        private void DeleteTimeZones()
        {
            try
            {
                objDataRow = ((datagridTimeZone.SelectedItem as DataRowView).Row);
                // A row that was never saved is simply removed from the table. boolSave is cleared
                // when no row with DML_Indicator 'I' or 'U' remains.
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableTimeZone.Rows.Remove(objDataRow);
                    if (objDataTableTimeZone.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    // A stored row stays in the table with delmark 'Y' and is marked as updated,
                    // so the deletion reaches the server only through the next Save.
                    objDataRow["delmark"] = "Y";
                    GsControlUpdated.boolUpdate = true;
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

        private void ValidatePreviewKeyDown(KeyEventArgs e)
        {
            // Shared by the Up and Down key handling. It applies the same two checks as a mouse
            // click, and sets e.Handled to stop the row move when either check fails.
            GsTextBox _objGsTextBox = null;
            try
            {
                if (objFrameworkElementCurrent != null)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        _objGsTextBox = objFrameworkElementCurrent as GsTextBox;
                    }
                    objValidationManager = new ValidationManager();
                    if (!objValidationManager.Validator(objFrameworkElementCurrent))
                    {
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }
                    if (!e.Handled && _objGsTextBox != null)
                    {
                        e.Handled = ValidateValues(_objGsTextBox);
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
                _objGsTextBox = null;
            }
        }

        private bool ValidateValues(GsTextBox objGsTextBox)
        {
            bool boolResult = false;
            try
            {
                // Returns true to reject the value. Only non-blank text in a GsDBConnection box
                // tagged "id" is checked, only outside search mode, and only on a row whose
                // DML_Indicator is "I".
                if (!boolSearch && objGsTextBox.Text.Trim().Length > 0 && objGsTextBox.GsDBConnection)
                {
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        if (!boolResult)
                        {
                            if (objGsTextBox.Tag != null && objGsTextBox.Tag.ToString() == "id")
                            {
                                if ((objDataGridCurrent.SelectedItem as DataRowView).Row["DML_Indicator"].ToString() == "I")
                                {
                                    string _eMailAddress;
                                    _eMailAddress = objTimeZone.GetDescription(objGsTextBox.Text.Trim().ToString(), "", out stringStatus, out stringResult);
                                    if (stringStatus == "SUCCESS")
                                    {
                                        // The id is a duplicate when
                                        // CommonFunctions.GetDescription finds it among the loaded
                                        // rows or GSTimeZone.GetDescription returns a non-null
                                        // value for it.
                                        if (objCommonFunctions.GetDescription((objDataGridCurrent.SelectedItem as DataRowView).Row, new string[] { "id" }, new string[] { objGsTextBox.Text.Trim() }) || _eMailAddress != null)
                                        {
                                            objCommonFunctions.ShowInformationMessage("Duplicate " + objGsTextBox.GsFieldName + " not allowed");
                                            objGsTextBox.SelectAll();
                                            boolResult = true;
                                        }
                                    }
                                    else
                                    {
                                        // A server error is shown but not treated as a rejection,
                                        // so focus may still leave the box.
                                        objCommonFunctions.ShowErrorMessage(stringResult);
                                    }
                                }
                            }
                        }
                    }
                }
                return boolResult;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
                // Any exception rejects the value, which keeps focus in the editor.
                return true;
            }
        }

        private bool SaveConfirmation()
        {
            try
            {
                // Returns true when the caller must stop. Yes saves through BtnEdit_Click and
                // stops only if boolSave is still set afterwards, meaning the save did not go
                // through.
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
                    // No discards all pending edits, selects the first row, clears boolSave and
                    // lets the caller go on.
                    objDataTableTimeZone.RejectChanges();
                    datagridTimeZone.SelectedIndex = 0;
                    boolSave = false;
                    return false;
                }
                else if (objMessageBoxResult == MessageBoxResult.Cancel)
                {
                    // Cancel returns focus to the grid and stops the caller. Any other result lets
                    // the caller go on.
                    objCommonFunctions.DataGridControlRetriveFocus(datagridTimeZone, null);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
                // An exception stops the caller, so nothing is discarded or reloaded after a
                // failed prompt.
                return true;
            }
        }

        private void Datatable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                // Every committed row change passes through SetDMLIndicator, including the changes
                // made in CheckBoxHeader_Click and by user edits.
                SetDMLIndicator(e.Row);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        private void SetDMLIndicator(DataRow objDataRowCurrent)
        {
            try
            {
                // The handler is detached while the flag columns are written, because each write
                // raises RowChanged again and would re-enter this method.
                objDataRowCurrent.Table.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                if (objDataRowCurrent.RowState == DataRowState.Added)
                {
                    // An added row always sets boolSave and DML_Flag true.
                    boolSave = true;
                    objDataRowCurrent["DML_Flag"] = true;
                }
                else if (objDataRowCurrent.RowState == DataRowState.Modified)
                {
                    // A modified row that is already marked "U" is left alone. Otherwise it
                    // becomes "U" with fresh audit data only when a control reported a user
                    // update, and its DML_Flag is set false either way.
                    if (objDataRowCurrent["DML_Indicator"].ToString() != "U")
                    {
                        if (GsControlUpdated.boolUpdate)
                        {
                            boolSave = true;
                            objDataRowCurrent["DML_Indicator"] = "U";
                            objCommonFunctions.FillAuditrialInfo(false, objDataRowCurrent);
                        }
                        objDataRowCurrent["DML_Flag"] = false;
                    }
                }
                objDataRowCurrent.Table.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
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
                Int32 intTotalPage;
                // With size 20 and 45 records: 45 / 20 = 2 with remainder 5, so there are 3 pages.
                // Zero records still count as one page.
                if (intTotalRecord <= intMaxRow)
                {
                    intTotalPage = 1;
                }
                else
                {
                    intTotalPage = (intTotalRecord / intMaxRow) + (intTotalRecord % intMaxRow == 0 ? 0 : 1);
                }
                Int32 intCurrentPageNo;
                if (intRecordFrom <= intMaxRow)
                {
                    intCurrentPageNo = 1;
                }
                else
                {
                    // A page starting at record 41 gives 41 / 20 = 2 with remainder 1, so it is
                    // page 3, shown as "3/3".
                    intCurrentPageNo = (intRecordFrom / intMaxRow) + (intRecordFrom % intMaxRow == 0 ? 0 : 1);
                }
                txtPageNo.Text = intCurrentPageNo.ToString() + "/" + intTotalPage.ToString();
                // First and Previous start disabled. Next and Last are enabled only when the
                // current page is not the final one. First and Previous are enabled only when the
                // current page is not page 1.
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
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }
        #endregion methods
    }
}
