/*
 * Loads and edits a user's access lists in a WPF Users window: application, business unit,
 * customer and warehouse. The same window also holds the user and user-group grids. Each Load
 * method builds a fresh policy object from the window's Tag and detaches the shared
 * Datatable_RowChanged handler from the old table. It then queries for the user selected in
 * datagridUser using that list's own filter, sort and paging fields, rebinds the grid, syncs the
 * header checkbox and reattaches the handler. The delete methods drop a never-saved row outright,
 * or mark a saved row disabled and flag it through SetDMLIndicator, keeping boolSave in step.
 * ListReferenceLOV opens a modal pick list chosen by the sender. Afterwards it either reloads the
 * dependent lists or writes the chosen value into the current grid row, and
 * GsControlUpdated.boolUpdate ties these steps together.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using GSValidationManager;
using GSEncyptionManager;
using Evtaren.G8Proxy.Server;
using Evtaren.UserControls;

namespace BrabeRix
{
    public partial class Users : Window
    {
        #region APPLICATION ACCESS

        /// <summary>
        /// Reloads the application access grid for the user selected in datagridUser; when no user
        /// row is selected the search still runs, with an empty user id. The page is bounded by
        /// intAPPRecordFrom and intAPPRecordTo, and the total count comes back in
        /// intAPPTotalRecord.
        /// </summary>
        private void LoadAPPList()
        {            
            // Keeps the grid's previous selection so LoadData can restore it after the reload; on
            // the first load, when no table exists yet, it stays 0.
            int pintIndex = 0;
            string stringUserId = "";

            try
            {
                objAAP = new clsApplicationAccessPolicy(objCommonFunctions.StringInfo(Tag.ToString()));

                if (objDataTableAPP != null)
                {
                    // The handler is removed before the table is replaced and added again only
                    // after a successful load, so after a failed search no table carries it.
                    // Removing a newly built delegate works because delegates compare equal by
                    // target and method.
                    objDataTableAPP.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                    // Read before the grid is rebound, while the old selection is still present.
                    pintIndex = datagridAAP.SelectedIndex;
                    objDataTableAPP = null;
                }

                if (datagridUser.SelectedItem is DataRowView)
                {
                    stringUserId = (datagridUser.SelectedItem as DataRowView).Row["userId"].ToString();
                }

                // The sort argument is the column string and the order string joined with no
                // separator in between, so any spacing must already be inside one of them.
                objDataTableAPP = objAAP.Search(stringUserId, stringAPPExpression, stringAPPShortingColumn + stringAPPShortingOrder, intAPPRecordFrom, intAPPRecordTo, out intAPPTotalRecord, out stringStatus, out stringResult);
                // Only the exact status "SUCCESS" binds the data; any other status shows
                // stringResult and empties the grid.
                if (stringStatus == "SUCCESS")
                    {
                        objCommonFunctions.LoadData(datagridAAP, objDataTableAPP, null, pintIndex);
                        if (objCheckBoxAPPHeader != null)
                        {
                            // The header is checked only when the table has at least one row and
                            // every row has access = 'Enabled'. For example, with 3 rows of which
                            // 2 are enabled, 2 differs from 3 and the box is cleared; an empty
                            // table also clears it.
                            if (objDataTableAPP.Rows.Count > 0 && objDataTableAPP.Rows.Count == objDataTableAPP.Select("access = 'Enabled'").Length)
                            {
                                objCheckBoxAPPHeader.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxAPPHeader.IsChecked = false;
                            }
                        }
                        // Attached only after the grid has been loaded and the header set, so
                        // Datatable_RowChanged sees only changes made after this point.
                        objDataTableAPP.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
                        // Refocus here uses objDataGridCurrent, while the other loads pass their
                        // own grid.
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                    // GetDefaultView(null) yields null, so the grid is simply emptied.
                    datagridAAP.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                // Runs whether the load succeeds, fails or throws, clearing the shared flag that
                // the delete methods set to true.
                GsControlUpdated.boolUpdate = false;
            }
        }

        #endregion

        #region BU ACCESS

        /// <summary>
        /// Same reload pattern as the application list, but for business units. It also recovers
        /// the user's default BU from the returned rows.
        /// </summary>
        private void LoadBUList()
        {
            int pintIndex = 0;
            string stringUserId = "";

            try
            {
                objBU = new BUDataAccessPolicy(objCommonFunctions.StringInfo(Tag.ToString()));

                if (objDataTableBU != null)
                {
                    objDataTableBU.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                    pintIndex = datagridBUAP.SelectedIndex;
                    objDataTableBU = null;
                }

                if (datagridUser.SelectedItem is DataRowView)
                {
                    stringUserId = (datagridUser.SelectedItem as DataRowView).Row["userId"].ToString();
                }

                // Uses SearchBunit with the BU filter, sort and paging fields; intBUTotalRecord
                // receives the total.
                objDataTableBU = objBU.SearchBunit(stringUserId, stringBUExpression, stringBUShortingColumn + stringBUShortingOrder, intBURecordFrom, intBURecordTo, out intBUTotalRecord, out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    objCommonFunctions.LoadData(datagridBUAP, objDataTableBU, null, pintIndex);

                    // Picks the rows whose default column is not an empty string; when several
                    // match, only the first in table order supplies the default.
                    DataRow[] drAccess = objDataTableBU.Select("default <> ''");
                    if (drAccess.Length > 0)
                    {
                        // The chained assignment keeps stringDefaultBU equal to the text box.
                        // ListReferenceLOV compares the two later to decide whether the default
                        // was changed and a save is needed.
                        stringDefaultBU = txtDefaultBU.Text = drAccess[0]["default"].ToString();
                    }
                    else
                    {
                        stringDefaultBU = txtDefaultBU.Text = "";
                    }

                    if (objCheckBoxBUHeader != null)
                    {
                        // The BU table tests the accessRights column, not access as the
                        // application table does.
                        if (objDataTableBU.Rows.Count > 0 && objDataTableBU.Rows.Count == objDataTableBU.Select("accessRights = 'Enabled'").Length)
                        {
                            objCheckBoxBUHeader.IsChecked = true;
                        }
                        else
                        {
                            objCheckBoxBUHeader.IsChecked = false;
                        }
                    }

                    objDataTableBU.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
                    // Focus is restored on datagridBUAP itself.
                    objCommonFunctions.DataGridControlRetriveFocus(datagridBUAP, objFrameworkElementCurrent);
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                    datagridBUAP.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                GsControlUpdated.boolUpdate = false;
            }
        }

        #endregion

        #region CUSTOMER ACCESS

        /// <summary>
        /// Customer access depends on an application and a BU. When either txtApplication or txtBU
        /// is blank after trimming, for example holding only spaces, the grid is emptied without a
        /// query. In that case the previous table and its RowChanged handler are left untouched.
        /// </summary>
        private void LoadCustomersList()
        {
            int pintIndex = 0;
            string stringUserid = "";

            try
            {
                if (txtApplication.Text.Trim().Length > 0 && txtBU.Text.Trim().Length > 0)
                {

                    objUserCus = new CusDataAccessPolicy(objCommonFunctions.StringInfo(Tag.ToString()));

                    if (objDataTableCus != null)
                    {
                        objDataTableCus.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                        pintIndex = datagridCustomer.SelectedIndex;
                        objDataTableCus = null;
                    }

                    if (datagridUser.SelectedItem is DataRowView)
                    {
                        stringUserid = (datagridUser.SelectedItem as DataRowView).Row["userId"].ToString();
                    }

                    // Besides the user id, the trimmed application and BU texts narrow the search.
                    objDataTableCus = objUserCus.Search(stringUserid, txtApplication.Text.Trim(), txtBU.Text.Trim(), stringCusExpression, stringCusShortingColumn + stringCusShortingOrder, intCusRecordFrom, intCusRecordTo, out intCusTotalRecord, out stringStatus, out stringResult);
                    if (stringStatus == "SUCCESS")
                    {
                        objCommonFunctions.LoadData(datagridCustomer, objDataTableCus, null, pintIndex);

                        // As for BUs, the first row with a non-empty default supplies the default
                        // customer, and stringDefaultCUS tracks it for change detection.
                        DataRow[] drAccess = objDataTableCus.Select("default <> ''");
                        if (drAccess.Length > 0)
                        {
                            stringDefaultCUS = txtDefaultCustomer.Text = drAccess[0]["default"].ToString();
                        }
                        else
                        {
                            stringDefaultCUS = txtDefaultCustomer.Text = "";
                        }

                        if (objCheckBoxCusHeader != null)
                        {
                            // Checked only when the table is non-empty and every row's
                            // accessRights is 'Enabled'.
                            if (objDataTableCus.Rows.Count > 0 && objDataTableCus.Rows.Count == objDataTableCus.Select("accessRights = 'Enabled'").Length)
                            {
                                objCheckBoxCusHeader.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxCusHeader.IsChecked = false;
                            }
                        }

                        objDataTableCus.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
                        objCommonFunctions.DataGridControlRetriveFocus(datagridCustomer, objFrameworkElementCurrent);
                        // Runs only after a successful load.
                        CustomerPageSettings();
                    }
                    else
                    {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                        datagridCustomer.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                    }
                }
                else
                {
                    datagridCustomer.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                GsControlUpdated.boolUpdate = false;
            }
        }

        #endregion

        #region WAREHOUSE ACCESS

        /// <summary>
        /// Mirrors LoadCustomersList for warehouses, driven by txtWarApplication and txtWarBU
        /// instead. Both must be non-blank or the grid is cleared without a query.
        /// </summary>
        private void LoadWarehouseList()
        {
            int pintIndex = 0;
            string stringUserid = "";

            try
            {
                if (txtWarApplication.Text.Trim().Length > 0 && txtWarBU.Text.Trim().Length > 0)
                {

                    objUserWar = new WarDataAccessPolicy(objCommonFunctions.StringInfo(Tag.ToString()));

                    if (objDataTableWar != null)
                    {
                        objDataTableWar.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                        pintIndex = datagridWarehouse.SelectedIndex;
                        objDataTableWar = null;
                    }

                    if (datagridUser.SelectedItem is DataRowView)
                    {
                        stringUserid = (datagridUser.SelectedItem as DataRowView).Row["userId"].ToString();
                    }

                    // The trimmed warehouse application and BU texts are passed as extra filters
                    // next to the user id.
                    objDataTableWar = objUserWar.Search(stringUserid, txtWarApplication.Text.Trim(), txtWarBU.Text.Trim(), stringWarExpression, stringWarShortingColumn + stringWarShortingOrder, intWarRecordFrom, intWarRecordTo, out intWarTotalRecord, out stringStatus, out stringResult);
                    if (stringStatus == "SUCCESS")
                    {
                        objCommonFunctions.LoadData(datagridWarehouse, objDataTableWar, null, pintIndex);

                        DataRow[] drAccess = objDataTableWar.Select("default <> ''");
                        if (drAccess.Length > 0)
                        {
                            // stringDefaultWAR is kept equal to the text box so a later change of
                            // the default can be detected.
                            stringDefaultWAR = txtDefaultWarehouse.Text = drAccess[0]["default"].ToString();
                        }
                        else
                        {
                            stringDefaultWAR = txtDefaultWarehouse.Text = "";
                        }

                        if (objCheckBoxWarHeader != null)
                        {
                            if (objDataTableWar.Rows.Count > 0 && objDataTableWar.Rows.Count == objDataTableWar.Select("accessRights = 'Enabled'").Length)
                            {
                                objCheckBoxWarHeader.IsChecked = true;
                            }
                            else
                            {
                                objCheckBoxWarHeader.IsChecked = false;
                            }
                        }

                        objDataTableWar.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
                        objCommonFunctions.DataGridControlRetriveFocus(datagridWarehouse, objFrameworkElementCurrent);
                        // Runs only after a successful load.
                        WarehousePageSettings();
                    }
                    else
                    {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                        datagridWarehouse.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                    }
                }
                else
                {
                    datagridWarehouse.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                GsControlUpdated.boolUpdate = false;
            }
        }

        #endregion

        #region EVENTS

        /// <summary>
        /// Removes the selected user from the user grid. With no selection the cast path throws,
        /// and the catch shows the exception instead.
        /// </summary>
        private void DeleteUser()
        {
            try
            {
                objDataRow = ((DataRowView)datagridUser.SelectedItem).Row;
                // An Added row has never been saved, so it is removed from the table instead of
                // being disabled. If no remaining row carries DML_Indicator 'I' or 'U', nothing is
                // left to save and boolSave is cleared. For example, removing the only inserted
                // row from an otherwise unchanged table gives a count of 0.
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableUsers.Rows.Remove(objDataRow);
                    if (objDataTableUsers.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    // A saved user is kept but marked disabled, and this table uses the uppercase
                    // value. SetDMLIndicator then flags the row so a save will pick it up.
                    objDataRow["accountEnabled"] = "DISABLED";
                    GsControlUpdated.boolUpdate = true;
                    SetDMLIndicator(objDataRow);
                    boolSave = true;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// Same remove-or-disable rule for the user-group grid, disabling through the access
        /// column.
        /// </summary>
        private void DeleteUserGroup()
        {
            try
            {
                objDataRow = ((DataRowView)datagridUserGroup.SelectedItem).Row;
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableGroup.Rows.Remove(objDataRow);
                    if (objDataTableGroup.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    objDataRow["access"] = "Disabled";
                    GsControlUpdated.boolUpdate = true;
                    SetDMLIndicator(objDataRow);
                    boolSave = true;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        #region APPLICATION OBJECT ACCESS GRID

        /// <summary>
        /// Same remove-or-disable rule for the application access grid, disabling through the
        /// access column.
        /// </summary>
        private void DeleteApplication()
        {
            try
            {
                objDataRow = ((DataRowView)datagridAAP.SelectedItem).Row;
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableAPP.Rows.Remove(objDataRow);
                    if (objDataTableAPP.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    objDataRow["access"] = "Disabled";
                    GsControlUpdated.boolUpdate = true;
                    SetDMLIndicator(objDataRow);
                    boolSave = true;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        #endregion

        #region BU OBJECT ACCESS GRID

        /// <summary>
        /// Same remove-or-disable rule for the BU grid, disabling through the accessRights column.
        /// </summary>
        private void DeleteBU()
        {
            try
            {
                objDataRow = ((DataRowView)datagridBUAP.SelectedItem).Row;
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableBU.Rows.Remove(objDataRow);
                    if (objDataTableBU.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    objDataRow["accessRights"] = "Disabled";
                    GsControlUpdated.boolUpdate = true;
                    SetDMLIndicator(objDataRow);
                    boolSave = true;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        #endregion

        #region CUSTOMER ACCESS POLICY

        /// <summary>
        /// Same remove-or-disable rule for the customer grid, disabling through accessRights.
        /// </summary>
        private void DeleteCustomer()
        {
            try
            {
                objDataRow = ((DataRowView)datagridCustomer.SelectedItem).Row;
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableCus.Rows.Remove(objDataRow);
                    if (objDataTableCus.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    objDataRow["accessRights"] = "Disabled";
                    GsControlUpdated.boolUpdate = true;
                    SetDMLIndicator(objDataRow);
                    boolSave = true;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        #endregion

        #region WAREHOUSE ACCESS POLICY

        /// <summary>
        /// Same remove-or-disable rule for the warehouse grid, disabling through accessRights.
        /// </summary>
        private void DeleteWarehouse()
        {
            try
            {
                objDataRow = ((DataRowView)datagridWarehouse.SelectedItem).Row;
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableWar.Rows.Remove(objDataRow);
                    if (objDataTableWar.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    objDataRow["accessRights"] = "Disabled";
                    GsControlUpdated.boolUpdate = true;
                    SetDMLIndicator(objDataRow);
                    boolSave = true;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        #endregion

        /// <summary>
        /// Opens the ListOfValues pick list for the text box in sender. When ShowSingleWindow
        /// reports that "wndHelpWindow" is already open, nothing else happens. The sender decides
        /// the id and name columns, the field source and any parent filter. boolButton tells the
        /// grid-editing path which column should receive focus afterwards.
        /// </summary>
        private void ListReferenceLOV(object sender, bool boolButton)
        {
            bool boolShowSingleWindow;
            ListOfValues objList = null;
            try
            {
                // The wait cursor is restored in the finally block even when an exception is
                // shown.
                Cursor = Cursors.Wait;
                boolShowSingleWindow = CommonFunctions.ShowSingleWindow("wndHelpWindow");
                if (!boolShowSingleWindow)
                {
                    objList = new ListOfValues();
                    objList.Owner = this;

                    // Branches are tried in order, and the Tag test for "defaultApplication" comes
                    // before the checks against txtDefaultBU and later boxes. Any box tagged that
                    // way therefore gets the Services source.
                    if (sender == txtLanguage)
                    {
                        objList._stringID = "id";
                        objList._stringName = "languageName";
                        (sender as GsTextBox).GsFieldSource = "Language";
                    }
                    else if (sender == txtDefaultDashBoard)
                    {
                        objList._stringID = "componentId";
                        objList._stringName = "title";
                        (sender as GsTextBox).GsFieldSource = "Components";
                        // Limits the components offered to those whose serviceId is BI_DASHBOARD.
                        objList._stringParentExpression = "serviceId ='BI_DASHBOARD'";
                    }
                    else if (sender == txtManager)
                    {
                        objList._stringID = "userId";
                        objList._stringName = "userName";
                        (sender as GsTextBox).GsFieldSource = "Users";
                    }
                    else if ((sender as GsTextBox).Tag != null && (sender as GsTextBox).Tag.ToString() == "defaultApplication")
                    {
                        objList._stringID = "serviceId";
                        objList._stringName = "description";
                        (sender as GsTextBox).GsFieldSource = "Services";
                    }
                    else if (sender == txtDefaultBU)
                    {
                        objList._stringID = "bu_id";
                        objList._stringName = "bu_name";
                        (sender as GsTextBox).GsFieldSource = "BUDAP";
                        // Single quotes are doubled so the user id stays a valid quoted literal in
                        // the filter expression; for example ab'c becomes ab''c.
                        objList._stringParentExpression = "userId = '" + txtID.Text.Trim().Replace("'", "''") + "'";
                        // Along with the filter, the dialog also receives the BU access table
                        // currently loaded in the grid.
                        objList._objDataTableAccess = objDataTableBU;
                    }
                    else if (sender == txtDefaultCustomer)
                    {
                        objList._stringID = "cus_id";
                        objList._stringName = "cus_name";
                        (sender as GsTextBox).GsFieldSource = "CUSDAP";
                        // Customers are filtered by user, customer application and customer BU
                        // together, each value quote-escaped.
                        objList._stringParentExpression = "userId = '" + txtID.Text.Trim().Replace("'", "''") + "' AND appId ='" + txtApplication.Text.Trim().Replace("'", "''") + "' AND BeId ='" + txtBU.Text.Trim().Replace("'", "''") + "'";
                        objList._objDataTableAccess = objDataTableCus;
                    }
                    else if (sender == txtDefaultWarehouse)
                    {
                        objList._stringID = "war_id";
                        objList._stringName = "war_name";
                        (sender as GsTextBox).GsFieldSource = "WARDUP";
                        // Warehouses are filtered by user and the warehouse application and BU
                        // boxes, each value quote-escaped.
                        objList._stringParentExpression = "userId = '" + txtID.Text.Trim().Replace("'", "''") + "' AND appId ='" + txtWarApplication.Text.Trim().Replace("'", "''") + "' AND BeId ='" + txtWarBU.Text.Trim().Replace("'", "''") + "'";
                        objList._objDataTableAccess = objDataTableWar;
                    }
                    else if (sender == txtApplication || sender == txtApplicationBU || sender == txtWarApplication)
                    {
                        // All three application boxes share the APPDAP source, filtered only by
                        // the user id.
                        objList._stringID = "appId";
                        objList._stringName = "App_Name";
                        (sender as GsTextBox).GsFieldSource = "APPDAP";
                        objList._stringParentExpression = "userId = '" + txtID.Text.Trim().Replace("'", "''") + "'";
                    }
                    else if (sender == txtBU || sender == txtWarBU)
                    {
                        objList._stringID = "bu_id";
                        objList._stringName = "bu_name";
                        (sender as GsTextBox).GsFieldSource = "BUDAP";
                        // txtBU and txtWarBU share the BUDAP source filtered by user id. Unlike
                        // txtDefaultBU, they pass no access table.
                        objList._stringParentExpression = "userId = '" + txtID.Text.Trim().Replace("'", "''") + "'";
                    }
                    else
                    {
                        // Fallback columns; no GsFieldSource is assigned here, so the text box
                        // keeps whatever source it already had.
                        objList._stringID = "refId";
                        objList._stringName = "description";
                    }

                    objList._objGsTextBox = sender as GsTextBox;

                    // ShowDialog blocks until the list closes; from then on the sender's text is
                    // read as the picked value.
                    objList.ShowDialog();

                    // VALIDATION INCASE OF CHANGE
                    if ((sender as FrameworkElement).Parent is Grid)
                    {
                        // Boxes placed directly in a Grid are form fields and are handled here;
                        // other boxes count as in-grid editors and take the else branch below.
                        // Each form field is compared with its stored value, and only a real
                        // change triggers work.
                        if (sender == txtApplicationBU && txtApplicationBU.Text.Trim() != stringAppBU)
                        {
                            txtDefaultBU.Text = "";
                            LoadBUList();
                        }
                        else if (sender == txtApplication && txtApplication.Text.Trim() != stringCustomerAppID)
                        {
                            // A new customer application invalidates the chosen BU, its
                            // description and the default customer, so all are cleared before
                            // reloading.
                            txtBU.Text = "";
                            txtBU.GsDescription = "";
                            txtDefaultCustomer.Text = "";
                            LoadCustomersList();
                        }
                        else if (sender == txtBU && txtBU.Text.Trim() != stringCustomerBU)
                        {
                            // A new customer BU keeps the application but invalidates the default
                            // customer.
                            txtDefaultCustomer.Text = "";
                            LoadCustomersList();
                        }
                        else if (sender == txtWarApplication && txtWarApplication.Text.Trim() != stringWarehouseAppID)
                        {
                            // Same cascade for warehouses: a new application clears the warehouse
                            // BU, its description and the default warehouse.
                            txtWarBU.Text = "";
                            txtWarBU.GsDescription = "";
                            txtDefaultWarehouse.Text = "";
                            LoadWarehouseList();
                        }
                        else if (sender == txtWarBU && txtWarBU.Text.Trim() != stringWarehouseBU)
                        {
                            txtDefaultWarehouse.Text = "";
                            LoadWarehouseList();
                        }
                        else if (sender == txtDefaultBU && stringDefaultBU != txtDefaultBU.Text.Trim() || sender == txtDefaultCustomer && stringDefaultCUS != txtDefaultCustomer.Text.Trim() || sender == txtDefaultWarehouse && stringDefaultWAR != txtDefaultWarehouse.Text.Trim())
                        {
                            // Each sender test pairs with its own change test, because && binds
                            // tighter than ||. A change to any one of the three defaults marks the
                            // window as needing a save.
                            boolSave = true;
                        }
                    }
                    else if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        // For an in-grid editor with a selected row, the trimmed text is written
                        // into the column named by the box's Tag. The button path then focuses
                        // that same column.
                        if (boolButton)
                        {
                            btnLOV.IsEnabled = false;
                            imgLOV.Visibility = Visibility.Hidden;
                            (objDataGridCurrent.SelectedItem as DataRowView).Row[(sender as GsTextBox).Tag.ToString()] = (sender as GsTextBox).Text.Trim();

                            objCommonFunctions.DataGridControlFocus(objDataGridCurrent, (sender as GsTextBox).Tag.ToString());
                        }
                        else
                        {
                            (objDataGridCurrent.SelectedItem as DataRowView).Row[(sender as GsTextBox).Tag.ToString()] = (sender as GsTextBox).Text.Trim();

                            // The keyboard path refocuses the column named by
                            // objFrameworkElementCurrent's Tag. GotFocus is detached around the
                            // move so DataGrid_GotFocus does not run for this programmatic focus
                            // change.
                            objDataGridCurrent.GotFocus -= new RoutedEventHandler(DataGrid_GotFocus);
                            objCommonFunctions.DataGridControlFocus(objDataGridCurrent, ((objFrameworkElementCurrent as GsTextBox).Tag).ToString());
                            objDataGridCurrent.GotFocus += new RoutedEventHandler(DataGrid_GotFocus);

                            btnLOV.IsEnabled = false;
                            imgLOV.Visibility = Visibility.Hidden;
                        }
                    }
                    (sender as GsTextBox).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    // In every path the LOV button and image end up hidden and disabled, and the
                    // picked text is published through the static CommonFunctions.stringID.
                    btnLOV.IsEnabled = false;
                    imgLOV.Visibility = Visibility.Hidden;
                    CommonFunctions.stringID = (sender as GsTextBox).Text.Trim();
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                // Drops the dialog reference and restores the arrow cursor even when an exception
                // was shown.
                objList = null;
                Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Checks the element being edited before a key is processed. A failed Validator check
        /// returns focus to the element and marks the key handled, so it goes no further. Only when
        /// that check passes and the element is a GsTextBox does ValidateValues run, and its result
        /// decides Handled. With no current element, the key is left unhandled.
        /// </summary>
        private void ValidatePreviewKeyDown(KeyEventArgs e)
        {
            GsTextBox objGsTextBox = null;

            try
            {
                if (objFrameworkElementCurrent != null)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        objGsTextBox = objFrameworkElementCurrent as GsTextBox;
                    }

                    // A new ValidationManager is created on each key press.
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
                ex = null;
            }
            finally
            {
                objGsTextBox = null;
            }
        }

        #endregion        
    }
}
