/*
 * Runs the user-maintenance window's grids: it loads the paged user list and the selected user's
 * group list from server proxies, switches the layout as the user moves between the summary tab,
 * the detail tab and its sub tabs, and keeps each grid's select-all header checkbox matched to how
 * many rows are enabled. A tab change, by mouse or by keyboard focus, first moves focus to btnSave
 * so grid edits are committed, then asks about unsaved work when boolSave is set, and only then
 * loads data and sets objDataGridCurrent. CheckBox_Click reads objDataGridCurrent to decide which
 * grid's header checkbox and default text box to update. Both loaders remember the current
 * selection before a reload, reselect it afterwards, and move Datatable_RowChanged from the
 * discarded table to the new one.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Evtaren.UserControls;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for Users.xaml
    /// </summary>
    public partial class Users : Window
    {
        #region Event Handlers

        /* This Event Handler is attached to Header of the warehouse datagrid template for the sake of select all the rows. */

        private void HeaderCheckBox6_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Save CheckBox in the object for future use.
                if (objCheckBoxWarHeader == null)
                {
                    // Only the first header checkbox to load is kept. On later Loaded events the
                    // field is already set, so this block is skipped and the stored checkbox and
                    // its state stay as they were.
                    objCheckBoxWarHeader = sender as CheckBox;
                    // The header starts checked only when the warehouse table exists, has rows,
                    // and every row's accessRights matches 'ENABLED'. For example, 5 rows with 5
                    // matches checks it, while 5 rows with 4 matches, an empty table or a null
                    // table leaves it unchecked.
                    if (objDataTableWar != null && objDataTableWar.Rows.Count > 0 && objDataTableWar.Rows.Count == objDataTableWar.Select("accessRights = 'ENABLED'").Length)
                    {
                        objCheckBoxWarHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxWarHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user and swallowed, so a failure here does not stop the
                // window from loading.
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The wait cursor is put back to the arrow in the finally block, whichever branch
                // runs and even if one throws.
                this.Cursor = Cursors.Wait;
                btnSave.Focus();	// Just for updating the datagrid selected item from the content of the datagrid.
                (sender as CheckBox).Focus();
                // intRecord holds how many rows of the current grid's table are enabled. It is
                // counted after the focus moves above, which commit the grid content, so the count
                // already includes the value just clicked.
                int intRecord;
                DataTable dt;
                // Select the header checkbox automatically if all the checkboxes are enabled 
                if (objDataGridCurrent == datagridUser)
                {
                    // Users grid example: 4 rows, and this click makes the fourth one 'ENABLED'.
                    // intRecord becomes 4, equals Rows.Count, and the header is checked. Any
                    // uncheck clears the header without counting again, since at least one row is
                    // now not enabled.
                    intRecord = (datagridUser.SelectedItem as DataRowView).Row.Table.Select("accountEnabled = 'ENABLED'").Length;
                    if ((sender as CheckBox).IsChecked == true && objCheckBoxUserHeader != null)
                    {
                        if (intRecord == (datagridUser.SelectedItem as DataRowView).Row.Table.Rows.Count)
                        {
                            objCheckBoxUserHeader.IsChecked = true;
                        }
                    }
                    else
                    {
                        if (objCheckBoxUserHeader != null)
                        {
                            objCheckBoxUserHeader.IsChecked = false;
                        }
                    }
                }
                else if (objDataGridCurrent == datagridUserGroup)
                {
                    // The user-group grid follows the same header rule as the users grid, but
                    // counts rows whose access column is 'Enabled'.
                    intRecord = (datagridUserGroup.SelectedItem as DataRowView).Row.Table.Select("access = 'Enabled'").Length;
                    if ((sender as CheckBox).IsChecked == true && objCheckBoxUGHeader != null)
                    {
                        if (intRecord == (datagridUserGroup.SelectedItem as DataRowView).Row.Table.Rows.Count)
                        {
                            objCheckBoxUGHeader.IsChecked = true;
                        }
                    }
                    else
                    {
                        if (objCheckBoxUGHeader != null)
                        {
                            objCheckBoxUGHeader.IsChecked = false;
                        }
                    }
                }
                else if (objDataGridCurrent == datagridAAP)
                {
                    // The AAP grid uses the same rule on its own access column and its own header
                    // checkbox.
                    intRecord = (datagridAAP.SelectedItem as DataRowView).Row.Table.Select("access = 'Enabled'").Length;
                    if ((sender as CheckBox).IsChecked == true && objCheckBoxAPPHeader != null)
                    {
                        if (intRecord == (datagridAAP.SelectedItem as DataRowView).Row.Table.Rows.Count)
                        {
                            objCheckBoxAPPHeader.IsChecked = true;
                        }
                    }
                    else
                    {
                        if (objCheckBoxAPPHeader != null)
                        {
                            objCheckBoxAPPHeader.IsChecked = false;
                        }
                    }
                }
                else if (objDataGridCurrent == datagridBUAP)
                {
                    // The BUAP grid uses the same header rule on accessRights 'Enabled' and also
                    // keeps txtDefaultBU pointing at an enabled row.
                    intRecord = (datagridBUAP.SelectedItem as DataRowView).Row.Table.Select("accessRights = 'Enabled'").Length;
                    if ((sender as CheckBox).IsChecked == true && objCheckBoxBUHeader != null)
                    {
                        // The clicked row becomes the default only when it is the only enabled row
                        // (intRecord is 1) and no default is set yet. For example, enabling the
                        // first of 6 rows into an empty box fills in its bu_id. Enabling a second
                        // row keeps the existing default.
                        if (intRecord == 1 && txtDefaultBU.Text.Trim().Length == 0)
                        {
                            txtDefaultBU.Text = (datagridBUAP.SelectedItem as DataRowView).Row["bu_id"].ToString();
                        }
                        if (intRecord == (datagridBUAP.SelectedItem as DataRowView).Row.Table.Rows.Count)
                        {
                            objCheckBoxBUHeader.IsChecked = true;
                        }
                    }
                    else
                    {
                        if (objCheckBoxBUHeader != null)
                        {
                            // Unchecking the row that is the current default needs a replacement.
                            // When another row is unchecked, the default text is left alone.
                            if ((datagridBUAP.SelectedItem as DataRowView).Row["bu_id"].ToString() == txtDefaultBU.Text.Trim())
                            {
                                if (objBU == null)
                                {
                                    // The proxy is created on first need and reused by later
                                    // clicks. Its settings come from the window's Tag.
                                    objBU = new Evtaren.G8Proxy.Server.BUDataAccessPolicy(objCommonFunctions.ServiceSettings(this.Tag.ToString()));
                                }
                                // Single quotes in the user id and in the bu_id are doubled so
                                // each value stays inside its quoted literal in the filter. The
                                // filter asks for this user's enabled, non-deleted rows other than
                                // the one being unchecked. Through its out parameters the call
                                // also overwrites intRecord and the shared stringStatus and
                                // stringResult fields.
                                dt = objBU.BULOV("accessRights = 'Enabled' AND delmark = 'N' AND userId = '" + txtID.Text.Trim().Replace("'", "''") + "' AND bu_id <>'" + (datagridBUAP.SelectedItem as DataRowView).Row["bu_id"].ToString().Replace("'", "''") + "'", 1, 2, out intRecord, out stringStatus, out stringResult);
                                // The first row returned becomes the new default. When no other
                                // row qualifies, the default box is emptied.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    txtDefaultBU.Text = dt.Rows[0]["bu_id"].ToString();
                                }
                                else
                                {
                                    txtDefaultBU.Text = "";
                                }
                            }
                            // Every uncheck on this grid clears the header, whether or not the
                            // default changed.
                            objCheckBoxBUHeader.IsChecked = false;
                        }
                    }
                }
                else if (objDataGridCurrent == datagridCustomer)
                {
                    // The customer grid repeats the BUAP pattern with cus_id, txtDefaultCustomer
                    // and its own header checkbox.
                    intRecord = (datagridCustomer.SelectedItem as DataRowView).Row.Table.Select("accessRights = 'Enabled'").Length;
                    if ((sender as CheckBox).IsChecked == true && objCheckBoxCusHeader != null)
                    {
                        if (intRecord == 1 && txtDefaultCustomer.Text.Trim().Length == 0)
                        {
                            txtDefaultCustomer.Text = (datagridCustomer.SelectedItem as DataRowView).Row["cus_id"].ToString();
                        }
                        if (intRecord == (datagridCustomer.SelectedItem as DataRowView).Row.Table.Rows.Count)
                        {
                            objCheckBoxCusHeader.IsChecked = true;
                        }
                    }
                    else
                    {
                        if (objCheckBoxCusHeader != null)
                        {
                            if ((datagridCustomer.SelectedItem as DataRowView).Row["cus_id"].ToString() == txtDefaultCustomer.Text.Trim())// Check if going to disable the record set in defalut, disable that also
                            {
                                if (objUserCus == null)
                                {
                                    objUserCus = new Evtaren.G8Proxy.Server.CusDataAccessPolicy(objCommonFunctions.ServiceSettings(this.Tag.ToString()));
                                }
                                // Besides the user id and the excluded cus_id, the replacement
                                // search also requires BeId to equal the text in txtBU, with
                                // quotes doubled the same way.
                                dt = objUserCus.CusLOV("accessRights = 'Enabled' AND delmark = 'N' AND userId = '" + txtID.Text.Trim().Replace("'", "''") + "' AND BeId = '" + txtBU.Text.Trim().Replace("'", "''") + "' AND cus_id <>'" + (datagridCustomer.SelectedItem as DataRowView).Row["cus_id"].ToString().Replace("'", "''") + "'", 1, 2, out intRecord, out stringStatus, out stringResult);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    txtDefaultCustomer.Text = dt.Rows[0]["cus_id"].ToString();
                                }
                                else
                                {
                                    txtDefaultCustomer.Text = "";
                                }
                            }
                            objCheckBoxCusHeader.IsChecked = false;
                        }
                    }
                }
                else if (objDataGridCurrent == datagridWarehouse)
                {
                    // The warehouse grid repeats the pattern with war_id and txtDefaultWarehouse.
                    // Its replacement search filters BeId by txtWarBU.
                    intRecord = (datagridWarehouse.SelectedItem as DataRowView).Row.Table.Select("accessRights = 'Enabled'").Length;
                    if ((sender as CheckBox).IsChecked == true && objCheckBoxWarHeader != null)
                    {
                        if (intRecord == 1 && txtDefaultWarehouse.Text.Trim().Length == 0)
                        {
                            txtDefaultWarehouse.Text = (datagridWarehouse.SelectedItem as DataRowView).Row["war_id"].ToString();
                        }
                        if (intRecord == (datagridWarehouse.SelectedItem as DataRowView).Row.Table.Rows.Count)
                        {
                            objCheckBoxWarHeader.IsChecked = true;
                        }
                    }
                    else
                    {
                        if (objCheckBoxWarHeader != null)
                        {
                            if ((datagridWarehouse.SelectedItem as DataRowView).Row["war_id"].ToString() == txtDefaultWarehouse.Text.Trim())// Check if going to disable the record set in defalut, disable that also
                            {
                                if (objUserWar == null)
                                {
                                    objUserWar = new Evtaren.G8Proxy.Server.WarDataAccessPolicy(objCommonFunctions.ServiceSettings(this.Tag.ToString()));
                                }
                                dt = objUserWar.WarLOV("accessRights = 'Enabled' AND delmark = 'N' AND userId = '" + txtID.Text.Trim().Replace("'", "''") + "' AND BeId = '" + txtWarBU.Text.Trim().Replace("'", "''") + "' AND war_id <>'" + (datagridWarehouse.SelectedItem as DataRowView).Row["war_id"].ToString().Replace("'", "''") + "'", 1, 2, out intRecord, out stringStatus, out stringResult);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    txtDefaultWarehouse.Text = dt.Rows[0]["war_id"].ToString();
                                }
                                else
                                {
                                    txtDefaultWarehouse.Text = "";
                                }
                            }
                            objCheckBoxWarHeader.IsChecked = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are shown and swallowed. The finally block below still restores the
                // cursor.
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Handles the user detail checkboxes. It marks the selected user row for update and, for
        /// the two restricted flags, shows or hides the matching tab. Nothing happens when no user
        /// row is selected.
        /// </summary>
        private void CheckBox1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (datagridUser.SelectedItem is DataRowView)
                {
                    // A modified row is flagged only once: DML_Indicator becomes 'U', boolSave
                    // turns on, and FillAuditrialInfo is called with false on the row. Later
                    // clicks on a row already marked 'U' skip this, so the audit call is not
                    // repeated.
                    if ((datagridUser.SelectedItem as DataRowView).Row.RowState == DataRowState.Modified && (datagridUser.SelectedItem as DataRowView).Row["DML_Indicator"].ToString() != "U")
                    {
                        boolSave = true;
                        (datagridUser.SelectedItem as DataRowView).Row["DML_Indicator"] = "U";
                        objCommonFunctions.FillAuditrialInfo(false, (datagridUser.SelectedItem as DataRowView).Row);
                    }
                    // Checking customer-restricted shows the customer tab and unchecking collapses
                    // it. This matches how a loaded user is handled, where allCusEnabled 'Y'
                    // collapses the same tab.
                    if (sender == chkCustomerRestricted)
                    {
                        if (chkCustomerRestricted.IsChecked == false)
                        {
                            tabitemCus.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            tabitemCus.Visibility = Visibility.Visible;
                        }
                    }

                    // The warehouse-restricted checkbox drives tabitemWar the same way.
                    if (sender == chkWarehouseRestricted)
                    {
                        if (chkWarehouseRestricted.IsChecked == false)
                        {
                            tabitemWar.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            tabitemWar.Visibility = Visibility.Visible;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        // This Event Handler switches the tabs when keyboard focus moves to a tab item, asking to save pending changes first
        void Tabitem_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // While boolSearch is set, every TabItem-sourced focus change is marked handled and
            // the rest of the handler is skipped, so the tabs cannot change during a search.
            try
            {
                if (e.Source is TabItem)
                {
                    e.Handled = boolSearch;
                }
                if (e.NewFocus is TabItem && boolSearch == false)
                {
                    // Focusing btnSave commits pending grid edits. If the focus call fails, no
                    // save prompt is shown and the switch still goes ahead in this handler.
                    if (btnSave.Focus())
                    {
                        if (boolSave)
                        {
                            // The result of SaveConfirmation becomes e.Handled. A true return
                            // stops the focus change, and nothing below runs.
                            e.Handled = SaveConfirmation();
                        }
                    }
                    if (e.Handled == false)
                    {
                        // The users and summary tabs are matched on e.NewFocus, while the sub tabs
                        // further down are matched on e.Source. This branch does not change
                        // objDataGridCurrent.
                        if (e.NewFocus == tabitemUsers)
                        {
                            // Detail layout: the list panel is hidden, the outer tab control is
                            // pinned to the top at a fixed height of 335 with no bottom margin,
                            // and both tab controls go to their first page.
                            stkpnlUsers.Visibility = Visibility.Collapsed;
                            tabUsers.VerticalAlignment = VerticalAlignment.Top;
                            tabUsers.Margin = new Thickness(10, 4, 118, 0);
                            tabUsers.Height = 335;
                            tabUsers.SelectedIndex = 0;
                            tabUserGroups.SelectedIndex = 0;
                            if (datagridUser.SelectedItem is DataRowView)
                            {

                                DataRow dr = (datagridUser.SelectedItem as DataRowView).Row;
                                // A stored password ending in 'DES' is passed through
                                // objDecrypt.Decrypt before it is put in the password box. Any
                                // other non-empty value is shown as stored, and an empty value
                                // clears the box. stringPassword then records what was shown.
                                if (dr["password"].ToString().Length > 0)
                                {
                                    if (dr["password"].ToString().EndsWith("DES"))
                                    {
                                        passwordUsers.Password = objDecrypt.Decrypt(dr["password"].ToString());
                                    }
                                    else
                                    {
                                        passwordUsers.Password = dr["password"].ToString();
                                    }
                                }
                                else
                                {
                                    passwordUsers.Password = "";
                                }
                                stringPassword = passwordUsers.Password;

                                // used for providing restricted in corresponding tab
                                if (dr["allCusEnabled"].ToString() == "Y")
                                {
                                    // allCusEnabled equal to 'Y' hides the customer tab, and any
                                    // other value, including an empty one, shows it. allWarEnabled
                                    // drives the warehouse tab the same way.
                                    tabitemCus.Visibility = Visibility.Collapsed;
                                }
                                else
                                {
                                    tabitemCus.Visibility = Visibility.Visible;
                                }
                                if (dr["allWarEnabled"].ToString() == "Y")
                                {
                                    tabitemWar.Visibility = Visibility.Collapsed;
                                }
                                else
                                {
                                    tabitemWar.Visibility = Visibility.Visible;
                                }
                                // Checking for the ref_3 column first means a table without that
                                // column hides the second child of btnAttach's content grid
                                // instead of throwing on the missing column.
                                if (dr.Table.Columns.Contains("ref_3") && dr["ref_3"].ToString() == "Y")
                                {
                                    (btnAttach.Content as Grid).Children[1].Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    (btnAttach.Content as Grid).Children[1].Visibility = Visibility.Hidden;
                                }
                                // TextChanged is detached while the four text boxes and their
                                // GsDescription values are cleared, so resetting them does not run
                                // TextBox_TextChanged. The handlers are attached again right
                                // after.
                                txtApplication.TextChanged -= TextBox_TextChanged;
                                txtBU.TextChanged -= TextBox_TextChanged;
                                txtWarApplication.TextChanged -= TextBox_TextChanged;
                                txtWarBU.TextChanged -= TextBox_TextChanged;

                                txtApplication.Text = "";
                                txtApplication.GsDescription = "";
                                txtBU.Text = "";
                                txtBU.GsDescription = "";
                                txtWarApplication.Text = "";
                                txtWarApplication.GsDescription = "";
                                txtWarBU.Text = "";
                                txtWarBU.GsDescription = "";
                                txtDefaultCustomer.Text = "";
                                txtDefaultWarehouse.Text = "";

                                txtApplication.TextChanged += TextBox_TextChanged;
                                txtBU.TextChanged += TextBox_TextChanged;
                                txtWarApplication.TextChanged += TextBox_TextChanged;
                                txtWarBU.TextChanged += TextBox_TextChanged;

                                // Customer and warehouse rows loaded for an earlier user are
                                // cleared and both grids are unbound, so none of those rows stay
                                // on screen for the newly selected user.
                                if (objDataTableCus != null)
                                {
                                    objDataTableCus.Clear();
                                }
                                if (objDataTableWar != null)
                                {
                                    objDataTableWar.Clear();
                                }

                                datagridCustomer.ItemsSource = CollectionViewSource.GetDefaultView(null);
                                datagridWarehouse.ItemsSource = CollectionViewSource.GetDefaultView(null);
                                LoadUserGroupList(); // Load the user group details
                            }
                        }
                        else if (e.NewFocus == tabitemSummary)
                        {
                            // Summary layout: the list is reloaded first, then the list panel is
                            // shown, the tab control stretches with a bottom margin of 42, and a
                            // Height of NaN returns it to automatic sizing.
                            LoadUsersList();
                            stkpnlUsers.Visibility = Visibility.Visible;
                            tabUsers.VerticalAlignment = VerticalAlignment.Stretch;
                            tabUsers.Margin = new Thickness(10, 4, 118, 42);
                            tabUsers.Height = double.NaN;
                            tabUsers.SelectedIndex = 1;
                        }
                        else if (e.Source == tabitemUserGroup)
                        {
                            // Each sub tab sets objDataGridCurrent, which CheckBox_Click uses to
                            // choose its branch. Only the AAP and BUAP tabs reload their lists
                            // when entered.
                            objDataGridCurrent = datagridUserGroup;
                            tabUserGroups.SelectedIndex = 0;
                        }
                        else if (e.Source == tabitemAAP)
                        {
                            objDataGridCurrent = datagridAAP;
                            LoadAPPList();
                            tabUserGroups.SelectedIndex = 1;
                        }
                        else if (e.Source == tabitemBU)
                        {
                            objDataGridCurrent = datagridBUAP;
                            LoadBUList();
                            tabUserGroups.SelectedIndex = 2;
                        }
                        else if (e.Source == tabitemCus)
                        {
                            objDataGridCurrent = datagridCustomer;
                            tabUserGroups.SelectedIndex = 3;
                        }
                        else if (e.Source == tabitemWar)
                        {
                            objDataGridCurrent = datagridWarehouse;
                            tabUserGroups.SelectedIndex = 4;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        // This Event Handler switches the tabs when a tab item is clicked, asking to save pending changes first
        void Tabitem_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // This handler performs the same switch as the keyboard handler, but it matches every
            // tab on e.Source.
            try
            {
                if (e.Source is TabItem)
                {
                    e.Handled = boolSearch;
                }
                if (e.Source is TabItem && boolSearch == false)
                {
                    // Here a failed focus on btnSave cancels the click, and the save prompt runs
                    // only after the focus has succeeded.
                    e.Handled = !btnSave.Focus();
                    if (!e.Handled && boolSave)
                    {
                        e.Handled = SaveConfirmation();
                    }
                    if (e.Handled == false)
                    {
                        if (e.Source == tabitemUsers)
                        {
                            // Unlike the keyboard handler, entering the users tab also resets
                            // objDataGridCurrent to datagridUser, so CheckBox_Click acts on the
                            // users grid afterwards.
                            objDataGridCurrent = datagridUser;
                            stkpnlUsers.Visibility = Visibility.Collapsed;
                            tabUsers.VerticalAlignment = VerticalAlignment.Top;
                            tabUsers.Margin = new Thickness(10, 4, 118, 0);
                            tabUsers.Height = 335;
                            tabUsers.SelectedIndex = 0;
                            tabUserGroups.SelectedIndex = 0;
                            if (datagridUser.SelectedItem is DataRowView)
                            {

                                // The rest of this block repeats the keyboard handler's load of
                                // the selected user: password display, tab visibility, attach
                                // marker, cleared text boxes, cleared customer and warehouse
                                // grids, and then the group list.
                                DataRow dr = (datagridUser.SelectedItem as DataRowView).Row;
                                if (dr["password"].ToString().Length > 0)
                                {
                                    if (dr["password"].ToString().EndsWith("DES"))
                                    {
                                        passwordUsers.Password = objDecrypt.Decrypt(dr["password"].ToString());
                                    }
                                    else
                                    {
                                        passwordUsers.Password = dr["password"].ToString();
                                    }
                                }
                                else
                                {
                                    passwordUsers.Password = "";
                                }
                                stringPassword = passwordUsers.Password;

                                // used for providing restricted in corresponding tab
                                if (dr["allCusEnabled"].ToString() == "Y")
                                {
                                    tabitemCus.Visibility = Visibility.Collapsed;
                                }
                                else
                                {
                                    tabitemCus.Visibility = Visibility.Visible;
                                }
                                if (dr["allWarEnabled"].ToString() == "Y")
                                {
                                    tabitemWar.Visibility = Visibility.Collapsed;
                                }
                                else
                                {
                                    tabitemWar.Visibility = Visibility.Visible;
                                }
                                if (dr.Table.Columns.Contains("ref_3") && dr["ref_3"].ToString() == "Y")
                                {
                                    (btnAttach.Content as Grid).Children[1].Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    (btnAttach.Content as Grid).Children[1].Visibility = Visibility.Hidden;
                                }
                                txtApplication.TextChanged -= TextBox_TextChanged;
                                txtBU.TextChanged -= TextBox_TextChanged;
                                txtWarApplication.TextChanged -= TextBox_TextChanged;
                                txtWarBU.TextChanged -= TextBox_TextChanged;

                                txtApplication.Text = "";
                                txtApplication.GsDescription = "";
                                txtBU.Text = "";
                                txtBU.GsDescription = "";
                                txtWarApplication.Text = "";
                                txtWarApplication.GsDescription = "";
                                txtWarBU.Text = "";
                                txtWarBU.GsDescription = "";
                                txtDefaultCustomer.Text = "";
                                txtDefaultWarehouse.Text = "";

                                txtApplication.TextChanged += TextBox_TextChanged;
                                txtBU.TextChanged += TextBox_TextChanged;
                                txtWarApplication.TextChanged += TextBox_TextChanged;
                                txtWarBU.TextChanged += TextBox_TextChanged;

                                if (objDataTableCus != null)
                                {
                                    objDataTableCus.Clear();
                                }
                                if (objDataTableWar != null)
                                {
                                    objDataTableWar.Clear();
                                }

                                datagridCustomer.ItemsSource = CollectionViewSource.GetDefaultView(null);
                                datagridWarehouse.ItemsSource = CollectionViewSource.GetDefaultView(null);
                                LoadUserGroupList(); // Load the user group details
                            }
                        }
                        else if (e.Source == tabitemSummary)
                        {
                            // LoadUsersList runs before objDataGridCurrent is set on the next
                            // line, so its focus restore uses whichever grid was current before
                            // the click.
                            LoadUsersList();
                            objDataGridCurrent = datagridUser;
                            stkpnlUsers.Visibility = Visibility.Visible;
                            tabUsers.VerticalAlignment = VerticalAlignment.Stretch;
                            tabUsers.Margin = new Thickness(10, 4, 118, 42);
                            tabUsers.Height = double.NaN;
                            tabUsers.SelectedIndex = 1;
                        }
                        else if (e.Source == tabitemUserGroup)
                        {
                            objDataGridCurrent = datagridUserGroup;
                            tabUserGroups.SelectedIndex = 0;
                        }
                        else if (e.Source == tabitemAAP)
                        {
                            objDataGridCurrent = datagridAAP;
                            LoadAPPList();
                            tabUserGroups.SelectedIndex = 1;
                        }
                        else if (e.Source == tabitemBU)
                        {
                            objDataGridCurrent = datagridBUAP;
                            LoadBUList();
                            tabUserGroups.SelectedIndex = 2;
                        }
                        else if (e.Source == tabitemCus)
                        {
                            objDataGridCurrent = datagridCustomer;
                            tabUserGroups.SelectedIndex = 3;
                        }
                        else if (e.Source == tabitemWar)
                        {
                            objDataGridCurrent = datagridWarehouse;
                            tabUserGroups.SelectedIndex = 4;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }
        #endregion

        #region User defined method
        // Called from tabitem events
        private void LoadUsersList()
        {
            // strUserId carries the selected user's id across the reload so LoadDatas can reselect
            // that row by its userId column. It stays empty when there was no previous table or no
            // selection.
            string strUserId = "";
            try
            {
                // A new GSSecurity proxy is built on every call from the window's Tag settings.
                objUser = new Evtaren.G8Proxy.Server.GSSecurity(objCommonFunctions.StringInfo(this.Tag.ToString()));
                if (objDataTableUsers != null)
                {
                    // The old table's RowChanged handler is removed before the table is dropped,
                    // so the discarded table no longer reaches Datatable_RowChanged.
                    objDataTableUsers.RowChanged -= Datatable_RowChanged;
                    if (datagridUser.SelectedItem is DataRowView)
                    {
                        strUserId = (datagridUser.SelectedItem as DataRowView).Row["userId"].ToString();
                    }
                    objDataTableUsers = null;
                }
                // The search passes the filter in stringExpression, stringShortingColumn joined
                // directly to stringShortingOrder, and the record range intRecordFrom to
                // intRecordTo. The total count comes back in intTotalRecord.
                objDataTableUsers = objUser.Search(stringExpression, stringShortingColumn + stringShortingOrder, intRecordFrom, intRecordTo, out intTotalRecord, out stringStatus, out stringResult);
                // Only a status of exactly 'SUCCESS' loads the grid. Any other status shows
                // stringResult, unbinds both the detail area and the grid, and sets stringPassword
                // to null.
                if (stringStatus == "SUCCESS")
                {
                    objCommonFunctions.LoadDatas(datagridUser, objDataTableUsers, objCheckBoxUserHeader, "userId",strUserId);
                    if (objCheckBoxUserHeader != null)
                    {
                        // Header example: 3 rows all 'ENABLED' checks the header. 3 rows with 2
                        // enabled, or 0 rows, unchecks it.
                        if (objDataTableUsers.Rows.Count > 0 && objDataTableUsers.Rows.Count == objDataTableUsers.Select("accountEnabled = 'ENABLED'").Length)
                        {
                            objCheckBoxUserHeader.IsChecked = true;
                        }
                        else
                        {
                            objCheckBoxUserHeader.IsChecked = false;
                        }
                    }
                    grdUsers.DataContext = CollectionViewSource.GetDefaultView(objDataTableUsers);
                    // RowChanged is hooked only after the grid has been loaded, so nothing done
                    // while loading reaches Datatable_RowChanged.
                    objDataTableUsers.RowChanged += Datatable_RowChanged;
                    // Focus is restored to whichever grid objDataGridCurrent holds at this moment,
                    // together with objFrameworkElementCurrent.
                    objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                    // The row selected after the reload gets the same password display, tab
                    // visibility and attach marker handling as the tab handlers give it.
                    if (datagridUser.SelectedItem is DataRowView)
                    {
                        DataRow dr = (datagridUser.SelectedItem as DataRowView).Row;
                        if (dr["password"].ToString().Length > 0)
                        {
                            if (dr["password"].ToString().EndsWith("DES"))
                            {
                                passwordUsers.Password = objDecrypt.Decrypt(dr["password"].ToString());
                            }
                            else
                            {
                                passwordUsers.Password = dr["password"].ToString();
                            }
                        }
                        else
                        {
                            passwordUsers.Password = "";
                        }
                        stringPassword = passwordUsers.Password;
                        // used for providing restricted in corresponding tab
                        if (dr["allCusEnabled"].ToString() == "Y")
                        {
                            tabitemCus.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            tabitemCus.Visibility = Visibility.Visible;
                        }
                        if (dr["allWarEnabled"].ToString() == "Y")
                        {
                            tabitemWar.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            tabitemWar.Visibility = Visibility.Visible;
                        }
                        if (dr.Table.Columns.Contains("ref_3") && dr["ref_3"].ToString() == "Y")
                        {
                            (btnAttach.Content as Grid).Children[1].Visibility = Visibility.Visible;
                        }
                        else
                        {
                            (btnAttach.Content as Grid).Children[1].Visibility = Visibility.Hidden;
                        }
                    }
                    // PageSettings runs only after a successful load, once the grid and details
                    // are bound.
                    PageSettings();
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                    grdUsers.DataContext = CollectionViewSource.GetDefaultView(null);
                    datagridUser.ItemsSource = CollectionViewSource.GetDefaultView(null);
                    stringPassword = null;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                // GsControlUpdated.boolUpdate is reset whether the load succeeded, failed or
                // threw.
                GsControlUpdated.boolUpdate = false;
            }
        }

        // Called from tabitem events
        private void LoadUserGroupList()
        {
            // intIndex keeps the group grid's previous selected index so LoadData can restore it
            // by position, not by key. It stays 0 when no earlier table exists.
            int intIndex = 0;
            string strUserId = "";
            try
            {
                // A new UserGroups proxy is built on every call, like the users proxy.
                objUserGroups = new Evtaren.G8Proxy.Server.UserGroups(objCommonFunctions.StringInfo(this.Tag.ToString()));
                if (objDataTableGroup != null)
                {
                    // The old group table is unhooked from Datatable_RowChanged before it is
                    // dropped, as in LoadUsersList.
                    objDataTableGroup.RowChanged -= Datatable_RowChanged;
                    intIndex = datagridUserGroup.SelectedIndex;
                    objDataTableGroup = null;
                }
                // Groups are fetched for the user currently selected in datagridUser. With no
                // selection, strUserId stays as initialised.
                if (datagridUser.SelectedItem is DataRowView)
                {
                    strUserId = (datagridUser.SelectedItem as DataRowView).Row["userId"].ToString();                    
                }
                // The search uses the UG-prefixed filter, sort and record range fields, which are
                // separate from those of the users list, and returns the total in
                // intUGTotalRecord.
                objDataTableGroup = objUserGroups.Search(strUserId, stringUGExpression, stringUGShortingColumn + stringUGShortingOrder, intUGRecordFrom, intUGRecordTo, out intUGTotalRecord, out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    objCommonFunctions.LoadData(datagridUserGroup, objDataTableGroup, objCheckBoxUGHeader, intIndex);
                    if (objCheckBoxUGHeader != null)
                    {
                        // The group header is checked only when there are rows and every row's
                        // access column matches 'Enabled'.
                        if (objDataTableGroup.Rows.Count > 0 && objDataTableGroup.Rows.Count == objDataTableGroup.Select("access = 'Enabled'").Length)
                        {
                            objCheckBoxUGHeader.IsChecked = true;
                        }
                        else
                        {
                            objCheckBoxUGHeader.IsChecked = false;
                        }
                    }
                    // Datatable_RowChanged is attached only after LoadData has bound the table.
                    objDataTableGroup.RowChanged += Datatable_RowChanged;
                    // Focus restore here targets datagridUserGroup directly rather than
                    // objDataGridCurrent.
                    objCommonFunctions.DataGridControlRetriveFocus(datagridUserGroup, objFrameworkElementCurrent);
                    GroupPageSettings();
                }
                else
                {
                    // On failure only the group grid is unbound, and the group header checkbox
                    // keeps its last state.
                    objCommonFunctions.ShowErrorMessage(stringResult);
                    datagridUserGroup.ItemsSource = CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                // The update flag is reset on every outcome, as at the end of LoadUsersList.
                GsControlUpdated.boolUpdate = false;
            }
        }

        #endregion
    }
}
