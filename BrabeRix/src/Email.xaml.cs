using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Evtaren.UserControls;
using Evtaren.G8Proxy.Server;
using System.ComponentModel;
using GSValidationManager;
using System.Configuration;
namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for Email.xaml
    /// </summary>
    public partial class Email
    {
        #region ------------ Private Declarations --------------

        /// <summary>
        /// Filter expression for the next component search. LoadComponentList puts the service
        /// filter in front of it and clears it in its finally block, so a search result applies to
        /// one load only. Later paging or sorting loads use just the service filter.
        /// </summary>
        private string stringExpression = "";
        /// <summary>
        /// Server-side sort for the component search, passed as column plus order. For example "ID"
        /// + " ASC" gives "ID ASC"; the leading space in the order strings is what separates the
        /// two parts.
        /// </summary>
        private string stringShortingColumn = "ID";
        private string stringShortingOrder = " ASC";
        /// <summary>
        /// Filter for trigger searches, built by BtnFind_Click. Paging and sorting of components
        /// and the save reset it to empty before triggers are reloaded.
        /// </summary>
        private string stringTriggerExpression = "";
        /// <summary>
        /// Trigger sort column and order, joined the same way as the component pair, e.g.
        /// "triggerID ASC".
        /// </summary>
        private string stringTriggerShortingColumn = "triggerID";
        private string stringTriggerShortingOrder = " ASC";
        /// <summary>
        /// Status text from the last server call. Each call here compares it with "SUCCESS" and
        /// shows stringResult otherwise.
        /// </summary>
        private string stringStatus = "";
        /// <summary>
        /// Inclusive, 1-based row range of the current component page. With a PageRowCount of 10
        /// the first page is rows 1 to 10 and the second 11 to 20; the paging handlers move From
        /// and To together by intMaxRow.
        /// </summary>
        private int intRecordFrom = 1;
        private int intRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
        /// <summary>
        /// Row range of the current trigger page, handled the same way as the component range and
        /// reset to the first page whenever another component page is loaded.
        /// </summary>
        private int intTriggerRecordFrom = 1;
        private int intTriggerRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
        /// <summary>
        /// Page size shared by both grids. Every page-number formula in this class divides by it.
        /// </summary>
        private int intMaxRow = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);

        /// <summary>
        /// Server proxy for components and triggers. LoadComponentList and LoadTrigger create a new
        /// one on each load from the connection info for this window's Tag, and BtnEdit_Click and
        /// ValidateValues use whichever instance was created last.
        /// </summary>
        private GSTrigger objGSTrigger;
        private CommonFunctions objCommonFunctions;
        private ValidationManager objValidationManager;
        /// <summary>
        /// Current component page. It is replaced on every LoadComponentList, and
        /// Datatable_RowChanged is moved from the old table to the new one.
        /// </summary>
        private DataTable objDataTableComponent;
        /// <summary>
        /// Trigger page of the selected component, or null before the first trigger load, which is
        /// why many methods check it for null before use.
        /// </summary>
        private DataTable objDataTableTrigger;
        /// <summary>
        /// Row being deleted, shared by DeleteComponent and DeleteTrigger.
        /// </summary>
        private DataRow objDataRow;
        /// <summary>
        /// Service ID as it stood when a trigger-form field or the service box last got focus. It
        /// is compared with the box on leaving to detect a changed service, and written back when
        /// SaveConfirmation blocks a change.
        /// </summary>
        private string stringLagTemp;
        /// <summary>
        /// Messages returned by the last server call, shown when the status is not SUCCESS.
        /// </summary>
        private string[] stringResult;
        /// <summary>
        /// boolSave is the unsaved-changes flag: SetDMLIndicator, BtnAdd_Click and DeleteTrigger
        /// set it, and a completed save or a No at the save prompt clears it. boolSearch is true
        /// while a grid holds a blank criteria row from BtnFind_Click, and most commands and
        /// validations do nothing while it is set.
        /// </summary>
        private bool boolSave = false, boolSearch = false;
        /// <summary>
        /// Total matching rows reported by the last component search, used for page counts and for
        /// the last-page range.
        /// </summary>
        private int intTotalRecord;
        /// <summary>
        /// Total matching rows from the last trigger search, used the same way for the trigger
        /// pager.
        /// </summary>
        private int intTriggerTotalRecord;
        /// <summary>
        /// Grid that New, Delete, Find, audit and the record navigators act on. It switches on grid
        /// focus, on trigger tab clicks and on focus inside the trigger form.
        /// </summary>
        private DataGrid objDataGridCurrent;
        /// <summary>
        /// Control that last got focus through TextBox_GotFocus. Validation before leaving a row,
        /// and the LOV button, both work on it.
        /// </summary>
        private FrameworkElement objFrameworkElementCurrent;
        /// <summary>
        /// Header check box of the component delmark column, cached the first time it loads;
        /// LoadDatas and CheckBox_Click keep it in step with the rows.
        /// </summary>
        private CheckBox objCheckBoxUserHeader;
        /// <summary>
        /// Header check box of the trigger delmark column, cached the same way.
        /// </summary>
        private CheckBox objCheckBoxReferenceHeader;
        /// <summary>
        /// Set after a double-click LOV on a text box that is not directly in a Grid. The next
        /// DataGrid_GotFocus then returns focus to that column instead of handling focus normally.
        /// </summary>
        private bool boolMouseDoubleTemp = false;
        /// <summary>
        /// Answer to the last save prompt shown by SaveConfirmation.
        /// </summary>
        private MessageBoxResult objMessageBoxResult;
        /// <summary>
        /// Component grid row selected before a mouse click. It is recorded in
        /// DataGrid_PreviewMouseLeftButtonDown and restored when SaveConfirmation blocks the new
        /// selection.
        /// </summary>
        private int intLastSelectedIndex;
        /// <summary>
        /// True from a grid mouse-down until the following DatagridGroup_MouseLeftButtonUp, so that
        /// handler reacts only to clicks that began in the grid.
        /// </summary>
        private bool boolMouseLefetButton = false;
        #endregion

        #region ------------ Constructor Declarations --------------
        /// <summary>
        /// Sets up the window without loading data; rows arrive in WindowSecurity_Loaded.
        /// </summary>
        public Email()
        {
            // Created before the try block so the catch below can report a failure in
            // InitializeComponent through it.
            objCommonFunctions = new CommonFunctions(this);
            try
            {
                InitializeComponent();
                objCommonFunctions.WindowHeight(this);
                // Commands start out acting on the component grid.
                objDataGridCurrent = datagridComponent;
                // Columns for both grids are added from this window's Tag, which later loads also
                // use to pick connection info. The Tag must be non-null here, since ToString is
                // called on it.
                objCommonFunctions.AddDataGridColumn(Tag.ToString(), new DataGrid[] { datagridComponent, datagridTrigger }, "id", this);
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
        }
        #endregion

        #region ---------- Window Level Events ----------

        /// <summary>
        /// WindowSecurity_Loaded event
        /// Used to load the data to the necessary fields
        /// </summary>
        private void WindowSecurity_Loaded(object sender, RoutedEventArgs e)
        {
            // The wait cursor is set before the load and reset in finally, so the arrow returns
            // even when loading fails.
            this.Cursor = Cursors.Wait;
            try
            {
                Topmost = false;
                // Loads the first component page, which in turn loads the triggers of the selected
                // component.
                LoadComponentList();
                objCommonFunctions.ShowTaskbar(this);
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// WindowSecurity_Closing event
        /// Used to validate the window closing
        /// </summary>
        private void WindowSecurity_Closing(object sender, CancelEventArgs e)
        {

            // result becomes true when the focused text box holds a value that ValidateValues
            // rejects, and that keeps the window open.
            bool result = false;
            try
            {
                // In search mode the window closes without validation or a prompt, since the grids
                // hold only criteria.
                if (!boolSearch)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        result = ValidateValues((objFrameworkElementCurrent as GsTextBox));
                    }
                    if (!result)
                    {
                        // Focus on btnSave fails while the current field refuses to give up focus.
                        // With pending changes and focus moved, the user is asked, and a true
                        // result from SaveConfirmation (Cancel, or a save that left boolSave set)
                        // keeps the window open.
                        if (btnSave.Focus() && boolSave)
                        {
                            e.Cancel = SaveConfirmation();
                        }
                        else if (!boolSave)
                        {
                            // Nothing pending, so the window may close.
                            e.Cancel = false;
                        }
                        else
                        {
                            // Changes are pending but focus could not leave the invalid field, so
                            // the window stays open.
                            e.Cancel = true;
                        }
                    }
                    else e.Cancel = true;
                }
                // Called for every close attempt, cancelled or not, and given the same event args.
                objCommonFunctions.ParentShowInTaskbar(this, e);
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
        }
        /// <summary>
        /// WindowSecurity_Closed event
        /// </summary>
        private void WindowSecurity_Closed(object sender, EventArgs e)
        {
            // do nothing
        }
        /// <summary>
        /// Window_KeyUp event
        /// Used to load the short cut helps
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            ShortCutKeys objShortCutKeys = null;
            try
            {
                Cursor = Cursors.Wait;
                // The help dialog opens only for the key held in App.objShortcutKey, and only when
                // ShowSingleWindow for "ShortCutKeys1" returns false. It is given this window's
                // CommandBindings and shown modally on top.
                if (e.Key == App.objShortcutKey && !CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                {
                    objShortCutKeys = new ShortCutKeys { _objCommandBindingCol = CommandBindings, Owner = this, Topmost = true };
                    objShortCutKeys.ShowDialog();
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                objShortCutKeys = null;
                Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Window_StateChanged event
        /// Used to change the window state due to when mouse click twice on the windows title bar
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            try
            {
                // Minimizing changes nothing, while a return to Normal, for example after a
                // title-bar double-click, is turned straight back into Maximized. The window
                // therefore stays either maximized or minimized.
                if (WindowState == WindowState.Minimized)
                {
                    if (Owner != null)
                    {
                        // Do nothing
                    }
                }
                else if (WindowState == WindowState.Normal)
                {
                    WindowState = WindowState.Maximized;
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
        }
        #endregion

        #region ---------- Command Events ----------

        /// <summary>
        /// BtnNew_Click Event
        /// Used to new record to the datatable and add a new row to the datagrid
        /// </summary>
        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // btnNew.Focus() succeeds only if the field being left passes validation, so no
                // row is added while the current one holds an invalid value. Nothing happens in
                // search mode.
                if (!boolSearch && btnNew.Focus())
                {
                    if (objDataGridCurrent == datagridComponent)
                    {
                        // New component rows get DML_Indicator "I" through the column default, so
                        // the save treats them as inserts.
                        objDataTableComponent.Columns["DML_Indicator"].DefaultValue = "I";
                        objCommonFunctions.InsertNew(objDataTableComponent, datagridComponent);
                        // The new component has no triggers yet, so the trigger rows of the
                        // previous selection are emptied.
                        if (objDataTableTrigger != null)
                        {
                            objDataTableTrigger.Clear();
                        }
                    }
                    else if ((datagridComponent.SelectedItem is DataRowView && (datagridComponent.SelectedItem as DataRowView).Row["ID"].ToString().Length > 0))
                    {
                        // A trigger can be added only under a component whose ID is filled in. The
                        // form tab (index 0) is shown and the name field focused for entry.
                        tabListTrigger.SelectedIndex = 0;
                        // LoadTrigger also reaches this branch, calling the handler with null
                        // arguments, to add a placeholder trigger for a component that has none.
                        objCommonFunctions.InsertNew(objDataTableTrigger, datagridTrigger);
                        txtTriggerName.Focus();
                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// BtnEdit_Click Event
        /// Uses to verify Empty values and to save the information in the datatable
        /// </summary>
        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            bool boolResult = true, boolReferenceResult = true, boolEmpty = false, boolEmptyReference = false;
            try
            {
                // Saving runs only outside search mode, when focus can move to btnSave (so the
                // current field has passed validation) and boolSave says something changed.
                // SaveConfirmation calls this with null arguments and reads boolSave afterwards to
                // learn whether the save went through.
                if (!boolSearch && btnSave.Focus() && boolSave)
                {
                    if (objDataTableComponent.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0)
                    {
                        boolEmpty = objCommonFunctions.EmptyVerification(datagridComponent);
                        if (objDataTableTrigger != null && objDataTableTrigger.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0)
                        {
                            // Pending triggers are checked here too, so an empty trigger field
                            // also stops the component save.
                            boolEmptyReference = objCommonFunctions.EmptyVerification(datagridTrigger, grdTriggers);
                        }
                        if (boolSave && !boolEmpty && !boolEmptyReference)
                        {
                            // Sends the whole component table. A non-SUCCESS status shows the
                            // messages and leaves boolSave set, so the success branch at the end
                            // is skipped.
                            boolResult = objGSTrigger.ComponentSave(objDataTableComponent, out stringStatus, out stringResult);
                            if (stringStatus != "SUCCESS")
                            {
                                objCommonFunctions.ShowErrorMessage(stringResult);
                            }
                        }
                    }
                    if (boolResult && !boolEmpty && !boolEmptyReference && objDataTableTrigger != null &&
                        objDataTableTrigger.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0 &&
                        datagridComponent.SelectedItem is DataRowView && datagridTrigger != null && datagridTrigger.Items.Count > 0)
                    {
                        // The trigger grid is checked again before its own save.
                        boolEmptyReference = objCommonFunctions.EmptyVerification(datagridTrigger, grdTriggers);
                        if (boolSave && !boolEmptyReference)
                        {
                            boolReferenceResult = objGSTrigger.Save((datagridComponent.SelectedItem as DataRowView).Row["ID"].ToString(), objDataTableTrigger, out stringStatus, out stringResult);
                            if (stringStatus != "SUCCESS")
                            {
                                objCommonFunctions.ShowErrorMessage(stringResult);
                            }
                        }
                    }
                    // Only a fully successful pass shows the saved message, clears both filters,
                    // reloads the current page from the server and clears boolSave. After any
                    // failure the edited rows stay in place for correction.
                    if (boolResult)
                    {
                        if (boolReferenceResult && !boolEmpty && !boolEmptyReference)
                        {
                            objCommonFunctions.ShowWindowMessage(MessageWindowTypes.SaveTransaction);
                            stringExpression = "";
                            stringTriggerExpression = "";
                            LoadComponentList();
                            boolSave = false;
                        }
                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// BtnDelete_Click event
        /// Used to delete the selected row from the datagrid
        /// </summary>
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Deletion goes to the component or trigger helper depending on which grid is
                // current; in search mode nothing happens.
                if (!boolSearch)
                {
                    if (objDataGridCurrent == datagridComponent)
                    {
                        DeleteComponent();
                    }
                    else
                    {
                        DeleteTrigger();
                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// BtnFind_Click event
        /// Used to find and display the result
        /// </summary>
        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            DataRow objDataRowSearch;
            DataTable objDataTableSearch;
            string stringMessage = "";
            try
            {
                // Find works in two clicks. The first replaces the current grid's rows with one
                // blank criteria row and sets boolSearch; the second, with boolSearch set, turns
                // that row into a filter and reloads.
                if (!boolSearch)
                {
                    // Pending edits are offered for saving first, and a true result from
                    // SaveConfirmation stops the search from starting.
                    if (btnSearch.Focus() && boolSave)
                    {
                        e.Handled = SaveConfirmation();
                    }
                    if (!e.Handled)
                    {
                        // Criteria go into the table of the current grid; for the trigger grid the
                        // list tab (index 1) is shown.
                        objDataTableSearch = (objDataGridCurrent == datagridComponent) ? objDataTableComponent : objDataTableTrigger;
                        if (objDataGridCurrent == datagridTrigger)
                        {
                            tabListTrigger.SelectedIndex = 1;
                        }
                        objDataTableSearch.Clear();

                        // The trigger table is emptied in both cases, since its rows belong to the
                        // component that is no longer shown.
                        if (objDataTableTrigger != null)
                        {
                            objDataTableTrigger.Clear();
                        }

                        objDataRowSearch = objDataTableSearch.NewRow();
                        // Audit fields are filled on the blank row before it is added. For the
                        // trigger grid delmark is blanked, and empty cells are left out of the
                        // filter built on the second click.
                        objCommonFunctions.FillAuditrialInfo(true, objDataRowSearch);
                        if (objDataGridCurrent != datagridComponent)
                        {
                            objDataRowSearch["delmark"] = "";
                        }
                        objDataTableSearch.Rows.Add(objDataRowSearch);
                        // Selects the criteria row and moves focus into the grid so the user can
                        // type criteria.
                        objDataGridCurrent.SelectedIndex = 0;
                        boolSearch = true;
                        objDataGridCurrent.UpdateLayout();
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                    }
                }
                else if (objDataGridCurrent.SelectedItem is DataRowView)
                {
                    // Second click: both filters are reset and only the criteria row of the
                    // current grid is read.
                    stringExpression = "";
                    stringTriggerExpression = "";
                    objDataRowSearch = (objDataGridCurrent.SelectedItem as DataRowView).Row;
                    // Each visible column with a non-empty cell adds one LIKE term, with the
                    // column's SortMemberPath as the field name. A value without % gets one
                    // appended, and quotes are doubled. E.g. ID = ab and Name = x%y give "ID Like
                    // 'ab%' OR Name Like 'x%y' OR ".
                    foreach (DataGridColumn objDataColumn in objDataGridCurrent.Columns)
                    {
                        if (objDataRowSearch[objDataColumn.SortMemberPath].ToString().Trim().Length > 0)
                        {
                            if (!objDataRowSearch[objDataColumn.SortMemberPath].ToString().Trim().Contains("%"))
                            {
                                objDataRowSearch[objDataColumn.SortMemberPath] = objDataRowSearch[objDataColumn.SortMemberPath] + "%";
                            }
                            // Terms are joined with OR, so a row matches when any filled column
                            // matches.
                            stringMessage += objDataColumn.SortMemberPath + " Like '" + objDataRowSearch[objDataColumn.SortMemberPath].ToString().Replace("'", "''") + "' OR ";
                        }
                    }

                    if (stringMessage.Length > 0)
                    {
                        // Removing the last three characters drops the final "OR ", leaving "ID
                        // Like 'ab%' OR Name Like 'x%y' " for the example above.
                        stringMessage = stringMessage.Remove(stringMessage.Length - 3);
                    }

                    // Component search restarts at page one, and LoadComponentList adds the
                    // service filter to it. Typing into the criteria row can set boolSave through
                    // the row-change handler, so both flags are cleared after the reload.
                    if (objDataGridCurrent == datagridComponent)
                    {
                        stringExpression = stringMessage;
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        LoadComponentList();
                        boolSave = boolSearch = false;
                    }
                    else
                    {
                        // Trigger search restarts at the first trigger page for the selected
                        // component, and both flags are cleared the same way.
                        stringTriggerExpression = stringMessage;
                        intTriggerRecordFrom = 1;
                        intTriggerRecordTo = intMaxRow;
                        LoadTrigger();
                        boolSave = boolSearch = false;
                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Appends the entry box of one of three pairs (attachment, To, Cc) to the selected trigger
        /// row, chosen by which button raised the event. An empty entry, no selected trigger, or an
        /// entry already found anywhere in the existing text leaves the row unchanged.
        /// </summary>
        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataRow objDataRow;
                if ((sender == btnAdd) && txtAttachement.Text.Trim().Length > 0 &&
                    !txtAttachements.Text.Contains(txtAttachement.Text.Trim()) &&
                    datagridTrigger.SelectedItem is DataRowView)
                {
                    objDataRow = (datagridTrigger.SelectedItem as DataRowView).Row;
                    if (txtAttachements.Text.Trim().Length > 0)
                    {
                        // Attachments are joined with commas: existing "A" plus entry "B" becomes
                        // "A,B".
                        objDataRow["attachement"] = txtAttachements.Text + "," + txtAttachement.Text.Trim();
                    }
                    else
                    {
                        objDataRow["attachement"] = txtAttachement.Text.Trim();
                    }
                    // Rows loaded from the server with an empty indicator become "U". Rows already
                    // flagged, and newly added rows, keep their indicator; boolSave is set in
                    // every case.
                    if (objDataRow["DML_Indicator"].ToString().Trim().Length == 0 &&
                        objDataRow.RowState != DataRowState.Added)
                    {
                        objDataRow["DML_Indicator"] = "U";
                    }
                    // The entry box is cleared for the next value.
                    txtAttachement.Text = "";
                    boolSave = true;
                }
                else if ((sender == btnAddTo) && txtToRef.Text.Trim().Length > 0 &&
                    !txtTo.Text.Contains(txtToRef.Text.Trim()) &&
                    datagridTrigger.SelectedItem is DataRowView)
                {
                    objDataRow = (datagridTrigger.SelectedItem as DataRowView).Row;
                    if (txtTo.Text.Trim().Length > 0)
                    {
                        // To addresses are joined with semicolons: existing "A" plus entry "B"
                        // becomes "A;B".
                        objDataRow["to"] = txtTo.Text + ";" + txtToRef.Text.Trim();
                    }
                    else
                    {
                        objDataRow["to"] = txtToRef.Text.Trim();
                    }
                    if (objDataRow["DML_Indicator"].ToString().Trim().Length == 0 &&
                        objDataRow.RowState != DataRowState.Added)
                    {
                        objDataRow["DML_Indicator"] = "U";
                    }
                    txtToRef.Text = "";
                    boolSave = true;
                }
                else if ((sender == btnAddCc) && txtCCRef.Text.Trim().Length > 0 &&
                    !txtCc.Text.Contains(txtCCRef.Text.Trim()) &&
                    datagridTrigger.SelectedItem is DataRowView)
                {
                    objDataRow = (datagridTrigger.SelectedItem as DataRowView).Row;
                    if (txtCc.Text.Trim().Length > 0)
                    {
                        // Cc addresses are joined the same way as To, with semicolons.
                        objDataRow["cc"] = txtCc.Text + ";" + txtCCRef.Text.Trim();
                    }
                    else
                    {
                        objDataRow["cc"] = txtCCRef.Text.Trim();
                    }
                    if (objDataRow["DML_Indicator"].ToString().Trim().Length == 0 &&
                        objDataRow.RowState != DataRowState.Added)
                    {
                        objDataRow["DML_Indicator"] = "U";
                    }
                    txtCCRef.Text = "";
                    boolSave = true;
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
        }
        private void BtnLOV_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the list of values for the last focused control. The true flag tells
                // ListReferenceLOV the request came from the button, which changes how focus
                // returns to a grid cell.
                if (objFrameworkElementCurrent != null)
                {
                    ListReferenceLOV(objFrameworkElementCurrent, true);
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
        }
        /// <summary>
        /// Serves both pagers: btnNext pages components, and any other sender pages triggers.
        /// </summary>
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Focusing btnNext first makes the field being left pass validation; with pending
                // edits, SaveConfirmation can stop the move.
                if (btnNext.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    if (sender == btnNext)
                    {
                        // The page moves forward only when intTotalRecord plus one page exceeds
                        // intRecordTo. E.g. with 25 records, pages of 10 and range 1–10, 35 > 10,
                        // so the range becomes 11–20.
                        if (intTotalRecord + intMaxRow > intRecordTo)
                        {
                            intRecordFrom = intRecordFrom + intMaxRow;
                            intRecordTo = intRecordTo + intMaxRow;
                            LoadComponentList();
                            // Another component page means another selected component, so the
                            // trigger filter and range reset to the first page before its triggers
                            // load.
                            stringTriggerExpression = "";
                            intTriggerRecordFrom = 1;
                            intTriggerRecordTo = intMaxRow;
                            LoadTrigger();
                        }
                    }
                    else
                    {
                        // Same forward step for the trigger range, using the trigger total.
                        if (intTriggerTotalRecord + intMaxRow > intTriggerRecordTo)
                        {
                            intTriggerRecordFrom = intTriggerRecordFrom + intMaxRow;
                            intTriggerRecordTo = intTriggerRecordTo + intMaxRow;
                            LoadTrigger();
                        }
                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Serves both pagers: btnPrevious pages components, and any other sender pages triggers.
        /// </summary>
        private void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (btnPrevious.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    if (sender == btnPrevious)
                    {
                        // Moving back is allowed only past the first page; e.g. range 21–30 with
                        // page size 10 becomes 11–20.
                        if (intRecordFrom > 1)
                        {
                            intRecordFrom = intRecordFrom - intMaxRow;
                            intRecordTo = intRecordTo - intMaxRow;
                            LoadComponentList();
                            stringTriggerExpression = "";
                            intTriggerRecordFrom = 1;
                            intTriggerRecordTo = intMaxRow;
                            LoadTrigger();
                        }
                    }
                    else
                    {
                        // Same backward step for the trigger range.
                        if (intTriggerRecordFrom > 1)
                        {
                            intTriggerRecordFrom = intTriggerRecordFrom - intMaxRow;
                            intTriggerRecordTo = intTriggerRecordTo - intMaxRow;
                            LoadTrigger();
                        }
                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Serves both pagers: btnFirst resets the component range to 1..intMaxRow, and any other
        /// sender resets only the trigger range.
        /// </summary>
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
                    if (sender == btnFirst)
                    {
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        LoadComponentList();
                        stringTriggerExpression = "";
                        intTriggerRecordFrom = 1;
                        intTriggerRecordTo = intMaxRow;
                        LoadTrigger();
                    }
                    else
                    {
                        intTriggerRecordFrom = 1;
                        intTriggerRecordTo = intMaxRow;
                        LoadTrigger();
                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Serves both pagers: btnLast jumps components to the page holding the last record, and
        /// any other sender does the same for triggers.
        /// </summary>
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
                    if (sender == btnLast)
                    {
                        // When the total divides evenly the last page is full. E.g. 30 records at
                        // 10 per page give 21–30; 25 records give 21 as the start and 30 as the
                        // end, since 25 / 10 = 2 full pages.
                        if ((intTotalRecord % intMaxRow) == 0)
                        {
                            intRecordFrom = ((intTotalRecord / intMaxRow) * intMaxRow) - (intMaxRow - 1);
                            intRecordTo = ((intTotalRecord / intMaxRow) * intMaxRow);
                        }
                        else
                        {
                            intRecordFrom = ((intTotalRecord / intMaxRow) * intMaxRow) + 1;
                            intRecordTo = (((intTotalRecord / intMaxRow) + 1) * intMaxRow);
                        }
                        LoadComponentList();
                        stringTriggerExpression = "";
                        intTriggerRecordFrom = 1;
                        intTriggerRecordTo = intMaxRow;
                        LoadTrigger();
                    }
                    else
                    {
                        // Same last-page arithmetic on the trigger total.
                        if ((intTriggerTotalRecord % intMaxRow) == 0)
                        {
                            intTriggerRecordFrom = ((intTriggerTotalRecord / intMaxRow) * intMaxRow) - (intMaxRow - 1);
                            intTriggerRecordTo = ((intTriggerTotalRecord / intMaxRow) * intMaxRow);
                        }
                        else
                        {
                            intTriggerRecordFrom = ((intTriggerTotalRecord / intMaxRow) * intMaxRow) + 1;
                            intTriggerRecordTo = (((intTriggerTotalRecord / intMaxRow) + 1) * intMaxRow);
                        }
                        LoadTrigger();
                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// BtnClose_Click event
        /// Used to close the window with prompting
        /// </summary>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Close raises WindowSecurity_Closing, which does the validation and the save
                // prompt.
                Close();
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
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
                // Shows the audit details of the selected row of the current grid as a modal,
                // topmost dialog. It opens only when ShowSingleWindow for "ShortCutKeys1" returns
                // false and a row is selected.
                if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1") && objDataGridCurrent.SelectedItem is DataRowView)
                {
                    Audit objAudit = new Audit { _objDataRowView = objDataGridCurrent.SelectedItem as DataRowView, Owner = this, Topmost = true };
                    objAudit.ShowDialog();
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region ---------------- Navigator Events ----------------
        /// <summary>
        /// BtnNextRecord_Click Event
        /// Uses to move down to the next record in the grid
        /// </summary>
        private void BtnNextRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Focusing btnHome first makes the current field pass validation; if it refuses to
                // lose focus, the move is skipped.
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Moves only when a row is selected and it is not the last; at the last
                        // row a message is shown, and with no selection nothing happens. The
                        // focused column is kept in the new row.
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
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// BtnPreviousRecord_Click Event
        /// Uses to move up to the previous record in the grid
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
                        // Moves only when a row is selected and it is not the first. At the first
                        // row a message is shown instead.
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
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// BtnFirstRecord_Click Event
        /// Uses to move to the first record in the grid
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
                        // Jumps to row 0 unless it is already selected, in which case a message is
                        // shown. With no selection (index -1) it also jumps to row 0.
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
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// BtnLastRecord_Click Event
        /// Uses to move to the last record in the grid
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
                        // Jumps to the last row unless it is already selected, in which case a
                        // message is shown.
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
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        #endregion

        #region ------------ Trigger Related Events ------------

        private void Grid_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any focus inside the trigger form makes the trigger grid the target of toolbar
                // commands.
                objDataGridCurrent = datagridTrigger;
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region ------------ DataGrid Events ------------

        #region ------------ Header Events ------------
        /// <summary>
        /// DataGrid_GotFocus event
        /// Used to set the DataGrid in focus
        /// </summary>
        private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // After a double-click LOV inside a grid cell, the next grid focus is redirected
                // to the column named by the current text box's Tag, and the event is marked
                // handled. The flag is cleared here, so this happens once.
                if (boolMouseDoubleTemp)
                {
                    boolMouseDoubleTemp = false;
                    objCommonFunctions.DataGridControlFocus(objDataGridCurrent, (objFrameworkElementCurrent as GsTextBox).Tag.ToString());
                    e.Handled = true;
                }
                else
                {
                    // Otherwise the focused grid becomes current, a clicked cell enters edit mode,
                    // and the text of the current text box is selected.
                    objDataGridCurrent = sender as DataGrid;
                    if (e.OriginalSource is DataGridCell)
                    { (sender as DataGrid).BeginEdit(); }
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        (objFrameworkElementCurrent as GsTextBox).SelectAll();
                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// DataGrid_CellEditEnding event
        /// Used to save and validate the inline edited or entered data is there any modification occured in the data
        /// </summary>
        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // Commits the selected row's edit and, when the row really changed and the static
            // GsControlUpdated.boolUpdate flag was set, marks the row's DML indicator. The event
            // args are never read, which lets CheckBoxHeader_Click call it with null.
            DataRow objDataRowUpdated;
            try
            {
                if ((sender as DataGrid).SelectedItem != null &&
                    (sender as DataGrid).SelectedItem is DataRowView)
                {
                    bool boolUpdateTemp = GsControlUpdated.boolUpdate;
                    objDataRowUpdated = ((DataRowView)(sender as DataGrid).SelectedItem).Row;
                    objDataRowUpdated.EndEdit();
                    // Unchanged rows are left alone, so leaving a cell without edits never flags
                    // the row.
                    if (objDataRowUpdated.RowState != DataRowState.Unchanged)
                    {
                        if (boolUpdateTemp)
                        {
                            GsControlUpdated.boolUpdate = true;
                            SetDMLIndicator(objDataRowUpdated);
                            objDataGridCurrent.UpdateLayout();
                        }
                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {

                objDataRowUpdated = null;
            }
        }
        /// <summary>
        /// DataGrid_Sorting event
        /// Used to sort the data in the data grid
        /// </summary>
        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Pending edits are offered for saving first; a true result from SaveConfirmation
                // cancels the sort.
                if (btnSave.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // Sorting is done by the server. The grid's own sort is cleared and the event
                    // marked handled, then the page is reloaded with the new sort string.
                    objDataGridCurrent.Items.SortDescriptions.Clear();
                    e.Handled = true;
                    if (sender == datagridComponent)
                    {

                        // Clicking the current sort column flips between " ASC" and " DESC" and
                        // keeps the page. A different column sorts ascending from page one.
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
                            LoadComponentList();
                        }
                        else
                        {
                            stringShortingColumn = e.Column.SortMemberPath.ToString();
                            stringShortingOrder = " ASC";
                            intRecordFrom = 1;
                            intRecordTo = intMaxRow;
                            LoadComponentList();
                        }
                        // A component sort can change which component is selected, so triggers
                        // reload from their first page with no filter.
                        stringTriggerExpression = "";
                        intTriggerRecordFrom = 1;
                        intTriggerRecordTo = intMaxRow;
                        LoadTrigger();
                    }
                    else
                    {
                        // Trigger sorting follows the same rules on the trigger sort fields and
                        // range.
                        if (e.Column.SortMemberPath == stringTriggerShortingColumn)
                        {
                            if (stringTriggerShortingOrder == " ASC")
                            {
                                stringTriggerShortingOrder = " DESC";
                            }
                            else
                            {
                                stringTriggerShortingOrder = " ASC";
                            }
                            LoadTrigger();
                        }
                        else
                        {
                            stringTriggerShortingColumn = e.Column.SortMemberPath.ToString();
                            stringTriggerShortingOrder = " ASC";
                            intTriggerRecordFrom = 1;
                            intTriggerRecordTo = intMaxRow;
                            LoadTrigger();
                        }
                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion
        #region ------------ Body Events ------------

        /// <summary>
        /// DataGrid_PreviewMouseLeftButtonDown event
        /// Used to validate the current control before another record is selected
        /// </summary>
        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Set before anything else so the matching mouse-up handler knows this click began in
            // the grid.
            boolMouseLefetButton = true;
            GsTextBox objGsTextBox = null;
            try
            {
                // Clicks inside a text box's own text area (TextBoxView) pass through without
                // validation, so editing within a cell is not interrupted. Any other click first
                // validates the last focused control.
                if (objFrameworkElementCurrent != null && e.OriginalSource.GetType().FullName != "System.Windows.Controls.TextBoxView")
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        objGsTextBox = objFrameworkElementCurrent as GsTextBox;
                    }
                    objValidationManager = new ValidationManager();
                    // A failed format check returns focus to the control and swallows the click,
                    // so the selection cannot change.
                    if (!objValidationManager.Validator(objFrameworkElementCurrent))
                    {
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }
                    if (!e.Handled && objGsTextBox != null)
                    {
                        // Then comes the server lookup in ValidateValues; true means the value was
                        // rejected and the click is swallowed.
                        e.Handled = ValidateValues(objGsTextBox);
                    }
                    if (!e.Handled)
                    {
                        if (e.Source == datagridComponent)
                        {
                            // Remembers the component row before the click changes it, so
                            // DatagridGroup_MouseLeftButtonUp can restore it if the save prompt
                            // blocks.
                            intLastSelectedIndex = datagridComponent.SelectedIndex;
                        }
                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {

                objGsTextBox = null;
            }
        }
        /// <summary>
        /// DataGrid_PreviewKeyDown event
        /// Uses to restrict the Down and Up key which are used to move up and down to the record
        /// Records are moved if and only if the current control is valid
        /// </summary>
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Up and Down are handled here rather than by the grid. The selection moves one
                // row only after the current field validates, and the focused column is kept.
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
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
        }
        /// <summary>
        /// DataGrid_KeyUp event
        /// Used to reload the triggers of the selected component in the grid
        /// </summary>
        private void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // After the arrow keys move the selection, the text of the current box is selected
                // again, and for the component grid the triggers of the new component load with
                // the trigger filter cleared.
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        (objFrameworkElementCurrent as GsTextBox).SelectAll();
                    }
                    if (objDataGridCurrent == datagridComponent)
                    {
                        stringTriggerExpression = "";
                        LoadTrigger();
                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
        }
        #endregion
        #endregion

        #region ------------ Grag and drop events ------------
        private void DatagridGroup_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Reacts only to a click that started in the grid and not on a column header.
                if (!(e.OriginalSource is System.Windows.Controls.Primitives.DataGridColumnHeader) && boolMouseLefetButton)
                {
                    // Only pending trigger changes prompt here, since those triggers belong to the
                    // component being left.
                    if (boolSave && objDataTableTrigger != null &&
                        objDataTableTrigger.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0)
                    {
                        e.Handled = SaveConfirmation();
                    }
                    // If the prompt allows it, triggers load for the clicked component; if it
                    // blocks, the previous selection from intLastSelectedIndex is restored.
                    if (!e.Handled)
                    {
                        stringTriggerExpression = "";
                        LoadTrigger();
                    }
                    else
                    {
                        (sender as DataGrid).SelectedIndex = intLastSelectedIndex;
                        objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                // Cleared on every mouse-up so a later mouse-up without a grid mouse-down is
                // ignored.
                boolMouseLefetButton = false;
            }
        }
        #endregion

        #region ------------ TextBox Events ------------

        /// <summary>
        /// TextBox_GotFocus event
        /// Used to set the entry level control and select the content of the control
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // For text boxes without a database lookup (GsDBConnection false), the trimmed
                // text goes into the static CommonFunctions.stringID and the text is selected.
                if (sender is GsTextBox && !((GsTextBox)sender).GsDBConnection)
                {
                    CommonFunctions.stringID = ((GsTextBox)sender).Text.Trim();
                    ((GsTextBox)sender).SelectAll();
                }
                // The focused control becomes the one validated before row changes and filled by
                // the LOV.
                objFrameworkElementCurrent = (FrameworkElement)sender;
                // The trigger form fields, the service box and any grid text box tagged ID get the
                // LOV button and image.
                if (sender == txtTriggerName || sender == txtTriggerAction ||
                    sender == txtToRef || sender == txtCCRef || sender == txtAttachement || sender == txtServiceID)
                {
                    // Records the service ID whenever one of these fields gets focus, so leaving
                    // the service box can tell whether it changed.
                    if (txtServiceID.Text.Trim().Length > 0)
                    {
                        stringLagTemp = txtServiceID.Text.Trim();
                    }
                    btnLOV.IsEnabled = true;
                    imgLOV.Visibility = Visibility.Visible;
                }
                else if (sender is GsTextBox && ((sender as GsTextBox).Tag.ToString() == "ID"))
                {
                    btnLOV.IsEnabled = true;
                    imgLOV.Visibility = Visibility.Visible;
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// TextBox_PreviewLostKeyboardFocus event
        /// Used to set the focus to the valid control else do not allow to go to the next control 
        /// </summary>
        private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                objValidationManager = new ValidationManager();
                // A failed format check selects the text and marks the event handled, which keeps
                // focus in the box. That is what makes the Focus() calls on buttons elsewhere in
                // this class fail while a field is invalid.
                if (!objValidationManager.Validator((GsTextBox)e.OldFocus))
                {
                    ((GsTextBox)e.OldFocus).SelectAll();
                    e.Handled = true;
                }
                if (!e.Handled)
                {
                    // The server lookup in ValidateValues is skipped only when focus goes to
                    // btnDelete while the selected row is new (Added), so an unsaved row holding a
                    // bad value can still be deleted.
                    if (!(e.NewFocus is Button) || ((e.NewFocus as Button) != btnDelete) ||
                       !(objDataGridCurrent.SelectedItem is DataRowView) ||
                       (objDataGridCurrent.SelectedItem as DataRowView).Row.RowState != DataRowState.Added)
                    {
                        e.Handled = ValidateValues(sender as GsTextBox);
                    }
                }
                // Moving to the LOV button keeps it enabled; any other move hides it for these
                // fields.
                if (!(e.NewFocus is Button) || (e.NewFocus as Button) != btnLOV)
                {
                    if (sender == txtTriggerName || sender == txtTriggerAction ||
                        sender == txtToRef || sender == txtCCRef || sender == txtAttachement || sender == txtServiceID)
                    {
                        btnLOV.IsEnabled = false;
                        imgLOV.Visibility = Visibility.Collapsed;
                        if (sender == txtServiceID)
                        {
                            if (!(e.NewFocus is Button) || (e.NewFocus as Button) != btnLOV)
                            {
                                // Leaving the service box with a value other than the remembered
                                // one reloads components from page one, filtered by the new
                                // service.
                                if (stringLagTemp != txtServiceID.Text.Trim())
                                {
                                    intRecordFrom = 1;
                                    intRecordTo = intMaxRow;
                                    stringExpression = "";
                                    LoadComponentList();
                                }
                            }
                        }
                        if (sender == txtServiceID)
                        {
                            // An emptied service box also loses its description and the remembered
                            // value.
                            if (txtServiceID.Text.Trim().Length == 0)
                            {
                                txtServiceID.GsDescription = "";
                                stringLagTemp = "";
                            }
                        }
                    }
                    else if (sender is GsTextBox && ((sender as GsTextBox).Tag.ToString() == "ID"))
                    {
                        // For a component ID cell on a new (I) or placeholder (DEFAULT) component
                        // row, an empty trigger grid gets a first blank trigger row, unless search
                        // mode is on.
                        btnLOV.IsEnabled = false;
                        imgLOV.Visibility = Visibility.Collapsed;
                        if ((sender as GsTextBox).Text.ToString().Length > 0)
                        {
                            if ((datagridComponent.SelectedItem as DataRowView).Row["DML_INDICATOR"].ToString() == "I" || (datagridComponent.SelectedItem as DataRowView).Row["DML_INDICATOR"].ToString() == "DEFAULT")
                            {
                                if (objDataTableTrigger != null && datagridTrigger.Items.Count == 0 && !boolSearch)
                                {
                                    objCommonFunctions.InsertNew(objDataTableTrigger, datagridTrigger);
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// TxtPageNo_KeyDown event
        /// Used to display the requested page information
        /// </summary>
        private void TxtPageNo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Enter jumps to a typed page. Valid pages run from 1 to total / page size + 1;
                // e.g. 25 rows at 10 per page accept 1 to 3, and page 3 gives rows 21 to 30.
                if (e.Key == Key.Return)
                {
                    int intTemp;
                    if (sender == txtPageNo)
                    {
                        if (Int32.TryParse(txtPageNo.Text.Trim(), out intTemp))
                        {
                            if (intTemp >= 1 && intTemp <= ((intTotalRecord / intMaxRow) + 1))
                            {
                                intRecordFrom = ((intTemp - 1) * intMaxRow) + 1;
                                intRecordTo = intRecordFrom + (intMaxRow - 1);
                                LoadComponentList();

                                stringTriggerExpression = "";
                                intTriggerRecordFrom = 1;
                                intTriggerRecordTo = intMaxRow;
                                LoadTrigger();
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
                    else
                    {
                        // Same jump for the trigger pager, read from txtPageNo1 and checked
                        // against the trigger total.
                        if (Int32.TryParse(txtPageNo1.Text.Trim(), out intTemp))
                        {
                            if (intTemp >= 1 && intTemp <= ((intTriggerTotalRecord / intMaxRow) + 1))
                            {
                                intTriggerRecordFrom = ((intTemp - 1) * intMaxRow) + 1;
                                intTriggerRecordTo = intTriggerRecordFrom + (intMaxRow - 1);
                                LoadTrigger();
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
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// TextBox_MouseDoubleClick event
        /// Used to display the LOV for the GsTextBox
        /// </summary>
        private void TextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Opens the list of values for the double-clicked box.
                ListReferenceLOV(sender, false);
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                // Runs whether or not the LOV opened. For a box not directly inside a Grid, the
                // flag makes the next DataGrid_GotFocus return focus to its column.
                if (!((sender as FrameworkElement).Parent is Grid))
                {
                    boolMouseDoubleTemp = true;
                }
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region ------------ TextBox Surrogate events ------------
        /// <summary>
        /// txtServiceID_TextChanged event
        /// Used to retrieve back the value to the txtServiceID if the save confirmation message results with a cancel button click
        /// </summary>
        private void TxtServiceID_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Changing the service with unsaved edits asks first.
                if (boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                // When SaveConfirmation blocks, the remembered value is written back with this
                // handler detached, so the restore does not prompt again.
                if (e.Handled)
                {
                    txtServiceID.TextChanged -= new TextChangedEventHandler(TxtServiceID_TextChanged);
                    txtServiceID.Text = stringLagTemp;
                    txtServiceID.TextChanged += new TextChangedEventHandler(TxtServiceID_TextChanged);
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
        }
        /// <summary>
        /// txtServiceID_MouseDoubleClick event
        /// Used to display LOV for the service id
        /// </summary>
        private void TxtServiceID_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // A true result from the save prompt stops the LOV from opening.
                if (boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    ListReferenceLOV(sender, false);
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region ------------ CheckBox Events ------------
        /// <summary>
        /// CheckBoxHeader_Click Event
        /// Used to select all the delmarks against the records
        /// </summary>
        private void CheckBoxHeader_Click(object sender, RoutedEventArgs e)
        {
            DataGridColumnHeader objDataGridColumnHeader;
            CheckBox objCheckBox;
            DataTable objDataTable;
            try
            {
                this.Cursor = Cursors.Wait;
                // Commits any pending cell edit of the current grid before the rows are changed.
                if (objDataGridCurrent != null)
                {
                    DataGrid_CellEditEnding(objDataGridCurrent, null);
                }
                objCheckBox = sender as CheckBox;
                // The column comes from the header holding the clicked box, and its SortMemberPath
                // is the row field to set.
                objDataGridColumnHeader = objCommonFunctions.FindVisualParent<DataGridColumnHeader>(sender as UIElement);
                if (objDataGridColumnHeader != null)
                {
                    string stringColumnName = objDataGridColumnHeader.Column.SortMemberPath;
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        // Every row of the table behind the selected row is set to Y or N to match
                        // the header; with no selected row nothing changes.
                        objDataTable = (objDataGridCurrent.SelectedItem as DataRowView).Row.Table;
                        foreach (DataRow dr in objDataTable.Rows)
                        {
                            // boolUpdate is raised before each row write, so the row-change
                            // handler flags each changed row for saving.
                            GsControlUpdated.boolUpdate = true;
                            if (objCheckBox.IsChecked == true)
                            {
                                dr[stringColumnName] = "Y";
                            }
                            else
                            {
                                dr[stringColumnName] = "N";
                            }
                        }
                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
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
        /// HeaderCheckBox_Loaded Event
        /// Used to check the entry level delmark, if the delmark is checked for all records, then to set the header checkbox check
        /// </summary>
        private void HeaderCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The first load caches the header box. It starts checked only when the component
                // table has rows and all have delmark Y, e.g. 3 rows all Y, and unchecked for an
                // empty table.
                if (objCheckBoxUserHeader == null)
                {
                    objCheckBoxUserHeader = sender as CheckBox;
                    if (objDataTableComponent != null && objDataTableComponent.Rows.Count > 0 &&
                        objDataTableComponent.Rows.Count == objDataTableComponent.Select("delmark = 'Y'").Length)
                    {
                        objCheckBoxUserHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxUserHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
        }
        private void HeaderCheckBox1_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same as the component header, for the trigger table's delmark column.
                if (objCheckBoxReferenceHeader == null)
                {
                    objCheckBoxReferenceHeader = sender as CheckBox;
                    if (objDataTableTrigger != null && objDataTableTrigger.Rows.Count > 0 &&
                        objDataTableTrigger.Rows.Count == objDataTableTrigger.Select("delmark = 'Y'").Length)
                    {
                        objCheckBoxReferenceHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxReferenceHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
        }
        /// <summary>
        /// CheckBox_Click Event
        /// Used to show the checkbox checked image in the header and to set the DML indicator for the updated record.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                btnSave.Focus();
                (sender as CheckBox).Focus();
                int intSelectedCount;
                // Keeps the header box in step. Checking a row checks the header only when every
                // row then has delmark Y, e.g. 4 of 4; unchecking any row clears it. A selected
                // row in the current grid is needed.
                if (objDataGridCurrent == datagridComponent)
                {
                    intSelectedCount = ((datagridComponent.SelectedItem as DataRowView).Row.Table.Select("delmark = 'Y'")).Length;
                    if ((sender as CheckBox).IsChecked == true && objCheckBoxUserHeader != null)
                    {
                        if (intSelectedCount == ((datagridComponent.SelectedItem as DataRowView).Row.Table.Rows.Count))
                        {
                            objCheckBoxUserHeader.IsChecked = true;
                        }
                    }
                    else if (objCheckBoxUserHeader != null)
                    {
                        objCheckBoxUserHeader.IsChecked = false;
                    }
                }
                else
                {
                    intSelectedCount = ((datagridTrigger.SelectedItem as DataRowView).Row.Table.Select("delmark = 'Y'")).Length;
                    if ((sender as CheckBox).IsChecked == true && objCheckBoxReferenceHeader != null)
                    {
                        if (intSelectedCount == ((datagridTrigger.SelectedItem as DataRowView).Row.Table.Rows.Count))
                        {
                            objCheckBoxReferenceHeader.IsChecked = true;
                        }
                    }
                    else if (objCheckBoxReferenceHeader != null)
                    {
                        objCheckBoxReferenceHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        private void CheckBox1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Marks a modified trigger row that is not yet U as an update, sets boolSave and
                // refreshes its audit fields.
                if (datagridTrigger.SelectedItem is DataRowView && (datagridTrigger.SelectedItem as DataRowView).Row.RowState == DataRowState.Modified && (datagridTrigger.SelectedItem as DataRowView).Row["DML_Indicator"].ToString() != "U")
                {
                    boolSave = true;
                    (datagridTrigger.SelectedItem as DataRowView).Row["DML_Indicator"] = "U";
                    objCommonFunctions.FillAuditrialInfo(false, (datagridTrigger.SelectedItem as DataRowView).Row);
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
        }
        #endregion

        #region ------------ TabControl Events
        private void TabitemTrigger_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Clicking the trigger tab item itself, not its content, makes the trigger grid
                // current.
                if (e.Source is TabItem)
                {
                    objDataGridCurrent = datagridTrigger;
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region ------------ User Defined Methods ------------
        /// <summary>
        /// LoadComponentList Method
        /// Used to load the components to the datagrid
        /// </summary>
        private void LoadComponentList()
        {
            string stringTemp = "";
            try
            {
                // A fresh proxy is made for each load, with connection info looked up by this
                // window's Tag.
                objGSTrigger = new GSTrigger(objCommonFunctions.StringInfo(Tag.ToString()));
                if (objDataTableComponent != null)
                {
                    // The row-change handler is detached from the old table, and the selected ID
                    // is noted so LoadDatas can be asked to select the same component on the new
                    // page.
                    objDataTableComponent.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                    if (datagridComponent.SelectedItem is DataRowView)
                    {
                        stringTemp = (datagridComponent.SelectedItem as DataRowView).Row["ID"].ToString();
                    }
                    objDataTableComponent = null;
                }

                // The service filter wraps the search filter: service S1 and filter "ID Like 'a%'
                // " give "service = 'S1' AND (ID Like 'a%' )". With no search filter only the
                // service term is used; with no service the filter is passed unchanged.
                if (stringExpression.Length > 0)
                {
                    if (txtServiceID.Text.Trim().Length > 0)
                    {
                        stringExpression = "service = '" + txtServiceID.Text.Trim().Replace("'", "''") + "' AND (" + stringExpression + ")";
                    }
                }
                else if (txtServiceID.Text.Trim().Length > 0)
                {
                    stringExpression = "service = '" + txtServiceID.Text.Trim().Replace("'", "''") + "'";
                }

                // Returns one page (intRecordFrom to intRecordTo) in the given sort, and the total
                // match count used for paging.
                objDataTableComponent = objGSTrigger.ComponentSearch(stringExpression, stringShortingColumn + stringShortingOrder,
                    intRecordFrom, intRecordTo, out intTotalRecord, out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    objCommonFunctions.LoadDatas(datagridComponent, objDataTableComponent, objCheckBoxUserHeader, "ID", stringTemp);
                    // The handler is attached only after LoadDatas binds the rows, so loading does
                    // not flag rows as changed.
                    objDataTableComponent.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
                    // Focus is not pulled into the grid while the user is working in the service
                    // box.
                    if (objFrameworkElementCurrent != txtServiceID)
                    {
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                    }
                    PageSettings();
                    // Triggers follow the component selection that LoadDatas made.
                    LoadTrigger();
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                    // On failure the grid is unbound, leaving it empty.
                    datagridComponent.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                // Always clears the shared update flag and the one-shot filter, even after an
                // error.
                GsControlUpdated.boolUpdate = false;
                stringExpression = "";
            }
        }
        /// <summary>
        /// LoadTrigger Method
        /// Used to load the triggers to the datagrid
        /// </summary>
        private void LoadTrigger()
        {
            string stringTemp = "";
            string stringKey1 = "";
            try
            {
                // Triggers are loaded only for a selected component with an ID; otherwise the grid
                // and form are unbound.
                if (datagridComponent.SelectedItem is DataRowView && (datagridComponent.SelectedItem as DataRowView).Row["ID"].ToString().Length > 0)
                {
                    // A component already on the server is searched; a newly added one cannot have
                    // saved triggers yet.
                    if ((datagridComponent.SelectedItem as DataRowView).Row.RowState != DataRowState.Added)
                    {
                        objGSTrigger = new GSTrigger(objCommonFunctions.StringInfo(Tag.ToString()));
                        if (objDataTableTrigger != null)
                        {
                            objDataTableTrigger.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                            // The selected trigger ID is noted so LoadDatas can try to select it
                            // again.
                            if (datagridTrigger.SelectedItem is DataRowView)
                            {
                                stringTemp = (datagridTrigger.SelectedItem as DataRowView).Row["triggerID"].ToString();
                            }
                            objDataTableTrigger = null;
                        }
                        stringKey1 = (datagridComponent.SelectedItem as DataRowView).Row["ID"].ToString();
                        // Searches triggers of the component ID with the trigger filter, sort and
                        // range, and returns the total for the trigger pager.
                        objDataTableTrigger = objGSTrigger.Search(stringKey1, stringTriggerExpression, stringTriggerShortingColumn + stringTriggerShortingOrder,
                            intTriggerRecordFrom, intTriggerRecordTo, out intTriggerTotalRecord, out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            objCommonFunctions.LoadDatas(datagridTrigger, objDataTableTrigger, objCheckBoxReferenceHeader, "triggerID", stringTemp);
                            grdTriggers.DataContext = System.Windows.Data.CollectionViewSource.GetDefaultView(objDataTableTrigger);
                            objDataTableTrigger.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
                            objCommonFunctions.DataGridControlRetriveFocus(datagridTrigger, objFrameworkElementCurrent);
                            ReferencePageSettings();
                            // A component with no triggers gets one placeholder row. With the
                            // handler detached and the trigger grid made current, BtnNew_Click
                            // inserts it, and it is marked DEFAULT with DML_Flag true.
                            if (objDataTableTrigger.Rows.Count == 0)
                            {
                                objDataTableTrigger.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                                bool boolTemp = boolSave;
                                objDataGridCurrent = datagridTrigger;
                                BtnNew_Click(null, null);
                                objDataTableTrigger.Rows[0]["DML_INDICATOR"] = "DEFAULT";
                                objDataTableTrigger.Rows[0]["DML_Flag"] = true;
                                boolSave = boolTemp;
                                objDataTableTrigger.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
                                // Commands return to the component grid after the placeholder is
                                // added.
                                objDataGridCurrent = datagridComponent;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                            datagridTrigger.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                            grdTriggers.DataContext = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                        }
                    }
                    else
                    {
                        if (objDataTableTrigger != null)
                        {
                            // For a new component an empty copy of the trigger table's structure
                            // is bound, so the previous component's triggers are no longer shown.
                            objDataTableTrigger = objDataTableTrigger.Clone();
                            objCommonFunctions.LoadDatas(datagridTrigger, objDataTableTrigger, objCheckBoxReferenceHeader, "triggerID", stringTemp);
                            grdTriggers.DataContext = System.Windows.Data.CollectionViewSource.GetDefaultView(objDataTableTrigger);
                            objCommonFunctions.DataGridControlRetriveFocus(datagridTrigger, objFrameworkElementCurrent);
                        }
                    }
                }
                else
                {
                    datagridTrigger.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                    grdTriggers.DataContext = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {
                // Clears the shared update flag after every trigger load.
                GsControlUpdated.boolUpdate = false;
            }
        }
        /// <summary>
        /// DeleteComponent Method
        /// Used to remove a newly added component from the component datatable when it has no triggers
        /// </summary>
        private void DeleteComponent()
        {
            try
            {
                // Only components never saved (Added) are removed here, and only while the trigger
                // grid is empty; otherwise a child-records message names the ID. Loaded components
                // are left unchanged.
                objDataRow = ((DataRowView)datagridComponent.SelectedItem).Row;
                if (objDataRow.RowState == System.Data.DataRowState.Added)
                {
                    if (datagridTrigger.Items.Count == 0)
                    {
                        objDataTableComponent.Rows.Remove(objDataRow);
                        if (objDataTableComponent.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                        {
                            boolSave = false;
                        }
                    }
                    else
                    {
                        objCommonFunctions.ShowWindowMessage("ID", objDataRow["ID"].ToString(), MessageWindowTypes.child);
                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
        }
        /// <summary>
        /// DeleteTrigger Method
        /// Used to delete a trigger from the trigger datatable, if the trigger is not a new trigger, then set the delmark
        /// </summary>
        private void DeleteTrigger()
        {
            try
            {
                objDataRow = ((DataRowView)datagridTrigger.SelectedItem).Row;
                if (objDataRow.RowState == System.Data.DataRowState.Added)
                {
                    objDataTableTrigger.Rows.Remove(objDataRow);
                    if (objDataTableTrigger.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0 && objDataTableComponent.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    // Saved triggers are kept and marked delmark Y. With boolUpdate raised,
                    // SetDMLIndicator flags the row U so the save sends the mark.
                    objDataRow["delmark"] = "Y";
                    GsControlUpdated.boolUpdate = true;
                    SetDMLIndicator(objDataRow);
                    boolSave = true;
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
        }
        /// <summary>
        /// ListReferenceLOV Method
        /// Used to display the reference lov if the textbox is not readonly
        /// </summary>
        private void ListReferenceLOV(object sender, bool boolButton)
        {
            bool boolOpen = false;
            ListOfValues objListOfValues = null;
            try
            {
                this.Cursor = Cursors.Wait;
                // Protected fields (GsProductedField) get no list, and the list opens only when
                // ShowSingleWindow for "wndHelpWindow" returns false.
                if (!((sender as GsTextBox).GsProductedField))
                {
                    boolOpen = CommonFunctions.ShowSingleWindow("wndHelpWindow");
                    if (!boolOpen)
                    {
                        objListOfValues = new ListOfValues { Owner = this };
                        // Source per field: the service box lists services, the attachment box
                        // lists components of the REPORTING service, and an ID cell lists
                        // components of the service in txtServiceID, with quotes doubled.
                        if (sender == txtServiceID)
                        {
                            objListOfValues._stringID = "serviceId";
                            objListOfValues._stringName = "description";
                            (sender as GsTextBox).GsFieldSource = "Services";
                        }
                        else if (sender == txtAttachement)
                        {
                            objListOfValues._stringID = "componentId";
                            objListOfValues._stringName = "title";
                            objListOfValues._stringParentExpression = "serviceId = 'REPORTING'";
                            (sender as GsTextBox).GsFieldSource = "Components";
                        }
                        else if ((sender as GsTextBox).Tag != null && (sender as GsTextBox).Tag.ToString() == "ID")
                        {
                            objListOfValues._stringID = "componentId";
                            objListOfValues._stringName = "title";
                            objListOfValues._stringParentExpression = "serviceId = '" + txtServiceID.Text.Trim().Replace("'", "''") + "'";
                            (sender as GsTextBox).GsFieldSource = "Components";
                        }
                        else
                        {
                            // Any other box lists references keyed by refId.
                            objListOfValues._stringID = "refId";
                            objListOfValues._stringName = "description";
                        }
                        // The dialog is given the text box, and after it closes the box's text is
                        // read as the chosen value.
                        objListOfValues._objGsTextBox = (sender) as GsTextBox;
                        objListOfValues.ShowDialog();
                        // A box placed directly in a Grid is a form field: a changed service
                        // reloads components from page one, the LOV button is hidden and focus
                        // moves to the next field.
                        if ((sender as GsTextBox).Parent is Grid)
                        {

                            if (sender == txtServiceID && stringLagTemp != txtServiceID.Text.Trim())
                            {
                                intRecordFrom = 1;
                                intRecordTo = intMaxRow;
                                stringExpression = "";
                                LoadComponentList();
                            }
                            btnLOV.IsEnabled = false;
                            imgLOV.Visibility = Visibility.Hidden;
                            ((sender as GsTextBox)).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                        }
                        else if (objDataGridCurrent.SelectedItem is DataRowView)
                        {
                            // For a grid cell the chosen text is written into the selected row's
                            // column named by the box's Tag, and focus returns to that column.
                            if (boolButton)
                            {
                                btnLOV.IsEnabled = false;
                                imgLOV.Visibility = Visibility.Hidden;
                                (objDataGridCurrent.SelectedItem as DataRowView).Row[(sender as GsTextBox).Tag.ToString()] = (sender as GsTextBox).Text.Trim();
                                objCommonFunctions.DataGridControlFocus(objDataGridCurrent, (sender as GsTextBox).Tag.ToString());
                            }
                            else
                            {
                                (objDataGridCurrent.SelectedItem as DataRowView).Row[(sender as GsTextBox).Tag.ToString()] = (sender as GsTextBox).Text.Trim();
                                // When opened by double-click, DataGrid_GotFocus is detached
                                // during the refocus so it does not run for this focus change.
                                objDataGridCurrent.GotFocus -= new RoutedEventHandler(DataGrid_GotFocus);
                                objCommonFunctions.DataGridControlFocus(objDataGridCurrent, (objFrameworkElementCurrent as GsTextBox).Tag.ToString());
                                objDataGridCurrent.GotFocus += new RoutedEventHandler(DataGrid_GotFocus);
                                btnLOV.IsEnabled = false;
                                imgLOV.Visibility = Visibility.Hidden;
                            }
                        }
                        // The chosen value is also kept in the static CommonFunctions.stringID.
                        CommonFunctions.stringID = (sender as GsTextBox).Text.Trim();
                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {

                objListOfValues = null;
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region ------------ Methods ------------

        /// <summary>
        /// ValidatePreviewKeyDown method
        /// Used to validate the GsTextBox when a PreviewKeyDown event occurs
        /// </summary>
        private void ValidatePreviewKeyDown(KeyEventArgs e)
        {
            GsTextBox objGsTextBox = null;
            try
            {
                // Same two-step check as a mouse click on a grid: the format check from
                // ValidationManager, then the server lookup. Either failure marks the key handled
                // so the row does not change.
                if (objFrameworkElementCurrent != null)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        objGsTextBox = objFrameworkElementCurrent as GsTextBox;
                    }
                    objValidationManager = new ValidationManager();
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
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
            finally
            {

                objGsTextBox = null;
            }
        }
        /// <summary>
        /// ValidateValues Method
        /// Used to validate the valid record or existing record
        /// </summary>
        private bool ValidateValues(GsTextBox objGsTextBox)
        {
            Reference objReference;
            bool boolResult = false;
            ServerComponents objsourcereference;
            SystemServices objsystemservice;
            try
            {
                // Returns true when the value must be rejected. Lookups run only outside search
                // mode, for a non-empty box with GsDBConnection set and a selected row in the
                // current grid; anything else passes.
                if (!boolSearch && objGsTextBox.Text.Trim().Length > 0 && objGsTextBox.GsDBConnection && objDataGridCurrent.SelectedItem is DataRowView)
                {
                    string stringName;
                    // A component ID typed into a new (I) row is a duplicate when
                    // GetComponentDescription finds a name for it or
                    // CommonFunctions.GetDescription returns true for the row.
                    if (!boolResult && objGsTextBox.Tag != null && objGsTextBox.Tag.ToString() == "ID" && (objDataGridCurrent.SelectedItem as DataRowView).Row["DML_Indicator"].ToString() == "I")
                    {
                        stringName = objGSTrigger.GetComponentDescription(objGsTextBox.Text.Trim(), out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (objCommonFunctions.GetDescription((objDataGridCurrent.SelectedItem as DataRowView).Row, new string[] { "ID" }, new string[] { objGsTextBox.Text.Trim() })
                                || stringName != null)
                            {
                                objCommonFunctions.ShowInformationMessage("Duplicate " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                boolResult = true;
                            }
                            else
                            {
                                // Not a duplicate: the ID must exist as a server component
                                // (ServerComponents lookup with "N"), and its description fills
                                // the row's Name column.
                                objsourcereference = new ServerComponents(objCommonFunctions.StringInfo(Tag.ToString()));
                                stringName = objsourcereference.GetDescription(objGsTextBox.Text.Trim(), "N", out stringStatus, out stringResult);
                                if (stringStatus == "SUCCESS")
                                {
                                    if (stringName == null)
                                    {
                                        objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                        objGsTextBox.SelectAll();
                                        boolResult = true;
                                    }
                                    else
                                    {
                                        (objDataGridCurrent.SelectedItem as DataRowView).Row["Name"] = stringName;
                                    }
                                }
                                else
                                {
                                    // A failed lookup only shows the error; the value is not
                                    // rejected.
                                    objCommonFunctions.ShowErrorMessage(stringResult);
                                }
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                    else if (!boolResult && objGsTextBox.Tag != null && objGsTextBox.Tag.ToString() == "triggerID" && (objDataGridCurrent.SelectedItem as DataRowView).Row["DML_Indicator"].ToString() == "I" && datagridComponent.SelectedItem is DataRowView)
                    {
                        // A trigger ID on a new trigger row is checked for duplicates within the
                        // selected component in the same way; there is no existence check.
                        stringName = objGSTrigger.GetDescription((datagridComponent.SelectedItem as DataRowView).Row["ID"].ToString(), objGsTextBox.Text.Trim(), "", out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (objCommonFunctions.GetDescription((objDataGridCurrent.SelectedItem as DataRowView).Row, new string[] { "triggerID" }, new string[] { objGsTextBox.Text.Trim() })
                                || stringName != null)
                            {
                                objCommonFunctions.ShowInformationMessage("Duplicate " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                boolResult = true;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                    else if (!boolResult && objGsTextBox == txtServiceID)
                    {
                        // The service box must name an existing system service.
                        objsystemservice = new SystemServices(objCommonFunctions.StringInfo(Tag.ToString()));
                        stringName = objsystemservice.GetDescription(objGsTextBox.Text.Trim(), "N", out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (stringName == null)
                            {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                boolResult = true;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                    else if (!boolResult && objGsTextBox == txtAttachement)
                    {
                        // An attachment must name an existing server component.
                        objsourcereference = new ServerComponents(objCommonFunctions.StringInfo(Tag.ToString()));
                        stringName = objsourcereference.GetDescription(objGsTextBox.Text.Trim(), "N", out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (stringName == null)
                            {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                boolResult = true;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                    else if (!boolResult && objGsTextBox.Tag != null)
                    {
                        // Trigger name and action must be known references, looked up under Tag +
                        // "." + the field tag upper-cased, e.g. Tag X gives "X.TRIGGERNAME".
                        if (objGsTextBox.Tag.ToString() == "triggerName" || objGsTextBox.Tag.ToString() == "triggerAction")
                        {
                            objReference = new Reference(objCommonFunctions.StringInfo(Tag.ToString()));
                            stringName = objReference.GetDescription(Tag + "." + objGsTextBox.Tag.ToString().ToUpper(), objGsTextBox.Text.Trim(), "N", out stringStatus, out stringResult);
                            if (stringStatus == "SUCCESS")
                            {
                                if (stringName == null)
                                {
                                    objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                    objGsTextBox.SelectAll();
                                    boolResult = true;
                                }
                            }
                            else
                            {
                                objCommonFunctions.ShowErrorMessage(stringResult);
                            }
                        }
                    }
                }
                return boolResult;
            }
            catch (Exception exc1)
            {
                // An exception counts as a rejection, which keeps focus in the field.
                objCommonFunctions.ShowException(exc1);
                return true;
            }
        }
        /// <summary>
        /// SaveConfirmation Method
        /// Used to save the changes made in the form before moving to next record
        /// </summary>
        private bool SaveConfirmation()
        {
            try
            {
                // Returns true when the caller must stop what it was about to do.
                objMessageBoxResult = CommonFunctions.ShowConfirmMessage();
                if (objMessageBoxResult == MessageBoxResult.Yes)
                {
                    // Yes saves through BtnEdit_Click. If boolSave is still set afterwards the
                    // save did not finish, so the caller is stopped.
                    BtnEdit_Click(null, null);
                    if (boolSave)
                    {
                        return true;
                    }
                }
                else if (objMessageBoxResult == MessageBoxResult.No)
                {
                    // No discards all edits in both tables, removing added rows and restoring
                    // changed ones, and lets the caller go on.
                    objDataTableComponent.RejectChanges();
                    if (objDataTableTrigger != null)
                    {
                        objDataTableTrigger.RejectChanges();
                    }
                    boolSave = false;
                    return false;
                }
                else if (objMessageBoxResult == MessageBoxResult.Cancel)
                {
                    // Cancel returns focus to the current grid and stops the caller.
                    objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                    return true;
                }
                // A completed Yes, or any other answer, lets the caller continue.
                return false;
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
                // Errors stop the caller.
                return true;
            }
        }
        /// <summary>
        /// Datatable_RowChanged Method
        /// Used to trigger the RowChanged event for the Datatable
        /// </summary>
        private void Datatable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                // While attached, every row change in either table goes through SetDMLIndicator.
                SetDMLIndicator(e.Row);
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
        }
        /// <summary>
        /// SetDMLIndicator Method
        /// Used for setting the DML Indicator in the specified data row
        /// </summary>
        private void SetDMLIndicator(DataRow objDataRowCurrent)
        {
            try
            {
                // The handler is detached while this method writes to the row, because those
                // writes raise RowChanged again and would re-enter here; it is attached again at
                // the end.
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
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
        }
        /// <summary>
        /// PageSettings Method
        /// Used to change the settings of the page
        /// </summary>
        private void PageSettings()
        {
            try
            {
                int intTotalPage;
                int intCurrentPage;
                // The page count rounds up: 25 rows at 10 per page give 2 + 1 = 3 pages, 30 rows
                // give exactly 3, and up to 10 rows are one page.
                if (intTotalRecord <= intMaxRow)
                {
                    intTotalPage = 1;
                }
                else
                {
                    intTotalPage = (intTotalRecord / intMaxRow) + (intTotalRecord % intMaxRow == 0 ? 0 : 1);
                }
                // The current page comes from the first row of the range, also rounded up: from 21
                // gives 21 / 10 = 2, plus 1 for the remainder, so page 3 and the text "3/3".
                if (intRecordFrom <= intMaxRow)
                {
                    intCurrentPage = 1;
                }
                else
                {
                    intCurrentPage = (intRecordFrom / intMaxRow) + (intRecordFrom % intMaxRow == 0 ? 0 : 1);
                }

                txtPageNo.Text = intCurrentPage.ToString() + "/" + intTotalPage.ToString();
                // First and Previous start disabled, and the branches below enable only the
                // buttons that lead somewhere.
                btnFirst.IsEnabled = false;
                btnPrevious.IsEnabled = false;
                // One page: all four buttons disabled. Otherwise Next and Last are enabled except
                // on the last page, and First and Previous except on the first.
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
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
        }
        /// <summary>
        /// Same page count and button logic as PageSettings, applied to the trigger total, the
        /// trigger range, txtPageNo1 and the buttons ending in 1.
        /// </summary>
        private void ReferencePageSettings()
        {
            try
            {
                int intTotalPage;
                int intCurrentPage;
                if (intTriggerTotalRecord <= intMaxRow)
                {
                    intTotalPage = 1;
                }
                else
                {
                    intTotalPage = (intTriggerTotalRecord / intMaxRow) + (intTriggerTotalRecord % intMaxRow == 0 ? 0 : 1);
                }
                if (intTriggerRecordFrom <= intMaxRow)
                {
                    intCurrentPage = 1;
                }
                else
                {
                    intCurrentPage = (intTriggerRecordFrom / intMaxRow) + (intTriggerRecordFrom % intMaxRow == 0 ? 0 : 1);
                }

                txtPageNo1.Text = intCurrentPage.ToString() + "/" + intTotalPage.ToString();
                btnFirst1.IsEnabled = false;
                btnPrevious1.IsEnabled = false;
                if (intTotalPage == 1)
                {
                    btnNext1.IsEnabled = false;
                    btnLast1.IsEnabled = false;
                    btnFirst1.IsEnabled = false;
                    btnPrevious1.IsEnabled = false;
                }
                else
                {
                    if (intCurrentPage == intTotalPage)
                    {
                        btnNext1.IsEnabled = false;
                        btnLast1.IsEnabled = false;
                    }
                    else
                    {
                        btnNext1.IsEnabled = true;
                        btnLast1.IsEnabled = true;
                    }
                    if (intCurrentPage == 1)
                    {
                        btnFirst1.IsEnabled = false;
                        btnPrevious1.IsEnabled = false;
                    }
                    else
                    {
                        btnFirst1.IsEnabled = true;
                        btnPrevious1.IsEnabled = true;
                    }
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
        }
        /// <summary>
        /// CommandBinding_CanExecute Method.
        /// Used to restrict the short cut key execution when the lov button is disabled
        /// </summary>
        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                // Commands bound to this handler run only while the LOV image is visible, which
                // TextBox_GotFocus arranges for fields that have a list of values.
                if (imgLOV.Visibility == Visibility.Visible)
                {
                    e.CanExecute = true;
                }
                else
                {
                    e.CanExecute = false;
                }
            }
            catch (Exception exc1)
            {
                objCommonFunctions.ShowException(exc1);
            }
        }
        #endregion
    }
}
