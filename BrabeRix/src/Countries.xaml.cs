/*
 * Maintains the countries of one region in a WPF window, one server page at a time. The region
 * box's value is combined with an optional search filter and the chosen sort in LoadCountry, which
 * asks the Country proxy for rows intRecordFrom to intRecordTo and rebinds the grid. Edits reach
 * SetDMLIndicator through the table's RowChanged event, which marks rows and sets boolSave.
 * Paging, sorting, searching, region changes and closing first call SaveConfirmation while
 * boolSave is set. The first Find click swaps the grid for a single criteria row (boolSearch), and
 * the second turns that row into a LIKE filter.
 */
using System;
using System.Configuration;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using GSValidationManager;

using Evtaren.G8Proxy.Server;
using Evtaren.UserControls;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for Countries.xaml
    /// </summary>
    public partial class Countries : Window
    {
        #region Private Variables...

        /// <summary>
        /// Country proxy created anew by LoadCountry, and only when the region box is non-empty.
        /// BtnEdit_Click saves through it and ValidateValues checks it for duplicate ids.
        /// </summary>
        Evtaren.G8Proxy.Server.Country objCountry;

        /// <summary>
        /// Built before the constructor's try block so that its catch can report through it.
        /// </summary>
        CommonFunctions objCommonFunctions;
        
        ValidationManager objValidationManager;

        /// <summary>
        /// The current page of countries. LoadCountry detaches Datatable_RowChanged from the old
        /// table before replacing it and attaches it to the new one, so edits to only one table
        /// feed SetDMLIndicator.
        /// </summary>
        DataTable objDataTableCountry;

        /// <summary>
        /// Row most recently targeted by DeleteCountry.
        /// </summary>
        DataRow objDataRow;

        /// <summary>
        /// Region value captured when the region box gets focus with non-empty text. It is compared
        /// later to tell whether the region changed, and TxtRegion_TextChanged restores it when a
        /// change is refused.
        /// </summary>
        string stringLagTemp;

        /// <summary>
        /// The order string carries its own leading space, so LoadCountry's concatenation gives,
        /// for example, "countryId ASC". LoadCountry stores the combined region-plus-filter clause
        /// back into stringExpression.
        /// </summary>
        string stringExpression = "", stringShortingColumn = "countryId", stringShortingOrder = " ASC";

        /// <summary>
        /// Messages returned by the proxy calls and passed to ShowErrorMessage when the status is
        /// not "SUCCESS".
        /// </summary>
        string[] stringResult;

        string stringStatus = "";

        /// <summary>
        /// boolSave is true while unsaved row changes exist. boolSearch is true while the grid
        /// holds the search-criteria row instead of data.
        /// </summary>
        bool boolSave, boolSearch;

        /// <summary>
        /// Count of matching rows reported by the last country Search. Paging and PageSettings read
        /// it.
        /// </summary>
        int intTotalRecord;

        /// <summary>
        /// One-based, inclusive row window. Both ends come from the PageRowCount setting, so with
        /// 20 the first page asks for rows 1 to 20.
        /// </summary>
        int intRecordFrom = 1, intRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]), intMaxRow = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);

        /// <summary>
        /// Grid that record navigation, search and audit act on. The constructor points it at
        /// datagridCountry.
        /// </summary>
        DataGrid objDataGridCurrent;

        /// <summary>
        /// Control that last received focus, set in TextBox_GotFocus. It is validated before focus
        /// leaves and gets focus back after row moves.
        /// </summary>
        FrameworkElement objFrameworkElementCurrent;

        /// <summary>
        /// Header check box, captured the first time it loads and kept in step with the per-row
        /// delmark boxes.
        /// </summary>
        CheckBox objCheckBoxUserHeader;

        MessageBoxResult objMessageBoxResult;

        #endregion

        public Countries()
        {
            // Column setup is keyed by the window's Tag and the countryId column.
            objCommonFunctions = new CommonFunctions(this);
            try
            {
                InitializeComponent();
                objCommonFunctions.WindowHeight(this);
                objDataGridCurrent = datagridCountry;
                objCommonFunctions.AddDataGridColumn(this.Tag.ToString(), new DataGrid[] { datagridCountry }, "countryId", this);
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
        }

        #region Window Events...

        /// <summary>
        /// Picks a default region from the first non-deleted region row, loads its countries, and
        /// puts focus in the region box.
        /// </summary>
        private void WindowSecurity_Loaded(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                Topmost = false;
                // The local count shadows the field, so the region query leaves the country total
                // that paging uses untouched.
                int intTotalRecord;
                Evtaren.G8Proxy.Server.Region objregion = new Evtaren.G8Proxy.Server.Region(objCommonFunctions.ServiceSettings(this.Tag.ToString()));
                // Only rows 1 to 2 of the non-deleted regions are requested, because only the
                // first row is used.
                DataTable dataTable = objregion.Search("delmark = 'N'", "", 1, 2, out intTotalRecord, out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        txtRegion.Text = dataTable.Rows[0]["regionId"].ToString();
                        txtRegion.GsDescription = dataTable.Rows[0]["regionName"].ToString();
                    }
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                }
                // LoadCountry runs even when the region query fails. With an empty region box it
                // only clears the grid's items.
                LoadCountry();
                txtRegion.Focus();
                objCommonFunctions.ShowTaskbar(this);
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

        /// <summary>
        /// Decides whether closing proceeds. In search mode it passes through. Otherwise a failed
        /// value check on the current text box cancels it, and pending changes lead to the save
        /// prompt, whose true result cancels the close.
        /// </summary>
        private void WindowSecurity_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool boolFound = false;
            try
            {
                if (!boolSearch)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        boolFound = ValidateValues(objFrameworkElementCurrent as GsTextBox);
                    }
                    if (!boolFound)
                    {
                        // Focus on Save returns false when the current text box's lost-focus
                        // handler refuses to let go. With changes pending, that case falls to the
                        // final branch and keeps the window open.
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
                // Runs whether or not closing was cancelled.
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

        /// <summary>
        /// The application-wide shortcut key opens a modal list of this window's command bindings.
        /// The list opens only when ShowSingleWindow returns false for its name.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            ShortCutKeys objShortCutKeys;
            try
            {
                this.Cursor = Cursors.Wait;
                if (e.Key == App.objShortcutKey)
                {
                    if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                    {
                        objShortCutKeys = new ShortCutKeys();
                        objShortCutKeys._objCommandBindingCol = this.CommandBindings;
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

        /// <summary>
        /// Restoring to Normal is turned straight into Maximized, so the window is only maximized
        /// or minimized.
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
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
        }

        #endregion

        #region Button Clicks...

        /// <summary>
        /// Adds a row for the current region. It is skipped in search mode, or when focus cannot
        /// reach the New button because the current field failed validation.
        /// </summary>
        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (!boolSearch && btnNew.Focus())
                {
                    // The column default makes rows created from this table carry the region typed
                    // in the box.
                    objDataTableCountry.Columns["regionId"].DefaultValue = txtRegion.Text.Trim();
                    objCommonFunctions.InsertNew(objDataTableCountry, datagridCountry);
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

        /// <summary>
        /// Acts as the save routine; SaveConfirmation also calls it with null arguments. It checks
        /// that the region exists and is not deleted, runs the grid's empty-field check, saves the
        /// whole table, then reloads with the filter cleared. When any step fails, boolSave stays
        /// true, and SaveConfirmation reads that as still unsaved.
        /// </summary>
        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            bool boolSuccess = true;
            bool boolEmpty = false;
            try
            {
                // Moving focus to Save first runs the focused text box's lost-focus validation.
                // Validation failure leaves focus in place, and nothing is saved.
                if (!boolSearch && btnSave.Focus() && boolSave)
                {
                    Evtaren.G8Proxy.Server.Region objregion = new Evtaren.G8Proxy.Server.Region(objCommonFunctions.StringInfo(this.Tag.ToString()));
                    string stringDescription = objregion.GetDescription(txtRegion.Text.Trim(), "N", out stringStatus, out stringResult);
                    if (stringStatus == "SUCCESS" && stringDescription != null)
                    {
                        boolEmpty = objCommonFunctions.EmptyVerification(datagridCountry);
                        if (boolSave && !boolEmpty)
                        {
                            boolSuccess = objCountry.Save(objDataTableCountry, out stringStatus, out stringResult);
                            if (stringStatus == "SUCCESS")
                            {
                                if (boolSuccess)
                                {
                                    objCommonFunctions.ShowWindowMessage(MessageWindowTypes.SaveTransaction);
                                    // Clearing the filter makes the reload show every country of
                                    // the region, not just earlier search hits.
                                    stringExpression = "";
                                    LoadCountry();
                                    // Cleared after the reload so the fresh page starts with no
                                    // pending changes.
                                    boolSave = false;
                                }
                            }
                            else
                            {
                                objCommonFunctions.ShowErrorMessage(stringResult);
                            }
                        }
                    }
                    else
                    {
                        objCommonFunctions.ShowInformationMessage("Invalid " + txtRegion.GsFieldName);
                        txtRegion.SelectAll();
                        // The arguments are null when SaveConfirmation calls this method.
                        if (e != null)
                        {
                            e.Handled = true;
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
                if (!boolSearch)
                {
                    DeleteCountry();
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

        /// <summary>
        /// The first click, outside search mode, offers to save, empties the table and adds one
        /// blank row for typing criteria. The second click turns the non-empty cells of that row
        /// into a filter, resets to page 1, and reloads.
        /// </summary>
        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                DataRow objDataRow;
                if (!boolSearch)
                {
                    if (btnSearch.Focus() && boolSave)
                    {
                        e.Handled = SaveConfirmation();
                    }
                    if (!e.Handled)
                    {
                        objDataTableCountry.Clear();
                        objDataRow = objDataTableCountry.NewRow();
                        // The criteria row gets audit values and an empty delmark. An empty cell
                        // adds no condition, so the delete column stays out of the filter.
                        objCommonFunctions.FillAuditrialInfo(true, objDataRow);
                        objDataRow["delmark"] = "";
                        objDataTableCountry.Rows.Add(objDataRow);
                        objDataGridCurrent.SelectedIndex = 0;
                        boolSearch = true;
                        datagridCountry.UpdateLayout();
                        objCommonFunctions.DataGridControlRetriveFocus(datagridCountry, null);
                    }
                }
                else
                {
                    stringExpression = "";
                    // This local row shadows the field of the same name.
                    objDataRow = (objDataGridCurrent.SelectedItem as DataRowView).Row;
                    foreach (DataGridColumn objDataGridColumn in objDataGridCurrent.Columns)
                    {
                        if (objDataRow[objDataGridColumn.SortMemberPath].ToString().Trim().Length > 0)
                        {
                            // A value without % becomes a prefix match, and a value that already
                            // has one is used as typed. The % is written back into the criteria
                            // row. Single quotes are doubled for the filter string.
                            if (!objDataRow[objDataGridColumn.SortMemberPath].ToString().Trim().Contains("%"))
                            {
                                objDataRow[objDataGridColumn.SortMemberPath] = objDataRow[objDataGridColumn.SortMemberPath] + "%";
                            }
                            // For example, countryId "IN" and countryName "Ind" give "countryId
                            // Like 'IN%' OR countryName Like 'Ind%' OR ".
                            stringExpression = stringExpression + objDataGridColumn.SortMemberPath + " Like '" + objDataRow[objDataGridColumn.SortMemberPath].ToString().Replace("'", "''") + "' OR ";
                        }
                    }
                    // Conditions are joined only with " OR ". Remove(Length - 3) drops the final
                    // "OR " and leaves a trailing space, which LoadCountry then wraps in brackets
                    // after the region condition.
                    if (stringExpression.Length > 0)
                    {
                        if (stringExpression.EndsWith(" AND "))
                        {
                            stringExpression = stringExpression.Remove(stringExpression.Length - 4);
                        }
                        else
                        {
                            stringExpression = stringExpression.Remove(stringExpression.Length - 3);
                        }
                    }
                    intRecordFrom = 1;
                    intRecordTo = intMaxRow;
                    LoadCountry();
                    // Both flags are cleared only after the reload, so the criteria row is not
                    // treated as an unsaved change.
                    boolSave = boolSearch = false;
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

        /// <summary>
        /// Runs only when the region box was the last focused control. After the list closes, a
        /// region that differs from the remembered one reloads page 1 for that region.
        /// </summary>
        private void BtnLOV_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (objFrameworkElementCurrent == txtRegion)
                {
                    ListReferenceLOV(txtRegion);
                    if (stringLagTemp != txtRegion.Text.Trim())
                    {
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        // LoadCountry prefixes its own region condition, so this becomes "regionId
                        // = 'R1' AND (regionId = 'R1')" for region R1.
                        stringExpression = "regionId = '" + txtRegion.Text.Trim().Replace("'", "''") + "'";
                        LoadCountry();
                    }
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
        }

        /// <summary>
        /// Moves the window forward one page. With 20 rows a page and 45 matches, from 1 to 20 the
        /// test 65 &gt; 20 holds, and the window becomes 21 to 40. PageSettings disables this
        /// button on the last page.
        /// </summary>
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (btnNext.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // This test compares the current window's end with the total plus one page.
                    if (intTotalRecord + intMaxRow > intRecordTo)
                    {
                        intRecordFrom = intRecordFrom + intMaxRow;
                        intRecordTo = intRecordTo + intMaxRow;
                        LoadCountry();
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

        /// <summary>
        /// Moves the window back one page. It does nothing when already starting at row 1.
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
                    if (intRecordFrom > 1)
                    {
                        intRecordFrom = intRecordFrom - intMaxRow;
                        intRecordTo = intRecordTo - intMaxRow;
                        LoadCountry();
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

        /// <summary>
        /// Resets to the first page, after offering to save pending changes.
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
                    intRecordFrom = 1;
                    intRecordTo = intMaxRow;
                    LoadCountry();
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

        /// <summary>
        /// Jumps to the final page. With 20 a page and 45 matches, 45 % 20 is 5, so the window is
        /// 41 to 60. With 40 matches the remainder is 0, so it is 21 to 40. PageSettings disables
        /// this button when there is one page.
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
                    if ((intTotalRecord % intMaxRow) == 0)
                    {
                        intRecordFrom = ((intTotalRecord / intMaxRow) * intMaxRow) - (intMaxRow - 1);
                        intRecordTo = ((intTotalRecord / intMaxRow) * intMaxRow);
                    }
                    else
                    {
                        intRecordFrom = ((intTotalRecord / intMaxRow) * intMaxRow) + 1;
                        intRecordTo = ((intTotalRecord / intMaxRow) + 1) * intMaxRow;
                    }
                    LoadCountry();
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

        /// <summary>
        /// Closing goes through WindowSecurity_Closing, which can cancel it.
        /// </summary>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                this.Close();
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

        /// <summary>
        /// Shows the audit dialog for the selected row. It opens only when ShowSingleWindow returns
        /// false for the name given and a data row is selected.
        /// </summary>
        private void BtnAuditTrial_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                {
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        Audit objAudit = new Audit();
                        objAudit._objDataRowView = objDataGridCurrent.SelectedItem as DataRowView;
                        objAudit.Owner = this;
                        objAudit.Topmost = true;
                        objAudit.ShowDialog();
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

        /// <summary>
        /// Moves the selection one row down within the loaded page; it does not change page.
        /// Focusing btnHome first runs the current field's validation, and a refusal stops the
        /// move. With no selection (-1) nothing happens.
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
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Moves the selection one row up within the page. At row 0 it reports the first record,
        /// and with no selection it does nothing.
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
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Selects row 0 of the page, including when nothing is selected. It reports when row 0 is
        /// already selected.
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
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Selects the page's last row, or reports that it is already selected.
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

        #region DataGrid Control's Events...

        /// <summary>
        /// Starts a cell edit as soon as a cell gets focus, so typing goes straight into the cell.
        /// It also reselects the text of the focused text box.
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
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Commits the selected row's edit, then marks it for saving when it has changed and the
        /// GsControlUpdated flag was set. CheckBoxHeader_Click also calls this with null event
        /// arguments to commit a pending edit.
        /// </summary>
        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            DataRow objDataRow = null;
            try
            {
                if ((sender as DataGrid).SelectedItem != null && (sender as DataGrid).SelectedItem is DataRowView)
                {
                    // The flag is read before EndEdit. Only that value decides whether
                    // SetDMLIndicator runs here.
                    bool boolTemp = GsControlUpdated.boolUpdate;
                    objDataRow = ((sender as DataGrid).SelectedItem as DataRowView).Row;
                    objDataRow.EndEdit();
                    if (objDataRow.RowState != DataRowState.Unchanged)
                    {
                        if (boolTemp)
                        {
                            GsControlUpdated.boolUpdate = true;
                            SetDMLIndicator(objDataRow);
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
                objDataRow = null;
            }
        }

        /// <summary>
        /// Sorting is done on the server. The grid's own sort is cleared and the event handled,
        /// then LoadCountry asks for the new order.
        /// </summary>
        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            try
            {
                if (!boolSearch)
                {
                    this.Cursor = Cursors.Wait;
                    if (btnSave.Focus() && boolSave)
                    {
                        e.Handled = SaveConfirmation();
                    }
                    if (!e.Handled)
                    {
                        datagridCountry.Items.SortDescriptions.Clear();
                        e.Handled = true;
                        // Clicking the current sort column toggles ASC and DESC and keeps the
                        // current page. A different column starts ASC on page 1. For example,
                        // countryId ASC becomes countryId DESC, and then countryName ASC.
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
                            LoadCountry();
                        }
                        else
                        {
                            stringShortingColumn = e.Column.SortMemberPath.ToString();
                            stringShortingOrder = " ASC";
                            intRecordFrom = 1;
                            intRecordTo = intMaxRow;
                            LoadCountry();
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

        /// <summary>
        /// A click in the grid first validates the current control. On failure focus returns there
        /// and the click is swallowed. Clicks inside a text box's text area are let through so the
        /// caret can be placed.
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
        /// Up and Down change the selected row only after the current field passes the same checks
        /// as a mouse click. The event is not marked handled on success.
        /// </summary>
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Up)
                {
                    if ((sender as DataGrid).SelectedIndex > 0)
                    {
                        ValidatePreviewKeyDown(e);
                        if (!e.Handled)
                        {
                            (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex - 1;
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
                            (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex + 1;
                            objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
        }

        /// <summary>
        /// Reselects the text of the focused text box after a row change by arrow key.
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
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
        }

        #endregion

        #region TextBox Events...

        /// <summary>
        /// Records the focused control. For text boxes without GsDBConnection it stores their text
        /// in the shared CommonFunctions.stringID and selects it. For the region box it remembers a
        /// non-empty value and shows the LOV button and icon.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (sender is GsTextBox)
                {
                    if (!(sender as GsTextBox).GsDBConnection)
                    {
                        CommonFunctions.stringID = (sender as GsTextBox).Text.Trim();
                        (sender as GsTextBox).SelectAll();
                    }
                }
                objFrameworkElementCurrent = (FrameworkElement)sender;
                if (sender == txtRegion)
                {
                    if (txtRegion.Text.Trim().Length > 0)
                    {
                        stringLagTemp = txtRegion.Text.Trim();
                    }
                    btnLOV.IsEnabled = true;
                    imgLOV.Visibility = Visibility.Visible;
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

        /// <summary>
        /// Refuses to let focus leave a text box whose value fails the validator or ValidateValues;
        /// setting Handled keeps focus in place. When the region box is left with a changed,
        /// non-empty value, it reloads page 1 for that region.
        /// </summary>
        private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                objValidationManager = new ValidationManager();
                if (!objValidationManager.Validator((GsTextBox)e.OldFocus))
                {
                    ((GsTextBox)e.OldFocus).SelectAll();
                    e.Handled = true;
                }
                if (!e.Handled)
                {
                    // Moving to Delete while the selected row is newly added skips ValidateValues,
                    // so an unsaved row with a duplicate id can still be removed.
                    if (e.NewFocus is Button && (e.NewFocus as Button) == btnDelete)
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
                if (!e.Handled)
                {
                    if (sender == txtRegion)
                    {
                        // The empty branch keeps the LOV button enabled while focus moves onto it,
                        // so the click can reach BtnLOV_Click.
                        if (e.NewFocus is Button && (e.NewFocus as Button) == btnLOV)
                        {

                        }
                        else
                        {
                            btnLOV.IsEnabled = false;
                            imgLOV.Visibility = Visibility.Hidden;
                            if (stringLagTemp != txtRegion.Text.Trim() && txtRegion.Text.Trim().Length > 0)
                            {
                                intRecordFrom = 1;
                                intRecordTo = intMaxRow;
                                stringExpression = "regionId = '" + txtRegion.Text.Trim().Replace("'", "''") + "'";
                                LoadCountry();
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

        /// <summary>
        /// Typing in the region box while changes are pending asks to save. When SaveConfirmation
        /// returns true, the old region is put back, with the handler detached so the reset does
        /// not prompt again.
        /// </summary>
        private void TxtRegion_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (e.Handled)
                {
                    txtRegion.TextChanged -= new TextChangedEventHandler(TxtRegion_TextChanged);
                    txtRegion.Text = stringLagTemp;
                    txtRegion.TextChanged += new TextChangedEventHandler(TxtRegion_TextChanged);
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
        }

        /// <summary>
        /// Double-clicking the region box works like the LOV button, but it offers to save first.
        /// Focusing btnSearch also runs the region box's lost-focus handling.
        /// </summary>
        private void TxtRegion_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (btnSearch.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    ListReferenceLOV(txtRegion);
                    if (stringLagTemp != txtRegion.Text.Trim())
                    {
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        stringExpression = "regionId = '" + txtRegion.Text.Trim().Replace("'", "''") + "'";
                        LoadCountry();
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

        /// <summary>
        /// Enter jumps to the typed page number. The box normally shows "current/total", so the
        /// user must type a bare integer.
        /// </summary>
        private void TxtPageNo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (e.Key == Key.Return)
                {
                    int intPageNo;
                    if (Int32.TryParse(txtPageNo.Text.Trim(), out intPageNo))
                    {
                        // Pages 1 to total/20+1 are accepted when a page holds 20 rows. With 45
                        // matches, page 3 gives from 41 and to 41 + 19 = 60.
                        if (intPageNo >= 1 && intPageNo <= ((intTotalRecord / intMaxRow) + 1))
                        {
                            intRecordFrom = ((intPageNo - 1) * intMaxRow) + 1;
                            intRecordTo = intRecordFrom + (intMaxRow - 1);
                            LoadCountry();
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

        #region CheckBox Events...

        /// <summary>
        /// Sets the header's column to "Y" or "N" on every row of the table. Any pending cell edit
        /// is committed first. Each write sets GsControlUpdated so that RowChanged marks existing
        /// rows "U" and sets boolSave. Nothing changes unless a data row is selected, because that
        /// row is used to reach the table.
        /// </summary>
        private void CheckBoxHeader_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            DataGridColumnHeader objParent;
            CheckBox objCheckBox;
            DataTable objDataTable;
            try
            {
                if (objDataGridCurrent != null)
                {
                    DataGrid_CellEditEnding(objDataGridCurrent, null);
                }
                objCheckBox = sender as CheckBox;
                objParent = objCommonFunctions.FindVisualParent<DataGridColumnHeader>(sender as UIElement);
                if (objParent != null)
                {
                    // The column is taken from the header that holds the check box, not named
                    // here.
                    string stringColumnName = objParent.Column.SortMemberPath;
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        objDataTable = (objDataGridCurrent.SelectedItem as DataRowView).Row.Table;
                        foreach (DataRow objDataRow in objDataTable.Rows)
                        {
                            GsControlUpdated.boolUpdate = true;
                            if (objCheckBox.IsChecked == true)
                            {
                                objDataRow[stringColumnName] = "Y";
                            }
                            else
                            {
                                objDataRow[stringColumnName] = "N";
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
                objParent = null;
                objCheckBox = null;
                objDataTable = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Captures the header box once. It is checked only when the table has rows and every row
        /// has delmark "Y"; an empty table leaves it unchecked.
        /// </summary>
        private void HeaderCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (objCheckBoxUserHeader == null)
                {
                    objCheckBoxUserHeader = sender as CheckBox;
                    if (objDataTableCountry != null && objDataTableCountry.Rows.Count > 0 && objDataTableCountry.Rows.Count == objDataTableCountry.Select("delmark = 'Y'").Length)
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

        /// <summary>
        /// Keeps the header box in step with a row box. Checking sets the header only when every
        /// row is "Y", and unchecking clears it. Focus goes to Save and back first, so the previous
        /// control's lost-focus processing runs.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                btnSave.Focus();
                (sender as CheckBox).Focus();
                int intCount = (datagridCountry.SelectedItem as DataRowView).Row.Table.Select("delmark = 'Y'").Length;
                if ((sender as CheckBox).IsChecked == true)
                {
                    if (objCheckBoxUserHeader != null)
                    {
                        if (intCount == (datagridCountry.SelectedItem as DataRowView).Row.Table.Rows.Count)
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

        #region Methods..

        /// <summary>
        /// Rebuilds the grid from the server for the current region, filter, sort and row window.
        /// The selected countryId is remembered so LoadDatas can use it again. With an empty region
        /// box it only clears the grid, without calling the server.
        /// </summary>
        private void LoadCountry()
        {
            string stringID = "";
            try
            {
                if (txtRegion.Text.Trim().Length > 0)
                {
                    objCountry = new Evtaren.G8Proxy.Server.Country(objCommonFunctions.StringInfo(this.Tag.ToString()));
                    if (objDataTableCountry != null)
                    {
                        objDataTableCountry.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                        if (datagridCountry.SelectedItem is DataRowView)
                        {
                            stringID = (datagridCountry.SelectedItem as DataRowView).Row["countryId"].ToString();
                        }
                        objDataTableCountry = null;
                    }
                    // The stored filter is wrapped after the region condition. For region R1 and
                    // filter "countryId Like 'IN%' ", it becomes "regionId = 'R1' AND (countryId
                    // Like 'IN%' )". The result is stored back, so a later call without a reset
                    // wraps it again.
                    if (stringExpression.Length > 0)
                    {
                        stringExpression = "regionId = '" + txtRegion.Text.Trim().Replace("'", "''") + "' AND (" + stringExpression + ")";
                    }
                    else
                    {
                        stringExpression = "regionId = '" + txtRegion.Text.Trim().Replace("'", "''") + "'";
                    }
                    // The sort is sent as column plus order, for example "countryName DESC".
                    // intTotalRecord receives the full match count for paging.
                    objDataTableCountry = objCountry.Search(stringExpression, stringShortingColumn + stringShortingOrder, intRecordFrom, intRecordTo, out intTotalRecord, out stringStatus, out stringResult);
                    if (stringStatus == "SUCCESS")
                    {
                        objCommonFunctions.LoadDatas(datagridCountry, objDataTableCountry, objCheckBoxUserHeader, "countryId", stringID);
                        // The handler is attached only after LoadDatas, so changes made while
                        // binding do not mark rows.
                        objDataTableCountry.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
                        // Focus returns to the grid unless the region box is in use, so typing in
                        // the region box is not interrupted.
                        if (objFrameworkElementCurrent != txtRegion)
                        {
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                        }
                        PageSettings();
                    }
                    else
                    {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                        datagridCountry.ItemsSource = null;
                    }
                }
                else
                {
                    datagridCountry.ItemsSource = null;
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                // Resets the user-edit flag on every path, so later row changes count as user
                // edits only after an editing path sets it again.
                GsControlUpdated.boolUpdate = false;
            }
        }

        /// <summary>
        /// A row that was never saved is removed from the table. boolSave is then cleared only if
        /// no row remains marked "I" or "U". A saved row gets delmark "Y" and is marked "U", so the
        /// next save sends the deletion. With no selection, the resulting exception is caught and
        /// shown.
        /// </summary>
        private void DeleteCountry()
        {
            try
            {
                objDataRow = (datagridCountry.SelectedItem as DataRowView).Row;
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableCountry.Rows.Remove(objDataRow);
                    if (objDataTableCountry.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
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
        /// List of reference LOV values
        /// </summary>
        private void ListReferenceLOV(GsTextBox objGsTextBox)
        {
            // Opens the region list unless ShowSingleWindow returns true for its name. The list is
            // told the id and name columns, the "Region" source, the text box to fill, and
            // LoadCountry as the callback it gets. Afterwards the LOV is hidden and focus moves on
            // when the box sits in a Grid, and the region is stored in CommonFunctions.stringID.
            bool boolTemp = false;
            ListOfValues objListOfValues;
            try
            {
                this.Cursor = Cursors.Wait;
                boolTemp = CommonFunctions.ShowSingleWindow("wndHelpWindow");
                if (!boolTemp)
                {
                    objListOfValues = new ListOfValues();
                    objListOfValues.Owner = this;
                    objListOfValues._stringID = "regionId";
                    objListOfValues._stringName = "regionName";
                    objGsTextBox.GsFieldSource = "Region";
                    objListOfValues._objGsTextBox = objGsTextBox;
                    objListOfValues.delPassDataRow = LoadCountry;
                    objListOfValues.ShowDialog();
                    if (objGsTextBox.Parent is Grid)
                    {
                        btnLOV.IsEnabled = false;
                        imgLOV.Visibility = Visibility.Hidden;
                        objGsTextBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    }
                    CommonFunctions.stringID = txtRegion.Text.Trim();
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
            finally
            {
                objListOfValues = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Applies the mouse-click checks to arrow keys. The validator runs first and refocuses the
        /// control on failure. Then ValidateValues runs for text boxes, and either failure sets
        /// Handled.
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
        /// Returns true when the value must be refused; callers copy it into Handled or Cancel. It
        /// checks only outside search mode, for non-empty, GsDBConnection boxes, with a data row
        /// selected. A server error shows its message but returns false, and an exception returns
        /// true.
        /// </summary>
        private bool ValidateValues(GsTextBox objGsTextBox)
        {
            string stringDescription = null;
            bool boolFound = false;
            try
            {
                if (!boolSearch && objGsTextBox.Text.Trim().Length > 0 && objGsTextBox.GsDBConnection && objDataGridCurrent.SelectedItem is DataRowView)
                {
                    // The region must exist and not be deleted ("N"). The region box's description
                    // is refreshed from the result.
                    if (!boolFound && objGsTextBox == txtRegion)
                    {
                        Evtaren.G8Proxy.Server.Region objregion = new Evtaren.G8Proxy.Server.Region(objCommonFunctions.StringInfo(this.Tag.ToString()));
                        stringDescription = objregion.GetDescription(txtRegion.Text.Trim(), "N", out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (stringDescription == null)
                            {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                boolFound = true;
                            }
                            else
                            {
                                txtRegion.GsDescription = stringDescription;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                    else if (!boolFound && objGsTextBox.Tag != null && objGsTextBox.Tag.ToString() == "countryId" && (objDataGridCurrent.SelectedItem as DataRowView).Row["DML_Indicator"].ToString() == "I")
                    {
                        // Checked only for the id box (Tag "countryId") on rows marked "I". The
                        // value is refused when CommonFunctions.GetDescription reports a match
                        // among the selected row's id values, or when the server returns a
                        // description for this region and id.
                        stringDescription = objCountry.GetDescription(txtRegion.Text.Trim(), objGsTextBox.Text.Trim(), "", out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (objCommonFunctions.GetDescription((objDataGridCurrent.SelectedItem as DataRowView).Row, new string[] { "countryId" }, new string[] { objGsTextBox.Text.Trim() }) || stringDescription != null)
                            {
                                objCommonFunctions.ShowInformationMessage("Duplicate " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                boolFound = true;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                }
                return boolFound;
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
                return true;
            }
        }

        /// <summary>
        /// Returns true when the caller should stop its action. Yes saves, then stops only if
        /// boolSave is still set. No discards changes and continues. Cancel returns focus to the
        /// grid and stops. Any other answer continues, and an exception stops.
        /// </summary>
        private bool SaveConfirmation()
        {
            try
            {
                objMessageBoxResult = CommonFunctions.ShowConfirmMessage();
                if (objMessageBoxResult == MessageBoxResult.Yes)
                {
                    // Called with null arguments, so BtnEdit_Click skips setting Handled.
                    BtnEdit_Click(null, null);
                    if (boolSave)
                    {
                        return true;
                    }
                }
                else if (objMessageBoxResult == MessageBoxResult.No)
                {
                    // RejectChanges removes added rows and restores modified ones to their
                    // original values, then selection goes back to row 0.
                    objDataTableCountry.RejectChanges();
                    datagridCountry.SelectedIndex = 0;
                    boolSave = false;
                    return false;
                }
                else if (objMessageBoxResult == MessageBoxResult.Cancel)
                {
                    objCommonFunctions.DataGridControlRetriveFocus(datagridCountry, null);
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

        private void Datatable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                SetDMLIndicator(e.Row);
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
        }

        /// <summary>
        /// Marks a changed row for saving. The handler is detached during its own writes, because
        /// writing DML_Flag or DML_Indicator raises RowChanged again. An added row gets DML_Flag
        /// true. A modified row not already "U" is marked "U" with audit info only when
        /// GsControlUpdated is set, and its DML_Flag is cleared either way. Both marking cases set
        /// boolSave.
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

        /// <summary>
        /// Shows "current/total" and enables the paging buttons. With 20 a page and 45 matches, the
        /// total is 2 + 1 = 3. From 41, the page is 41 / 20 = 2 plus 1 for the remainder, so 3. The
        /// box shows "3/3", with Next and Last off and First and Previous on.
        /// </summary>
        private void PageSettings()
        {
            try
            {
                int intPageTotal;
                int intPageCurrent;
                // Zero matches also count as one page, so "1/1" is shown and every paging button
                // stays off.
                if (intTotalRecord <= intMaxRow)
                {
                    intPageTotal = 1;
                }
                else
                {
                    intPageTotal = (intTotalRecord / intMaxRow) + (intTotalRecord % intMaxRow == 0 ? 0 : 1);
                }
                if (intRecordFrom <= intMaxRow)
                {
                    intPageCurrent = 1;
                }
                else
                {
                    intPageCurrent = (intRecordFrom / intMaxRow) + (intRecordFrom % intMaxRow == 0 ? 0 : 1);
                }
                txtPageNo.Text = intPageCurrent.ToString() + "/" + intPageTotal.ToString();
                // First and Previous start disabled, and the branches below turn them on only when
                // past page 1.
                btnFirst.IsEnabled = false;
                btnPrevious.IsEnabled = false;
                if (intPageTotal == 1)
                {
                    btnNext.IsEnabled = false;
                    btnLast.IsEnabled = false;
                    btnFirst.IsEnabled = false;
                    btnPrevious.IsEnabled = false;
                }
                else
                {
                    if (intPageCurrent == intPageTotal)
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
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
        }

        #endregion

        /// <summary>
        /// The bound command is available only while the LOV icon is visible. TextBox_GotFocus
        /// shows it for the region box, and leaving the box or ListReferenceLOV hides it.
        /// </summary>
        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (imgLOV.Visibility == Visibility.Visible)
                {
                    e.CanExecute = true;
                }
                else
                {
                    e.CanExecute = false;
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
            }
        }
    }
}
