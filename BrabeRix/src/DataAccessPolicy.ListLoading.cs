/*
 * Loads the group, application, business-unit, customer and warehouse lists for the
 * data-access-policy screen, and handles the check box and tab events that drive those lists. A
 * tab focus or mouse-down event first offers to save pending edits. It then clears that tab's
 * filter expression, switches the visible controls, records the active grid in objDataGridCurrent
 * and, for some tabs, reloads the user list. Each Load...List method unhooks Datatable_RowChanged
 * from the old DataTable and queries a proxy with the shared filter, sort and paging fields. It
 * then binds the result, rehooks the handler and resets GsControlUpdated.boolUpdate on every path.
 * The user lists follow the row selected in a master grid, and CheckBox_Click keeps each header
 * check box and the row's default column in step with the row-level access flags.
 */
using System;
using System.Data;
using System.Windows.Input;
using System.Collections.Generic;
using Evtaren.UserControls;
using Evtaren.G8Proxy.Server;
using Evtaren.ExceptionManager;

namespace BrabeRix
{

    public partial class DataAccessPolicy
    {
        #region Event Function

        // Event raised when a check box is click    
        private void CheckBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The finally block puts the arrow cursor back, so the wait cursor is cleared even
                // when a lookup or cast throws.
                this.Cursor = System.Windows.Input.Cursors.Wait;

                // Focus goes to btnSave and then back to the clicked check box before any count is
                // taken from the underlying DataTable below.
                btnSave.Focus();
                (sender as System.Windows.Controls.CheckBox).Focus();

                // intRecordCount holds how many rows in the grid's table are Enabled;
                // intTotalRecord only receives the out count from the lookups and is not read
                // afterwards; dataTableTemp holds the lookup result.
                int intRecordCount;
                int intTotalRecord;
                DataTable dataTableTemp;


                // objDataGridCurrent is set by the tab handlers; if it matches none of the grids
                // below, the click changes nothing but the cursor.
                if (objDataGridCurrent == datagridUserGroup)
                {

                    // Select counts over the whole table behind the selected row. If SelectedItem
                    // is not a DataRowView, the cast yields null and the NullReferenceException
                    // goes to ShowException.
                    intRecordCount = (datagridUserGroup.SelectedItem as System.Data.DataRowView).Row.Table.Select("access = 'Enabled'").Length;

                    // Checking a row can only raise the header to checked, and only when every row
                    // is Enabled; unchecking any row always clears the header.
                    if ((sender as System.Windows.Controls.CheckBox).IsChecked.GetValueOrDefault() && (sender as System.Windows.Controls.CheckBox).IsChecked.HasValue && objCheckBoxUserGroupHeader != null)
                    {
                        // Example: a table of 5 rows with 5 Enabled checks the header; with 4
                        // Enabled the header is left as it was.
                        if (intRecordCount == (datagridUserGroup.SelectedItem as System.Data.DataRowView).Row.Table.Rows.Count)
                        {
                            objCheckBoxUserGroupHeader.IsChecked = true;
                        }
                    }
                    else
                    {
                        // The header box can be null, so it is only touched when it exists.
                        if (objCheckBoxUserGroupHeader != null)
                        {
                            objCheckBoxUserGroupHeader.IsChecked = false;
                        }
                    }
                }

                else if (objDataGridCurrent == datagridUserApplication)
                {

                    // Same rule as the group grid, applied to the application grid and its header
                    // box.
                    intRecordCount = (datagridUserApplication.SelectedItem as System.Data.DataRowView).Row.Table.Select("access = 'Enabled'").Length;

                    if ((sender as System.Windows.Controls.CheckBox).IsChecked.GetValueOrDefault() && (sender as System.Windows.Controls.CheckBox).IsChecked.HasValue && objCheckBoxUserApplicationsHeader != null)
                    {
                        if (intRecordCount == (datagridUserApplication.SelectedItem as System.Data.DataRowView).Row.Table.Rows.Count)
                        {
                            objCheckBoxUserApplicationsHeader.IsChecked = true;
                        }
                    }
                    else
                    {
                        if (objCheckBoxUserApplicationsHeader != null)
                        {
                            objCheckBoxUserApplicationsHeader.IsChecked = false;
                        }
                    }
                }

                else if (objDataGridCurrent == datagridUserBU)
                {

                    // The business-unit table keeps its flag in accessRights rather than access.
                    intRecordCount = (datagridUserBU.SelectedItem as System.Data.DataRowView).Row.Table.Select("accessRights = 'Enabled'").Length;

                    // When a business unit is checked, the selected row's default is first
                    // resolved from the server before the header is updated.
                    if ((sender as System.Windows.Controls.CheckBox).IsChecked.GetValueOrDefault() && (sender as System.Windows.Controls.CheckBox).IsChecked.HasValue && objCheckBoxUserBusinessUnitHeader != null)
                    {
                        // The proxy is created lazily from ServiceSettings and reused;
                        // LoadUserBusinessUnitList also replaces it with one built from
                        // StringInfo.
                        if (objUserBusinessUnit == null)
                        {
                            objUserBusinessUnit = new BUDataAccessPolicy(objCommonFunctions.ServiceSettings(this.Tag.ToString()));
                        }
                        // Asks for records 1 to 2 of the user's enabled, non-deleted business-unit
                        // rights. Single quotes in userId are doubled so the value stays inside
                        // the string literal; for example O'Neil is sent as O''Neil.
                        dataTableTemp = objUserBusinessUnit.BULOV("accessRights = 'Enabled' AND delmark = 'N' AND userId = '" + (datagridUserBU.SelectedItem as System.Data.DataRowView).Row["userId"].ToString().Replace("'", "''") + "'", 1, 2, out intTotalRecord, out stringStatus, out stringResult);
                        // If the user already has an enabled unit, the default found there is
                        // copied. If there is none, or the result is null, the newly checked row's
                        // own bu_id becomes the default.
                        if (dataTableTemp != null && dataTableTemp.Rows.Count > 0)
                        {
                            (datagridUserBU.SelectedItem as System.Data.DataRowView).Row["default"] = dataTableTemp.Rows[0]["default"].ToString();
                        }
                        else
                        {
                            (datagridUserBU.SelectedItem as System.Data.DataRowView).Row["default"] = (datagridUserBU.SelectedItem as System.Data.DataRowView).Row["bu_id"].ToString();
                        }

                        // The header check uses the count taken before the default was written, so
                        // only the accessRights values matter here.
                        if (intRecordCount == (datagridUserBU.SelectedItem as System.Data.DataRowView).Row.Table.Rows.Count)
                        {
                            objCheckBoxUserBusinessUnitHeader.IsChecked = true;
                        }
                    }
                    else
                    {
                        // Unchecking clears the header and removes this row's default.
                        if (objCheckBoxUserBusinessUnitHeader != null)
                        {
                            objCheckBoxUserBusinessUnitHeader.IsChecked = false;

                            // Only a row that actually holds a default is written, so an empty
                            // default is left untouched.
                            if ((datagridUserBU.SelectedItem as System.Data.DataRowView).Row["default"].ToString().Length > 0)
                            {
                                (datagridUserBU.SelectedItem as System.Data.DataRowView).Row["default"] = "";
                            }
                        }
                    }
                }

                else if (objDataGridCurrent == datagridUserCustomers)
                {

                    // The customer grid also counts rows by accessRights.
                    intRecordCount = (datagridUserCustomers.SelectedItem as System.Data.DataRowView).Row.Table.Select("accessRights = 'Enabled'").Length;

                    if ((sender as System.Windows.Controls.CheckBox).IsChecked.GetValueOrDefault() && (sender as System.Windows.Controls.CheckBox).IsChecked.HasValue && objCheckBoxUserCustomersHeader != null)
                    {
                        // Created lazily from ServiceSettings and reused on later clicks.
                        if (objUserCustomers == null)
                        {
                            objUserCustomers = new CusDataAccessPolicy(objCommonFunctions.ServiceSettings(this.Tag.ToString()));
                        }
                        // Same lookup as for business units, narrowed by both userId and BeId,
                        // with quotes doubled in each value. When nothing comes back, the row's
                        // own cus_id becomes the default.
                        dataTableTemp = objUserCustomers.CusLOV("accessRights = 'Enabled' AND delmark = 'N' AND userId = '" + (datagridUserCustomers.SelectedItem as System.Data.DataRowView).Row["userId"].ToString().Replace("'", "''") + "' AND BeId = '" + (datagridUserCustomers.SelectedItem as System.Data.DataRowView).Row["BeId"].ToString().Replace("'", "''") + "'", 1, 2, out intTotalRecord, out stringStatus, out stringResult);
                        if (dataTableTemp != null && dataTableTemp.Rows.Count > 0)
                        {
                            (datagridUserCustomers.SelectedItem as System.Data.DataRowView).Row["default"] = dataTableTemp.Rows[0]["default"].ToString();
                        }
                        else
                        {
                            (datagridUserCustomers.SelectedItem as System.Data.DataRowView).Row["default"] = (datagridUserCustomers.SelectedItem as System.Data.DataRowView).Row["cus_id"].ToString();
                        }

                        // Header is set only when every customer row is Enabled, e.g. 3 of 3.
                        if (intRecordCount == (datagridUserCustomers.SelectedItem as System.Data.DataRowView).Row.Table.Rows.Count)
                        {
                            objCheckBoxUserCustomersHeader.IsChecked = true;
                        }
                    }
                    else
                    {
                        if (objCheckBoxUserCustomersHeader != null)
                        {
                            objCheckBoxUserCustomersHeader.IsChecked = false;

                            // Only a non-empty default is cleared when a customer row is
                            // unchecked.
                            if ((datagridUserCustomers.SelectedItem as System.Data.DataRowView).Row["default"].ToString().Length > 0)
                            {
                                (datagridUserCustomers.SelectedItem as System.Data.DataRowView).Row["default"] = "";
                            }
                        }
                    }
                }

                else if (objDataGridCurrent == datagridUserWarehouse)
                {

                    // In the warehouse branch, the lookup and default assignment run before the
                    // checked state is tested, so they run on uncheck as well. The clear below
                    // then runs on uncheck when the header box exists.
                    if (objUserWarehouse == null)
                    {
                        objUserWarehouse = new WarDataAccessPolicy(objCommonFunctions.ServiceSettings(this.Tag.ToString()));
                    }
                    // Filters by userId and BeId with quotes doubled. When no enabled warehouse is
                    // found, the row's own war_id is used as the default.
                    dataTableTemp = objUserWarehouse.WarLOV("accessRights = 'Enabled' AND delmark = 'N' AND userId = '" + (datagridUserWarehouse.SelectedItem as System.Data.DataRowView).Row["userId"].ToString().Replace("'", "''") + "' AND BeId = '" + (datagridUserWarehouse.SelectedItem as System.Data.DataRowView).Row["BeId"].ToString().Replace("'", "''") + "'", 1, 2, out intTotalRecord, out stringStatus, out stringResult);
                    if (dataTableTemp != null && dataTableTemp.Rows.Count > 0)
                    {
                        (datagridUserWarehouse.SelectedItem as System.Data.DataRowView).Row["default"] = dataTableTemp.Rows[0]["default"].ToString();
                    }
                    else
                    {
                        (datagridUserWarehouse.SelectedItem as System.Data.DataRowView).Row["default"] = (datagridUserWarehouse.SelectedItem as System.Data.DataRowView).Row["war_id"].ToString();
                    }

                    // Here the Enabled count is taken after the default column has been written.
                    intRecordCount = (datagridUserWarehouse.SelectedItem as System.Data.DataRowView).Row.Table.Select("accessRights = 'Enabled'").Length;

                    if ((sender as System.Windows.Controls.CheckBox).IsChecked.GetValueOrDefault() && (sender as System.Windows.Controls.CheckBox).IsChecked.HasValue && objCheckBoxUserWarehouseHeader != null)
                    {
                        if (intRecordCount == (datagridUserWarehouse.SelectedItem as System.Data.DataRowView).Row.Table.Rows.Count)
                        {
                            objCheckBoxUserWarehouseHeader.IsChecked = true;
                        }
                    }
                    else
                    {
                        if (objCheckBoxUserWarehouseHeader != null)
                        {
                            objCheckBoxUserWarehouseHeader.IsChecked = false;

                            // When a row is unchecked, a default that is present, including one
                            // just set above, is blanked.
                            if ((datagridUserWarehouse.SelectedItem as System.Data.DataRowView).Row["default"].ToString().Length > 0)
                            {
                                (datagridUserWarehouse.SelectedItem as System.Data.DataRowView).Row["default"] = "";
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Error in CheckBox_Click is handled 
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                // Runs on success and on a caught exception alike.
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        // Event raised when a tab item get focus
        // It load the data to respective data gird for tab item
        private void Tabitem_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                // While boolSearch is true, marking the event handled stops keyboard focus from
                // moving onto a tab, so tabs cannot be switched during a search.
                if (e.Source is System.Windows.Controls.TabItem)
                {
                    e.Handled = boolSearch;
                }

                // Only a focus move onto a tab item, outside a search, can switch lists.
                if (e.NewFocus is System.Windows.Controls.TabItem && boolSearch == false)
                {
                    // btnSave.Focus() returns true when focus moves to the button. With boolSave
                    // set, a true result from SaveConfirmation marks the event handled and keeps
                    // the current tab.
                    if (btnSave.Focus() && boolSave == true)
                    {
                        e.Handled = SaveConfirmation();
                    }

                    // The tab to show is taken from e.Source, not e.NewFocus.
                    if (e.Handled == false)
                    {
                        if (e.Source == tabitemUserGroup)
                        {
                            // The user-group filter is reset so the list reloads unfiltered.
                            stringUserGroupExpression = "";

                            // ControlVisibility receives a key string naming the section to show.
                            ControlVisibility("Group");

                            // Reloads access rights for the group currently selected in
                            // datagridGroup.
                            LoadUserGroupList();
                            objDataGridCurrent = datagridUserGroup;
                            // SelectedIndex values 0 to 4 follow the order group, application,
                            // business unit, customer, warehouse.
                            tabUserDAP.SelectedIndex = 0;
                        }
                        else if (e.Source == tabitemAAP)
                        {
                            // Clears the application filter before the reload.
                            stringUserApplicationsExpression = "";

                            ControlVisibility("Application");
                            // Here objDataGridCurrent is set before the list is loaded.
                            objDataGridCurrent = datagridUserApplication;
                            LoadUserApplicationList();
                            tabUserDAP.SelectedIndex = 1;
                        }
                        else if (e.Source == tabitemBU)
                        {
                            // Clears the business-unit filter before the reload.
                            stringUserBusinessUnitExpression = "";

                            ControlVisibility("BU");
                            // objDataGridCurrent is set to datagridBusinessUnit here;
                            // CheckBox_Click compares it against datagridUserBU.
                            objDataGridCurrent = datagridBusinessUnit;
                            LoadUserBusinessUnitList();
                            tabUserDAP.SelectedIndex = 2;
                        }
                        else if (e.Source == tabitemCus)
                        {
                            // The customer branch clears its filter and switches controls without
                            // loading a list here.
                            stringUserCustomersExpression = "";

                            ControlVisibility("Customer");
                            objDataGridCurrent = datagridUserCustomers;
                            tabUserDAP.SelectedIndex = 3;
                        }
                        else if (e.Source == tabitemWar)
                        {
                            // The warehouse branch likewise only clears its filter, switches
                            // controls and selects the tab.
                            stringUserWarehouseExpression = "";

                            ControlVisibility("Warehouse");
                            // objDataGridCurrent is set to datagridWarehouse; CheckBox_Click
                            // compares it against datagridUserWarehouse.
                            objDataGridCurrent = datagridWarehouse;
                            tabUserDAP.SelectedIndex = 4;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Error in Tabitem_PreviewGotKeyboardFocus is handled 
                objCommonFunctions.ShowException(ex);
            }
        }

        // Event raised when a tab item get mouse down
        // It load the data to respective data gird for tab item
        private void Tabitem_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {

                // The same search lock as in the focus handler: during a search, mouse-down on a
                // tab is swallowed.
                if (e.Source is System.Windows.Controls.TabItem)
                {
                    e.Handled = boolSearch;
                }

                if (e.Source is System.Windows.Controls.TabItem && boolSearch == false)
                {
                    // If btnSave cannot take focus, the click is marked handled and the tab does
                    // not change.
                    e.Handled = btnSave.Focus() == false;

                    // Pending changes are offered for saving; a true result from SaveConfirmation
                    // cancels the switch.
                    if (e.Handled == false && boolSave == true)
                    {
                        e.Handled = SaveConfirmation();
                    }

                    if (e.Handled == false)
                    {
                        // The branches below match those in Tabitem_PreviewGotKeyboardFocus step
                        // for step.
                        if (e.Source == tabitemUserGroup)
                        {
                            stringUserGroupExpression = "";

                            ControlVisibility("Group");

                            LoadUserGroupList();
                            objDataGridCurrent = datagridUserGroup;
                            tabUserDAP.SelectedIndex = 0;
                        }
                        else if (e.Source == tabitemAAP)
                        {
                            stringUserApplicationsExpression = "";

                            ControlVisibility("Application");
                            objDataGridCurrent = datagridUserApplication;
                            LoadUserApplicationList();
                            tabUserDAP.SelectedIndex = 1;
                        }
                        else if (e.Source == tabitemBU)
                        {
                            stringUserBusinessUnitExpression = "";

                            ControlVisibility("BU");
                            objDataGridCurrent = datagridBusinessUnit;
                            LoadUserBusinessUnitList();
                            tabUserDAP.SelectedIndex = 2;
                        }
                        else if (e.Source == tabitemCus)
                        {
                            stringUserCustomersExpression = "";

                            ControlVisibility("Customer");
                            objDataGridCurrent = datagridUserCustomers;
                            tabUserDAP.SelectedIndex = 3;
                        }
                        else if (e.Source == tabitemWar)
                        {
                            stringUserWarehouseExpression = "";

                            ControlVisibility("Warehouse");
                            objDataGridCurrent = datagridWarehouse;
                            tabUserDAP.SelectedIndex = 4;
                        }

                        // After a mouse switch, the remembered element is cleared, so later
                        // DataGridControlRetriveFocus calls receive null for it. The keyboard
                        // handler does not clear it.
                        objFrameworkElementCurrent = null;

                    }
                }
            }
            catch (Exception ex)
            {
                // Error in Tabitem_PreviewMouseDown is handled 
                objCommonFunctions.ShowException(ex);
            }
        }
        #endregion 

        #region User Defined Function

        // Function to load group detail
        private void LoadGroupList()
        {
            // intCurrentIndex is the selection to restore after binding; it stays 0 on the first
            // load, when there is no old table.
            int intCurrentIndex = 0;
            try
            {
                // A new proxy is built on every load from the connection info derived from
                // this.Tag.
                objGroups = new Evtaren.G8Proxy.Server.Groups(objCommonFunctions.StringInfo(this.Tag.ToString()));
                // The old table is unhooked before it is dropped, so it no longer calls
                // Datatable_RowChanged; the grid's selected index is kept for LoadData.
                if (objDataTableGroups != null)
                {
                    objDataTableGroups.RowChanged -= new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
                    intCurrentIndex = datagridGroup.SelectedIndex;
                    objDataTableGroups = null;
                }

                // The delmark condition is appended to the stored field itself, not to a copy.
                // Example: "x = 'A'" becomes "x = 'A' AND delmark = 'N'", and a second load
                // without a reset appends the clause again.
                if (stringGroupExpression.Length > 0)
                {
                    stringGroupExpression += " AND delmark = 'N'";
                }
                else
                {
                    stringGroupExpression = "delmark = 'N'";
                }
                // The sort argument is the column name joined directly to the order string.
                // intGroupRecordFrom and intGroupRecordTo give the page, and the total count comes
                // back in intGroupTotalRecord.
                objDataTableGroups = objGroups.Search(stringGroupExpression, stringGroupShortingColumn + stringGroupShortingOrder, intGroupRecordFrom, intGroupRecordTo, out intGroupTotalRecord, out stringStatus, out stringResult);

                // Any status other than the exact string SUCCESS is treated as a failure and
                // stringResult is shown as the message.
                if (stringStatus == "SUCCESS")
                {
                    objCommonFunctions.LoadData(datagridGroup, objDataTableGroups, null, intCurrentIndex);
                    // The change handler is attached only after LoadData has bound the new table.
                    objDataTableGroups.RowChanged += new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
                    // Focus is restored to objDataGridCurrent, whichever grid that is, along with
                    // the remembered element.
                    objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                    // Paging controls are refreshed once intGroupTotalRecord holds the new total.
                    GroupPageSettings();
                }
                else
                {
                    // Error in LoadGroupList is handled 
                    objCommonFunctions.ShowErrorMessage(stringResult);
                    // On failure the grid is emptied by binding the default view of null.
                    datagridGroup.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex)
            {
                // Error in LoadGroupList is handled 
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                // The update flag is reset on success, failure and exception.
                GsControlUpdated.boolUpdate = false;
            }
        }

        // Function to load application detail
        private void LoadApplicationList()
        {
            // The selection index of the previous application table is restored, or 0 on a first
            // load.
            int intCurrentIndex = 0;
            try
            {
                // A new proxy is built on each call.
                objApplications = new Evtaren.G8Proxy.Server.Applications(objCommonFunctions.StringInfo(this.Tag.ToString()));
                if (objDataTableApplications != null)
                {
                    // Unhook before replacing, as in LoadGroupList.
                    objDataTableApplications.RowChanged -= new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
                    intCurrentIndex = datagridApplication.SelectedIndex;
                    objDataTableApplications = null;
                }

                // Appends the delmark clause to the stored application filter, so it accumulates
                // across calls unless the field is reset.
                if (stringApplicationsExpression.Length > 0)
                {
                    stringApplicationsExpression += " AND delmark = 'N'";
                }
                else
                {
                    stringApplicationsExpression = "delmark = 'N'";
                }
                // Uses the application sort and paging fields; the total comes back in
                // intApplicationsTotalRecord.
                objDataTableApplications = objApplications.Search(stringApplicationsExpression, stringApplicationsShortingColumn + stringApplicationsShortingOrder, intApplicationsRecordFrom, intApplicationsRecordTo, out intApplicationsTotalRecord, out stringStatus, out stringResult);

                if (stringStatus == "SUCCESS")
                {
                    objCommonFunctions.LoadData(datagridApplication, objDataTableApplications, null, intCurrentIndex);
                    objDataTableApplications.RowChanged += new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
                    // Focus goes back to objDataGridCurrent with the remembered element.
                    objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);

                }
                else
                {
                    // Error in LoadApplicationList is handled 
                    objCommonFunctions.ShowErrorMessage(stringResult);
                    // On a non-SUCCESS status the application grid is emptied.
                    datagridApplication.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex)
            {
                // Error in LoadApplicationList is handled 
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                // The flag is cleared on every exit path.
                GsControlUpdated.boolUpdate = false;
            }
        }

        // Function to load business unit detail
        private void LoadBusinessUnitList()
        {
            // Holds the business-unit grid's selection for restoring after the reload.
            int intCurrentIndex = 0;
            try
            {
                // A new proxy is built on each call.
                objBusinessUnit = new Evtaren.G8Proxy.Server.BusinessUnit(objCommonFunctions.StringInfo(this.Tag.ToString()));
                if (objDataTableBusinessUnit != null)
                {
                    // The old table is unhooked before it is released.
                    objDataTableBusinessUnit.RowChanged -= new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
                    intCurrentIndex = datagridBusinessUnit.SelectedIndex;
                    objDataTableBusinessUnit = null;
                }

                // Appends delmark = 'N' to the stored business-unit filter; the field keeps the
                // appended text.
                if (stringBusinessUnitExpression.Length > 0)
                {
                    stringBusinessUnitExpression += " AND delmark = 'N'";
                }
                else
                {
                    stringBusinessUnitExpression = "delmark = 'N'";
                }
                // Searches with the business-unit sort, page bounds and out total.
                objDataTableBusinessUnit = objBusinessUnit.Search(stringBusinessUnitExpression, stringBusinessUnitShortingColumn + stringBusinessUnitShortingOrder, intBusinessUnitRecordFrom, intBusinessUnitRecordTo, out intBusinessUnitTotalRecord, out stringStatus, out stringResult);

                if (stringStatus == "SUCCESS")
                {
                    objCommonFunctions.LoadData(datagridBusinessUnit, objDataTableBusinessUnit, null, intCurrentIndex);
                    objDataTableBusinessUnit.RowChanged += new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
                    // Unlike the two loaders above, this one restores focus to
                    // datagridBusinessUnit itself.
                    objCommonFunctions.DataGridControlRetriveFocus(datagridBusinessUnit, objFrameworkElementCurrent);

                }
                else
                {
                    // Error in LoadBusinessUnitList is handled 
                    objCommonFunctions.ShowErrorMessage(stringResult);
                    // The grid is emptied when the status is not SUCCESS.
                    datagridBusinessUnit.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex)
            {
                // Error in LoadBusinessUnitList is handled 
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                // Runs on every path.
                GsControlUpdated.boolUpdate = false;
            }
        }

        // Function to load customer detail
        private void LoadCustomersList()
        {
            // Selection index carried over from the previous customer table.
            int intCurrentIndex = 0;
            try
            {
                // Both txtApplication and txtBU must hold non-blank text after trimming; otherwise
                // no server call is made and the grid is emptied. The casts throw if the controls
                // are not TextBoxes.
                if (((System.Windows.Controls.TextBox)txtApplication).Text.Trim().Length > 0 && ((System.Windows.Controls.TextBox)txtBU).Text.Trim().Length > 0)
                {
                    // Built only when both keys are present.
                    objCustomers = new Evtaren.G8Proxy.Server.CusDataAccessPolicy(objCommonFunctions.StringInfo(this.Tag.ToString()));
                    if (objDataTableCustomers != null)
                    {
                        // Unhook and remember the selection before dropping the old table.
                        objDataTableCustomers.RowChanged -= new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
                        intCurrentIndex = datagridCustomer.SelectedIndex;
                        objDataTableCustomers = null;
                    }

                    // The trimmed application and business-unit texts are passed as keys. The
                    // customer filter is passed as it stands, without an added delmark clause.
                    objDataTableCustomers = objCustomers.ListCustomer(((System.Windows.Controls.TextBox)txtApplication).Text.Trim(), ((System.Windows.Controls.TextBox)txtBU).Text.Trim(), stringCustomersExpression, stringCustomersShortingColumn + stringCustomersShortingOrder, intCustomersRecordFrom, intCustomersRecordTo, out intCustomersTotalRecord, out stringStatus, out stringResult);

                    if (stringStatus == "SUCCESS")
                    {
                        // The handler is bound after the data, focus is returned to
                        // datagridCustomer, and paging is refreshed with the new total.
                        objCommonFunctions.LoadData(datagridCustomer, objDataTableCustomers, null, intCurrentIndex);
                        objDataTableCustomers.RowChanged += new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
                        objCommonFunctions.DataGridControlRetriveFocus(datagridCustomer, objFrameworkElementCurrent);
                        CustomerPageSettings();
                    }
                    else
                    {
                        // Error in LoadCustomersList is handled 
                        objCommonFunctions.ShowErrorMessage(stringResult);
                        // A failed search empties the grid and shows stringResult.
                        datagridCustomer.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                    }
                }
                else
                {
                    // Missing application or business-unit text leaves the customer grid empty.
                    datagridCustomer.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex)
            {
                // Error in LoadCustomersList is handled 
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                // The flag is reset even when the method returns early through the empty branch.
                GsControlUpdated.boolUpdate = false;
            }

        }

        // Function to load warehouse detail
        private void LoadWarehouseList()
        {
            // Selection index carried over from the previous warehouse table.
            int intCurrentIndex = 0;
            try
            {
                // The warehouse list needs non-blank txtWarApplication and txtWarBU values;
                // otherwise the grid is cleared.
                if (((System.Windows.Controls.TextBox)txtWarApplication).Text.Trim().Length > 0 && ((System.Windows.Controls.TextBox)txtWarBU).Text.Trim().Length > 0)
                {
                    objWarehouse = new Evtaren.G8Proxy.Server.WarDataAccessPolicy(objCommonFunctions.StringInfo(this.Tag.ToString()));
                    if (objDataTableWarehouse != null)
                    {
                        // Unhook and remember the selection, as in the other loaders.
                        objDataTableWarehouse.RowChanged -= new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
                        intCurrentIndex = datagridWarehouse.SelectedIndex;
                        objDataTableWarehouse = null;
                    }

                    // The trimmed keys, the warehouse filter as it stands, the sort, the page
                    // bounds and the out total are passed to ListWarehouse.
                    objDataTableWarehouse = objWarehouse.ListWarehouse(((System.Windows.Controls.TextBox)txtWarApplication).Text.Trim(), ((System.Windows.Controls.TextBox)txtWarBU).Text.Trim(), stringWarehouseExpression, stringWarehouseShortingColumn + stringWarehouseShortingOrder, intWarehouseRecordFrom, intWarehouseRecordTo, out intWarehouseTotalRecord, out stringStatus, out stringResult);

                    if (stringStatus == "SUCCESS")
                    {
                        // The table is bound, the handler reattached, focus returned to
                        // datagridWarehouse and paging refreshed.
                        objCommonFunctions.LoadData(datagridWarehouse, objDataTableWarehouse, null, intCurrentIndex);
                        objDataTableWarehouse.RowChanged += new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
                        objCommonFunctions.DataGridControlRetriveFocus(datagridWarehouse, objFrameworkElementCurrent);
                        WarehousePageSettings();

                    }
                    else
                    {
                        // Error in LoadWarehouseList is handled 
                        objCommonFunctions.ShowErrorMessage(stringResult);
                        // A non-SUCCESS status empties the warehouse grid.
                        datagridWarehouse.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                    }
                }
                else
                {
                    // Without both keys, no search is made and the grid is emptied.
                    datagridWarehouse.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex)
            {
                // Error in LoadWarehouseList is handled 
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                // Reset on every exit path.
                GsControlUpdated.boolUpdate = false;
            }
        }

        // Function to load group access right
        private void LoadUserGroupList()
        {
            // Index of the previously selected user-group row, or 0 on a first load.
            int intCurrentIndex = 0;
            string stringKeyFieldValue = "";
            string stringKeyFieldValue2 = "";

            try
            {
                // User rights can only be loaded for a group row selected in datagridGroup; with
                // no selection the grid is emptied.
                if (datagridGroup.SelectedItem is System.Data.DataRowView)
                {
                    // A fresh proxy is built on each load.
                    objUserGroups = new Evtaren.G8Proxy.Server.UserGroups(objCommonFunctions.StringInfo(this.Tag.ToString()));

                    if (objDataTableUserGroups != null)
                    {
                        // The old table is unhooked so it stops calling Datatable_RowChanged after
                        // replacement.
                        objDataTableUserGroups.RowChanged -= new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
                        intCurrentIndex = datagridUserGroup.SelectedIndex;
                        objDataTableUserGroups = null;
                    }

                    // The selected group's groupId and groupName are passed to DAPSearch as its
                    // two key values.
                    stringKeyFieldValue = (datagridGroup.SelectedItem as System.Data.DataRowView).Row["groupId"].ToString();
                    stringKeyFieldValue2 = (datagridGroup.SelectedItem as System.Data.DataRowView).Row["groupName"].ToString();
                    // The filter is passed as it stands; the tab handlers clear it to "" before
                    // calling here.
                    objDataTableUserGroups = objUserGroups.DAPSearch(stringKeyFieldValue, stringKeyFieldValue2, stringUserGroupExpression, stringUserGroupShortingColumn + stringUserGroupShortingOrder, intUserGroupRecordFrom, intUserGroupRecordTo, out intUserGroupTotalRecord, out stringStatus, out stringResult);

                    if (stringStatus == "SUCCESS")
                    {
                        objCommonFunctions.LoadData(datagridUserGroup, objDataTableUserGroups, null, intCurrentIndex);
                        if (objCheckBoxUserGroupHeader != null)
                        {
                            // The header is checked only when the table has at least one row and
                            // every row is Enabled. An empty result gives 0 == 0, but the
                            // Rows.Count > 0 test fails, so the header stays unchecked.
                            if (objDataTableUserGroups.Rows.Count > 0 && objDataTableUserGroups.Rows.Count == objDataTableUserGroups.Select("access = 'Enabled'").Length)
                            {
                                objCheckBoxUserGroupHeader.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserGroupHeader.IsChecked = false;
                            }
                        }
                        // Reattached after the header update, so setting the header does not run
                        // the row handler for this table.
                        objDataTableUserGroups.RowChanged += new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
                        objCommonFunctions.DataGridControlRetriveFocus(datagridUserGroup, objFrameworkElementCurrent);
                        // Paging is refreshed with intUserGroupTotalRecord.
                        UserGroupPageSettings();

                    }
                    else
                    {
                        // Error in LoadUserGroupList is handled 
                        objCommonFunctions.ShowErrorMessage(stringResult);
                        // A failed search empties the user-group grid.
                        datagridUserGroup.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                    }
                }
                else
                {
                    // Reached when no group row is selected.
                    datagridUserGroup.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex)
            {
                // Error in LoadUserGroupList is handled 
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                // Reset on every path.
                GsControlUpdated.boolUpdate = false;
            }
        }

        // Function to load application access right
        private void LoadUserApplicationList()
        {
            // Previous selection in the user-application grid, restored by LoadData.
            int intCurrentIndex = 0;
            string stringKeyFieldValue = "";
            string stringKeyFieldValue2 = "";

            try
            {
                // A selected application row is required; otherwise the grid is emptied.
                if (datagridApplication.SelectedItem is System.Data.DataRowView)
                {
                    // A new proxy is built on each load.
                    objUserApplications = new Evtaren.G8Proxy.Server.clsApplicationAccessPolicy(objCommonFunctions.StringInfo(this.Tag.ToString()));

                    if (objDataTableUserApplications != null)
                    {
                        // Unhook and drop the old table, keeping the selected index.
                        objDataTableUserApplications.RowChanged -= new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
                        intCurrentIndex = datagridUserApplication.SelectedIndex;
                        objDataTableUserApplications = null;
                    }

                    // The selected application's appId and appTypeId are the two keys for
                    // DAPSearch.
                    stringKeyFieldValue = (datagridApplication.SelectedItem as System.Data.DataRowView).Row["appId"].ToString();
                    stringKeyFieldValue2 = (datagridApplication.SelectedItem as System.Data.DataRowView).Row["appTypeId"].ToString();
                    objDataTableUserApplications = objUserApplications.DAPSearch(stringKeyFieldValue, stringKeyFieldValue2, stringUserApplicationsExpression, stringUserApplicationsShortingColumn + stringUserApplicationsShortingOrder, intUserApplicationsRecordFrom, intUserApplicationsRecordTo, out intUserApplicationsTotalRecord, out stringStatus, out stringResult);

                    if (stringStatus == "SUCCESS")
                    {
                        objCommonFunctions.LoadData(datagridUserApplication, objDataTableUserApplications, null, intCurrentIndex);

                        if (objCheckBoxUserApplicationsHeader != null)
                        {
                            // Same header rule as for groups: at least one row and all access
                            // values Enabled.
                            if (objDataTableUserApplications.Rows.Count > 0 && objDataTableUserApplications.Rows.Count == objDataTableUserApplications.Select("access = 'Enabled'").Length)
                            {
                                objCheckBoxUserApplicationsHeader.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserApplicationsHeader.IsChecked = false;
                            }
                        }

                        // Handler reattached after binding; focus returns to the user-application
                        // grid.
                        objDataTableUserApplications.RowChanged += new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
                        objCommonFunctions.DataGridControlRetriveFocus(datagridUserApplication, objFrameworkElementCurrent);
                        UserApplicationPageSettings();

                    }
                    else
                    {
                        // Error in LoadUserApplicationList is handled 
                        objCommonFunctions.ShowErrorMessage(stringResult);
                        // Emptied on a non-SUCCESS status.
                        datagridUserApplication.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                    }
                }
                else
                {
                    // No application is selected, so there is nothing to list.
                    datagridUserApplication.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex)
            {
                // Error in LoadUserApplicationList is handled 
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                // Reset on every path.
                GsControlUpdated.boolUpdate = false;
            }
        }

        // Function to load business unit access right
        private void LoadUserBusinessUnitList()
        {
            // Previous selection in datagridUserBU.
            int CurrentIndex = 0;
            string stringKeyFieldValue = "";
            string stringKeyFieldValue2 = "";

            try
            {
                // Needs a row selected in datagridBusinessUnit; otherwise the grid is emptied.
                if (datagridBusinessUnit.SelectedItem is System.Data.DataRowView)
                {
                    // Replaces objUserBusinessUnit with a proxy built from StringInfo;
                    // CheckBox_Click then reuses this instance instead of creating one from
                    // ServiceSettings.
                    objUserBusinessUnit = new BUDataAccessPolicy(objCommonFunctions.StringInfo(this.Tag.ToString()));

                    if (objDataTableUserBusinessUnit != null)
                    {
                        // Unhook and drop the old table, keeping the selected index.
                        objDataTableUserBusinessUnit.RowChanged -= new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
                        CurrentIndex = datagridUserBU.SelectedIndex;
                        objDataTableUserBusinessUnit = null;
                    }

                    // The selected unit's bu_id and bu_name are the DAPSearch keys.
                    stringKeyFieldValue = (datagridBusinessUnit.SelectedItem as System.Data.DataRowView).Row["bu_id"].ToString();
                    stringKeyFieldValue2 = (datagridBusinessUnit.SelectedItem as System.Data.DataRowView).Row["bu_name"].ToString();
                    objDataTableUserBusinessUnit = objUserBusinessUnit.DAPSearch(stringKeyFieldValue, stringKeyFieldValue2, stringUserBusinessUnitExpression, stringUserBusinessUnitShortingColumn + stringUserBusinessUnitShortingOrder, intUserBusinessUnitRecordFrom, intUserBusinessUnitRecordTo, out intUserBusinessUnitTotalRecord, out stringStatus, out stringResult);

                    if (stringStatus == "SUCCESS")
                    {
                        objCommonFunctions.LoadData(datagridUserBU, objDataTableUserBusinessUnit, null, CurrentIndex);

                        if (objCheckBoxUserBusinessUnitHeader != null)
                        {
                            // The header rule counts accessRights, the business-unit flag column:
                            // it needs at least one row and all of them Enabled.
                            if (objDataTableUserBusinessUnit.Rows.Count > 0 && objDataTableUserBusinessUnit.Rows.Count == objDataTableUserBusinessUnit.Select("accessRights = 'Enabled'").Length)
                            {
                                objCheckBoxUserBusinessUnitHeader.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserBusinessUnitHeader.IsChecked = false;
                            }
                        }

                        // Reattached after binding and the header update; focus returns to
                        // datagridUserBU and paging is refreshed.
                        objDataTableUserBusinessUnit.RowChanged += new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
                        objCommonFunctions.DataGridControlRetriveFocus(datagridUserBU, objFrameworkElementCurrent);
                        UserBUPageSettings();

                    }
                    else
                    {
                        // Error in LoadUserBusinessUnitList is handled 
                        objCommonFunctions.ShowErrorMessage(stringResult);
                        // A failed search empties the grid and shows stringResult.
                        datagridUserBU.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                    }
                }
                else
                {
                    // No business unit is selected, so the user list stays empty.
                    datagridUserBU.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex)
            {
                // Error in LoadUserBusinessUnitList is handled 
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                // Reset on every exit path.
                GsControlUpdated.boolUpdate = false;
            }

        }
        #endregion
    }
}
