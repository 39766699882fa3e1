/*
 * Maintains the business units of one organization. On load it shows the organization's id and
 * name and fetches one page of business-unit rows from a server proxy into a DataTable. That table
 * is bound both to the list grid and to the detail form. Edits raise RowChanged, and
 * SetDMLIndicator turns them into insert or update markers and sets boolSave, the shared dirty
 * flag that save, paging, sorting, search and close consult through SaveConfirmation. Search mode
 * (boolSearch) replaces the page with one blank query row whose filled cells become a LIKE filter
 * on the next Find. Any change to filter, sort or page window must be followed by LoadBusUnit so
 * the grid, descriptions and PageSettings stay in step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Data;
using Evtaren.G8Proxy;
using Evtaren.G8Proxy.Server;
using Evtaren.ExceptionManager;
using Evtaren.UserControls;
using System.ComponentModel;
using GSValidationManager;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for BusinessUnits.xaml
    /// </summary>
    public partial class BusinessUnits : Window
    {
        #region Declarations

        /// <summary>
        /// Server proxy for business units. LoadBusUnit creates a new one on each call, and save
        /// and the duplicate-ID check reuse it, so both depend on LoadBusUnit having run first.
        /// </summary>
        Evtaren.G8Proxy.Server.BusinessUnit objBusinessUnit;
        CommonFunctions objCommonFunctions;
        ValidationManager objValidationManager;
        /// <summary>
        /// objDataTableBusOrg holds the organization row read at load. objDataTableBusUnit is the
        /// current page of business units and is replaced on every reload.
        /// </summary>
        DataTable objDataTableBusOrg, objDataTableBusUnit;
        /// <summary>
        /// Row taken from the grid selection by Find in search mode and by DeleteBusinessUnit.
        /// </summary>
        DataRow objDataRow;
        /// <summary>
        /// Filter passed to Search, where empty means no filter. In search mode Find builds it from
        /// LIKE clauses joined by OR, and a successful save clears it again.
        /// </summary>
        string stringExpression = "";
        /// <summary>
        /// Sort column and direction are concatenated when passed to Search, which is why the
        /// direction keeps its leading space: "bu_id" + " ASC" gives "bu_id ASC".
        /// </summary>
        string stringShortingColumn = "bu_id";
        string stringShortingOrder = " ASC";
        /// <summary>
        /// Message and status returned by each proxy call. Both are overwritten on every call, and
        /// stringResult is shown through ShowErrorMessage whenever the status isn't "SUCCESS".
        /// </summary>
        string[] stringResult;
        string stringStatus = "";
        /// <summary>
        /// boolSave is true while the page holds unsaved inserts, updates or delete marks.
        /// boolSearch is true while the grid holds the blank query row used by Find.
        /// </summary>
        bool boolSave, boolSearch;
        /// <summary>
        /// Paging window, 1-based and inclusive. The initial upper bound and the page size both
        /// come from the PageRowCount app setting. For example, with a setting of 20 the first page
        /// covers records 1 to 20.
        /// </summary>
        int intRecordFrom = 1;
        int intRecordTo = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);
        int intMaxRow = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);
        /// <summary>
        /// Total number of matching records. Search returns it through an out parameter, and the
        /// paging buttons, page-number box and PageSettings all read it.
        /// </summary>
        int intTotalRecord;
        string stringLagTemp;
        /// <summary>
        /// Grid used by record navigation, Find, audit and validation. The constructor sets it to
        /// datagridUnits.
        /// </summary>
        DataGrid objDataGridCurrent;
        /// <summary>
        /// Last input control that took focus. It is the target of the LOV button and of validation
        /// before leaving a row, and it gets focus back after a reload.
        /// </summary>
        FrameworkElement objFrameworkElementCurrent;
        /// <summary>
        /// Header checkbox of the delete-mark column. It is captured the first time it loads and
        /// kept in step with the row checkboxes.
        /// </summary>
        CheckBox objCheckBoxUserHeader;
        MessageBoxResult objMessageBoxResult;

        #endregion Declarations
        /// <summary>
        /// To initialize objects
        /// </summary>
        public BusinessUnits()
        {
            // Created before the try block because the catch uses it to show any exception raised
            // while the window is being built.
            objCommonFunctions = new CommonFunctions(this);
            try
            {
                InitializeComponent();
                objCommonFunctions.WindowHeight(this);
                // Column setup and every proxy below are keyed by the window's Tag. Tag must be
                // set before construction finishes, or ToString throws and the exception is shown
                // instead.
                objDataGridCurrent = datagridUnits;
                objCommonFunctions.AddDataGridColumn(Tag.ToString(), new DataGrid[] { datagridUnits }, "bu_id", this);
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
        }
        //-------------------------------------------------
        //Event Declarartion and Implementation for Startup
        //-------------------------------------------------
        #region Window Loading
        /// <summary>
        /// To load fudandatal values
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowSecurity_Loaded(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                // The window does not stay above other windows, so the dialogs it opens with
                // Topmost set can appear over it.
                Topmost = false; ;

                // Reads the organization with flag "N" and shows only the first row's id and name,
                // so a successful call is expected to return at least one row.
                objDataTableBusOrg = new Evtaren.G8Proxy.Server.BusinessOrganization(objCommonFunctions.ServiceSettings(Tag.ToString())).Search("N",out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    txtOrgID.Text = objDataTableBusOrg.Rows[0]["bo_id"].ToString();
                    txtOrgName.Text = objDataTableBusOrg.Rows[0]["bo_name"].ToString();
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                }
                // The first page of business units is loaded even when the organization lookup
                // failed.
                LoadBusUnit();
                txtBUName.Focus();
                // Marks the name box as current so that LOV and validation have a target before
                // the user clicks anything.
                objFrameworkElementCurrent = txtBUName;
                objCommonFunctions.ShowTaskbar(this);
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }
        #endregion Window Loading

        //-------------------------------------------
        //Event Declarartion and Implementation Exit
        //-------------------------------------------
        #region Window Closing
        /// <summary>
        /// To Close window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowSecurity_Closing(object sender, CancelEventArgs e)
        {
            // Set to true when validating the last focused box fails, in which case the close is
            // cancelled so the user can correct the value.
            bool boolIsSave = false;
            try
            {
                // While the query row of search mode is shown, the window closes without
                // validation or save prompts.
                if (!boolSearch)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        boolIsSave = ValidateValues(objFrameworkElementCurrent as GsTextBox);
                    }
                    if (!boolIsSave)
                    {
                        // Moving focus to Save raises the current control's lost-focus validation,
                        // and a failed validation keeps focus and makes Focus return false. If
                        // focus moved and there are pending changes, SaveConfirmation decides
                        // whether to cancel. If nothing is pending, the close proceeds. If focus
                        // could not move, the close is cancelled.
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
                // Runs for every close attempt, cancelled or not, and receives the event args with
                // the Cancel value chosen above.
                objCommonFunctions.ParentShowInTaskbar(this, e);
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
        }

        /// <summary>
        /// To Close window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowSecurity_Closed(object sender, EventArgs e)
        {
        }
        #endregion Window Closing

        #region Command

        // Event called for the key press event
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            ShortCutKeys window;
            try
            {
                Cursor = Cursors.Wait;
                // The shortcut key stored in App opens a dialog listing this window's command
                // bindings. It is skipped when ShowSingleWindow reports a window by that name.
                if (e.Key == App.objShortcutKey)
                {
                    if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                    {
                        window = new ShortCutKeys();
                        // The dialog reads this window's CommandBindings collection, so it lists
                        // the commands registered on this window.
                        window._objCommandBindingCol = CommandBindings;
                        window.Owner = this;
                        window.Topmost = true;
                        window.ShowDialog();
                    }

                }
            }
            catch (Exception ex){
                objCommonFunctions.ShowException(ex);}
            finally
            {
                window = null;
                Cursor = Cursors.Arrow;
            }
        }
        private void Window_StateChanged(object sender, EventArgs e)
        {
            try
            {
                // A restore to Normal is turned straight back into Maximized, so the window is
                // only ever maximized or minimized.
                if (WindowState == WindowState.Normal)
                {
                    WindowState = WindowState.Maximized;
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
        }

        /// <summary>
        /// To insert a new record
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            Evtaren.G8Proxy.Server.LicenseManager objLicenseManager;
            DataTable objDataTable;
            int intNumberOfBO = 1;
            bool boolLiceValid = false;
            try
            {
                // Focus on New must succeed first, so the current field's lost-focus validation
                // has to pass before a row is added.
                if (!boolSearch && btnNew.Focus())
                {
                    objLicenseManager = new Evtaren.G8Proxy.Server.LicenseManager(objCommonFunctions.ServiceSettings(Tag.ToString()));
                    // Two license calls are made in turn: a validity check, then a search for the
                    // license row. A non-"SUCCESS" status from either shows the server message and
                    // adds nothing.
                    bool isValid = objLicenseManager.IsValidLicenseKey(out stringStatus, out stringResult);
                    if (stringStatus == "SUCCESS")
                    {
                        if (isValid)
                        {
                            objDataTable = objLicenseManager.Search("N", out stringStatus, out stringResult);
                            if (stringStatus == "SUCCESS")
                            {

                                // License type "Y" imposes a limit. numberOfBO is compared with
                                // the rows in the loaded page table, not with intTotalRecord. For
                                // example, with a limit of 5 and 5 rows loaded, the message is
                                // shown and no row is added.
                                if (objDataTable.Rows[0]["type"].ToString() == "Y")
                                {
                                    intNumberOfBO = Convert.ToInt32(objDataTable.Rows[0]["numberOfBO"].ToString());
                                    if (objDataTableBusUnit.Rows.Count >= intNumberOfBO)
                                    {
                                        boolLiceValid = true;
                                        MessageBox.Show("Number of Organization exits the license limit.", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                                    }
                                }

                                // boolLiceValid is true only when the limit blocked the insert.
                                if (!boolLiceValid)
                                {
                                    // The new row is edited on the detail tab, and the lookup
                                    // descriptions are cleared so none from the previously
                                    // selected row remain.
                                    tabBU.SelectedIndex = 0;
                                    txtCurrency.GsDescription = txtCountry.GsDescription = "";

                                    // InsertNew adds the blank row to the table and grid. Focus
                                    // then goes to the ID box so the duplicate check in
                                    // ValidateValues runs on leaving it.
                                    objCommonFunctions.InsertNew(objDataTableBusUnit, datagridUnits);
                                    txtBUID.Focus();
                                }
                            }
                            else
                            {
                                objCommonFunctions.ShowErrorMessage(stringResult);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Invalid license.", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                    else
                    {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                    }
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }
        /// <summary>
        /// To Save the data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            bool boolStatus = true;
            bool boolReturn = false;
            int intTabIndex;
            try
            {
                // Save runs only outside search mode, after the current field's lost-focus
                // validation lets focus reach Save, and only with pending changes.
                // SaveConfirmation reaches this method with null arguments, which are not read.
                if (!boolSearch && btnSave.Focus() && boolSave)
                {
                    intTabIndex = tabBU.SelectedIndex;
                    tabBU.SelectedIndex = 0;
                    // EmptyVerification checks the detail form, which is why the detail tab is
                    // selected first. A true result means a required value is missing, and the
                    // detail tab then stays selected.
                    boolReturn = objCommonFunctions.EmptyVerification(datagridUnits, grdDetails);

                    if (boolSave && !boolReturn)
                    {
                        // The whole page table is sent to Save. If the status is "SUCCESS" but the
                        // result is false, boolSave stays true and the changes stay pending.
                        boolStatus = objBusinessUnit.Save(objDataTableBusUnit, out stringStatus, out stringResult);

                        if (stringStatus == "SUCCESS")
                        {
                            if (boolStatus)
                            {
                                objCommonFunctions.ShowWindowMessage(MessageWindowTypes.SaveTransaction);
                                // The filter is dropped after a save, so the reload shows all
                                // business units within the current page window and sort.
                                stringExpression = "";
                                LoadBusUnit();
                                boolSave = false;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }

                    // The previous tab comes back only when verification passed. When a value was
                    // missing, the detail tab stays selected so the user can fill it in.
                    if (!boolReturn)
                    {
                        tabBU.SelectedIndex = intTabIndex;
                    }
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }

        /// <summary>
        /// To Delete the data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                if (!boolSearch)
                {
                    // After the delete mark or removal, the country and currency descriptions are
                    // refreshed for the row that is now selected.
                    DeleteBusinessUnit();
                    GetNames();
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }
        /// <summary>
        /// To find the data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                if (!boolSearch)
                {
                    // Leaving the current page state with unsaved changes goes through
                    // SaveConfirmation, and a true result stops the search.
                    if (btnSearch.Focus() && boolSave)
                    {
                        e.Handled = SaveConfirmation();
                    }
                    if (!e.Handled)
                    {
                        // Find works in steps. From the detail tab the first press only switches
                        // to the list tab. On the list tab it replaces the page with one blank
                        // query row and enters search mode. The next press, in search mode, runs
                        // the query.
                        if (tabBU.SelectedIndex == 0)
                        {
                            tabBU.SelectedIndex = 1;
                        }
                        else
                        {
                            DataRow objDataRow;
                            // Clear drops every row of the page, which is why pending changes are
                            // confirmed above. The query row gets audit info and an empty delmark
                            // so it can be shown like a data row.
                            objDataTableBusUnit.Clear();
                            objDataRow = objDataTableBusUnit.NewRow();
                            objCommonFunctions.FillAuditrialInfo(true, objDataRow);
                            objDataRow["delmark"] = "";

                            objDataTableBusUnit.Rows.Add(objDataRow);
                            objDataGridCurrent.SelectedIndex = 0;
                            boolSearch = true;
                            datagridUnits.UpdateLayout();
                            objCommonFunctions.DataGridControlRetriveFocus(datagridUnits, null);
                        }
                    }
                }
                else
                {
                    // Nothing happens in search mode until the query row is selected.
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        stringExpression = "";

                        objDataRow = (objDataGridCurrent.SelectedItem as DataRowView).Row;
                        foreach (DataGridColumn dataGridColumn in objDataGridCurrent.Columns)
                        {
                            // Each non-blank cell becomes a clause, with % appended when the user
                            // typed none and single quotes doubled. For example, "A1" in bu_id
                            // gives "bu_id Like 'A1%' OR ". The trailing "OR " is removed after
                            // the loop. If every cell is blank the expression stays empty and all
                            // records are loaded.
                            if (objDataRow[dataGridColumn.SortMemberPath].ToString().Trim().Length > 0)
                            {
                                if (!objDataRow[dataGridColumn.SortMemberPath].ToString().Trim().Contains("%"))
                                {
                                    // Writing the % back into the query row raises RowChanged, and
                                    // SetDMLIndicator then sets boolSave because the row is in
                                    // Added state. The reset at the end of this branch undoes
                                    // that.
                                    objDataRow[dataGridColumn.SortMemberPath] = objDataRow[dataGridColumn.SortMemberPath] + "%";
                                }
                                stringExpression += dataGridColumn.SortMemberPath + " Like '" + objDataRow[dataGridColumn.SortMemberPath].ToString().Replace("'", "''") + "' OR ";
                            }
                        }
                        if (stringExpression.Length > 0)
                        {
                            stringExpression = stringExpression.Remove(stringExpression.Length - 3);
                        }
                        // A new filter starts again at the first page.
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        LoadBusUnit();
                        // Leaves search mode and clears the dirty flag set while the query row was
                        // being edited.
                        boolSave = boolSearch = false;
                    }
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }
        /// <summary>
        /// To show the List Of Values(LOV)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnLOV_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The LOV opens for whichever control last had focus. ListReferenceLOV treats it
                // as a GsTextBox.
                if (objFrameworkElementCurrent != null)
                {
                    ListReferenceLOV(objFrameworkElementCurrent);
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
        }
        /// <summary>
        /// For next page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                // With unsaved changes, SaveConfirmation decides whether to go on when focus
                // reached Next. When focus could not move because the current field failed
                // validation, paging is blocked.
                if (btnNext.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                else if (boolSave)
                {
                    e.Handled = true;
                }
                // Moves the window forward by one page size, for example from 1–20 to 21–40.
                // PageSettings disables Next on the last page.
                if (!e.Handled && intTotalRecord + intMaxRow > intRecordTo)
                {
                    intRecordFrom = intRecordFrom + intMaxRow;
                    intRecordTo = intRecordTo + intMaxRow;
                    LoadBusUnit();
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }
        /// <summary>
        /// For previous page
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
                // The window moves back one page only when it does not already start at record 1,
                // for example from 21–40 to 1–20.
                if (!e.Handled && intRecordFrom > 1)
                {
                    intRecordFrom = intRecordFrom - intMaxRow;
                    intRecordTo = intRecordTo - intMaxRow;
                    LoadBusUnit();
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }
        /// <summary>
        /// For first page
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
                    intRecordFrom = 1;
                    intRecordTo = intMaxRow;
                    LoadBusUnit();
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }
        /// <summary>
        /// For last page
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
                    // When the total divides evenly into pages, the last page is full. For
                    // example, 40 records with a page size of 20 give 21–40. Otherwise the last
                    // page is partial: 45 records give 41–60, and the server returns records 41 to
                    // 45.
                    if (intTotalRecord % intMaxRow == 0)
                    {
                        intRecordFrom = ((intTotalRecord / intMaxRow) * intMaxRow) - (intMaxRow - 1);
                        intRecordTo = (intTotalRecord / intMaxRow) * intMaxRow;
                    }
                    else
                    {
                        intRecordFrom = ((intTotalRecord / intMaxRow) * intMaxRow) + 1;
                        intRecordTo = (1 + (intTotalRecord / intMaxRow)) * intMaxRow;
                    }
                    LoadBusUnit();
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }
        /// <summary>
        /// For closing the window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                // Close raises the Closing handler, which may cancel the close to validate or
                // confirm saving.
                Close();
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }
        /// <summary>
        /// For auditrial information
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAuditTrial_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                // The audit dialog opens only when ShowSingleWindow reports no window named
                // "ShortCutKeys1", and only for a selected data row.
                if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                {
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        Audit objAudit = new Audit();
                        // The audit dialog receives the selected row view to display its audit
                        // fields.
                        objAudit._objDataRowView = objDataGridCurrent.SelectedItem as DataRowView;
                        objAudit.Owner = this;
                        objAudit.Topmost = true;
                        objAudit.ShowDialog();
                    }
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }
        /// <summary>
        /// To move the datagrid to next record
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnNextRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Moving focus to Home triggers validation of the current field. If it fails,
                // Focus returns false and the selection does not move.
                if (btnHome.Focus())
                {
                    Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Nothing moves when no row is selected (-1). On the last row only a
                        // message is shown.
                        if (objDataGridCurrent.SelectedIndex != -1 && objDataGridCurrent.SelectedIndex != objDataGridCurrent.Items.Count - 1)
                        {
                            objDataGridCurrent.SelectedIndex = objDataGridCurrent.SelectedIndex + 1;
                            objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem);
                            // After the selection changes, focus goes back to the current
                            // control's cell in the newly selected row.
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                        }
                        else if (objDataGridCurrent.SelectedIndex == objDataGridCurrent.Items.Count - 1)
                        {
                            objCommonFunctions.ShowInformationMessage("You are in last record");
                        }
                    }
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }
        /// <summary>
        /// To move the datagrid to previous record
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
                        // Nothing moves when no row is selected. On the first row only a message
                        // is shown.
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
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }
        /// <summary>
        /// To move the datagrid to first record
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
                        // Any selection other than the first row, including no selection, jumps to
                        // row 0.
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
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }
        /// <summary>
        /// To move the datagrid to last record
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
                        // Any selection other than the last row, including no selection, jumps to
                        // index Items.Count - 1.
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
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }

        #endregion

        #region Datagrid
        /// <summary>
        /// To focus the datagrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                // The constructor already sets the current grid, so this assignment only applies
                // if that field is null.
                if (objDataGridCurrent == null)
                {
                    objDataGridCurrent = sender as DataGrid;
                }

                // A click landing on a cell puts the grid into edit mode at once, without a second
                // click.
                if (e.OriginalSource is DataGridCell)
                {
                    (sender as DataGrid).BeginEdit();
                }
                // Selecting the text of the current box lets typing replace its value.
                if (objFrameworkElementCurrent is GsTextBox)
                {
                    (objFrameworkElementCurrent as GsTextBox).SelectAll();
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }
        /// <summary>
        /// For value change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            DataRow objDataRowCurrent;
            try
            {
                if ((sender as DataGrid).SelectedItem != null && (sender as DataGrid).SelectedItem is DataRowView)
                {
                    // The update flag is read before EndEdit, because EndEdit commits the row and
                    // raises RowChanged, which runs SetDMLIndicator. The event args are never
                    // read, so CheckBoxHeader_Click can pass null.
                    bool boolUpdateTemp = GsControlUpdated.boolUpdate;
                    objDataRowCurrent = ((sender as DataGrid).SelectedItem as DataRowView).Row;
                    objDataRowCurrent.EndEdit();
                    // A row is marked again only if it differs from its original and a control
                    // reported a user update. The flag is set back to true because SetDMLIndicator
                    // marks modified rows "U" only while it is true.
                    if (objDataRowCurrent.RowState != DataRowState.Unchanged && boolUpdateTemp)
                    {
                        GsControlUpdated.boolUpdate = true;
                        SetDMLIndicator(objDataRowCurrent);
                        objDataGridCurrent.UpdateLayout();
                    }
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { objDataRowCurrent = null; }
        }

        /// <summary>
        /// To sort the Datagrid columns
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                if (!boolSearch)
                {
                    if (btnSave.Focus() && boolSave)
                    {
                        e.Handled = SaveConfirmation();
                    }
                    if (!e.Handled)
                    {
                        // The grid's own sort is cleared and the event handled, so sorting runs on
                        // the server through Search across all pages rather than only within the
                        // loaded page.
                        datagridUnits.Items.SortDescriptions.Clear();
                        e.Handled = true;
                        // Clicking the current sort column toggles the direction and keeps the
                        // page. A new column starts ascending from the first page.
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
                            LoadBusUnit();
                        }
                        else
                        {
                            stringShortingColumn = e.Column.SortMemberPath.ToString();
                            stringShortingOrder = " ASC";
                            intRecordFrom = 1;
                            intRecordTo = intMaxRow;
                            LoadBusUnit();
                        }
                    }
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }

        /// <summary>
        /// To validate the datagrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            GsTextBox objGsTextBox = null;
            try
            {
                // Clicks inside a text box's own text area are skipped, so placing the caret
                // within a field is not validated. Any other click first validates the current
                // control.
                if (objFrameworkElementCurrent != null && e.OriginalSource.GetType().FullName != "System.Windows.Controls.TextBoxView")
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        objGsTextBox = objFrameworkElementCurrent as GsTextBox;
                    }
                    objValidationManager = new ValidationManager();
                    // ValidationManager rules are checked first, then the server lookups in
                    // ValidateValues. A failure keeps focus on the control and swallows the click,
                    // so the selected row does not change.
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
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally
            {
                objGsTextBox = null;
            }
        }
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Up is checked only below the first row. Both keys validate the current control
                // before the selection moves.
                if (e.Key == Key.Up && (sender as DataGrid).SelectedIndex > 0)
                {
                    ValidatePreviewKeyDown(e);
                    if (!e.Handled)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex - 1;
                        // The selection is moved here, and focus returns to the current control's
                        // cell in the new row.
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
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
        }
        private void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // After arrow navigation the current box's text is selected and the country and
                // currency descriptions are refreshed for the new row.
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        (objFrameworkElementCurrent as GsTextBox).SelectAll();
                    }
                    GetNames();
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); }
        }

        private void DataGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A click may have changed the selected row, so the lookup descriptions are
                // reloaded.
                GetNames();
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); }
        }
        #endregion Datagrid
        #region Textbox and lookup (LOV)
        /// <summary>
        /// For textbox got focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                // For boxes without GsDBConnection, the trimmed text is stored in the static
                // CommonFunctions.stringID when the box gains focus. ListReferenceLOV updates that
                // value after a pick.
                if (sender is GsTextBox && !(sender as GsTextBox).GsDBConnection)
                {
                    CommonFunctions.stringID = (sender as TextBox).Text.Trim();
                    (sender as GsTextBox).SelectAll();
                }

                // Every control that gets focus becomes the current one, the target of LOV and
                // row-leave validation.
                objFrameworkElementCurrent = (FrameworkElement)sender;
                if (sender is GsTextBox && (sender as GsTextBox).Tag != null)
                {
                    // Boxes tagged "currency" or "country" enable the LOV button and show its
                    // image. CommandBinding_CanExecute reads that image's visibility, so this also
                    // enables the LOV command.
                    if ((sender as GsTextBox).Tag.ToString() == "currency" || (sender as GsTextBox).Tag.ToString() == "country")
                    {
                        btnLOV.IsEnabled = true;
                        imgLOV.Visibility = Visibility.Visible;
                    }
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }
        /// <summary>
        /// For textbox keyboard focus lost
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                // A failed ValidationManager rule cancels the focus change: handling the preview
                // event keeps keyboard focus on the old control.
                objValidationManager = new ValidationManager();
                if (sender is GsTextBox && !objValidationManager.Validator(e.OldFocus as GsTextBox))
                {
                    (e.OldFocus as GsTextBox).SelectAll();
                    e.Handled = true;
                }
                else if (sender is GsDatePicker && !this.objValidationManager.Validator(sender as GsDatePicker))
                {
                    e.Handled = true;
                }
                if (sender is GsDatePicker && !e.Handled)
                {
                    TimeSpan objTimeSpan;
                    // Start minus End is positive only when the start is later, for example a
                    // start ten days after the end. Equal dates pass. Either picker leaving focus
                    // repeats the same check with its own message.
                    if (sender == dtpStartDate)
                    {
                        if (dtpStartDate.Value.HasValue && dtpEndDate.Value.HasValue)
                        {
                            objTimeSpan = (dtpStartDate.Value.Value).Subtract(dtpEndDate.Value.Value);
                            if (objTimeSpan.TotalSeconds > 0)
                            {
                                objCommonFunctions.ShowInformationMessage("Start date should not be greater then End date");
                                e.Handled = true;
                            }
                        }
                    }
                    if (sender == dtpEndDate)
                    {
                        if (dtpEndDate.Value.HasValue && dtpStartDate.Value.HasValue)
                        {
                            objTimeSpan = (dtpStartDate.Value.Value).Subtract(dtpEndDate.Value.Value);
                            if (objTimeSpan.TotalSeconds > 0)
                            {
                                objCommonFunctions.ShowInformationMessage("End date should not be less then Start date");
                                e.Handled = true;
                            }
                        }
                    }
                }

                if (sender is GsTextBox && !e.Handled)
                {
                    // The server lookup is skipped when focus moves to Delete while a newly added
                    // row is selected, so an unsaved row with an invalid value can still be
                    // removed.
                    if (!(e.NewFocus is Button && e.NewFocus as Button == btnDelete && objDataGridCurrent.SelectedItem is DataRowView && (objDataGridCurrent.SelectedItem as DataRowView).Row.RowState == DataRowState.Added))
                    {
                        // ValidateValues returns true on a failed lookup or a duplicate ID, which
                        // cancels the focus change.
                        e.Handled = ValidateValues(sender as GsTextBox);
                    }
                }
                if (!e.Handled && sender is GsTextBox && (sender as GsTextBox).Tag != null)
                {
                    if ((sender as GsTextBox).Tag.ToString() == "currency" || (sender as GsTextBox).Tag.ToString() == "country")
                    {
                        // The LOV button is hidden when a lookup box loses focus, unless focus is
                        // moving to that button itself, so a click on it still finds the current
                        // box.
                        if (!(e.NewFocus is Button && e.NewFocus as Button == btnLOV))
                        {
                            btnLOV.IsEnabled = false;
                            imgLOV.Visibility = Visibility.Hidden;
                        }
                    }
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }
        /// <summary>
        /// For selecting data from LOV
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                ListReferenceLOV(sender);
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }

        /// <summary>
        /// For navigate using page number
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtPageNo_KeyDown(object sender, KeyEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                if (e.Key == Key.Return)
                {
                    int intPageIndex;
                    if (int.TryParse(txtPageNo.Text.Trim(), out intPageIndex))
                    {
                        // Valid pages run from 1 to total / size + 1. For example, 45 records with
                        // a page size of 20 allow pages 1 to 3, and page 3 maps to records 41–60.
                        // The box shows "n/m" after PageSettings, so that text must be replaced
                        // with a bare number before pressing Enter.
                        if (intPageIndex >= 1 && intPageIndex <= ((intTotalRecord / intMaxRow) + 1))
                        {
                            intRecordFrom = ((intPageIndex - 1) * intMaxRow) + 1;
                            intRecordTo = intRecordFrom + (intMaxRow - 1);
                            LoadBusUnit();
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
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }
        #endregion Textbox and lookup (LOV)
        #region Checkbox
        /// <summary>
        /// For selecting header checkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBoxHeader_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            DataGridColumnHeader datagridcolumnheader;
            CheckBox checkbox;
            DataTable objDataTable;
            try
            {
                if (objDataGridCurrent != null)
                {
                    // Commits any pending cell edit of the current row first, so it is marked
                    // before the bulk change. The event args may be null because that handler does
                    // not read them.
                    DataGrid_CellEditEnding(objDataGridCurrent, null);
                }
                checkbox = sender as CheckBox;
                // The header's SortMemberPath names the DataTable column the checkbox column is
                // bound to.
                datagridcolumnheader = objCommonFunctions.FindVisualParent<DataGridColumnHeader>(sender as UIElement);
                if (datagridcolumnheader != null)
                {
                    string stringValueBin = datagridcolumnheader.Column.SortMemberPath;
                    // The table is reached through the selected row, so without a selected data
                    // row nothing changes.
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        objDataTable = (objDataGridCurrent.SelectedItem as DataRowView).Row.Table;
                        foreach (DataRow datarow in objDataTable.Rows)
                        {
                            // The flag is set before each write so that RowChanged, through
                            // SetDMLIndicator, marks every modified row "U" with audit info. Every
                            // row on the page gets "Y" or "N".
                            GsControlUpdated.boolUpdate = true;
                            if (checkbox.IsChecked == true)
                            {
                                datarow[stringValueBin] = "Y";
                            }
                            else
                            {
                                datarow[stringValueBin] = "N";
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { datagridcolumnheader = null; checkbox = null; objDataTable = null; Cursor = Cursors.Arrow; }
        }

        /// <summary>
        /// For loading the checkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HeaderCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Captured only once. The header starts checked when the table has rows and every
                // one of them has delmark 'Y'.
                if (objCheckBoxUserHeader == null)
                {
                    objCheckBoxUserHeader = sender as CheckBox;
                    if (objDataTableBusUnit != null && objDataTableBusUnit.Rows.Count > 0 && objDataTableBusUnit.Rows.Count == objDataTableBusUnit.Select("delmark = 'Y'").Length)
                    {
                        objCheckBoxUserHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxUserHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
        }
        /// <summary>
        /// For selecting checkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                // Focus moves to Save and back to the checkbox, which raises the focus-change
                // handlers of the previously focused control before the counts below are read.
                btnSave.Focus();
                (sender as CheckBox).Focus();
                DataRowView objDataRowView = datagridUnits.SelectedItem as DataRowView;
                // Counts the rows marked for deletion. Checking a row checks the header once all
                // rows are marked, for example 5 of 5. Unchecking any row unchecks the header.
                int intCount = objDataRowView.Row.Table.Select("delmark = 'Y'").Length;
                if ((sender as CheckBox).IsChecked == true && objCheckBoxUserHeader != null)
                {
                    if (intCount == objDataRowView.Row.Table.Rows.Count)
                    {
                        objCheckBoxUserHeader.IsChecked = true;
                    }
                }
                else if (objCheckBoxUserHeader != null)
                {
                    objCheckBoxUserHeader.IsChecked = false;
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally { Cursor = Cursors.Arrow; }
        }
        #endregion Checkbox
        #region Tabcontol event
        /// <summary>
        /// To avoid the tab selection in select mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItemDetails_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // In search mode, clicks on tab headers are swallowed, so the query row stays on
                // the list tab.
                if (e.Source is TabItem && boolSearch)
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
        }
        /// <summary>
        /// To avoid the tab selection in select mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItemDetails_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                // In search mode the same blocking applies to keyboard focus reaching a tab
                // header.
                if (e.Source is TabItem && boolSearch)
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
        }
        #endregion Tabcontol event

        #region Load Business Unit
        /// <summary>
        /// To search value based on the choice 
        /// </summary>
        private void LoadBusUnit()
        {
            string stringBU_id = "";
            try
            {
                // A new proxy is built on each load from StringInfo for the window's Tag. Save and
                // the ID check use this instance later.
                objBusinessUnit = new Evtaren.G8Proxy.Server.BusinessUnit(objCommonFunctions.StringInfo(Tag.ToString()));
                if (objDataTableBusUnit != null)
                {
                    // Unhooks RowChanged from the outgoing table so it no longer calls
                    // SetDMLIndicator. It also keeps the current ID, which LoadDatas receives
                    // together with the "bu_id" key column.
                    objDataTableBusUnit.RowChanged -= Datatable_RowChanged;
                    stringBU_id = txtBUID.Text.Trim();
                    objDataTableBusUnit = null;
                }
                // The server applies the filter, the sort and the inclusive record window, and
                // returns the matching total through intTotalRecord.
                objDataTableBusUnit = objBusinessUnit.Search(stringExpression, stringShortingColumn + stringShortingOrder, intRecordFrom, intRecordTo, out intTotalRecord, out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    objCommonFunctions.LoadDatas(datagridUnits, objDataTableBusUnit, objCheckBoxUserHeader, "bu_id", stringBU_id);
                    // The detail form is bound to the table's default view, so it shows that
                    // view's current row.
                    grdDetails.DataContext = System.Windows.Data.CollectionViewSource.GetDefaultView(objDataTableBusUnit);
                    GetNames();
                    // RowChanged is hooked only after binding and description lookups, so changes
                    // made while loading are not passed to SetDMLIndicator.
                    objDataTableBusUnit.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
                    // On the detail tab, focus returns to the current control. On the list tab, it
                    // goes to that control's cell in the grid.
                    if (tabBU.SelectedIndex == 0)
                    {
                        if (objFrameworkElementCurrent != null)
                        {
                            objFrameworkElementCurrent.Focus();
                        }
                    }
                    else
                    {
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                    }
                    PageSettings();
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                    // On failure, the grid and form are unbound, since the table field already
                    // holds the failed result.
                    datagridUnits.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                    grdDetails.DataContext = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally
            {
                // Cleared after every load, successful or not, so later row changes count as edits
                // only once a control sets the flag again.
                GsControlUpdated.boolUpdate = false;
            }
        }
        /// <summary>
        /// For getting country and currency names
        /// </summary>
        private void GetNames()
        {
            try
            {
                Evtaren.G8Proxy.Server.Country objCountry;
                Evtaren.G8Proxy.Server.Currency objCurrency;
                // Both lookups use flag "N" and the selected row's country and currency codes. A
                // failed lookup shows the server message, and the second lookup still runs.
                if (datagridUnits.SelectedItem is DataRowView)
                {
                    string stringDescription;
                    objCountry = new Evtaren.G8Proxy.Server.Country(objCommonFunctions.StringInfo(Tag.ToString()));
                    stringDescription = objCountry.GetDescription((datagridUnits.SelectedItem as DataRowView).Row["country"].ToString(), "N", out stringStatus, out stringResult);
                    if (stringStatus == "SUCCESS")
                    {
                        txtCountry.GsDescription = stringDescription;
                    }
                    else
                    {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                    }

                    objCurrency = new Evtaren.G8Proxy.Server.Currency(objCommonFunctions.StringInfo(Tag.ToString()));
                    stringDescription = objCurrency.GetDescription((datagridUnits.SelectedItem as DataRowView).Row["currency"].ToString(), "N", out stringStatus, out stringResult);
                    if (stringStatus == "SUCCESS")
                    {
                        txtCurrency.GsDescription = stringDescription;
                    }
                    else
                    {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                    }
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally
            {
                // GetNames also clears the update flag, so callers such as delete must have
                // finished marking rows before calling it.
                GsControlUpdated.boolUpdate = false;
            }
        }
        /// <summary>
        /// For deleting the business unit
        /// </summary>
        private void DeleteBusinessUnit()
        {
            try
            {
                objDataRow = (datagridUnits.SelectedItem as DataRowView).Row;
                // A row never saved is simply removed. If no other row is still marked 'I' or 'U'
                // in DML_Indicator, the dirty flag is cleared.
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableBusUnit.Rows.Remove(objDataRow);
                    if (objDataTableBusUnit.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    // A saved row is only marked for deletion. Writing delmark raises RowChanged,
                    // but the flag may still be false then, so the update flag is set and
                    // SetDMLIndicator called again to mark the row "U" with audit info.
                    objDataRow["delmark"] = "Y";
                    GsControlUpdated.boolUpdate = true;
                    SetDMLIndicator(objDataRow);
                    boolSave = true;
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
        }

        #endregion Load Business Unit

        #region GsTextBox User Controls
        /// <summary>
        /// For validating data before save
        /// </summary>
        /// <param name="objGsTextBox"></param>
        /// <returns></returns>
        private bool ValidateValues(GsTextBox objGsTextBox)
        {
            bool boolReturn = false;
            string stringResult = null;
            try
            {
                // Lookups run only outside search mode, for non-empty DB-connected boxes with a
                // selected data row. The result is true when the value is invalid. The local
                // stringResult holds the description, and the field this.stringResult receives the
                // server message.
                if (!boolSearch && objGsTextBox.Text.Trim().Length > 0 && objGsTextBox.GsDBConnection && objDataGridCurrent.SelectedItem is DataRowView)
                {
                    // The ID check applies to rows whose DML_Indicator is "I". A non-null server
                    // description means the ID already exists. CommonFunctions.GetDescription is
                    // also consulted with this row and value, and either condition rejects the ID
                    // as a duplicate.
                    if (!boolReturn && objGsTextBox.Tag != null && objGsTextBox.Tag.ToString() == "bu_id" && (objDataGridCurrent.SelectedItem as DataRowView).Row["DML_Indicator"].ToString() == "I")
                    {
                        stringResult = objBusinessUnit.GetDescription(objGsTextBox.Text.Trim(), "", out stringStatus, out this.stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (objCommonFunctions.GetDescription((objDataGridCurrent.SelectedItem as DataRowView).Row, new String[] { "bu_id" }, new String[] { objGsTextBox.Text.Trim() }) || stringResult != null)
                            {
                                objCommonFunctions.ShowInformationMessage("Duplicate " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                boolReturn = true;
                            }
                        }
                        else
                        {
                            // A failed server call shows the message but returns false, so it does
                            // not block leaving the field.
                            objCommonFunctions.ShowErrorMessage(this.stringResult);
                        }
                    }

                    else if (!boolReturn && objGsTextBox.Tag != null && objGsTextBox.Tag.ToString() == "currency")
                    {
                        Evtaren.G8Proxy.Server.Currency objCurrency = new Evtaren.G8Proxy.Server.Currency(objCommonFunctions.StringInfo(Tag.ToString()));
                        // A currency code without a description, returned as null, is rejected. A
                        // known code shows its description next to the box.
                        stringResult = objCurrency.GetDescription(objGsTextBox.Text.Trim(), "N", out stringStatus, out this.stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (stringResult == null)
                            {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                boolReturn = true;
                            }
                            else
                            {
                                objGsTextBox.GsDescription = stringResult;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(this.stringResult);
                        }
                    }
                    else if (!boolReturn && objGsTextBox.Tag != null && objGsTextBox.Tag.ToString() == "country")
                    {
                        Evtaren.G8Proxy.Server.Country objCountry = new Evtaren.G8Proxy.Server.Country(objCommonFunctions.StringInfo(Tag.ToString()));
                        // A country code is checked the same way, with a null description meaning
                        // an unknown code.
                        stringResult = objCountry.GetDescription(objGsTextBox.Text.Trim(), "N", out stringStatus, out this.stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (stringResult == null)
                            {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                boolReturn = true;
                            }
                            else
                            {
                                objGsTextBox.GsDescription = stringResult;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(this.stringResult);
                        }
                    }
                }

                // An exception in the lookups returns true, so the caller blocks the focus change
                // or close.
                return boolReturn;

            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; return true; }
        }
        #endregion GsTextBox User Controls
        #region Common Methods
        /// <summary>
        /// To ask for save confirmation
        /// </summary>
        /// <returns></returns>
        private bool SaveConfirmation()
        {
            try
            {
                // Returns true to stop the caller's action. Yes saves through BtnEdit_Click and
                // blocks only if changes are still pending afterwards, for example when a required
                // value is missing. No discards changes and lets the action go on. Cancel blocks.
                // Any other result lets the action go on.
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
                    // RejectChanges returns the table to its last accepted state, so added rows
                    // disappear and edited rows revert. The first row is then selected.
                    objDataTableBusUnit.RejectChanges();
                    datagridUnits.SelectedIndex = 0;
                    boolSave = false;
                    return false;
                }
                else if (objMessageBoxResult == MessageBoxResult.Cancel)
                {
                    objCommonFunctions.DataGridControlRetriveFocus(datagridUnits, null);
                    return true;
                }
                return false;
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; return true; }
        }
        /// <summary>
        /// For changing the DML Indicator
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Datatable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                // Every committed row change of the current page table goes through
                // SetDMLIndicator while LoadBusUnit has the handler hooked.
                SetDMLIndicator(e.Row);
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
        }

        /// <summary>
        /// To set DML Indicator
        /// </summary>
        /// <param name="objDataRowCurrent"></param>
        private void SetDMLIndicator(DataRow objDataRowCurrent)
        {
            try
            {
                // Unhooked for the duration because writing DML_Flag or DML_Indicator would raise
                // RowChanged again and re-enter this method. It is hooked again at the end.
                objDataRowCurrent.Table.RowChanged -= Datatable_RowChanged;
                // Added rows only set DML_Flag and the dirty flag. A modified row not yet marked
                // "U" gets the "U" marker and update audit info only while a control reported an
                // update. Its DML_Flag is set false either way. Rows already "U", and unchanged or
                // deleted rows, are left as they are.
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
                objDataRowCurrent.Table.RowChanged += Datatable_RowChanged;
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
        }
        /// <summary>
        /// For next and previous enable and disable
        /// </summary>
        private void PageSettings()
        {
            try
            {
                int intMaxPage;
                int intCurrentPageNo;
                // Pages are counted by rounding up. For example, 45 records with a page size of 20
                // give 3 pages. A total of 0 still counts as one page.
                if (intTotalRecord <= intMaxRow)
                {
                    intMaxPage = 1;
                }
                else
                {
                    intMaxPage = (intTotalRecord / intMaxRow) + ((intTotalRecord % intMaxRow) == 0 ? 0 : 1);
                }
                if (intRecordFrom <= intMaxRow)
                {
                    intCurrentPageNo = 1;
                }
                else
                {
                    // The page number is found by rounding up from the first record. For example,
                    // record 41 gives page 3, and the box shows "3/3".
                    intCurrentPageNo = (intRecordFrom / intMaxRow) + ((intRecordFrom % intMaxRow) == 0 ? 0 : 1);
                }
                txtPageNo.Text = intCurrentPageNo.ToString() + "/" + intMaxPage.ToString();
                // First and Previous start disabled. A single page disables all four buttons.
                // Otherwise Next and Last are disabled on the last page, and First and Previous on
                // the first page.
                btnFirst.IsEnabled = btnPrevious.IsEnabled = false;
                if (intMaxPage == 1)
                {
                    btnNext.IsEnabled = btnLast.IsEnabled = btnFirst.IsEnabled = btnPrevious.IsEnabled = false;
                }
                else
                {
                    if (intCurrentPageNo == intMaxPage)
                    {
                        btnNext.IsEnabled = btnLast.IsEnabled = false;
                    }
                    else
                    {
                        btnNext.IsEnabled = btnLast.IsEnabled = true;
                    }
                    if (intCurrentPageNo == 1)
                    {
                        btnFirst.IsEnabled = btnPrevious.IsEnabled = false;
                    }
                    else
                    {
                        btnFirst.IsEnabled = btnPrevious.IsEnabled = true;
                    }
                }

            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
        }
        #endregion Common Methods

        /// <summary>
        /// For validating key stroke
        /// </summary>
        /// <param name="e"></param>
        private void ValidatePreviewKeyDown(KeyEventArgs e)
        {
            GsTextBox objGsTextBox = null;
            try
            {
                // The same two-stage check as the grid's mouse handler: ValidationManager rules
                // first, then server lookups. Either failure marks the key handled.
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
            catch(Exception ex){objCommonFunctions.ShowException (ex );ex =null ;}
            finally
            {
                objGsTextBox = null;
            }
        }
        /// <summary>
        /// For displaying lov
        /// </summary>
        /// <param name="sender"></param>
        private void ListReferenceLOV(object sender)
        {
            bool window = false;
            ListOfValues objListOfValues;
            try
            {
                Cursor = Cursors.Wait;
                // The LOV opens only when ShowSingleWindow reports no window named
                // "wndHelpWindow".
                window = CommonFunctions.ShowSingleWindow("wndHelpWindow");

                if (!window)
                {
                    objListOfValues = new ListOfValues();
                    objListOfValues.Owner = this;
                    // The ID and name columns and the GsFieldSource are set only for the currency
                    // and country boxes. Other boxes open the list without them.
                    if (sender == txtCurrency )
                    {
                        objListOfValues._stringID = "id";
                        objListOfValues._stringName = "curName";
                        (sender as GsTextBox).GsFieldSource = "Currency";
                    }
                    else if (sender == txtCountry)
                    {
                        objListOfValues._stringID = "countryId";
                        objListOfValues._stringName = "countryName";
                        (sender as GsTextBox).GsFieldSource = "Country";
                    }
                    objListOfValues._objGsTextBox = sender as GsTextBox;
                    // The dialog is modal and writes the pick into the box it was given.
                    objListOfValues.ShowDialog();
                    // Boxes on the detail form then hide the LOV and move focus to the next
                    // control, which raises the box's lost-focus validation.
                    if ((sender as GsTextBox).Parent is Grid)
                    {
                        btnLOV.IsEnabled = false;
                        imgLOV.Visibility = Visibility.Hidden;
                        (sender as GsTextBox).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    }
                    // Stores the trimmed box text in CommonFunctions.stringID, as TextBox_GotFocus
                    // does for boxes without GsDBConnection.
                    CommonFunctions.stringID = (sender as GsTextBox).Text.Trim();
                }
            }
            catch (Exception ex) { objCommonFunctions.ShowException(ex); ex = null; }
            finally
            {
                objListOfValues = null;
                Cursor = Cursors.Arrow;
            }
        }
        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                // The command is enabled only while the LOV image is visible, which GotFocus and
                // PreviewLostKeyboardFocus tie to a currency or country box having focus.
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
    }
}
