/*
 * Button handlers for the Users window: saving users with their group, APP, BU, customer and
 * warehouse assignments, deleting, query-by-example search, paging, Excel export, lookups, the
 * audit view and stepping through rows. They share window state: objDataGridCurrent picks which
 * grid a button acts on, boolSave marks unsaved edits, and boolSearch marks that the grid holds a
 * criteria row rather than data. Per-list From/To counters, sized by intMaxRow, define the page
 * each Load...List call fetches. Navigation and Find call SaveConfirmation first when edits are
 * pending, and stop if it sets e.Handled.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using Forms = System.Windows.Forms;
using Evtaren.G8Proxy.Server;
using Evtaren.UserControls;
using System.Windows.Interop;
using Evtaren.ExceptionManager;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for Users.xaml
    /// </summary>
    public partial class Users : System.Windows.Window
    {
        #region Button EVENTS

        /// <summary>
        /// Saves in a fixed chain: users, user groups, APP, BU, customers, then warehouses. Each
        /// stage runs only when every earlier Save returned true and no earlier check raised a
        /// flag, so a failure leaves the later tables unwritten. The six ...Sucess flags start true
        /// so that a skipped stage does not block the next one. The ...Verification flags start
        /// false and turn true when a check fails. The save message is shown and boolSave cleared
        /// only when every stage passes.
        /// </summary>
        void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;
            bool boolUserSucess = true;
            bool boolGroupSucess = true;
            bool boolAppSucess = true;
            bool boolBUSucess = true;
            bool boolCusSucess = true;
            bool boolWarSucess = true;
            bool boolUserVerification = false;
            bool boolUGVerification = false;
            bool boolAPPVerification = false;
            bool boolBUVerification = false;
            bool boolCusVerification = false;
            bool boolWarVerification = false;
            try
            {
                // A blank password field stops the whole save with a message (the else branch)
                // before anything is encrypted or written.
                if (passwordUsers.Password.Length > 0)
                {
                    if (datagridUser.SelectedItem is DataRowView)
                    {
                        // The password is re-encrypted only when the field differs from
                        // stringPassword or the selected row carries DML_INDICATOR 'I'. Otherwise
                        // the stored password value is left untouched.
                        if (stringPassword != passwordUsers.Password || (datagridUser.SelectedItem as DataRowView).Row["DML_INDICATOR"].ToString() == "I")
                        {
                            // The stored value joins the encrypted text, the literal 'ivector',
                            // the Base64 of the manager's byteIV and the literal 'endDES', so the
                            // IV travels inside the same string as the ciphertext, between those
                            // markers.
                            objEncrypt = new GSEncryptionManager.EncryptManager(GSEncyptionManager.enumEncryptionAlgorithm.TripleDES, "ENCRYPTION_KEY_PLACEHOLDER");
                            (datagridUser.SelectedItem as DataRowView).Row["password"] = objEncrypt.Encrypt(passwordUsers.Password.ToString()) + "ivector" + Convert.ToBase64String(objEncrypt.byteIV) + "endDES";
                            // Marks the control as updated and flags the row through
                            // SetDMLIndicator, so the pending-row filter below picks it up;
                            // boolSave lets the rest of the handler run.
                            GsControlUpdated.boolUpdate = true;
                            SetDMLIndicator((datagridUser.SelectedItem as DataRowView).Row);
                            boolSave = true;
                        }
                    }
                    // Nothing is saved in search mode, because the grid then holds a criteria row.
                    // The save also needs btnSave.Focus() to return true; if it returns false, the
                    // handler does nothing more.
                    if (!boolSearch && btnSave.Focus())
                    {
                        // A changed default BU, customer or warehouse text counts as a pending
                        // edit even when no grid row changed.
                        if (stringDefaultBU != txtDefaultBU.Text.Trim() || stringDefaultCUS != txtDefaultCustomer.Text.Trim() || stringDefaultWAR != txtDefaultWarehouse.Text.Trim())
                        {
                            boolSave = true;
                        }
                        if (boolSave)
                        {
                            // Only rows whose DML_INDICATOR is 'I' or 'U' count as pending. With
                            // none, the user stage is skipped and boolUserSucess stays true, so
                            // later stages can still run.
                            if (objDataTableUsers.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0)
                            {
                                // A true result from EmptyVerification blocks this Save and,
                                // through the conditions on every later stage, the rest of the
                                // chain and the success message.
                                boolUserVerification = objCommonFunctions.EmptyVerification(datagridUser, grdUsers);
                                if (boolSave && !boolUserVerification)
                                {
                                    // The bool return value drives the chain. The status text only
                                    // decides whether stringResult is shown as an error.
                                    boolUserSucess = objUser.Save(objDataTableUsers, out stringStatus, out stringResult);
                                    if (stringStatus != "SUCCESS")
                                    {
                                        objCommonFunctions.ShowErrorMessage(stringResult);
                                    }
                                }
                            }
                            // Groups are saved only when the user stage neither failed nor raised
                            // a verification flag, and only if group rows are pending.
                            if (boolUserSucess && !boolUserVerification && objDataTableGroup.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0)
                            {
                                boolUGVerification = objCommonFunctions.EmptyVerification(datagridUserGroup);
                                if (boolSave && !boolUGVerification)
                                {
                                    boolGroupSucess = objUserGroups.Save(objDataTableGroup, out stringStatus, out stringResult);
                                    if (stringStatus != "SUCCESS")
                                    {
                                        objCommonFunctions.ShowErrorMessage(stringResult);
                                    }
                                }
                            }
                            if (boolUserSucess)
                            {
                                // A null objDataTableAPP skips this stage without failing it, so
                                // the BU stage can still run.
                                if (boolGroupSucess && !boolUserVerification && !boolUGVerification && objDataTableAPP != null && objDataTableAPP.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0)
                                {
                                    // Lets defaultApplication hold DBNull, so rows without a
                                    // default application pass the column constraint before
                                    // verification and Save.
                                    objDataTableAPP.Columns["defaultApplication"].AllowDBNull = true;

                                    boolAPPVerification = objCommonFunctions.EmptyVerification(datagridAAP);
                                    if (boolSave && !boolAPPVerification)
                                    {
                                        boolAppSucess = objAAP.Save(objDataTableAPP, out stringStatus, out stringResult);
                                        if (stringStatus != "SUCCESS")
                                        {
                                            objCommonFunctions.ShowErrorMessage(stringResult);
                                        }
                                    }
                                }
                            }
                            if (boolUserSucess)
                            {
                                if (boolGroupSucess)
                                {
                                    // BU stage: it needs every earlier stage to have succeeded
                                    // with no flags, and a non-null objDataTableBU.
                                    if (boolAppSucess && !boolUserVerification && !boolUGVerification && !boolAPPVerification && objDataTableBU != null)
                                    {
                                        // Runs when BU rows are pending or when the default BU
                                        // text differs from stringDefaultBU.
                                        if (objDataTableBU.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0 || stringDefaultBU != txtDefaultBU.Text.Trim())
                                        {
                                            // A blank default BU is accepted only when no row has
                                            // accessRights 'Enabled'. With at least one enabled
                                            // row, the else branch sets boolBUVerification and the
                                            // chain stops here.
                                            if (txtDefaultBU.Text.Trim().Length > 0 || objDataTableBU.Select("accessRights = 'Enabled'").Length == 0)
                                            {
                                                if (boolSave && !boolBUVerification)
                                                {
                                                    // Copies the default into rows. Rows already 'U'
                                                    // always get it; other rows get it, and are flagged
                                                    // 'U', only when the default changed and NEW_RECORD
                                                    // is not 'Y'. Example: the default changes from A to
                                                    // B with row X flagged 'U', row Y unflagged with
                                                    // NEW_RECORD 'N', and row Z unflagged with
                                                    // NEW_RECORD 'Y'. X and Y get B and are saved, while
                                                    // Z is left untouched.
                                                    foreach (DataRow dr in objDataTableBU.Rows)
                                                    {
                                                        if (dr["DML_INDICATOR"].ToString() == "U")
                                                        {
                                                            dr["default"] = txtDefaultBU.Text.Trim();
                                                        }
                                                        else if (stringDefaultBU != txtDefaultBU.Text.Trim() && dr["NEW_RECORD"].ToString() != "Y")
                                                        {
                                                            dr["default"] = txtDefaultBU.Text.Trim();
                                                            dr["DML_INDICATOR"] = "U";
                                                        }
                                                    }
                                                    boolBUSucess = objBU.Save(objDataTableBU, out stringStatus, out stringResult);
                                                    if (stringStatus != "SUCCESS")
                                                    {
                                                        objCommonFunctions.ShowErrorMessage(stringResult);
                                                    }
                                                }
                                            }
                                            else if (txtDefaultBU.Text.Trim().Length == 0 && objDataTableBU.Select("accessRights = 'Enabled'").Length > 0)
                                            {
                                                // Setting this flag stops the customer and warehouse
                                                // stages and the success message; focus goes to the
                                                // default BU box so the user can fill it in.
                                                boolBUVerification = true;
                                                objCommonFunctions.ShowInformationMessage(txtDefaultBU.GsFieldName.ToString() + " should not be null");
                                                txtDefaultBU.Focus();
                                            }
                                        }
                                    }
                                }
                            }
                            if (boolUserSucess)
                            {
                                if (boolGroupSucess)
                                {
                                    if (boolAppSucess)
                                    {
                                        // Customer stage: the same rules as the BU stage, applied
                                        // to objDataTableCus and txtDefaultCustomer. It also needs
                                        // the BU stage to have succeeded without a flag.
                                        if (boolBUSucess && !boolUserVerification && !boolUGVerification && !boolAPPVerification && !boolBUVerification && objDataTableCus != null)
                                        {
                                            if (objDataTableCus.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0 || stringDefaultCUS != txtDefaultCustomer.Text.Trim())
                                            {
                                                if (txtDefaultCustomer.Text.Trim().Length > 0 || objDataTableCus.Select("accessRights = 'Enabled'").Length == 0)
                                                {
                                                    if (boolSave && !boolCusVerification)
                                                    {
                                                        // Same default-copy rule as for BU rows, compared
                                                        // against stringDefaultCUS.
                                                        foreach (DataRow dr in objDataTableCus.Rows)
                                                        {
                                                            if (dr["DML_INDICATOR"].ToString() == "U")
                                                            {
                                                                dr["default"] = txtDefaultCustomer.Text.Trim();
                                                            }
                                                            else if (stringDefaultCUS != txtDefaultCustomer.Text.Trim() && dr["NEW_RECORD"].ToString() != "Y")
                                                            {
                                                                dr["default"] = txtDefaultCustomer.Text.Trim();
                                                                dr["DML_INDICATOR"] = "U";
                                                            }
                                                        }
                                                        boolCusSucess = objUserCus.Save(objDataTableCus, out stringStatus, out stringResult);
                                                        if (stringStatus != "SUCCESS")
                                                        {
                                                            objCommonFunctions.ShowErrorMessage(stringResult);
                                                        }
                                                    }
                                                }
                                                else if (txtDefaultCustomer.Text.Trim().Length == 0 && objDataTableCus.Select("accessRights = 'Enabled'").Length > 0)
                                                {
                                                    // Blocks the warehouse stage and the success
                                                    // message, and leaves boolSave set, so the edits
                                                    // still count as pending.
                                                    boolCusVerification = true;
                                                    objCommonFunctions.ShowInformationMessage(txtDefaultCustomer.GsFieldName.ToString() + " should not be null");
                                                    txtDefaultCustomer.Focus();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            if (boolUserSucess)
                            {
                                if (boolGroupSucess)
                                {
                                    if (boolAppSucess)
                                    {
                                        if (boolBUSucess)
                                        {
                                            // Warehouse stage: the same rules again, on
                                            // objDataTableWar and txtDefaultWarehouse, gated on
                                            // all five earlier stages.
                                            if (boolCusSucess && !boolUserVerification && !boolUGVerification && !boolAPPVerification && !boolBUVerification && !boolCusVerification && objDataTableWar != null)
                                            {
                                                if (objDataTableWar.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0 || stringDefaultWAR != txtDefaultWarehouse.Text.Trim())
                                                {
                                                    if (txtDefaultWarehouse.Text.Trim().Length > 0 || objDataTableWar.Select("accessRights = 'Enabled'").Length == 0)
                                                    {
                                                        if (boolSave && !boolWarVerification)
                                                        {
                                                            // Same default-copy rule, compared against
                                                            // stringDefaultWAR.
                                                            foreach (DataRow dr in objDataTableWar.Rows)
                                                            {
                                                                if (dr["DML_INDICATOR"].ToString() == "U")
                                                                {
                                                                    dr["default"] = txtDefaultWarehouse.Text.Trim();
                                                                }
                                                                else if (stringDefaultWAR != txtDefaultWarehouse.Text.Trim() && dr["NEW_RECORD"].ToString() != "Y")
                                                                {
                                                                    dr["default"] = txtDefaultWarehouse.Text.Trim();
                                                                    dr["DML_INDICATOR"] = "U";
                                                                }
                                                            }
                                                            boolWarSucess = objUserWar.Save(objDataTableWar, out stringStatus, out stringResult);
                                                            if (stringStatus != "SUCCESS")
                                                            {
                                                                objCommonFunctions.ShowErrorMessage(stringResult);
                                                            }
                                                        }
                                                    }
                                                    else if (txtDefaultWarehouse.Text.Trim().Length == 0 && objDataTableWar.Select("accessRights = 'Enabled'").Length > 0)
                                                    {
                                                        // Blocks the success message and leaves boolSave
                                                        // set, so the next navigation still asks
                                                        // SaveConfirmation.
                                                        boolWarVerification = true;
                                                        objCommonFunctions.ShowInformationMessage(txtDefaultWarehouse.GsFieldName.ToString() + " should not be null");
                                                        txtDefaultWarehouse.Focus();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            if (boolUserSucess)
                            {
                                if (boolGroupSucess)
                                {
                                    if (boolAppSucess)
                                    {
                                        if (boolBUSucess)
                                        {
                                            if (boolCusSucess)
                                            {
                                                // Success path, reached only when all six Save
                                                // results are true and none of the six checks raised
                                                // a flag.
                                                if (boolWarSucess && !boolUserVerification && !boolUGVerification && !boolAPPVerification && !boolBUVerification && !boolCusVerification && !boolWarVerification)
                                                {
                                                    objCommonFunctions.ShowWindowMessage(MessageWindowTypes.SaveTransaction);
                                                    // Only the users table has its changes accepted
                                                    // here. The other lists are reloaded instead, and
                                                    // only the one on the selected tab.
                                                    objDataTableUsers.AcceptChanges();
                                                    // Tab index to list: 0 user groups, 1 APP, 2 BU, 3
                                                    // customers, 4 warehouses; any other index reloads
                                                    // nothing.
                                                    if (tabUserGroups.SelectedIndex == 0)
                                                    {
                                                        LoadUserGroupList();
                                                    }
                                                    else if (tabUserGroups.SelectedIndex == 1)
                                                    {
                                                        LoadAPPList();
                                                    }
                                                    else if (tabUserGroups.SelectedIndex == 2)
                                                    {
                                                        LoadBUList();
                                                    }
                                                    else if (tabUserGroups.SelectedIndex == 3)
                                                    {
                                                        LoadCustomersList();
                                                    }
                                                    else if (tabUserGroups.SelectedIndex == 4)
                                                    {
                                                        LoadWarehouseList();
                                                    }
                                                    // With boolSave cleared, paging and Find no longer
                                                    // prompt SaveConfirmation until another edit sets
                                                    // it.
                                                    boolSave = false;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Reached only for an empty password; focus returns to the password box so the
                    // user can fill it in.
                    objCommonFunctions.ShowInformationMessage("Password should not be null");
                    passwordUsers.Focus();
                }
            }
            catch (Exception ex)
            {
                // Any exception in the chain is shown here. Stages that already ran are not undone
                // in this handler, and boolSave keeps its current value.
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                // Restored in finally, so the wait cursor clears even after an exception or an
                // early stop in the chain.
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Deletes only from the user grid and only outside search mode. With another grid active,
        /// or a criteria row showing, the button does nothing.
        /// </summary>
        void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;

            try
            {
                if (!boolSearch && objDataGridCurrent == datagridUser)
                {
                    DeleteUser();
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Find toggles query-by-example. The first press (boolSearch false) replaces the active
        /// grid's rows with one blank row that the user fills in as criteria, and sets boolSearch.
        /// The second press turns that row into a Like filter, stores it as that grid's expression,
        /// resets paging to the first page and reloads. For the user grid, a press made while tab 0
        /// is showing only switches to the list tab.
        /// </summary>
        void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;

            DataRow dr;
            string stringExpression1 = "";
            try
            {
                if (!boolSearch)
                {
                    // Pending edits are confirmed before the grid is cleared. If SaveConfirmation
                    // sets e.Handled, search mode is not entered.
                    if (btnSearch.Focus() && boolSave)
                    {
                        e.Handled = SaveConfirmation();
                    }
                    if (!e.Handled)
                    {
                        if (objDataGridCurrent == datagridUser)
                        {
                            // Shows the user panel and lets tabUsers stretch within a fixed
                            // margin. A NaN height means the tab is sized by layout rather than by
                            // a fixed height.
                            stkpnlUsers.Visibility = Visibility.Visible;
                            tabUsers.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

                            tabUsers.Margin = new Thickness(10, 4, 118, 42);
                            tabUsers.Height = (Double.NaN);


                            // From tab 0, the first press only moves to tab 1 and loads the list,
                            // without entering search mode; a further press builds the criteria
                            // row.
                            if (tabUsers.SelectedIndex == 0)
                            {
                                tabUsers.SelectedIndex = 1;
                                LoadUsersList();
                            }
                            else
                            {
                                tabUsers.SelectedIndex = 1;

                                // Clear drops the loaded rows, so the grid shows only the criteria
                                // row. delmark and accountEnabled are blanked because empty cells
                                // add no term when the filter is built.
                                objDataTableUsers.Clear();
                                dr = objDataTableUsers.NewRow();
                                objCommonFunctions.FillAuditrialInfo(true, dr);
                                dr["delmark"] = "";
                                dr["accountEnabled"] = "";
                                objDataTableUsers.Rows.Add(dr);

                                // Row 0 is selected and focused after UpdateLayout so the user can
                                // type criteria straight away. boolSearch is set last, so the next
                                // Find builds the filter.
                                objDataGridCurrent.SelectedIndex = 0;
                                objDataGridCurrent.UpdateLayout();
                                objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                                boolSearch = true;
                            }
                        }
                        else if (objDataGridCurrent == datagridUserGroup)
                        {
                            // Same criteria-row setup for the user-group grid; access and delmark
                            // are blanked so they add no filter term.
                            objDataTableGroup.Clear();
                            dr = objDataTableGroup.NewRow();
                            objCommonFunctions.FillAuditrialInfo(true, dr);
                            dr["access"] = "";
                            dr["delmark"] = "";
                            objDataTableGroup.Rows.Add(dr);

                            objDataGridCurrent.SelectedIndex = 0;
                            objDataGridCurrent.UpdateLayout();
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                            boolSearch = true;
                        }
                        else if (objDataGridCurrent == datagridAAP)
                        {
                            // Same criteria-row setup for the APP grid.
                            objDataTableAPP.Clear();
                            dr = objDataTableAPP.NewRow();
                            objCommonFunctions.FillAuditrialInfo(true, dr);
                            dr["access"] = "";
                            dr["delmark"] = "";
                            objDataTableAPP.Rows.Add(dr);

                            objDataGridCurrent.SelectedIndex = 0;
                            objDataGridCurrent.UpdateLayout();
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                            boolSearch = true;
                        }
                        else if (objDataGridCurrent == datagridBUAP)
                        {
                            // Same criteria-row setup for the BU grid, with accessRights blanked
                            // instead of access.
                            objDataTableBU.Clear();
                            dr = objDataTableBU.NewRow();
                            objCommonFunctions.FillAuditrialInfo(true, dr);
                            dr["accessRights"] = "";
                            dr["delmark"] = "";
                            objDataTableBU.Rows.Add(dr);

                            objDataGridCurrent.SelectedIndex = 0;
                            objDataGridCurrent.UpdateLayout();
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                            boolSearch = true;
                        }
                        else if (objDataGridCurrent == datagridCustomer)
                        {
                            // Same criteria-row setup for the customer grid.
                            objDataTableCus.Clear();
                            dr = objDataTableCus.NewRow();
                            objCommonFunctions.FillAuditrialInfo(true, dr);
                            dr["accessRights"] = "";
                            dr["delmark"] = "";
                            objDataTableCus.Rows.Add(dr);

                            objDataGridCurrent.SelectedIndex = 0;
                            objDataGridCurrent.UpdateLayout();
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                            boolSearch = true;
                        }
                        else if (objDataGridCurrent == datagridWarehouse)
                        {
                            // Same criteria-row setup for the warehouse grid.
                            objDataTableWar.Clear();
                            dr = objDataTableWar.NewRow();
                            objCommonFunctions.FillAuditrialInfo(true, dr);
                            dr["accessRights"] = "";
                            dr["delmark"] = "";
                            objDataTableWar.Rows.Add(dr);

                            objDataGridCurrent.SelectedIndex = 0;
                            objDataGridCurrent.UpdateLayout();
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                            boolSearch = true;
                        }
                    }
                }
                else
                {
                    // Search mode: the filter is built only when the selection is a data row;
                    // otherwise the press does nothing and search mode stays on.
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        // All six filter strings are cleared, so a new search on one grid also
                        // drops the filters stored for the other grids.
                        stringExpression = "";
                        stringUGExpression = "";
                        stringAPPExpression = "";
                        stringBUExpression = "";
                        stringCusExpression = "";
                        stringWarExpression = "";
                        if (objDataGridCurrent.SelectedItem == null)
                        {
                            objDataGridCurrent.SelectedIndex = 0;
                        }
                        dr = (objDataGridCurrent.SelectedItem as DataRowView).Row;
                        // Each grid column with a non-empty criteria cell becomes one term, and
                        // terms are joined with OR, so a row matching any criterion qualifies. A
                        // '%' is appended unless the value already has one, so plain input matches
                        // as a prefix. Single quotes are doubled for the filter syntax. Example:
                        // name 'ab' and city x'y give "name Like 'ab%' OR city Like 'x''y%' ".
                        foreach (DataGridColumn objColumn in objDataGridCurrent.Columns)
                        {
                            if (dr[objColumn.SortMemberPath].ToString().Trim().Length > 0)
                            {
                                if (!dr[objColumn.SortMemberPath].ToString().Trim().Contains("%"))
                                {
                                    // The '%' is written back into the criteria row itself, so the
                                    // cell shows the wildcard afterwards.
                                    dr[objColumn.SortMemberPath] = dr[objColumn.SortMemberPath] + "%";
                                }
                                stringExpression1 += objColumn.SortMemberPath + " Like '" + dr[objColumn.SortMemberPath].ToString().Replace("'", "''") + "' OR ";

                            }
                        }
                        // Removes the last three characters, the 'OR ' of the final separator; the
                        // space before it stays. When no cell had a value, the expression stays
                        // empty and an empty filter is stored.
                        if (stringExpression1.Length > 0)
                        {
                            stringExpression1 = stringExpression1.Remove(stringExpression1.Length - 3);
                        }

                        // The filter goes to the active grid's own expression, and its window
                        // restarts at 1..intMaxRow before the reload. Clearing boolSearch and
                        // boolSave ends query mode.
                        if (objDataGridCurrent == datagridUser)
                        {
                            stringExpression = stringExpression1;
                            intRecordFrom = 1;
                            intRecordTo = intMaxRow;
                            LoadUsersList();
                            boolSave = boolSearch = false;
                        }
                        else if (objDataGridCurrent == datagridUserGroup)
                        {
                            stringUGExpression = stringExpression1;
                            intUGRecordFrom = 1;
                            intUGRecordTo = intMaxRow;
                            LoadUserGroupList();
                            boolSave = boolSearch = false;
                        }
                        else if (objDataGridCurrent == datagridAAP)
                        {
                            stringAPPExpression = stringExpression1;
                            intAPPRecordFrom = 1;
                            intAPPRecordTo = intMaxRow;
                            LoadAPPList();
                            boolSave = boolSearch = false;
                        }
                        else if (objDataGridCurrent == datagridBUAP)
                        {
                            stringBUExpression = stringExpression1;
                            intBURecordFrom = 1;
                            intBURecordTo = intMaxRow;
                            LoadBUList();
                            boolSave = boolSearch = false;
                        }
                        else if (objDataGridCurrent == datagridCustomer)
                        {
                            stringCusExpression = stringExpression1;
                            intCusRecordFrom = 1;
                            intCusRecordTo = intMaxRow;
                            LoadCustomersList();
                            boolSave = boolSearch = false;
                        }
                        else if (objDataGridCurrent == datagridWarehouse)
                        {
                            stringWarExpression = stringExpression1;
                            intWarRecordFrom = 1;
                            intWarRecordTo = intMaxRow;
                            LoadWarehouseList();
                            boolSave = boolSearch = false;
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
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Opens the lookup list for the element currently tracked as active, and does nothing when
        /// none is set.
        /// </summary>
        void BtnLOV_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (objFrameworkElementCurrent != null)
                {
                    ListReferenceLOV(objFrameworkElementCurrent, true);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// Exports every user, not just the shown page. The list is fetched from record 1 to
        /// Int32.MaxValue with empty filter strings, sorted to match the grid, captioned from the
        /// grid headers, and handed to ExportDataToExcel.
        /// </summary>
        void BtnExportToExcel_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;

            try
            {
                // objUser is built from the window's Tag if it is still null, so export does not
                // depend on an earlier load.
                if (objUser == null)
                {
                    objUser = new GSSecurity(objCommonFunctions.StringInfo(this.Tag.ToString()));
                }
                DataTable DtExcel = objUser.ExportToExcelList("", "", 1, Int32.MaxValue, out intTotalRecord, out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    DataView DvExcel = DtExcel.DefaultView;
                    // Only the grid's first sort description is applied. For example, a grid
                    // sorted by email descending gives the view sort 'email DESC'; with no sort,
                    // the fetched order is kept.
                    if (datagridUser.Items.SortDescriptions.Count > 0)
                    {
                        if (datagridUser.Items.SortDescriptions[0].Direction == System.ComponentModel.ListSortDirection.Ascending)
                        {
                            DvExcel.Sort = datagridUser.Items.SortDescriptions[0].PropertyName + " ASC";
                        }
                        else
                        {
                            DvExcel.Sort = datagridUser.Items.SortDescriptions[0].PropertyName + " DESC";
                        }
                    }
                    // ToTable turns the view into a new table in its sort order, because the
                    // exporter receives a DataTable rather than the view.
                    DtExcel = DvExcel.ToTable();
                    // Maps each exported column name to its .NET type name, for example 'email' to
                    // 'System.String'. The map is passed to ExportDataToExcel together with the
                    // table.
                    NameValueCollection objDataColumns = new NameValueCollection();

                    foreach (DataGridColumn objColumn in datagridUser.Columns)
                    {
                        if (objColumn.SortMemberPath != null)
                        {
                            // Columns whose width value is positive, or whose width prints as NaN,
                            // are kept; zero-width columns are left out. DOCUMENT_ATTACHED is
                            // always excluded, and a column missing from the fetched table is
                            // skipped rather than raising an error.
                            if (objColumn.Width.Value > 0 || objColumn.Width.ToString() == "NaN")
                            {
                                if (objColumn.SortMemberPath != "DOCUMENT_ATTACHED")
                                {
                                    if (DtExcel.Columns.Contains(objColumn.SortMemberPath))
                                    {
                                        DtExcel.Columns[objColumn.SortMemberPath].Caption = objColumn.Header.ToString();

                                        objDataColumns.Add(objColumn.SortMemberPath, DtExcel.Columns[objColumn.SortMemberPath].DataType.ToString());
                                    }
                                }
                            }
                        }
                    }
                    // These columns are appended after the grid's columns, with fixed captions,
                    // whether or not the grid shows them. Each one must exist in the fetched
                    // table, because a missing name makes the indexer return null.
                    DtExcel.Columns["designation"].Caption = "Designation";
                    objDataColumns.Add("designation", DtExcel.Columns["designation"].DataType.ToString());

                    DtExcel.Columns["manager"].Caption = "Supervisor";
                    objDataColumns.Add("manager", DtExcel.Columns["manager"].DataType.ToString());

                    DtExcel.Columns["USER_GROUP"].Caption = "Groups";
                    objDataColumns.Add("USER_GROUP", DtExcel.Columns["USER_GROUP"].DataType.ToString());

                    DtExcel.Columns["USER_CUSTOMER"].Caption = "Customers";
                    objDataColumns.Add("USER_CUSTOMER", DtExcel.Columns["USER_CUSTOMER"].DataType.ToString());
                    DtExcel.Columns["USER_WAEHOUSE"].Caption = "Warehouse";
                    objDataColumns.Add("USER_WAEHOUSE", DtExcel.Columns["USER_WAEHOUSE"].DataType.ToString());

                    DtExcel.Columns["mobile"].Caption = "Mobile_NO";
                    objDataColumns.Add("mobile", DtExcel.Columns["mobile"].DataType.ToString());

                    DtExcel.Columns["email"].Caption = "Email";
                    objDataColumns.Add("email", DtExcel.Columns["email"].DataType.ToString());

                    DtExcel.Columns["address"].Caption = "Address";
                    objDataColumns.Add("address", DtExcel.Columns["address"].DataType.ToString());
                    objCommonFunctions.ExportDataToExcel(objDataColumns, DtExcel, "Users");
                }
                else
                {
                    // When the fetch status is not SUCCESS, nothing is exported and only the
                    // returned message is shown.
                    objCommonFunctions.ShowErrorMessage(stringResult);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// One handler serves four Next buttons: btnNext for users, btnNext1 for user groups,
        /// btnNext2 for customers and btnNext3 for warehouses. The sender is focused first, then
        /// SaveConfirmation runs when boolSave is set; a handled event cancels the page change.
        /// </summary>
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;

            try
            {
                if ((sender as FrameworkElement).Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    if (sender == btnNext)
                    {
                        // Advances when the total plus one page exceeds the current upper bound,
                        // then shifts both bounds by intMaxRow. Example with intMaxRow 50 and 120
                        // records: the window 1–50 gives 170 > 50, so it becomes 51–100.
                        if (intTotalRecord + intMaxRow > intRecordTo)
                        {
                            intRecordFrom = intRecordFrom + intMaxRow;
                            intRecordTo = intRecordTo + intMaxRow;
                            LoadUsersList();
                        }
                    }
                    else if (sender == btnNext1)
                    {
                        // Same step for the user-group window, using intUGTotalRecord.
                        if (intUGTotalRecord + intMaxRow > intUGRecordTo)
                        {
                            intUGRecordFrom = intUGRecordFrom + intMaxRow;
                            intUGRecordTo = intUGRecordTo + intMaxRow;
                            LoadUserGroupList();
                        }
                    }
                    else if (sender == btnNext2)
                    {
                        // Same step for the customer window.
                        if (intCusTotalRecord + intMaxRow > intCusRecordTo)
                        {
                            intCusRecordFrom = intCusRecordFrom + intMaxRow;
                            intCusRecordTo = intCusRecordTo + intMaxRow;
                            LoadCustomersList();
                        }
                    }
                    else if (sender == btnNext3)
                    {
                        // Same step for the warehouse window.
                        if (intWarTotalRecord + intMaxRow > intWarRecordTo)
                        {
                            intWarRecordFrom = intWarRecordFrom + intMaxRow;
                            intWarRecordTo = intWarRecordTo + intMaxRow;
                            LoadWarehouseList();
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
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Previous uses the same button-to-list mapping and the same save prompt as Next.
        /// </summary>
        void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;

            try
            {
                if ((sender as FrameworkElement).Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    if (sender == btnPrevious)
                    {
                        // Steps back one page unless the window already starts at 1. For example,
                        // 51–100 becomes 1–50, and 1–50 stays where it is.
                        if (intRecordFrom > 1)
                        {
                            intRecordFrom = intRecordFrom - intMaxRow;
                            intRecordTo = intRecordTo - intMaxRow;
                            LoadUsersList();
                        }
                    }
                    else if (sender == btnPrevious1)
                    {
                        if (intUGRecordFrom > 1)
                        {
                            intUGRecordFrom = intUGRecordFrom - intMaxRow;
                            intUGRecordTo = intUGRecordTo - intMaxRow;
                            LoadUserGroupList();
                        }
                    }
                    else if (sender == btnPrevious2)
                    {
                        if (intCusRecordFrom > 1)
                        {
                            intCusRecordFrom = intCusRecordFrom - intMaxRow;
                            intCusRecordTo = intCusRecordTo - intMaxRow;
                            LoadCustomersList();
                        }
                    }
                    else if (sender == btnPrevious3)
                    {
                        if (intWarRecordFrom > 1)
                        {
                            intWarRecordFrom = intWarRecordFrom - intMaxRow;
                            intWarRecordTo = intWarRecordTo - intMaxRow;
                            LoadWarehouseList();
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
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Resets the sender's list to 1..intMaxRow and reloads it, using the same button mapping
        /// and save prompt as Next.
        /// </summary>
        private void BtnFirst_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;

            try
            {
                if ((sender as FrameworkElement).Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    if (sender == btnFirst)
                    {
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        LoadUsersList();
                    }
                    else if (sender == btnFirst1)
                    {
                        intUGRecordFrom = 1;
                        intUGRecordTo = intMaxRow;
                        LoadUserGroupList();
                    }
                    else if (sender == btnFirst2)
                    {
                        intCusRecordFrom = 1;
                        intCusRecordTo = intMaxRow;
                        LoadCustomersList();
                    }
                    else if (sender == btnFirst3)
                    {
                        intWarRecordFrom = 1;
                        intWarRecordTo = intMaxRow;
                        LoadWarehouseList();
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
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Jumps to the last page of the sender's list, computed from that list's total and
        /// intMaxRow, using the same button mapping and save prompt as Next.
        /// </summary>
        private void BtnLast_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;

            try
            {
                if ((sender as FrameworkElement).Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    if (sender == btnLast)
                    {
                        // When the total is a multiple of the page size, the last page is the last
                        // full block: 100 records with a page of 50 give 51–100. Otherwise the
                        // page starts after the last full block, and the upper bound rounds up to
                        // a page multiple: 120 records give 101–150.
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
                        LoadUsersList();
                    }
                    else if (sender == btnLast1)
                    {
                        // Same arithmetic on the user-group total.
                        if ((intUGTotalRecord % intMaxRow) == 0)
                        {
                            intUGRecordFrom = ((intUGTotalRecord / intMaxRow) * intMaxRow) - (intMaxRow - 1);
                            intUGRecordTo = ((intUGTotalRecord / intMaxRow) * intMaxRow);
                        }
                        else
                        {
                            intUGRecordFrom = ((intUGTotalRecord / intMaxRow) * intMaxRow) + 1;
                            intUGRecordTo = ((intUGTotalRecord / intMaxRow) + 1) * intMaxRow;
                        }
                        LoadUserGroupList();
                    }
                    else if (sender == btnLast2)
                    {
                        // Same arithmetic on the customer total.
                        if ((intCusTotalRecord % intMaxRow) == 0)
                        {
                            intCusRecordFrom = ((intCusTotalRecord / intMaxRow) * intMaxRow) - (intMaxRow - 1);
                            intCusRecordTo = ((intCusTotalRecord / intMaxRow) * intMaxRow);
                        }
                        else
                        {
                            intCusRecordFrom = ((intCusTotalRecord / intMaxRow) * intMaxRow) + 1;
                            intCusRecordTo = ((intCusTotalRecord / intMaxRow) + 1) * intMaxRow;
                        }
                        LoadCustomersList();
                    }
                    else if (sender == btnLast3)
                    {
                        // Same arithmetic on the warehouse total.
                        if ((intWarTotalRecord % intMaxRow) == 0)
                        {
                            intWarRecordFrom = ((intWarTotalRecord / intMaxRow) * intMaxRow) - (intMaxRow - 1);
                            intWarRecordTo = ((intWarTotalRecord / intMaxRow) * intMaxRow);
                        }
                        else
                        {
                            intWarRecordFrom = ((intWarTotalRecord / intMaxRow) * intMaxRow) + 1;
                            intWarRecordTo = ((intWarTotalRecord / intMaxRow) + 1) * intMaxRow;
                        }
                        LoadWarehouseList();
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
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;
            try
            {
                // Close() raises the window's Closing event, so any handler attached to it runs
                // here; an exception it throws is shown rather than passed on.
                this.Close();
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Opens the Audit dialog for the active grid's selected row. It is skipped when
        /// ShowSingleWindow("ShortCutKeys1") returns true or the selection is not a data row.
        /// </summary>
        void BtnAuditTrial_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Input.Cursors.Wait;
                if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                {
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        // The dialog gets the selected DataRowView by reference and is shown
                        // modally, owned by this window and topmost, so this handler waits until
                        // it closes.
                        Audit auditDlg = new Audit();
                        (auditDlg)._objDataRowView = (objDataGridCurrent.SelectedItem as DataRowView);
                        (auditDlg).Owner = this;
                        (auditDlg).Topmost = true;
                        (auditDlg).ShowDialog();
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
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }
        /// <summary>
        /// Moves the selection one row down in the active grid. btnHome must take focus first; if
        /// Focus() returns false, nothing happens.
        /// </summary>
        void BtnNextRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    // The wait cursor is set only after focus succeeds, but the finally block
                    // resets the cursor in every case.
                    this.Cursor = System.Windows.Input.Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // With no selection (index -1), nothing moves. On the last row, a message
                        // is shown instead of a move.
                        if (objDataGridCurrent.SelectedIndex != -1 && objDataGridCurrent.SelectedIndex != objDataGridCurrent.Items.Count - 1)
                        {
                            // After the move, the row is scrolled into view and
                            // DataGridControlRetriveFocus returns focus to the current element in
                            // the new row.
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
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }
        #endregion
    }
}
