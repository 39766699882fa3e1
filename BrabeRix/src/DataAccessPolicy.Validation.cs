/*
 * Keeps the access-policy window's customer and warehouse grids and its lookup boxes in step with
 * server data. LoadUserCustomersList and LoadUserWarehouseList fetch per-user access rows for the
 * selected customer or warehouse under the application and business-unit filter boxes. Around each
 * reload they detach the Datatable_RowChanged handler and attach it again afterwards, so
 * SetDMLIndicator only sees edits made after the load and can set the DML columns and the shared
 * boolSave flag. ListReferenceLOV and ValidateValues choose their lookup by comparing the sending
 * text box and objDataGridCurrent. SaveConfirmation then saves or rolls back the current tab's
 * table depending on boolSave.
 */
#pragma warning disable 1591

namespace BrabeRix {
    
    
    /// <summary>
    /// DataAccessPolicy
    /// </summary>
    public partial class DataAccessPolicy : System.Windows.Window {

        /// <summary>
        /// Works only when a customer row is selected and both the application and business-unit
        /// boxes hold non-blank text; otherwise the grid is emptied. A new proxy is built on every
        /// call. The finally block clears GsControlUpdated.boolUpdate whatever the outcome, so
        /// SetDMLIndicator stops treating later row changes as user edits until that flag is set
        /// again.
        /// </summary>
        private void LoadUserCustomersList() {
            //Remove current datagridrow attach Events and find the selected line of the datagrid
            int intIndex = 0;
            string stringParentID = "";
            string stringParentName = "";
            try {
                // SelectedItem must be a DataRowView because the CUS_ID and CUS_NAME columns are
                // read from its Row below.
                if (datagridCustomer.SelectedItem is System.Data.DataRowView && txtApplication.Text.Trim().Length > 0 && txtBU.Text.Trim().Length > 0) {
                    objUserCustomers = new Evtaren.G8Proxy.Server.CusDataAccessPolicy(objCommonFunctions.StringInfo(this.Tag.ToString()));
                    if (objDataTableUserCustomers != null) {
                        // Detaches the handler from the outgoing table before dropping it, and
                        // records the grid's selected index so it can be passed to LoadData. On
                        // the first load there is no old table, so the index stays 0.
                        objDataTableUserCustomers.RowChanged -= new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
                        intIndex = datagridUserCustomers.SelectedIndex;
                        objDataTableUserCustomers = null;
                    }
                    // The selected customer's id and name become the parent key for the server
                    // search; ToString turns a DBNull cell into an empty string.
                    stringParentID = (datagridCustomer.SelectedItem as System.Data.DataRowView).Row["CUS_ID"].ToString();
                    stringParentName = (datagridCustomer.SelectedItem as System.Data.DataRowView).Row["CUS_NAME"].ToString();
                    // The sort argument is the column and order strings joined with no separator.
                    // The record range comes from intUserCustomersRecordFrom and
                    // intUserCustomersRecordTo, and the server returns the full total through
                    // intUserCustomersTotalRecord.
                    objDataTableUserCustomers = objUserCustomers.DAPSearch(stringParentID, stringParentName, txtApplication.Text.Trim(), txtBU.Text.Trim(), stringUserCustomersExpression, stringUserCustomersShortingColumn + stringUserCustomersShortingOrder, intUserCustomersRecordFrom, intUserCustomersRecordTo, out intUserCustomersTotalRecord, out stringStatus, out stringResult);
                    // Only the exact status text SUCCESS counts as success; any other status goes
                    // to the error path with stringResult as the message.
                    if (stringStatus == "SUCCESS") {
                        objCommonFunctions.LoadData(datagridUserCustomers, objDataTableUserCustomers, null, intIndex);
                        if (objCheckBoxUserCustomersHeader != null) {
                            // The header box is checked only when the table has rows and every one
                            // of them has accessRights 'Enabled'. Example: 3 rows with 3 enabled
                            // gives checked; 3 rows with 2 enabled gives unchecked; 0 rows gives
                            // unchecked, because an empty table would otherwise count as all
                            // enabled.
                            if (objDataTableUserCustomers.Rows.Count > 0 && objDataTableUserCustomers.Rows.Count == objDataTableUserCustomers.Select("accessRights = 'Enabled'").Length) {
                                objCheckBoxUserCustomersHeader.IsChecked = true;
                            }
                            else {
                                objCheckBoxUserCustomersHeader.IsChecked = false;
                            }
                        }
                        // Attached only after the grid is filled and the header box is set, so the
                        // loading steps are not recorded as edits. It is attached only on success;
                        // on failure the new table has no handler.
                        objDataTableUserCustomers.RowChanged += new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
                        // Returns focus to the grid, passing the element that last had focus.
                        objCommonFunctions.DataGridControlRetriveFocus(datagridUserCustomers, objFrameworkElementCurrent);
                        // Runs only on the success path, after the total record count has been
                        // filled in by the search.
                        UserCustomerPageSettings();
                    }
                    else {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                        // Binding the default view of null clears the grid, so rows from the
                        // previous selection don't stay visible after a failed search.
                        datagridUserCustomers.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                    }
                }
                else {
                    // A missing selection or a blank filter box clears the grid instead of
                    // searching with partial criteria.
                    datagridUserCustomers.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (System.Exception objException) {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            finally {
                // Runs on success, on failure and after an exception.
                Evtaren.UserControls.GsControlUpdated.boolUpdate = false;
            }
        }
        
        /// <summary>
        /// Warehouse version of LoadUserCustomersList. It uses the WAR_ID and WAR_NAME columns of
        /// the selected warehouse row, the txtWarApplication and txtWarBU boxes, and the warehouse
        /// proxy, table, header box and paging fields. It has the same rules for detaching and
        /// reattaching the handler, updating the header box and clearing the grid.
        /// </summary>
        private void LoadUserWarehouseList() {
            //Remove current datagridrow attach Events and find the selected line of the datagrid
            int intIndex = 0;
            string stringParentID = "";
            string stringParentName = "";
            try {
                // Both warehouse filter boxes must be non-blank, as on the customer tab.
                if (datagridWarehouse.SelectedItem is System.Data.DataRowView && txtWarApplication.Text.Trim().Length > 0 && txtWarBU.Text.Trim().Length > 0) {
                    objUserWarehouse = new Evtaren.G8Proxy.Server.WarDataAccessPolicy(objCommonFunctions.StringInfo(this.Tag.ToString()));
                    if (objDataTableUserWarehouse != null) {
                        // Same detach-then-drop step as the customer list, so the discarded table
                        // can no longer raise Datatable_RowChanged.
                        objDataTableUserWarehouse.RowChanged -= new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
                        intIndex = datagridUserWarehouse.SelectedIndex;
                        objDataTableUserWarehouse = null;
                    }
                    stringParentID = (datagridWarehouse.SelectedItem as System.Data.DataRowView).Row["WAR_ID"].ToString();
                    stringParentName = (datagridWarehouse.SelectedItem as System.Data.DataRowView).Row["WAR_NAME"].ToString();
                    // Same paging and sorting arguments as the customer search, taken from the
                    // warehouse fields.
                    objDataTableUserWarehouse = objUserWarehouse.DAPSearch(stringParentID, stringParentName, txtWarApplication.Text.Trim(), txtWarBU.Text.Trim(), stringUserWarehouseExpression, stringUserWarehouseShortingColumn + stringUserWarehouseShortingOrder, intUserWarehouseRecordFrom, intUserWarehouseRecordTo, out intUserWarehouseTotalRecord, out stringStatus, out stringResult);
                    if (stringStatus == "SUCCESS") {
                        objCommonFunctions.LoadData(datagridUserWarehouse, objDataTableUserWarehouse, null, intIndex);
                        if (objCheckBoxUserWarehouseHeader != null) {
                            // Checked only when every row is enabled and there is at least one
                            // row.
                            if (objDataTableUserWarehouse.Rows.Count > 0 && objDataTableUserWarehouse.Rows.Count == objDataTableUserWarehouse.Select("accessRights = 'Enabled'").Length) {
                                objCheckBoxUserWarehouseHeader.IsChecked = true;
                            }
                            else {
                                objCheckBoxUserWarehouseHeader.IsChecked = false;
                            }
                        }
                        // Attached after loading so the fill is not marked as a pending change.
                        objDataTableUserWarehouse.RowChanged += new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
                        objCommonFunctions.DataGridControlRetriveFocus(datagridUserWarehouse, objFrameworkElementCurrent);
                        UserWarehousePageSettings();
                    }
                    else {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                        datagridUserWarehouse.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                    }
                }
                else {
                    // Clears the grid when no warehouse is selected or a filter box is blank.
                    datagridUserWarehouse.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (System.Exception objException) {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            finally {
                Evtaren.UserControls.GsControlUpdated.boolUpdate = false;
            }
        }
        
        /// <summary>
        /// Opens the list-of-values dialog for a lookup text box. It sets the id and name columns,
        /// the field source and, for user-grid cells, a parent filter, all chosen by comparing
        /// sender with known boxes in order; the first match wins. After the modal dialog closes,
        /// the box's text either reloads the filter lists (search boxes) or is written into the
        /// selected grid row (edit mode). boolButton picks how focus is returned in edit mode.
        /// </summary>
        private void ListReferenceLOV(object sender, bool boolButton) {
            bool boolNotActive = false;
            BrabeRix.ListOfValues objListOfValues;
            try {
                // The wait cursor is reset to the arrow in the finally block on every path.
                this.Cursor = System.Windows.Input.Cursors.Wait;
                // When this returns true, none of the dialog work below runs and only the cursor
                // is reset.
                boolNotActive = BrabeRix.CommonFunctions.ShowSingleWindow("wndHelpWindow");
                if (!boolNotActive) {
                    objListOfValues = new BrabeRix.ListOfValues();
                    objListOfValues.Owner = this;
                    // Both tabs' application boxes share the same appId/appName columns and field
                    // source.
                    if (sender == txtApplication || sender == txtWarApplication) {
                        objListOfValues._stringID = "appId";
                        objListOfValues._stringName = "appName";
                        (sender as Evtaren.UserControls.GsTextBox).GsFieldSource = "Applications";
                    }
                    else if (sender == txtBU) {
                        // Business-unit filter box on the customer tab.
                        objListOfValues._stringID = "bu_id";
                        objListOfValues._stringName = "bu_name";
                        (sender as Evtaren.UserControls.GsTextBox).GsFieldSource = "BusinessUnitnit";
                    }
                    else if (sender == txtWarBU) {
                        // Business-unit filter box on the warehouse tab; it is set up the same way
                        // as txtBU.
                        objListOfValues._stringID = "bu_id";
                        objListOfValues._stringName = "bu_name";
                        (sender as Evtaren.UserControls.GsTextBox).GsFieldSource = "BusinessUnitnit";
                    }
                    else if ((sender as Evtaren.UserControls.GsTextBox).Tag != null && (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "default" && objDataGridCurrent == datagridUserBU) {
                        objListOfValues._stringID = "bu_id";
                        objListOfValues._stringName = "bu_name";
                        (sender as Evtaren.UserControls.GsTextBox).GsFieldSource = "BUDAP";
                        // Limits the lookup to the selected row's user. The access table is handed
                        // to the dialog as well.
                        objListOfValues._stringParentExpression = "userId = '" + ((datagridUserBU.SelectedItem as System.Data.DataRowView).Row["userId"].ToString()) + "'";
                        objListOfValues._objDataTableAccess = objDataTableUserBusinessUnit;
                    }
                    else if ((sender as Evtaren.UserControls.GsTextBox).Tag != null && (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "default" && objDataGridCurrent == datagridUserCustomers) {
                        objListOfValues._stringID = "cus_id";
                        objListOfValues._stringName = "cus_name";
                        (sender as Evtaren.UserControls.GsTextBox).GsFieldSource = "CUSDAP";
                        // Adds the application and business-unit filter values to the user filter.
                        // Single quotes in them are doubled so they stay inside the DataTable
                        // expression literals; for example O'Neil becomes O''Neil.
                        objListOfValues._stringParentExpression = "userId = '" + ((datagridUserCustomers.SelectedItem as System.Data.DataRowView).Row["userId"].ToString()) + "' AND appId ='" + txtApplication.Text.Trim().Replace("'", "''") + "' AND BeId ='" + txtBU.Text.Trim().Replace("'", "''") + "'";
                        objListOfValues._objDataTableAccess = objDataTableUserCustomers;
                    }
                    else if ((sender as Evtaren.UserControls.GsTextBox).Tag != null && (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "default" && objDataGridCurrent == datagridUserWarehouse) {
                        objListOfValues._stringID = "war_id";
                        objListOfValues._stringName = "war_name";
                        (sender as Evtaren.UserControls.GsTextBox).GsFieldSource = "WARDUP";
                        // Same filter as the customer cell, built from the warehouse tab's filter
                        // boxes.
                        objListOfValues._stringParentExpression = "userId = '" + ((datagridUserWarehouse.SelectedItem as System.Data.DataRowView).Row["userId"].ToString()) + "' AND appId ='" + txtWarApplication.Text.Trim().Replace("'", "''") + "' AND BeId ='" + txtWarBU.Text.Trim().Replace("'", "''") + "'";
                        objListOfValues._objDataTableAccess = objDataTableUserWarehouse;
                    }
                    // The code below reads this same box's Text after the modal dialog returns.
                    objListOfValues._objGsTextBox = (sender as Evtaren.UserControls.GsTextBox);
                    // Blocks until the dialog closes.
                    objListOfValues.ShowDialog();
                    #region "This is for search criteria"
                    // Boxes placed directly in a Grid panel are treated as search filters, not
                    // grid cell editors.
                    if ((sender as Evtaren.UserControls.GsTextBox).Parent is System.Windows.Controls.Grid) {
                        if (sender == txtApplication) {
                            // Reloads only if the application differs from stringCustomerAppID. A
                            // new application clears the business unit and its name, so the
                            // customer lists are reloaded with a blank BU and come back empty.
                            if (txtApplication.Text.Trim() != this.stringCustomerAppID) {
                                txtBU.Text = "";
                                txtBUName.Text = "";
                                LoadCustomersList();
                                LoadUserCustomersList();
                                btnLOV.IsEnabled = false;
                                imgLOV.Visibility = System.Windows.Visibility.Collapsed;
                            }
                        }
                        else if (sender == txtBU) {
                            // A changed business unit reloads both customer lists but keeps the
                            // application.
                            if (txtBU.Text.Trim() != this.stringCustomerBU) {
                                LoadCustomersList();
                                LoadUserCustomersList();
                                btnLOV.IsEnabled = false;
                                imgLOV.Visibility = System.Windows.Visibility.Collapsed;
                            }
                        }
                        else if (sender == txtWarApplication) {
                            // Warehouse counterpart: a new application clears the warehouse
                            // business unit before reloading.
                            if (txtWarApplication.Text.Trim() != this.stringWarehouseAppID) {
                                txtWarBU.Text = "";
                                txtWarBUName.Text = "";
                                LoadWarehouseList();
                                LoadUserWarehouseList();
                                btnLOV.IsEnabled = false;
                                imgLOV.Visibility = System.Windows.Visibility.Collapsed;
                            }
                        }
                        else if (sender == txtWarBU) {
                            // Reloads the warehouse lists only when the business unit differs from
                            // stringWarehouseBU.
                            if (txtWarBU.Text.Trim() != this.stringWarehouseBU) {
                                LoadWarehouseList();
                                LoadUserWarehouseList();
                                btnLOV.IsEnabled = false;
                                imgLOV.Visibility = System.Windows.Visibility.Collapsed;
                            }
                        }
                        // Runs for every search box, changed or not, then moves focus to the next
                        // control.
                        btnLOV.IsEnabled = false;
                        imgLOV.Visibility = System.Windows.Visibility.Collapsed;
                        (sender as Evtaren.UserControls.GsTextBox).MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next));
                    }
                        #endregion
                        #region "This is for edit mode"
                    else if (objDataGridCurrent.SelectedItem is System.Data.DataRowView) {
                        // Edit mode: the trimmed text is written into the selected row's column
                        // named by the box's Tag, which raises RowChanged on that table.
                        if (boolButton) {
                            btnLOV.IsEnabled = false;
                            imgLOV.Visibility = System.Windows.Visibility.Collapsed;
                            (objDataGridCurrent.SelectedItem as System.Data.DataRowView).Row[(sender as Evtaren.UserControls.GsTextBox).Tag.ToString()] = (sender as Evtaren.UserControls.GsTextBox).Text.Trim();
                            // With the button path, focus goes to the grid cell named by the
                            // sender's Tag.
                            objCommonFunctions.DataGridControlFocus(objDataGridCurrent, (sender as Evtaren.UserControls.GsTextBox).Tag.ToString());
                        }
                        else {
                            (objDataGridCurrent.SelectedItem as System.Data.DataRowView).Row[(sender as Evtaren.UserControls.GsTextBox).Tag.ToString()] = (sender as Evtaren.UserControls.GsTextBox).Text.Trim();
                            // GotFocus is detached while the grid takes focus here and attached
                            // again after, so DataGrid_GotFocus does not run for this refocus.
                            // Here the column name comes from objFrameworkElementCurrent's Tag,
                            // not the sender's.
                            objDataGridCurrent.GotFocus -= new System.Windows.RoutedEventHandler(DataGrid_GotFocus);
                            objCommonFunctions.DataGridControlFocus(objDataGridCurrent, (objFrameworkElementCurrent as Evtaren.UserControls.GsTextBox).Tag.ToString());
                            objDataGridCurrent.GotFocus += new System.Windows.RoutedEventHandler(DataGrid_GotFocus);
                            btnLOV.IsEnabled = false;
                            imgLOV.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                    #endregion
                    // Leaves the box's final text in the static CommonFunctions.stringID.
                    CommonFunctions.stringID = (sender as Evtaren.UserControls.GsTextBox).Text.Trim();
                }
            }
            catch (System.Exception objException) {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            finally {
                // Clears the dialog reference on every exit path.
                objListOfValues = null;
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }
        
        /// <summary>
        /// Handles a key press on the element that currently has focus. The generic
        /// ValidationManager runs first; if it fails, focus returns to the element and the key is
        /// marked handled. Only when that passes and the element is a GsTextBox does ValidateValues
        /// run; its true result also swallows the key. A new ValidationManager is created on every
        /// call.
        /// </summary>
        private void ValidatePreviewKeyDown(System.Windows.Input.KeyEventArgs e) {
            Evtaren.UserControls.GsTextBox objGsTextBox = null;
            try {
                if (objFrameworkElementCurrent != null) {
                    if (objFrameworkElementCurrent is Evtaren.UserControls.GsTextBox) {
                        objGsTextBox = objFrameworkElementCurrent as Evtaren.UserControls.GsTextBox;
                    }
                    objValidationManager = new GSValidationManager.ValidationManager();
                    if (!objValidationManager.Validator(objFrameworkElementCurrent)) {
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }
                    // Skipped when the generic check already rejected the key, so a failed field
                    // gets one message, not two.
                    if (!e.Handled && objGsTextBox != null) {
                        e.Handled = ValidateValues(objGsTextBox);
                    }
                }
            }
            catch (System.Exception objException) {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            finally {
                objGsTextBox = null;
            }
        }
        
        /// <summary>
        /// Returns true when the typed value is rejected, or when an exception occurs, and false
        /// when it is accepted or no check applies. The check is skipped when the text is blank,
        /// the box has GsDBConnection off, the current grid has no selected DataRowView, or
        /// boolSearch is set. Cell editors tagged "default" in the user grids are checked against
        /// the server plus unsaved local edits. The filter boxes for application and business unit
        /// are checked against master data.
        /// </summary>
        private bool ValidateValues(Evtaren.UserControls.GsTextBox objGsTextBox) {
            bool boolNotActive = false;
            System.Data.DataTable objDataTable;
            System.Data.DataRow[] objDataRows;
            int intRowCount = 0;
            try {
                if (objGsTextBox.Text.Trim().Length > 0 && objGsTextBox.GsDBConnection && objDataGridCurrent.SelectedItem is System.Data.DataRowView && boolSearch == false) {
                    if (boolNotActive == false && objGsTextBox.Tag != null && objGsTextBox.Tag.ToString() == "default" && objDataGridCurrent == datagridUserBU) {
                        if (objUserBusinessUnit == null) {
                            // The proxy is created once and reused on later validations.
                            objUserBusinessUnit = new Evtaren.G8Proxy.Server.BUDataAccessPolicy(objCommonFunctions.StringInfo(this.Tag.ToString()));
                        }
                        // Asks for records 1 to 2 that match the selected row's user and the typed
                        // bu_id; intRowCount receives the count.
                        objDataTable = objUserBusinessUnit.BULOV("userId = '" + (objDataGridCurrent.SelectedItem as System.Data.DataRowView).Row["userId"].ToString() + "' AND bu_id ='" + objGsTextBox.Text.Trim().Replace("'", "''") + "'", 1, 2, out intRowCount, out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS") {
                            if (objDataTableUserBusinessUnit != null) {
                                // Merges unsaved edits into the server result. Each local row
                                // marked 'U' that is enabled is added if missing, and one that is
                                // not enabled is removed if present. Example: the server has no
                                // row for unit B1, but the user just enabled B1 in the grid; B1 is
                                // imported, so typing B1 passes.
                                objDataRows = objDataTableUserBusinessUnit.Select("DML_INDICATOR = 'U'");
                                foreach (System.Data.DataRow objDataRow in objDataRows) {
                                    if (objDataRow["accessRights"].ToString() == "Enabled") {
                                        if (objDataTable.Select("userId = '" + objDataRow["userId"].ToString() + "' AND bu_id = '" + objDataRow["bu_id"].ToString() + "'").Length == 0) {
                                            // Works on the imported copy, not the grid row
                                            // itself: appId is blanked and the audit fields are
                                            // set after the row is imported.
                                            objDataTable.ImportRow(objDataRow);
                                            System.Data.DataRow objDataRowImported = objDataTable.Rows[objDataTable.Rows.Count - 1];
                                            objDataRowImported["appId"] = "";
                                            objCommonFunctions.FillAuditrialInfo(true, objDataRowImported);
                                            objDataRowImported["DML_Indicator"] = "U";
                                        }
                                    }
                                    else if (objDataTable.Select("userId = '" + objDataRow["userId"].ToString() + "' AND bu_id = '" + objDataRow["bu_id"].ToString() + "'").Length > 0) {
                                        // Removes the first matching row; the same Select runs
                                        // again to find it.
                                        objDataTable.Rows.Remove(objDataTable.Select("userId = '" + objDataRow["userId"].ToString() + "' AND bu_id = '" + objDataRow["bu_id"].ToString() + "'")[0]);
                                    }
                                }
                            }
                            // Rejected if, after merging, no row has the typed bu_id. Quotes in
                            // the typed text are doubled as in the server filter.
                            if (objDataTable.Rows.Count == 0 || objDataTable.Select("bu_id ='" + objGsTextBox.Text.Trim().Replace("'", "''") + "'").Length == 0) {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                // The text is selected so the user can retype it straight away.
                                boolNotActive = true;
                            }
                        }
                        else {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                    else if (boolNotActive == false && objGsTextBox.Tag != null && objGsTextBox.Tag.ToString() == "default" && objDataGridCurrent == datagridUserCustomers) {
                        if (objUserCustomers == null) {
                            objUserCustomers = new Evtaren.G8Proxy.Server.CusDataAccessPolicy(objCommonFunctions.StringInfo(this.Tag.ToString()));
                        }
                        // Customer check. It filters by the selected user, the application and
                        // business-unit filter boxes, and the typed cus_id.
                        objDataTable = objUserCustomers.CusLOV("userId = '" + (objDataGridCurrent.SelectedItem as System.Data.DataRowView).Row["userId"].ToString() + "' AND appId ='" + txtApplication.Text.Trim().Replace("'", "''") + "' AND BeId ='" + txtBU.Text.Trim().Replace("'", "''") + "' AND cus_id ='" + objGsTextBox.Text.Trim().Replace("'", "''") + "'", 1, 2, out intRowCount, out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS") {
                            if (objDataTableUserCustomers != null) {
                                // Same merge of pending 'U' rows as in the business-unit branch,
                                // matched on userId, BeId and cus_id.
                                objDataRows = objDataTableUserCustomers.Select("DML_INDICATOR = 'U'");
                                foreach (System.Data.DataRow objDataRow in objDataRows) {
                                    if (objDataRow["accessRights"].ToString() == "Enabled") {
                                        if (objDataTable.Select("userId = '" + objDataRow["userId"].ToString() + "' AND BeId = '" + objDataRow["BeId"].ToString() + "' AND cus_id ='" + objDataRow["cus_id"].ToString() + "'").Length == 0) {
                                            // Here the audit fields and indicator are set on the
                                            // grid row itself before it is copied. That row's
                                            // table has Datatable_RowChanged attached, so these
                                            // writes pass through SetDMLIndicator; the row is
                                            // already marked 'U', so only the handler detach and
                                            // reattach runs.
                                            objCommonFunctions.FillAuditrialInfo(true, objDataRow);
                                            objDataRow["DML_Indicator"] = "U";
                                            objDataTable.ImportRow(objDataRow);
                                        }
                                    }
                                    else if (objDataTable.Select("userId = '" + objDataRow["userId"].ToString() + "' AND BeId = '" + objDataRow["BeId"].ToString() + "' AND cus_id ='" + objDataRow["cus_id"].ToString() + "'").Length > 0) {
                                        objDataTable.Rows.Remove(objDataTable.Select("userId = '" + objDataRow["userId"].ToString() + "' AND BeId = '" + objDataRow["BeId"].ToString() + "' AND cus_id ='" + objDataRow["cus_id"].ToString() + "'")[0]);
                                    }
                                }
                            }
                            // Rejected when no merged row carries the typed customer id.
                            if (objDataTable.Rows.Count == 0 || objDataTable.Select("cus_id ='" + objGsTextBox.Text.Trim().Replace("'", "''") + "'").Length == 0) {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                boolNotActive = true;
                            }
                        }
                        else {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                    else if (boolNotActive == false && objGsTextBox.Tag != null && objGsTextBox.Tag.ToString() == "default" && objDataGridCurrent == datagridUserWarehouse) {
                        if (objUserWarehouse == null) {
                            objUserWarehouse = new Evtaren.G8Proxy.Server.WarDataAccessPolicy(objCommonFunctions.StringInfo(this.Tag.ToString()));
                        }
                        // Warehouse check. It mirrors the customer branch, using the warehouse
                        // filter boxes and war_id.
                        objDataTable = objUserWarehouse.WarLOV("userId = '" + (objDataGridCurrent.SelectedItem as System.Data.DataRowView).Row["userId"].ToString() + "' AND appId ='" + txtWarApplication.Text.Trim().Replace("'", "''") + "' AND BeId ='" + txtWarBU.Text.Trim().Replace("'", "''") + "' AND war_id ='" + objGsTextBox.Text.Trim().Replace("'", "''") + "'", 1, 2, out intRowCount, out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS") {
                            if (objDataTableUserWarehouse != null) {
                                objDataRows = objDataTableUserWarehouse.Select("DML_INDICATOR = 'U'");
                                foreach (System.Data.DataRow objDataRow in objDataRows) {
                                    if (objDataRow["accessRights"].ToString() == "Enabled") {
                                        if (objDataTable.Select("userId = '" + objDataRow["userId"].ToString() + "' AND BeId = '" + objDataRow["BeId"].ToString() + "' AND war_id ='" + objDataRow["war_id"].ToString() + "'").Length == 0) {
                                            // Like the customer branch, this writes to the grid's
                                            // own row before importing it.
                                            objCommonFunctions.FillAuditrialInfo(true, objDataRow);
                                            objDataRow["DML_Indicator"] = "U";
                                            objDataTable.ImportRow(objDataRow);
                                        }
                                    }
                                    else if (objDataTable.Select("userId = '" + objDataRow["userId"].ToString() + "' AND BeId = '" + objDataRow["BeId"].ToString() + "' AND war_id ='" + objDataRow["war_id"].ToString() + "'").Length > 0) {
                                        objDataTable.Rows.Remove(objDataTable.Select("userId = '" + objDataRow["userId"].ToString() + "' AND BeId = '" + objDataRow["BeId"].ToString() + "' AND war_id ='" + objDataRow["war_id"].ToString() + "'")[0]);
                                    }
                                }
                            }
                            // Rejected when no merged row carries the typed warehouse id.
                            if (objDataTable.Rows.Count == 0 || objDataTable.Select("war_id ='" + objGsTextBox.Text.Trim().Replace("'", "''") + "'").Length == 0) {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                boolNotActive = true;
                            }
                        }
                        else {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                    else {
                        // Master-data check for the filter boxes. Any other box reaches here and
                        // is accepted with false.
                        if (boolNotActive == false) {
                            if (objGsTextBox == txtBU || objGsTextBox == txtWarBU) {
                                if (objBusinessUnit == null) {
                                    objBusinessUnit = new Evtaren.G8Proxy.Server.BusinessUnit(objCommonFunctions.StringInfo(this.Tag.ToString()));
                                }
                                // Only business units with delmark 'N' count. A match copies
                                // bu_name into the box's GsDescription.
                                objDataTable = objBusinessUnit.Search("bu_id ='" + objGsTextBox.Text.Trim().Replace("'", "''") + "' AND delmark = 'N'", "", 1, 2, out intRowCount, out stringStatus, out stringResult);
                                if (stringStatus == "SUCCESS") {
                                    if (objDataTable.Rows.Count == 0) {
                                        objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                        objGsTextBox.SelectAll();
                                        boolNotActive = true;
                                    }
                                    else {
                                        objGsTextBox.GsDescription = objDataTable.Rows[0]["bu_name"].ToString();
                                    }
                                }
                                else {
                                    objCommonFunctions.ShowErrorMessage(stringResult);
                                }
                            }
                        }
                        if (boolNotActive == false) {
                            // Application filter boxes are looked up by appId. A match copies
                            // appName into GsDescription.
                            if (objGsTextBox == txtApplication || objGsTextBox == txtWarApplication) {
                                if (objApplications == null) {
                                    objApplications = new Evtaren.G8Proxy.Server.Applications(objCommonFunctions.StringInfo(this.Tag.ToString()));
                                }
                                objDataTable = objApplications.Search("appId ='" + objGsTextBox.Text.Trim().Replace("'", "''") + "'", "", 1, 2, out intRowCount, out stringStatus, out stringResult);
                                if (stringStatus == "SUCCESS") {
                                    if (objDataTable.Rows.Count == 0) {
                                        objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                        objGsTextBox.SelectAll();
                                        boolNotActive = true;
                                    }
                                    else {
                                        objGsTextBox.GsDescription = objDataTable.Rows[0]["appName"].ToString();
                                    }
                                }
                                else {
                                    objCommonFunctions.ShowErrorMessage(stringResult);
                                }
                            }
                        }
                    }
                }
                // A server error shows stringResult but still returns false, so the key is not
                // swallowed.
                return boolNotActive;
            }
            catch (System.Exception objException) {
                objCommonFunctions.ShowException(objException);
                objException = null;
                // An exception counts as a rejection, so the key press is held back.
                return true;
            }
        }
        
        /// <summary>
        /// Asks whether to save pending changes. Yes calls BtnEdit_Click and returns true only if
        /// boolSave is still set afterwards; otherwise it returns false. No rolls back the current
        /// tab's table, clears boolSave and returns false. Cancel puts focus back on the current
        /// grid and returns true. Any other result returns false, and an exception returns true.
        /// </summary>
        private bool SaveConfirmation() {
            try {
                objMessageBoxResult = CommonFunctions.ShowConfirmMessage();
                if (objMessageBoxResult == System.Windows.MessageBoxResult.Yes) {
                    // Called with null sender and arguments, so that handler must not depend on
                    // them.
                    BtnEdit_Click(null, null);
                    if (boolSave) {
                        return true;
                    }
                }
                else if (objMessageBoxResult == System.Windows.MessageBoxResult.No) {
                    // These tab indexes match SelectLevel, where tab 0 is the user groups, so
                    // each index reverts the table that SelectLevel loads for it.
                    if (tabUserDAP.SelectedIndex == 0 && objDataTableUserGroups != null) {
                        // RejectChanges restores the table to its last accepted state, which drops
                        // added rows and undoes DML marks along with the edits.
                        objDataTableUserGroups.RejectChanges();
                    }
                    else if (tabUserDAP.SelectedIndex == 1 && objDataTableUserApplications != null) {
                        objDataTableUserApplications.RejectChanges();
                    }
                    else if (tabUserDAP.SelectedIndex == 2 && objDataTableUserBusinessUnit != null) {
                        objDataTableUserBusinessUnit.RejectChanges();
                    }
                    else if (tabUserDAP.SelectedIndex == 3 && objDataTableUserCustomers != null) {
                        objDataTableUserCustomers.RejectChanges();
                    }
                    else if (tabUserDAP.SelectedIndex == 4 && objDataTableUserWarehouse != null) {
                        objDataTableUserWarehouse.RejectChanges();
                    }
                    // Cleared even when the tab's table is null or the index matches no tab.
                    boolSave = false;
                    return false;
                }
                else if (objMessageBoxResult == System.Windows.MessageBoxResult.Cancel) {
                    objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                    return true;
                }
                return false;
            }
            catch (System.Exception objException) {
                objCommonFunctions.ShowException(objException);
                objException = null;
                return true;
            }
        }
        
        /// <summary>
        /// Every row change on an attached user table goes through SetDMLIndicator.
        /// </summary>
        private void Datatable_RowChanged(object sender, System.Data.DataRowChangeEventArgs e) {
            try {
                SetDMLIndicator(e.Row);
            }
            catch (System.Exception objException) {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }
        
        /// <summary>
        /// Keeps the DML columns in step with the row state. The handler is detached from the row's
        /// own table while this code writes DML_Flag and DML_Indicator, so those writes do not
        /// raise it again; it is attached again at the end. Deleted or unchanged rows pass through
        /// untouched.
        /// </summary>
        private void SetDMLIndicator(System.Data.DataRow objDataRowCurrent) {
            try {
                objDataRowCurrent.Table.RowChanged -= new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
                // New rows always set boolSave and DML_Flag true.
                if (objDataRowCurrent.RowState == System.Data.DataRowState.Added) {
                    boolSave = true;
                    objDataRowCurrent["DML_Flag"] = true;
                }
                else if (objDataRowCurrent.RowState == System.Data.DataRowState.Modified && objDataRowCurrent["DML_Indicator"].ToString() != "U") {
                    //If DataRow State is Modified then Set DML_Indicator = 'U'
                    if (Evtaren.UserControls.GsControlUpdated.boolUpdate == true) {
                        boolSave = true;
                        objDataRowCurrent["DML_Indicator"] = "U";
                        objCommonFunctions.FillAuditrialInfo(false, objDataRowCurrent);
                    }
                    // Runs for every modified row that is not yet marked 'U', whatever boolUpdate
                    // is.
                    objDataRowCurrent["DML_Flag"] = false;
                }
                objDataRowCurrent.Table.RowChanged += new System.Data.DataRowChangeEventHandler(Datatable_RowChanged);
            }
            catch (System.Exception objException) {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }
        
        /// <summary>
        /// Clears the filter expression of the selected tab and reloads that tab's list. Tabs 0 to
        /// 4 are user groups, applications, business units, customers and warehouses; any other
        /// index does nothing.
        /// </summary>
        private void SelectLevel() {
            try {
                if (tabUserDAP.SelectedIndex == 0) {
                    //User Group
                    stringUserGroupExpression = "";
                    LoadUserGroupList();
                }
                else if (tabUserDAP.SelectedIndex == 1) {
                    //User Applications
                    stringUserApplicationsExpression = "";
                    LoadUserApplicationList();
                }
                else if (tabUserDAP.SelectedIndex == 2) {
                    //User Business Unit
                    stringUserBusinessUnitExpression = "";
                    LoadUserBusinessUnitList();
                }
                else if (tabUserDAP.SelectedIndex == 3) {
                    //User Customers
                    stringUserCustomersExpression = "";
                    LoadUserCustomersList();
                }
                else if (tabUserDAP.SelectedIndex == 4) {
                    //User Warehouse
                    stringUserWarehouseExpression = "";
                    LoadUserWarehouseList();
                }
            }
            catch (System.Exception objException) {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }
        
        /// <summary>
        /// Sets the group pager text to "current/total" and enables the navigation buttons.
        /// totalpages is ceiling(total / intMaxRow), and any total up to intMaxRow, including 0,
        /// gives one page. Example: intMaxRow 50 and total 120 give 2 + 1 = 3 pages. currentpage
        /// comes from intGroupRecordFrom the same way, so From 101 gives 2 + 1 = 3, and the text
        /// reads 3/3.
        /// </summary>
        private void GroupPageSettings() {
            try {
                int totalpages;
                int currentpage;
                if (intGroupTotalRecord <= this.intMaxRow) {
                    totalpages = 1;
                }
                else {
                    totalpages = this.intGroupTotalRecord / this.intMaxRow + (this.intGroupTotalRecord % this.intMaxRow == 0 ? 0 : 1);
                }
                if (intGroupRecordFrom <= this.intMaxRow) {
                    currentpage = 1;
                }
                else {
                    currentpage = this.intGroupRecordFrom / this.intMaxRow + (this.intGroupRecordFrom % this.intMaxRow == 0 ? 0 : 1);
                }
                txtPageNo1.Text = currentpage.ToString() + "/" + totalpages.ToString();
                // First and Previous start disabled and are enabled below only when there is more
                // than one page and the current page is past the first.
                btnFirst1.IsEnabled = false;
                btnPrevious1.IsEnabled = false;
                // With a single page all four buttons stay off.
                if (totalpages == 1) {
                    btnNext1.IsEnabled = false;
                    btnLast1.IsEnabled = false;
                    btnFirst1.IsEnabled = false;
                    btnPrevious1.IsEnabled = false;
                }
                else {
                    // On the last page Next and Last are disabled. A current page computed above
                    // the total also leaves them enabled, because only equality is tested.
                    if (currentpage == totalpages) {
                        btnNext1.IsEnabled = false;
                        btnLast1.IsEnabled = false;
                    }
                    else {
                        btnNext1.IsEnabled = true;
                        btnLast1.IsEnabled = true;
                    }
                    if (currentpage == 1) {
                        btnFirst1.IsEnabled = false;
                        btnPrevious1.IsEnabled = false;
                    }
                    else {
                        btnFirst1.IsEnabled = true;
                        btnPrevious1.IsEnabled = true;
                    }
                }
            }
            catch (System.Exception objException) {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }
    }
}

#pragma warning restore 1591
