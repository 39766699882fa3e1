/*
 * Handles paging, record stepping, sorting, the audit button, and focus and validation events for
 * the DataAccessPolicy window's grids. Each paged grid keeps a from/to pair of record counters
 * that move in steps of intMaxRow. The First, Previous, Next and Last handlers shift that window
 * and call the grid's Load…List method, and the Sorting handler stores a column and an " ASC"/"
 * DESC" order per grid before reloading. When boolSave is set, SaveConfirmation can veto any page
 * or sort change. objDataGridCurrent, set in DataGrid_GotFocus, is the grid that record stepping,
 * the audit button and sort cleanup act on, and objFrameworkElementCurrent is the editor validated
 * before a click may reach a grid. Every handler sends exceptions to
 * objCommonFunctions.ShowException, and most show a wait cursor that a finally block restores.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Evtaren.G8Proxy.Server;
using Evtaren.UserControls;
using Evtaren.ExceptionManager;
using System.Security.Cryptography;
using GSEncyptionManager;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for DataAccessPolicy.xaml
    /// </summary>
    public partial class DataAccessPolicy : Window
    {
        /// <summary>
        /// Moves one page forward in whichever of the eight pagers raised the click. The sender is
        /// compared in turn with btnNext1 to btnNext8, and a sender that matches none of them
        /// changes no counters and reloads nothing.
        /// </summary>
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            // The wait cursor is set before the try, so the finally block below puts the arrow
            // back on every exit path, including when a Load method throws.
            this.Cursor = Cursors.Wait;
            try
            {
                // Focus is called on the clicked button first, so keyboard focus leaves whatever
                // cell or editor held it. The user is asked about saving only when that call
                // succeeds and boolSave is set. If the sender is not a Button, the null result
                // throws and the catch shows the error.
                if ((sender as Button).Focus() && boolSave)
                {
                    // SaveConfirmation's result goes into e.Handled. True cancels the page change
                    // below; false lets navigation continue.
                    e.Handled = SaveConfirmation();
                }
                // None of the branches below touch a counter or reload when the save prompt
                // cancelled.
                if (!e.Handled)
                {
                    // Group list pager, driven by intGroupTotalRecord, intGroupRecordFrom and
                    // intGroupRecordTo.
                    if (sender == btnNext1)
                    {
                        // Steps forward while the current upper bound is below the total plus one
                        // page. Example: with intGroupTotalRecord 45, intMaxRow 20 and a window of
                        // 1–20, 45 + 20 = 65 > 20, so the window becomes 21–40 and the list
                        // reloads.
                        if (intGroupTotalRecord + intMaxRow > intGroupRecordTo)
                        {
                            // From and To move by the same amount, so the window always stays
                            // intMaxRow records wide.
                            intGroupRecordFrom += intMaxRow;
                            intGroupRecordTo += intMaxRow;
                            // LoadGroupList is called only after both counters have moved. Each
                            // pager below repeats this pattern with its own total, from and to
                            // fields and its own Load method.
                            LoadGroupList();
                        }
                    }
                    else if (sender == btnNext2)
                    {
                        // Customers pager, using the same forward rule with the customers
                        // counters.
                        if (intCustomersTotalRecord + intMaxRow > intCustomersRecordTo)
                        {
                            intCustomersRecordFrom += intMaxRow;
                            intCustomersRecordTo += intMaxRow;
                            LoadCustomersList();
                        }
                    }

                    else if (sender == btnNext3)
                    {
                        // Warehouse pager, using the same forward rule with the warehouse
                        // counters.
                        if (intWarehouseTotalRecord + intMaxRow > intWarehouseRecordTo)
                        {
                            intWarehouseRecordFrom += intMaxRow;
                            intWarehouseRecordTo += intMaxRow;
                            LoadWarehouseList();
                        }
                    }

                    else if (sender == btnNext4)
                    {
                        // User group pager, using the same forward rule with the user group
                        // counters.
                        if (intUserGroupTotalRecord + intMaxRow > intUserGroupRecordTo)
                        {
                            intUserGroupRecordFrom += intMaxRow;
                            intUserGroupRecordTo += intMaxRow;
                            LoadUserGroupList();
                        }
                    }

                    else if (sender == btnNext5)
                    {
                        // User applications pager, using the same forward rule; it reloads through
                        // LoadUserApplicationList.
                        if (intUserApplicationsTotalRecord + intMaxRow > intUserApplicationsRecordTo)
                        {
                            intUserApplicationsRecordFrom += intMaxRow;
                            intUserApplicationsRecordTo += intMaxRow;
                            LoadUserApplicationList();
                        }
                    }

                    else if (sender == btnNext6)
                    {
                        // User business unit pager, using the same forward rule with its own
                        // counters.
                        if (intUserBusinessUnitTotalRecord + intMaxRow > intUserBusinessUnitRecordTo)
                        {
                            intUserBusinessUnitRecordFrom += intMaxRow;
                            intUserBusinessUnitRecordTo += intMaxRow;
                            LoadUserBusinessUnitList();
                        }
                    }

                    else if (sender == btnNext7)
                    {
                        // User customers pager, using the same forward rule with its own counters.
                        if (intUserCustomersTotalRecord + intMaxRow > intUserCustomersRecordTo)
                        {
                            intUserCustomersRecordFrom += intMaxRow;
                            intUserCustomersRecordTo += intMaxRow;
                            LoadUserCustomersList();
                        }
                    }

                    else if (sender == btnNext8)
                    {
                        // User warehouse pager, the last of the eight, using the same forward
                        // rule.
                        if (intUserWarehouseTotalRecord + intMaxRow > intUserWarehouseRecordTo)
                        {
                            intUserWarehouseRecordFrom += intMaxRow;
                            intUserWarehouseRecordTo += intMaxRow;
                            LoadUserWarehouseList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures in the save prompt or in a reload are shown to the user instead of
                // propagating out of the click handler.
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Moves one page back in the pager whose btnPrevious button raised the click, using the
        /// same save check as the forward handler.
        /// </summary>
        private void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if ((sender as Button).Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    if (sender == btnPrevious1)
                    {
                        // Steps back only when the window does not already start at record 1.
                        // Example: a window of 21–40 with intMaxRow 20 becomes 1–20; at 1–20 the
                        // click does nothing.
                        if (intGroupRecordFrom > 1)
                        {
                            // Subtracting a full page relies on windows starting at 1 plus a
                            // multiple of intMaxRow. Every handler in this file sets them that
                            // way: First and Sorting use 1, Last uses a multiple plus one, and
                            // Next and Previous move by whole pages.
                            intGroupRecordFrom -= intMaxRow;
                            intGroupRecordTo -= intMaxRow;
                            LoadGroupList();
                        }
                    }

                    else if (sender == btnPrevious2)
                    {
                        // Customers pager, using the same backward rule.
                        if (intCustomersRecordFrom > 1)
                        {
                            intCustomersRecordFrom -= intMaxRow;
                            intCustomersRecordTo -= intMaxRow;
                            LoadCustomersList();
                        }
                    }
                    else if (sender == btnPrevious3)
                    {
                        // Warehouse pager, using the same backward rule.
                        if (intWarehouseRecordFrom > 1)
                        {
                            intWarehouseRecordFrom -= intMaxRow;
                            intWarehouseRecordTo -= intMaxRow;
                            LoadWarehouseList();
                        }
                    }

                    else if (sender == btnPrevious4)
                    {
                        // User group pager, using the same backward rule.
                        if (intUserGroupRecordFrom > 1)
                        {
                            intUserGroupRecordFrom -= intMaxRow;
                            intUserGroupRecordTo -= intMaxRow;
                            LoadUserGroupList();
                        }
                    }

                    else if (sender == btnPrevious5)
                    {
                        // User applications pager, using the same backward rule.
                        if (intUserApplicationsRecordFrom > 1)
                        {
                            intUserApplicationsRecordFrom -= intMaxRow;
                            intUserApplicationsRecordTo -= intMaxRow;
                            LoadUserApplicationList();
                        }
                    }

                    else if (sender == btnPrevious6)
                    {
                        // User business unit pager, using the same backward rule.
                        if (intUserBusinessUnitRecordFrom > 1)
                        {
                            intUserBusinessUnitRecordFrom -= intMaxRow;
                            intUserBusinessUnitRecordTo -= intMaxRow;
                            LoadUserBusinessUnitList();
                        }
                    }

                    else if (sender == btnPrevious7)
                    {
                        // User customers pager, using the same backward rule.
                        if (intUserCustomersRecordFrom > 1)
                        {
                            intUserCustomersRecordFrom -= intMaxRow;
                            intUserCustomersRecordTo -= intMaxRow;
                            LoadUserCustomersList();
                        }
                    }

                    else if (sender == btnPrevious8)
                    {
                        // User warehouse pager, using the same backward rule.
                        if (intUserWarehouseRecordFrom > 1)
                        {
                            intUserWarehouseRecordFrom -= intMaxRow;
                            intUserWarehouseRecordTo -= intMaxRow;
                            LoadUserWarehouseList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Jumps to the first page of the pager whose btnFirst button raised the click. Unlike
        /// Previous, it has no guard, so the list reloads even when it is already on page one.
        /// </summary>
        private void BtnFirst_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if ((sender as Button).Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    if (sender == btnFirst1)
                    {
                        // The window is reset to records 1 through intMaxRow; the other seven
                        // pagers below do the same with their own counters.
                        intGroupRecordFrom = 1;
                        intGroupRecordTo = intMaxRow;
                        LoadGroupList();
                    }

                    else if (sender == btnFirst2)
                    {
                        intCustomersRecordFrom = 1;
                        intCustomersRecordTo = intMaxRow;
                        LoadCustomersList();
                    }

                    else if (sender == btnFirst3)
                    {
                        intWarehouseRecordFrom = 1;
                        intWarehouseRecordTo = intMaxRow;
                        LoadWarehouseList();
                    }

                    else if (sender == btnFirst4)
                    {
                        intUserGroupRecordFrom = 1;
                        intUserGroupRecordTo = intMaxRow;
                        LoadUserGroupList();
                    }

                    else if (sender == btnFirst5)
                    {
                        intUserApplicationsRecordFrom = 1;
                        intUserApplicationsRecordTo = intMaxRow;
                        LoadUserApplicationList();
                    }

                    else if (sender == btnFirst6)
                    {
                        intUserBusinessUnitRecordFrom = 1;
                        intUserBusinessUnitRecordTo = intMaxRow;
                        LoadUserBusinessUnitList();
                    }

                    else if (sender == btnFirst7)
                    {
                        intUserCustomersRecordFrom = 1;
                        intUserCustomersRecordTo = intMaxRow;
                        LoadUserCustomersList();
                    }

                    else if (sender == btnFirst8)
                    {
                        intUserWarehouseRecordFrom = 1;
                        intUserWarehouseRecordTo = intMaxRow;
                        LoadUserWarehouseList();
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Jumps to the last page of the pager whose btnLast button raised the click. The window is
        /// derived from the total record count using integer division.
        /// </summary>
        private void BtnLast_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if ((sender as Button).Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    if (sender == btnLast1)
                    {
                        // This branch handles a total that is an exact multiple of the page size.
                        // Example: total 40, intMaxRow 20 gives 40 / 20 = 2, so From = 2 * 20 - 19
                        // = 21 and To = 40.
                        if (intGroupTotalRecord % intMaxRow == 0)
                        {
                            // With zero records this branch gives From = -(intMaxRow - 1) and To =
                            // 0. An intMaxRow of zero throws DivideByZeroException on the modulo
                            // above, and the catch shows it.
                            intGroupRecordFrom = (intGroupTotalRecord / intMaxRow) * intMaxRow - (intMaxRow - 1);
                            intGroupRecordTo = (intGroupTotalRecord / intMaxRow) * intMaxRow;
                        }
                        else
                        {
                            // This branch handles a partial last page. Example: total 45,
                            // intMaxRow 20 gives 45 / 20 = 2, so From = 41 and To = 60. To runs
                            // past the total so the window keeps a full page width.
                            intGroupRecordFrom = (intGroupTotalRecord / intMaxRow) * intMaxRow + 1;
                            intGroupRecordTo = ((intGroupTotalRecord / intMaxRow) + 1) * intMaxRow;
                        }
                        // The reload runs after either branch. The remaining seven pagers repeat
                        // this formula with their own total and counters.
                        LoadGroupList();
                    }
                    else if (sender == btnLast2)
                    {
                        // Customers pager, using the same last-page formula.
                        if (intCustomersTotalRecord % intMaxRow == 0)
                        {
                            intCustomersRecordFrom = (intCustomersTotalRecord / intMaxRow) * intMaxRow - (intMaxRow - 1);
                            intCustomersRecordTo = (intCustomersTotalRecord / intMaxRow) * intMaxRow;
                        }
                        else
                        {
                            intCustomersRecordFrom = (intCustomersTotalRecord / intMaxRow) * intMaxRow + 1;
                            intCustomersRecordTo = ((intCustomersTotalRecord / intMaxRow) + 1) * intMaxRow;
                        }
                        LoadCustomersList();
                    }
                    else if (sender == btnLast3)
                    {
                        // Warehouse pager, using the same last-page formula.
                        if (intWarehouseTotalRecord % intMaxRow == 0)
                        {
                            intWarehouseRecordFrom = (intWarehouseTotalRecord / intMaxRow) * intMaxRow - (intMaxRow - 1);
                            intWarehouseRecordTo = (intWarehouseTotalRecord / intMaxRow) * intMaxRow;
                        }
                        else
                        {
                            intWarehouseRecordFrom = (intWarehouseTotalRecord / intMaxRow) * intMaxRow + 1;
                            intWarehouseRecordTo = ((intWarehouseTotalRecord / intMaxRow) + 1) * intMaxRow;
                        }
                        LoadWarehouseList();
                    }
                    else if (sender == btnLast4)
                    {
                        // User group pager, using the same last-page formula.
                        if (intUserGroupTotalRecord % intMaxRow == 0)
                        {
                            intUserGroupRecordFrom = (intUserGroupTotalRecord / intMaxRow) * intMaxRow - (intMaxRow - 1);
                            intUserGroupRecordTo = (intUserGroupTotalRecord / intMaxRow) * intMaxRow;
                        }
                        else
                        {
                            intUserGroupRecordFrom = (intUserGroupTotalRecord / intMaxRow) * intMaxRow + 1;
                            intUserGroupRecordTo = ((intUserGroupTotalRecord / intMaxRow) + 1) * intMaxRow;
                        }
                        LoadUserGroupList();
                    }
                    else if (sender == btnLast5)
                    {
                        // User applications pager, using the same last-page formula.
                        if (intUserApplicationsTotalRecord % intMaxRow == 0)
                        {
                            intUserApplicationsRecordFrom = (intUserApplicationsTotalRecord / intMaxRow) * intMaxRow - (intMaxRow - 1);
                            intUserApplicationsRecordTo = (intUserApplicationsTotalRecord / intMaxRow) * intMaxRow;
                        }
                        else
                        {
                            intUserApplicationsRecordFrom = (intUserApplicationsTotalRecord / intMaxRow) * intMaxRow + 1;
                            intUserApplicationsRecordTo = ((intUserApplicationsTotalRecord / intMaxRow) + 1) * intMaxRow;
                        }
                        LoadUserApplicationList();
                    }
                    else if (sender == btnLast6)
                    {
                        // User business unit pager, using the same last-page formula.
                        if (intUserBusinessUnitTotalRecord % intMaxRow == 0)
                        {
                            intUserBusinessUnitRecordFrom = (intUserBusinessUnitTotalRecord / intMaxRow) * intMaxRow - (intMaxRow - 1);
                            intUserBusinessUnitRecordTo = (intUserBusinessUnitTotalRecord / intMaxRow) * intMaxRow;
                        }
                        else
                        {
                            intUserBusinessUnitRecordFrom = (intUserBusinessUnitTotalRecord / intMaxRow) * intMaxRow + 1;
                            intUserBusinessUnitRecordTo = ((intUserBusinessUnitTotalRecord / intMaxRow) + 1) * intMaxRow;
                        }
                        LoadUserBusinessUnitList();
                    }
                    else if (sender == btnLast7)
                    {
                        // User customers pager, using the same last-page formula.
                        if (intUserCustomersTotalRecord % intMaxRow == 0)
                        {
                            intUserCustomersRecordFrom = (intUserCustomersTotalRecord / intMaxRow) * intMaxRow - (intMaxRow - 1);
                            intUserCustomersRecordTo = (intUserCustomersTotalRecord / intMaxRow) * intMaxRow;
                        }
                        else
                        {
                            intUserCustomersRecordFrom = (intUserCustomersTotalRecord / intMaxRow) * intMaxRow + 1;
                            intUserCustomersRecordTo = ((intUserCustomersTotalRecord / intMaxRow) + 1) * intMaxRow;
                        }
                        LoadUserCustomersList();
                    }
                    else if (sender == btnLast8)
                    {
                        // User warehouse pager, using the same last-page formula.
                        if (intUserWarehouseTotalRecord % intMaxRow == 0)
                        {
                            intUserWarehouseRecordFrom = (intUserWarehouseTotalRecord / intMaxRow) * intMaxRow - (intMaxRow - 1);
                            intUserWarehouseRecordTo = (intUserWarehouseTotalRecord / intMaxRow) * intMaxRow;
                        }
                        else
                        {
                            intUserWarehouseRecordFrom = (intUserWarehouseTotalRecord / intMaxRow) * intMaxRow + 1;
                            intUserWarehouseRecordTo = ((intUserWarehouseTotalRecord / intMaxRow) + 1) * intMaxRow;
                        }
                        LoadUserWarehouseList();
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Closes the window. There is no save prompt here, unlike the paging handlers.
        /// </summary>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Any exception raised while closing, for example by a Closing handler, is shown
                // instead of escaping the click.
                Close();
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }

        }
        /// <summary>
        /// Opens the Audit window for the row currently selected in objDataGridCurrent.
        /// </summary>
        private void BtnAuditTrial_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Here the wait cursor is set inside the try; the finally block still restores it.
                this.Cursor = Cursors.Wait;
                // The audit dialog opens only when CommonFunctions.ShowSingleWindow returns false
                // for the "ShortCutKeys1" key.
                if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                {
                    // Only a DataRowView selection is passed on. No selection, or WPF's new-item
                    // placeholder row, is not a DataRowView, so no dialog opens.
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        Audit objAudit = new Audit();
                        // The Audit window receives the selected row view through its
                        // _objDataRowView field before it is shown.
                        objAudit._objDataRowView = objDataGridCurrent.SelectedItem as DataRowView;
                        objAudit.Owner = this;
                        // With Owner set to this window and Topmost on, the dialog stays above
                        // this window. ShowDialog blocks until the user closes it.
                        objAudit.Topmost = true;
                        objAudit.ShowDialog();
                        // The reference is dropped only after the modal dialog has returned.
                        objAudit = null;
                    }

                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Selects the next row in objDataGridCurrent, the grid last recorded by DataGrid_GotFocus.
        /// </summary>
        private void BtnNextRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Focus moves to btnHome first. If btnHome cannot take focus, the whole handler
                // does nothing, and the cursor was never set to wait.
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Steps forward only when a row is selected and it is not the last one.
                        // With SelectedIndex -1 neither branch runs. Example: with 5 rows and
                        // index 2 selected, index 3 becomes selected.
                        if (objDataGridCurrent.SelectedIndex != -1 && objDataGridCurrent.SelectedIndex != (objDataGridCurrent.Items.Count - 1))
                        {
                            objDataGridCurrent.SelectedIndex = (objDataGridCurrent.SelectedIndex + 1);
                            // ScrollIntoView keeps the newly selected row visible. The grid and
                            // the current editor are then passed to DataGridControlRetriveFocus.
                            objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem);
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                        }
                        else if (objDataGridCurrent.SelectedIndex == (objDataGridCurrent.Items.Count - 1))
                        {
                            // Reaching index Count - 1 only shows a message; the selection does
                            // not wrap to the first row.
                            objCommonFunctions.ShowInformationMessage("You are in last record");
                        }
                    }
                }

            }

            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Selects the previous row in objDataGridCurrent, using the same btnHome focus gate as the
        /// next-record handler.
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
                        // Steps back only when a row is selected and it is not the first one.
                        // Example: index 3 becomes 2; at index 0 a message is shown; with -1
                        // nothing happens.
                        if (objDataGridCurrent.SelectedIndex != -1 && objDataGridCurrent.SelectedIndex != 0)
                        {
                            objDataGridCurrent.SelectedIndex = (objDataGridCurrent.SelectedIndex - 1);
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
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Selects the first row of objDataGridCurrent.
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
                        // Unlike next and previous, a SelectedIndex of -1 counts as "not first".
                        // With no selection, the first row becomes selected.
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
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Selects the last row of objDataGridCurrent.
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
                        // A SelectedIndex of -1 also passes this test. Example: with 5 rows and no
                        // selection, index 4 becomes selected.
                        if (objDataGridCurrent.SelectedIndex != (objDataGridCurrent.Items.Count - 1))
                        {
                            objDataGridCurrent.SelectedIndex = objDataGridCurrent.Items.Count - 1;
                            objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem);
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                        }
                        else if (objDataGridCurrent.SelectedIndex == (objDataGridCurrent.Items.Count - 1))
                        {
                            objCommonFunctions.ShowInformationMessage("You are in last record");
                        }
                    }
                }

            }

            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Runs when a grid gets focus. It either finishes a pending double-click focus request or
        /// records the grid as current and prepares it for editing.
        /// </summary>
        private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // boolMouseDoubleTemp is a one-shot flag. It is cleared here, so only the next
                // focus event takes this path.
                if (boolMouseDoubleTemp)
                {
                    boolMouseDoubleTemp = false;
                    // The current editor is cast to GsTextBox and its Tag is passed as a string.
                    // If that element is not a GsTextBox or its Tag is null, the call throws and
                    // the catch shows it.
                    objCommonFunctions.DataGridControlFocus(objDataGridCurrent, (objFrameworkElementCurrent as GsTextBox).Tag.ToString());
                    // Marking GotFocus handled stops it bubbling further up the element tree.
                    e.Handled = true;
                }
                else
                {
                    // This grid becomes objDataGridCurrent, which the record-stepping, audit and
                    // sorting handlers then act on.
                    objDataGridCurrent = sender as DataGrid;

                    // An edit starts only when focus came from a cell, so focus landing elsewhere
                    // in the grid does not open an editor.
                    if (e.OriginalSource is DataGridCell)
                    {
                        (sender as DataGrid).BeginEdit();
                    }

                    // Selecting all text in the current text box means the next keystroke replaces
                    // its contents.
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
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// When a cell edit ends, commits the pending values of the selected row and flags the row
        /// as changed when it has changed.
        /// </summary>
        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            DataRow drowCurrent = null;

            try
            {
                // Only a DataRowView selection is processed. A null selection or the new-item
                // placeholder skips the commit.
                if ((sender as DataGrid).SelectedItem != null && (sender as DataGrid).SelectedItem is DataRowView)
                {
                    // boolUpdate is read before EndEdit, so the decision below uses the flag's
                    // value from before this commit.
                    bool boolUpdateIndicator = GsControlUpdated.boolUpdate;

                    drowCurrent = ((DataRowView)(sender as DataGrid).SelectedItem).Row;
                    DataRowState dtrowstatBefore = drowCurrent.RowState;
                    // DataRow.EndEdit commits the proposed values. After it, RowState is Added for
                    // a new row and Modified for a previously unchanged row that was edited.
                    drowCurrent.EndEdit();

                    // A row that is still Unchanged after the commit has nothing to record.
                    if (drowCurrent.RowState != DataRowState.Unchanged)
                    {
                        // The DML indicator is set only when the update flag was already on before
                        // the commit. The layout refresh then goes to objDataGridCurrent, not
                        // necessarily the sender.
                        if (boolUpdateIndicator)
                        {
                            GsControlUpdated.boolUpdate = true;
                            SetDMLIndicator(drowCurrent);
                            objDataGridCurrent.UpdateLayout();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                // The local row reference is cleared on both the success and failure paths.
                drowCurrent = null;
            }
        }

        /// <summary>
        /// Replaces the DataGrid's built-in sort with a reload that uses a stored column and order
        /// for each of ten grids.
        /// </summary>
        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // The save check focuses btnSave rather than the sender. The prompt appears only
                // when boolSave is set, and a true answer cancels the sort.
                if (btnSave.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // Sort descriptions are cleared on objDataGridCurrent, and the event is marked
                    // handled, which stops the DataGrid's own sort. If the sender matches none of
                    // the ten grids, no sort happens at all.
                    objDataGridCurrent.Items.SortDescriptions.Clear();
                    e.Handled = true;
                    if (sender == datagridGroup)
                    {
                        // Clicking the column already stored for this grid only flips the order
                        // and keeps the current page window.
                        if (e.Column.SortMemberPath == stringGroupShortingColumn)
                        {
                            // The comparison matches " ASC" exactly, including the leading space,
                            // and any other stored value switches to " ASC". Example: clicking
                            // Name gives Name ASC on page 1, clicking again gives DESC on the same
                            // page, and a third click gives ASC.
                            if (stringGroupShortingOrder == " ASC")
                            {
                                stringGroupShortingOrder = " DESC";
                            }
                            else
                            {
                                stringGroupShortingOrder = " ASC";
                            }
                            LoadGroupList();
                        }
                        else
                        {
                            // A new column starts ascending and resets the window to the first
                            // page, so the reload begins at record 1.
                            stringGroupShortingColumn = e.Column.SortMemberPath.ToString();
                            stringGroupShortingOrder = " ASC";
                            intGroupRecordFrom = 1;
                            intGroupRecordTo = intMaxRow;
                            LoadGroupList();
                        }
                        // The first five grids call SelectLevel after reloading; the five user
                        // grids below do not.
                        SelectLevel();
                    }
                    else if (sender == datagridApplication)
                    {
                        if (e.Column.SortMemberPath == stringApplicationsShortingColumn)
                        {
                            if (stringApplicationsShortingOrder == " ASC")
                            {
                                stringApplicationsShortingOrder = " DESC";
                            }
                            else
                            {
                                stringApplicationsShortingOrder = " ASC";
                            }
                            LoadApplicationList();
                        }
                        else
                        {
                            // The application and business unit grids have their page counters
                            // reset here, although no paging handler above moves them.
                            stringApplicationsShortingColumn = e.Column.SortMemberPath.ToString();
                            stringApplicationsShortingOrder = " ASC";
                            intApplicationsRecordFrom = 1;
                            intApplicationsRecordTo = intMaxRow;
                            LoadApplicationList();
                        }
                        SelectLevel();
                    }
                    else if (sender == datagridBusinessUnit)
                    {
                        if (e.Column.SortMemberPath == stringBusinessUnitShortingColumn)
                        {
                            if (stringBusinessUnitShortingOrder == " ASC")
                            {
                                stringBusinessUnitShortingOrder = " DESC";
                            }
                            else
                            {
                                stringBusinessUnitShortingOrder = " ASC";
                            }
                            LoadBusinessUnitList();
                        }
                        else
                        {
                            stringBusinessUnitShortingColumn = e.Column.SortMemberPath.ToString();
                            stringBusinessUnitShortingOrder = " ASC";
                            intBusinessUnitRecordFrom = 1;
                            intBusinessUnitRecordTo = intMaxRow;
                            LoadBusinessUnitList();
                        }
                        SelectLevel();
                    }
                    else if (sender == datagridCustomer)
                    {
                        if (e.Column.SortMemberPath == stringCustomersShortingColumn)
                        {
                            if (stringCustomersShortingOrder == " ASC")
                            {
                                stringCustomersShortingOrder = " DESC";
                            }
                            else
                            {
                                stringCustomersShortingOrder = " ASC";
                            }
                            LoadCustomersList();
                        }
                        else
                        {
                            stringCustomersShortingColumn = e.Column.SortMemberPath.ToString();
                            stringCustomersShortingOrder = " ASC";
                            intCustomersRecordFrom = 1;
                            intCustomersRecordTo = intMaxRow;
                            LoadCustomersList();
                        }
                        SelectLevel();
                    }
                    else if (sender == datagridWarehouse)
                    {
                        if (e.Column.SortMemberPath == stringWarehouseShortingColumn)
                        {
                            if (stringWarehouseShortingOrder == " ASC")
                            {
                                stringWarehouseShortingOrder = " DESC";
                            }
                            else
                            {
                                stringWarehouseShortingOrder = " ASC";
                            }
                            LoadWarehouseList();
                        }
                        else
                        {
                            stringWarehouseShortingColumn = e.Column.SortMemberPath.ToString();
                            stringWarehouseShortingOrder = " ASC";
                            intWarehouseRecordFrom = 1;
                            intWarehouseRecordTo = intMaxRow;
                            LoadWarehouseList();
                        }
                        SelectLevel();
                    }

                    else if (sender == datagridUserGroup)
                    {
                        // User group grid: same toggle and reset rules, with no SelectLevel call
                        // afterwards.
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

                    else if (sender == datagridUserApplication)
                    {
                        // User applications grid: same toggle and reset rules.
                        if (e.Column.SortMemberPath == stringUserApplicationsShortingColumn)
                        {
                            if (stringUserApplicationsShortingOrder == " ASC")
                            {
                                stringUserApplicationsShortingOrder = " DESC";
                            }
                            else
                            {
                                stringUserApplicationsShortingOrder = " ASC";
                            }
                            LoadUserApplicationList();
                        }
                        else
                        {
                            stringUserApplicationsShortingColumn = e.Column.SortMemberPath.ToString();
                            stringUserApplicationsShortingOrder = " ASC";
                            intUserApplicationsRecordFrom = 1;
                            intUserApplicationsRecordTo = intMaxRow;
                            LoadUserApplicationList();
                        }
                    }

                    else if (sender == datagridUserBU)
                    {
                        // User business unit grid: same toggle and reset rules.
                        if (e.Column.SortMemberPath == stringUserBusinessUnitShortingColumn)
                        {
                            if (stringUserBusinessUnitShortingOrder == " ASC")
                            {
                                stringUserBusinessUnitShortingOrder = " DESC";
                            }
                            else
                            {
                                stringUserBusinessUnitShortingOrder = " ASC";
                            }
                            LoadUserBusinessUnitList();
                        }
                        else
                        {
                            stringUserBusinessUnitShortingColumn = e.Column.SortMemberPath.ToString();
                            stringUserBusinessUnitShortingOrder = " ASC";
                            intUserBusinessUnitRecordFrom = 1;
                            intUserBusinessUnitRecordTo = intMaxRow;
                            LoadUserBusinessUnitList();
                        }
                    }

                    else if (sender == datagridUserCustomers)
                    {
                        // User customers grid: same toggle and reset rules.
                        if (e.Column.SortMemberPath == stringUserCustomersShortingColumn)
                        {
                            if (stringUserCustomersShortingOrder == " ASC")
                            {
                                stringUserCustomersShortingOrder = " DESC";
                            }
                            else
                            {
                                stringUserCustomersShortingOrder = " ASC";
                            }
                            LoadUserCustomersList();
                        }
                        else
                        {
                            stringUserCustomersShortingColumn = e.Column.SortMemberPath.ToString();
                            stringUserCustomersShortingOrder = " ASC";
                            intUserCustomersRecordFrom = 1;
                            intUserCustomersRecordTo = intMaxRow;
                            LoadUserCustomersList();
                        }
                    }

                    else if (sender == datagridUserWarehouse)
                    {
                        // User warehouse grid: same toggle and reset rules.
                        if (e.Column.SortMemberPath == stringUserWarehouseShortingColumn)
                        {
                            if (stringUserWarehouseShortingOrder == " ASC")
                            {
                                stringUserWarehouseShortingOrder = " DESC";
                            }
                            else
                            {
                                stringUserWarehouseShortingOrder = " ASC";
                            }
                            LoadUserWarehouseList();
                        }
                        else
                        {
                            stringUserWarehouseShortingColumn = e.Column.SortMemberPath.ToString();
                            stringUserWarehouseShortingOrder = " ASC";
                            intUserWarehouseRecordFrom = 1;
                            intUserWarehouseRecordTo = intMaxRow;
                            LoadUserWarehouseList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Runs before a grid handles a mouse press. It validates the editor that currently has
        /// focus and can block the click.
        /// </summary>
        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GsTextBox txtBoxCurrent = null;

            try
            {
                // With no current editor, the click passes straight through.
                if (objFrameworkElementCurrent != null)
                {
                    // A click inside a text box's text area skips validation. WPF's TextBoxView
                    // type is not public, so it is matched by its full type name.
                    if (e.OriginalSource.GetType().FullName != "System.Windows.Controls.TextBoxView")
                    {
                        // The text box is kept aside for the value check below.
                        if (objFrameworkElementCurrent is GsTextBox)
                        {
                            txtBoxCurrent = objFrameworkElementCurrent as GsTextBox;
                        }

                        // A new ValidationManager is created on each press. If Validator rejects
                        // the editor, focus returns to it and the preview event is marked handled,
                        // so the grid does not act on the click.
                        objValidationManager = new GSValidationManager.ValidationManager();
                        if (!objValidationManager.Validator(objFrameworkElementCurrent as Object))
                        {
                            objFrameworkElementCurrent.Focus();
                            e.Handled = true;
                        }

                        if (!e.Handled && txtBoxCurrent != null)
                        {
                            // ValidateValues runs only when the first validator passed. A true
                            // result blocks the click the same way.
                            e.Handled = ValidateValues(txtBoxCurrent);
                        }

                        if (!e.Handled)
                        {
                            // For the five non-user grids, the selected index is recorded. This
                            // preview event runs before the grid processes the click, so the
                            // stored value is the selection from before the click.
                            if (e.Source == datagridGroup || e.Source == datagridApplication || e.Source == datagridBusinessUnit || e.Source == datagridCustomer || e.Source == datagridWarehouse)
                            {
                                intLastSelectedIndex = (sender as DataGrid).SelectedIndex;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                // The local text box reference is cleared on both the success and failure paths.
                txtBoxCurrent = null;
            }
        }
    }
}
