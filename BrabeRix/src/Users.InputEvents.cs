/*
 * Handles the input events of the Users window: clicking a user row, focus entering and leaving
 * lookup text boxes, double-clicks, page-number entry, text changes, and the select-all header
 * check boxes of its grids. TextBox_GotFocus saves the text of five lookup boxes into per-box
 * string fields. TextBox_PreviewLostKeyboardFocus compares against those saved values to decide
 * whether dependent lists must reload, and TextBox_TextChanged writes them back when a save
 * confirmation refuses an edit. When code fills a lookup box, it detaches TextBox_TextChanged
 * first, so the program's own changes do not raise the save prompt. Each handler reports
 * exceptions through objCommonFunctions.ShowException, and most that show a wait cursor restore
 * the arrow in a finally block.
 */
#pragma warning disable 1591

using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace BrabeRix {
    
    
    /// <summary>
    /// Users
    /// </summary>
    public partial class Users : System.Windows.Window, System.Windows.Markup.IStyleConnector {
        /// <summary>
        /// Refreshes the detail panes for the clicked user row. Nothing happens while boolSearch is
        /// set or when the selection is not a DataRowView. The password box and the customer and
        /// warehouse tab visibility are always refreshed. The list of the inner tab currently shown
        /// is reloaded only when tabUsers is on its first tab.
        /// </summary>
        private void DatagridUser_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            string stringUserID = "";
            try {
                if (!boolSearch && datagridUser.SelectedItem is DataRowView) {
                    DataRow objDataRow = (datagridUser.SelectedItem as DataRowView).Row;
                    int intRecordCount;
                    // An empty stored password clears the box. A value ending in DES is passed
                    // through objDecrypt.Decrypt, and any other value is shown exactly as stored.
                    if (objDataRow["password"].ToString().Length > 0) {
                        if (objDataRow["password"].ToString().EndsWith("DES")) {
                            passwordUsers.Password = objDecrypt.Decrypt(objDataRow["password"].ToString());
                        } else {
                            passwordUsers.Password = objDataRow["password"].ToString();
                        }
                    } else {
                        passwordUsers.Password = "";
                    }
                    // stringPassword mirrors the box as displayed, so it holds the decrypted form
                    // when decryption ran.
                    stringPassword = passwordUsers.Password;

                    // A user flagged Y in allCusEnabled gets no per-customer tab; any other value,
                    // including empty, shows it. The warehouse tab follows allWarEnabled in the
                    // same way.
                    if (objDataRow["allCusEnabled"].ToString() == "Y") {
                        tabitemCus.Visibility = Visibility.Collapsed;
                    } else {
                        tabitemCus.Visibility = Visibility.Visible;
                    }

                    if (objDataRow["allWarEnabled"].ToString() == "Y") {
                        tabitemWar.Visibility = Visibility.Collapsed;
                    } else {
                        tabitemWar.Visibility = Visibility.Visible;
                    }

                    // Each inner tab clears its search expression before reloading, so a filter
                    // typed for the previously selected user is not applied to this one.
                    if (tabUserGroups.SelectedIndex == 0 && tabUsers.SelectedIndex == 0) {
                        stringUGExpression = "";
                        LoadUserGroupList();
                    } else if (tabUserGroups.SelectedIndex == 1 && tabUsers.SelectedIndex == 0) {
                        stringAPPExpression = "";
                        LoadAPPList();
                    } else if (tabUserGroups.SelectedIndex == 2 && tabUsers.SelectedIndex == 0) {
                        stringAppBU = "";
                        LoadBUList();
                    } else if (tabUserGroups.SelectedIndex == 3 && tabUsers.SelectedIndex == 0) {
                        // The customer tab first fills the application and business-unit boxes
                        // with the user's first entries, then reloads the customer list.
                        stringCusExpression = "";
                        if (datagridUser.SelectedItem is DataRowView) {
                            stringUserID = (datagridUser.SelectedItem as DataRowView).Row["userId"].ToString();
                        }
                        // Created on first use and kept in objAAP, so later clicks reuse the same
                        // proxy.
                        if (objAAP == null) {
                            objAAP = new Evtaren.G8Proxy.Server.clsApplicationAccessPolicy(objCommonFunctions.StringInfo(Tag.ToString()));
                        }

                        // Single quotes in the id are doubled so the id stays one quoted literal
                        // in the filter expression; for example a'b becomes a''b. intRecordCount
                        // is received but not read in this handler.
                        DataTable objDataTable = objAAP.AppLOV("Delmark = 'N' AND userId = '" + stringUserID.Replace("'", "''") + "'", 1, 2, out intRecordCount, out stringStatus, out stringResult);
                        // When the status is not SUCCESS, the error text is shown and the method
                        // still goes on to the business-unit lookup and the list reload.
                        if (stringStatus == "SUCCESS") {
                            // The handler is detached while code fills the box, so
                            // TextBox_TextChanged neither asks for a save confirmation nor
                            // restores the old saved text. It is reattached right after.
                            txtApplication.TextChanged -= TextBox_TextChanged;
                            if (objDataTable.Rows.Count > 0) {
                                txtApplication.Text = objDataTable.Rows[0]["appId"].ToString();
                                txtApplication.GsDescription = objDataTable.Rows[0]["App_Name"].ToString();
                            } else {
                                // A user with no application clears both the id and its
                                // description.
                                txtApplication.Text = txtApplication.GsDescription = "";
                            }
                            txtApplication.TextChanged += TextBox_TextChanged;
                        } else {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }

                        // Lazily created in objBU. CheckBoxHeader_Click also creates this field
                        // when it is null, but passes ServiceSettings instead of StringInfo, so
                        // whichever handler runs first decides the settings both of them use.
                        if (objBU == null) {
                            objBU = new Evtaren.G8Proxy.Server.BUDataAccessPolicy(objCommonFunctions.StringInfo(Tag.ToString()));
                        }
                        // The search is limited to enabled, non-deleted business-unit rights for
                        // the user; the first row supplies bu_id and bu_name.
                        objDataTable = objBU.SearchBunit(stringUserID, "Delmark = 'N' AND accessRights = 'Enabled'", "", 1, 2, out intRecordCount, out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS") {
                            txtBU.TextChanged -= TextBox_TextChanged;
                            if (objDataTable.Rows.Count > 0) {
                                txtBU.Text = objDataTable.Rows[0]["bu_id"].ToString();
                                txtBU.GsDescription = objDataTable.Rows[0]["bu_name"].ToString();
                            } else {
                                txtBU.Text = txtBU.GsDescription = "";
                            }
                            txtBU.TextChanged += TextBox_TextChanged;
                        } else {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                        // Runs last, after the application and business-unit boxes have been
                        // refilled or cleared.
                        LoadCustomersList();
                    } else if (tabUserGroups.SelectedIndex == 4 && tabUsers.SelectedIndex == 0) {
                        // The warehouse tab repeats the customer-tab sequence against
                        // txtWarApplication and txtWarBU and finishes with LoadWarehouseList.
                        stringWarExpression = "";
                        if (datagridUser.SelectedItem is DataRowView) {
                            stringUserID = (datagridUser.SelectedItem as DataRowView).Row["userId"].ToString();
                        }
                        if (objAAP == null) {
                            objAAP = new Evtaren.G8Proxy.Server.clsApplicationAccessPolicy(objCommonFunctions.StringInfo(Tag.ToString()));
                        }

                        DataTable objDataTable = objAAP.AppLOV("Delmark = 'N' AND userId = '" + stringUserID.Replace("'", "''") + "'", 1, 2, out intRecordCount, out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS") {
                            txtWarApplication.TextChanged -= TextBox_TextChanged;
                            if (objDataTable.Rows.Count > 0) {
                                txtWarApplication.Text = objDataTable.Rows[0]["appId"].ToString();
                                txtWarApplication.GsDescription = objDataTable.Rows[0]["App_Name"].ToString();
                            } else {
                                txtWarApplication.Text = txtWarApplication.GsDescription = "";
                            }
                            txtWarApplication.TextChanged += TextBox_TextChanged;
                        } else {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }

                        if (objBU == null) {
                            objBU = new Evtaren.G8Proxy.Server.BUDataAccessPolicy(objCommonFunctions.StringInfo(Tag.ToString()));
                        }
                        objDataTable = objBU.SearchBunit(stringUserID, "Delmark = 'N' AND accessRights = 'Enabled'", "", 1, 2, out intRecordCount, out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS") {
                            txtWarBU.TextChanged -= TextBox_TextChanged;
                            if (objDataTable.Rows.Count > 0) {
                                txtWarBU.Text = objDataTable.Rows[0]["bu_id"].ToString();
                                txtWarBU.GsDescription = objDataTable.Rows[0]["bu_name"].ToString();
                            } else {
                                txtWarBU.Text = txtWarBU.GsDescription = "";
                            }
                            txtWarBU.TextChanged += TextBox_TextChanged;
                        } else {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                        LoadWarehouseList();
                    }
                }
            } catch (System.Exception error) {
                // A failure part-way, such as a missing column in the row, is reported here;
                // controls already updated keep their new values.
                objCommonFunctions.ShowException(error);
            }
        }
        /// <summary>
        /// Prepares a control as it receives focus. For a GsTextBox whose GsDBConnection is false,
        /// the trimmed text is stored in the static CommonFunctions.stringID and the text is
        /// selected. The focused element is recorded in objFrameworkElementCurrent whatever its
        /// type.
        /// </summary>
        private void TextBox_GotFocus(object sender, System.Windows.RoutedEventArgs e) {
            try {
                this.Cursor = Cursors.Wait;
                if (sender is Evtaren.UserControls.GsTextBox && !(sender as Evtaren.UserControls.GsTextBox).GsDBConnection) {
                    CommonFunctions.stringID = (sender as Evtaren.UserControls.GsTextBox).Text.Trim();
                    (sender as Evtaren.UserControls.GsTextBox).SelectAll();
                }
                objFrameworkElementCurrent = (FrameworkElement)sender;
                // Boxes tagged as lookups enable the LOV button and its image. The five boxes
                // named below also save their current text. TextBox_PreviewLostKeyboardFocus
                // compares with this saved text to detect a change, and TextBox_TextChanged writes
                // it back when an edit is refused.
                if (sender is Evtaren.UserControls.GsTextBox && (sender as Evtaren.UserControls.GsTextBox).Tag != null) {
                    if ((sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "language" ||
                        (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "colorSchema" ||
                        (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "defaultDashboard" ||
                        (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "gender" ||
                        (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "defaultApplication" ||
                        (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "Applications" ||
                        (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "BusinessUnits" ||
                        (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "manager") {

                        // Lookup boxes other than these five only enable the LOV button and save
                        // nothing.
                        if (sender == txtApplicationBU) {
                            stringAppBU = txtApplicationBU.Text.Trim();
                        } else if (sender == txtApplication) {
                            stringCustomerAppID = txtApplication.Text.Trim();
                        } else if (sender == txtBU) {
                            stringCustomerBU = txtBU.Text.Trim();
                        } else if (sender == txtWarApplication) {
                            stringWarehouseAppID = txtWarApplication.Text.Trim();
                        } else if (sender == txtWarBU) {
                            stringWarehouseBU = txtWarBU.Text.Trim();
                        }
                        btnLOV.IsEnabled = true;
                        imgLOV.Visibility = Visibility.Visible;
                    }
                }
            } catch (System.Exception error) {
                objCommonFunctions.ShowException(error);
            } finally {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Validates a control before focus leaves it. Setting e.Handled in this preview event
        /// keeps focus where it is, so each failed check below holds the user in the field until it
        /// is corrected.
        /// </summary>
        private void TextBox_PreviewLostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) {
            try {
                this.Cursor = Cursors.Wait;
                // A new ValidationManager is created for every focus change.
                objValidationManager = new GSValidationManager.ValidationManager();
                // For text boxes the check is run on e.OldFocus, the element losing focus, and its
                // text is reselected for correction. Date pickers are validated as the sender
                // instead.
                if (sender is Evtaren.UserControls.GsTextBox && !objValidationManager.Validator((Evtaren.UserControls.GsTextBox)e.OldFocus)) {
                    ((Evtaren.UserControls.GsTextBox)e.OldFocus).SelectAll();
                    e.Handled = true;
                } else if (sender is Evtaren.UserControls.GsDatePicker && !objValidationManager.Validator(sender as Evtaren.UserControls.GsDatePicker)) {
                    e.Handled = true;
                }
                // ValidateValues is skipped when focus moves to btnDelete while the current grid's
                // selected row has RowState Added. This lets a row added since the table's last
                // AcceptChanges be deleted without passing the value checks. Otherwise the return
                // value of ValidateValues becomes e.Handled.
                if (sender is Evtaren.UserControls.GsTextBox && !e.Handled) {
                    if (!(e.NewFocus is Button && (e.NewFocus as Button) == btnDelete && objDataGridCurrent.SelectedItem is DataRowView &&
                        (objDataGridCurrent.SelectedItem as DataRowView).Row.RowState == DataRowState.Added)) {
                        e.Handled = ValidateValues(sender as Evtaren.UserControls.GsTextBox);
                    }
                }
                // Lookup-box handling runs only after validation has let focus go.
                if (!e.Handled && sender is Evtaren.UserControls.GsTextBox && (sender as Evtaren.UserControls.GsTextBox).Tag != null) {
                    if ((sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "language" ||
                        (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "colorSchema" ||
                        (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "defaultDashboard" ||
                        (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "gender" ||
                        (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "defaultApplication" ||
                        (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "Applications" ||
                        (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "BusinessUnits" ||
                        (sender as Evtaren.UserControls.GsTextBox).Tag.ToString() == "manager") {
                        // Moving to btnLOV keeps the LOV button active for the box just left. Any
                        // other destination disables the button and hides its image.
                        if (!(e.NewFocus is Button && (e.NewFocus as Button) == btnLOV)) {
                            btnLOV.IsEnabled = false;
                            imgLOV.Visibility = Visibility.Hidden;
                            // A box whose trimmed text differs from the text saved on focus entry
                            // reloads what depends on it. Changing an application clears the
                            // business unit and the default below it; changing a business unit
                            // clears only the default. For example, if txtApplication held A1 on
                            // entry and A2 on exit, txtBU and txtDefaultCustomer are emptied and
                            // customers reload.
                            if (sender == txtApplicationBU && txtApplicationBU.Text.Trim() != stringAppBU) {
                                LoadBUList();
                            } else if (sender == txtApplication && txtApplication.Text.Trim() != stringCustomerAppID) {
                                txtBU.Text = "";
                                txtBU.GsDescription = "";
                                txtDefaultCustomer.Text = "";
                                LoadCustomersList();
                            } else if (sender == txtBU && txtBU.Text.Trim() != stringCustomerBU) {
                                txtDefaultCustomer.Text = "";
                                LoadCustomersList();
                            } else if (sender == txtWarApplication && txtWarApplication.Text.Trim() != stringWarehouseAppID) {
                                txtWarBU.Text = "";
                                txtWarBU.GsDescription = "";
                                txtDefaultWar.Text = "";
                                LoadWarehouseList();
                            } else if (sender == txtWarBU && txtWarBU.Text.Trim() != stringWarehouseBU) {
                                txtDefaultWar.Text = "";
                                LoadWarehouseList();
                            }
                        }
                    }
                }
            } catch (System.Exception error) {
                objCommonFunctions.ShowException(error);
            } finally {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Opens the lookup list for the double-clicked control through ListReferenceLOV, passing
        /// false.
        /// </summary>
        private void TextBox_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            try {
                this.Cursor = Cursors.Wait;
                ListReferenceLOV(sender, false);

            } catch (System.Exception error) {
                objCommonFunctions.ShowException(error);
            } finally {
                // Because this is in finally, the flag is set even when the lookup threw. Controls
                // placed directly in a Grid leave boolMouseDoubleTemp unchanged.
                if (!((sender as FrameworkElement).Parent is Grid)) {//Eg: DataGridTemplateColumn
                    boolMouseDoubleTemp = true;
                }
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// When the selected user row has DML_INDICATOR I, the id typed in txtID is copied into the
        /// userId of every row in objDataTableGroup, so the group rows follow the edited id. Rows
        /// with any other indicator leave the group table untouched.
        /// </summary>
        private void TxtID_LostFocus(object sender, System.Windows.RoutedEventArgs e) {
            this.Cursor = Cursors.Wait;
            try {
                if (datagridUser.SelectedItem is DataRowView && (datagridUser.SelectedItem as DataRowView).Row["DML_INDICATOR"].ToString() == "I") {
                    foreach (DataRow objDataRow in objDataTableGroup.Rows) {
                        objDataRow["userId"] = txtID.Text;
                    }
                }
            } catch (System.Exception error) {
                objCommonFunctions.ShowException(error);
            } finally {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Jumps to a page when Return is pressed in one of four page boxes. Each box has its own
        /// total, range fields and reload method, but all four use intMaxRow as the page size.
        /// </summary>
        private void TxtPageNo_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            try {
                this.Cursor = Cursors.Wait;
                if (e.Key == Key.Return) {
                    int intInput;
                    if (sender == txtPageNo) {
                        if (int.TryParse(txtPageNo.Text.Trim(), out intInput)) {
                            // The highest page accepted is total / intMaxRow + 1, using integer
                            // division. With intMaxRow 50 and 120 records the bound is 2 + 1 = 3.
                            // Entering 2 sets the range to 51 through 100, since from = (2 - 1) *
                            // 50 + 1 and to = from + 49, and then the list reloads.
                            if (intInput >= 1 && intInput <= intTotalRecord / intMaxRow + 1) {
                                intRecordFrom = ((intInput - 1) * intMaxRow) + 1;
                                intRecordTo = intRecordFrom + (intMaxRow - 1);
                                LoadUsersList();
                            } else {
                                // An out-of-range number or a non-integer only shows a message and
                                // leaves the current range unchanged.
                                MessageBox.Show("Invalid Window number");
                            }
                        } else {
                            MessageBox.Show("Invalid Integer format");
                        }
                    } else if (sender == txtPageNo1) {
                        // Same bound and range arithmetic for the user-group list, using the intUG
                        // fields.
                        if (int.TryParse(txtPageNo1.Text.Trim(), out intInput)) {
                            if (intInput >= 1 && intInput <= (intUGTotalRecord / intMaxRow) + 1) {
                                intUGRecordFrom = ((intInput - 1) * intMaxRow) + 1;
                                intUGRecordTo = intUGRecordFrom + (intMaxRow - 1);
                                LoadUserGroupList();
                            } else {
                                MessageBox.Show("Invalid Window number");
                            }
                        } else {
                            MessageBox.Show("Invalid Integer format");
                        }
                    } else if (sender == txtPageNo2) {
                        // Same arithmetic for the customer list with the intCus fields.
                        if (int.TryParse(txtPageNo2.Text.Trim(), out intInput)) {
                            if (intInput >= 1 && intInput <= (intCusTotalRecord / intMaxRow) + 1) {
                                intCusRecordFrom = ((intInput - 1) * intMaxRow) + 1;
                                intCusRecordTo = intCusRecordFrom + (intMaxRow - 1);
                                LoadCustomersList();
                            } else {
                                MessageBox.Show("Invalid Window number");
                            }
                        } else {
                            MessageBox.Show("Invalid Integer format");
                        }
                    } else if (sender == txtPageNo3) {
                        // Same arithmetic for the warehouse list with the intWar fields.
                        if (int.TryParse(txtPageNo3.Text.Trim(), out intInput)) {
                            if (intInput >= 1 && intInput <= (intWarTotalRecord / intMaxRow) + 1) {
                                intWarRecordFrom = ((intInput - 1) * intMaxRow) + 1;
                                intWarRecordTo = intWarRecordFrom + (intMaxRow - 1);
                                LoadWarehouseList();
                            } else {
                                MessageBox.Show("Invalid Window number");
                            }
                        } else {
                            MessageBox.Show("Invalid Integer format");
                        }
                    }
                }
            } catch (System.Exception error) {
                objCommonFunctions.ShowException(error);
            } finally {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Guards the lookup boxes against edits while unsaved changes exist. When boolSave is set,
        /// SaveConfirmation decides, and a true result marks the event handled. A handled event
        /// puts the box back to the text saved on its last focus entry.
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e) {
            try {
                if (boolSave) {
                    e.Handled = SaveConfirmation();
                }
                if (e.Handled) {
                    // Each restore detaches this handler first, because setting Text raises
                    // TextChanged again and would repeat the confirmation. Other boxes are not
                    // restored.
                    if (sender == txtApplicationBU) {
                        txtApplicationBU.TextChanged -= TextBox_TextChanged;
                        txtApplicationBU.Text = stringAppBU;
                        txtApplicationBU.TextChanged += TextBox_TextChanged;
                    } else if (sender == txtApplication) {
                        txtApplication.TextChanged -= TextBox_TextChanged;
                        txtApplication.Text = stringCustomerAppID;
                        txtApplication.TextChanged += TextBox_TextChanged;
                    } else if (sender == txtBU) {
                        txtBU.TextChanged -= TextBox_TextChanged;
                        txtBU.Text = stringCustomerBU;
                        txtBU.TextChanged += TextBox_TextChanged;
                    } else if (sender == txtWarApplication) {
                        txtWarApplication.TextChanged -= TextBox_TextChanged;
                        txtWarApplication.Text = stringWarehouseAppID;
                        txtWarApplication.TextChanged += TextBox_TextChanged;
                    } else if (sender == txtWarBU) {
                        txtWarBU.TextChanged -= TextBox_TextChanged;
                        txtWarBU.Text = stringWarehouseBU;
                        txtWarBU.TextChanged += TextBox_TextChanged;
                    }
                }
            } catch (System.Exception error) {
                objCommonFunctions.ShowException(error);
            }
        }
        /// <summary>
        /// Sets access on every row of the current grid's table from a header check box. It then
        /// refreshes the default business unit, customer or warehouse for the inner tab shown.
        /// </summary>
        private void CheckBoxHeader_Click(object sender, RoutedEventArgs e) {
            DataGridColumnHeader objDataGridColumnHeader = null;
            CheckBox objCheckBoxCurrent = null;
            DataTable objDataTable = null;

            try {
                this.Cursor = Cursors.Wait;
                // DataGrid_CellEditEnding is called directly, with null event arguments, before
                // any row is rewritten.
                if (objDataGridCurrent != null) {
                    DataGrid_CellEditEnding(objDataGridCurrent, null);
                }
                objCheckBoxCurrent = sender as CheckBox;
                objDataGridColumnHeader = objCommonFunctions.FindVisualParent<DataGridColumnHeader>(sender as UIElement);
                if (objDataGridColumnHeader != null) {
                    // The column's SortMemberPath names the data column to write, so one handler
                    // serves the headers of every grid.
                    string stringBindingPath = objDataGridColumnHeader.Column.SortMemberPath;
                    // Work happens only when the current grid has a selected DataRowView. The
                    // table behind that row is the one updated, and the fallback defaults below
                    // read its first row.
                    if (objDataGridCurrent.SelectedItem is DataRowView) {
                        objDataTable = (objDataGridCurrent.SelectedItem as DataRowView).Row.Table;
                        int intRecordCount;
                        DataTable objDataTableLOV;
                        foreach (DataRow objDataRow in objDataTable.Rows) {
                            // GsControlUpdated.boolUpdate is set again for each row written.
                            Evtaren.UserControls.GsControlUpdated.boolUpdate = true;
                            if (objCheckBoxCurrent.IsChecked == true) {
                                // The user grid stores upper-case ENABLED or DISABLED, and every
                                // other grid stores Enabled or Disabled. An indeterminate check
                                // box writes nothing, but SetDMLIndicator still runs for each row.
                                objDataRow[stringBindingPath] = objDataGridCurrent == datagridUser ? "ENABLED" : "Enabled";
                            } else if (objCheckBoxCurrent.IsChecked == false) {
                                objDataRow[stringBindingPath] = objDataGridCurrent == datagridUser ? "DISABLED" : "Disabled";
                            }
                            SetDMLIndicator(objDataRow);
                        }
                        // When checked, the default comes from the default column of the first row
                        // of the matching LOV, limited to enabled, non-deleted access for txtID.
                        // The customer and warehouse queries also filter on the business unit in
                        // txtBU or txtWarBU. A null or empty LOV result falls back to the id in
                        // the first row of the grid's own table.
                        if (objCheckBoxCurrent.IsChecked == true) {
                            if (tabUserGroups.SelectedIndex == 2) {
                                if (objBU == null) {
                                    objBU = new Evtaren.G8Proxy.Server.BUDataAccessPolicy(objCommonFunctions.ServiceSettings(Tag.ToString()));
                                }
                                objDataTableLOV = objBU.BULOV("accessRights = 'Enabled' AND delmark = 'N' AND userId = '" + txtID.Text.Trim().Replace("'", "''") + "'", 1, 2, out intRecordCount, out stringStatus, out stringResult);
                                if (objDataTableLOV != null && objDataTableLOV.Rows.Count > 0) {
                                    txtDefaultBU.Text = objDataTableLOV.Rows[0]["default"].ToString();
                                } else {
                                    txtDefaultBU.Text = objDataTable.Rows[0]["bu_id"].ToString();
                                }
                            } else if (tabUserGroups.SelectedIndex == 3) {
                                if (objUserCus == null) {
                                    objUserCus = new Evtaren.G8Proxy.Server.CusDataAccessPolicy(objCommonFunctions.ServiceSettings(Tag.ToString()));
                                }
                                objDataTableLOV = objUserCus.CusLOV("accessRights = 'Enabled' AND delmark = 'N' AND userId = '" + txtID.Text.Trim().Replace("'", "''") + "' AND BeId = '" + txtBU.Text.Trim().Replace("'", "''") + "'", 1, 2, out intRecordCount, out stringStatus, out stringResult);
                                if (objDataTableLOV != null && objDataTableLOV.Rows.Count > 0) {
                                    txtDefaultCustomer.Text = objDataTableLOV.Rows[0]["default"].ToString();
                                } else {
                                    txtDefaultCustomer.Text = objDataTable.Rows[0]["cus_id"].ToString();
                                }
                            } else if (tabUserGroups.SelectedIndex == 4) {
                                if (objUserWar == null) {
                                    objUserWar = new Evtaren.G8Proxy.Server.WarDataAccessPolicy(objCommonFunctions.ServiceSettings(Tag.ToString()));
                                }
                                objDataTableLOV = objUserWar.WarLOV("accessRights = 'Enabled' AND delmark = 'N' AND userId = '" + txtID.Text.Trim().Replace("'", "''") + "' AND BeId = '" + txtWarBU.Text.Trim().Replace("'", "''") + "'", 1, 2, out intRecordCount, out stringStatus, out stringResult);
                                if (objDataTableLOV != null && objDataTableLOV.Rows.Count > 0) {
                                    txtDefaultWarehouse.Text = objDataTableLOV.Rows[0]["default"].ToString();
                                } else {
                                    txtDefaultWarehouse.Text = objDataTable.Rows[0]["war_id"].ToString();
                                }
                            }
                        } else {
                            // When unchecked, the default box of the shown tab is cleared. Tabs 0
                            // and 1 have no default box.
                            if (tabUserGroups.SelectedIndex == 2) {
                                txtDefaultBU.Text = "";
                            } else if (tabUserGroups.SelectedIndex == 3) {
                                txtDefaultCustomer.Text = "";
                            } else if (tabUserGroups.SelectedIndex == 4) {
                                txtDefaultWarehouse.Text = "";
                            }
                        }
                    }
                }
            } catch (Exception error) {
                objCommonFunctions.ShowException(error);
            } finally {
                // The locals are released and the cursor restored after either success or failure.
                objDataGridColumnHeader = null;
                objCheckBoxCurrent = null;
                objDataTable = null;
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// On first load, stores the user-grid header check box and checks it only when
        /// objDataTableUsers has rows and every one has accountEnabled ENABLED. Later Loaded events
        /// keep the stored reference and do not recompute.
        /// </summary>
        private void HeaderCheckBox1_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            try {
                if (objCheckBoxUserHeader == null) {
                    objCheckBoxUserHeader = sender as CheckBox;
                    if (objDataTableUsers != null && objDataTableUsers.Rows.Count > 0 && objDataTableUsers.Rows.Count == objDataTableUsers.Select("accountEnabled = 'ENABLED'").Length) {
                        objCheckBoxUserHeader.IsChecked = true;
                    } else {
                        objCheckBoxUserHeader.IsChecked = false;
                    }
                }
            } catch (Exception error) {
                objCommonFunctions.ShowException(error);
            }
        }
        /// <summary>
        /// Same first-load rule for the user-group header, counting rows whose access is Enabled.
        /// </summary>
        private void HeaderCheckBox2_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            try {
                if (objCheckBoxUGHeader == null) {
                    objCheckBoxUGHeader = sender as CheckBox;
                    if (objDataTableGroup != null && objDataTableGroup.Rows.Count > 0 && objDataTableGroup.Rows.Count == objDataTableGroup.Select("access = 'Enabled'").Length) {
                        objCheckBoxUGHeader.IsChecked = true;
                    } else {
                        objCheckBoxUGHeader.IsChecked = false;
                    }
                }
            } catch (Exception error) {
                objCommonFunctions.ShowException(error);
            }
        }
        /// <summary>
        /// Same first-load rule for the application header, counting rows whose access is ENABLED.
        /// </summary>
        private void HeaderCheckBox3_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            try {
                if (objCheckBoxAPPHeader == null) {
                    objCheckBoxAPPHeader = sender as CheckBox;
                    if (objDataTableAPP != null && objDataTableAPP.Rows.Count > 0 && objDataTableAPP.Rows.Count == objDataTableAPP.Select("access = 'ENABLED'").Length) {
                        objCheckBoxAPPHeader.IsChecked = true;
                    } else {
                        objCheckBoxAPPHeader.IsChecked = false;
                    }
                }
            } catch (Exception error) {
                objCommonFunctions.ShowException(error);
            }
        }
        /// <summary>
        /// Same first-load rule for the business-unit header, counting rows whose accessRights is
        /// ENABLED.
        /// </summary>
        private void HeaderCheckBox4_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            try {
                if (objCheckBoxBUHeader == null) {
                    objCheckBoxBUHeader = sender as CheckBox;
                    if (objDataTableBU != null && objDataTableBU.Rows.Count > 0 && objDataTableBU.Rows.Count == objDataTableBU.Select("accessRights = 'ENABLED'").Length) {
                        objCheckBoxBUHeader.IsChecked = true;
                    } else {
                        objCheckBoxBUHeader.IsChecked = false;
                    }
                }
            } catch (Exception error) {
                objCommonFunctions.ShowException(error);
            }
        }
        /// <summary>
        /// Same first-load rule for the customer header, using accessRights ENABLED. A null or
        /// empty table leaves the box unchecked.
        /// </summary>
        private void HeaderCheckBox5_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            try {
                if (objCheckBoxCusHeader == null) {
                    objCheckBoxCusHeader = sender as CheckBox;
                    if (objDataTableCus != null && objDataTableCus.Rows.Count > 0 && objDataTableCus.Rows.Count == objDataTableCus.Select("accessRights = 'ENABLED'").Length) {
                        objCheckBoxCusHeader.IsChecked = true;
                    } else {
                        objCheckBoxCusHeader.IsChecked = false;
                    }
                }
            } catch (Exception error) {
                objCommonFunctions.ShowException(error);
            }
        }
    }
}

#pragma warning restore 1591
