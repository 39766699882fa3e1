/*
 * Checks values typed into the Users window's boxes against server lookups, keeps row edit markers
 * and the save flag in step with data-table changes, and drives four paging bars. ValidateValues
 * picks one lookup by which box is being checked, shows a message and selects the text when a
 * value is refused, and returns true for a refused value. For the default business unit, customer
 * and warehouse boxes, it first merges rows marked "U" in the matching grid table into the server
 * result, so edits not yet saved count. SetDMLIndicator, reached through the RowChanged handler,
 * sets boolSave and the DML markers that SaveConfirmation acts on when the user is asked about
 * unsaved changes. The four page-settings methods share the same ceiling arithmetic over intMaxRow
 * and differ only in their counters and controls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Evtaren.G8Proxy.Server;
using Evtaren.UserControls;
using System.Globalization;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace BrabeRix
{
    public partial class Users : Window
    {
        /// <summary>
        /// Doubles each single quote so a typed value can sit inside a quoted literal in the filter
        /// strings built below; for example, O'Brien becomes O''Brien. A null value is returned as
        /// null rather than throwing.
        /// </summary>
        private static string EscapeQuote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns true when the value in the given box is refused, and false when it is accepted
        /// or when no check applies. Only one branch runs per call, chosen by which box is passed
        /// in or by its Tag. In each branch a server status other than "SUCCESS" shows stringResult
        /// as an error but leaves the result false, so the value is not refused. Any exception is
        /// shown and makes the method return true, so the box is then treated as invalid.
        /// </summary>
        private bool ValidateValues(GsTextBox objGsTextBox)
        {
            bool boolResult = false;
            string stringUserId = null;
            Language objLanguage;
            ServerComponents objDashBoard;
            Reference objReference;
            DataTable objDataTable;
            DataRow[] dataRow;
            SystemServices objService;
            int intTotRec;

            try
            {
                // Checks run only for non-blank text in a box flagged for database checking, while
                // the current grid has a data row selected and the window is not in search mode.
                // In every other case the method returns false at once.
                if (objGsTextBox.Text.Trim().Length > 0 && objGsTextBox.GsDBConnection && objDataGridCurrent.SelectedItem is DataRowView && !boolSearch)
                {
                    if (!boolResult)
                        if (objGsTextBox.Tag != null && objGsTextBox.Tag.ToString() == "userId" && objDataGridCurrent == datagridUser)
                        {
                            // The server is asked for the name of the typed user id. A non-null
                            // name means that id already exists.
                            stringUserId = objUser.GetName(objGsTextBox.Text.Trim(),"", out stringStatus, out stringResult);
                            if (stringStatus == "SUCCESS")
                            {
                                // The duplicate test applies only to rows whose DML_Indicator is
                                // "I". The helper check against the selected row and the server
                                // result are OR-ed, so either one is enough to refuse the id.
                                if ((objDataGridCurrent.SelectedItem as DataRowView).Row["DML_Indicator"].ToString() == "I")
                                    if (objCommonFunctions.GetDescription((objDataGridCurrent.SelectedItem as DataRowView).Row, new string[] { "userId" }, new string[] { objGsTextBox.Text.Trim() }) || stringUserId != null)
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
                        else if (!boolResult && objGsTextBox == txtDefaultBU)
                        {
                            // objBU is built once and reused by the later BU branches, which check
                            // for null in the same way.
                            if (objBU == null)
                                objBU = new BUDataAccessPolicy(objCommonFunctions.StringInfo(this.Tag.ToString()));

                            // The server rows are restricted to the user in txtID and the typed
                            // BU. They are then adjusted below with the grid's pending edits
                            // before the final check is made.
                            objDataTable = objBU.BULOV("userId = '" + EscapeQuote(txtID.Text.Trim()) + "' AND bu_id ='" + EscapeQuote(objGsTextBox.Text.Trim()) + "'", 1, 2, out intTotRec, out stringStatus, out stringResult);
                            if(stringStatus == "SUCCESS")
                            {
                                if (objDataTableBU != null)
                                {
                                    // Only rows the user has edited in the BU grid are merged. An
                                    // "Enabled" row that the server result lacks is added, and any
                                    // other access value removes the matching server row. For
                                    // example, if the server has no row for user U1 and BU B1 but
                                    // the grid holds a "U" row for U1/B1 marked Enabled, the copy
                                    // is added and B1 is accepted.
                                    dataRow = objDataTableBU.Select("DML_INDICATOR = 'U'");

                                    foreach (DataRow row in dataRow)
                                    {
                                        if (row["accessRights"].ToString() == "Enabled")
                                        {
                                            if (objDataTable.Select("userId = '" + row["userId"].ToString() + "' AND bu_id = '" + row["bu_id"].ToString() + "'").Length == 0)
                                            {
                                                objDataTable.ImportRow(row);
                                                // ImportRow appends at the end of the table, so the
                                                // last row is the copy just made.
                                                DataRow rowImported = objDataTable.Rows[objDataTable.Rows.Count - 1];

                                                // The application id is cleared on the imported
                                                // copy. This happens for BU rows only; customer and
                                                // warehouse rows keep theirs.
                                                rowImported["appId"] = "";

                                                // The audit fields and "U" marker are written to the
                                                // imported copy, so the live grid row is left as it
                                                // was.
                                                objCommonFunctions.FillAuditrialInfo(true, rowImported);
                                                rowImported["DML_Indicator"] = "U";
                                            }
                                        }
                                        else
                                        {
                                            // The same filter is built twice: once to test whether
                                            // a match exists and once to fetch the first match for
                                            // removal.
                                            if (objDataTable.Select("userId = '" + row["userId"].ToString() + "' AND bu_id = '" + row["bu_id"].ToString() + "'").Length > 0)
                                                objDataTable.Rows.Remove(objDataTable.Select("userId = '" + row["userId"].ToString() + "' AND bu_id = '" + row["bu_id"].ToString() + "'")[0]);
                                        }
                                    }
                                }

                                // The bu_id test is needed as well as the count, because imported
                                // rows can belong to other business units. Those rows make the
                                // count non-zero even when the typed BU itself is missing.
                                if (objDataTable.Rows.Count == 0 || objDataTable.Select("bu_id ='" + EscapeQuote(objGsTextBox.Text.Trim()) + "'").Length == 0)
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
                        else if (!boolResult && objGsTextBox == txtDefaultCustomer)
                        {
                            // Unlike objBU, a new customer policy object is built on every call to
                            // this branch.
                            objUserCus = new CusDataAccessPolicy(objCommonFunctions.StringInfo(this.Tag.ToString()));

                            // The filter also uses the application and business unit boxes of the
                            // customer tab. A customer is accepted only under the combination
                            // currently shown there.
                            objDataTable = objUserCus.CusLOV("userId = '" + EscapeQuote(txtID.Text.Trim()) + "' AND appId ='" + EscapeQuote(txtApplication.Text.Trim()) + "' AND BeId ='" + EscapeQuote(txtBU.Text.Trim()) + "' AND cus_id ='" + EscapeQuote(objGsTextBox.Text.Trim()) + "'", 1, 2, out intTotRec, out stringStatus, out stringResult);
                            if (stringStatus == "SUCCESS")
                            {
                                if (objDataTableCus != null)
                                {
                                    // This is the same merge as for business units, keyed by user,
                                    // business unit and customer. Here, however, the audit fields
                                    // and "U" marker are written to the grid row itself before it
                                    // is copied, so the row in objDataTableCus is changed too.
                                    dataRow = objDataTableCus.Select("DML_INDICATOR = 'U'");

                                    foreach (DataRow row in dataRow)
                                    {
                                        if (row["accessRights"].ToString() == "Enabled")
                                        {
                                            if (objDataTable.Select("userId = '" + row["userId"].ToString() + "' AND BeId = '" + row["BeId"].ToString() + "' AND cus_id ='" + row["cus_id"].ToString() + "'").Length == 0)
                                            {
                                                objCommonFunctions.FillAuditrialInfo(true, row);
                                                row["DML_Indicator"] = "U";
                                                objDataTable.ImportRow(row);
                                            }
                                        }
                                        else
                                        {
                                            if (objDataTable.Select("userId = '" + row["userId"].ToString() + "' AND BeId = '" + row["BeId"].ToString() + "' AND cus_id ='" + row["cus_id"].ToString() + "'").Length > 0)
                                                objDataTable.Rows.Remove(objDataTable.Select("userId = '" + row["userId"].ToString() + "' AND BeId = '" + row["BeId"].ToString() + "' AND cus_id ='" + row["cus_id"].ToString() + "'")[0]);
                                        }
                                    }
                                }

                                // As with business units, the cus_id test catches the case where
                                // only rows for other customers were imported.
                                if (objDataTable.Rows.Count == 0 || objDataTable.Select("cus_id ='" + EscapeQuote(objGsTextBox.Text.Trim()) + "'").Length == 0)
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
                        else if (!boolResult && objGsTextBox == txtDefaultWarehouse)
                        {
                            // A new warehouse policy object is built on every call, as in the
                            // customer branch.
                            objUserWar = new WarDataAccessPolicy(objCommonFunctions.StringInfo(this.Tag.ToString()));

                            // The warehouse tab's application and business unit boxes narrow the
                            // lookup, just as the customer tab's do above.
                            objDataTable = objUserWar.WarLOV("userId = '" + EscapeQuote(txtID.Text.Trim()) + "' AND appId ='" + EscapeQuote(txtWarApplication.Text.Trim()) + "' AND BeId ='" + EscapeQuote(txtWarBU.Text.Trim()) + "' AND war_id ='" + EscapeQuote(objGsTextBox.Text.Trim()) + "'", 1, 2, out intTotRec, out stringStatus, out stringResult);
                            if (stringStatus == "SUCCESS")
                            {
                                if (objDataTableWar != null)
                                {
                                    // This follows the customer merge, keyed by user, business
                                    // unit and warehouse, and it also stamps the live grid row
                                    // before importing it.
                                    dataRow = objDataTableWar.Select("DML_INDICATOR = 'U'");

                                    foreach (DataRow row in dataRow)
                                    {
                                        if (row["accessRights"].ToString() == "Enabled")
                                        {
                                            if (objDataTable.Select("userId = '" + row["userId"].ToString() + "' AND BeId = '" + row["BeId"].ToString() + "' AND war_id ='" + row["war_id"].ToString() + "'").Length == 0)
                                            {
                                                objCommonFunctions.FillAuditrialInfo(true, row);
                                                row["DML_Indicator"] = "U";
                                                objDataTable.ImportRow(row);
                                            }
                                        }
                                        else
                                        {
                                            if (objDataTable.Select("userId = '" + row["userId"].ToString() + "' AND BeId = '" + row["BeId"].ToString() + "' AND war_id ='" + row["war_id"].ToString() + "'").Length > 0)
                                                objDataTable.Rows.Remove(objDataTable.Select("userId = '" + row["userId"].ToString() + "' AND BeId = '" + row["BeId"].ToString() + "' AND war_id ='" + row["war_id"].ToString() + "'")[0]);
                                        }
                                    }
                                }

                                // The war_id test is needed because imported rows may be for other
                                // warehouses.
                                if (objDataTable.Rows.Count == 0 || objDataTable.Select("war_id ='" + EscapeQuote(objGsTextBox.Text.Trim()) + "'").Length == 0)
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
                        else if (!boolResult && objGsTextBox == txtBU)
                        {
                            // For the BU box there is no merge with pending grid edits: only the
                            // server result for this user and BU decides.
                            if (objBU == null)
                                objBU = new BUDataAccessPolicy(objCommonFunctions.StringInfo(this.Tag.ToString()));

                             objDataTable = objBU.BULOV("userId = '" + EscapeQuote(txtID.Text.Trim()) + "' AND bu_id ='" + EscapeQuote(objGsTextBox.Text.Trim()) + "'", 1, 2, out intTotRec, out stringStatus, out stringResult);
                             if (stringStatus == "SUCCESS")
                             {
                                if (objDataTable.Rows.Count == 0)
                                {
                                    objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                    objGsTextBox.SelectAll();
                                    boolResult = true;
                                }
                                else
                                {
                                    // When the BU is accepted, the first returned row supplies the
                                    // name that is shown beside the box.
                                    objGsTextBox.GsDescription = objDataTable.Rows[0]["bu_name"].ToString();
                                }
                             }
                             else
                             {
                                 objCommonFunctions.ShowErrorMessage(stringResult);
                             }
                        }
                        else if (!boolResult && objGsTextBox == txtWarBU)
                        {
                            // This mirrors the txtBU branch for the warehouse tab's business unit
                            // box and also reuses the shared objBU.
                            if (objBU == null)
                                objBU = new BUDataAccessPolicy(objCommonFunctions.StringInfo(this.Tag.ToString()));

                            objDataTable = objBU.BULOV("userId = '" + EscapeQuote(txtID.Text.Trim()) + "' AND bu_id ='" + EscapeQuote(objGsTextBox.Text.Trim()) + "'", 1, 2, out intTotRec, out stringStatus, out stringResult);
                            if (stringStatus == "SUCCESS")
                            {
                                if (objDataTable.Rows.Count == 0)
                                {
                                    objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                    objGsTextBox.SelectAll();
                                    boolResult = true;
                                }
                                else
                                {
                                    objGsTextBox.GsDescription = objDataTable.Rows[0]["bu_name"].ToString();
                                }
                            }
                            else
                            {
                                objCommonFunctions.ShowErrorMessage(stringResult);
                            }
                        }
                        else if (!boolResult && objGsTextBox == txtManager)
                        {
                            // The security object is built from the owner window's Tag, not this
                            // window's Tag. The same object also serves the user-id duplicate
                            // check above.
                            if (objUser == null)
                                objUser = new GSSecurity(objCommonFunctions.StringInfo(Owner.Tag.ToString()));

                            // A manager is accepted only if the id exists with accountEnabled set
                            // to 'ENABLED'. A disabled account is refused as invalid.
                            objDataTable = objUser.Search("userId ='" + EscapeQuote(objGsTextBox.Text.Trim()) + "' AND accountEnabled = 'ENABLED'", "", 1, 2, out intTotRec, out stringStatus, out stringResult);
                            if (stringStatus == "SUCCESS")
                            {
                                if (objDataTable.Rows.Count == 0)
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
                        else if (!boolResult && objGsTextBox.Tag != null && objGsTextBox.Tag.ToString() == "defaultApplication")
                        {
                            // A box tagged "defaultApplication" is caught here, before the later
                            // list branch that also names txtDefaultApplication. The value must
                            // match an existing serviceId.
                            objService = new SystemServices(objCommonFunctions.StringInfo(this.Tag.ToString()));

                            objDataTable = objService.Search("serviceId ='" + EscapeQuote(objGsTextBox.Text.Trim()) + "'" , "", 1, 2, out intTotRec, out stringStatus, out stringResult);
                             if (stringStatus == "SUCCESS")
                             {
                                 if (objDataTable.Rows.Count == 0)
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
                        else if (!boolResult)
                        {
                            // The application boxes on the customer and warehouse tabs accept only
                            // applications granted to the user in txtID. App_Name is shown as the
                            // description.
                            if (objGsTextBox == txtApplication || objGsTextBox == txtWarApplication)
                            {
                                if (objAAP == null)
                                    objAAP = new clsApplicationAccessPolicy(objCommonFunctions.StringInfo(this.Tag.ToString()));

                                objDataTable = objAAP.AppLOV("appId ='" + EscapeQuote(objGsTextBox.Text.Trim()) + "' AND userId = '" + EscapeQuote(txtID.Text.Trim()) + "'", 1, 2, out intTotRec, out stringStatus, out stringResult);

                                if (stringStatus == "SUCCESS")
                                {
                                    if (objDataTable.Rows.Count == 0)
                                    {
                                        objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                        objGsTextBox.SelectAll();
                                        boolResult = true;
                                    }
                                    else
                                        objGsTextBox.GsDescription = objDataTable.Rows[0]["App_Name"].ToString();
                                }
                                else
                                {
                                    objCommonFunctions.ShowErrorMessage(stringResult);
                                }
                            }
                            else if (objGsTextBox == txtGender || objGsTextBox == txtDefaultApplication || objGsTextBox == txtColorThemes || objGsTextBox == txtLanguage || objGsTextBox == txtDefaultDashBoard)
                            {
                                // Language and dashboard use their own lookups, and the other
                                // listed boxes go through the reference table. In every case a
                                // null description after a successful call means the value is
                                // unknown.
                                if (!boolResult && objGsTextBox.Tag != null && objGsTextBox == txtLanguage)
                                {
                                    objLanguage = new Language(objCommonFunctions.StringInfo(this.Tag.ToString()));
                                    stringUserId = objLanguage.GetDescription(txtLanguage.Text.Trim(), "N", out stringStatus, out stringResult);
                                }
                                else if (objGsTextBox == txtDefaultDashBoard)
                                {
                                    objDashBoard = new ServerComponents(objCommonFunctions.StringInfo(this.Tag.ToString()));
                                    stringUserId = objDashBoard.GetDescription(txtDefaultDashBoard.Text.Trim(), "N", out stringStatus, out stringResult);
                                }
                                else
                                {
                                    // The reference key is the window Tag, a dot, and the box Tag
                                    // in upper case. For example, a box tagged "gender" in a
                                    // window tagged "W" is looked up under "W.GENDER".
                                    objReference = new Reference(objCommonFunctions.StringInfo(this.Tag.ToString()));
                                    stringUserId = objReference.GetDescription(this.Tag.ToString() + "." + objGsTextBox.Tag.ToString().ToUpper(), objGsTextBox.Text.Trim(), "N", out stringStatus, out stringResult);
                                }

                                if (stringStatus == "SUCCESS")
                                {
                                    // stringUserId is reused here to hold the looked-up
                                    // description.
                                    if (stringUserId == null)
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
                // Reaching this point without any branch setting the flag means the value is
                // accepted, or that no check applied to it.
                return boolResult;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
                return true;
            }
        }

        /// <summary>
        /// Asks whether to keep pending changes and returns true when the caller should not go on,
        /// and false when it may. On Yes it returns true only if boolSave is set after the
        /// edit/save handler has run. On Cancel it returns true and puts focus back on the grid.
        /// Any other answer returns false.
        /// </summary>
        private bool SaveConfirmation()
        {
            try
            {
                objMessageBoxResult = CommonFunctions.ShowConfirmMessage();
                if (objMessageBoxResult == MessageBoxResult.Yes)
                {
                    // The edit button's handler is invoked directly, with null sender and
                    // arguments, to carry out the save.
                    BtnEdit_Click(null, null);

                    if (boolSave)
                        return true;
                }
                else
                {
                    if (objMessageBoxResult == MessageBoxResult.No)
                    {
                        // No discards the pending edits in all six tables, skipping any table not
                        // yet loaded. It then moves the grid back to its first row and clears
                        // boolSave, so the window is left with nothing to save.
                        if(objDataTableUsers!=null)
                            objDataTableUsers.RejectChanges();
                        if(objDataTableGroup!=null)
                            objDataTableGroup.RejectChanges();
                        if (objDataTableAPP != null)
                            objDataTableAPP.RejectChanges();
                        if (objDataTableBU != null)
                            objDataTableBU.RejectChanges();
                        if (objDataTableCus != null)
                            objDataTableCus.RejectChanges();
                        if (objDataTableWar != null)
                            objDataTableWar.RejectChanges();

                        objDataGridCurrent.SelectedIndex = 0;
                        boolSave = false;
                        return false;
                    }
                    else if (objMessageBoxResult == MessageBoxResult.Cancel)
                    {
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                        return true;
                    }
                }
                return false;
            }
            catch(Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null; 
                // An exception makes the caller stop, just as Cancel does.
                return true;
            }
        }

        /// <summary>
        /// Every row change in a table wired to this handler is passed on to SetDMLIndicator, which
        /// sets the row's edit markers.
        /// </summary>
        private void Datatable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                SetDMLIndicator(e.Row);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// Marks a changed row for saving. A newly added row gets DML_Flag true, and boolSave is
        /// set. A modified row not yet marked "U" gets "U" plus audit fields, but only while
        /// GsControlUpdated.boolUpdate is set. DML_Flag is set false for any modified row not
        /// already marked "U". Rows already marked "U" are left untouched, so audit fields are
        /// stamped once, on the first change.
        /// </summary>
        private void SetDMLIndicator(DataRow objDataRowCurrent)
        {
            try
            {
                // The handler is detached because writing DML_Flag or DML_Indicator below raises
                // RowChanged again. Without this step the method would re-enter itself for its own
                // writes.
                objDataRowCurrent.Table.RowChanged -= Datatable_RowChanged;
                if (objDataRowCurrent.RowState == DataRowState.Added)
                {
                    boolSave = true;
                    objDataRowCurrent["DML_Flag"] = true;
                }
                else if (objDataRowCurrent.RowState == DataRowState.Modified && objDataRowCurrent["DML_Indicator"].ToString() != "U")
                {
                    if(GsControlUpdated.boolUpdate)
                    {
                        boolSave = true;
                        objDataRowCurrent["DML_Indicator"] = "U";
                        objCommonFunctions.FillAuditrialInfo(false, objDataRowCurrent);
                    }
                    objDataRowCurrent["DML_Flag"] = false;
                }
                // Reattaching here restores the handler for later user edits.
                objDataRowCurrent.Table.RowChanged += Datatable_RowChanged;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// Shows "current/total" pages for the user grid and enables the navigation buttons. Both
        /// numbers are ceiling divisions by intMaxRow. For example, with 45 records and 20 per page
        /// the total is 45/20 = 2 plus 1 for the remainder, so 3; a starting record of 41 gives
        /// page 3, shown as "3/3".
        /// </summary>
        private void PageSettings()
        {
            try
            {
                int intTempPageTo;
                int intTempPageFrom;
                // A total at or below one page, including zero records, shows a single page.
                if (intTotalRecord <= intMaxRow)
                    intTempPageTo = 1;
                else
                    intTempPageTo = intTotalRecord / intMaxRow + (intTotalRecord % intMaxRow == 0 ? 0 : 1);

                // intRecordFrom is mapped to a page the same way: 20 gives page 1 and 21 gives
                // page 2 when 20 rows fit on a page.
                if (intRecordFrom <= intMaxRow)
                    intTempPageFrom = 1;
                else
                    intTempPageFrom = intRecordFrom / intMaxRow + (intRecordFrom % intMaxRow == 0 ? 0 : 1);

                txtPageNo.Text = intTempPageFrom.ToString() +  "/" + intTempPageTo.ToString();

                // First and Previous start disabled. They are turned on below only when the
                // current page is past page 1.
                btnFirst.IsEnabled = false;
                btnPrevious.IsEnabled = false;

                // With one page, all four buttons are off. Otherwise, Next and Last are off only
                // on the last page, and First and Previous are off only on page 1.
                if (intTempPageTo == 1)
                {
                    btnNext.IsEnabled = false;
                    btnLast.IsEnabled = false;

                    btnFirst.IsEnabled = false;
                    btnPrevious.IsEnabled = false;
                }
                else
                {
                    if (intTempPageFrom == intTempPageTo)
                    {
                        btnNext.IsEnabled = false;
                        btnLast.IsEnabled = false;
                    }
                    else
                    {
                        btnNext.IsEnabled = true;
                        btnLast.IsEnabled = true;
                    }

                    if (intTempPageFrom == 1)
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
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// Applies the same paging arithmetic and button rules as PageSettings to the group grid.
        /// It uses the intUG counters, txtPageNo1 and the buttons ending in 1. For example, with 40
        /// groups at 20 per page, the total is exactly 2 because the remainder is 0.
        /// </summary>
        private void GroupPageSettings()
        {
            try
            {
                int intTempPageTo;
                int intTempPageFrom;
                if (intUGTotalRecord <= intMaxRow)
                    intTempPageTo = 1;
                else
                    intTempPageTo = intUGTotalRecord / intMaxRow + (intUGTotalRecord % intMaxRow == 0 ? 0 : 1);

                // A starting record of 1 to intMaxRow counts as page 1 and disables First and
                // Previous.
                if (intUGRecordFrom <= intMaxRow)
                    intTempPageFrom = 1;
                else
                    intTempPageFrom = intUGRecordFrom / intMaxRow + (intUGRecordFrom % intMaxRow == 0 ? 0 : 1);

                txtPageNo1.Text = intTempPageFrom.ToString() + "/" + intTempPageTo.ToString();

                btnFirst1.IsEnabled = false;
                btnPrevious1.IsEnabled = false;

                // With exactly one group page, all four group navigation buttons stay disabled.
                if (intTempPageTo == 1)
                {
                    btnNext1.IsEnabled = false;
                    btnLast1.IsEnabled = false;

                    btnFirst1.IsEnabled = false;
                    btnPrevious1.IsEnabled = false;
                }
                else
                {
                    if (intTempPageFrom == intTempPageTo)
                    {
                        btnNext1.IsEnabled = false;
                        btnLast1.IsEnabled = false;
                    }
                    else
                    {
                        btnNext1.IsEnabled = true;
                        btnLast1.IsEnabled = true;
                    }

                    if (intTempPageFrom == 1)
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
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// Applies the same paging rules to the customer grid, using the intCus counters,
        /// txtPageNo2 and the buttons ending in 2. For example, with 61 customers at 20 per page,
        /// the total is 61/20 = 3 plus 1 for the remainder, so 4 pages.
        /// </summary>
        private void CustomerPageSettings()
        {
            try
            {
                int intTempPageTo;
                int intTempPageFrom;
                if (intCusTotalRecord <= intMaxRow)
                    intTempPageTo = 1;
                else
                    intTempPageTo = intCusTotalRecord / intMaxRow + (intCusTotalRecord % intMaxRow == 0 ? 0 : 1);

                // A customer starting record of 41 is page 41/20 = 2 plus 1, so page 3.
                if (intCusRecordFrom <= intMaxRow)
                    intTempPageFrom = 1;
                else
                    intTempPageFrom = intCusRecordFrom / intMaxRow + (intCusRecordFrom % intMaxRow == 0 ? 0 : 1);

                txtPageNo2.Text = intTempPageFrom.ToString() + "/" + intTempPageTo.ToString();

                btnFirst2.IsEnabled = false;
                btnPrevious2.IsEnabled = false;

                if (intTempPageTo == 1)
                {
                    btnNext2.IsEnabled = false;
                    btnLast2.IsEnabled = false;

                    btnFirst2.IsEnabled = false;
                    btnPrevious2.IsEnabled = false;
                }
                else
                {
                    // On the last customer page Next and Last are disabled, while First and
                    // Previous stay on if the page is past page 1.
                    if (intTempPageFrom == intTempPageTo)
                    {
                        btnNext2.IsEnabled = false;
                        btnLast2.IsEnabled = false;
                    }
                    else
                    {
                        btnNext2.IsEnabled = true;
                        btnLast2.IsEnabled = true;
                    }

                    if (intTempPageFrom == 1)
                    {
                        btnFirst2.IsEnabled = false;
                        btnPrevious2.IsEnabled = false;
                    }
                    else
                    {
                        btnFirst2.IsEnabled = true;
                        btnPrevious2.IsEnabled = true;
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
        /// Applies the same paging rules to the warehouse grid, using the intWar counters,
        /// txtPageNo3 and the buttons ending in 3. For example, with 20 warehouses at 20 per page,
        /// the count does not exceed one page, so it shows "1/1".
        /// </summary>
        private void WarehousePageSettings()
        {
            try
            {
                int intTempPageTo;
                int intTempPageFrom;
                if (intWarTotalRecord <= intMaxRow)
                    intTempPageTo = 1;
                else
                    intTempPageTo = intWarTotalRecord / intMaxRow + (intWarTotalRecord % intMaxRow == 0 ? 0 : 1);

                // A starting record exactly on a page boundary, such as 40 at 20 per page, has
                // remainder 0 and stays on page 2.
                if (intWarRecordFrom <= intMaxRow)
                    intTempPageFrom = 1;
                else
                    intTempPageFrom = intWarRecordFrom / intMaxRow + (intWarRecordFrom % intMaxRow == 0 ? 0 : 1);

                txtPageNo3.Text = intTempPageFrom.ToString() + "/" + intTempPageTo.ToString();

                btnFirst3.IsEnabled = false;
                btnPrevious3.IsEnabled = false;

                if (intTempPageTo == 1)
                {
                    btnNext3.IsEnabled = false;
                    btnLast3.IsEnabled = false;

                    btnFirst3.IsEnabled = false;
                    btnPrevious3.IsEnabled = false;
                }
                else
                {
                    // When the current warehouse page is also the last, only First and Previous
                    // may remain enabled.
                    if (intTempPageFrom == intTempPageTo)
                    {
                        btnNext3.IsEnabled = false;
                        btnLast3.IsEnabled = false;
                    }
                    else
                    {
                        btnNext3.IsEnabled = true;
                        btnLast3.IsEnabled = true;
                    }

                    if (intTempPageFrom == 1)
                    {
                        btnFirst3.IsEnabled = false;
                        btnPrevious3.IsEnabled = false;
                    }
                    else
                    {
                        btnFirst3.IsEnabled = true;
                        btnPrevious3.IsEnabled = true;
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
        /// The bound command can run only while the list-of-values image is visible. Hiding that
        /// image turns the command off for its sources.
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
            catch (Exception ex)
            {
                // Any exception is shown to the user, and CanExecute keeps whatever value it had
                // before.
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }
    }
}
