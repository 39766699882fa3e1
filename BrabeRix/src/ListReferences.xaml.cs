/*
 * Runs a master–detail editor: one grid pages through reference groups, and a second grid pages
 * through the references of the selected group. Each page comes from a server Search call built
 * from a filter expression, a sort clause and a 1-based row range kept in fields. SetDMLIndicator
 * runs from RowChanged events and marks each edited row in a DML_INDICATOR column, and boolSave
 * records that edits are waiting. Paging, sorting, searching and closing call SaveConfirmation
 * first, which saves through BtnEdit_Click, discards the edits or stops the action. Group reloads
 * are usually followed by reference reloads, because the reference filter is built from the
 * selected groupId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Data;
using System.Configuration;
using UserControls = Evtaren.UserControls;

namespace BrabeRix
{
    public partial class ListReferences : Window
    {

        #region GloablVariableDeclaration
        // user defined global variables
        private Evtaren.G8Proxy.Server.ListReferenceGroup objListReferenceGroup;
        /// <summary>
        /// Server proxy for references. LoadReferenceList creates a new one only when a group row
        /// with a non-empty groupId is selected, and this instance serves Save and the duplicate
        /// lookup for reference rows.
        /// </summary>
        private Evtaren.G8Proxy.Server.Reference objReference;

        /// <summary>
        /// Filter text sent to the group Search call; an empty string applies no filter. The second
        /// press of Find sets it, and a successful save clears it.
        /// </summary>
        private string stringExpression = "";
        /// <summary>
        /// Column used to sort groups on the server. It is joined directly to stringShortingOrder,
        /// giving for example "groupId ASC".
        /// </summary>
        private string stringShortingColumn = "groupId";
        /// <summary>
        /// The leading space is needed because this value is appended to the column name with
        /// nothing in between; " ASC" and " DESC" are the only two values DataGrid_Sorting compares
        /// against and assigns.
        /// </summary>
        private string stringShortingOrder = " ASC";
        /// <summary>
        /// First row of the current group page, 1-based and inclusive. With PageRowCount 20, page 2
        /// is rows 21 to 40, so intRecordFrom is 21 and intRecordTo is 40.
        /// </summary>
        private int intRecordFrom = 1;
        /// <summary>
        /// Page size read from the PageRowCount app setting. Convert.ToInt32 turns a missing
        /// setting into 0, so the setting must be present and positive because the paging code
        /// divides by it.
        /// </summary>
        private int intRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);

        /// <summary>
        /// Extra filter for the reference list. LoadReferenceList writes the groupid clause plus
        /// this text back into the field, so each reload without clearing it first wraps the
        /// earlier text again, for example groupid = 'G1' AND (groupid = 'G1'). That is why most
        /// group changes reset it to an empty string first.
        /// </summary>
        private string stringReferenceExpression = "";
        /// <summary>
        /// Sort column for the reference Search. It is joined to stringReferenceShortingOrder in
        /// the same way as the group sort, for example "refId DESC".
        /// </summary>
        private string stringReferenceShortingColumn = "refId";
        private string stringReferenceShortingOrder = " ASC";
        /// <summary>
        /// 1-based inclusive row range of the current reference page. It is reset to the first page
        /// whenever the selected group changes.
        /// </summary>
        private int intReferenceRecordFrom = 1;
        private int intReferenceRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);

        /// <summary>
        /// Helper bound to this window. It does grid loading, focus handling, audit fields and
        /// message boxes for every handler below, so the constructor creates it before anything
        /// else.
        /// </summary>
        private CommonFunctions objCommonFunctions;
        /// <summary>
        /// Replaced by a new instance before each validation call, so no validator state carries
        /// over between fields.
        /// </summary>
        private GSValidationManager.ValidationManager objValidationManager;

        /// <summary>
        /// Out-value from each server call. Only the exact text "SUCCESS" counts as success; any
        /// other value shows stringResult as an error.
        /// </summary>
        private string stringStatus = "";
        /// <summary>
        /// The group page currently bound to datagridGroup. Datatable_RowChanged is detached from
        /// the old table before each reload and attached to the new one.
        /// </summary>
        private DataTable objDataTableGroup;
        /// <summary>
        /// The reference page bound to datagridReference. It stays null until the first successful
        /// reference load, and code that dereferences it without a null check relies on that load
        /// having run.
        /// </summary>
        private DataTable objDataTableReference;
        /// <summary>
        /// Row chosen by DeleteGroup or DeleteReference, taken from the selected item of the
        /// matching grid.
        /// </summary>
        private DataRow objDataRow;
        private string[] stringResult;
        /// <summary>
        /// True while edits are waiting to be saved. SetDMLIndicator and the delete methods set it;
        /// a completed save, a "No" answer to SaveConfirmation and removal of the last unsaved new
        /// row clear it.
        /// </summary>
        private bool boolSave = false;
        /// <summary>
        /// True between the first and second press of Find, while the active grid holds one
        /// criteria row. While it is set, New, Save, Delete, the close prompt and the duplicate
        /// checks in ValidateValues are skipped.
        /// </summary>
        private bool boolSearch = false;
        /// <summary>
        /// Page size shared by both grids. Every From/To pair moves in steps of this value.
        /// </summary>
        private int intMaxRow = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
        /// <summary>
        /// Total matching group count returned by the last group Search. PageSettings,
        /// BtnLast_Click, BtnNext_Click and TxtPageNo_KeyDown use it.
        /// </summary>
        private int intTotalRecord;
        private int intReferenceTotalRecord;
        /// <summary>
        /// Grid that the toolbar buttons act on. DataGrid_GotFocus and
        /// TabitemReference_MouseLeftButtonUp set it, and LoadReferenceList switches it to the
        /// reference grid for a moment and back.
        /// </summary>
        private DataGrid objDataGridCurrent;
        /// <summary>
        /// Last element that raised TextBox_GotFocus. Before the selection moves, it is validated
        /// and checked for duplicates so the user cannot leave a bad value behind.
        /// </summary>
        private FrameworkElement objFrameworkElementCurrent = null;
        /// <summary>
        /// Header check box of the group grid, captured the first time it loads. CheckBox_Click
        /// keeps its tick in line with the rows.
        /// </summary>
        private CheckBox objCheckBoxUserHeader = null;
        private CheckBox objCheckBoxReferenceHeader = null;
        private MessageBoxResult objMessageBoxResult;
        /// <summary>
        /// Group row index saved on mouse down. DatagridGroup_MouseLeftButtonUp compares it on
        /// mouse up and reloads references only when the group selection has changed.
        /// </summary>
        private int intLastSelectedIndex;
        #endregion
        #region Constructors

        /// <summary>
        /// Creates the helper before InitializeComponent, so the catch block can still report an
        /// exception thrown while the markup loads.
        /// </summary>
        public ListReferences()
        {
            // Note : Declare Object of CommonFunctions 
            objCommonFunctions = new CommonFunctions(this);
            try
            {
                // object initialization
                InitializeComponent();

                // sets the window height
                objCommonFunctions.WindowHeight(this);
                // The group grid is the default target of the toolbar until another grid takes
                // focus.
                objDataGridCurrent = datagridGroup;
                // Adds columns to both grids using the window's Tag as the key. Tag.ToString() is
                // also passed to the proxies in the load methods, so Tag must be set in markup; if
                // it is null, this throws and the exception is shown.
                objCommonFunctions.AddDataGridColumn(Tag.ToString(), new DataGrid[] { datagridGroup, datagridReference }, "id", this);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        #endregion
        #region Events
        
        #region Window Events
        // Event Name : WindowSecurity_Loaded
        // Function : Executes when the window is loaded
        private void WindowSecurity_Loaded(object sender, RoutedEventArgs e)
        {
            // Shows the wait cursor for the whole load; the finally block restores the arrow even
            // if a load throws.
            this.Cursor = System.Windows.Input.Cursors.Wait;
            try
            {
                this.Topmost = false;
                // Groups must load first, because LoadReferenceList does nothing unless a group
                // row is selected.
                LoadGroupList();
                LoadReferenceList();
                // Puts the group grid back as the toolbar target after both loads have run.
                objDataGridCurrent = datagridGroup;
                objCommonFunctions.ShowTaskbar(this);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }//End Window Loaded

        /// <summary>
        /// Decides whether the window may close. In search mode no prompt is shown. Otherwise, a
        /// duplicate in the focused text box keeps the window open. With nothing pending it closes.
        /// With pending edits, SaveConfirmation decides, and its true result (Cancel, or a save
        /// that did not finish) keeps the window open.
        /// </summary>
        private void WindowSecurity_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool boolHaschanges = false;
            try
            {
                    // A criteria row is not real data, so a window in search mode closes without
                    // checking or prompting.
                    if (!boolSearch)
                    {
                        // for validating the changed textbox fields
                        if (objFrameworkElementCurrent is UserControls.GsTextBox)
                        {
                            // ValidateValues returns true when it found a duplicate, and that
                            // result alone keeps the window open.
                            boolHaschanges = ValidateValues(objFrameworkElementCurrent as UserControls.GsTextBox);
                        }
                        // END Checking of textBox

                        if (!boolHaschanges)
                        {
                            // Asking for saving while closing the window
                            if (btnSave.Focus() && boolSave)
                            {
                                // btnSave.Focus() moves focus out of the current text box. If
                                // TextBox_PreviewLostKeyboardFocus handles the move to reject an
                                // invalid value, focus stays put and Focus() returns false, which
                                // falls through to the cancel branch below.
                                e.Cancel = SaveConfirmation();
                            }
                            else if (!boolSave)
                            {
                                e.Cancel = false;
                            }
                            else
                            {
                                // Reached when edits are pending but focus could not leave the
                                // current field, so closing is refused until the value is
                                // corrected.
                                e.Cancel = true;
                            }
                        }
                        else
                        {
                            e.Cancel = true;
                        }
                    }

                    // Called on every close attempt, including cancelled ones, with the same event
                    // args, so the helper can see e.Cancel.
                    objCommonFunctions.ParentShowInTaskbar(this, e);
 
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }//End WindowSecurity_Closing

        private void WindowSecurity_Closed(object sender, EventArgs e)
        {

        }
        // Event Name : Window_KeyUp
        // Function : Executes When Any key is pressed
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            // The shortcut list opens only for the key held in App.objShortcutKey, and only when
            // ShowSingleWindow reports false for its window name.
            ShortCutKeys objShortKeyWindow = null;
            try
            {
                this.Cursor = Cursors.Wait;
                if (e.Key == App.objShortcutKey)
                {
                    if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                    {
                        objShortKeyWindow = new ShortCutKeys();
                        // Hands this window's command bindings to the shortcut window so it can
                        // list them. As owner, this window stays behind the modal dialog.
                        objShortKeyWindow._objCommandBindingCol = this.CommandBindings;
                        objShortKeyWindow.Owner = this;
                        objShortKeyWindow.Topmost = true;
                        objShortKeyWindow.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                objShortKeyWindow = null;
                this.Cursor = Cursors.Arrow;
            }
        }//End Window_KeyUp

        /// <summary>
        /// Keeps the window either minimized or maximized: restoring it to Normal sets it straight
        /// back to Maximized.
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.WindowState == WindowState.Minimized)
                {
                }
                else if (this.WindowState == WindowState.Normal)
                {
                    this.WindowState = WindowState.Maximized;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }

        }//End Window_StateChanged

        #endregion

        #region Buttons

        /// <summary>
        /// Adds a blank row to whichever grid is the current target. The Focus() call first pulls
        /// focus off the edited field so its validation runs; a field that refuses to lose focus
        /// blocks the insert.
        /// </summary>
        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;
            try
            {
                if (!boolSearch && btnNew.Focus())
                {
                    if (objDataGridCurrent == datagridGroup)
                    {
                        // A new group has no references yet, so the reference page is emptied
                        // after the group row is added.
                        objCommonFunctions.InsertNew(objDataTableGroup, datagridGroup);
                        if (objDataTableReference != null)
                        {
                            objDataTableReference.Clear();
                        }
                    }
                    else
                    {
                        // A reference row can only be added under a selected group. Without one,
                        // the click does nothing.
                        if (datagridGroup.SelectedItem is DataRowView)
                        {
                            // Setting the column default makes the row that InsertNew adds carry
                            // the selected group's id, for example "G1", without the user typing
                            // it.
                            objDataTableReference.Columns["groupid"].DefaultValue = (datagridGroup.SelectedItem as DataRowView).Row["groupId"].ToString();
                            objCommonFunctions.InsertNew(objDataTableReference, datagridReference);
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
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }//End BtnNew_Click

        /// <summary>
        /// Saves pending work: groups first, then references. It runs only outside search mode,
        /// with edits pending and focus able to reach the Save button. A required-field gap in
        /// either grid stops both saves. The lists are reloaded and boolSave cleared only when both
        /// tables saved or had nothing to save.
        /// </summary>
        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;
            bool boolGruopSave = true;
            bool boolSaveReference = true;
            bool boolGruopEmpty = false;
            bool boolReferenceEmpty = false;
            try
            {
                if (!boolSearch && btnSave.Focus() && boolSave)
                {
                    // Only rows marked 'I' (insert) or 'U' (update) are sent. Deletions reach this
                    // point as 'U' rows whose delmark is "Y".
                    if (objDataTableGroup.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0)
                    {
                        boolGruopEmpty = objCommonFunctions.EmptyVerification(datagridGroup);
                        // The reference grid is also checked here, so a group is not saved while
                        // its new references still have empty required cells.
                        if (objDataTableReference.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0)
                        {
                            boolReferenceEmpty = objCommonFunctions.EmptyVerification(datagridReference);
                        }
                        if (boolSave && !boolGruopEmpty && !boolReferenceEmpty)
                        {
                            // boolGruopSave takes Save's return value, and that value decides
                            // whether references are saved next. stringStatus only decides whether
                            // an error message is shown.
                            boolGruopSave = objListReferenceGroup.Save(objDataTableGroup, out stringStatus, out stringResult);
                            if (stringStatus != "SUCCESS")
                            {
                                objCommonFunctions.ShowErrorMessage(stringResult);
                            }
                        }
                    }
                    if (boolGruopSave && !boolGruopEmpty && !boolReferenceEmpty)
                    {
                        // When the group table had no pending rows, boolGruopSave stays true and
                        // references are saved alone.
                        if (objDataTableReference.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0)
                        {
                            boolReferenceEmpty = objCommonFunctions.EmptyVerification(datagridReference);
                            if (boolSave && !boolReferenceEmpty)
                            {
                                boolSaveReference = objReference.Save(objDataTableReference, out stringStatus, out stringResult);
                                if (stringStatus != "SUCCESS")
                                {
                                    objCommonFunctions.ShowErrorMessage(stringResult);
                                }
                            }
                        }
                    }
                    if (boolGruopSave)
                    {
                        // Every condition must hold before the lists reload. Otherwise the user's
                        // edits stay on screen and boolSave stays true, which SaveConfirmation
                        // treats as a failed save.
                        if (boolSaveReference && !boolGruopEmpty && !boolReferenceEmpty)
                        {
                            objCommonFunctions.ShowWindowMessage(MessageWindowTypes.SaveTransaction);
                            // Both filters are cleared, so after a save the lists show all groups
                            // and all references of the reselected group.
                            stringExpression = "";
                            stringReferenceExpression = "";
                            LoadGroupList();
                            LoadReferenceList();
                            boolSave = false;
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
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }//End BtnEdit_Click

        /// <summary>
        /// Deletes in whichever grid is the current target. Nothing happens in search mode, because
        /// the only row then is a criteria row.
        /// </summary>
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;
            try
            {
                if (!boolSearch)
                {
                    if (objDataGridCurrent == datagridGroup)
                    {
                        DeleteGroup();
                    }
                    else
                    {
                        DeleteReference();
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }//End BtnDelete_Click

        /// <summary>
        /// Find works in two presses. The first press clears the current grid and shows one blank
        /// criteria row, and sets boolSearch. The second press turns the typed values into a LIKE
        /// filter, returns to page 1 and reloads. Pending edits are offered for saving before the
        /// first press clears anything.
        /// </summary>
        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;
            DataRow objDataRow;
            DataTable objDataTableCurrent;
            string stringExpressionCurrent = "";
            try
            {
                if (!boolSearch)
                {
                    if (btnSearch.Focus() && boolSave)
                    {
                        // e.Handled is reused to record a "stop" answer from SaveConfirmation.
                        // When it is true, nothing is cleared.
                        e.Handled = SaveConfirmation();
                    }

                    if (!e.Handled)
                    {
                        objDataTableCurrent = objDataGridCurrent == datagridGroup ? objDataTableGroup : objDataTableReference;
                        // The reference table is always cleared as well, because its rows belong
                        // to a group that may no longer be shown.
                        objDataTableCurrent.Clear();
                        if (objDataTableReference != null)
                        {
                            objDataTableReference.Clear();
                        }
                        objDataRow = objDataTableCurrent.NewRow();
                        // The criteria row gets audit values and an empty delmark, so the delete
                        // check box is neither "Y" nor "N" and adds no filter term.
                        objCommonFunctions.FillAuditrialInfo(true, objDataRow);
                        objDataRow["delmark"] = "";
                        objDataTableCurrent.Rows.Add(objDataRow);
                        objDataGridCurrent.SelectedIndex = 0;
                        boolSearch = true;
                        objDataGridCurrent.UpdateLayout();
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                    }
                }
                else
                {
                    // Second press: only a selected criteria row is read. With no selection
                    // nothing happens, and boolSearch stays true.
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        stringExpression = "";
                        stringReferenceExpression = "";
                        objDataRow = (objDataGridCurrent.SelectedItem as DataRowView).Row;
                        foreach (DataGridColumn objDataGridColumn in objDataGridCurrent.Columns)
                        {
                            // Blank cells add nothing to the filter, so a row left completely
                            // blank produces an empty filter and loads everything.
                            if (objDataRow[objDataGridColumn.SortMemberPath].ToString().Trim().Length > 0)
                            {
                                // A value without a wildcard becomes a prefix match: "AB" is
                                // stored back as "AB%". A value that already has "%" is used as
                                // typed.
                                if (!objDataRow[objDataGridColumn.SortMemberPath].ToString().Trim().Contains("%"))
                                {
                                    objDataRow[objDataGridColumn.SortMemberPath] = objDataRow[objDataGridColumn.SortMemberPath] + "%";
                                }
                                // Terms are joined with OR, so a row matches when any one column
                                // matches. Single quotes are doubled so a value like O'Neil stays
                                // inside the string literal.
                                stringExpressionCurrent = stringExpressionCurrent + objDataGridColumn.SortMemberPath + " Like '" +
                                objDataRow[objDataGridColumn.SortMemberPath].ToString().Replace("'", "''") + "' OR ";
                            }
                        } // End foreach
                        if (stringExpressionCurrent.Length > 0)
                        {
                            // Removes the last three characters "OR " of the trailing " OR ". For
                            // example, "groupId Like 'AB%' OR " becomes "groupId Like 'AB%' ".
                            stringExpressionCurrent = stringExpressionCurrent.Remove(stringExpressionCurrent.Length - 3);
                        }
                        if (objDataGridCurrent == datagridGroup)
                        {
                            // A group search also resets the reference filter and page, because
                            // the references shown must belong to the newly selected group.
                            stringExpression = stringExpressionCurrent;
                            intRecordFrom = 1;
                            intRecordTo = intMaxRow;
                            LoadGroupList();
                            stringReferenceExpression = "";
                            intReferenceRecordFrom = 1;
                            intReferenceRecordTo = intMaxRow;
                            LoadReferenceList();
                            boolSave = boolSearch = false;
                        }
                        else
                        {
                            // LoadReferenceList adds the groupid clause itself, so the search only
                            // ever finds references of the selected group.
                            stringReferenceExpression = stringExpressionCurrent;
                            intReferenceRecordFrom = 1;
                            intReferenceRecordTo = intMaxRow;
                            LoadReferenceList();
                            boolSave = boolSearch = false;
                        }
                    }
                }//End If else of if (boolSearch) 
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }//End BtnFind_Click

        #region Navigation Buttons
        // Event Name : BtnNext_Click
        // Function : Executes When the Next Button is Pressed 
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            // Next page for either pager: btnNext drives the group list, and any other sender
            // drives the reference list. Pending edits are offered for saving first.
            this.Cursor = System.Windows.Input.Cursors.Wait;
            try
            {
                    if (btnNext.Focus() && boolSave)
                    {
                        e.Handled = SaveConfirmation();
                    }

                    if (!e.Handled)
                    {
                        if (sender == btnNext)
                        {
                            // Moves forward one page while the current end is below total plus one
                            // page. With 45 groups at 20 per page, rows 1–20 become 21–40, and
                            // then 41–60. PageSettings disables the button on the last page.
                            if ((intTotalRecord + intMaxRow) > intRecordTo)
                            {
                                intRecordFrom = intRecordFrom + intMaxRow;
                                intRecordTo = intRecordTo + intMaxRow;
                                LoadGroupList();
                                // A new group page changes the selected group, so the reference
                                // list restarts at page 1 with no filter.
                                stringReferenceExpression = "";
                                intReferenceRecordFrom = 1;
                                intReferenceRecordTo = intMaxRow;
                                LoadReferenceList();
                            }
                        }
                        else
                        {
                            // Same step for the reference pager, using the reference total and
                            // range.
                            if ((intReferenceTotalRecord + intMaxRow) > intReferenceRecordTo)
                            {
                                intReferenceRecordFrom = intReferenceRecordFrom + intMaxRow;
                                intReferenceRecordTo = intReferenceRecordTo + intMaxRow;
                                LoadReferenceList();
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
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }//End BtnNext_Click

        // Event Name : BtnPrevious_Click
        // Function : Executes When the Previous Button is Pressed 

        private void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;
            try
            {
                    if (btnPrevious.Focus() && boolSave)
                    {
                        e.Handled = SaveConfirmation();
                    }

                    if (!e.Handled)
                    {
                        if (sender == btnPrevious)
                        {
                            // Steps back one page only when the current page does not start at row
                            // 1. For example, 21–40 becomes 1–20.
                            if (intRecordFrom > 1)
                            {
                                intRecordFrom = intRecordFrom - intMaxRow;
                                intRecordTo = intRecordTo - intMaxRow;
                                LoadGroupList();
                                stringReferenceExpression = "";
                                intReferenceRecordFrom = 1;
                                intReferenceRecordTo = intMaxRow;
                                LoadReferenceList();
                            }
                        }
                        else
                        {
                            if (intReferenceRecordFrom > 1)
                            {
                                intReferenceRecordFrom = intReferenceRecordFrom - intMaxRow;
                                intReferenceRecordTo = intReferenceRecordTo - intMaxRow;
                                LoadReferenceList();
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
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }//End BtnPrevious_Click

        // Event Name : BtnFirst_Click
        // Function : Executes When the First Button is Pressed 

        private void BtnFirst_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;
            try
            {
                    if (btnFirst.Focus() && boolSave)
                    {
                        e.Handled = SaveConfirmation();
                    }

                    if (!e.Handled)
                    {
                        // Jumps to rows 1 to intMaxRow of the chosen pager. The group case also
                        // resets the reference list.
                        if (sender == btnFirst)
                        {
                            intRecordFrom = 1;
                            intRecordTo = intMaxRow;
                            LoadGroupList();
                            stringReferenceExpression = "";
                            intReferenceRecordFrom = 1;
                            intReferenceRecordTo = intMaxRow;
                            LoadReferenceList();
                        }
                        else
                        {
                            intReferenceRecordFrom = 1;
                            intReferenceRecordTo = intMaxRow;
                            LoadReferenceList();
                        }
                    }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }//End BtnFirst_Click

        // Event Name : BtnLast_Click
        // Function : Executes When the Last Button is Pressed 
        private void BtnLast_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;
            try
            {
                
                    if (btnLast.Focus() && boolSave)
                    {
                        e.Handled = SaveConfirmation();
                    }

                    if (!e.Handled)
                    {
                        // Jumps to the last page of the chosen pager, computed from the total
                        // returned by the last Search.
                        if (sender == btnLast)
                        {
                            // When the total is an exact multiple of the page size, the last page
                            // is full. With 40 records at 20 per page, from = 2*20-19 = 21 and to
                            // = 40.
                            if (intTotalRecord % intMaxRow == 0)
                            {
                                intRecordFrom = (intTotalRecord / intMaxRow) * intMaxRow - (intMaxRow - 1);
                                intRecordTo = (intTotalRecord / intMaxRow) * intMaxRow;
                            }
                            else
                            {
                                // Otherwise the last page is partial. With 45 records at 20 per
                                // page, from = 2*20+1 = 41 and to = 3*20 = 60; the server returns
                                // the 5 rows that exist.
                                intRecordFrom = (intTotalRecord / intMaxRow) * intMaxRow + 1;
                                intRecordTo = ((intTotalRecord / intMaxRow) + 1) * intMaxRow;
                            }
                            LoadGroupList();
                            stringReferenceExpression = "";
                            intReferenceRecordFrom = 1;
                            intReferenceRecordTo = intMaxRow;
                            LoadReferenceList();
                        }
                        else
                        {
                            if (intReferenceTotalRecord % intMaxRow == 0)
                            {
                                intReferenceRecordFrom = (intReferenceTotalRecord / intMaxRow) * intMaxRow - (intMaxRow - 1);
                                intReferenceRecordTo = (intReferenceTotalRecord / intMaxRow) * intMaxRow;
                            }
                            else
                            {
                                intReferenceRecordFrom = (intReferenceTotalRecord / intMaxRow) * intMaxRow + 1;
                                intReferenceRecordTo = ((intReferenceTotalRecord / intMaxRow) + 1) * intMaxRow;
                            }
                            LoadReferenceList();
                        }
                    }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }//End BtnLast_Click
        #endregion Navigation Buttons

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }//End BtnClose_Click

        /// <summary>
        /// Opens the audit window for the selected row of the current grid. It is guarded by
        /// ShowSingleWindow with the same window name as the shortcut list, and nothing opens
        /// without a selected row.
        /// </summary>
        private void BtnAuditTrial_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Input.Cursors.Wait;
                if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                {
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        Audit objAuditRecord = new Audit();
                        objAuditRecord._objDataRowView = objDataGridCurrent.SelectedItem as DataRowView;
                        objAuditRecord.Owner = this;
                        objAuditRecord.Topmost = true;
                        objAuditRecord.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }//End BtnAuditTrial_Click

        #region Navigation
        /// <summary>
        /// The four record buttons move the selection inside the current page only; they never
        /// change page. Focusing btnHome first makes the edited field validate, and a refused focus
        /// move blocks the step.
        /// </summary>
        private void BtnNextRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = System.Windows.Input.Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // A grid with no selection (index -1) does not move. At the last row, the
                        // user is told instead.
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
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        private void BtnPreviousRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = System.Windows.Input.Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Steps up one row unless nothing is selected or the first row is already
                        // selected, in which case the user is told they are on the first record.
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
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        private void BtnFirstRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = System.Windows.Input.Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Any selection other than row 0, including no selection (-1), jumps to
                        // the first row.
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
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        private void BtnLastRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = System.Windows.Input.Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Selects the last row on the page, or tells the user it is already
                        // selected.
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
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }
        #endregion Navigation


        #endregion Buttons

        #region DataGrid Event

        // Event Name : DataGrid_GotFocus
        // Function : Executes When the DataGrid has focus


        private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Input.Cursors.Wait;
                // Whichever grid gains focus becomes the toolbar target. This is how the Delete,
                // Find and New buttons know which grid to act on.
                objDataGridCurrent = sender as DataGrid;
                // Focus landing on a cell opens it for editing straight away. The last focused
                // text box then has its text selected so typing replaces it.
                if (e.OriginalSource is DataGridCell)
                {
                    (sender as DataGrid).BeginEdit();
                }

                if (objFrameworkElementCurrent is UserControls.GsTextBox)
                {
                    (objFrameworkElementCurrent as UserControls.GsTextBox).SelectAll();
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }//End DataGrid_GotFocus

        // Event Name : DataGrid_CellEditEnding
        // Function : Executes When the CellEditing ends
        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            DataRow objDataRow;
            try
            {
                // Commits the edit of the selected row. SetDMLIndicator runs only when the row
                // really changed and the shared update flag said the change came from the user.
                // CheckBoxHeader_Click calls this with a null e, which works because e is never
                // read.
                if ((sender as DataGrid).SelectedItem != null && (sender as DataGrid).SelectedItem is DataRowView)
                {
                    // The flag is read before EndEdit and written back afterwards. SetDMLIndicator
                    // therefore sees the value from before the commit, even if handlers that run
                    // during EndEdit change it.
                    bool containsChange = UserControls.GsControlUpdated.boolUpdate;
                    objDataRow = ((DataRowView)(sender as DataGrid).SelectedItem).Row;
                    objDataRow.EndEdit();
                    if (objDataRow.RowState != DataRowState.Unchanged)
                    {
                        if (containsChange)
                        {
                            UserControls.GsControlUpdated.boolUpdate = true;
                            SetDMLIndicator(objDataRow);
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
                objDataRow = null;
            }
        }//End DataGrid_CellEditEnding

        // Event Name : DataGrid_Sorting
        // Function : Executes When the DataGrid is Sorting
        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            // Sorts on the server rather than in the grid: built-in sorting is switched off and
            // the page is fetched again with a new ORDER clause. Pending edits are offered for
            // saving first.
            try
            {
                this.Cursor = System.Windows.Input.Cursors.Wait;
                if (btnSave.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }

                if (!e.Handled)
                {
                    // Clearing the sort descriptions and setting Handled stops the grid from
                    // re-sorting only the rows already on screen.
                    objDataGridCurrent.Items.SortDescriptions.Clear();
                    e.Handled = true;
                    if (sender == datagridGroup)
                    {
                        // Clicking the current sort column again toggles the direction and keeps
                        // the page. For example, "groupId ASC" becomes "groupId DESC".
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
                            LoadGroupList();
                        }
                        else
                        {
                            // A new column starts ascending from page 1, because the old page
                            // boundaries mean nothing under a new order.
                            stringShortingColumn = e.Column.SortMemberPath.ToString();
                            stringShortingOrder = " ASC";
                            intRecordFrom = 1;
                            intRecordTo = intMaxRow;
                            LoadGroupList();
                        }
                        // Re-sorting groups can change the selected group, so the reference list
                        // restarts unfiltered at page 1.
                        stringReferenceExpression = "";
                        intReferenceRecordFrom = 1;
                        intReferenceRecordTo = intMaxRow;
                        LoadReferenceList();
                    }
                    else
                    {
                        // The reference grid follows the same toggle-or-reset rule, using its own
                        // column, order and range.
                        if (e.Column.SortMemberPath == stringReferenceShortingColumn)
                        {
                            if (stringReferenceShortingOrder == " ASC")
                            {
                                stringReferenceShortingOrder = " DESC";
                            }
                            else
                            {
                                stringReferenceShortingOrder = " ASC";
                            }
                            LoadReferenceList();
                        }
                        else
                        {
                            stringReferenceShortingColumn = e.Column.SortMemberPath.ToString();
                            stringReferenceShortingOrder = " ASC";
                            intReferenceRecordFrom = 1;
                            intReferenceRecordTo = intMaxRow;
                            LoadReferenceList();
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
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }//End DataGrid_Sorting

        // Event Name : DataGrid_PreviewMouseLeftButtonDown
        // Function : Executes When the MouseLeftButton pressed on the Window
        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Runs before a click inside a grid. It validates the element last edited and swallows
            // the click (e.Handled) when the value is invalid or duplicated. Leaving the reference
            // grid with unsaved reference rows asks to save. The whole check is skipped until some
            // text box has raised TextBox_GotFocus.
            UserControls.GsTextBox objGsTextBox = null;
            try
            {
                if (objFrameworkElementCurrent != null)
                {
                    // Clicks on the inner text view of a text box are let through, so clicking
                    // inside the field being edited does not re-run validation.
                    if (e.OriginalSource.GetType().FullName != "System.Windows.Controls.TextBoxView")
                    {
                        if (objFrameworkElementCurrent is UserControls.GsTextBox)
                        {
                            objGsTextBox = objFrameworkElementCurrent as UserControls.GsTextBox;
                        }
                        objValidationManager = new GSValidationManager.ValidationManager();
                        if (!objValidationManager.Validator(objFrameworkElementCurrent))
                        {
                            objFrameworkElementCurrent.Focus();
                            e.Handled = true;
                        }
                        if (!e.Handled && objGsTextBox != null)
                        {
                            e.Handled = ValidateValues(objGsTextBox);
                        }
                        // Asking for saving while clicking on first datagrid of the Window
                        if (!e.Handled && e.Source != datagridReference && boolSave && objDataGridCurrent == datagridReference && objDataTableReference.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0)
                        {
                            e.Handled = SaveConfirmation();
                        }
                        if(!e.Handled && e.Source == datagridGroup)
                        {
                            // The index is saved before the click changes the selection.
                            // DatagridGroup_MouseLeftButtonUp compares against it to detect a move
                            // to a different group.
                            intLastSelectedIndex = (sender as DataGrid).SelectedIndex;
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
                objGsTextBox = null;
            }
        }//End DataGrid_PreviewMouseLeftButtonDown

        /// <summary>
        /// Arrow keys move the selection by one row themselves, but only after
        /// ValidatePreviewKeyDown accepts the current field. No move is made from the first row
        /// with Up or from the last row with Down.
        /// </summary>
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Up && (sender as DataGrid).SelectedIndex > 0)
                {
                    ValidatePreviewKeyDown(e);
                    if (!e.Handled)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex - 1;
                        objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                    }
                }
                else if (e.Key == Key.Down && (sender as DataGrid).SelectedIndex < (sender as DataGrid).Items.Count - 1)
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
        }//End DataGrid_PreviewKeyDown


        /// <summary>
        /// After an arrow key in the group grid, the references of the newly selected group are
        /// loaded from page 1 with no filter. The page size is read again from the same
        /// PageRowCount setting as intMaxRow.
        /// </summary>
        private void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    if (objFrameworkElementCurrent is UserControls.GsTextBox)
                    {
                        (objFrameworkElementCurrent as UserControls.GsTextBox).SelectAll();
                    }
                    if (objDataGridCurrent == datagridGroup)
                    {
                        stringReferenceExpression = "";
                        intReferenceRecordFrom = 1;
                        intReferenceRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
                        LoadReferenceList();
                        // LoadReferenceList may move focus into the reference grid, so the group
                        // grid is set back as the target and given focus again.
                        objDataGridCurrent = datagridGroup;
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// A left click in the group grid that lands on a different group reloads that group's
        /// references. A click on a column header is left out, because sorting handles header
        /// clicks.
        /// </summary>
        private void DatagridGroup_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (!(e.OriginalSource is System.Windows.Controls.Primitives.DataGridColumnHeader) && (sender as DataGrid).SelectedIndex != intLastSelectedIndex)
                {
                    stringReferenceExpression = "";
                    intReferenceRecordFrom = 1;
                    intReferenceRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
                    LoadReferenceList();
                    objDataGridCurrent = datagridGroup;
                    // Focus is moved back into the grid only for rows that already exist on the
                    // server; a newly added row keeps the focus where the user is typing.
                    if ((sender as DataGrid).SelectedItem is DataRowView && ((sender as DataGrid).SelectedItem as DataRowView).Row.RowState != DataRowState.Added)
                    {
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                    }

                    // A click on a row's check box writes "Y" or "N" to delmark and marks the row
                    // changed, so it is saved like any other edit. This happens only when the
                    // click also changed the selected group.
                    if (e.OriginalSource is UserControls.GsCheckBox && (objDataGridCurrent.SelectedItem is DataRowView))
                    {
                        (objDataGridCurrent.SelectedItem as DataRowView).Row["delmark"] = (e.OriginalSource as UserControls.GsCheckBox).IsChecked.GetValueOrDefault() ? "Y" : "N";
                        UserControls.GsControlUpdated.boolUpdate = true;
                        SetDMLIndicator((objDataGridCurrent.SelectedItem as DataRowView).Row);
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }
        #endregion DataGrid Event

        #region TextBox Event

        // Event Name : TextBox_GotFocus
        // Function : Executes When the textboxes gets focus
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Input.Cursors.Wait;
                // For a box with GsDBConnection off, its trimmed text is copied into the shared
                // CommonFunctions.stringID and the text is selected. Every sender, whatever its
                // type, becomes the current element.
                if (sender is UserControls.GsTextBox)
                {
                    if (!(sender as UserControls.GsTextBox).GsDBConnection)
                    {
                        CommonFunctions.stringID =((TextBox)sender).Text.Trim();
                        ((UserControls.GsTextBox)sender).SelectAll();
                    }
                }
                objFrameworkElementCurrent = sender as FrameworkElement;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }//End TextBox_GotFocus

        // Event Name : TextBox_PreviewLostKeyboardFocus
        // Function : Executes When the textboxes PrevewLostKeyboardFocus
        private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Handling this preview event cancels the move of focus, which keeps an invalid or
            // duplicate value in its box. Many handlers rely on this when they check the result of
            // a Focus() call.
            try
            {
                this.Cursor = System.Windows.Input.Cursors.Wait;
                objValidationManager = new GSValidationManager.ValidationManager();
                if (!objValidationManager.Validator(e.OldFocus as UserControls.GsTextBox))
                {
                    (e.OldFocus as UserControls.GsTextBox).SelectAll();
                    e.Handled = true;
                }

                if (!e.Handled)
                {
                    // The duplicate check is skipped when focus is moving to Delete while the
                    // selected row is new and unsaved, so such a row can be thrown away even if
                    // its value clashes.
                    if (!(e.NewFocus is Button && (e.NewFocus as Button) == btnDelete && objDataGridCurrent.SelectedItem is DataRowView && (objDataGridCurrent.SelectedItem as DataRowView).Row.RowState == DataRowState.Added))
                    {
                        e.Handled = ValidateValues(sender as UserControls.GsTextBox);
                    }
                }
                // Once a non-empty groupId is entered for a group that is new (indicator "I") or
                // still a placeholder ("DEFAULT"), the reference grid is kept attached to that id.
                if (!e.Handled && (sender as UserControls.GsTextBox).Tag != null && (sender as UserControls.GsTextBox).Tag.ToString() == "groupId" && (sender as UserControls.GsTextBox).Text.ToString().Length > 0)
                {
                    if ((datagridGroup.SelectedItem as DataRowView).Row["DML_INDICATOR"].ToString() == "I" || (datagridGroup.SelectedItem as DataRowView).Row["DML_INDICATOR"].ToString() == "DEFAULT" )
                    {
                        if (objDataTableReference != null)
                        {
                            // A new group with no references gets a blank reference row whose
                            // groupid is the typed value. No row is added in search mode.
                            if (datagridReference.Items.Count == 0)
                            {
                                if (!boolSearch)
                                {
                                    objDataTableReference.Columns["groupid"].DefaultValue = (sender as UserControls.GsTextBox).Text.ToString();
                                    objCommonFunctions.InsertNew(objDataTableReference, datagridReference);
                                }
                            }
                            else if (datagridReference.Items.Count > 0 && datagridReference.Items[0] is DataRowView && (datagridReference.Items[0] as DataRowView).Row["groupid"].ToString() != (sender as UserControls.GsTextBox).Text.ToString())
                            {
                                // If references were already added under an earlier value of the
                                // id, every reference row on the page is moved to the new value.
                                // For example, rows under "G1" become "G2" when the box now reads
                                // "G2".
                                for (int intIterator = 0; intIterator < datagridReference.Items.Count; intIterator++)
                                {
                                    (datagridReference.Items[intIterator] as DataRowView).Row["groupid"] = (sender as UserControls.GsTextBox).Text.ToString();
                                }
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
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }//End TextBox_PreviewLostKeyboardFocus

        // Event Name : TxtPageNo_KeyDown
        // Function : Executes When the any key is pressed on the textbox(page no:)
        private void TxtPageNo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Input.Cursors.Wait;
                // Only Enter acts. txtPageNo drives the group pager, and any other sender reads
                // txtPageNo1 for the reference pager. The box shows "current/total" from
                // PageSettings, so that text must be replaced by a bare number, or TryParse fails
                // with "Invalid Integer format".
                if (e.Key == Key.Return)
                {
                    int intPageNo;
                    if (sender == txtPageNo)
                    {
                        if (int.TryParse(txtPageNo.Text.Trim(), out intPageNo))
                        {
                            // Accepts pages 1 to total/page+1. With 45 groups at 20 per page,
                            // pages 1 to 3 are accepted, and page 2 gives rows (2-1)*20+1 = 21 to
                            // 40.
                            if (intPageNo >= 1 && intPageNo <= (intTotalRecord / (intMaxRow) + 1))
                            {
                                intRecordFrom = ((intPageNo - 1) * intMaxRow) + 1;
                                intRecordTo = intRecordFrom + (intMaxRow - 1);
                                LoadGroupList();
                                stringReferenceExpression = "";
                                intReferenceRecordFrom = 1;
                                intReferenceRecordTo = intMaxRow;
                                LoadReferenceList();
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
                    else
                    {
                        if (int.TryParse(txtPageNo1.Text.Trim(), out intPageNo))
                        {
                            // Same page check for the reference pager, using the reference total.
                            if (intPageNo >= 1 && intPageNo <= (intReferenceTotalRecord / (intMaxRow) + 1))
                            {
                                intReferenceRecordFrom = ((intPageNo - 1) * intMaxRow) + 1;
                                intReferenceRecordTo = intReferenceRecordFrom + (intMaxRow - 1);
                                LoadReferenceList();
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
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }//End TxtPageNo_KeyDown
        #endregion TextBox Event

        #region CheckBox Events

        // Event Name : CheckBoxHeader_Click
        // Function : select(true) or deselect(false) the all existing recrods
        private void CheckBoxHeader_Click(object sender, RoutedEventArgs e)
        {
            // Sets the delmark-style column under the clicked header to "Y" or "N" on every row of
            // the current page. It needs a selected row in the current grid, because the table is
            // found through that row.
            DataGridColumnHeader objDataGridColumnHeader;
            CheckBox objCheckBox;
            DataTable dt;
            string stringColumn;
            try
            {
                this.Cursor = System.Windows.Input.Cursors.Wait;

                if (objDataGridCurrent != null)
                {
                    // Commits any open cell edit first, so the value being typed is not lost when
                    // every row is rewritten.
                    DataGrid_CellEditEnding(objDataGridCurrent, null);
                }
                objCheckBox = sender as CheckBox;
                objDataGridColumnHeader = objCommonFunctions.FindVisualParent<DataGridColumnHeader>(sender as UIElement);
                if (objDataGridColumnHeader != null)
                {
                    stringColumn = objDataGridColumnHeader.Column.SortMemberPath;
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        dt = (objDataGridCurrent.SelectedItem as DataRowView).Row.Table;
                        foreach (DataRow dr in dt.Rows)
                        {
                            // The update flag is raised for each row, so the RowChanged event from
                            // each write reaches SetDMLIndicator as a user edit and the row is
                            // queued for saving.
                            UserControls.GsControlUpdated.boolUpdate = true;
                            // An indeterminate (null) check state counts as unchecked and writes
                            // "N".
                            if (objCheckBox.IsChecked.GetValueOrDefault() && objCheckBox.IsChecked.HasValue)
                            {
                                dr[stringColumn] = "Y";
                            }
                            else
                            {
                                dr[stringColumn] = "N";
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
                objCheckBox = null;
                dt = null;
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }//End CheckBoxHeader_Click

        /// <summary>
        /// Captures the group header check box the first time it loads. It starts ticked only when
        /// the page has rows and every row's delmark is "Y"; an empty page leaves it unticked.
        /// </summary>
        private void HeaderCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (objCheckBoxUserHeader == null)
                {
                    objCheckBoxUserHeader = sender as CheckBox;
                    if (objDataTableGroup != null && objDataTableGroup.Rows.Count > 0 && objDataTableGroup.Rows.Count == objDataTableGroup.Select("delmark = 'Y'").Length)
                    {
                        objCheckBoxUserHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxUserHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }//End HeaderCheckBox_Loaded

        /// <summary>
        /// Same capture and initial tick for the reference grid's header check box.
        /// </summary>
        private void HeaderCheckBox1_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (objCheckBoxReferenceHeader == null)
                {
                    objCheckBoxReferenceHeader = sender as CheckBox;
                    if (objDataTableReference != null && objDataTableReference.Rows.Count > 0 && objDataTableReference.Rows.Count == objDataTableReference.Select("delmark = 'Y'").Length)
                    {
                        objCheckBoxReferenceHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxReferenceHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }//End HeaderCheckBox1_Loaded
        // Event Name : CheckBox_Click
        // Function : To evaluate the selecting all existing records.
        // if all the records are selected then enable HeaderCheckBox
        // if not existing records are selected then disable HeaderCheckBox
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            int intCheckCount;

            try
            {
                this.Cursor = System.Windows.Input.Cursors.Wait;
                // Moving focus to Save and back to the check box makes the grid commit the click,
                // so the table reflects it before the count below.
                btnSave.Focus();
                (sender as CheckBox).Focus();
                if (objDataGridCurrent == datagridGroup)
                {
                    // Counts delmark "Y" rows in the whole page table. The header is ticked only
                    // when that count equals the page's row count. Unticking any row always
                    // unticks the header.
                    intCheckCount = (datagridGroup.SelectedItem as DataRowView).Row.Table.Select("delmark = 'Y'").Length;
                    if ((sender as CheckBox).IsChecked.GetValueOrDefault() && (sender as CheckBox).IsChecked.HasValue)
                    {
                        if (objCheckBoxUserHeader != null && intCheckCount == (datagridGroup.SelectedItem as DataRowView).Row.Table.Rows.Count)
                        {
                            objCheckBoxUserHeader.IsChecked = true;
                        }
                    }
                    else if (objCheckBoxUserHeader != null)
                    {
                        objCheckBoxUserHeader.IsChecked = false;
                    }
                }
                else
                {
                    intCheckCount = (datagridReference.SelectedItem as DataRowView).Row.Table.Select("delmark = 'Y'").Length;
                    if ((sender as CheckBox).IsChecked.GetValueOrDefault() && (sender as CheckBox).IsChecked.HasValue)
                    {
                        if (objCheckBoxReferenceHeader != null && intCheckCount == (datagridReference.SelectedItem as DataRowView).Row.Table.Rows.Count)
                        {
                            objCheckBoxReferenceHeader.IsChecked = true;
                        }
                    }
                    else if (objCheckBoxReferenceHeader != null)
                    {
                        objCheckBoxReferenceHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }//End CheckBox_Click

        #endregion CheckBox Events

        /// <summary>
        /// Clicking the reference tab itself, not its content, makes the reference grid the toolbar
        /// target.
        /// </summary>
        private void TabitemReference_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.Source is TabItem)
                {
                    objDataGridCurrent = datagridReference;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        #endregion Events
        #region Methods
        // Method Name : LoadGroupList
        // Arguments :
        // Description : Used to load group in windows
        private void LoadGroupList()
        {
            // Reloads the group page. It remembers the selected groupId and passes it to LoadDatas
            // together with the key column "groupId". The update flag is always reset in finally,
            // so rows changed during binding are not taken as user edits.
            string stringGroupIdCurrent = "";
            try
            {
                objListReferenceGroup = new  Evtaren.G8Proxy.Server.ListReferenceGroup(objCommonFunctions.StringInfo(Tag.ToString()));
                if (objDataTableGroup != null)
                {
                    // The handler is detached from the outgoing table, so nothing on it can run
                    // SetDMLIndicator once it is replaced.
                    objDataTableGroup.RowChanged -= Datatable_RowChanged;
                    if (datagridGroup.SelectedItem is DataRowView)
                    {
                        stringGroupIdCurrent = (datagridGroup.SelectedItem as DataRowView).Row["groupId"].ToString();
                    }
                    objDataTableGroup = null;
                }
                // The sort argument is column plus order, for example "groupId ASC".
                // intTotalRecord comes back as an out value and drives PageSettings.
                objDataTableGroup = objListReferenceGroup.Search(stringExpression, stringShortingColumn + stringShortingOrder, intRecordFrom, intRecordTo, out intTotalRecord, out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    objCommonFunctions.LoadDatas(datagridGroup, objDataTableGroup, objCheckBoxUserHeader, "groupId", stringGroupIdCurrent);
                    // The handler is attached only after LoadDatas has bound the rows, so filling
                    // the grid does not mark rows as edited.
                    objDataTableGroup.RowChanged += Datatable_RowChanged;
                    objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                    PageSettings();
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                    // On failure the grid is emptied instead of keeping a page that no longer
                    // matches the paging fields.
                    datagridGroup.ItemsSource = CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                UserControls.GsControlUpdated.boolUpdate = false;
            }
        }//End LoadGroupList

        // Method Name : LoadReferenceList
        // Arguments :
        // Description : Used to load Reference in windows
        private void LoadReferenceList()
        {
            // Reloads the references of the selected group. Nothing happens unless a group row
            // with a non-empty groupId is selected; in that case the reference grid keeps what it
            // showed before.
            string stringReferenceIdCurrent = "";
            try
            {
                if (datagridGroup.SelectedItem is DataRowView)
                {
                    if ((datagridGroup.SelectedItem as DataRowView).Row["groupId"].ToString().Length > 0)
                    {

                        objReference = new Evtaren.G8Proxy.Server.Reference((objCommonFunctions.StringInfo(Tag.ToString())));
                        if (objDataTableReference != null)
                        {
                            objDataTableReference.RowChanged -= Datatable_RowChanged;
                            if (datagridReference.SelectedItem is DataRowView)
                            {
                                stringReferenceIdCurrent = (datagridReference.SelectedItem as DataRowView).Row["refId"].ToString();
                            }
                            objDataTableReference = null;
                        }

                        if (datagridGroup.SelectedItem is DataRowView)
                        {
                            // The group clause always comes first, and any search filter is added
                            // with AND inside parentheses. For groupId G1 and filter "refId Like
                            // 'A%' ", the result is groupid = 'G1' AND (refId Like 'A%' ). Quotes
                            // in the id are doubled.
                            if (stringReferenceExpression.Length == 0)
                            {
                                stringReferenceExpression = "groupid = '" + (datagridGroup.SelectedItem as DataRowView).Row["groupId"].ToString().Replace("'", "''") + "'";
                            }
                            else
                            {
                                stringReferenceExpression = "groupid = '" + (datagridGroup.SelectedItem as DataRowView).Row["groupId"].ToString().Replace("'", "''") + "' AND (" + stringReferenceExpression + ")";
                            }
                        }
                        objDataTableReference = objReference.Search(stringReferenceExpression, stringReferenceShortingColumn + stringReferenceShortingOrder, intReferenceRecordFrom, intReferenceRecordTo, out intReferenceTotalRecord, out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            objCommonFunctions.LoadDatas(datagridReference, objDataTableReference, objCheckBoxReferenceHeader, "refId", stringReferenceIdCurrent);
                            objDataTableReference.RowChanged += Datatable_RowChanged;
                            objCommonFunctions.DataGridControlRetriveFocus(datagridReference, objFrameworkElementCurrent);
                            ReferencePageSettings();
                            // An empty page gets one placeholder row, so the user can type a first
                            // reference straight away. The placeholder is not counted as an edit.
                            if (objDataTableReference.Rows.Count == 0)
                            {
                                objDataTableReference.RowChanged -= Datatable_RowChanged;
                                // boolSave, boolSearch and the target grid are saved and restored
                                // around BtnNew_Click. boolSearch is forced off so the insert
                                // runs, and boolSave is restored so the new row does not count as
                                // pending.
                                bool SavePrev = boolSave;
                                objDataGridCurrent = datagridReference;
                                bool boolsearch1 = boolSearch;
                                boolSearch = false;
                                BtnNew_Click(null, null);
                                boolSearch = boolsearch1;
                                // Rows[0] assumes BtnNew_Click added a row, which needs btnNew to
                                // take focus. The "DEFAULT" marker lets SetDMLIndicator promote
                                // the row to "I" only after a real user edit.
                                objDataTableReference.Rows[0]["DML_INDICATOR"] = "DEFAULT";
                                objDataTableReference.Rows[0]["DML_Flag"] = true;
                                boolSave = SavePrev;
                                objDataTableReference.RowChanged += Datatable_RowChanged;
                                objDataGridCurrent = datagridGroup;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                            datagridReference.ItemsSource = CollectionViewSource.GetDefaultView(null);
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
                UserControls.GsControlUpdated.boolUpdate = false;
            }
        }//End LoadReferenceList

        // Method Name : DeleteGroup
        // Arguments :
        // Description : Used to delete  UserGroup Records
        private void DeleteGroup()
        {
            try
            {
                // The selected group row must be a DataRowView, otherwise the cast throws and the
                // exception is shown.
                objDataRow = ((DataRowView)datagridGroup.SelectedItem).Row;

                // A row that exists only on screen is removed outright, but only while the
                // reference grid is empty. Otherwise a message naming the group ID is shown
                // instead.
                if (objDataRow.RowState == DataRowState.Added)
                { 
                    if (datagridReference.Items.Count == 0)
                    {
                        objDataTableGroup.Rows.Remove(objDataRow);
                        // Clears boolSave when no group row is left marked 'I' or 'U'; pending
                        // reference rows are not counted in this check.
                        if (objDataTableGroup.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                        {
                            boolSave = false;
                        }
                    }
                    else
                    {
                        objCommonFunctions.ShowWindowMessage("Group ID", (objDataRow["groupId"].ToString()), MessageWindowTypes.child);
                    }
                }
                else
                {
                    // A saved group is only marked: delmark "Y" plus a 'U' indicator. The next
                    // save sends it, and it stays visible until then.
                    objDataRow["delmark"] = "Y";
                    UserControls.GsControlUpdated.boolUpdate = true;
                    SetDMLIndicator(objDataRow);
                    boolSave = true;
                }
                 }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }//End DeleteGroup

        // Method Name : DeleteReference
        // Arguments :
        // Description : Used to delete  UserReference Records
        private void DeleteReference()
        {
            try
            {
               
                objDataRow = ((DataRowView)datagridReference.SelectedItem).Row;

                if (objDataRow.RowState == DataRowState.Added)
                {
                    // An unsaved reference row is removed at once. boolSave is cleared only when
                    // neither table still has 'I' or 'U' rows.
                    objDataTableReference.Rows.Remove(objDataRow);
                    if (objDataTableReference.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0 && objDataTableGroup.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    // A saved reference is marked for deletion and queued for the next save, in
                    // the same way as DeleteGroup.
                    objDataRow["delmark"] = "Y";
                    UserControls.GsControlUpdated.boolUpdate = true;
                    SetDMLIndicator(objDataRow);
                    boolSave = true;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }//End DeleteReference
        // Method Name : ValidatePreviewKeyDown
        // Arguments : KeyEventArgs
        // Description : Used to validate the previous textbox value on Preview Key Down
        private void ValidatePreviewKeyDown(KeyEventArgs e)
        {
            // Runs the same field checks as the mouse-down handler before an arrow-key move: first
            // the validator, then the duplicate check. Setting e.Handled tells
            // DataGrid_PreviewKeyDown to skip its move.
            UserControls.GsTextBox objGsTextBox = null;

            try
            {
                if (objFrameworkElementCurrent != null)
                {
                    if (objFrameworkElementCurrent is UserControls.GsTextBox)
                    {
                        objGsTextBox = objFrameworkElementCurrent as UserControls.GsTextBox;
                    }

                    objValidationManager = new GSValidationManager.ValidationManager();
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
        }//End ValidatePreviewKeyDown
        // Method Name : ValidateValues
        // Arguments : UserControls.GsTextBox
        // Return Type : boolean
        // Description :
        // Used to validate duplication of values before saving
        private bool ValidateValues(UserControls.GsTextBox objGsTextBox)
        {
            // Returns true to block the caller's move: when a duplicate is found, or when an
            // exception occurs. A server error only shows a message and returns false. Checks run
            // only outside search mode, for a non-empty box with GsDBConnection set, on a row
            // whose indicator is "I".
            bool boolReturn = false;

            try
            {
                if (!boolSearch && objGsTextBox.Text.Trim().Length > 0 && objGsTextBox.GsDBConnection && objDataGridCurrent.SelectedItem is DataRowView)
                {
                    string stringDescription;
                    // Duplication Validation
                    // reference cannot be duplicated for the same group id

                    if (!boolReturn && objGsTextBox.Tag != null && objGsTextBox.Tag.ToString() == "groupId" && (objDataGridCurrent.SelectedItem as DataRowView).Row["DML_Indicator"].ToString() == "I")
                    {
                        // A non-null description from the server means the group id already exists
                        // there. CommonFunctions.GetDescription adds a check against the current
                        // row's local data, and either hit counts as a duplicate.
                        stringDescription = objListReferenceGroup.GetDescription(objGsTextBox.Text.Trim(), "", out stringStatus, out  stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (objCommonFunctions.GetDescription((objDataGridCurrent.SelectedItem as DataRowView).Row, new string[] { "groupId" }, new string[] { objGsTextBox.Text.Trim() }) || stringDescription != null)
                            {
                                objCommonFunctions.ShowInformationMessage("Duplicate " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                boolReturn = true;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                    else if (!boolReturn && objGsTextBox.Tag != null && objGsTextBox.Tag.ToString() == "refId" && (objDataGridCurrent.SelectedItem as DataRowView).Row["DML_Indicator"].ToString() == "I" && datagridGroup.SelectedItem is DataRowView)
                    {
                        // Reference ids are checked within the selected group only, so the same
                        // refId under two different groups passes.
                        stringDescription = objReference.GetDescription((datagridGroup.SelectedItem as DataRowView).Row["groupId"].ToString(), objGsTextBox.Text.Trim(), "", out stringStatus, out  stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (objCommonFunctions.GetDescription((objDataGridCurrent.SelectedItem as DataRowView).Row, new string[] { "refId" }, new string[] { objGsTextBox.Text.Trim() }) || stringDescription != null)
                            {
                                objCommonFunctions.ShowInformationMessage("Duplicate " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                boolReturn = true;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                }
                return boolReturn;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                return true;
            }
        }//End ValidateValues
        // Method Name : SaveConfirmation
        // Return Type : boolean
        // Description : Used to ask confirmation for save while traversing to other records groups etc.
        private bool SaveConfirmation()
        {
            // Returns true when the caller must stop what it was doing. Yes saves, and stops only
            // if boolSave is still set afterwards, meaning the save did not complete. No rolls
            // back both tables and lets the action continue. Cancel puts focus back in the grid
            // and stops. An exception also stops.
            try
            {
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
                    // RejectChanges drops added rows and restores column values, including
                    // DML_INDICATOR, to what was last loaded or saved.
                    objDataTableGroup.RejectChanges();
                    objDataTableReference.RejectChanges();
                    boolSave = false;
                    return false;
                }
                else if (objMessageBoxResult == MessageBoxResult.Cancel)
                {
                    objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                    return true;
                }

                // Any other dialog result lets the caller continue without saving.
                return false;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                return true;
            }
        }//End SaveConfirmation

        // Method Name : Datatable_RowChanged
        // Description : Used to control the changes by the user that leads to DMLIndicator etc.
        private void Datatable_RowChanged(object sender, DataRowChangeEventArgs e)
            {
                try
                {
                    // Every change to a row of a table this handler is attached to passes through
                    // SetDMLIndicator.
                    SetDMLIndicator(e.Row);
                }
                catch (Exception ex)
                {
                    objCommonFunctions.ShowException(ex);
                }
            }//End Datatable_RowChanged

        // Method Name : SetDMLIndicator
        // Arguments : DataRow
        // Description : Used to fill DMLIndicator,auditrial info depend upon the changes happened
        private void SetDMLIndicator(DataRow objDataRowCurrent)
            {
                // Sets a row's DML_INDICATOR and DML_Flag from its RowState and the shared update
                // flag, and raises boolSave for real edits. The handler is detached while this
                // method writes to the row, so its own writes do not run it again.
                try
                {
                    objDataRowCurrent.Table.RowChanged -= Datatable_RowChanged;
                    if (objDataRowCurrent.RowState == DataRowState.Added)
                    {
                        // A "DEFAULT" placeholder becomes "I" only when a user edit is signalled.
                        // Any other added row, for example one made by InsertNew, counts as
                        // pending at once.
                        if (objDataRowCurrent["DML_Indicator"].ToString() == "DEFAULT" && UserControls.GsControlUpdated.boolUpdate)
                        {
                            objDataRowCurrent["DML_Indicator"] = "I";
                            boolSave = true;
                        }
                        else if (objDataRowCurrent["DML_Indicator"].ToString() != "DEFAULT")
                        {
                            boolSave = true;
                        }
                        objDataRowCurrent["DML_Flag"] = true;
                    }
                    else if (objDataRowCurrent.RowState == DataRowState.Modified && objDataRowCurrent["DML_Indicator"].ToString() != "U")
                    {
                        if (UserControls.GsControlUpdated.boolUpdate)
                        {
                            boolSave = true;
                            // A row still marked "DEFAULT" here becomes an insert rather than an
                            // update. All other modified rows become 'U', and their audit fields
                            // are filled as an update (false).
                            if (objDataRowCurrent["DML_Indicator"].ToString() == "DEFAULT")
                            {
                                objDataRowCurrent["DML_Indicator"] = "I";
                            }
                            else
                            {
                                objDataRowCurrent["DML_Indicator"] = "U";
                            }
                            objCommonFunctions.FillAuditrialInfo(false, objDataRowCurrent);
                        }
                        // DML_Flag ends up false on every modified row that reaches this branch,
                        // whether or not the update flag was set.
                        objDataRowCurrent["DML_Flag"] = false;
                    }
                    objDataRowCurrent.Table.RowChanged += Datatable_RowChanged;
                }
                catch (Exception ex)
                {
                    objCommonFunctions.ShowException(ex);
                }
            }//End SetDMLIndicator
        // Method Name : Pagesetting
        // Arguments :
        // Description : Used to set navigation button visibility and to load the datagrid
        private void PageSettings()
        {
            try
            {
                // Page count rounds up: 45 records at 20 per page give 2 + 1 = 3 pages. Totals up
                // to one page, zero included, count as 1.
                int intTotPages;
                if (intTotalRecord <= intMaxRow)
                {
                    intTotPages = 1;
                }
                else
                {
                    intTotPages = (intTotalRecord / intMaxRow) + ((intTotalRecord % intMaxRow) == 0 ? 0 : 1);
                }
                int intCurrentPage;
                // The current page comes from the first row of the range. intRecordFrom 41 at 20
                // per page gives 41/20 = 2, plus 1 for the remainder, which is page 3, shown as
                // "3/3".
                if (intRecordFrom <= intMaxRow)
                {
                    intCurrentPage = 1;
                }
                else
                {
                    intCurrentPage = intRecordFrom / intMaxRow + ((intRecordFrom % intMaxRow) == 0 ? 0 : 1);
                }
                txtPageNo.Text = intCurrentPage.ToString() + '/' + intTotPages.ToString();
                btnFirst.IsEnabled = false;
                btnPrevious.IsEnabled = false;
                // With a single page all four buttons are off. Otherwise Next and Last are off on
                // the last page, and First and Previous are off on page 1.
                if (intTotPages == 1)
                {
                    btnNext.IsEnabled = false;
                    btnLast.IsEnabled = false;
                    btnFirst.IsEnabled = false;
                    btnPrevious.IsEnabled = false;
                }
                else
                {
                    if (intCurrentPage == intTotPages)
                    {
                        btnNext.IsEnabled = false;
                        btnLast.IsEnabled = false;
                    }
                    else
                    {
                        btnNext.IsEnabled = true;
                        btnLast.IsEnabled = true;
                    }
                    if (intCurrentPage == 1)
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
        }//End Pagesetting
        // Method Name : ReferencePagesetting
        // Arguments :
        // Description : Used to set navigation button visibility and to load the datagrid
        private void ReferencePageSettings()
        {
            try
            {
                // Same page arithmetic for the reference pager. It writes txtPageNo1 and enables
                // the buttons with the "1" suffix, with the same rules as PageSettings.
                int intTotPages;
                if (intReferenceTotalRecord <= intMaxRow)
                {
                    intTotPages = 1;
                }
                else
                {
                    intTotPages = (intReferenceTotalRecord / intMaxRow) + ((intReferenceTotalRecord % intMaxRow) == 0 ? 0 : 1);
                }
                int intCurrentPage;
                if (intReferenceRecordFrom <= intMaxRow)
                {
                    intCurrentPage = 1;
                }
                else
                {
                    intCurrentPage = intReferenceRecordFrom / intMaxRow + ((intReferenceRecordFrom % intMaxRow) == 0 ? 0 : 1);
                }
                txtPageNo1.Text = intCurrentPage.ToString() + '/' + intTotPages.ToString();
                btnFirst1.IsEnabled = false;
                btnPrevious1.IsEnabled = false;
                if (intTotPages == 1)
                {
                    btnNext1.IsEnabled = false;
                    btnLast1.IsEnabled = false;
                    btnFirst1.IsEnabled = false;
                    btnPrevious1.IsEnabled = false;
                }
                else
                {
                    if (intCurrentPage == intTotPages)
                    {
                        btnNext1.IsEnabled = false;
                        btnLast1.IsEnabled = false;
                    }
                    else
                    {
                        btnNext1.IsEnabled = true;
                        btnLast1.IsEnabled = true;
                    }
                    if (intCurrentPage == 1)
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
            }
        }//End ReferencePagesetting


        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            
        }

        #endregion Methods
        
    }
}
