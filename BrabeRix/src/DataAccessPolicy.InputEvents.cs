/*
 * Wires keyboard, mouse, focus and header check box events of this window to validation, paging
 * and list reloading. The user-side lists sit on five tabs: groups, applications, business units,
 * customers and warehouses. The handlers share window state. objFrameworkElementCurrent records
 * the last focused element so focus can be handed back after a grid move. The string...AppID and
 * string...BU fields hold a filter box's text from focus time, so later handlers can compare
 * against it or restore it. Each ...RecordFrom/...RecordTo pair sets the row window that its
 * Load... method fetches. When boolSave is set, several handlers call SaveConfirmation before a
 * move, and a true result undoes the move.
 */
#region Namespaces

using System;
using System.Data;
using System.Linq;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Effects;
using Evtaren.ExceptionManager;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using Evtaren.G8Proxy.Server;
using Evtaren.UserControls;
using System.Configuration;

#endregion


namespace BrabeRix
{
    /*===================================End of User Defined assemblies===================================*/

    /// <summary>
    /// class <c>DataAccessPolicy</c>
    /// Description : Handle <c>DataAccessPolicy</c> window and wire control events to the
    /// relevant methods under right user events
    /// </summary>
    public partial class DataAccessPolicy : Window
    {
        /*====================================Delegate Code===================================*/
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Captured before anything moves, because this handler shifts the selection itself
                // before it asks about saving, and a true prompt result must put the selection
                // back on the row where the key was pressed.
                int intSelectedIndexOnKeyDown = (sender as DataGrid).SelectedIndex;
                // Up acts only when a row exists above the current one. On the first row, or with
                // no selection (index -1), the key gets no handling here, so this code never sets
                // a negative index.
                if (e.Key == Key.Up && ((sender as DataGrid).SelectedIndex > 0))
                {
                    // Both values of GsControlUpdated.boolUpdate lead to the same steps.
                    // ValidatePreviewKeyDown may mark the event handled, and only if it does not
                    // is the selection moved one row up and focus handed back.
                    if (GsControlUpdated.boolUpdate == true)
                    {
                        ValidatePreviewKeyDown(e);
                        if (e.Handled == false)
                        {
                            (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex - 1;
                            // Passes the grid together with objFrameworkElementCurrent, the
                            // element last recorded by TextBox_GotFocus, so focus handling after
                            // the move is tied to that element.
                            objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                        }
                    }
                    else
                    {
                        ValidatePreviewKeyDown(e);
                        if (e.Handled == false)
                        {
                            (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex - 1;
                            objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                        }
                    }
                    // The save prompt is considered only for events whose source is one of the
                    // five listed grids. A move in any other grid completes with no prompt.
                    if (((e.Handled == false) && ((((e.Source == datagridGroup) || (e.Source == datagridApplication)) || (e.Source == datagridBusinessUnit)) || (e.Source == datagridCustomer))) || (e.Source == datagridWarehouse))
                    {
                        if (e.Handled == false && boolSave)
                        {
                            // Pending work is found by running DataTable.Select on each user table
                            // that exists, looking for rows whose DML_INDICATOR is 'U'. One match
                            // in any of the five tables is enough. The && short-circuit skips null
                            // tables, so a table that was never loaded cannot throw here.
                            if (((((((objDataTableUserGroups != null) && (objDataTableUserGroups.Select("DML_INDICATOR = 'U'").Length > 0)) || ((objDataTableUserApplications != null) && (objDataTableUserApplications.Select("DML_INDICATOR = 'U'").Length > 0))) || ((objDataTableUserBusinessUnit != null) && (objDataTableUserBusinessUnit.Select("DML_INDICATOR = 'U'").Length > 0))) || ((objDataTableUserCustomers != null) && (objDataTableUserCustomers.Select("DML_INDICATOR = 'U'").Length > 0))) || ((objDataTableUserWarehouse != null) && (objDataTableUserWarehouse.Select("DML_INDICATOR = 'U'").Length > 0))))
                            {
                                // SaveConfirmation's result becomes Handled. True stops further
                                // key processing and triggers the undo below. False leaves the
                                // one-row move in place.
                                e.Handled = SaveConfirmation();
                                if (e.Handled)
                                {
                                    (sender as DataGrid).SelectedIndex = intSelectedIndexOnKeyDown;
                                    // Focus is handed back the same way as after the move.
                                    // Example: on row 3, Up moves to row 2, the prompt returns
                                    // true, and the selection returns to row 3.
                                    objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                                }
                            }
                        }
                    }
                }
                else if (e.Key == Key.Down && ((sender as DataGrid).SelectedIndex <= (sender as DataGrid).Items.Count))
                {
                    // Down accepts any index up to Items.Count. It then follows the same validate,
                    // move and refocus steps as Up, with the index raised by one.
                    if (GsControlUpdated.boolUpdate == true)
                    {
                        ValidatePreviewKeyDown(e);
                        if (e.Handled == false)
                        {
                            (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex + 1;
                            objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                        }
                    }
                    else
                    {
                        ValidatePreviewKeyDown(e);
                        if (e.Handled == false)
                        {
                            (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex + 1;
                            objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                        }
                    }
                    if (e.Handled == false)
                    {
                        // Only the same five grids reach the save prompt on Down. Key events from
                        // other grids move without any check for 'U' rows.
                        if (((e.Source == datagridGroup) || (e.Source == datagridApplication)) || ((e.Source == datagridBusinessUnit) || (e.Source == datagridCustomer)) || (e.Source == datagridWarehouse))
                        {
                            if (e.Handled == false && boolSave)
                            {
                                if (((((((objDataTableUserGroups != null) && (objDataTableUserGroups.Select("DML_INDICATOR = 'U'").Length > 0)) || ((objDataTableUserApplications != null) && (objDataTableUserApplications.Select("DML_INDICATOR = 'U'").Length > 0))) || ((objDataTableUserBusinessUnit != null) && (objDataTableUserBusinessUnit.Select("DML_INDICATOR = 'U'").Length > 0))) || ((objDataTableUserCustomers != null) && (objDataTableUserCustomers.Select("DML_INDICATOR = 'U'").Length > 0))) || ((objDataTableUserWarehouse != null) && (objDataTableUserWarehouse.Select("DML_INDICATOR = 'U'").Length > 0))))
                                {
                                    // A true result restores the row captured on entry. Example:
                                    // row 5 moved to row 6 and is then set back to 5.
                                    e.Handled = SaveConfirmation();
                                    if (e.Handled)
                                    {
                                        (sender as DataGrid).SelectedIndex = intSelectedIndexOnKeyDown;
                                        objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are shown to the user instead of leaving the key handler. This includes
                // a sender that is not a DataGrid, since the as casts then yield null and the
                // first member access throws.
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }
        /// <summary>
        /// Runs when an arrow key is released, after the preview handler has already dealt with the
        /// selection. It reloads the first page of the user list that belongs to the active tab.
        /// </summary>
        private void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    // Reselects the whole text of the focused GsTextBox, so after navigating,
                    // typing replaces the old value.
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        (objFrameworkElementCurrent as GsTextBox).SelectAll();
                    }

                    // Only releases on the five user-side grids trigger a reload. Arrow keys in
                    // other grids just get the text reselected.
                    if (sender == datagridGroup || sender == datagridApplication || sender == datagridBusinessUnit || sender == datagridCustomer || sender == datagridWarehouse)
                    {
                        // The tab index picks the list: 0 groups, 1 applications, 2 business
                        // units, 3 customers, 4 warehouses. Any other index reloads nothing.
                        if (tabUserDAP.SelectedIndex == 0)
                        {
                            intUserGroupRecordFrom = 1;
                            // Each branch resets paging to rows 1..PageRowCount and clears the
                            // filter expression before loading. With PageRowCount 20 the page is
                            // rows 1 to 20. A missing setting gives a null string, which
                            // Convert.ToInt32 turns into 0, so the range becomes 1..0.
                            intUserGroupRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
                            stringUserGroupExpression = "";
                            LoadUserGroupList();
                        }
                        else if (tabUserDAP.SelectedIndex == 1)
                        {
                            intUserApplicationsRecordFrom = 1;
                            intUserApplicationsRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
                            stringUserApplicationsExpression = "";
                            LoadUserApplicationList();
                        }
                        else if (tabUserDAP.SelectedIndex == 2)
                        {
                            intUserBusinessUnitRecordFrom = 1;
                            intUserBusinessUnitRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
                            stringUserBusinessUnitExpression = "";
                            LoadUserBusinessUnitList();
                        }
                        else if (tabUserDAP.SelectedIndex == 3)
                        {
                            intUserCustomersRecordFrom = 1;
                            intUserCustomersRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
                            stringUserCustomersExpression = "";
                            LoadUserCustomersList();
                        }
                        else if (tabUserDAP.SelectedIndex == 4)
                        {
                            intUserWarehouseRecordFrom = 1;
                            intUserWarehouseRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
                            stringUserWarehouseExpression = "";
                            LoadUserWarehouseList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed load or a badly formatted PageRowCount is reported here and the handler
                // returns.
                objCommonFunctions.ShowException(ex);
            }
        }
        /// <summary>
        /// Handles a mouse release on a grid. If the row changed and boolSave is set, it first asks
        /// SaveConfirmation. It then either reloads the active tab's user list from its first page,
        /// or puts the previous selection back.
        /// </summary>
        private void Datagrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Clicks whose original source is a column header are ignored, and so is every
                // click while boolSearch is true. Neither case prompts or reloads.
                if (!(e.OriginalSource is System.Windows.Controls.Primitives.DataGridColumnHeader) && boolSearch == false)
                {
                    // Compares against intLastSelectedIndex, which this handler only reads.
                    // Clicking the row that is already selected never prompts, although the list
                    // below still reloads.
                    if ((boolSave == true) && ((sender as DataGrid).SelectedIndex != intLastSelectedIndex))
                    {
                        e.Handled = SaveConfirmation();
                    }
                    if (e.Handled == false)
                    {
                        // Uses the same tab-to-list mapping and first-page reset as
                        // DataGrid_KeyUp. The page size is read from PageRowCount on every click.
                        if (tabUserDAP.SelectedIndex == 0)
                        {
                            intUserGroupRecordFrom = 1;
                            intUserGroupRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
                            stringUserGroupExpression = "";
                            LoadUserGroupList();
                        }
                        else if (tabUserDAP.SelectedIndex == 1)
                        {
                            intUserApplicationsRecordFrom = 1;
                            intUserApplicationsRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
                            stringUserApplicationsExpression = "";
                            LoadUserApplicationList();
                        }
                        else if (tabUserDAP.SelectedIndex == 2)
                        {
                            intUserBusinessUnitRecordFrom = 1;
                            intUserBusinessUnitRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
                            stringUserBusinessUnitExpression = "";
                            LoadUserBusinessUnitList();
                        }
                        else if (tabUserDAP.SelectedIndex == 3)
                        {
                            intUserCustomersRecordFrom = 1;
                            intUserCustomersRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
                            stringUserCustomersExpression = "";
                            LoadUserCustomersList();
                        }
                        else if (tabUserDAP.SelectedIndex == 4)
                        {
                            intUserWarehouseRecordFrom = 1;
                            intUserWarehouseRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
                            stringUserWarehouseExpression = "";
                            LoadUserWarehouseList();
                        }
                    }
                    else
                    {
                        (sender as DataGrid).SelectedIndex = intLastSelectedIndex;
                        // Reached only when SaveConfirmation returned true. The grid goes back to
                        // intLastSelectedIndex and focus is handed back, with no reload.
                        objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }
        /// <summary>
        /// Records the element that gained focus and snapshots filter box text.
        /// TextBox_PreviewLostKeyboardFocus and TextBox_TextChanged later rely on that snapshot.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The cursor shows wait for the duration. The finally block restores the arrow
                // even after an exception has been shown.
                this.Cursor = Cursors.Wait;
                if ((sender is GsTextBox) && !(sender as GsTextBox).GsDBConnection)
                {
                    // Only GsTextBox controls whose GsDBConnection is false write their trimmed
                    // text into the static CommonFunctions.stringID and get their text selected.
                    CommonFunctions.stringID = (sender as GsTextBox).Text.Trim();
                    (sender as GsTextBox).SelectAll();
                }
                // Every sender becomes objFrameworkElementCurrent, whether or not it is a
                // GsTextBox. A sender that is not a FrameworkElement makes this cast throw, and
                // the catch shows the error.
                objFrameworkElementCurrent = (FrameworkElement)sender;
                if (sender is GsTextBox)
                {
                    if ((sender as GsTextBox).Tag != null)
                    {
                        // Boxes tagged default, Applications or BusinessUnits turn the LOV button
                        // on. The four filter boxes also store their trimmed text. Example:
                        // txtApplication holding " A1 " stores "A1" in stringCustomerAppID.
                        if ((sender as GsTextBox).Tag.ToString() == "default" || (sender as GsTextBox).Tag.ToString() == "Applications" || (sender as GsTextBox).Tag.ToString() == "BusinessUnits")
                        {
                            if (sender == txtApplication)
                            {
                                stringCustomerAppID = txtApplication.Text.Trim();
                            }
                            else if (sender == txtBU)
                            {
                                stringCustomerBU = txtBU.Text.Trim();
                            }
                            else if (sender == txtWarApplication)
                            {
                                stringWarehouseAppID = txtWarApplication.Text.Trim();
                            }
                            else if (sender == txtWarBU)
                            {
                                stringWarehouseBU = txtWarBU.Text.Trim();
                            }
                            // btnLOV and imgLOV are shared by every LOV-enabled box. The
                            // lost-focus handler switches them off again unless focus moves onto
                            // btnLOV.
                            btnLOV.IsEnabled = true;
                            imgLOV.Visibility = Visibility.Visible;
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
        /// Decides whether focus may leave a text box. If a check fails, focus stays. Otherwise,
        /// leaving an LOV-enabled box hides the LOV button, and the dependent lists are reloaded
        /// when a filter value changed since focus was gained.
        /// </summary>
        private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // A new ValidationManager is created on every focus change. Its Validator runs on
                // e.OldFocus, the box that is losing focus.
                objValidationManager = new GSValidationManager.ValidationManager();
                if ((sender is GsTextBox) && (!objValidationManager.Validator((GsTextBox)e.OldFocus)))
                {
                    (e.OldFocus as GsTextBox).SelectAll();
                    // Marking PreviewLostKeyboardFocus as handled cancels the focus change in WPF.
                    // The invalid box keeps focus, with its text selected for retyping.
                    e.Handled = true;
                }
                if ((sender is GsTextBox) && (e.Handled == false))
                {
                    // ValidateValues is skipped only when focus is moving to btnDelete while the
                    // current grid's selected row is in the Added state. objDataGridCurrent is
                    // dereferenced only in that btnDelete case, because of && short-circuiting.
                    if (((e.NewFocus is Button) && ((Button)e.NewFocus as Button) == btnDelete && (objDataGridCurrent.SelectedItem as DataRowView) != null && (objDataGridCurrent.SelectedItem as DataRowView).Row.RowState == System.Data.DataRowState.Added) == false)
                    {
                        // The result of ValidateValues becomes Handled, so true keeps focus in the
                        // box just as a Validator failure does.
                        e.Handled = ValidateValues(sender as GsTextBox);
                    }
                }
                if (((sender is GsTextBox) && (e.Handled == false)) && (sender as GsTextBox).Tag != null)
                {
                    if ((sender as GsTextBox).Tag.ToString() == "default" || (sender as GsTextBox).Tag.ToString() == "Applications" || (sender as GsTextBox).Tag.ToString() == "BusinessUnits")
                    {
                        // When focus moves onto btnLOV itself, the button stays enabled and
                        // visible. Any other destination disables it and hides imgLOV.
                        if ((e.NewFocus is Button && (Button)e.NewFocus as Button == btnLOV) == false)
                        {
                            btnLOV.IsEnabled = false;
                            imgLOV.Visibility = Visibility.Hidden;
                            // Reloads happen only when the trimmed text differs from the snapshot
                            // taken in TextBox_GotFocus. A changed application clears txtBU and
                            // reloads both customer lists with their current paging. A changed
                            // business unit first resets both lists to rows 1..intMaxRow with no
                            // filter expression.
                            if (sender == txtApplication && txtApplication.Text.Trim() != stringCustomerAppID)
                            {
                                // Assigning txtBU.Text raises its TextChanged event. That runs
                                // TextBox_TextChanged wherever the handler is attached to txtBU,
                                // before the lists reload.
                                txtBU.Text = "";
                                LoadCustomersList();
                                LoadUserCustomersList();
                            }
                            else if (sender == txtBU && txtBU.Text.Trim() != stringCustomerBU)
                            {
                                // Example: with intMaxRow 50, both the customer list and the user
                                // customer list restart at rows 1 to 50.
                                intCustomersRecordFrom = 1;
                                intCustomersRecordTo = intMaxRow;
                                stringCustomersExpression = "";
                                LoadCustomersList();

                                intUserCustomersRecordFrom = 1;
                                intUserCustomersRecordTo = intMaxRow;
                                stringUserCustomersExpression = "";
                                LoadUserCustomersList();
                            }
                            else if (sender == txtWarApplication && txtWarApplication.Text.Trim() != stringWarehouseAppID)
                            {
                                // Warehouse boxes follow the same rules as the customer boxes. A
                                // new application clears txtWarBU and reloads both warehouse lists
                                // as currently paged. A new business unit first resets both lists
                                // to rows 1..intMaxRow.
                                txtWarBU.Text = "";
                                LoadWarehouseList();
                                LoadUserWarehouseList();
                            }
                            else if (sender == txtWarBU && txtWarBU.Text.Trim() != stringWarehouseBU)
                            {
                                intWarehouseRecordFrom = 1;
                                intWarehouseRecordTo = intMaxRow;
                                stringWarehouseExpression = "";
                                LoadWarehouseList();

                                intUserWarehouseRecordFrom = 1;
                                intUserWarehouseRecordTo = intMaxRow;
                                stringUserWarehouseExpression = "";
                                LoadUserWarehouseList();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                // A failed validation call or list load is shown. Handled keeps whatever value it
                // had before the failure.
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Shows a wait cursor while ListReferenceLOV handles the double-clicked sender with true
        /// as its second argument. The finally block then updates a flag.
        /// </summary>
        private void TextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                ListReferenceLOV(sender, true);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                // boolMouseDoubleTemp is set in finally, so it is raised even when
                // ListReferenceLOV failed. It is raised only for boxes whose direct parent is not
                // a Grid.
                if (!((sender as GsTextBox).Parent is Grid))
                {
                    boolMouseDoubleTemp = true;
                }
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// On Return, jumps one of eight paged lists to the page number typed into its page box.
        /// Any other key does nothing.
        /// </summary>
        private void TxtPageNo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (e.Key == Key.Return)
                {
                    // Box-to-list mapping: txtPageNo1 groups, 2 customers, 3 warehouses, 4 user
                    // groups, 5 user applications, 6 user business units, 7 user customers, 8 user
                    // warehouses. Each box checks against its own total record count.
                    int intTemp = 0;
                    if (sender == txtPageNo1)
                    {
                        if (Int32.TryParse(txtPageNo1.Text.Trim(), out intTemp))
                        {
                            // Accepted pages run from 1 to total / intMaxRow + 1, using integer
                            // division. Example: 45 records with intMaxRow 20 give 45 / 20 = 2, so
                            // pages 1 to 3 are accepted. An intMaxRow of 0 throws
                            // DivideByZeroException, which the catch shows.
                            if (intTemp >= 1 && intTemp <= (intGroupTotalRecord / intMaxRow) + 1)
                            {
                                // Converts a page to a 1-based inclusive row window. Example: page
                                // 3 with intMaxRow 20 gives RecordFrom (3 - 1) * 20 + 1 = 41 and
                                // RecordTo 41 + 19 = 60.
                                intGroupRecordFrom = ((intTemp - 1) * (intMaxRow)) + 1;
                                intGroupRecordTo = intGroupRecordFrom + (intMaxRow - 1);
                                LoadGroupList();
                            }
                            else
                            {
                                // An out-of-range number leaves the current paging untouched and
                                // only shows a message. Text that does not parse as an integer
                                // gets the other message.
                                MessageBox.Show("Invalid Window number");
                            }
                        }
                        else
                        {
                            MessageBox.Show("Invalid Integer format");
                        }
                    }
                    else if (sender == txtPageNo2)
                    {
                        if (Int32.TryParse(txtPageNo2.Text.Trim(), out intTemp))
                        {
                            // Same range check and formula, applied to the customer totals and the
                            // customer paging fields before LoadCustomersList runs.
                            if (intTemp >= 1 && intTemp <= (intCustomersTotalRecord / intMaxRow) + 1)
                            {
                                intCustomersRecordFrom = ((intTemp - 1) * (intMaxRow)) + 1;
                                intCustomersRecordTo = intCustomersRecordFrom + (intMaxRow - 1);
                                LoadCustomersList();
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
                    else if (sender == txtPageNo3)
                    {
                        if (Int32.TryParse(txtPageNo3.Text.Trim(), out intTemp))
                        {
                            // Warehouse paging uses its own total. Page 1 always maps to rows
                            // 1..intMaxRow.
                            if (intTemp >= 1 && intTemp <= (intWarehouseTotalRecord / intMaxRow) + 1)
                            {
                                intWarehouseRecordFrom = ((intTemp - 1) * (intMaxRow)) + 1;
                                intWarehouseRecordTo = intWarehouseRecordFrom + (intMaxRow - 1);
                                LoadWarehouseList();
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
                    else if (sender == txtPageNo4)
                    {
                        if (Int32.TryParse(txtPageNo4.Text.Trim(), out intTemp))
                        {
                            // From txtPageNo4 on, the boxes page the user-side lists that the
                            // grids and tabs reload. The same bound and window formulas apply.
                            if (intTemp >= 1 && intTemp <= (intUserGroupTotalRecord / intMaxRow) + 1)
                            {
                                intUserGroupRecordFrom = ((intTemp - 1) * (intMaxRow)) + 1;
                                intUserGroupRecordTo = intUserGroupRecordFrom + (intMaxRow - 1);
                                LoadUserGroupList();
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
                    else if (sender == txtPageNo5)
                    {
                        if (Int32.TryParse(txtPageNo5.Text.Trim(), out intTemp))
                        {
                            if (intTemp >= 1 && intTemp <= (intUserApplicationsTotalRecord / intMaxRow) + 1)
                            {
                                intUserApplicationsRecordFrom = ((intTemp - 1) * (intMaxRow)) + 1;
                                intUserApplicationsRecordTo = intUserApplicationsRecordFrom + (intMaxRow - 1);
                                LoadUserApplicationList();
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
                    else if (sender == txtPageNo6)
                    {
                        if (Int32.TryParse(txtPageNo6.Text.Trim(), out intTemp))
                        {
                            if (intTemp >= 1 && intTemp <= (intUserBusinessUnitTotalRecord / intMaxRow) + 1)
                            {
                                intUserBusinessUnitRecordFrom = ((intTemp - 1) * (intMaxRow)) + 1;
                                intUserBusinessUnitRecordTo = intUserBusinessUnitRecordFrom + (intMaxRow - 1);
                                LoadUserBusinessUnitList();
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
                    else if (sender == txtPageNo7)
                    {
                        if (Int32.TryParse(txtPageNo7.Text.Trim(), out intTemp))
                        {
                            if (intTemp >= 1 && intTemp <= (intUserCustomersTotalRecord / intMaxRow) + 1)
                            {
                                intUserCustomersRecordFrom = ((intTemp - 1) * (intMaxRow)) + 1;
                                intUserCustomersRecordTo = intUserCustomersRecordFrom + (intMaxRow - 1);
                                LoadUserCustomersList();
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
                    else if (sender == txtPageNo8)
                    {
                        if (Int32.TryParse(txtPageNo8.Text.Trim(), out intTemp))
                        {
                            // Last box: the user warehouse list is paged against
                            // intUserWarehouseTotalRecord.
                            if (intTemp >= 1 && intTemp <= (intUserWarehouseTotalRecord / intMaxRow) + 1)
                            {
                                intUserWarehouseRecordFrom = ((intTemp - 1) * (intMaxRow)) + 1;
                                intUserWarehouseRecordTo = intUserWarehouseRecordFrom + (intMaxRow - 1);
                                LoadUserWarehouseList();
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
            catch (Exception ex)
            {
                // Errors from parsing or loading a page are shown here, and finally restores the
                // cursor in every case.
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Guards edits to the four filter boxes. When boolSave is set and SaveConfirmation returns
        /// true, the box's text is put back to the value captured when it gained focus.
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Without boolSave there is no prompt, and Handled keeps the value it arrived
                // with.
                if (boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (e.Handled == true)
                {
                    // Only the four filter boxes are restored. Any other sender keeps its new text
                    // even when the prompt returned true.
                    if (sender == txtApplication)
                    {
                        // The handler is detached before the old text is written, so the
                        // assignment does not re-enter TextBox_TextChanged and prompt again, and
                        // is reattached right after. Example: txtApplication focused with "A1" is
                        // typed to "A2", the prompt returns true, and the text goes back to "A1".
                        txtApplication.TextChanged -= TextBox_TextChanged;
                        txtApplication.Text = stringCustomerAppID;
                        txtApplication.TextChanged += TextBox_TextChanged;
                    }
                    else if (sender == txtBU)
                    {
                        txtBU.TextChanged -= TextBox_TextChanged;
                        txtBU.Text = stringCustomerBU;
                        txtBU.TextChanged += TextBox_TextChanged;
                    }
                    else if (sender == txtWarApplication)
                    {
                        txtWarApplication.TextChanged -= TextBox_TextChanged;
                        txtWarApplication.Text = stringWarehouseAppID;
                        txtWarApplication.TextChanged += TextBox_TextChanged;
                    }
                    else if (sender == txtWarBU)
                    {
                        txtWarBU.TextChanged -= TextBox_TextChanged;
                        txtWarBU.Text = stringWarehouseBU;
                        txtWarBU.TextChanged += TextBox_TextChanged;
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
        /// Writes Enabled or Disabled into the clicked header's column for every row of the current
        /// grid's table. For the user business unit, customer and warehouse grids it also fills in
        /// or clears each row's default.
        /// </summary>
        private void CheckBoxHeader_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Primitives.DataGridColumnHeader objDataGridColumnHeader;
            CheckBox objCheckBox;
            DataTable objDataTableTemp;
            try
            {
                this.Cursor = Cursors.Wait;
                if (objDataGridCurrent != null)
                {
                    // Pending cell edits on the current grid go through DataGrid_CellEditEnding
                    // first, with null event arguments, before the table rows are rewritten.
                    DataGrid_CellEditEnding(objDataGridCurrent, null);
                }
                objCheckBox = sender as CheckBox;
                // The check box sits inside a column header, so the header is found by walking up
                // the visual tree. If no header is found, no data changes.
                objDataGridColumnHeader = objCommonFunctions.FindVisualParent<System.Windows.Controls.Primitives.DataGridColumnHeader>(sender as UIElement);
                if (objDataGridColumnHeader != null)
                {
                    // The SortMemberPath of the header's column names the DataTable column to
                    // write. Example: a SortMemberPath of "accessRights" writes that column in
                    // each row.
                    string frezingColumnName = objDataGridColumnHeader.Column.SortMemberPath;
                    // The table is reached through the selected row. With no selected row the
                    // click changes no data, even though the check box itself has toggled.
                    if (objDataGridCurrent.SelectedItem as DataRowView != null)
                    {
                        objDataTableTemp = (objDataGridCurrent.SelectedItem as DataRowView).Row.Table;
                        // objDataTableTemp is reused later for lookup results. The foreach keeps
                        // walking the table it started on, because its enumerator was obtained
                        // before the variable is reassigned.
                        foreach (DataRow objRow in objDataTableTemp.Rows)
                        {
                            // Every visited row sets GsControlUpdated.boolUpdate to true,
                            // whichever state the check box is in.
                            GsControlUpdated.boolUpdate = true;
                            if (objCheckBox.IsChecked == true)
                            {
                                objRow[frezingColumnName] = "Enabled";
                                // Checking fills a missing default only. An empty default on a
                                // user business unit row is looked up from the service, and a
                                // non-empty default is kept.
                                if (objDataGridCurrent == datagridUserBU && objRow["default"].ToString().Length == 0)
                                {
                                    if (objUserBusinessUnit == null)
                                    {
                                        // The service proxy is created once and kept in
                                        // objUserBusinessUnit. It is configured from
                                        // ServiceSettings using this window's Tag.
                                        objUserBusinessUnit = new Evtaren.G8Proxy.Server.BUDataAccessPolicy(objCommonFunctions.ServiceSettings(this.Tag.ToString()));
                                    }
                                    int intTotalRecord;
                                    // The filter text is built by concatenation. Single quotes in
                                    // userId are doubled so the value stays inside its quoted
                                    // literal. Rows 1 to 2 are requested, and the total, status
                                    // and result come back through out parameters.
                                    objDataTableTemp = objUserBusinessUnit.BULOV("accessRights = 'Enabled' AND delmark = 'N' AND userId = '" + objRow["userId"].ToString().Replace("'", "''") + "'", 1, 2, out intTotalRecord, out stringStatus, out stringResult);
                                    if (objDataTableTemp != null && objDataTableTemp.Rows.Count > 0)
                                    {
                                        // The first returned row supplies the default. With no
                                        // rows, the row's own bu_id becomes the default. Example:
                                        // a row with bu_id B2 and no enabled entries for its user
                                        // on the service gets default B2.
                                        objRow["default"] = objDataTableTemp.Rows[0]["default"].ToString();
                                    }
                                    else
                                    {
                                        objRow["default"] = objRow["bu_id"].ToString();
                                    }
                                }
                                else if (objDataGridCurrent == datagridUserCustomers && objRow["default"].ToString().Length == 0)
                                {
                                    if (objUserCustomers == null)
                                    {
                                        objUserCustomers = new Evtaren.G8Proxy.Server.CusDataAccessPolicy(objCommonFunctions.ServiceSettings(this.Tag.ToString()));
                                    }
                                    int intTotalRecord;
                                    // Customers also filter on BeId, with quotes doubled the same
                                    // way. With no match the row falls back to its own cus_id.
                                    objDataTableTemp = objUserCustomers.CusLOV("accessRights = 'Enabled' AND delmark = 'N' AND userId = '" + objRow["userId"].ToString().Replace("'", "''") + "' AND BeId = '" + objRow["BeId"].ToString().Replace("'", "''") + "'", 1, 2, out intTotalRecord, out stringStatus, out stringResult);
                                    if (objDataTableTemp != null && objDataTableTemp.Rows.Count > 0)
                                    {
                                        objRow["default"] = objDataTableTemp.Rows[0]["default"].ToString();
                                    }
                                    else
                                    {
                                        objRow["default"] = objRow["cus_id"].ToString();
                                    }
                                }
                                else if (objDataGridCurrent == datagridUserWarehouse && objRow["default"].ToString().Length == 0)
                                {
                                    if (objUserWarehouse == null)
                                    {
                                        objUserWarehouse = new Evtaren.G8Proxy.Server.WarDataAccessPolicy(objCommonFunctions.ServiceSettings(this.Tag.ToString()));
                                    }
                                    int intTotalRecord;
                                    // Warehouses mirror customers, using WarLOV, userId and BeId,
                                    // with a war_id fallback.
                                    objDataTableTemp = objUserWarehouse.WarLOV("accessRights = 'Enabled' AND delmark = 'N' AND userId = '" + objRow["userId"].ToString().Replace("'", "''") + "' AND BeId = '" + objRow["BeId"].ToString().Replace("'", "''") + "'", 1, 2, out intTotalRecord, out stringStatus, out stringResult);
                                    if (objDataTableTemp != null && objDataTableTemp.Rows.Count > 0)
                                    {
                                        objRow["default"] = objDataTableTemp.Rows[0]["default"].ToString();
                                    }
                                    else
                                    {
                                        objRow["default"] = objRow["war_id"].ToString();
                                    }
                                }
                            }
                            else
                            {
                                // Unchecking writes Disabled and clears any non-empty default on
                                // the three user grids. Rows in other grids only get the column
                                // value.
                                objRow[frezingColumnName] = "Disabled";
                                if (objDataGridCurrent == datagridUserBU && objRow["default"].ToString().Length > 0)
                                {
                                    objRow["default"] = "";
                                }
                                else if (objDataGridCurrent == datagridUserCustomers && objRow["default"].ToString().Length > 0)
                                {
                                    objRow["default"] = "";
                                }
                                else if (objDataGridCurrent == datagridUserWarehouse && objRow["default"].ToString().Length > 0)
                                {
                                    objRow["default"] = "";
                                }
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
                // Locals are cleared and the arrow cursor restored whether or not an exception was
                // shown.
                objDataGridColumnHeader = null;
                objCheckBox = null;
                objDataTableTemp = null;
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Sets up the user group header check box the first time its Loaded event fires. It is
        /// checked only when the user group table has rows and every row's access is Enabled.
        /// </summary>
        private void HeaderCheckBox1_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Later Loaded events do nothing because the field is already set. The first check
                // box instance stays cached, and its state is not recalculated here.
                if (objCheckBoxUserGroupHeader == null)
                {
                    objCheckBoxUserGroupHeader = sender as CheckBox;
                    // Example: 8 rows with 8 Enabled gives checked. 8 rows with 7 Enabled, no
                    // rows, or a null table all give unchecked.
                    if ((objDataTableUserGroups != null) && objDataTableUserGroups.Rows.Count > 0 && (objDataTableUserGroups.Rows.Count == objDataTableUserGroups.Select("access = 'Enabled'").Length))
                    {
                        objCheckBoxUserGroupHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxUserGroupHeader.IsChecked = false;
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
        /// Same first-load rule for the user applications table, also matched on the access column.
        /// </summary>
        private void HeaderCheckBox2_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (objCheckBoxUserApplicationsHeader == null)
                {
                    objCheckBoxUserApplicationsHeader = sender as CheckBox;
                    if ((objDataTableUserApplications != null) && objDataTableUserApplications.Rows.Count > 0 && (objDataTableUserApplications.Rows.Count == objDataTableUserApplications.Select("access = 'Enabled'").Length))
                    {
                        objCheckBoxUserApplicationsHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxUserApplicationsHeader.IsChecked = false;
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
        /// User business unit rows are matched on accessRights rather than access.
        /// </summary>
        private void HeaderCheckBox3_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (objCheckBoxUserBusinessUnitHeader == null)
                {
                    objCheckBoxUserBusinessUnitHeader = sender as CheckBox;
                    if ((objDataTableUserBusinessUnit != null) && objDataTableUserBusinessUnit.Rows.Count > 0 && (objDataTableUserBusinessUnit.Rows.Count == objDataTableUserBusinessUnit.Select("accessRights = 'Enabled'").Length))
                    {
                        objCheckBoxUserBusinessUnitHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxUserBusinessUnitHeader.IsChecked = false;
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
        /// Customer rows use accessRights as well. An empty or null table leaves the box unchecked.
        /// </summary>
        private void HeaderCheckBox4_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (objCheckBoxUserCustomersHeader == null)
                {
                    objCheckBoxUserCustomersHeader = sender as CheckBox;
                    if ((objDataTableUserCustomers != null) && objDataTableUserCustomers.Rows.Count > 0 && (objDataTableUserCustomers.Rows.Count == objDataTableUserCustomers.Select("accessRights = 'Enabled'").Length))
                    {
                        objCheckBoxUserCustomersHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxUserCustomersHeader.IsChecked = false;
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
        /// Warehouse rows use accessRights. The first instance is cached in
        /// objCheckBoxUserWarehouseHeader, like the other four.
        /// </summary>
        private void HeaderCheckBox5_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (objCheckBoxUserWarehouseHeader == null)
                {
                    objCheckBoxUserWarehouseHeader = sender as CheckBox;
                    if ((objDataTableUserWarehouse != null) && objDataTableUserWarehouse.Rows.Count > 0 && (objDataTableUserWarehouse.Rows.Count == objDataTableUserWarehouse.Select("accessRights = 'Enabled'").Length))
                    {
                        objCheckBoxUserWarehouseHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxUserWarehouseHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }
        /*====================================End of delegate Code===================================*/
        /*====================================End of Class===================================*/
    }
}
