/*
 * Maintains scheduler records and, for the selected scheduler, its argument rows in two data
 * grids, editing DataTables that come page by page from server proxy objects. SetDMLIndicator runs
 * from each table's RowChanged handler and marks every row with a DML_Indicator: I, U, D, or
 * DEFAULT for a placeholder argument row. boolSave records that unsaved changes exist. Paging,
 * sorting, searching, changing the application and closing all go through SaveConfirmation while
 * boolSave is set. BtnEdit_Click sends marked rows to the proxies' Save and then reloads both
 * lists. Moving focus to a button acts as a gate: a text box's lost-focus handler can cancel the
 * move, and the button's action then does not run.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Configuration;
using Evtaren.UserControls;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for Schedulers.xaml
    /// </summary>
    public partial class GsSchedulers : Window
    {
        #region GlobalDeclaration

        /// <summary>
        /// Proxy for scheduler rows. LoadSchedulersList builds a new one on every call, and
        /// ValidateValues uses the latest instance for its duplicate-ID lookup, so it stays null
        /// until the first load.
        /// </summary>
        Evtaren.G8Proxy.Server.Schedulers objSchedulers;
        /// <summary>
        /// Proxy for argument rows. LoadArguments rebuilds it only when the selected scheduler row
        /// is already stored. BtnEdit_Click and the seqNo duplicate check in ValidateValues use it.
        /// </summary>
        Evtaren.G8Proxy.Server.SchedulersArgs objSchedulersArgs;

        CommonFunctions objCommonFunctions;
        /// <summary>
        /// Replaced by a new instance before each Validator call, so it keeps no state from one
        /// validation to the next.
        /// </summary>
        GSValidationManager.ValidationManager objValidationManager;
        /// <summary>
        /// objDataTableSchedulers holds one page of schedulers; objDataTableArguments holds every
        /// argument of the selected scheduler. Each is replaced on reload. Datatable_RowChanged is
        /// detached from the old table and attached to the new one only after it is bound, so
        /// loading never marks rows as edited.
        /// </summary>
        DataTable objDataTableSchedulers, objDataTableArguments;
        /// <summary>
        /// Shared by DeleteSchedule and DeleteArguments as the row being deleted.
        /// </summary>
        DataRow objDataRow;

        /// <summary>
        /// Application ID remembered when the field gets focus. TxtApplicationID_LostFocus and
        /// ListReferenceLOV compare against it to decide on a reload, and
        /// TxtApplicationID_TextChanged writes it back when a change is refused.
        /// </summary>
        string stringLagTemp;
        /// <summary>
        /// stringExpression and stringArgExpression carry search criteria into a load. The Shorting
        /// pairs hold the server-side sort column and order. The order keeps its leading space, so
        /// column and order concatenate directly into a clause such as "ID ASC".
        /// </summary>
        string stringExpression = "", stringShortingColumn = "ID", stringShortingOrder = " ASC", stringArgExpression = "", stringArgShortingColumn = "seqNo",
            stringArgShortingOrder = " ASC", stringStatus = "";
        /// <summary>
        /// Message lines from the last proxy call, shown whenever stringStatus is not SUCCESS.
        /// </summary>
        string[] stringResult;

        /// <summary>
        /// boolSave means at least one row holds unsaved changes. boolSearch means the current grid
        /// holds a filter row instead of data; this suspends saving, lookup validation and the
        /// close checks. boolMouseDoubleTemp tells DataGrid_GotFocus that a double-click in a grid
        /// text box has just opened the value list.
        /// </summary>
        bool boolSave, boolSearch, boolMouseDoubleTemp;

        /// <summary>
        /// The page size comes from the PageRowCount app setting, and the first page spans records
        /// 1 to that size. With 10 the window is 1..10, and after Next it is 11..20. intTotalRecord
        /// receives the full match count from each scheduler search.
        /// </summary>
        int intRecordFrom = 1, intMaxRow = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]), intRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]),
            intTotalRecord, intTriggerTotalRecord;

        /// <summary>
        /// The grid that New, Delete, Find, Audit and the record buttons act on. It changes on grid
        /// focus, on a tab click and inside LoadArguments.
        /// </summary>
        DataGrid objDataGridCurrent;
        /// <summary>
        /// The control that last got focus through TextBox_GotFocus; validation, the LOV button and
        /// the refocus calls use it.
        /// </summary>
        FrameworkElement objFrameworkElementCurrent;

        /// <summary>
        /// Select-all header boxes, cached on their first Loaded event and passed to LoadDatas on
        /// each reload.
        /// </summary>
        CheckBox objCheckBoxUserHeader, objCheckBoxReferenceHeader;

        MessageBoxResult objMessageBoxResult;

        /// <summary>
        /// Scheduler row index captured on mouse down, so mouse up can tell whether the selection
        /// moved and the arguments need reloading.
        /// </summary>
        int intLastSelectedIndex;
        bool boolMouseLefetButton;
        #endregion

        #region Events

        #region Window Events
        public GsSchedulers()
        {
            // Created before the try block so the catch below can still report a failure of
            // InitializeComponent through it.
            objCommonFunctions = new CommonFunctions(this);
            try
            {
                InitializeComponent();
                objCommonFunctions.WindowHeight(this);
                objDataGridCurrent = datagridScheduler;
                // The window Tag is used here as a key and again by StringInfo whenever a proxy is
                // built, so the Tag must be set before construction finishes or ToString throws.
                objCommonFunctions.AddDataGridColumn(Tag.ToString(), new DataGrid[] { datagridScheduler, datagridArguments }, "id", this);
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                Topmost = false;
                // Loads the first page of schedulers, then the arguments of whichever scheduler
                // row ends up selected.
                LoadSchedulersList();
                LoadArguments();
                objCommonFunctions.ShowTaskbar(this);
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool boolTemp = false;
            try
            {
                // In search mode the window closes without any of these checks.
                if (!boolSearch)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        // A field whose lookup check fails cancels the close.
                        boolTemp = ValidateValues((objFrameworkElementCurrent as GsTextBox));
                    }
                    if (!boolTemp)
                    {
                        // btnSave takes focus only if the edited text box lets focus go after its
                        // own validation. If changes are pending they then go to SaveConfirmation,
                        // and a true result keeps the window open. If nothing is pending the
                        // window closes; if focus could not move, it stays open.
                        if (btnSave.Focus() && boolSave)
                        {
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
                objCommonFunctions.ParentShowInTaskbar(this, e);
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
        }
        private void Window_Closed(object sender, EventArgs e)
        {

        }

        private void Window_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ShortCutKeys objKeys = null;
            try
            {
                Cursor = Cursors.Wait;
                if (e.Key == App.objShortcutKey)
                {
                    // The configured shortcut key opens the shortcut list, owned by this window
                    // and given its command bindings, unless ShowSingleWindow reports that one is
                    // already open.
                    if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                    {

                        objKeys = new ShortCutKeys();
                        objKeys._objCommandBindingCol = this.CommandBindings;
                        objKeys.Owner = this;
                        objKeys.Topmost = true;
                        objKeys.ShowDialog();
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                objKeys = null;
                Cursor = Cursors.Arrow;
            }
        }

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
                    // Restoring from minimized brings the window back maximized, never at a normal
                    // size.
                    WindowState = WindowState.Maximized;
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
        }

        #endregion window events

        #region button events
        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                if (!boolSearch)
                {
                    // Moving focus to btnNew first lets the edited text box validate. If the text
                    // box refuses to lose focus, no row is added.
                    if (btnNew.Focus())
                    {
                        // The scheduler branch needs a real sender. LoadArguments calls this
                        // method with a null sender to add a placeholder argument row, and that
                        // call takes the else branch.
                        if (objDataGridCurrent == datagridScheduler && sender != null)
                        {
                            // Column defaults fill the new row: the current application ID, insert
                            // indicator I, and the current time, formatted with the current
                            // culture, for both previous and next values.
                            objDataTableSchedulers.Columns["appId"].DefaultValue = txtApplicationID.Text.Trim();
                            objDataTableSchedulers.Columns["DML_Indicator"].DefaultValue = "I";
                            objDataTableSchedulers.Columns["previousvalue"].DefaultValue = System.DateTime.Now.ToString();
                            objDataTableSchedulers.Columns["nextValue"].DefaultValue = System.DateTime.Now.ToString();
                            objCommonFunctions.InsertNew(objDataTableSchedulers, datagridScheduler);
                            // Arguments on screen belong to the previously selected scheduler, so
                            // they are cleared for the new one.
                            if (objDataTableArguments != null)
                            {
                                objDataTableArguments.Clear();
                            }
                        }
                        else if (datagridScheduler.SelectedItem is DataRowView && (datagridScheduler.SelectedItem as DataRowView).Row["ID"].ToString().Length > 0)
                        {
                            // An argument row is added only under a scheduler with a non-empty ID,
                            // and that ID becomes the new row's SchedulerId default.
                            objDataTableArguments.Columns["SchedulerId"].DefaultValue = (datagridScheduler.SelectedItem as DataRowView).Row["ID"].ToString();
                            objCommonFunctions.InsertNew(objDataTableArguments, datagridArguments);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        //update
        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            // The result flags start true, so a table with nothing to save counts as saved. The
            // empty-field flags start false.
            bool boolirrorSchedulers = true, boolirrorArgs = true;
            bool boolEmptyErrorSchedulers = false, boolEmptyErrorArgs = false;
            try
            {
                if (!boolSearch)
                {
                    // Runs only outside search mode, when btnSave can take focus after the edited
                    // field validates, and when boolSave reports pending changes.
                    if (btnSave.Focus() && boolSave)
                    {
                        // Schedulers are saved first, and only if EmptyVerification finds no error
                        // in either grid. Save gives its success as the return value and its
                        // messages through stringStatus and stringResult.
                        if (objDataTableSchedulers.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0)
                        {
                            boolEmptyErrorSchedulers = objCommonFunctions.EmptyVerification(datagridScheduler);
                            if (objDataTableArguments != null && objDataTableArguments.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0)
                            {
                                boolEmptyErrorArgs = objCommonFunctions.EmptyVerification(datagridArguments);
                            }
                            if (boolSave && !boolEmptyErrorSchedulers && !boolEmptyErrorArgs)
                            {
                                boolirrorSchedulers = objSchedulers.Save(objDataTableSchedulers, out stringStatus, out stringResult);
                                if (stringStatus != "SUCCESS")
                                {
                                    objCommonFunctions.ShowErrorMessage(stringResult);
                                }
                            }
                        }
                        // Arguments, including rows marked D, are saved only after the scheduler
                        // step succeeded or was skipped, and only while a scheduler row is
                        // selected. Empty fields are checked again first.
                        if (boolirrorSchedulers && !boolEmptyErrorSchedulers && !boolEmptyErrorArgs && objDataTableArguments != null && objDataTableArguments.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U' OR DML_INDICATOR = 'D'").Length > 0 && datagridScheduler.SelectedItem is DataRowView)
                        {
                            boolEmptyErrorArgs = objCommonFunctions.EmptyVerification(datagridArguments);
                            if (boolSave && !boolEmptyErrorArgs)
                            {
                                boolirrorArgs = objSchedulersArgs.Save(objDataTableArguments, out stringStatus, out stringResult);
                                if (stringStatus != "SUCCESS")
                                {
                                    objCommonFunctions.ShowErrorMessage(stringResult);
                                }
                            }
                        }
                        // Only a fully successful save clears both filters, reloads both lists and
                        // clears boolSave. Otherwise boolSave stays set, and SaveConfirmation
                        // reads that as a failed save.
                        if (boolirrorSchedulers)
                        {
                            if (boolirrorArgs && !boolEmptyErrorSchedulers && !boolEmptyErrorArgs)
                            {
                                objCommonFunctions.ShowWindowMessage(MessageWindowTypes.SaveTransaction);
                                stringExpression = "";
                                stringArgExpression = "";
                                LoadSchedulersList();
                                LoadArguments();
                                boolSave = false;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        //delete
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                if (!boolSearch)
                {
                    // The grid focused last decides which delete runs. Both only change or remove
                    // rows in memory until the next save.
                    if (objDataGridCurrent == datagridScheduler)
                    {
                        DeleteSchedule();
                    }
                    else
                    {
                        DeleteArguments();
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        //Filters
        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            DataRow objFilterRow;
            DataTable objFilterTable;
            string stringFilterCriteria = "";
            try
            {
                if (!boolSearch)
                {
                    // Entering search mode first offers to save pending changes, and a true result
                    // from SaveConfirmation stops the search here.
                    if (btnSearch.Focus() && boolSave)
                    {
                        e.Handled = SaveConfirmation();
                    }
                    if (!e.Handled)
                    {
                        // First click: the current table is emptied and given one blank filter
                        // row, with audit fields filled, for the user to type criteria into.
                        // Argument rows are cleared too, and searching arguments switches to the
                        // second tab.
                        objFilterTable = objDataGridCurrent == datagridScheduler ? objDataTableSchedulers : objDataTableArguments;
                        if (objDataGridCurrent == datagridArguments)
                        {
                            tabListTrigger.SelectedIndex = 1;
                        }
                        objFilterTable.Clear();
                        if (objDataTableArguments != null)
                        {
                            objDataTableArguments.Clear();
                        }
                        objFilterRow = objFilterTable.NewRow();
                        objCommonFunctions.FillAuditrialInfo(true, objFilterRow);
                        if (objDataGridCurrent != datagridScheduler)
                        {
                            objFilterRow["delmark"] = "";
                        }
                        objFilterTable.Rows.Add(objFilterRow);
                        // The filter row is selected and focused so typing goes straight into it;
                        // boolSearch now makes the next Find click run the query.
                        objDataGridCurrent.SelectedIndex = 0;
                        boolSearch = true;
                        objDataGridCurrent.UpdateLayout();
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                    }
                }
                else if (objDataGridCurrent.SelectedItem is DataRowView)
                {
                    // Second click: every non-empty cell of the filter row becomes a LIKE term on
                    // that column, with single quotes doubled, and the terms are joined with OR.
                    // If only the ID cell holds AB, the criteria become ID Like 'AB%' followed by
                    // one space, because Remove drops only the last three characters, "OR" and a
                    // space.
                    stringExpression = "";
                    stringArgExpression = "";
                    objFilterRow = (objDataGridCurrent.SelectedItem as DataRowView).Row;
                    foreach (DataGridColumn item in objDataGridCurrent.Columns)
                    {
                        if (objFilterRow[item.SortMemberPath].ToString().Trim().Length > 0)
                        {
                            if (!objFilterRow[item.SortMemberPath].ToString().Trim().Contains("%"))
                            {
                                // A % is appended only when the value has none, and it is written
                                // back into the filter row itself.
                                objFilterRow[item.SortMemberPath] += "%";
                            }
                            stringFilterCriteria += item.SortMemberPath + " Like '" + objFilterRow[item.SortMemberPath].ToString().Replace("'", "''") + "' OR ";
                        }
                    }
                    if (stringFilterCriteria.Length > 0)
                    {
                        stringFilterCriteria = stringFilterCriteria.Remove(stringFilterCriteria.Length - 3);
                    }
                    if (objDataGridCurrent == datagridScheduler)
                    {
                        // Scheduler searches restart at page 1. LoadSchedulersList adds the
                        // application condition and clears stringExpression when it finishes, so
                        // the criteria apply to this one load.
                        stringExpression = stringFilterCriteria;
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        LoadSchedulersList();
                        boolSave = boolSearch = false;
                    }
                    else
                    {
                        // Argument criteria stay in stringArgExpression until a caller clears it
                        // before reloading.
                        stringArgExpression = stringFilterCriteria;
                        LoadArguments();
                        boolSave = boolSearch = false;
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        private void BtnLOV_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the value list for the field that last had focus, marking the call as
                // coming from the button.
                if (objFrameworkElementCurrent != null)
                {
                    ListReferenceLOV(objFrameworkElementCurrent, true);
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
        }

        #region Navigation buttons

        //Forward pagination
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                // As elsewhere, focus moving to the button lets the edited field validate. Pending
                // changes are then offered for saving, and a true result cancels the page move.
                if (btnNext.Focus()&& boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // Moves the record window forward by one page size. The arguments are reloaded
                    // with their filter dropped, because the selected scheduler changes with the
                    // page.
                    if (sender == btnNext && intTotalRecord + intMaxRow > intRecordTo)
                    {
                        intRecordFrom += intMaxRow;
                        intRecordTo += intMaxRow;
                       LoadSchedulersList();
                        stringArgExpression = "";
                        LoadArguments();
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        //Previous pagination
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
                    // Moves back one page while the window does not start at record 1; with page
                    // size 10, 11..20 becomes 1..10.
                    if (sender == btnPrevious && intRecordFrom > 1)
                    {
                        intRecordFrom -= intMaxRow;
                        intRecordTo -= intMaxRow;
                       LoadSchedulersList();
                        stringArgExpression = "";
                        LoadArguments();
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        //go to first page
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
                    if (sender == btnFirst)
                    {
                        // Jumps to records 1 through the page size.
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        LoadSchedulersList();
                        stringArgExpression = "";
                        LoadArguments();
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        //go to last page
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
                    if (sender == btnLast)
                    {
                        // A total that is a multiple of the page size ends on a full page: 30
                        // records at 10 per page give 21..30. Otherwise the last window still
                        // spans a full page: 25 records give 25 / 10 = 2, so 21..30.
                        if (intTotalRecord % intMaxRow == 0)
                        {
                            intRecordFrom = ((intTotalRecord / intMaxRow) * intMaxRow) - (intMaxRow - 1);
                            intRecordTo = (intTotalRecord / intMaxRow) * intMaxRow;
                        }
                        else
                        {
                            intRecordFrom = ((intTotalRecord / intMaxRow) * intMaxRow) + 1;
                            intRecordTo = (((intTotalRecord / intMaxRow) + 1) * intMaxRow);
                        }
                       LoadSchedulersList();
                        stringArgExpression = "";
                        LoadArguments();
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }
        #endregion

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                // Close raises Window_Closing, where unsaved changes are checked.
                Close();
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        private void BtnAuditTrial_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                // Opens the audit dialog for the selected row of the current grid. It opens only
                // when ShowSingleWindow returns false and a row is selected.
                if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1") && objDataGridCurrent.SelectedItem is DataRowView)
                {
                    Audit objAudit = new Audit();
                    objAudit._objDataRowView = objDataGridCurrent.SelectedItem as DataRowView;
                    objAudit.Owner = this;
                    objAudit.Topmost = true;
                    objAudit.ShowDialog();
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        //goto next record
        private void BtnNextRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // btnHome taking focus is the validation gate for all four record buttons. If the
                // edited field keeps focus, the selection does not move.
                if (btnHome.Focus())
                {
                    Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Moves one row down unless nothing is selected or the last row already
                        // is. At the last row an information message appears instead; with no
                        // selection nothing happens.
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
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        //goto previous record
        private void BtnPreviousRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Moves one row up unless nothing is selected or row 0 already is, where a
                        // message appears instead.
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
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        //goto first record
        private void BtnFirstRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Any selection other than row 0, including none (-1), jumps to the first
                        // row and scrolls it into view.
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
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        //goto last record
        private void BtnLastRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    Cursor = Cursors.Wait;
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
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }
        #endregion button events

        #region Common events
        //Datagrid's getfocus
        private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                // Set by TextBox_MouseDoubleClick for a text box whose parent is not a Grid. Focus
                // goes back to the current grid's cell in the column named by the text box Tag,
                // and the event stops here.
                if (boolMouseDoubleTemp)
                {
                    boolMouseDoubleTemp = false;
                    //Textboxfocus while double clicked in textbox.
                    objCommonFunctions.DataGridControlFocus(objDataGridCurrent, ((objFrameworkElementCurrent as GsTextBox)).Tag.ToString());
                    e.Handled = true;
                }
                else
                {
                    // Otherwise the focused grid becomes current, and a focused cell enters edit
                    // mode.
                    objDataGridCurrent = sender as DataGrid;
                    if (e.OriginalSource is DataGridCell)
                    {
                        (sender as DataGrid).BeginEdit();
                    }
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        (objFrameworkElementCurrent as GsTextBox).SelectAll();
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        //Celledit ending
        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // CheckBoxHeader_Click calls this handler with null event args, so only the sender is
            // used.
            DataRow objDataRow;
            try
            {
                if ((sender as DataGrid).SelectedItem != null && (sender as DataGrid).SelectedItem is DataRowView)
                {
                    // The update flag is read before EndEdit, because EndEdit commits the row and
                    // raises RowChanged, which runs SetDMLIndicator.
                    bool boolUpdated = GsControlUpdated.boolUpdate;
                    objDataRow = ((DataRowView)(sender as DataGrid).SelectedItem).Row;
                    objDataRow.EndEdit();
                    // The indicator is set again only for a row that now differs from its stored
                    // version, and only when the update flag was set.
                    if (objDataRow.RowState != DataRowState.Unchanged)
                    {
                        if (boolUpdated)
                        {
                            GsControlUpdated.boolUpdate = true;
                            SetDMLIndicator(objDataRow);
                            objDataGridCurrent.UpdateLayout();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                objDataRow = null;
            }
        }

        //Shorting
        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                if (btnSave.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // Sorting is done by the server: the grid's own sort is cleared and the event
                    // marked handled, then the data is reloaded in the new order.
                    objDataGridCurrent.Items.SortDescriptions.Clear();
                    e.Handled = true;
                    if (sender == datagridScheduler)
                    {
                        // Clicking the current sort column toggles between ASC and DESC and keeps
                        // the page. A different column starts ascending from page 1.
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
                            LoadSchedulersList();
                        }
                        else
                        {
                            stringShortingColumn = e.Column.SortMemberPath.ToString();
                            stringShortingOrder = " ASC";
                            intRecordFrom = 1;
                            intRecordTo = intMaxRow;
                            LoadSchedulersList();
                        }
                        // The selected scheduler may differ after the reload, so its arguments are
                        // reloaded unfiltered.
                        stringArgExpression = "";
                        LoadArguments();
                    }
                    else
                    {
                        // Arguments are not paged, so only their order changes.
                        if (e.Column.SortMemberPath == stringArgShortingColumn)
                        {
                            if (stringArgShortingOrder == " ASC")
                            {
                                stringArgShortingOrder = " DESC";
                            }
                            else
                            {
                                stringArgShortingOrder = " ASC";
                            }
                            LoadArguments();
                        }
                        else
                        {
                            stringArgShortingColumn = e.Column.SortMemberPath.ToString();
                            stringArgShortingOrder = " ASC";
                            LoadArguments();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        //Datagrid preview for changing rows focus
        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GsTextBox objGsTextBoxPrevious = null;
            try
            {
                // Clicks that land inside a text box's inner view pass without checks. The type is
                // matched by its full name because WPF's TextBoxView is not a public type.
                if (objFrameworkElementCurrent != null && e.OriginalSource.GetType().FullName != "System.Windows.Controls.TextBoxView")
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        objGsTextBoxPrevious = objFrameworkElementCurrent as GsTextBox;

                    }
                    objValidationManager = new GSValidationManager.ValidationManager();

                    //validation
                    if (!objValidationManager.Validator(objFrameworkElementCurrent))
                    {
                        // A failed field rule returns focus to that field and swallows the click,
                        // so the selection cannot move.
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }
                    if (!e.Handled && objGsTextBoxPrevious != null)
                    {
                        // Then ValidateValues runs its lookup check, which returns true for a
                        // duplicate or unknown value.
                        e.Handled = ValidateValues(objGsTextBoxPrevious);
                    }

                    //save
                    if (!e.Handled && e.Source != datagridArguments && boolSave)
                    {
                        if (objDataGridCurrent == datagridArguments && objDataTableArguments.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0)
                        {
                            e.Handled = SaveConfirmation();
                        }
                    }
                    if (!e.Handled && e.Source == datagridScheduler)
                    {
                        // The scheduler index from before the click is kept for
                        // DatagridGroup_MouseLeftButtonUp.
                        intLastSelectedIndex = (sender as DataGrid).SelectedIndex;
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                objGsTextBoxPrevious = null;
            }
        }

        //Datagrid Preview key down for changing row focus
        private void DataGrid_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // Arrow keys move the selection by hand after the same checks a mouse click gets.
                // A handled event leaves the row where it is.
                if (e.Key == System.Windows.Input.Key.Up && (sender as DataGrid).SelectedIndex > 0)
                {
                    ValidatePreviewKeyDown(e);
                    if (!e.Handled)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex - 1;
                        objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                    }
                }
                else if (e.Key == System.Windows.Input.Key.Down && (sender as DataGrid).SelectedIndex <= (sender as DataGrid).Items.Count)
                {
                    ValidatePreviewKeyDown(e);
                    if (!e.Handled)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex + 1;
                        objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
        }

        //Datagrid key up to focus the textbox
        private void DataGrid_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key == System.Windows.Input.Key.Up || e.Key == System.Windows.Input.Key.Down)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        (objFrameworkElementCurrent as GsTextBox).SelectAll();
                    }
                    // After an arrow key on the scheduler grid the selected scheduler may differ,
                    // so its arguments are loaded again without a filter.
                    if (objDataGridCurrent == datagridScheduler)
                    {
                        stringArgExpression = "";
                        LoadArguments();
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);

            }
        }

        private void DatagridGroup_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Acts only when the click was not on a column header and the selection differs
                // from the index saved on mouse down.
                if (!(e.OriginalSource is System.Windows.Controls.Primitives.DataGridColumnHeader) && ((sender as DataGrid).SelectedIndex != intLastSelectedIndex))
                {
                    stringArgExpression = "";
                    LoadArguments();
                    objDataGridCurrent = datagridScheduler;
                    // Focus is restored only for rows already stored; a new row keeps the focus it
                    // has.
                    if ((sender as DataGrid).SelectedItem is DataRowView && ((sender as DataGrid).SelectedItem as DataRowView).Row.RowState != DataRowState.Added)
                    {
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                    }
                    if (e.OriginalSource is GsCheckBox && objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        DataRow objDataRow = (objDataGridCurrent.SelectedItem as DataRowView).Row;
                        // The check box follows delmark: checked means deleted, so the value is
                        // set to Y; unchecked sets N.
                        objDataRow["delmark"] = (bool)(e.OriginalSource as GsCheckBox).IsChecked ? "Y" : "N";
                        // The update flag makes SetDMLIndicator treat this delmark change as an
                        // edit.
                        GsControlUpdated.boolUpdate = true;
                        SetDMLIndicator((objDataGridCurrent.SelectedItem as DataRowView).Row);
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
        }
        #endregion common events

        #region UserControls events
        //textbox's GotFocus
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                // For text boxes not checked against the database, the current text goes into the
                // shared CommonFunctions.stringID.
                if (sender is GsTextBox && !((GsTextBox)sender).GsDBConnection)
                {
                    CommonFunctions.stringID = (sender as GsTextBox).Text.Trim();
                    (sender as GsTextBox).SelectAll();
                }
                objFrameworkElementCurrent = (FrameworkElement)sender;

                //Getting the app ID to static variable
                if (sender == txtApplicationID)
                {
                    // Only a non-empty application ID replaces the remembered value, so clearing
                    // the field still leaves the previous ID to compare with.
                    if (txtApplicationID.Text.Trim().Length > 0)
                    {
                        stringLagTemp = txtApplicationID.Text.Trim();
                        //This enable is for allowing the lost focus. Otherwise it was not calling.
                    }
                    btnLOV.IsEnabled = true;
                    imgLOV.Visibility = Visibility.Visible;
                }
                else if (sender is GsTextBox && ((GsTextBox)sender).Tag != null)
                {
                    // The LOV button is offered for intervalType, type and dataType, the same Tags
                    // that ValidateValues checks against reference data.
                    if (((sender as GsTextBox).Tag.ToString() == "intervalType" || (sender as GsTextBox).Tag.ToString() == "type" || (sender as GsTextBox).Tag.ToString() == "dataType"))
                    {
                        btnLOV.IsEnabled = true;
                        imgLOV.Visibility = Visibility.Visible;
                    }
                }

            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        //textbox's lost focus 
        private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                objValidationManager = new GSValidationManager.ValidationManager();
                // Setting Handled here keeps focus in the text box. That is what makes the Focus
                // calls on buttons fail, and the pending action then stops.
                if (!objValidationManager.Validator((GsTextBox)e.OldFocus))
                {
                    ((GsTextBox)e.OldFocus).SelectAll();
                    e.Handled = true;
                }
                if (!e.Handled)
                {
                    //validates toassure that the record is not deleting for newly added records.
                    if (!(e.NewFocus is System.Windows.Controls.Button && (e.NewFocus as System.Windows.Controls.Button) == btnDelete))
                    {
                        e.Handled = ValidateValues(sender as GsTextBox);
                    }
                    else
                    {
                        if (!(objDataGridCurrent.SelectedItem is DataRowView && (objDataGridCurrent.SelectedItem as DataRowView).Row.RowState == DataRowState.Added))
                        {
                            e.Handled = ValidateValues(sender as GsTextBox);
                        }
                    }
                }
                if (!e.Handled && sender is GsTextBox && ((GsTextBox)sender).Tag != null)
                {
                    // Leaving a reference field hides the LOV button, unless focus is going to
                    // that button.
                    if (((sender as GsTextBox).Tag.ToString() == "intervalType" || (sender as GsTextBox).Tag.ToString() == "type" || (sender as GsTextBox).Tag.ToString() == "dataType"))
                    {
                        if (!(e.NewFocus is Button && (e.NewFocus as Button) == btnLOV))
                        {
                            btnLOV.IsEnabled = false;
                            imgLOV.Visibility = Visibility.Hidden;
                        }
                    }
                }

                // The application ID hides the button with Collapsed, which also gives up its
                // layout space, while the reference fields use Hidden.
                if (!(e.NewFocus is Button && (e.NewFocus as Button) == btnLOV))
                {
                    if (sender == txtApplicationID)
                    {
                        btnLOV.IsEnabled = false;
                        imgLOV.Visibility = Visibility.Collapsed;
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        //pageno's keydegn
        private void TxtPageNo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                if (e.Key == Key.Return && sender == txtPageNo)
                {
                    int intResult;
                    // Page n maps to records (n - 1) * size + 1 through that plus size - 1; with
                    // size 10, page 3 is 21..30. Pages above total / size + 1 are refused, so 25
                    // records allow pages 1 to 3.
                    if (int.TryParse(txtPageNo.Text.Trim(), out intResult))
                    {
                        if (intResult >= 1 && intResult <= (intTotalRecord / intMaxRow) + 1)
                        {
                            intRecordFrom = ((intResult - 1) * intMaxRow) + 1;
                            intRecordTo = intRecordFrom + (intMaxRow - 1);
                           LoadSchedulersList();
                            stringArgExpression = "";
                            LoadArguments();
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
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        //textbox's mouse double click
        private void TextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                ListReferenceLOV(sender, false);
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                // The flag is set only for text boxes whose parent is not a Grid, the same case
                // that ListReferenceLOV handles as a data grid cell.
                if (!(((FrameworkElement)((sender as GsTextBox)).Parent) is Grid))
                {
                    boolMouseDoubleTemp = true;
                }
                Cursor = Cursors.Arrow;
            }
        }

        // application change event
        private void TxtApplicationID_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Changing the application with unsaved edits asks first. If saving fails or the
                // user cancels, the old ID is put back, with this handler detached so the
                // assignment does not re-enter it and ask again.
                if (boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (e.Handled)
                {
                    txtApplicationID.TextChanged -= TxtApplicationID_TextChanged;
                    txtApplicationID.Text = stringLagTemp;
                    txtApplicationID.TextChanged += TxtApplicationID_TextChanged;
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
        }


        //applicationID mouse double click
        private void TxtApplicationID_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                if (boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    ListReferenceLOV(sender, false);
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        //filling the latestvalue incase if the user press tab button.
        private void TxtApplicationID_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // An application ID different from the one remembered on focus reloads both lists
                // from page 1 with no filters.
                if (stringLagTemp != txtApplicationID.Text.Trim())
                {
                    intRecordFrom = 1;
                    intRecordTo = intMaxRow;
                    stringExpression = "";
                    LoadSchedulersList();
                    stringArgExpression = "";
                    LoadArguments();
                }
                // An emptied ID also clears its description and the remembered value.
                if (txtApplicationID.Text.Trim().Length == 0)
                {
                    txtApplicationID.GsDescription = "";
                    stringLagTemp = "";
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
        }
        #endregion Usercontrols events

        #region checkbox
        //user checkbox's header event
        private void CheckBoxHeader_Click(object sender, RoutedEventArgs e)
        {
            DataGridColumnHeader objDataGridColumnHeader;
            CheckBox objCheckBoxHeader;
            DataTable objDataTable;
            try
            {
                Cursor = Cursors.Wait;
                if (objDataGridCurrent != null)
                {
                    // Ends any pending cell edit first, so the row being edited is committed
                    // before the whole column is overwritten.
                    DataGrid_CellEditEnding(objDataGridCurrent, null);
                }
                objCheckBoxHeader = sender as CheckBox;
                objDataGridColumnHeader = objCommonFunctions.FindVisualParent<DataGridColumnHeader>(sender as UIElement);
                if (objDataGridColumnHeader != null)
                {
                    string stringValue = objDataGridColumnHeader.Column.SortMemberPath;
                    // The column to set is named by the header's SortMemberPath. Nothing changes
                    // when the current grid has no selected row.
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {

                        // Every row in the grid's table is set to Y or N. With the update flag on,
                        // each write goes through RowChanged and SetDMLIndicator, so stored rows
                        // become U.
                        objDataTable = (objDataGridCurrent.SelectedItem as DataRowView).Row.Table;
                        foreach (DataRow objDataRow in objDataTable.Rows)
                        {
                            GsControlUpdated.boolUpdate = true;
                            if ((bool)objCheckBoxHeader.IsChecked && (bool)objCheckBoxHeader.IsChecked)
                            {
                                objDataRow[stringValue] = "Y";
                            }
                            else
                            {
                                objDataRow[stringValue] = "N";
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                objDataGridColumnHeader = null;
                objCheckBoxHeader = null;
                objDataTable = null;
                Cursor = Cursors.Arrow;
            }
        }

        // User header checobox's loaded
        private void HeaderCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only the first Loaded event caches the box. It starts checked when the scheduler
                // table has rows and all of them have delmark Y.
                if (objCheckBoxUserHeader == null)
                {
                    objCheckBoxUserHeader = sender as CheckBox;
                    if (objDataTableSchedulers != null && objDataTableSchedulers.Rows.Count > 0 && objDataTableSchedulers.Rows.Count == objDataTableSchedulers.Select("delmark = 'Y'").Length)
                    {
                        objCheckBoxUserHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxUserHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
        }

        // Role header.CheckBox_Loaded
        private void HeaderCheckBox1_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same rule as the scheduler header, applied to the argument table.
                if (objCheckBoxReferenceHeader == null)
                {
                    objCheckBoxReferenceHeader = sender as CheckBox;
                    if (objDataTableArguments != null && objDataTableArguments.Rows.Count > 0 && objDataTableArguments.Rows.Count == objDataTableArguments.Select("delmark = 'Y'").Length)
                    {
                        objCheckBoxReferenceHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxReferenceHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
        }

        //user checkbox event
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                // Focus passes through btnSave before coming back to the check box, so the
                // previously focused field goes through its lost-focus handling.
                btnSave.Focus();
                (sender as CheckBox).Focus();
                int intCheckboxCount;
                // The header follows the rows. When this box is checked and the count of delmark Y
                // rows equals the table's row count, the header is checked; unchecking any row
                // unchecks the header.
                if (objDataGridCurrent == datagridScheduler)
                {
                    intCheckboxCount = (datagridScheduler.SelectedItem as DataRowView).Row.Table.Select("delmark = 'Y'").Length;
                    if ((bool)(sender as CheckBox).IsChecked && (bool)(sender as CheckBox).IsChecked)
                    {
                        if (objCheckBoxUserHeader != null)
                        {
                            if (intCheckboxCount == (datagridScheduler.SelectedItem as DataRowView).Row.Table.Rows.Count)
                            {
                                objCheckBoxUserHeader.IsChecked = true;
                            }
                        }
                    }
                    else if (objCheckBoxUserHeader != null)
                    {
                        objCheckBoxUserHeader.IsChecked = false;
                    }
                }
                else
                {
                    intCheckboxCount = (datagridArguments.SelectedItem as DataRowView).Row.Table.Select("delmark = 'Y'").Length;
                    if ((bool)(sender as CheckBox).IsChecked && (bool)(sender as CheckBox).IsChecked)
                    {
                        if (objCheckBoxReferenceHeader != null)
                        {
                            if (intCheckboxCount == (datagridArguments.SelectedItem as DataRowView).Row.Table.Rows.Count)
                            {
                                objCheckBoxReferenceHeader.IsChecked = true;
                            }
                        }
                    }
                    else if (objCheckBoxReferenceHeader != null)
                    {
                        objCheckBoxReferenceHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        //reference checkbox
        private void CheckBox1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // An argument row that is Modified but not yet marked U is marked U, with audit
                // fields filled, and boolSave is set. Added rows and rows already marked U are
                // left alone.
                if ((datagridArguments.SelectedItem is DataRowView && (datagridArguments.SelectedItem as DataRowView).Row.RowState == DataRowState.Modified && (datagridArguments.SelectedItem as DataRowView).Row["DML_Indicator"].ToString() != "U"))
                {
                    boolSave = true;
                    (datagridArguments.SelectedItem as DataRowView).Row["DML_Indicator"] = "U";
                    objCommonFunctions.FillAuditrialInfo(false, (datagridArguments.SelectedItem as DataRowView).Row);
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
        }
        #endregion checkbox

        #region mouse click events
        private void TabitemTrigger_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A click on the tab header itself makes the arguments grid current.
                if (e.Source is System.Windows.Controls.TabItem)
                {
                    objDataGridCurrent = datagridArguments;
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #endregion Events

        #region UserDefinedFunctions

        #region Loading

        //SchedulersList
        private void LoadSchedulersList()
        {
            string stringApplicationcode = "";
            try
            {
                // A new proxy is built on every load from StringInfo applied to the window Tag.
                objSchedulers = new Evtaren.G8Proxy.Server.Schedulers(objCommonFunctions.StringInfo(Tag.ToString()));

                //Old records
                if (objDataTableSchedulers != null)
                {
                    objDataTableSchedulers.RowChanged -= Datatable_RowChanged;
                    if (datagridScheduler.SelectedItem is DataRowView)
                    {
                        // The ID of the selected row is kept and handed to LoadDatas with the key
                        // column name after the reload.
                        stringApplicationcode = (datagridScheduler.SelectedItem as DataRowView).Row["ID"].ToString();
                    }
                    objDataTableSchedulers = null;
                }

                //Filter Criteria
                if (stringExpression.Length > 0)
                {
                    // The application condition always comes first, and quotes in the ID are
                    // doubled. With application APP1 and criteria ID Like 'AB%', the expression
                    // becomes appId = 'APP1' AND (ID Like 'AB%'). With an empty ID, the value
                    // compared is a single space.
                    if (txtApplicationID.Text.Trim().Length > 0)
                    {
                        stringExpression = "appId = '" + txtApplicationID.Text.Trim().Replace("'", "''") + "' AND (" + stringExpression + ")";
                    }
                    else
                    {
                        stringExpression = "appId = ' ' AND (" + stringExpression + ")";
                    }
                }
                else if (txtApplicationID.Text.Trim().Length > 0)
                {
                    stringExpression = "appId = '" + txtApplicationID.Text.Trim().Replace("'", "''") + "'";
                }
                else
                {
                    stringExpression = "appId = ' '";
                }
                // Requests records intRecordFrom to intRecordTo in the chosen order.
                // intTotalRecord receives the full match count used for paging.
                objDataTableSchedulers = objSchedulers.Search(stringExpression, stringShortingColumn + stringShortingOrder,
                   intRecordFrom, intRecordTo, out intTotalRecord, out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    objCommonFunctions.LoadDatas(datagridScheduler, objDataTableSchedulers, objCheckBoxUserHeader, "ID", stringApplicationcode);
                    // RowChanged is attached only after the data is bound, so loading does not
                    // mark rows.
                    objDataTableSchedulers.RowChanged += Datatable_RowChanged;
                    if (objFrameworkElementCurrent != txtApplicationID)
                    {
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                    }
                    // Updates the page label and the paging buttons from the new total.
                    PageSettings();

                    // Arguments are loaded here only when no stored row is selected, which unbinds
                    // the argument grid or gives it an empty table. For a stored selection, the
                    // callers load the arguments themselves.
                    if (!(datagridScheduler.SelectedItem is DataRowView) || (datagridScheduler.SelectedItem as DataRowView).Row.RowState == DataRowState.Added)
                    {
                        LoadArguments();
                    }
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                    // On failure the scheduler grid is unbound and the messages are shown.
                    datagridScheduler.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                // For every outcome, the update flag is reset and stringExpression is cleared.
                GsControlUpdated.boolUpdate = false;
                stringExpression = "";
            }
        }

        //ArgumentsList
        private void LoadArguments()
        {
            string stringApplicationDescription = "", stringId = "";
            try
            {
                // Three cases. A stored scheduler row loads its arguments from the server; a new
                // (Added) row gets an empty copy of the argument table; no selection or an empty
                // ID unbinds the grid.
                if (datagridScheduler.SelectedItem is DataRowView && (datagridScheduler.SelectedItem as DataRowView).Row["ID"].ToString().Length > 0)
                {
                    if ((datagridScheduler.SelectedItem as DataRowView).Row.RowState != DataRowState.Added)
                    {
                        stringId = (datagridScheduler.SelectedItem as DataRowView).Row["id"].ToString();
                        objSchedulersArgs = new Evtaren.G8Proxy.Server.SchedulersArgs(objCommonFunctions.StringInfo(Tag.ToString()));

                        //Old records
                        if (objDataTableArguments != null)
                        {
                            objDataTableArguments.RowChanged -= Datatable_RowChanged;
                            if (datagridArguments.SelectedItem is DataRowView)
                            {
                                // The selected seqNo is kept for LoadDatas, as the ID is in the
                                // scheduler list.
                                stringApplicationDescription = (datagridArguments.SelectedItem as DataRowView).Row["seqNo"].ToString();
                            }
                            objDataTableArguments = null;
                        }

                        //Filter Criteria
                        if (stringArgExpression.Length > 0)
                        {
                            // The filter is SchedulerId = 'id', joined with AND to any argument
                            // criteria in parentheses, with quotes in the id doubled.
                            if (stringId.Trim().Length > 0)
                            {
                                stringId = "SchedulerId = '" + stringId.Trim().Replace("'", "''") + "' AND (" + stringArgExpression + ")";
                            }
                        }
                        else if (stringId.Trim().Length > 0)
                        {
                            stringId = "SchedulerId = '" + stringId.Trim().Replace("'", "''") + "'";
                        }

                        // All arguments come back in one request, from record 1 to int.MaxValue,
                        // because this list is not paged.
                        objDataTableArguments = objSchedulersArgs.Search(stringId, stringArgShortingColumn + stringArgShortingOrder,
                            1, int.MaxValue, out intTriggerTotalRecord, out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            objCommonFunctions.LoadDatas(datagridArguments, objDataTableArguments, objCheckBoxReferenceHeader, "seqNo", stringApplicationDescription);
                            objDataTableArguments.RowChanged += Datatable_RowChanged;
                            if (objDataGridCurrent != datagridScheduler)
                            {
                                objCommonFunctions.DataGridControlRetriveFocus(datagridArguments, objFrameworkElementCurrent);
                            }
                            // A scheduler with no arguments gets one placeholder row. RowChanged
                            // is detached, BtnNew_Click runs with a null sender against the
                            // arguments grid, and any added row is marked DEFAULT with DML_Flag
                            // true. boolSave is then restored, so the placeholder alone is not a
                            // pending change.
                            if (objDataTableArguments.Rows.Count == 0)
                            {
                                objDataTableArguments.RowChanged -= Datatable_RowChanged;
                                bool boolSaveTemp = boolSave;
                                objDataGridCurrent = datagridArguments;
                                BtnNew_Click(null, null);
                                if (objDataTableArguments.Rows.Count > 0)
                                {
                                    objDataTableArguments.Rows[0]["DML_INDICATOR"] = "DEFAULT";
                                    objDataTableArguments.Rows[0]["DML_Flag"] = true;
                                }
                                boolSave = boolSaveTemp;
                                objDataTableArguments.RowChanged += Datatable_RowChanged;
                                // The scheduler grid becomes current again once the placeholder is
                                // in place.
                                objDataGridCurrent = datagridScheduler;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                            datagridArguments.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                        }
                    }
                    //For a free space
                    else if (objDataTableArguments != null)
                    {
                        // Clone copies only the columns, so a new scheduler starts with an empty
                        // argument table.
                        objDataTableArguments = objDataTableArguments.Clone();
                        objCommonFunctions.LoadDatas(datagridArguments, objDataTableArguments, objCheckBoxReferenceHeader, "seqNo", stringApplicationDescription);
                        objCommonFunctions.DataGridControlRetriveFocus(datagridArguments, objFrameworkElementCurrent);
                    }
                }
                else
                {
                    datagridArguments.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                GsControlUpdated.boolUpdate = false;
            }
        }
        #endregion

        #region Delete
        private void DeleteSchedule()
        {
            try
            {
                objDataRow = ((DataRowView)datagridScheduler.SelectedItem).Row;
                if (objDataRow.RowState == DataRowState.Added)
                {
                    if (datagridArguments.Items.Count == 0)
                    {
                        objDataTableSchedulers.Rows.Remove(objDataRow);
                        if (objDataTableSchedulers.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                        {
                            boolSave = false;
                        }
                    }
                    else
                    {
                        objCommonFunctions.ShowWindowMessage("ID", objDataRow["ID"].ToString(), MessageWindowTypes.child);
                    }
                }
                else
                {
                    // A stored scheduler is not removed here. Delete toggles delmark between Y and
                    // N and status between STOP and START, then marks the row as updated.
                    if (objDataRow["delmark"].ToString() != "Y")
                    {
                        objDataRow["delmark"] = "Y";
                        objDataRow["status"] = "STOP";
                    }
                    else
                    {
                        objDataRow["delmark"] = "N";
                        objDataRow["status"] = "START";
                    }
                    GsControlUpdated.boolUpdate = true;
                    SetDMLIndicator(objDataRow);
                    boolSave = true;
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
        }

        private void DeleteArguments()
        {
            try
            {
                objDataRow = ((DataRowView)datagridArguments.SelectedItem).Row;
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableArguments.Rows.Remove(objDataRow);
                    if (objDataTableArguments.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0 && objDataTableSchedulers.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    // For a stored row, RowChanged is detached while D is written, so
                    // SetDMLIndicator cannot overwrite D with U or I. BtnEdit_Click then includes
                    // D rows in the argument save.
                    objDataRow.Table.RowChanged -= Datatable_RowChanged;
                    objDataRow["DML_Indicator"] = "D";
                    GsControlUpdated.boolUpdate = true;
                    boolSave = true;
                    objDataRow.Table.RowChanged += Datatable_RowChanged;
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
        }
        #endregion Delete

        #region LOV
        //listreferenceLOV
        private void ListReferenceLOV(object sender, bool boolButton)
        {
            bool blnshowSingleWindow = false;
            ListOfValues objListOfValues = null;
            try
            {
                Cursor = Cursors.Wait;
                // Protected fields never open the list, and ShowSingleWindow keeps a second list
                // window from opening.
                if (!(sender as GsTextBox).GsProductedField)
                {
                    blnshowSingleWindow = CommonFunctions.ShowSingleWindow("wndHelpWindow");
                    if (!blnshowSingleWindow)
                    {
                        objListOfValues = new ListOfValues();
                        objListOfValues.Owner = this;
                        // The application field lists appId and appName from the Applications
                        // source; every other field lists refId and description.
                        if (sender == txtApplicationID)
                        {
                            objListOfValues._stringID = "appId";
                            objListOfValues._stringName = "appName";
                            (sender as GsTextBox).GsFieldSource = "Applications";
                        }
                        else
                        {
                            objListOfValues._stringID = "refId";
                            objListOfValues._stringName = "description";
                        }
                        objListOfValues._objGsTextBox = (sender as GsTextBox);
                        // The dialog gets the text box itself, and the code after ShowDialog reads
                        // that text box's Text as the chosen value.
                        objListOfValues.ShowDialog();
                        // A text box whose parent is a Grid is treated as a form field. A changed
                        // application ID reloads page 1 without filters, the LOV button is hidden
                        // and focus moves to the next control.
                        if ((((FrameworkElement)((sender as GsTextBox)).Parent) is Grid))
                        {

                            if (sender == txtApplicationID && stringLagTemp != txtApplicationID.Text.Trim())
                            {
                                intRecordFrom = 1;
                                intRecordTo = intMaxRow;
                                stringExpression = "";
                               LoadSchedulersList();
                            }
                            btnLOV.IsEnabled = false;
                            imgLOV.Visibility = Visibility.Hidden;
                            (sender as GsTextBox).MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next));
                        }
                        else if (objDataGridCurrent.SelectedItem is DataRowView)
                        {
                            // Otherwise the chosen value goes into the selected row's column named
                            // by the text box Tag, and the cell is refocused. Through the button,
                            // the column to refocus comes from the sender. Through a double-click,
                            // it comes from objFrameworkElementCurrent, with DataGrid_GotFocus
                            // detached so it does not run during the refocus.
                            if (boolButton)
                            {
                                btnLOV.IsEnabled = false;
                                imgLOV.Visibility = Visibility.Hidden;
                                (objDataGridCurrent.SelectedItem as DataRowView).Row[((sender as GsTextBox).Tag.ToString())] = (sender as GsTextBox).Text.Trim();
                                objCommonFunctions.DataGridControlFocus(objDataGridCurrent, ((sender as GsTextBox).Tag.ToString()));
                            }
                            else
                            {
                                (objDataGridCurrent.SelectedItem as DataRowView).Row[((sender as GsTextBox).Tag.ToString())] = (sender as GsTextBox).Text.Trim();
                                objDataGridCurrent.GotFocus -= DataGrid_GotFocus;
                                objCommonFunctions.DataGridControlFocus(objDataGridCurrent, ((objFrameworkElementCurrent as GsTextBox)).Tag.ToString());
                                objDataGridCurrent.GotFocus += DataGrid_GotFocus;
                                btnLOV.IsEnabled = false;
                                imgLOV.Visibility = Visibility.Hidden;
                            }
                        }
                        // The chosen value is also stored in the shared CommonFunctions.stringID.
                        CommonFunctions.stringID = (sender as GsTextBox).Text.Trim();
                    }
                }

            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                objListOfValues = null;
                Cursor = Cursors.Arrow;
            }
        }

        #endregion LOV

        #region Validation
        private void ValidatePreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            GsTextBox objGsTextBoxPrevious = null;
            try
            {
                // Runs the same two checks as the mouse-down handler: the ValidationManager rule
                // first, then the lookup in ValidateValues. Either failure sets Handled.
                if (objFrameworkElementCurrent != null)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        objGsTextBoxPrevious = objFrameworkElementCurrent as GsTextBox;

                    }
                    objValidationManager = new GSValidationManager.ValidationManager();

                    //validation
                    if (!objValidationManager.Validator(objFrameworkElementCurrent))
                    {
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }
                    if (!e.Handled && objGsTextBoxPrevious != null)
                    {
                        e.Handled = ValidateValues(objGsTextBoxPrevious);
                    }
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
            finally
            {
                objGsTextBoxPrevious = null;
            }
        }

        private bool ValidateValues(GsTextBox objGsTextBox)
        {
            Evtaren.G8Proxy.Server.Reference objReference;
            Evtaren.G8Proxy.Server.Applications objApplications;
            // Returns true when the value must be rejected, and false when it passes or no check
            // applies.
            bool boolTemp = false;
            try
            {
                // No check runs in search mode, for empty text, for fields not marked
                // GsDBConnection, or when the current grid has no selected row.
                if (!boolSearch && (objGsTextBox).Text.Trim().Length > 0 && (objGsTextBox).GsDBConnection && objDataGridCurrent.SelectedItem is DataRowView)
                {
                    string temp;
                    // The ID of a new scheduler row (indicator I) counts as a duplicate when the
                    // server returns a description for it or the local GetDescription check on the
                    // row returns true.
                    if (!boolTemp && objGsTextBox.Tag != null && (objGsTextBox.Tag.ToString() == "ID") && ((objDataGridCurrent.SelectedItem as DataRowView).Row["DML_Indicator"].ToString() == "I"))
                    {
                        temp = objSchedulers.GetDescription(objGsTextBox.Text.Trim(), "N", out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (objCommonFunctions.GetDescription((objDataGridCurrent.SelectedItem as DataRowView).Row,
                               new string[] { "id" }, new string[] { (objGsTextBox).Text.Trim() }) || (temp != null))
                            {
                                objCommonFunctions.ShowInformationMessage("Duplicate " + ((GsTextBox)objGsTextBox).GsFieldName + " not allowed"); ;
                                (objGsTextBox).SelectAll();
                                boolTemp = true;
                            }
                        }
                        else
                        {
                            // A failed lookup shows the server messages but does not reject the
                            // value.
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }

                    }
                    else if (!boolTemp && objGsTextBox.Tag != null && ((objGsTextBox).Tag.ToString() == "seqNo") && ((objDataGridCurrent.SelectedItem as DataRowView).Row["DML_Indicator"].ToString() == "I"))
                    {
                        // A new argument's seqNo is checked the same way, keyed by the selected
                        // scheduler's id together with the seqNo.
                        temp = objSchedulersArgs.GetDescription((datagridScheduler.SelectedItem as DataRowView).Row["id"].ToString(), (objGsTextBox).Text.Trim(), out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (objCommonFunctions.GetDescription((objDataGridCurrent.SelectedItem as DataRowView).Row,
                               new string[] { "SchedulerId", "seqNo" }, new string[] { (objDataGridCurrent.SelectedItem as DataRowView).Row["SchedulerId"].ToString(), (objGsTextBox).Text.Trim() }) || (temp != null))
                            {
                                objCommonFunctions.ShowInformationMessage("Duplicate " + ((GsTextBox)objGsTextBox).GsFieldName + " not allowed"); ;
                                (objGsTextBox).SelectAll();
                                boolTemp = true;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }

                    }
                    else
                    {
                        if (!boolTemp && (objGsTextBox).Tag != null && (objGsTextBox.Tag.ToString() == "intervalType" || (objGsTextBox).Tag.ToString() == "type" || (objGsTextBox).Tag.ToString() == "dataType"))
                        {
                            // Reference fields are looked up under the window Tag, a dot and the
                            // field Tag in upper case, for example the window Tag followed by
                            // .INTERVALTYPE. A null description means the value is unknown.
                            objReference = new Evtaren.G8Proxy.Server.Reference(objCommonFunctions.StringInfo(Tag.ToString()));
                            temp = objReference.GetDescription(this.Tag.ToString() + "." + ((objGsTextBox).Tag.ToString().ToUpper()), (objGsTextBox).Text.Trim(), "N", out stringStatus, out stringResult);
                            if (stringStatus == "SUCCESS")
                            {
                                if (temp == null)
                                {
                                    objCommonFunctions.ShowInformationMessage("Invalid " + ((GsTextBox)objGsTextBox).GsFieldName + " not allowed"); ;
                                    (objGsTextBox).SelectAll();
                                    boolTemp = true;
                                }
                            }
                            else
                            {
                                objCommonFunctions.ShowErrorMessage(stringResult);
                            }
                        }
                        else if (!boolTemp && objGsTextBox == txtApplicationID)
                        {

                            // The application ID must return a description from the applications
                            // proxy.
                            objApplications = new Evtaren.G8Proxy.Server.Applications(objCommonFunctions.StringInfo(Tag.ToString()));
                            temp = objApplications.GetDescription(objGsTextBox.Text.Trim(), "N", out stringStatus, out stringResult);
                            if (stringStatus == "SUCCESS")
                            {
                                if (temp == null)
                                {
                                    objCommonFunctions.ShowInformationMessage("Invalid " + ((GsTextBox)objGsTextBox).GsFieldName + " not allowed"); ;
                                    (objGsTextBox).SelectAll();
                                    boolTemp = true;
                                }
                            }
                            else
                            {
                                objCommonFunctions.ShowErrorMessage(stringResult);
                            }
                        }
                    }
                }
                return boolTemp;
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
                // Any exception rejects the value, so the caller keeps focus where it is.
                return true;
            }
        }

        private bool SaveConfirmation()
        {
            try
            {
                // Returns true when the caller must stop its action. Yes saves through
                // BtnEdit_Click and stops only if boolSave is still set, meaning the save did not
                // go through. No discards every edit in both tables with RejectChanges and lets
                // the action go on. Cancel returns focus to the grid and stops.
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
                    if (objDataTableSchedulers != null)
                    {
                        objDataTableSchedulers.RejectChanges();
                    }
                    if (objDataTableArguments != null)
                    {
                        objDataTableArguments.RejectChanges();
                    }
                    boolSave = false;
                    return false;
                }
                else if (objMessageBoxResult == MessageBoxResult.Cancel)
                {
                    objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                    return true;
                }
                return false;
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
                // An error also stops the caller's action.
                return true;
            }
        }

        #endregion Validation

        //Datatablechanges
        private void Datatable_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
            try
            {
                // Every committed change to a loaded table arrives here while the handler is
                // attached.
                SetDMLIndicator(e.Row);
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
        }
        private void SetDMLIndicator(DataRow objDataRowCurrent)
        {
            try
            {
                // The handler is detached while the indicator and flag columns are written,
                // because those writes raise RowChanged again and would re-enter this method.
                objDataRowCurrent.Table.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                if (objDataRowCurrent.RowState == DataRowState.Added)
                {
                    if (objDataRowCurrent["DML_Indicator"].ToString() == "DEFAULT" && GsControlUpdated.boolUpdate)
                    {
                        objDataRowCurrent["DML_Indicator"] = "I";
                        boolSave = true;
                    }
                    else if (objDataRowCurrent["DML_Indicator"].ToString() != "DEFAULT")
                    {
                        boolSave = true;
                    }
                    objDataRowCurrent["DML_Flag"] = true;
                }
                else if (objDataRowCurrent.RowState == DataRowState.Modified && objDataRowCurrent["DML_Indicator"].ToString() != "U")
                {
                    if (GsControlUpdated.boolUpdate)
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
                    objDataRowCurrent["DML_Flag"] = false;
                }
                objDataRowCurrent.Table.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
        }

        private void PageSettings()
        {
            try
            {
                int intTotalPageCount;
                // The page count is the total divided by the page size, rounded up, and never
                // below one: 25 records at 10 per page give 3, and 0 records give 1.
                if (intTotalRecord <= intMaxRow)
                {
                    intTotalPageCount = 1;
                }
                else
                {
                    intTotalPageCount = (intTotalRecord / intMaxRow) + (intTotalRecord % intMaxRow == 0 ? 0 : 1);
                }
                int intCurrentPage;
                // The current page is intRecordFrom divided by the page size, rounded up: a window
                // starting at 21 gives 3, shown as 3/3 with 25 records.
                if (intRecordFrom <= intMaxRow)
                {
                    intCurrentPage = 1;
                }
                else
                {
                    intCurrentPage = (intRecordFrom / intMaxRow) + (intRecordFrom % intMaxRow == 0 ? 0 : 1);
                }
                txtPageNo.Text = intCurrentPage.ToString() + "/" + intTotalPageCount.ToString();
                // First and Previous start disabled. With a single page all four buttons stay off.
                // Otherwise Next and Last are on except on the last page, and First and Previous
                // are on except on the first.
                btnFirst.IsEnabled = false;
                btnPrevious.IsEnabled = false;
                if (intTotalPageCount == 1)
                {
                    btnNext.IsEnabled = false;
                    btnLast.IsEnabled = false;
                    btnFirst.IsEnabled = false;
                    btnPrevious.IsEnabled = false;
                }
                else
                {
                    if (intCurrentPage == intTotalPageCount)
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
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
        }

        private void CommandBinding_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            try
            {
                // The bound command can run exactly when the LOV image is visible, so the keyboard
                // route follows the same rules as the LOV button.
                if (imgLOV.Visibility == Visibility.Visible)
                {
                    e.CanExecute = true;
                }
                else
                {
                    e.CanExecute = false;
                }
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
            }
        }
        #endregion UserDefinedFunctions
    }
}
