/*
 * Drives a paged, editable grid of document-type records with a linked file-settings panel,
 * loading pages from Documents.Search and writing pending changes back through Documents.Save.
 * Paging, sorting and the search filter live in fields that LoadDocumentList passes to the server
 * each time, so every navigation, sort or find ends by reloading the table. Edits reach the table
 * through grid cell commits, header check boxes and delete marks; Datatable_RowChanged and
 * SetDMLIndicator turn them into DML_Flag and DML_Indicator values and raise boolSave. Before
 * leaving the page, sorting, finding or closing, SaveConfirmation offers to save, discard or
 * cancel. Field validation runs on focus loss, mouse clicks and arrow keys, and ValidateValues
 * rejects a duplicate docType on newly inserted rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media.Effects;
using System.ComponentModel;
using Evtaren.G8Proxy.Server;
using Evtaren.UserControls;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for Document.xaml
    /// </summary>
    public partial class Document : Window
    {
        /// <summary>
        /// Rebuilt on every LoadDocumentList call, so GetID in ValidateValues and Save in
        /// BtnEdit_Click always use the instance from the latest load.
        /// </summary>
        Documents objDocuments;
        CommonFunctions objCommonFunctions;
        GSValidationManager.ValidationManager objValidationManager;
        /// <summary>
        /// The single table behind both the grid and the file-settings panel; it is replaced on
        /// each load, and LoadDocumentList moves the RowChanged handler to the new instance.
        /// </summary>
        DataTable objDataTableDocuments;
        DataRow objDataRow;
        string[] stringResult;
        /// <summary>
        /// Filter text built by the Find button and passed to Search; an empty string means no
        /// filter, and a successful save resets it.
        /// </summary>
        string stringExpression = "";
        /// <summary>
        /// Sort column and direction are concatenated for Search, e.g. "docType" + " ASC"; the
        /// leading space in the order strings is what separates the two.
        /// </summary>
        string stringShortingColumn = "docType";
        string stringShortingOrder = " ASC";
        string stringStatus = "";
        /// <summary>
        /// True while the table holds changes not yet saved; every page move, sort, find and close
        /// consults it before discarding data.
        /// </summary>
        bool boolSave;
        /// <summary>
        /// True between the first and second Find click, while the grid holds a single blank row
        /// used as a query template; most edit actions are skipped in this mode.
        /// </summary>
        bool boolSearch;
        int intTotalRecord;
        /// <summary>
        /// The current page as an inclusive 1-based record range, e.g. 1..20 then 21..40 for a page
        /// size of 20.
        /// </summary>
        int intRecordFrom = 1;
        int intRecordTo = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);
        /// <summary>
        /// Page size read from the PageRowCount app setting; it must be a positive integer, since
        /// paging divides by it.
        /// </summary>
        int intMaxRow = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);
        DataGrid objDataGridCurrent;
        /// <summary>
        /// The text box or control that last received focus, used for validation and for returning
        /// focus after grid moves.
        /// </summary>
        FrameworkElement objFrameworkElementCurrent;
        CheckBox objCheckBoxUserHeader;
        MessageBoxResult objMessageBoxResult;

        #region Form Events and Load Details

        /// <summary>
        /// The helper object is created before the try block so the catch can still report a
        /// failure inside InitializeComponent or column setup.
        /// </summary>
        public Document()
        {
            objCommonFunctions = new CommonFunctions(this);
            try
            {
                InitializeComponent();
                objCommonFunctions.WindowHeight(this);
                objDataGridCurrent = datagridDocumentExtension;
                // The window's Tag, set in markup, is passed to the helper to add the grid's
                // columns, so a missing Tag throws here and is reported by the catch.
                objCommonFunctions.AddDataGridColumn(this.Tag.ToString(), new DataGrid[] { datagridDocumentExtension }, "id", this);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// Runs the first load with Topmost cleared, so dialogs opened later are not hidden behind
        /// this window.
        /// </summary>
        private void WindowSecurity_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                Topmost = false;
                LoadDocumentList();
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

        /// <summary>
        /// Only decides cancellation outside search mode, so a window left in Find mode closes
        /// without a save prompt. A duplicate docType in the focused box cancels the close;
        /// otherwise the outcome depends on whether focus can move to the save button.
        /// </summary>
        private void WindowSecurity_Closing(object sender, CancelEventArgs e)
        {
            bool boolValidate = false;
            try
            {
                if (!boolSearch)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        boolValidate = ValidateValues(objFrameworkElementCurrent as GsTextBox);
                    }
                    if (!boolValidate)
                    {
                        // Moving focus to the save button fires the text box's
                        // PreviewLostKeyboardFocus validation; if that blocks the move while
                        // changes are pending, the close is cancelled instead of prompting.
                        if (btnSave.Focus() && boolSave)
                        {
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
                // Called whether or not the close was cancelled; the event args are passed so the
                // helper can see the final Cancel value.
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

        /// <summary>
        /// Opens the shortcut-key dialog with this window's command bindings when the configured
        /// shortcut key is released, unless ShowSingleWindow returns true for that name.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            ShortCutKeys objShortCutKeys;
            try
            {
                this.Cursor = Cursors.Wait;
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

        /// <summary>
        /// A restore to Normal is turned straight back into Maximized, so the window is only ever
        /// maximized or minimized.
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            try
            {
                if (WindowState == WindowState.Minimized)
                {
                    if (Owner != null)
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
        #endregion

        #region Button Events
        /// <summary>
        /// New rows are seeded from the file-settings panel: the current max file size and
        /// files-per-transaction texts become the column defaults before InsertNew adds the row.
        /// </summary>
        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (!boolSearch && btnNew.Focus())
                {
                    objDataTableDocuments.Columns["maxFileSize"].DefaultValue = ((TextBox)txtMaxFileSize).Text.Trim();
                    objDataTableDocuments.Columns["noFiles"].DefaultValue = ((TextBox)txtFilePerTrans).Text.Trim();
                    objCommonFunctions.InsertNew(objDataTableDocuments, datagridDocumentExtension);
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
        /// Acts as the save handler and is also called by SaveConfirmation with null arguments,
        /// which is possible because neither argument is read. On any failure boolSave stays true,
        /// and SaveConfirmation reads that to know the save did not complete.
        /// </summary>
        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            bool boolSuccess = true;
            bool boolValidateEmpty = false;
            try
            {
                // Focusing the save button first forces the focused text box to validate; if
                // validation keeps focus, nothing is saved.
                if (!boolSearch && btnSave.Focus())
                {
                    if (boolSave)
                    {
                        boolValidateEmpty = objCommonFunctions.EmptyVerification(datagridDocumentExtension);
                    }
                    // The save proceeds only when there are pending changes and EmptyVerification
                    // returns false for both the grid and the file-settings panel.
                    if (boolSave && !boolValidateEmpty && !objCommonFunctions.EmptyVerification(grdFileSettings))
                    {
                        boolSuccess = objDocuments.Save(objDataTableDocuments, out stringStatus, out stringResult);
                        // Both the status string and the return value must report success before
                        // the filter is cleared and the list reloaded; a non-SUCCESS status shows
                        // the server's result messages.
                        if (stringStatus == "SUCCESS")
                        {
                            if (boolSuccess)
                            {
                                objCommonFunctions.ShowWindowMessage(MessageWindowTypes.SaveTransaction);
                                stringExpression = "";
                                LoadDocumentList();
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
            try
            {
                this.Cursor = Cursors.Wait;
                if (!boolSearch)
                {
                    DeleteDocument();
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
        /// A two-step search. The first click offers to save, then empties the table and adds one
        /// blank row as a query template, entering search mode. The second click turns the typed
        /// values into a filter and reloads from the first page.
        /// </summary>
        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                DataRow objDataRow;
                if (!boolSearch)
                {
                    if (btnSearch.Focus() && boolSave)
                    {
                        e.Handled = SaveConfirmation();
                    }
                    if (!e.Handled)
                    {
                        objDataTableDocuments.Clear();
                        objDataRow = objDataTableDocuments.NewRow();
                        // The template row gets audit fields and an empty delmark so its columns
                        // hold text rather than DBNull when read back on the second click.
                        objCommonFunctions.FillAuditrialInfo(true, objDataRow);
                        objDataRow["delmark"] = "";
                        objDataTableDocuments.Rows.Add(objDataRow);
                        objDataGridCurrent.SelectedIndex = 0;
                        boolSearch = true;
                        objDataGridCurrent.UpdateLayout();
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                    }
                }
                else if (objDataGridCurrent.SelectedItem is DataRowView)
                {
                    stringExpression = "";
                    objDataRow = (objDataGridCurrent.SelectedItem as DataRowView).Row;
                    // Each non-empty column becomes a prefix match: a value without "%" gets one
                    // appended, and single quotes are doubled. Typing PD under docType gives
                    // "docType Like 'PD%' OR ", and clauses for several columns are joined with
                    // OR.
                    foreach (DataGridColumn objDataGridColumn in objDataGridCurrent.Columns)
                    {
                        if (objDataRow[objDataGridColumn.SortMemberPath].ToString().Trim().Length > 0)
                        {
                            if (!objDataRow[objDataGridColumn.SortMemberPath].ToString().Trim().Contains("%"))
                            {
                                objDataRow[objDataGridColumn.SortMemberPath] = objDataRow[objDataGridColumn.SortMemberPath] + "%";
                            }
                            stringExpression += (objDataGridColumn.SortMemberPath + " Like '" + objDataRow[objDataGridColumn.SortMemberPath].ToString().Replace("'", "''") + "' OR ");
                        }
                    }
                    if (stringExpression.Length > 0)
                    {
                        // Drops the last three characters, the trailing "OR ", leaving e.g.
                        // "docType Like 'PD%' " with its trailing space.
                        stringExpression = stringExpression.Remove(stringExpression.Length - 3);
                    }
                    intRecordFrom = 1;
                    intRecordTo = intMaxRow;
                    LoadDocumentList();
                    // The reload replaced the template row with real results, so search mode and
                    // the pending-change flag are both cleared.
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

        /// <summary>
        /// Moves one page forward when the total plus one page size exceeds the current end, e.g.
        /// with 45 records and 20 per page the range goes from 1..20 to 21..40 because 65 &gt; 20.
        /// PageSettings disables this button on the last page.
        /// </summary>
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (btnNext.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    if (intTotalRecord + intMaxRow > intRecordTo)
                    {
                        intRecordFrom += intMaxRow;
                        intRecordTo += intMaxRow;
                        LoadDocumentList();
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

        private void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (btnPrevious.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // Steps back one page unless the range already starts at 1, e.g. 21..40
                    // becomes 1..20.
                    if (intRecordFrom > 1)
                    {
                        intRecordFrom -= intMaxRow;
                        intRecordTo -= intMaxRow;
                        LoadDocumentList();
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

        private void BtnFirst_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (btnFirst.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    {
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        LoadDocumentList();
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
        /// Computes the last page's range from the total. With 40 records and 20 per page, 40 % 20
        /// is 0, so the range is 21..40. With 45 records, 45 / 20 is 2, so the range is 41..60 and
        /// the server returns only records 41 to 45.
        /// </summary>
        private void BtnLast_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (btnLast.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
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
                    LoadDocumentList();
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

        /// <summary>
        /// Opens the audit window for the selected row, skipped when ShowSingleWindow returns true
        /// for the same name used by the shortcut dialog, or when no row is selected.
        /// </summary>
        private void BtnAuditTrial_Click(object sender, RoutedEventArgs e)
        {
            Audit objAudit;
            try
            {
                this.Cursor = Cursors.Wait;
                if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                {
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        objAudit = new Audit() { _objDataRowView = objDataGridCurrent.SelectedItem as DataRowView, Owner = this, Topmost = true };
                        objAudit.ShowDialog();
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
        /// Moves the selection within the loaded page only, not across pages. Focusing btnHome
        /// first runs the focused box's validation, and a failed validation stops the move. At the
        /// last row an information message is shown instead.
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
        /// Same as the next-record handler but one row up; at row 0 it reports the first record,
        /// and it does nothing when no row is selected.
        /// </summary>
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
        /// Jumps to row 0 of the current page, including when nothing is selected (index -1); when
        /// row 0 is already selected it only shows a message.
        /// </summary>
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
        /// Jumps to the last row of the current page, or shows a message if that row is already
        /// selected.
        /// </summary>
        private void BtnLastRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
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
        #endregion

        #region Datagrid Events
        /// <summary>
        /// Adopts the sender as the current grid only if none is set yet, opens cell editing when
        /// focus lands on a cell, and selects the current text box's content so typing replaces it.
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

        /// <summary>
        /// Commits the selected row's edit with EndEdit. When the row is no longer Unchanged and
        /// the shared GsControlUpdated flag was already set on entry, it reapplies the DML markers.
        /// CheckBoxHeader_Click calls this with null event args, which works because the args are
        /// never read.
        /// </summary>
        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            bool boolUpdate;
            DataRow objDataRow;
            try
            {
                if ((sender as DataGrid).SelectedItem != null && (sender as DataGrid).SelectedItem is DataRowView)
                {
                    boolUpdate = GsControlUpdated.boolUpdate;
                    objDataRow = ((DataRowView)(sender as DataGrid).SelectedItem).Row;
                    DataRowState objDataRowState = objDataRow.RowState;
                    objDataRow.EndEdit();
                    if (objDataRow.RowState != DataRowState.Unchanged)
                    {
                        if (boolUpdate)
                        {
                            GsControlUpdated.boolUpdate = true;
                            SetDMLIndicator(objDataRow);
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
                objDataRow = null;
            }
        }

        /// <summary>
        /// Sorting is done by the server: the grid's own sort descriptions are cleared and the
        /// event is marked handled so the grid does not also sort locally.
        /// </summary>
        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (btnSave.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    datagridDocumentExtension.Items.SortDescriptions.Clear();
                    e.Handled = true;
                    // Clicking the current sort column again flips ASC/DESC and keeps the same
                    // page. A different column starts at ASC on the first page, e.g. docType ASC,
                    // then docType DESC, then a click on another column sorts it ASC from record
                    // 1.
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
                        LoadDocumentList();
                    }
                    else
                    {
                        stringShortingColumn = e.Column.SortMemberPath.ToString();
                        stringShortingOrder = " ASC";
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        LoadDocumentList();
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
        /// Validates the focused field before a click on the grid is acted on; a failed check
        /// refocuses that field and swallows the click. Clicks whose source is a TextBoxView, the
        /// inside of a text box, pass without validation.
        /// </summary>
        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GsTextBox objGsTextBox = null;
            try
            {
                if (objFrameworkElementCurrent != null && e.OriginalSource.GetType().FullName != "System.Windows.Controls.TextBoxView")
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        objGsTextBox = objFrameworkElementCurrent as GsTextBox;
                    }
                    objValidationManager = new GSValidationManager.ValidationManager();
                    if (!objValidationManager.Validator(objFrameworkElementCurrent))
                    {
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }
                    if (!e.Handled && objGsTextBox != null)
                    {
                        e.Handled = ValidateValues(objGsTextBox);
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
                objGsTextBox = null;
            }
        }

        /// <summary>
        /// Replaces the grid's own Up/Down row movement: the focused field is validated first, and
        /// only when the event stays unhandled does the selection move by one and focus return to
        /// the matching control.
        /// </summary>
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Up && (sender as DataGrid).SelectedIndex > 0)
                {
                    bool boolUpdate = GsControlUpdated.boolUpdate;
                    ValidatePreviewKeyDown(e);
                    if (!e.Handled)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex - 1;
                        objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                    }
                }
                else if (e.Key == Key.Down && (sender as DataGrid).SelectedIndex <= (sender as DataGrid).Items.Count)
                {
                    bool boolUpdate = GsControlUpdated.boolUpdate;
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

        /// <summary>
        /// After an arrow-key move, selects all text in the focused box so the next keystrokes
        /// overwrite the value.
        /// </summary>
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
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }
        #endregion

        #region TextBox Events
        /// <summary>
        /// Records every focused field as current. For boxes without GsDBConnection, the trimmed
        /// text is copied into the static CommonFunctions.stringID, so it is shared beyond this
        /// window.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (sender is GsTextBox && (sender as GsTextBox).GsDBConnection == false)
                {
                    CommonFunctions.stringID = (sender as GsTextBox).Text.Trim();
                    (sender as GsTextBox).SelectAll();
                }
                objFrameworkElementCurrent = (FrameworkElement)sender;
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
        /// Keeps focus in a text box whose value fails the validator by selecting its text and
        /// handling the event, which cancels the focus change.
        /// </summary>
        private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                objValidationManager = new GSValidationManager.ValidationManager();
                if (!objValidationManager.Validator((GsTextBox)e.OldFocus))
                {
                    ((GsTextBox)e.OldFocus).SelectAll();
                    e.Handled = true;
                }
                if (!e.Handled)
                {
                    // The duplicate check is skipped when focus is going to the Delete button
                    // while an unsaved new row is selected, so a row with a duplicate docType can
                    // still be discarded.
                    if (!(e.NewFocus is Button && e.NewFocus as Button == btnDelete && objDataGridCurrent.SelectedItem is DataRowView && (objDataGridCurrent.SelectedItem as DataRowView).Row.RowState == DataRowState.Added))
                    {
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

        /// <summary>
        /// Jumps to a typed page number on Enter. The box normally shows "current/total", e.g.
        /// "2/3", so the user must replace it with a bare number for TryParse to succeed.
        /// </summary>
        private void TxtPageNo_KeyDown(object sender, KeyEventArgs e)
        {
            int intRecords;
            try
            {
                this.Cursor = Cursors.Wait;
                if (e.Key == Key.Return)
                {
                    if (int.TryParse(txtPageNo.Text.Trim(), out intRecords))
                    {
                        // Pages run from 1 to total / size + 1; with 45 records and 20 per page,
                        // entering 2 gives the range 21..40.
                        if (intRecords >= 1 && intRecords <= intTotalRecord / intMaxRow + 1)
                        {
                            intRecordFrom = (intRecords - 1) * intMaxRow + 1;
                            intRecordTo = intRecordFrom + (intMaxRow - 1);
                            LoadDocumentList();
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
        #endregion

        #region CheckBox Events
        /// <summary>
        /// Writes "Y" or "N" into the header's column for every row of the loaded table, matching
        /// the header check box. The shared update flag is set first so the RowChanged handler
        /// marks changed rows with "U". Nothing happens unless a row is selected.
        /// </summary>
        private void CheckBoxHeader_Click(object sender, RoutedEventArgs e)
        {
            DataGridColumnHeader objDataGridColumnHeader;
            CheckBox objCheckBox;
            DataTable objDataTable;
            try
            {
                this.Cursor = Cursors.Wait;
                if (objDataGridCurrent != null)
                {
                    // Commits any open cell edit before the bulk write so that edit is not lost or
                    // applied afterwards.
                    DataGrid_CellEditEnding(objDataGridCurrent, null);
                }
                objCheckBox = sender as CheckBox;
                objDataGridColumnHeader = objCommonFunctions.FindVisualParent<DataGridColumnHeader>(sender as UIElement);
                if (objDataGridColumnHeader != null)
                {
                    string stringHeaderName = objDataGridColumnHeader.Column.SortMemberPath;
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        objDataTable = (objDataGridCurrent.SelectedItem as DataRowView).Row.Table;
                        foreach (DataRow objDataRow in objDataTable.Rows)
                        {
                            GsControlUpdated.boolUpdate = true;
                            if (objCheckBox.IsChecked == true)
                            {
                                objDataRow[stringHeaderName] = "Y";
                            }
                            else
                            {
                                objDataRow[stringHeaderName] = "N";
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
                objDataGridColumnHeader = null;
                objCheckBox = null;
                objDataTable = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Takes the first header check box that loads as the select-all box and checks it only
        /// when the table has rows and every row has delmark "Y".
        /// </summary>
        private void HeaderCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (objCheckBoxUserHeader == null)
                {
                    objCheckBoxUserHeader = sender as CheckBox;
                    if (objDataTableDocuments != null && objDataTableDocuments.Rows.Count > 0 && objDataTableDocuments.Rows.Count == objDataTableDocuments.Select("delmark = 'Y'").Length)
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
        /// Keeps the select-all header in step with a row check box: all rows marked "Y" checks it,
        /// and any unchecked row clears it.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            int intCount;
            try
            {
                this.Cursor = Cursors.Wait;
                // Moving focus away and back runs the previous field's focus-loss validation and
                // moves focus to the clicked check box before the "Y" rows are counted.
                btnSave.Focus();
                (sender as CheckBox).Focus();
                intCount = (datagridDocumentExtension.SelectedItem as DataRowView).Row.Table.Select("delmark = 'Y'").Length;
                if ((sender as CheckBox).IsChecked == true)
                {
                    if (objCheckBoxUserHeader != null)
                    {
                        if (intCount == (datagridDocumentExtension.SelectedItem as DataRowView).Row.Table.Rows.Count)
                        {
                            objCheckBoxUserHeader.IsChecked = true;
                        }
                    }
                }
                else
                {
                    if (objCheckBoxUserHeader != null)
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
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region UserDefined function
        /// <summary>
        /// Fetches the current page using the filter, sort and record range fields, and rebinds the
        /// grid and file-settings panel to the new table. The docType of the previously selected
        /// row is passed to LoadDatas as the active value.
        /// </summary>
        private void LoadDocumentList()
        {
            string stringActive = "";
            try
            {
                objDocuments = new Documents(objCommonFunctions.StringInfo(this.Tag.ToString()));
                if (objDataTableDocuments != null)
                {
                    // The handler is removed from the old table before it is dropped, so only the
                    // new table raises RowChanged into this window.
                    objDataTableDocuments.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                    if (datagridDocumentExtension.SelectedItem is DataRowView)
                        stringActive = (datagridDocumentExtension.SelectedItem as DataRowView).Row["docType"].ToString();
                    objDataTableDocuments = null;
                }
                objDataTableDocuments = objDocuments.Search(stringExpression, stringShortingColumn + stringShortingOrder, intRecordFrom, intRecordTo, out intTotalRecord, out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    objCommonFunctions.LoadDatas(datagridDocumentExtension, objDataTableDocuments, objCheckBoxUserHeader, "docType", stringActive);
                    // The file-settings panel is bound to the table's default collection view, so
                    // its fields show the current row of that view.
                    grdFileSettings.DataContext = System.Windows.Data.CollectionViewSource.GetDefaultView(objDataTableDocuments);
                    // RowChanged is attached only after loading and binding, so filling the table
                    // is not tracked as user edits.
                    objDataTableDocuments.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
                    objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                    PageSettings();
                }
                else
                {
                    // On a failed search both bindings are cleared, leaving an empty grid; the
                    // RowChanged handler is not attached.
                    objCommonFunctions.ShowErrorMessage(stringResult);
                    datagridDocumentExtension.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                    grdFileSettings.DataContext = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                // Clears the shared update flag after every load, successful or not, so later
                // RowChanged events count as edits only after a user sets it again.
                GsControlUpdated.boolUpdate = false;
            }
        }

        /// <summary>
        /// Unsaved new rows are removed outright, and the pending flag is cleared if no "I" or "U"
        /// rows remain. Saved rows are kept but marked delmark "Y" and flagged for update so Save
        /// sends them.
        /// </summary>
        private void DeleteDocument()
        {
            try
            {
                objDataRow = ((DataRowView)datagridDocumentExtension.SelectedItem).Row;
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableDocuments.Rows.Remove(objDataRow);
                    if (objDataTableDocuments.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    // Setting delmark already raises RowChanged, which may run SetDMLIndicator
                    // with the update flag off. Setting the flag and calling SetDMLIndicator again
                    // ensures the row is marked "U".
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

        /// <summary>
        /// Shared by the Up and Down key paths: fails when the validator rejects the focused field,
        /// or when that field is a text box with a duplicate docType, and reports the failure
        /// through e.Handled.
        /// </summary>
        private void ValidatePreviewKeyDown(KeyEventArgs e)
        {
            GsTextBox objGsTextBox = null;
            try
            {
                if (objFrameworkElementCurrent != null)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        objGsTextBox = objFrameworkElementCurrent as GsTextBox;
                    }
                    objValidationManager = new GSValidationManager.ValidationManager();
                    if (!objValidationManager.Validator(objFrameworkElementCurrent))
                    {
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }
                    if (!e.Handled && objGsTextBox != null)
                    {
                        e.Handled = ValidateValues(objGsTextBox);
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
                objGsTextBox = null;
            }
        }

        /// <summary>
        /// Returns true to block the caller. It checks only a non-empty docType box with
        /// GsDBConnection on a row whose DML_Indicator is "I", outside search mode. A duplicate is
        /// reported when GetDescription returns true for the row and typed value, or GetID returns
        /// non-null; an exception also returns true.
        /// </summary>
        private bool ValidateValues(GsTextBox objGsTextBox)
        {
            bool boolNoEntry = false;
            try
            {
                if (!boolSearch && objGsTextBox.Text.Trim().Length > 0 && objGsTextBox.GsDBConnection && objDataGridCurrent.SelectedItem is DataRowView && !boolNoEntry && objGsTextBox.Tag != null && objGsTextBox.Tag.ToString() == "docType" && (objDataGridCurrent.SelectedItem as DataRowView).Row["DML_Indicator"].ToString() == "I")
                {
                    string result = objDocuments.GetID(objGsTextBox.Text.Trim(), "", out stringStatus, out stringResult);
                    if (stringStatus == "SUCCESS")
                    {
                        if (objCommonFunctions.GetDescription((objDataGridCurrent.SelectedItem as DataRowView).Row, new string[] { "docType" }, new string[] { objGsTextBox.Text.Trim() }) || result != null)
                        {
                            objCommonFunctions.ShowInformationMessage("Duplicate " + objGsTextBox.GsFieldName + " not allowed");
                            objGsTextBox.SelectAll();
                            boolNoEntry = true;
                        }
                    }
                    else
                    {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                    }
                }
                return boolNoEntry;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
                return true;
            }
        }

        /// <summary>
        /// Returns true when the caller should stop. Yes saves and blocks only if boolSave is still
        /// set, meaning the save failed. No rejects all table changes, selects row 0 and returns
        /// false. Cancel returns focus to the grid and blocks; any other result does not block.
        /// </summary>
        private bool SaveConfirmation()
        {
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
                    objDataTableDocuments.RejectChanges();
                    datagridDocumentExtension.SelectedIndex = 0;
                    boolSave = false;
                    return false;
                }
                else if (objMessageBoxResult == MessageBoxResult.Cancel)
                {
                    objCommonFunctions.DataGridControlRetriveFocus(datagridDocumentExtension, null);
                    return true;
                }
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
        /// Routes every row change in the bound table to SetDMLIndicator; attached in
        /// LoadDocumentList and detached around each marker write.
        /// </summary>
        private void Datatable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                SetDMLIndicator(e.Row);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// Marks a row for Save. Added rows get DML_Flag true and set boolSave. Modified rows not
        /// yet "U" get DML_Flag false, and only while the shared update flag is set do they become
        /// "U" with audit info and set boolSave.
        /// </summary>
        private void SetDMLIndicator(DataRow objDataRowCurrent)
        {
            try
            {
                // These writes change the row, so the handler is detached first to stop them from
                // re-entering this method through RowChanged, then reattached.
                objDataRowCurrent.Table.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                if (objDataRowCurrent.RowState == DataRowState.Added)
                {
                    boolSave = true;
                    objDataRowCurrent["DML_Flag"] = true;
                }
                else if (objDataRowCurrent.RowState == DataRowState.Modified && objDataRowCurrent["DML_Indicator"].ToString() != "U")
                {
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
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// Shows "current/total" pages and enables the paging buttons. With 45 records and 20 per
        /// page, the total is 45 / 20 = 2 plus 1 for the remainder, so 3. A range starting at 41
        /// gives 41 / 20 = 2 plus 1 = page 3, which disables Next and Last and enables First and
        /// Previous.
        /// </summary>
        private void PageSettings()
        {
            int intCurrentPage;
            int intTotalPage;
            try
            {
                if (intTotalRecord <= intMaxRow)
                {
                    intTotalPage = 1;
                }
                else
                {
                    intTotalPage = (intTotalRecord / intMaxRow) + ((intTotalRecord % intMaxRow) == 0 ? 0 : 1);
                }
                if (intRecordFrom <= intMaxRow)
                {
                    intCurrentPage = 1;
                }
                else
                {
                    intCurrentPage = (intRecordFrom / intMaxRow) + ((intRecordFrom % intMaxRow) == 0 ? 0 : 1);
                }
                txtPageNo.Text = intCurrentPage.ToString() + "/" + intTotalPage.ToString();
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
                    if (intCurrentPage == intTotalPage)
                    {
                        btnNext.IsEnabled = false;
                        btnLast.IsEnabled = false;
                    }
                    else
                    {
                        btnNext.IsEnabled = true;
                        btnLast.IsEnabled = true;
                    }
                    if (intCurrentPage == 1)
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

        }
        #endregion
    }
}
