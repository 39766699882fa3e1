/*
 * Handles navigation, focus, sorting, cell-edit and keyboard events for the data grids of the
 * Users window. Whichever grid last took focus is held in objDataGridCurrent, and the
 * first/previous/last buttons, arrow keys and edit handlers act on that grid together with
 * objFrameworkElementCurrent, the editing element in focus. Sorting is not done in memory: a
 * header click records a column and a direction for that grid, may reset its row range, and
 * reloads the list through its Load method. Before the user row changes, a password typed into
 * passwordUsers is encrypted into the row being left and that row is marked for saving. After the
 * move, the new row's password, tab visibility and attachment marker are shown, and the child tab
 * in view is reloaded for that user.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using Evtaren.ExceptionManager;

using GSEncyptionManager;
using GSEncryptionManager;
using Evtaren.UserControls;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for Users.xaml
    /// </summary>
    public partial class Users : Window
    {
        #region "First Record Last Record Previous Record & Save Button Click For Both UserGroup & Users"
        /// <summary>
        /// Moves the current grid up one row. Focus is first moved to btnHome, away from the grid's
        /// editor, and if Focus returns false nothing else happens; the wait cursor is set only
        /// inside that branch, but finally always restores the arrow.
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
                        // A SelectedIndex of -1 (no selection) leaves the grid alone, and 0 only
                        // shows a message; for example, index 3 becomes 2 and that row is scrolled
                        // into view.
                        if (objDataGridCurrent.SelectedIndex != -1 && objDataGridCurrent.SelectedIndex != 0)
                        {
                            objDataGridCurrent.SelectedIndex = objDataGridCurrent.SelectedIndex - 1;
                            objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem);
                            // Focus goes back through objCommonFunctions, which is given both the
                            // grid and the element that was being edited.
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                        }
                        else if (objDataGridCurrent.SelectedIndex == 0)
                        {
                            objCommonFunctions.ShowInformationMessage("You are in first record.");
                        }
                    }
                }
            }
            catch (Exception error)
            { objCommonFunctions.ShowException(error); error = null; }
            finally { this.Cursor = Cursors.Arrow; }
        }
        /// <summary>
        /// Jumps to the first row after the same btnHome focus step as the previous-record handler.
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
                        // Unlike the previous-record handler, a grid with no selection (-1) also
                        // passes this test and jumps to row 0.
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
            catch (Exception error)
            { objCommonFunctions.ShowException(error); error = null; }
            finally { this.Cursor = Cursors.Arrow; }
        }
        /// <summary>
        /// Jumps to the last row after the same btnHome focus step as the other navigation
        /// handlers.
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
                        // The last index is Items.Count - 1; with 10 rows the selection becomes 9,
                        // and a grid that is already on 9 shows the message instead.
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
            catch (Exception error)
            { objCommonFunctions.ShowException(error); error = null; }
            finally { this.Cursor = Cursors.Arrow; }
        }
        #endregion

        #region "User Groups Event region"
        /// <summary>
        /// Resets objDataGridCurrent to datagridUser whatever the source of the focus, so later
        /// navigation acts on the users grid until another grid takes focus.
        /// </summary>
        private void Grid_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;

                objDataGridCurrent = datagridUser;

            }
            catch (Exception error)
            { objCommonFunctions.ShowException(error); error = null; }
            finally { this.Cursor = Cursors.Arrow; }
        }

        /// <summary>
        /// With boolMouseDoubleTemp set, focus is redirected to the field named by the current
        /// GsTextBox's Tag, and the flag is cleared so this happens only once. This path assumes
        /// objFrameworkElementCurrent is a GsTextBox with a Tag; otherwise the exception is caught
        /// and shown.
        /// </summary>
        private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (boolMouseDoubleTemp)
                {
                    boolMouseDoubleTemp = false;
                    objCommonFunctions.DataGridControlFocus(objDataGridCurrent, (objFrameworkElementCurrent as GsTextBox).Tag.ToString());

                    // Marking the event handled stops it from going on to the code in the else
                    // branch or any further handlers.
                    e.Handled = true;
                }
                else
                {
                    // The sender becomes the current grid, so the navigation buttons and key
                    // handlers work on whichever grid was last focused.
                    objDataGridCurrent = (sender as DataGrid);
                    // Editing starts only when focus landed on a cell itself, not on other parts
                    // of the grid.
                    if (e.OriginalSource is DataGridCell)
                    {
                        (sender as DataGrid).BeginEdit();
                    }
                    // Selecting all the text lets the next keystroke replace the whole value.
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        (objFrameworkElementCurrent as GsTextBox).SelectAll();
                    }
                }
            }
            catch (Exception error)
            { objCommonFunctions.ShowException(error); error = null; }
            finally { this.Cursor = Cursors.Arrow; }
        }

        /// <summary>
        /// Commits the selected row's edits and, when its values changed, tags it through
        /// SetDMLIndicator so the save logic can find it.
        /// </summary>
        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            DataRow objDataRow = null;
            try
            {
                // Only rows bound from a DataTable (DataRowView) are handled; other item types are
                // ignored.
                if ((sender as DataGrid).SelectedItem != null && (sender as DataGrid).SelectedItem is DataRowView)
                {
                    // The update flag is read before EndEdit, so the decision below uses its value
                    // from before the row is committed.
                    bool boolTemp = GsControlUpdated.boolUpdate;
                    objDataRow = ((DataRowView)(sender as DataGrid).SelectedItem).Row;
                    objDataRow.EndEdit();

                    // A row whose RowState is still Unchanged gets no indicator, and neither does
                    // a changed row when the flag was false.
                    if (objDataRow.RowState != DataRowState.Unchanged)
                    {
                        if (boolTemp)
                        {
                            GsControlUpdated.boolUpdate = true;
                            SetDMLIndicator(objDataRow);
                            // Refreshing the layout lets the grid show the new indicator at once.
                            objDataGridCurrent.UpdateLayout();
                        }
                    }
                }
            }
            catch (Exception error)
            { objCommonFunctions.ShowException(error); error = null; }
            finally { objDataRow = null; }
        }

        /// <summary>
        /// Replaces the built-in column sort with a reload from the data source, keeping a separate
        /// sort column and direction for each of the six grids.
        /// </summary>
        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // With unsaved changes (boolSave) and btnSave able to take focus,
                // SaveConfirmation's result becomes Handled; a true result skips the whole re-sort
                // below.
                if (btnSave.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // Clears any in-memory sort on the current grid and marks the event handled so
                    // WPF does not sort the loaded rows itself; the order comes from the reload.
                    objDataGridCurrent.Items.SortDescriptions.Clear();
                    e.Handled = true;

                    if (sender == datagridUser)
                    {
                        // Clicking the column already sorted flips the direction: " ASC" becomes "
                        // DESC", and any other value becomes " ASC". The row range is kept, so the
                        // same page is reloaded in the new order.
                        if (e.Column.SortMemberPath == stringShortingColumn)
                        {
                            // The direction strings carry a leading space, and both the
                            // comparisons and the assignments use that exact form.
                            if (stringShortingOrder == " ASC") { stringShortingOrder = " DESC"; }
                            else { stringShortingOrder = " ASC"; }

                            LoadUsersList();
                        }
                        else
                        {
                            // A new column always starts ascending and goes back to the first
                            // page: rows 1 to intMaxRow, e.g. 1 to 50 when intMaxRow is 50.
                            stringShortingColumn = e.Column.SortMemberPath.ToString();
                            stringShortingOrder = " ASC";
                            intRecordFrom = 1;
                            intRecordTo = intMaxRow;
                            LoadUsersList();
                        }
                    }
                    else if (sender == datagridUserGroup)
                    {
                        // The user group grid follows the same toggle-or-reset rule using its UG
                        // fields, then reloads through LoadUserGroupList.
                        if (e.Column.SortMemberPath == stringUGShortingColumn)
                        {
                            if (stringUGShortingOrder == " ASC") { stringUGShortingOrder = " DESC"; }
                            else { stringUGShortingOrder = " ASC"; }

                            LoadUserGroupList();
                        }
                        else
                        {
                            stringUGShortingColumn = e.Column.SortMemberPath.ToString();
                            stringUGShortingOrder = " ASC";
                            intUGRecordFrom = 1;
                            intUGRecordTo = intMaxRow;
                            LoadUserGroupList();
                        }
                    }
                    else if (sender == datagridAAP)
                    {
                        // The application access grid uses the APP fields and LoadAPPList in the
                        // same way.
                        if (e.Column.SortMemberPath == stringAPPShortingColumn)
                        {
                            if (stringAPPShortingOrder == " ASC") { stringAPPShortingOrder = " DESC"; }
                            else { stringAPPShortingOrder = " ASC"; }

                            LoadAPPList();
                        }
                        else
                        {
                            stringAPPShortingColumn = e.Column.SortMemberPath.ToString();
                            stringAPPShortingOrder = " ASC";
                            intAPPRecordFrom = 1;
                            intAPPRecordTo = intMaxRow;
                            LoadAPPList();
                        }
                    }
                    else if (sender == datagridBUAP)
                    {
                        // The business unit grid uses the BU fields and LoadBUList.
                        if (e.Column.SortMemberPath == stringBUShortingColumn)
                        {
                            if (stringBUShortingOrder == " ASC") { stringBUShortingOrder = " DESC"; }
                            else { stringBUShortingOrder = " ASC"; }

                            LoadBUList();
                        }
                        else
                        {
                            stringBUShortingColumn = e.Column.SortMemberPath.ToString();
                            stringBUShortingOrder = " ASC";
                            intBURecordFrom = 1;
                            intBURecordTo = intMaxRow;
                            LoadBUList();
                        }
                    }
                    else if (sender == datagridCustomer)
                    {
                        // The customer grid uses the Cus fields and LoadCustomersList.
                        if (e.Column.SortMemberPath == stringCusShortingColumn)
                        {
                            if (stringCusShortingOrder == " ASC") { stringCusShortingOrder = " DESC"; }
                            else { stringCusShortingOrder = " ASC"; }

                            LoadCustomersList();
                        }
                        else
                        {
                            stringCusShortingColumn = e.Column.SortMemberPath.ToString();
                            stringCusShortingOrder = " ASC";
                            intCusRecordFrom = 1;
                            intCusRecordTo = intMaxRow;
                            LoadCustomersList();
                        }
                    }
                    else if (sender == datagridWarehouse)
                    {
                        // The warehouse grid uses the War fields and LoadWarehouseList.
                        if (e.Column.SortMemberPath == stringWarShortingColumn)
                        {
                            if (stringWarShortingOrder == " ASC") { stringWarShortingOrder = " DESC"; }
                            else { stringWarShortingOrder = " ASC"; }

                            LoadWarehouseList();
                        }
                        else
                        {
                            stringWarShortingColumn = e.Column.SortMemberPath.ToString();
                            stringWarShortingOrder = " ASC";
                            intWarRecordFrom = 1;
                            intWarRecordTo = intMaxRow;
                            LoadWarehouseList();
                        }
                    }
                }
            }
            catch (Exception error)
            { objCommonFunctions.ShowException(error); error = null; }
            finally { this.Cursor = Cursors.Arrow; }
        }

        #endregion

        #region "User Groups Focus Change and Validation region"

        /// <summary>
        /// Runs before a click reaches a grid. It can store a changed password, validate the
        /// element being edited and ask about unsaved changes, and it cancels the click by setting
        /// Handled when any of these says to stay.
        /// </summary>
        private void DataGrid_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            GsTextBox objGsTextBox = null;
            try
            {
                // Clicks inside a text box's own text area (TextBoxView) skip all of this, so
                // clicking within the field being edited is not treated as leaving it.
                if (objFrameworkElementCurrent != null && e.OriginalSource.GetType().FullName != "System.Windows.Controls.TextBoxView")
                {
                    // stringPassword holds the password as shown when the row was loaded; a
                    // different value in passwordUsers means the user typed a new one for the
                    // selected user row.
                    if (stringPassword != passwordUsers.Password && objDataGridCurrent == datagridUser && ((objDataGridCurrent.SelectedItem is DataRowView)))
                    {
                        // The stored value is the ciphertext, then "ivector", then the IV in
                        // Base64, then "endDES"; the "DES" ending is what DataGrid_KeyUp checks
                        // before decrypting. The IV is read from the same EncryptManager instance
                        // right after encrypting.
                        objEncrypt = new GSEncryptionManager.EncryptManager(GSEncyptionManager.enumEncryptionAlgorithm.DES, "CHANGEME");
                        (objDataGridCurrent.SelectedItem as DataRowView).Row["password"] = objEncrypt.Encrypt(passwordUsers.Password.ToString()) + "ivector" + Convert.ToBase64String(objEncrypt.byteIV) + "endDES";
                        // Flags the edit globally, tags the row through SetDMLIndicator and sets
                        // boolSave so later moves can ask for confirmation.
                        GsControlUpdated.boolUpdate = true;
                        SetDMLIndicator((objDataGridCurrent.SelectedItem as DataRowView).Row);
                        boolSave = true;
                    }
                    if (objFrameworkElementCurrent is GsTextBox) objGsTextBox = (objFrameworkElementCurrent as GsTextBox);
                    // If the validator rejects the element, focus goes back to it and the click is
                    // cancelled, so the selection does not move.
                    objValidationManager = new GSValidationManager.ValidationManager();
                        if (!objValidationManager.Validator(objFrameworkElementCurrent))
                        {
                            objFrameworkElementCurrent.Focus();
                            e.Handled = true;
                        }
                    

                    // ValidateValues runs only on GsTextBox editors and only if basic validation
                    // passed; a true result cancels the click.
                    if (!e.Handled && objGsTextBox != null) e.Handled = ValidateValues(objGsTextBox);
                    // The save prompt applies only to a click on the users grid while a child grid
                    // is current and boolSave is set, i.e. when the user is about to switch away
                    // from child rows that were edited.
                    if (!e.Handled && e.Source == datagridUser)
                    {
                        if (!e.Handled && boolSave)
                        {
                            if (objDataGridCurrent == datagridUserGroup || objDataGridCurrent == datagridAAP || objDataGridCurrent == datagridBUAP || objDataGridCurrent == datagridCustomer || objDataGridCurrent == datagridWarehouse)
                            {
                                // Null tables are skipped, and the prompt appears only if any of
                                // the five child tables holds a row whose DML_INDICATOR is 'U';
                                // SaveConfirmation's result decides whether the click is
                                // cancelled.
                                if (((objDataTableGroup != null && objDataTableGroup.Select(("DML_INDICATOR = 'U'")).Length > 0) || (objDataTableAPP != null && objDataTableAPP.Select(("DML_INDICATOR = 'U'")).Length > 0) || (objDataTableBU != null && objDataTableBU.Select(("DML_INDICATOR = 'U'")).Length > 0) || (objDataTableCus != null && objDataTableCus.Select(("DML_INDICATOR = 'U'")).Length > 0) || (objDataTableWar != null && objDataTableWar.Select(("DML_INDICATOR = 'U'")).Length > 0)))
                                {
                                    e.Handled = SaveConfirmation();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception error)
            { objCommonFunctions.ShowException(error); error = null; }
            finally { objGsTextBox = null; }
        }

        /// <summary>
        /// Handles Up and Down itself: it stores any changed password, validates, then moves the
        /// selection one row and restores focus to the editor.
        /// </summary>
        private void DataGrid_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // Up is handled only above the first row; at index 0 the key goes on to the grid
                // untouched.
                if (e.Key == Key.Up && (sender as DataGrid).SelectedIndex > 0)
                {
                    // The password is captured before the selection moves, so it is written into
                    // the row being left rather than the one arrived at.
                    if (stringPassword != passwordUsers.Password && objDataGridCurrent == datagridUser && ((objDataGridCurrent.SelectedItem is DataRowView)))
                    {
                        objEncrypt = new GSEncryptionManager.EncryptManager(GSEncyptionManager.enumEncryptionAlgorithm.DES, "CHANGEME");
                        (objDataGridCurrent.SelectedItem as DataRowView).Row["password"] = objEncrypt.Encrypt(passwordUsers.Password.ToString()) + "ivector" + Convert.ToBase64String(objEncrypt.byteIV) + "endDES";
                        GsControlUpdated.boolUpdate = true;
                        SetDMLIndicator((objDataGridCurrent.SelectedItem as DataRowView).Row);
                        boolSave = true;
                    }

                    // ValidatePreviewKeyDown can set Handled, which blocks both the move and the
                    // save prompt below.
                    ValidatePreviewKeyDown(e);

                    // The selection is moved by hand and e.Handled is left false.
                    if (!e.Handled)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex - 1;
                        objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                    }
                    if (!e.Handled && e.Source == datagridUser)
                    {
                        if (!e.Handled && boolSave)
                        {
                            if (objDataGridCurrent == datagridUserGroup || objDataGridCurrent == datagridAAP || objDataGridCurrent == datagridBUAP || objDataGridCurrent == datagridCustomer || objDataGridCurrent == datagridWarehouse)
                            {
                                // The same five-table check as the mouse handler, here asking
                                // SaveConfirmation when any child table has rows marked 'U'.
                                if (objDataTableGroup.Select(("DML_INDICATOR = 'U'")).Length > 0 || objDataTableAPP.Select(("DML_INDICATOR = 'U'")).Length > 0 || objDataTableBU.Select(("DML_INDICATOR = 'U'")).Length > 0 || objDataTableCus.Select(("DML_INDICATOR = 'U'")).Length > 0 || objDataTableWar.Select(("DML_INDICATOR = 'U'")).Length > 0)
                                {
                                    e.Handled = SaveConfirmation();
                                }
                            }
                        }
                    }
                }
                else if (e.Key == Key.Down && (sender as DataGrid).SelectedIndex <= (sender as DataGrid).Items.Count)
                {
                    if (stringPassword != passwordUsers.Password && objDataGridCurrent == datagridUser && ((objDataGridCurrent.SelectedItem is DataRowView)))
                    {
                        objEncrypt = new GSEncryptionManager.EncryptManager(GSEncyptionManager.enumEncryptionAlgorithm.DES, "CHANGEME");
                        (objDataGridCurrent.SelectedItem as DataRowView).Row["password"] = objEncrypt.Encrypt(passwordUsers.Password.ToString()) + "ivector" + Convert.ToBase64String(objEncrypt.byteIV) + "endDES";
                        GsControlUpdated.boolUpdate = true;
                        SetDMLIndicator((objDataGridCurrent.SelectedItem as DataRowView).Row);
                        boolSave = true;
                    }

                    // Validation again may set Handled and stop the move.
                    ValidatePreviewKeyDown(e);

                    if (!e.Handled)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex + 1;
                        objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                    }
                    if (!e.Handled && e.Source == datagridUser)
                    {
                        if (!e.Handled && boolSave)
                        {
                            // The same child-grid save prompt as the Up branch.
                            if (objDataGridCurrent == datagridUserGroup || objDataGridCurrent == datagridAAP || objDataGridCurrent == datagridBUAP || objDataGridCurrent == datagridCustomer || objDataGridCurrent == datagridWarehouse)
                            {
                                if (objDataTableGroup.Select(("DML_INDICATOR = 'U'")).Length > 0 || objDataTableAPP.Select(("DML_INDICATOR = 'U'")).Length > 0 || objDataTableBU.Select(("DML_INDICATOR = 'U'")).Length > 0 || objDataTableCus.Select(("DML_INDICATOR = 'U'")).Length > 0 || objDataTableWar.Select(("DML_INDICATOR = 'U'")).Length > 0)
                                {
                                    e.Handled = SaveConfirmation();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception error)
            { objCommonFunctions.ShowException(error); error = null; }
        }

        /// <summary>
        /// Once an Up or Down key is released, the newly selected user's details are shown and the
        /// child tab in view is refreshed, reading the row selected by the preview handler.
        /// </summary>
        private void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            string stringUserid = "";
            try
            {
                if ((e.Key == Key.Up) || (e.Key == Key.Down))
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        (objFrameworkElementCurrent as GsTextBox).SelectAll();
                    }

                    // Only runs while tabUsers is on its second tab (index 1). It assumes
                    // datagridUser's selection is a DataRowView.
                    if (tabUsers.SelectedIndex == 1)
                    {
                        DataRow objDr = (datagridUser.SelectedItem as DataRowView).Row;

                        // Passwords ending in "DES" are decrypted with objDecrypt, other non-empty
                        // values are shown as stored, and an empty value clears the box.
                        if (objDr["password"].ToString().Length > 0)
                        { if (objDr["password"].ToString().EndsWith("DES")) { passwordUsers.Password = objDecrypt.Decrypt(objDr["password"].ToString()); } else passwordUsers.Password = objDr["password"].ToString(); }
                        else passwordUsers.Password = "";
                        // Recording the shown password lets the preview handlers detect a change
                        // by comparing against it.
                        stringPassword = passwordUsers.Password;

                        // An allCusEnabled value of "Y" collapses the customer tab; any other
                        // value shows it. allWarEnabled works the same for the warehouse tab.
                        if (objDr["allCusEnabled"].ToString() == "Y")
                            tabitemCus.Visibility = Visibility.Collapsed;
                        else
                            tabitemCus.Visibility = Visibility.Visible;

                        if (objDr["allWarEnabled"].ToString() == "Y")
                            tabitemWar.Visibility = Visibility.Collapsed;
                        else
                            tabitemWar.Visibility = Visibility.Visible;
                        #region ref_3 for attached picture

                        // Columns.Contains keeps tables without a ref_3 column from throwing.
                        // Child 1 of the Grid inside btnAttach is shown when ref_3 is "Y"; Hidden
                        // keeps its layout space when it is not.
                        if (objDr.Table.Columns.Contains("ref_3") && objDr["ref_3"].ToString() == "Y")
                            ((Grid)(btnAttach.Content)).Children[1].Visibility = Visibility.Visible;
                        else
                            ((Grid)(btnAttach.Content)).Children[1].Visibility = Visibility.Hidden;

                        #endregion
                        // Only the child tab currently selected is reloaded, with its expression
                        // string cleared before the load.
                        if (tabUserGroups.SelectedIndex == 0)
                        {
                            stringUGExpression = "";
                            LoadUserGroupList();
                        }
                        else if (tabUserGroups.SelectedIndex == 1)
                        {
                            stringAPPExpression = "";
                            LoadAPPList();
                        }
                        else if (tabUserGroups.SelectedIndex == 2)
                        {
                            stringBUExpression = "";
                            LoadBUList();
                        }
                        else if (tabUserGroups.SelectedIndex == 3)
                        {
                            // On the customer tab, the application and business unit boxes are
                            // filled for this user before the customer list loads.
                            int intTempRecordCount;
                            stringCusExpression = "";
                            if (datagridUser.SelectedItem is DataRowView)
                            {
                                // If no DataRowView is selected, stringUserid stays empty and the
                                // lookups below run with an empty user id.
                                stringUserid = (datagridUser.SelectedItem as DataRowView).Row["userId"].ToString();
                            }

                            // The access-policy proxy is created on first use from the window's
                            // Tag and reused afterwards; the BU proxy below follows the same rule.
                            if (objAAP == null) objAAP = new Evtaren.G8Proxy.Server.clsApplicationAccessPolicy(objCommonFunctions.StringInfo(this.Tag.ToString()));
                            // Apostrophes in the user id are doubled so they stay inside the
                            // quoted literal, e.g. O'Neil becomes O''Neil. Rows 1 to 2 are
                            // requested, only the first is used, and the record count is
                            // discarded.
                            DataTable objDataTableTempApp = objAAP.AppLOV("Delmark = 'N' AND userId = '" + stringUserid.Replace("'", "''") + "'", 1, 2, out intTempRecordCount, out stringStatus, out stringResult);
                            if (stringStatus == "SUCCESS")
                            {
                                // The TextChanged handler is detached while the text is set in
                                // code, so TextBox_TextChanged does not react to this fill, and is
                                // reattached afterwards.
                                txtApplication.TextChanged -= new TextChangedEventHandler(TextBox_TextChanged);
                                // With no matching application, both the text and the description
                                // are cleared.
                                if (objDataTableTempApp.Rows.Count > 0)
                                {
                                    (txtApplication as TextBox).Text = objDataTableTempApp.Rows[0]["appId"].ToString();
                                    txtApplication.GsDescription = objDataTableTempApp.Rows[0]["App_Name"].ToString();
                                }
                                else { (txtApplication as TextBox).Text = txtApplication.GsDescription = ""; }
                                txtApplication.TextChanged += new TextChangedEventHandler(TextBox_TextChanged);
                            }
                            else { objCommonFunctions.ShowErrorMessage(stringResult); }

                            if (objBU == null) objBU = new Evtaren.G8Proxy.Server.BUDataAccessPolicy(objCommonFunctions.StringInfo(this.Tag.ToString()));
                            // Picks the user's first business unit that is not deleted and has
                            // access enabled, again using only the first returned row.
                            DataTable objDataTableTempBU = objBU.SearchBunit(stringUserid, "Delmark = 'N' AND accessRights = 'Enabled'", "", 1, 2, out intTempRecordCount, out stringStatus, out stringResult);
                            if (stringStatus == "SUCCESS")
                            {
                                // The same detach, fill, reattach order as for the application
                                // box.
                                txtBU.TextChanged -= new TextChangedEventHandler(TextBox_TextChanged);
                                if (objDataTableTempBU.Rows.Count > 0)
                                {
                                    (txtBU as TextBox).Text = objDataTableTempBU.Rows[0]["bu_id"].ToString();
                                    txtBU.GsDescription = objDataTableTempBU.Rows[0]["bu_name"].ToString();
                                }
                                else { (txtBU as TextBox).Text = txtBU.GsDescription = ""; }
                                txtBU.TextChanged += new TextChangedEventHandler(TextBox_TextChanged);
                            }
                            else { objCommonFunctions.ShowErrorMessage(stringResult); }

                            // The customer list loads last, after both boxes are filled.
                            LoadCustomersList();
                        }
                        else if (tabUserGroups.SelectedIndex == 4)
                        {
                            // The warehouse tab repeats the customer-tab lookups but fills
                            // txtWarApplication and txtWarBU.
                            int intTempRecordCount;
                            stringWarExpression = "";
                            if (datagridUser.SelectedItem is DataRowView)
                            {
                                stringUserid = (datagridUser.SelectedItem as DataRowView).Row["userId"].ToString();
                            }

                            if (objAAP == null) objAAP = new Evtaren.G8Proxy.Server.clsApplicationAccessPolicy(objCommonFunctions.StringInfo(this.Tag.ToString()));
                            // Same quoted user id filter and two-row request as on the customer
                            // tab.
                            DataTable objDataTableTempApp = objAAP.AppLOV("Delmark = 'N' AND userId = '" + stringUserid.Replace("'", "''") + "'", 1, 2, out intTempRecordCount, out stringStatus, out stringResult);
                            if (stringStatus == "SUCCESS")
                            {
                                // TextChanged is detached around the fill, as above.
                                txtWarApplication.TextChanged -= new TextChangedEventHandler(TextBox_TextChanged);
                                if (objDataTableTempApp.Rows.Count > 0)
                                {
                                    (txtWarApplication as TextBox).Text = objDataTableTempApp.Rows[0]["appId"].ToString();
                                    txtWarApplication.GsDescription = objDataTableTempApp.Rows[0]["App_Name"].ToString();
                                }
                                else { (txtWarApplication as TextBox).Text = txtWarApplication.GsDescription = ""; }
                                txtWarApplication.TextChanged += new TextChangedEventHandler(TextBox_TextChanged);
                            }
                            else { objCommonFunctions.ShowErrorMessage(stringResult); }

                            if (objBU == null) objBU = new Evtaren.G8Proxy.Server.BUDataAccessPolicy(objCommonFunctions.StringInfo(this.Tag.ToString()));
                            // Same enabled-unit search as on the customer tab.
                            DataTable objDataTableTempBU = objBU.SearchBunit(stringUserid, "Delmark = 'N' AND accessRights = 'Enabled'", "", 1, 2, out intTempRecordCount, out stringStatus, out stringResult);
                            if (stringStatus == "SUCCESS")
                            {
                                // The same detach and reattach order around the BU fill.
                                txtWarBU.TextChanged -= new TextChangedEventHandler(TextBox_TextChanged);
                                if (objDataTableTempBU.Rows.Count > 0)
                                {
                                    (txtWarBU as TextBox).Text = objDataTableTempBU.Rows[0]["bu_id"].ToString();
                                    txtWarBU.GsDescription = objDataTableTempBU.Rows[0]["bu_name"].ToString();
                                }
                                else { (txtWarBU as TextBox).Text = txtWarBU.GsDescription = ""; }
                                txtWarBU.TextChanged += new TextChangedEventHandler(TextBox_TextChanged);
                            }
                            else { objCommonFunctions.ShowErrorMessage(stringResult); }

                            // The warehouse list loads after its application and BU boxes are
                            // filled.
                            LoadWarehouseList();
                        }
                    }
                }
            }
            catch (Exception error)
            { objCommonFunctions.ShowException(error); }
        }

        #endregion
    }
}
