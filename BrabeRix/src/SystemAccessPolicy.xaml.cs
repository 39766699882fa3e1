/*
 * Lets the user edit a paged grid of access-policy rows for one group and one service, where each
 * row holds a componentId and thirteen columns set to "Enabled" or "Disabled". Loading the window
 * fills the group and service text boxes with default values and then calls LoadSAPList.
 * LoadSAPList fetches one page through SystemAccessPolicy.SearchR2V1 into
 * objDataTableSystemAccessPolicy, binds it to datagridSAP and hooks RowChanged so that
 * SetDMLIndicator marks edited rows and raises boolSave. Paging, sorting, search, close and group
 * or service changes all call SaveConfirmation first while boolSave is set, so unsaved edits are
 * saved, discarded or kept before the table is replaced. The header check boxes are captured once
 * when their templates load, and then kept checked only while every row on the page has their
 * column Enabled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using GSValidationManager;
using Evtaren.G8Proxy.Server;
using Evtaren.UserControls;
using System.Configuration;

namespace BrabeRix
{
    public partial class SysAccessPolicy : Window
    {
        #region //(_)Private Variables

        /// <summary>
        /// Created again in LoadSAPList each time both group and service are filled in;
        /// BtnEdit_Click saves through whichever instance LoadSAPList created last.
        /// </summary>
        SystemAccessPolicy objSystemAccessPolicy;

        /// <summary>
        /// Assigned in the constructor before its try block, so every catch block in the class can
        /// call ShowException on it.
        /// </summary>
        CommonFunctions objCommonFunctions;
        /// <summary>
        /// Replaced with a new ValidationManager before each Validator call, so no validation state
        /// is carried from one check to the next.
        /// </summary>
        ValidationManager objValidationManager;

        /// <summary>
        /// Holds the current page of policy rows and is bound to datagridSAP. It is replaced on
        /// every successful load, and its RowChanged handler is attached only after the data is
        /// bound.
        /// </summary>
        DataTable objDataTableSystemAccessPolicy;
        /// <summary>
        /// The row chosen for removal in DeleteSAP, taken from the grid's selected item.
        /// </summary>
        DataRow objDataRow;

        /// <summary>
        /// Trimmed text of txtGroupID and txtServices, recorded on focus only when it is not empty.
        /// Leaving a field reloads the grid only if the text now differs from this value, and a
        /// cancelled TextChanged puts this value back.
        /// </summary>
        string stringGroupTemp, stringServiceTemp;
        /// <summary>
        /// Messages returned by the service calls, shown through ShowErrorMessage whenever a call's
        /// status is not "SUCCESS".
        /// </summary>
        string[] stringResult;
        /// <summary>
        /// boolSave means the table has changes not yet saved; SetDMLIndicator and DeleteSAP set
        /// it, and a successful save, a discard in SaveConfirmation or a completed search clears
        /// it. boolSearch means the grid holds one query-by-example row that the next Find click
        /// turns into a filter.
        /// </summary>
        bool boolSave, boolSearch;
        /// <summary>
        /// Count of matching records on every page, returned by SearchR2V1 and used for all page
        /// arithmetic.
        /// </summary>
        int intTotalRecord;
        /// <summary>
        /// stringExpression is the filter sent to SearchR2V1, built from LIKE clauses in search
        /// mode and reset to empty when group, service or saved data change. The sort column and
        /// order are joined directly, so the order needs its leading space: "componentId" + " ASC"
        /// gives "componentId ASC".
        /// </summary>
        string stringExpression = "", stringShortingColumn = "componentId", stringShortingOrder = " ASC", stringStatus = "";
        /// <summary>
        /// The page window is 1-based and inclusive, with both page size values read from the
        /// PageRowCount app setting; a PageRowCount of 50 starts on records 1 to 50. The page
        /// arithmetic divides by intMaxRow, so the setting must be a positive integer
        /// (Convert.ToInt32 returns 0 for a missing key).
        /// </summary>
        int intRecordFrom = 1, intRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]), intMaxRow = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);

        /// <summary>
        /// The grid that row navigation, focus restoring and the audit button act on; the
        /// constructor sets it to datagridSAP.
        /// </summary>
        DataGrid objDataGridCurrent;
        /// <summary>
        /// The control that last received focus through TextBox_GotFocus. It is validated before
        /// the row, page or selection changes, and it is what the LOV button opens a list for.
        /// </summary>
        FrameworkElement objFrameworkElementCurrent;
        /// <summary>
        /// The header check box of each column, one per column; each stays null until
        /// HeaderCheckBox_Loaded first sees that header, and every later sync code checks for null
        /// before using it.
        /// </summary>
        CheckBox objCheckBoxUserHeaderAccess, objCheckBoxUserHeaderNew, objCheckBoxUserHeaderEdit, objCheckBoxUserHeaderDelete, objCheckBoxUserHeaderConfirm, objCheckBoxUserHeaderSend, objCheckBoxUserHeaderMail, objCheckBoxUserHeaderReport, objCheckBoxUserHeaderImport, objCheckBoxUserHeaderExport, objCheckBoxUserHeaderRef1, objCheckBoxUserHeaderRef2, objCheckBoxUserHeaderRef3;
        /// <summary>
        /// Answer to the last save prompt, read by SaveConfirmation to choose between saving,
        /// discarding and staying.
        /// </summary>
        MessageBoxResult objMessageBoxResult;

        #endregion


        #region //(_)Constructor

        /// <summary>
        /// This is the method to initialize the system access policy window.
        /// </summary>
        public SysAccessPolicy()
        {
            // Kept outside the try block because the catch below needs this instance to report the
            // error.
            objCommonFunctions = new CommonFunctions(this);
            try
            {
                // Must run before any named element such as datagridSAP is used below.
                InitializeComponent();
                objCommonFunctions.WindowHeight(this);

                // Set before the columns are added so the grid navigation handlers have a target
                // as soon as the window is shown.
                objDataGridCurrent = datagridSAP;

                // Columns come from CommonFunctions using this window's Tag and componentId; the
                // header loop below sees only the columns present after this call.
                objCommonFunctions.AddDataGridColumn(this.Tag.ToString(), new DataGrid[] { datagridSAP }, "componentId", this);
                // Each check-box column shows its own header template (HeaderAccess ... HeaderRef3), whose
                // check box carries the Tag that HeaderCheckBox_Loaded switches on.
                foreach (DataGridColumn objDataGridColumn in datagridSAP.Columns)
                {
                    // TryFindResource returns null when no resource has that key, and "as
                    // DataTemplate" also gives null for a resource of another type, so such a
                    // column keeps the default header.
                    objDataGridColumn.HeaderTemplate = TryFindResource("Header" + objDataGridColumn.Header) as DataTemplate;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        #endregion


        #region //(_)Window level events or methods

        /// <summary>
        /// This is the method to initialize the window objects for the system access policy.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void WindowSecurity_Loaded(object sender, RoutedEventArgs e)
        {
            // Cursor stays Wait through both lookups and the first load; the finally block resets
            // it even if something throws.
            Cursor = Cursors.Wait;
            // Receives the total counts of the two lookups, which are not used; only the first
            // returned row matters here.
            int totalRecord = 0;

            try
            {
                // Clears Topmost so the dialogs opened later (list of values, audit, shortcut
                // keys) can appear over this window.
                Topmost = false;

                //Group
                Groups objGroups = new Groups(objCommonFunctions.ServiceSettings(this.Tag.ToString()));
                // Asks for records 1 to 2 of groups with delmark 'N' and no sort; the first row
                // returned becomes the default group.
                DataTable dataTable = objGroups.Search("delmark = 'N'", "", 1, 2, out totalRecord, out stringStatus, out stringResult);
                // If the lookup fails the group box stays empty, and LoadSAPList then clears the
                // grid instead of querying.
                if (stringStatus == "SUCCESS")
                {
                    if (dataTable != null && dataTable.Rows.Count > 0)
                    {
                        // Text holds the id that later queries use; GsDescription holds the name
                        // shown beside it.
                        txtGroupID.Text = dataTable.Rows[0]["groupId"].ToString();
                        txtGroupID.GsDescription = dataTable.Rows[0]["groupName"].ToString();
                    }
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                }

                //Services
                SystemServices objSystemServices = new SystemServices(objCommonFunctions.ServiceSettings(this.Tag.ToString()));
                // Same pattern as the group lookup: records 1 to 2 of services with delmark 'N',
                // first row becomes the default.
                dataTable = objSystemServices.Search("delmark = 'N'", "", 1, 2, out totalRecord, out stringStatus, out stringResult);

                if (stringStatus == "SUCCESS")
                {
                    if (dataTable != null && dataTable.Rows.Count > 0)
                    {
                        txtServices.Text = dataTable.Rows[0]["serviceId"].ToString();
                        txtServices.GsDescription = dataTable.Rows[0]["description"].ToString();
                    }
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                }

                // Loads the first page only when both defaults were found, because LoadSAPList
                // needs a group and a service.
                LoadSAPList();
                // Putting focus on txtGroupID runs TextBox_GotFocus, which records stringGroupTemp
                // and shows the LOV button.
                txtGroupID.Focus();

                objCommonFunctions.ShowTaskbar(this); 
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                // Runs whether the load succeeded or threw, so the cursor never stays on Wait.
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This is the method to dispose the window objects.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void WindowSecurity_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // True when the focused text box holds a value that failed the database check.
            bool result = false;

            try
            {
                // In search mode nothing is validated or prompted, so the window closes with the
                // blank query row discarded.
                if (!boolSearch)
                {
                    // Only GsTextBox values are looked up in the database; other focused controls
                    // leave result false.
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        result = ValidateValues(objFrameworkElementCurrent as GsTextBox);
                    }

                    if (!result)
                    {
                        // Moving focus to btnSave first runs the lost-focus validation of the
                        // edited control, and Focus returns false when that validation keeps
                        // focus. Pending changes are offered for saving only when focus moved;
                        // with no changes the window closes; with changes and a blocked focus move
                        // it stays open.
                        if (btnSave.Focus() && boolSave)
                        {
                            // SaveConfirmation returns true for Cancel or a save that did not
                            // finish, and that keeps the window open.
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
                        // An invalid group or service value keeps the window open so it can be
                        // corrected.
                        e.Cancel = true;
                    }
                }

                // Called after e.Cancel is decided, also in search mode, and passed the same event
                // args.
                objCommonFunctions.ParentShowInTaskbar(this, e);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Handles Closed with no work.
        /// </summary>
        private void WindowSecurity_Closed(object sender, EventArgs e) { }

        /// <summary>
        /// This is the method to show the shortcut keys when the shortcut key is pressed.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            // Set to null in the finally block once the dialog has closed.
            ShortCutKeys objShortCutKeys;
            try
            {
                Cursor = Cursors.Wait;

                // The key comes from App.objShortcutKey; the dialog opens only when
                // ShowSingleWindow returns false for "ShortCutKeys1".
                if (e.Key == App.objShortcutKey && !CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                {
                    #region //(_)Shortcut keys

                    objShortCutKeys = new ShortCutKeys();
                    // Hands this window's command bindings to the dialog, which is then shown over
                    // this window.
                    objShortCutKeys._objCommandBindingCol = this.CommandBindings;
                    objShortCutKeys.Owner = this;
                    objShortCutKeys.Topmost = true;
                    // ShowDialog blocks until the dialog closes, so the finally block runs
                    // afterwards.
                    objShortCutKeys.ShowDialog();

                    #endregion
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                objShortCutKeys = null;
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// When the window is restored it is maximized again.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            try
            {
                // Only the Normal state is changed; Minimized is left alone, so the window can
                // still be minimised but not restored to a smaller size.
                if (this.WindowState == WindowState.Normal)
                {
                    this.WindowState = WindowState.Maximized;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        #endregion


        #region //(_)BottomPanel button events or methods

        /// <summary>
        /// This is the event method to add new record.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Focusing btnNew runs the lost-focus validation of the current control; a failed
                // check keeps focus there, Focus returns false and no row is inserted. New rows
                // are not allowed while the query row is shown.
                if (!boolSearch && btnNew.Focus())
                {
                    // Any row this adds to the bound table raises RowChanged, and SetDMLIndicator
                    // then sets DML_Flag and boolSave for it.
                    objCommonFunctions.InsertNew(objDataTableSystemAccessPolicy, datagridSAP);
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
        /// This is the method to save edited datas.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;

            // Set to the value returned by SaveR2V1; the success branch needs it true as well as a
            // "SUCCESS" status.
            bool result = true;
            bool isEmptyVerification = false;

            try
            {
                // Saves only when not searching, focus could move to btnSave (so the last edit
                // passed validation) and there are unsaved changes. SaveConfirmation calls this
                // method with null sender and args, which are not read.
                if (!boolSearch && btnSave.Focus() && boolSave)
                {
                    // The table is sent only when this check on the grid returns false.
                    isEmptyVerification = objCommonFunctions.EmptyVerification(datagridSAP);
                    if (boolSave && !isEmptyVerification)
                    {
                        // Sends the whole page table, including the DML_Indicator and DML_Flag
                        // values set by SetDMLIndicator.
                        result = objSystemAccessPolicy.SaveR2V1(objDataTableSystemAccessPolicy, out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (result)
                            {
                                objCommonFunctions.ShowWindowMessage(MessageWindowTypes.SaveTransaction);
                                // Clears any search filter so the reload shows every row of the
                                // group and service.
                                stringExpression = "";
                                LoadSAPList();
                                // Cleared only here, after the reload; SaveConfirmation reads
                                // boolSave after calling this method, and a value still true tells
                                // it the save did not finish.
                                boolSave = false;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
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
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This is the event method to delete record.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Deleting is disabled while the query row is shown.
                if (!boolSearch)
                {
                    #region Delete

                    DeleteSAP();

                    #endregion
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
        /// This is the method to search the records based on the given values.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Find works in two clicks: the first (boolSearch false) swaps the page for one
                // blank query row, and the second (boolSearch true) turns that row into a filter
                // and reloads.
                if (!boolSearch)
                {
                    // Unsaved changes are offered for saving first; Cancel or a save that did not
                    // finish sets e.Handled and stops the switch to search mode.
                    if (btnSearch.Focus() && boolSave)
                    {
                        e.Handled = SaveConfirmation();
                    }
                    if (!e.Handled)
                    {
                        // Removes every row of the page so only the query row is shown.
                        objDataTableSystemAccessPolicy.Clear();

                        DataRow dataRow = objDataTableSystemAccessPolicy.NewRow();
                        // The query row gets audit values like a new row; delmark is set to an
                        // empty string so the criteria loop skips it.
                        objCommonFunctions.FillAuditrialInfo(true, dataRow);
                        dataRow["delmark"] = "";

                        // Adding the row raises RowChanged, and SetDMLIndicator sets boolSave for
                        // it as an Added row; the second click clears boolSave again.
                        objDataTableSystemAccessPolicy.Rows.Add(dataRow);
                        objDataGridCurrent.SelectedIndex = 0;

                        // Set after the row is added; every other button and the close handler
                        // check this flag.
                        boolSearch = true;
                        // Layout is updated so the new row has its visual cells before focus is
                        // moved into it.
                        objDataGridCurrent.UpdateLayout();
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                    }
                }
                else
                {
                    // The filter is read from the selected query row; with no row selected nothing
                    // happens and search mode stays on.
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        stringExpression = "";
                        DataRow objDataRowCurrent = (objDataGridCurrent.SelectedItem as DataRowView).Row;
                        foreach (DataGridColumn objDataGridColumn in objDataGridCurrent.Columns)
                        {
                            // Each column's SortMemberPath is used as the table column name, and
                            // empty or blank cells add no clause.
                            if (objDataRowCurrent[objDataGridColumn.SortMemberPath].ToString().Trim().Length > 0)
                            {
                                // A value without % gets one appended, so "AB" matches values that
                                // begin with "AB"; a value that already has % is used as typed, so
                                // "%AB%" matches "AB" anywhere.
                                if (!objDataRowCurrent[objDataGridColumn.SortMemberPath].ToString().Trim().Contains("%"))
                                {
                                    objDataRowCurrent[objDataGridColumn.SortMemberPath] = objDataRowCurrent[objDataGridColumn.SortMemberPath] + "%";
                                }

                                // Quotes are doubled so the value stays one literal. Entering "AB"
                                // in componentId and "En" in access builds "componentId Like 'AB%'
                                // OR access Like 'En%' OR ", so a row matching any single clause
                                // is returned.
                                stringExpression += objDataGridColumn.SortMemberPath + " Like '" + objDataRowCurrent[objDataGridColumn.SortMemberPath].ToString().Replace("'", "''") + "' OR ";
                            }
                        }

                        if (stringExpression.Length > 0)
                        {
                            // Removes the last three characters, "OR ", so the example becomes
                            // "componentId Like 'AB%' OR access Like 'En%' " with its trailing
                            // space kept; with no criteria the expression stays empty and the load
                            // is not filtered.
                            stringExpression = stringExpression.Remove(stringExpression.Length - 3);
                        }
                        // A new filter always starts from its first page.
                        intRecordFrom = 1; intRecordTo = intMaxRow;

                        LoadSAPList();
                        // Both flags are cleared after the load, which also drops the boolSave
                        // that the query row set when it was added.
                        boolSave = boolSearch = false;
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
        /// This is the method to Search the current control's LOV label or value based on value or label field.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void BtnLOV_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The LOV button acts on the last focused control; ListReferenceLOV treats every
                // sender other than txtGroupID as the services field.
                if (objFrameworkElementCurrent != null)
                {
                    ListReferenceLOV(objFrameworkElementCurrent);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// This is the event method to Navigate to Next Record.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Unsaved changes are offered for saving; Cancel or a save that did not finish
                // sets e.Handled and the page does not change.
                if (btnNext.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // Moves one page forward while intRecordTo is below intTotalRecord +
                    // intMaxRow. With 120 records and a page size of 50, records 1 to 50 become 51
                    // to 100; PageSettings disables this button on the last page.
                    if (intTotalRecord + intMaxRow > intRecordTo)
                    {
                        intRecordFrom = intRecordFrom + intMaxRow;
                        intRecordTo = intRecordTo + intMaxRow;
                        LoadSAPList();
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
        /// This is the event method to Navigate to Previous Record.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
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
                    // Moves back one page only when not on the first page: records 51 to 100 with
                    // a page size of 50 become 1 to 50.
                    if (intRecordFrom > 1)
                    {
                        intRecordFrom = intRecordFrom - intMaxRow;
                        intRecordTo = intRecordTo - intMaxRow;
                        LoadSAPList();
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
        /// This is the event method to Navigate to First Record.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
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
                    // Resets the window to records 1 through intMaxRow.
                    intRecordFrom = 1;
                    intRecordTo = intMaxRow;
                    LoadSAPList();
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
        /// This is the event method to Navigate to Last Record.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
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
                    // Sets the window to the last page. With 100 records and size 50, 100 % 50 is
                    // 0, so the range is 2*50-49 = 51 to 100. With 120 records it is 2*50+1 = 101
                    // to 3*50 = 150; intRecordTo may go past the total.
                    if (intTotalRecord % intMaxRow == 0)
                    {
                        intRecordFrom = (intTotalRecord / intMaxRow) * intMaxRow - (intMaxRow - 1);
                        intRecordTo = (intTotalRecord / intMaxRow) * intMaxRow;
                    }
                    else
                    {
                        intRecordFrom = (intTotalRecord / intMaxRow) * intMaxRow + 1;
                        intRecordTo = ((intTotalRecord / intMaxRow) + 1) * intMaxRow;
                    }
                    LoadSAPList();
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
        /// This is the method to close the current window.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Close raises Closing, where WindowSecurity_Closing may cancel it for validation
                // or unsaved changes.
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
        /// This is the method to call audit trial window based on current selected row.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void BtnAuditTrial_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Opens the audit dialog only when a data row is selected and ShowSingleWindow
                // returns false for "ShortCutKeys1".
                if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1") && objDataGridCurrent.SelectedItem is DataRowView)
                {
                    Audit objAudit = new Audit();
                    // The selected row's view is handed to the dialog, which is shown over this
                    // window.
                    objAudit._objDataRowView = objDataGridCurrent.SelectedItem as DataRowView;
                    objAudit.Owner = this;
                    objAudit.Topmost = true;
                    objAudit.ShowDialog();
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

        #endregion


        #region //(_)BottomPanel Button events or methods

        /// <summary>
        /// This is the event method to Navigate to NExt Row.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void BtnNextRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Focusing btnHome runs the lost-focus validation of the current control; when it
                // keeps focus, Focus returns false and the selection does not move.
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // With nothing selected (-1) the selection is not moved; on the last row a
                        // message is shown instead.
                        if (objDataGridCurrent.SelectedIndex != -1 && objDataGridCurrent.SelectedIndex != objDataGridCurrent.Items.Count - 1)
                        {
                            objDataGridCurrent.SelectedIndex = objDataGridCurrent.SelectedIndex + 1;
                            objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem);
                            // Focus goes back into the new row at the control that was being
                            // edited, so editing continues in the same column.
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
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This is the event method to Navigate to Previous Row.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void BtnPreviousRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Moves up one row unless nothing is selected or the first row is already
                        // selected, in which case the first-record message is shown.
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
        /// This is the event method to Navigate to First Row.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void BtnFirstRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Selects row 0 from anywhere else, or shows the message when row 0 is
                        // already selected; -1 also counts as elsewhere.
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
        /// This is the event method to Navigate to Last Row.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void BtnLastRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Selects the last item, whose index is Items.Count - 1, or shows the
                        // message when it is already selected.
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
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        #endregion


        #region //(_)Control level or methods

        #region DataGrid events or methods

        /// <summary>
        /// Handles focus entering the grid by opening the focused cell for editing and selecting
        /// the text of the last focused text box.
        /// </summary>
        private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;

                // The constructor already sets this field, so sender is used only when it is still
                // null.
                if (objDataGridCurrent == null)
                {
                    objDataGridCurrent = sender as DataGrid;
                }

                // Only a focused cell starts editing, so one click or tab into a cell puts it in
                // edit mode; focus from other grid parts is ignored.
                if (e.OriginalSource is DataGridCell)
                {
                    (sender as DataGrid).BeginEdit();
                }

                // Selects the whole value so the next keystroke replaces it.
                if (objFrameworkElementCurrent is GsTextBox)
                {
                    (objFrameworkElementCurrent as GsTextBox).SelectAll();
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
        /// This is the method to update the row status flag for modified records.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // Set to null in the finally block after use.
            DataRow dataRow;
            try
            {
                // CheckBoxHeader_Click also calls this method, with a null e; only sender is read.
                if ((sender as DataGrid).SelectedItem != null && (sender as DataGrid).SelectedItem is DataRowView)
                {
                    // Copies the shared flag before anything changes it; rows are marked only when
                    // it was already set by an edit.
                    bool boolUpdate = GsControlUpdated.boolUpdate;
                    dataRow = ((DataRowView)(sender as DataGrid).SelectedItem).Row;

                    // Ending the row edit commits any pending values so that RowState shows
                    // whether the row really changed.
                    dataRow.EndEdit();
                    // Rows still Unchanged after the commit need no marking.
                    if (dataRow.RowState != DataRowState.Unchanged)
                    {
                        if (boolUpdate)
                        {
                            GsControlUpdated.boolUpdate = true;
                            // Marks the row as Added or "U" and raises boolSave; see
                            // SetDMLIndicator.
                            SetDMLIndicator(dataRow);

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
                dataRow = null;
            }
        }

        /// <summary>
        /// This is the event method to Sort the data grid based on the column.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Unsaved changes are offered for saving; Cancel or a save that did not finish
                // stops the re-sort.
                if (btnSave.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // Clears any client sort and marks the event handled so the grid never sorts
                    // the page on its own; sorting is done by the query in LoadSAPList.
                    datagridSAP.Items.SortDescriptions.Clear();
                    e.Handled = true;
                    // Clicking the current sort column flips the order and keeps the page, so
                    // "componentId ASC" becomes "componentId DESC".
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
                        LoadSAPList();
                    }
                    else
                    {
                        // A new column starts in ascending order from the first page, because the
                        // old page range means nothing under the new order.
                        stringShortingColumn = e.Column.SortMemberPath.ToString();
                        stringShortingOrder = " ASC";
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        LoadSAPList();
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
        /// This is the event method to validate the currentcell before select the cell. 
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Set to null in the finally block after use.
            GsTextBox objGsTextBox = null;
            try
            {

                // Clicks whose source is a TextBoxView, the inner element of a text box, are left
                // alone so the caret can be placed in the field being edited.
                if (objFrameworkElementCurrent != null && e.OriginalSource.GetType().FullName != "System.Windows.Controls.TextBoxView")
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        objGsTextBox = objFrameworkElementCurrent as GsTextBox;
                    }

                    objValidationManager = new ValidationManager();
                    // A failed validation puts focus back on the control and marks the click
                    // handled, so the click does not select another cell.
                    if (!objValidationManager.Validator(objFrameworkElementCurrent))
                    {
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }

                    if (!e.Handled && objGsTextBox != null)
                    {
                        // After the basic checks, a group or service value is also looked up in
                        // the database; an invalid value swallows the click.
                        e.Handled = ValidateValues(objGsTextBox);
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                objGsTextBox = null;
            }
        }

        /// <summary>
        /// This is the event method to validate the current control and move to previous row.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Up is handled only when a row above exists, and Down only passes this index
                // test. A failed validation sets e.Handled and leaves the selection where it is.
                if (e.Key == Key.Up && (sender as DataGrid).SelectedIndex > 0)
                {
                    ValidatePreviewKeyDown(e);
                    if (!e.Handled)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex - 1;
                        // Focus goes back to the same column in the newly selected row.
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
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// This is method to highlight the first GsTextBox in respect of first row and also after record 
        /// changed using next and previous or by pressing arrow keys.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param> 
        private void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // After the selection has moved with an arrow key, the whole value in the current
                // text box is selected.
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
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
        }
        #endregion

        #region GsTextBox events or methods

        /// <summary>
        /// This is the method to remember the focused control and enable the list of values for group and service.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param> 
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // For text boxes whose GsDBConnection is false, the trimmed text goes into the
                // static CommonFunctions.stringID and the value is selected.
                if (sender is GsTextBox && !(sender as GsTextBox).GsDBConnection)
                {
                    CommonFunctions.stringID = ((TextBox)sender).Text.Trim();
                    (sender as GsTextBox).SelectAll();
                }

                // Stored for every sender, so validation and the LOV button always act on the last
                // focused control.
                objFrameworkElementCurrent = (FrameworkElement)sender;

                if (sender == txtGroupID)
                {
                    // Only a non-empty value is recorded, so emptying the field and coming back
                    // keeps the last real group.
                    if (txtGroupID.Text.Trim().Length > 0)
                    {
                        stringGroupTemp = txtGroupID.Text.Trim();
                    }

                    // The LOV button and image are shown only while group or service has focus;
                    // CommandBinding_CanExecute reads the image's Visibility.
                    btnLOV.IsEnabled = true;
                    imgLOV.Visibility = System.Windows.Visibility.Visible;
                }
                else if (sender == txtServices)
                {
                    if (txtServices.Text.Trim().Length > 0)
                    {
                        stringServiceTemp = txtServices.Text.Trim();
                    }

                    btnLOV.IsEnabled = true;
                    imgLOV.Visibility = System.Windows.Visibility.Visible;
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
        /// Checks the value being left before focus may move, and reloads the grid when the group
        /// or service value has changed.
        /// </summary>
        private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                objValidationManager = new ValidationManager();
                // Casts e.OldFocus to GsTextBox, so this handler expects to be attached only to
                // GsTextBox controls; a failed check selects the text and keeps focus.
                if (!objValidationManager.Validator((GsTextBox)e.OldFocus))
                {
                    ((GsTextBox)e.OldFocus).SelectAll();
                    e.Handled = true;
                }

                if (!e.Handled)
                {
                    // The database check is skipped when focus moves to btnDelete while the
                    // selected row is still Added, so an unsaved new row can be removed even with
                    // a bad value.
                    if (!(e.NewFocus is Button && (e.NewFocus as Button) == btnDelete && objDataGridCurrent.SelectedItem is DataRowView && (objDataGridCurrent.SelectedItem as DataRowView).Row.RowState == DataRowState.Added))
                    {
                        // ValidateValues returns true for a value it rejects, and that keeps focus
                        // in the box.
                        e.Handled = ValidateValues(sender as GsTextBox);
                    }
                }

                if (!e.Handled)
                {
                    if (sender == txtGroupID)
                    {
                        // Moving to the LOV button leaves it enabled so the click can open the
                        // list; any other target hides it.
                        if (!(e.NewFocus is Button && (e.NewFocus as Button) == btnLOV))
                        {
                            btnLOV.IsEnabled = false;
                            imgLOV.Visibility = System.Windows.Visibility.Hidden;

                            // Reloads from the first page with no filter only when the text
                            // differs from the value recorded on focus.
                            if (stringGroupTemp != txtGroupID.Text.Trim())
                            {
                                intRecordFrom = 1; intRecordTo = intMaxRow;
                                stringExpression = "";
                                LoadSAPList();
                            }
                        }
                    }
                    else if (sender == txtServices)
                    {
                        if (!(e.NewFocus is Button && (e.NewFocus as Button) == btnLOV))
                        {
                            btnLOV.IsEnabled = false;
                            imgLOV.Visibility = System.Windows.Visibility.Hidden;

                            if (stringServiceTemp != txtServices.Text.Trim())
                            {
                                intRecordFrom = 1; intRecordTo = intMaxRow;
                                stringExpression = "";
                                LoadSAPList();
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
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This is the GsTextBox event method to show Listof values window when pressing F1 key and also when double click in GsTextBox.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void TextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Opens the list of values for whichever text box was double-clicked.
                ListReferenceLOV(sender);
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
        /// Prompts for unsaved changes when the group text is edited, and restores the old text if
        /// the user stays.
        /// </summary>
        private void TxtGroupID_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Unsaved changes of the old group are offered for saving before the value can
                // change.
                if (boolSave)
                {
                    e.Handled = SaveConfirmation();
                }

                // Cancel, or a save that did not finish, puts the old group text back.
                if (e.Handled)
                {
                    // The handler is removed while the text is reset so the restore does not
                    // trigger a second prompt.
                    txtGroupID.TextChanged -= TxtGroupID_TextChanged;
                    txtGroupID.Text = stringGroupTemp;
                    txtGroupID.TextChanged += TxtGroupID_TextChanged;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// This is the GsTextBox (txtGroupID) event method to show Listof values window when pressing F1 key and also when double click in GsTextBox.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void TxtGroupID_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Focusing btnSearch runs the pending lost-focus validation; only then are unsaved
                // changes offered for saving before the list opens.
                if (btnSearch.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    ListReferenceLOV(sender);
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
        /// This is the GsTextBox (txtServices) event method to show Listof values window when pressing F1 key and also when double click in GsTextBox.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void TxtServiceID_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Same sequence as the group box: pending validation runs first, then the save
                // prompt, then the list of values.
                if (btnSearch.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    ListReferenceLOV(sender);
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

        private void TxtServiceID_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Unsaved changes of the old service are offered for saving before the value can
                // change.
                if (boolSave)
                {
                    e.Handled = SaveConfirmation();
                }

                if (e.Handled)
                {
                    // Removed during the restore so setting the old service text does not prompt
                    // again.
                    txtServices.TextChanged -= TxtServiceID_TextChanged;
                    txtServices.Text = stringServiceTemp;
                    txtServices.TextChanged += TxtServiceID_TextChanged;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        #endregion

        #region TextBox events or methods

        /// <summary>
        /// This is the event method to load requested page number.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void TxtPageNo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Only Return triggers a jump; the box shows "current/total" from PageSettings, so
                // the user must replace it with a plain number, since "2/3" fails the integer
                // parse.
                if (e.Key == Key.Return)
                {
                    int i;
                    if (Int32.TryParse(txtPageNo.Text.Trim(), out i))
                    {
                        // Pages 1 to intTotalRecord / intMaxRow + 1 are accepted: with 120 records
                        // and size 50, pages 1 to 3.
                        if (i >= 1 && i <= (intTotalRecord / intMaxRow) + 1)
                        {
                            // Page 3 with size 50 gives records (3-1)*50+1 = 101 to 101+49 = 150.
                            intRecordFrom = ((i - 1) * intMaxRow) + 1;
                            intRecordTo = intRecordFrom + (intMaxRow - 1);
                            LoadSAPList();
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
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        #endregion

        #region CheckBox events or methods

        /// <summary>
        /// This is the method to set the header check box's column to the same value for all records.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void CheckBoxHeader_Click(object sender, RoutedEventArgs e)
        {
            // Set to null in the finally block, like temp and objDataTable.
            DataGridColumnHeader objDataGridColumnHeader;
            CheckBox temp;
            DataTable objDataTable;

            try
            {
                this.Cursor = Cursors.Wait;

                if (objDataGridCurrent != null)
                {
                    // Commits any pending cell edit first, through the same code as a normal edit
                    // end, so that row is marked before every row is rewritten.
                    DataGrid_CellEditEnding(objDataGridCurrent, null);
                }

                temp = sender as CheckBox;

                // Walks up from the clicked check box to its column header to find which column it
                // controls.
                objDataGridColumnHeader = objCommonFunctions.FindVisualParent<DataGridColumnHeader>(sender as UIElement);

                if (objDataGridColumnHeader != null)
                {
                    // The column's SortMemberPath is the DataTable column name, such as "access".
                    string sortMemberPath = objDataGridColumnHeader.Column.SortMemberPath;

                    // The table is reached through the selected row, so with no row selected
                    // nothing changes; only rows on the current page are set.
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        objDataTable = (objDataGridCurrent.SelectedItem as DataRowView).Row.Table;
                        foreach (DataRow dataRow in objDataTable.Rows)
                        {
                                // Setting the flag before each write makes RowChanged mark every
                                // changed row "U" and raise boolSave through SetDMLIndicator.
                                GsControlUpdated.boolUpdate = true;
                                if (temp.IsChecked == true)
                                {
                                    // The columns hold the strings "Enabled" and "Disabled", not
                                    // booleans; checking the access header changes only the access
                                    // column.
                                    dataRow[sortMemberPath] = "Enabled";
                                }
                                else
                                {
                                    dataRow[sortMemberPath] = "Disabled";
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
                objDataGridColumnHeader = null;
                temp = null;
                objDataTable = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Captures each header check box the first time its template loads and sets it from the
        /// current page's data.
        /// </summary>
        private void HeaderCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                GsCheckBox objGsCheckBox = sender as GsCheckBox;
                // Matching is case-sensitive on the Tag values used in the header templates:
                // "Access" through "Report" start with a capital, "import", "export" and "ref1" to
                // "ref3" are lower case.
                switch (objGsCheckBox.Tag.ToString())
                {
                    case "Access":
                        // Only the first load of each header is kept, and later loads of that
                        // header are ignored; LoadSAPList updates this field from then on.
                        if (objCheckBoxUserHeaderAccess == null)
                        {
                            objCheckBoxUserHeaderAccess = sender as CheckBox;

                            // The header is checked only when the page has rows and every one of
                            // them has access 'Enabled'; 10 rows with 9 enabled leave it
                            // unchecked, and an empty page leaves it unchecked.
                            if (objDataTableSystemAccessPolicy != null && objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("access = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderAccess.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderAccess.IsChecked = false;
                            }
                        }
                        break;
                    // Every case below follows the access pattern with its own column name in the
                    // Select filter.
                    case "New":
                        if (objCheckBoxUserHeaderNew == null)
                        {
                            objCheckBoxUserHeaderNew = sender as CheckBox;

                            if (objDataTableSystemAccessPolicy != null && objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("new = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderNew.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderNew.IsChecked = false;
                            }
                        }
                        break;
                    case "Edit":
                        if (objCheckBoxUserHeaderEdit == null)
                        {
                            objCheckBoxUserHeaderEdit = sender as CheckBox;

                            if (objDataTableSystemAccessPolicy != null && objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("edit = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderEdit.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderEdit.IsChecked = false;
                            }
                        }
                        break;
                    case "Delete":
                        if (objCheckBoxUserHeaderDelete == null)
                        {
                            objCheckBoxUserHeaderDelete = sender as CheckBox;

                            if (objDataTableSystemAccessPolicy != null && objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("delete = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderDelete.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderDelete.IsChecked = false;
                            }
                        }
                        break;
                    case "Confirm":
                        if (objCheckBoxUserHeaderConfirm == null)
                        {
                            objCheckBoxUserHeaderConfirm = sender as CheckBox;

                            if (objDataTableSystemAccessPolicy != null && objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("confirm = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderConfirm.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderConfirm.IsChecked = false;
                            }
                        }
                        break;
                    case "Send":
                        if (objCheckBoxUserHeaderSend == null)
                        {
                            objCheckBoxUserHeaderSend = sender as CheckBox;

                            if (objDataTableSystemAccessPolicy != null && objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("send = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderSend.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderSend.IsChecked = false;
                            }
                        }
                        break;
                    case "Mail":
                        if (objCheckBoxUserHeaderMail == null)
                        {
                            objCheckBoxUserHeaderMail = sender as CheckBox;

                            if (objDataTableSystemAccessPolicy != null && objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("mail = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderMail.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderMail.IsChecked = false;
                            }
                        }
                        break;
                    case "Report":
                        if (objCheckBoxUserHeaderReport == null)
                        {
                            objCheckBoxUserHeaderReport = sender as CheckBox;

                            if (objDataTableSystemAccessPolicy != null && objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("report = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderReport.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderReport.IsChecked = false;
                            }
                        }
                        break;
                    // This Tag and the ones after it are lower case, unlike those above.
                    case "import":
                        if (objCheckBoxUserHeaderImport == null)
                        {
                            objCheckBoxUserHeaderImport = sender as CheckBox;

                            if (objDataTableSystemAccessPolicy != null && objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("import = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderImport.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderImport.IsChecked = false;
                            }
                        }
                        break;
                    case "export":
                        if (objCheckBoxUserHeaderExport == null)
                        {
                            objCheckBoxUserHeaderExport = sender as CheckBox;

                            if (objDataTableSystemAccessPolicy != null && objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("export = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderExport.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderExport.IsChecked = false;
                            }
                        }
                        break;
                    case "ref1":
                        if (objCheckBoxUserHeaderRef1 == null)
                        {
                            objCheckBoxUserHeaderRef1 = sender as CheckBox;

                            if (objDataTableSystemAccessPolicy != null && objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("ref1 = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderRef1.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderRef1.IsChecked = false;
                            }
                        }
                        break;
                    case "ref2":
                        if (objCheckBoxUserHeaderRef2 == null)
                        {
                            objCheckBoxUserHeaderRef2 = sender as CheckBox;

                            if (objDataTableSystemAccessPolicy != null && objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("ref2 = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderRef2.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderRef2.IsChecked = false;
                            }
                        }
                        break;
                    case "ref3":
                        if (objCheckBoxUserHeaderRef3 == null)
                        {
                            objCheckBoxUserHeaderRef3 = sender as CheckBox;

                            if (objDataTableSystemAccessPolicy != null && objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("ref3 = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderRef3.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderRef3.IsChecked = false;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// This is the event method to update the header check box state when a record checkbox is clicked;
        /// the access column also sets all other columns of the record.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;

                // Moving focus to btnSave and back runs the lost-focus validation of the
                // previously focused control before the row is changed.
                btnSave.Focus();
                (sender as GsCheckBox).Focus();

                // The row check boxes use lower-case Tags for all thirteen columns, which are also
                // the column names.
                GsCheckBox objCheckBoxCurrent = sender as GsCheckBox;
                int count;
                switch (objCheckBoxCurrent.Tag.ToString())
                {
                    case "access":
                        // Counts rows on the page whose access is 'Enabled', to compare with the
                        // row count below.
                        count = (datagridSAP.SelectedItem as DataRowView).Row.Table.Select("access = 'Enabled'").Length;
                        // Both branches need the header check box to be captured; before that,
                        // clicking access changes only its own cell.
                        if ((sender as CheckBox).IsChecked == true && objCheckBoxUserHeaderAccess != null)
                        {
                            // The header is checked only when every row on the page now counts as
                            // enabled.
                            if (count == (datagridSAP.SelectedItem as DataRowView).Row.Table.Rows.Count)
                            {
                                objCheckBoxUserHeaderAccess.IsChecked = true;
                            }

                            (datagridSAP.SelectedItem as DataRowView).Row["new"] = "Enabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["edit"] = "Enabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["delete"] = "Enabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["confirm"] = "Enabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["send"] = "Enabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["mail"] = "Enabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["report"] = "Enabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["import"] = "Enabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["export"] = "Enabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["ref1"] = "Enabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["ref2"] = "Enabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["ref3"] = "Enabled";
                        }
                        else if (objCheckBoxUserHeaderAccess != null)
                        {
                            // Clearing a row's access clears the header and sets the same twelve
                            // columns of the selected row to "Disabled".
                            objCheckBoxUserHeaderAccess.IsChecked = false;

                            (datagridSAP.SelectedItem as DataRowView).Row["new"] = "Disabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["edit"] = "Disabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["delete"] = "Disabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["confirm"] = "Disabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["send"] = "Disabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["mail"] = "Disabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["report"] = "Disabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["import"] = "Disabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["export"] = "Disabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["ref1"] = "Disabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["ref2"] = "Disabled";
                            (datagridSAP.SelectedItem as DataRowView).Row["ref3"] = "Disabled";
                        }
                        break;
                    case "new":
                        // The other columns change only their own cell and update their header;
                        // unlike access, they do not set other columns.
                        count = (datagridSAP.SelectedItem as DataRowView).Row.Table.Select("new = 'Enabled'").Length;
                        if ((sender as CheckBox).IsChecked == true && objCheckBoxUserHeaderNew != null)
                        {
                            if (count == (datagridSAP.SelectedItem as DataRowView).Row.Table.Rows.Count)
                            {
                                objCheckBoxUserHeaderNew.IsChecked = true;
                            }
                        }
                        else if (objCheckBoxUserHeaderNew != null)
                        {
                            objCheckBoxUserHeaderNew.IsChecked = false;
                        }
                        break;
                    case "edit":
                        count = (datagridSAP.SelectedItem as DataRowView).Row.Table.Select("edit = 'Enabled'").Length;
                        if ((sender as CheckBox).IsChecked == true && objCheckBoxUserHeaderEdit != null)
                        {
                            if (count == (datagridSAP.SelectedItem as DataRowView).Row.Table.Rows.Count)
                            {
                                objCheckBoxUserHeaderEdit.IsChecked = true;
                            }
                        }
                        else if (objCheckBoxUserHeaderEdit != null)
                        {
                            objCheckBoxUserHeaderEdit.IsChecked = false;
                        }
                        break;
                    case "delete":
                        count = (datagridSAP.SelectedItem as DataRowView).Row.Table.Select("delete = 'Enabled'").Length;
                        if ((sender as CheckBox).IsChecked == true && objCheckBoxUserHeaderDelete != null)
                        {
                            if (count == (datagridSAP.SelectedItem as DataRowView).Row.Table.Rows.Count)
                            {
                                objCheckBoxUserHeaderDelete.IsChecked = true;
                            }
                        }
                        else if (objCheckBoxUserHeaderDelete != null)
                        {
                            objCheckBoxUserHeaderDelete.IsChecked = false;
                        }
                        break;
                    case "confirm":
                        count = (datagridSAP.SelectedItem as DataRowView).Row.Table.Select("confirm = 'Enabled'").Length;
                        if ((sender as CheckBox).IsChecked == true && objCheckBoxUserHeaderConfirm != null)
                        {
                            if (count == (datagridSAP.SelectedItem as DataRowView).Row.Table.Rows.Count)
                            {
                                objCheckBoxUserHeaderConfirm.IsChecked = true;
                            }
                        }
                        else if (objCheckBoxUserHeaderConfirm != null)
                        {
                            objCheckBoxUserHeaderConfirm.IsChecked = false;
                        }
                        break;
                    case "send":
                        count = (datagridSAP.SelectedItem as DataRowView).Row.Table.Select("send = 'Enabled'").Length;
                        if ((sender as CheckBox).IsChecked == true && objCheckBoxUserHeaderSend != null)
                        {
                            if (count == (datagridSAP.SelectedItem as DataRowView).Row.Table.Rows.Count)
                            {
                                objCheckBoxUserHeaderSend.IsChecked = true;
                            }
                        }
                        else if (objCheckBoxUserHeaderSend != null)
                        {
                            objCheckBoxUserHeaderSend.IsChecked = false;
                        }
                        break;
                    case "mail":
                        count = (datagridSAP.SelectedItem as DataRowView).Row.Table.Select("mail = 'Enabled'").Length;
                        if ((sender as CheckBox).IsChecked == true && objCheckBoxUserHeaderMail != null)
                        {
                            if (count == (datagridSAP.SelectedItem as DataRowView).Row.Table.Rows.Count)
                            {
                                objCheckBoxUserHeaderMail.IsChecked = true;
                            }
                        }
                        else if (objCheckBoxUserHeaderMail != null)
                        {
                            objCheckBoxUserHeaderMail.IsChecked = false;
                        }
                        break;
                    case "report":
                        count = (datagridSAP.SelectedItem as DataRowView).Row.Table.Select("report = 'Enabled'").Length;
                        if ((sender as CheckBox).IsChecked == true && objCheckBoxUserHeaderReport != null)
                        {
                            if (count == (datagridSAP.SelectedItem as DataRowView).Row.Table.Rows.Count)
                            {
                                objCheckBoxUserHeaderReport.IsChecked = true;
                            }
                        }
                        else if (objCheckBoxUserHeaderReport != null)
                        {
                            objCheckBoxUserHeaderReport.IsChecked = false;
                        }
                        break;
                    case "import":
                        count = (datagridSAP.SelectedItem as DataRowView).Row.Table.Select("import = 'Enabled'").Length;
                        if ((sender as CheckBox).IsChecked == true && objCheckBoxUserHeaderImport != null)
                        {
                            if (count == (datagridSAP.SelectedItem as DataRowView).Row.Table.Rows.Count)
                            {
                                objCheckBoxUserHeaderImport.IsChecked = true;
                            }
                        }
                        else if (objCheckBoxUserHeaderImport != null)
                        {
                            objCheckBoxUserHeaderImport.IsChecked = false;
                        }
                        break;
                    case "export":
                        count = (datagridSAP.SelectedItem as DataRowView).Row.Table.Select("export = 'Enabled'").Length;
                        if ((sender as CheckBox).IsChecked == true && objCheckBoxUserHeaderExport != null)
                        {
                            if (count == (datagridSAP.SelectedItem as DataRowView).Row.Table.Rows.Count)
                            {
                                objCheckBoxUserHeaderExport.IsChecked = true;
                            }
                        }
                        else if (objCheckBoxUserHeaderExport != null)
                        {
                            objCheckBoxUserHeaderExport.IsChecked = false;
                        }
                        break;
                    case "ref1":
                        count = (datagridSAP.SelectedItem as DataRowView).Row.Table.Select("ref1 = 'Enabled'").Length;
                        if ((sender as CheckBox).IsChecked == true && objCheckBoxUserHeaderRef1 != null)
                        {
                            if (count == (datagridSAP.SelectedItem as DataRowView).Row.Table.Rows.Count)
                            {
                                objCheckBoxUserHeaderRef1.IsChecked = true;
                            }
                        }
                        else if (objCheckBoxUserHeaderRef1 != null)
                        {
                            objCheckBoxUserHeaderRef1.IsChecked = false;
                        }
                        break;
                    case "ref2":
                        count = (datagridSAP.SelectedItem as DataRowView).Row.Table.Select("ref2 = 'Enabled'").Length;
                        if ((sender as CheckBox).IsChecked == true && objCheckBoxUserHeaderRef2 != null)
                        {
                            if (count == (datagridSAP.SelectedItem as DataRowView).Row.Table.Rows.Count)
                            {
                                objCheckBoxUserHeaderRef2.IsChecked = true;
                            }
                        }
                        else if (objCheckBoxUserHeaderRef2 != null)
                        {
                            objCheckBoxUserHeaderRef2.IsChecked = false;
                        }
                        break;
                    case "ref3":
                        count = (datagridSAP.SelectedItem as DataRowView).Row.Table.Select("ref3 = 'Enabled'").Length;
                        if ((sender as CheckBox).IsChecked == true && objCheckBoxUserHeaderRef3 != null)
                        {
                            if (count == (datagridSAP.SelectedItem as DataRowView).Row.Table.Rows.Count)
                            {
                                objCheckBoxUserHeaderRef3.IsChecked = true;
                            }
                        }
                        else if (objCheckBoxUserHeaderRef3 != null)
                        {
                            objCheckBoxUserHeaderRef3.IsChecked = false;
                        }
                        break;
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

        #endregion

        #endregion Control level events or methods


        #region //(_)Private Methods

        /// <summary>
        /// This is the method to display all the records based on the searched or loaded condition.
        /// </summary>
        private void LoadSAPList()
        {
            // Holds the selected row's componentId so the same component is selected again after
            // reloading.
            string rowComponentId = "";
            try
            {
                // Queries only when both group and service are filled in; otherwise the grid is
                // emptied.
                if (txtGroupID.Text.Trim().Length > 0 && txtServices.Text.Trim().Length > 0)
                {
                    // Uses the connection info from StringInfo for this window's Tag.
                    objSystemAccessPolicy = new SystemAccessPolicy(objCommonFunctions.StringInfo(this.Tag.ToString()));
                    if (objDataTableSystemAccessPolicy != null)
                    {
                        // Detached from the old table before it is released, so the old table no
                        // longer calls SetDMLIndicator.
                        objDataTableSystemAccessPolicy.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                        if (datagridSAP.SelectedItem is DataRowView)
                        {
                            rowComponentId = (datagridSAP.SelectedItem as DataRowView).Row["componentId"].ToString();
                        }
                        objDataTableSystemAccessPolicy = null;
                    }

                    // Sends the group, service, filter, sort text such as "componentId ASC" and
                    // record range, and gets the matching total in intTotalRecord.
                    objDataTableSystemAccessPolicy = objSystemAccessPolicy.SearchR2V1(txtGroupID.Text.Trim(), txtServices.Text.Trim(), stringExpression, stringShortingColumn + stringShortingOrder, intRecordFrom, intRecordTo, out intTotalRecord, out stringStatus, out stringResult);
                    if (stringStatus == "SUCCESS")
                    {
                        // Binds the new table and selects the row whose componentId matches the
                        // one selected before the reload, if any.
                        objCommonFunctions.LoadDatas(datagridSAP, objDataTableSystemAccessPolicy, null, "componentId", rowComponentId);

                        // Brings every captured header up to date for the new page; headers not
                        // yet captured are set by HeaderCheckBox_Loaded when they load.
                        if (objCheckBoxUserHeaderAccess != null)
                        {
                            if (objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("access = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderAccess.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderAccess.IsChecked = false;
                            }
                        }
                        if (objCheckBoxUserHeaderNew != null)
                        {
                            if (objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("new = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderNew.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderNew.IsChecked = false;
                            }
                        }
                        if (objCheckBoxUserHeaderEdit != null)
                        {
                            if (objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("edit = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderEdit.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderEdit.IsChecked = false;
                            }
                        }
                        if (objCheckBoxUserHeaderDelete != null)
                        {
                            if (objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("delete = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderDelete.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderDelete.IsChecked = false;
                            }
                        }
                        if (objCheckBoxUserHeaderConfirm != null)
                        {
                            if (objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("confirm = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderConfirm.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderConfirm.IsChecked = false;
                            }
                        }
                        if (objCheckBoxUserHeaderSend != null)
                        {
                            if (objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("send = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderSend.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderSend.IsChecked = false;
                            }
                        }
                        if (objCheckBoxUserHeaderMail != null)
                        {
                            if (objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("mail = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderMail.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderMail.IsChecked = false;
                            }
                        }
                        if (objCheckBoxUserHeaderReport != null)
                        {
                            if (objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("report = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderReport.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderReport.IsChecked = false;
                            }
                        }
                        if (objCheckBoxUserHeaderImport != null)
                        {
                            if (objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("import = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderImport.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderImport.IsChecked = false;
                            }
                        }
                        if (objCheckBoxUserHeaderExport != null)
                        {
                            if (objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("export = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderExport.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderExport.IsChecked = false;
                            }
                        }
                        if (objCheckBoxUserHeaderRef1 != null)
                        {
                            if (objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("ref1 = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderRef1.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderRef1.IsChecked = false;
                            }
                        }
                        if (objCheckBoxUserHeaderRef2 != null)
                        {
                            if (objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("ref2 = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderRef2.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderRef2.IsChecked = false;
                            }
                        }
                        if (objCheckBoxUserHeaderRef3 != null)
                        {
                            if (objDataTableSystemAccessPolicy.Rows.Count > 0 && objDataTableSystemAccessPolicy.Rows.Count == objDataTableSystemAccessPolicy.Select("ref3 = 'Enabled'").Length)
                            {
                                objCheckBoxUserHeaderRef3.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxUserHeaderRef3.IsChecked = false;
                            }
                        }

                        // Attached only after binding and header updates, so loading the data does
                        // not mark any row as changed.
                        objDataTableSystemAccessPolicy.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                        // Updates the page text and enables or disables the page buttons from the
                        // new counts.
                        PageSettings();

                        txtGroupID.Focus();
                    }
                    else
                    {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                        // On failure the grid is shown empty.
                        datagridSAP.ItemsSource = CollectionViewSource.GetDefaultView(null);
                    }
                }
                else
                {
                    // With the group or service missing, the grid is shown empty without a query.
                    datagridSAP.ItemsSource = CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                // Cleared after every load attempt, so later RowChanged events do not mark rows
                // "U" until a user edit sets the flag again.
                GsControlUpdated.boolUpdate = false;
            }
        }

        /// <summary>
        /// This is the method to delete record based on selected row index.
        /// </summary>
        private void DeleteSAP()
        {
            try
            {
                // Uses the grid's selected item as a DataRowView.
                objDataRow = ((DataRowView)datagridSAP.SelectedItem).Row;
                // A row that was never saved is just taken out of the table.
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableSystemAccessPolicy.Rows.Remove(objDataRow);
                    // boolSave is cleared when no row on the page has DML_Indicator 'I' or 'U'
                    // after the removal.
                    if (objDataTableSystemAccessPolicy.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    // Saved rows are marked with delmark 'Y' and stay in the table until the next
                    // save.
                    objDataRow["delmark"] = "Y";
                    // The delmark write has already raised RowChanged before this flag was set;
                    // setting it and calling SetDMLIndicator afterwards is what marks the row "U".
                    GsControlUpdated.boolUpdate = true;

                    SetDMLIndicator(objDataRow);
                    boolSave = true;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Opens the list-of-values dialog for the group or service box and reloads the grid when
        /// the chosen value differs.
        /// </summary>
        private void ListReferenceLOV(object sender)
        {
            bool boolPopupWindow = false;
            ListOfValues objListOfValues = null;

            try
            {
                Cursor = Cursors.Wait;

                // Opens the dialog only when ShowSingleWindow returns false for "wndHelpWindow".
                boolPopupWindow = CommonFunctions.ShowSingleWindow("wndHelpWindow");

                if (!boolPopupWindow)
                {
                    objListOfValues = new ListOfValues();
                    objListOfValues.Owner = this;
                    // txtGroupID lists groupId and groupName from "Groups"; every other sender
                    // lists serviceId and description from "Services".
                    if (sender == txtGroupID)
                    {
                        objListOfValues._stringID = "groupId";
                        objListOfValues._stringName = "groupName";
                        (sender as GsTextBox).GsFieldSource = "Groups";
                    }
                    else
                    {
                        objListOfValues._stringID = "serviceId";
                        objListOfValues._stringName = "description";
                        (sender as GsTextBox).GsFieldSource = "Services";
                    }

                    // The text box is handed to the dialog, and ShowDialog blocks until a choice
                    // is made or the dialog is closed.
                    objListOfValues._objGsTextBox = sender as GsTextBox;
                    objListOfValues.ShowDialog();

                    // Only text boxes placed directly in a Grid get the reload, LOV hiding and
                    // focus move below.
                    if ((sender as FrameworkElement).Parent is Grid)
                    {
                        // Reloads from the first page with no filter when the value after the
                        // dialog differs from the one recorded on focus.
                        if (sender == txtServices && stringServiceTemp != txtServices.Text.Trim())
                        {
                            intRecordFrom = 1; intRecordTo = intMaxRow;
                            stringExpression = "";
                            LoadSAPList();
                        }
                        else if (sender == txtGroupID && stringGroupTemp != txtGroupID.Text.Trim())
                        {
                            intRecordFrom = 1; intRecordTo = intMaxRow;
                            stringExpression = "";
                            LoadSAPList();
                        }

                        // The LOV button is hidden again, since focus then moves to the next
                        // control.
                        btnLOV.IsEnabled = false;
                        imgLOV.Visibility = System.Windows.Visibility.Hidden;

                        (sender as GsTextBox).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    }

                    // The static stringID is set to the text now in the box.
                    CommonFunctions.stringID = ((TextBox)(sender as GsTextBox)).Text.Trim();
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                objListOfValues = null;
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This is the method to control keyboard for DataGrid values.
        /// </summary>
        /// <param name="e">Current event.</param>
        private void ValidatePreviewKeyDown(KeyEventArgs e)
        {
            // Set to null in the finally block after use.
            GsTextBox objGsTextBox = null;
            try
            {
                // Same checks as DataGrid_PreviewMouseLeftButtonDown: basic validation first, then
                // the database lookup; either failure sets e.Handled.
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
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                objGsTextBox = null;
            }
        }

        /// <summary>
        /// Returns true when the value must be rejected and focus kept, and false to accept it.
        /// </summary>
        private bool ValidateValues(GsTextBox objGsTextBox)
        {
            // Stays false unless a lookup finds no description for the value.
            bool boolResult = false;
            #region //(_)Variables

            string stringDescription = null;

            #endregion

            try
            {
                // Looks up only outside search mode, for a non-empty value in a box whose
                // GsDBConnection is true, with a data row selected; anything else is accepted.
                if (!boolSearch && ((TextBox)objGsTextBox).Text.Trim().Length > 0 && objGsTextBox.GsDBConnection && objDataGridCurrent.SelectedItem is DataRowView)
                {
                    if (!boolResult && objGsTextBox == txtGroupID)
                    {

                        #region GROUPS
                        Groups objGroups = new Groups(objCommonFunctions.StringInfo(this.Tag.ToString()));

                        // A null description from a successful call means the group id was not
                        // found among records with flag "N".
                        stringDescription = objGroups.GetDescription(txtGroupID.Text.Trim(), "N", out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (stringDescription == null)
                            {
                                // Shows a message built from the field name, selects the text and
                                // rejects the value.
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                ((TextBox)objGsTextBox).SelectAll();
                                boolResult = true;
                            }
                            else
                            {
                                // A found group shows its description beside the id.
                                objGsTextBox.GsDescription = stringDescription;
                            }
                        }
                        else
                        {
                            // A failed service call shows the error but still accepts the value.
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }

                        #endregion
                    }
                    else if (!boolResult && objGsTextBox == txtServices)
                    {
                        #region SERVICES
                        // Same lookup as for groups, through SystemServices with the trimmed
                        // service id.
                        SystemServices objSystemServices = new SystemServices(objCommonFunctions.StringInfo(this.Tag.ToString()));

                        stringDescription = objSystemServices.GetDescription(txtServices.Text.Trim(), "N", out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (stringDescription == null)
                            {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                ((TextBox)objGsTextBox).SelectAll();
                                boolResult = true;
                            }
                            else
                            {
                                objGsTextBox.GsDescription = stringDescription;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                        #endregion       
                    }
                }
                return boolResult;

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                // An exception during lookup rejects the value, so focus stays in the box.
                return true;
            }
        }

        /// <summary>
        /// This is the method to confirm to save when row is changed or window is closing.
        /// </summary>
        private bool SaveConfirmation()
        {
            // Returns true when the caller must stop (Cancel, or Yes with a save that did not
            // finish) and false when it may go on.
            try
            {
                objMessageBoxResult = CommonFunctions.ShowConfirmMessage();
                if (objMessageBoxResult == MessageBoxResult.Yes)
                {
                    // Yes runs the normal save; BtnEdit_Click clears boolSave only after a
                    // successful save and reload.
                    BtnEdit_Click(null, null);
                    if (boolSave)
                    {
                        // boolSave still true means the save did not finish, so the caller stops.
                        return true;
                    }
                }
                else if (objMessageBoxResult == MessageBoxResult.No)
                {
                    // No discards every change in the table, selects the first row and clears
                    // boolSave, so the caller goes on with the page as it was loaded.
                    objDataTableSystemAccessPolicy.RejectChanges();
                    datagridSAP.SelectedIndex = 0;
                    boolSave = false;
                    return false;
                }
                else if (objMessageBoxResult == MessageBoxResult.Cancel)
                {
                    // Cancel returns focus to the grid and stops the caller, keeping the edits.
                    objCommonFunctions.DataGridControlRetriveFocus(datagridSAP, null);
                    return true;
                }
                // Any other answer, or Yes with a finished save, lets the caller go on.
                return false;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                // An error while prompting or saving stops the caller, keeping the edits.
                return true;
            }
        }

        #region For tracking DataRow changed

        /// <summary>
        /// Called for every row change while the handler is attached.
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
            }
        }

        private void SetDMLIndicator(DataRow objDataRowCurrent)
        {
            try
            {
                // The handler is removed while the DML columns are written so those writes do not
                // call this method again; it is added back at the end.
                objDataRowCurrent.Table.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                // A new row sets boolSave and gets DML_Flag true whatever the update flag says.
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

                    // DML_Flag is set to false for any modified row reaching this branch, marked
                    // or not.
                    objDataRowCurrent["DML_Flag"] = false;
                }
                // Added back to the row's own table, which is the current page table.
                objDataRowCurrent.Table.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }
        #endregion


        #region For page navigation
        /// <summary>
        /// This is the method to display the page size.
        /// </summary>
        private void PageSettings()
        {
            try
            {
                int total;
                // Rounds up to whole pages: 120 records with size 50 gives 2 + 1 = 3, 100 gives 2,
                // and any count up to 50, zero included, gives 1.
                if (intTotalRecord <= intMaxRow)
                {
                    total = 1;
                }
                else
                {
                    total = (intTotalRecord / intMaxRow) + (intTotalRecord % intMaxRow == 0 ? 0 : 1);
                }

                int current;
                // Page number from the first record: 101 with size 50 gives 2 + 1 = 3, 51 gives 2,
                // and 1 to 50 give page 1.
                if (intRecordFrom <= intMaxRow)
                {
                    current = 1;
                }
                else
                {
                    current = (intRecordFrom / intMaxRow) + (intRecordFrom % intMaxRow == 0 ? 0 : 1);
                }

                // Shown as "current/total", for example "3/3"; TxtPageNo_KeyDown expects a plain
                // number instead.
                txtPageNo.Text = current.ToString() + "/" + total.ToString();

                // First and Previous start disabled and are enabled below only when not on page 1.
                btnFirst.IsEnabled = false;
                btnPrevious.IsEnabled = false;

                // A single page disables every page button.
                if (total == 1)
                {
                    btnNext.IsEnabled = false; ;
                    btnLast.IsEnabled = false;
                    btnFirst.IsEnabled = false;
                    btnPrevious.IsEnabled = false;
                }
                else
                {
                    // Next and Last are enabled only before the last page.
                    if (current == total)
                    {
                        btnNext.IsEnabled = false;
                        btnLast.IsEnabled = false;
                    }
                    else
                    {
                        btnNext.IsEnabled = true;
                        btnLast.IsEnabled = true;
                    }

                    if (current == 1)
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
            }
        }
        #endregion


        /// <summary>
        /// This is the method to allow the list of values command only while the LOV image is visible.
        /// </summary>
        /// <param name="sender">Current Control.</param>
        /// <param name="e">Current event values.</param>
        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                // The LOV command can run only while the LOV image is visible, which happens while
                // group or service has focus.
                if (imgLOV.Visibility == System.Windows.Visibility.Visible)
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
            }
        }

        #endregion
    }
}
