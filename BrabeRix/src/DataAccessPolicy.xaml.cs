/*
 * Lets the user view, search and save access-policy data across ten grids. Five master lists
 * (groups, applications, business units, customers and warehouses) each pair with a
 * user-assignment list. Each grid has its own filter expression, sort column and direction, record
 * window and total count. objDataGridCurrent decides which set of state the Find button acts on.
 * Find works in two clicks: the first replaces the grid with one blank query row, and the second
 * turns that row into a filter and reloads. Save writes pending user-assignment rows in a fixed
 * order, and each stage only runs if every earlier stage succeeded.
 */
using GSValidationManager;
using Evtaren.G8Proxy.Server;
using Evtaren.UserControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for DataAccessPolicy.xaml
    /// </summary>
    public partial class DataAccessPolicy : Window
    {
        private CommonFunctions objCommonFunctions;
        private ValidationManager objValidationManager;
        private DataRow objDataRow;
        /// <summary>
        /// Status and messages returned through the out parameters of every Save call. Each stage
        /// in BtnEdit_Click reuses them, so after a save sequence they describe only the last stage
        /// that ran.
        /// </summary>
        string stringStatus = string.Empty;
        string[] stringResult;
        string stringCustomerAppID;
        string stringCustomerBU;
        string stringWarehouseAppID;
        string stringWarehouseBU;
        /// <summary>
        /// Page size read from the PageRowCount app setting. A Find resets each grid's record
        /// window to 1..intMaxRow. Convert.ToInt32 turns a missing (null) setting into 0.
        /// </summary>
        int intMaxRow = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);
        /// <summary>
        /// Marks edits waiting to be saved. The shown code clears it after a fully successful save
        /// and after a completed search. While it is true, closing the window or starting a search
        /// first asks SaveConfirmation.
        /// </summary>
        bool boolSave;
        /// <summary>
        /// True between the first and second Find click, while the current grid holds only the
        /// blank query row. The Save, Delete and first-Find paths are skipped in this state.
        /// </summary>
        bool boolSearch;
        bool boolMouseDoubleTemp;
        int intLastSelectedIndex;
        /// <summary>
        /// Grid that the toolbar actions target. It is compared by reference against each named
        /// grid to pick which table, expression and paging fields to use. It starts as the group
        /// grid and becomes the application grid once the window has loaded.
        /// </summary>
        DataGrid objDataGridCurrent;
        /// <summary>
        /// Editor element tracked as current. Closing validates it when it is a GsTextBox, and the
        /// LOV button passes it to ListReferenceLOV.
        /// </summary>
        FrameworkElement objFrameworkElementCurrent;
        MessageBoxResult objMessageBoxResult;

        #region Group

        Groups objGroups;
        DataTable objDataTableGroups;
        /// <summary>
        /// Filter built by Find from the query row, such as "groupId Like 'A%' ". An empty string
        /// means no filter. Every Find search resets it along with the other nine expressions.
        /// </summary>
        string stringGroupExpression = "";
        /// <summary>
        /// Sort column and direction for the group list. The direction keeps its leading space, as
        /// in " ASC".
        /// </summary>
        string stringGroupShortingColumn = "groupId";
        string stringGroupShortingOrder = " ASC";
        /// <summary>
        /// Record window for paging the group list. It starts at 1..PageRowCount, so with
        /// PageRowCount 50 it is 1..50. A Find search resets it to 1..intMaxRow.
        /// </summary>
        int intGroupRecordFrom = 1;
        int intGroupRecordTo = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);
        int intGroupTotalRecord;

        #endregion

        #region Applications

        /// <summary>
        /// The application, business unit, customer and warehouse regions below repeat the group
        /// pattern: a data object, its DataTable, a filter, a sort column and direction, a record
        /// window and a total count.
        /// </summary>
        Applications objApplications;
        DataTable objDataTableApplications;
        string stringApplicationsExpression = "";
        string stringApplicationsShortingColumn = "appId";
        string stringApplicationsShortingOrder = " ASC";
        int intApplicationsRecordFrom = 1;
        int intApplicationsRecordTo = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);
        int intApplicationsTotalRecord;

        #endregion

        #region BusinessUnit

        BusinessUnit objBusinessUnit;
        DataTable objDataTableBusinessUnit;
        string stringBusinessUnitExpression = "";
        string stringBusinessUnitShortingColumn = "bu_id";
        string stringBusinessUnitShortingOrder = " ASC";
        int intBusinessUnitRecordFrom = 1;
        int intBusinessUnitRecordTo = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);
        int intBusinessUnitTotalRecord;

        #endregion

        #region Customers

        /// <summary>
        /// The same CusDataAccessPolicy type serves both the customer list here and the
        /// user-customer rows in objUserCustomers.
        /// </summary>
        CusDataAccessPolicy objCustomers;
        DataTable objDataTableCustomers;
        string stringCustomersExpression = "";
        string stringCustomersShortingColumn = "cus_id";
        string stringCustomersShortingOrder = " ASC";
        int intCustomersRecordFrom = 1;
        int intCustomersRecordTo = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);
        int intCustomersTotalRecord;

        #endregion

        #region Warehouse

        /// <summary>
        /// The same WarDataAccessPolicy type serves both the warehouse list here and the
        /// user-warehouse rows in objUserWarehouse.
        /// </summary>
        WarDataAccessPolicy objWarehouse;
        DataTable objDataTableWarehouse;
        string stringWarehouseExpression = "";
        string stringWarehouseShortingColumn = "war_id";
        string stringWarehouseShortingOrder = " ASC";
        int intWarehouseRecordFrom = 1;
        int intWarehouseRecordTo = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);
        int intWarehouseTotalRecord;

        #endregion

        #region UserGroup

        /// <summary>
        /// The five user-assignment regions follow the same pattern. All of them sort by userId in
        /// ascending order by default.
        /// </summary>
        UserGroups objUserGroups;
        DataTable objDataTableUserGroups;
        string stringUserGroupExpression = "";
        string stringUserGroupShortingColumn = "userId";
        string stringUserGroupShortingOrder = " ASC";
        int intUserGroupRecordFrom = 1;
        int intUserGroupRecordTo = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);
        int intUserGroupTotalRecord;

        #endregion

        #region UserApplications

        clsApplicationAccessPolicy objUserApplications;
        DataTable objDataTableUserApplications;
        string stringUserApplicationsExpression = "";
        string stringUserApplicationsShortingColumn = "userId";
        string stringUserApplicationsShortingOrder = " ASC";
        int intUserApplicationsRecordFrom = 1;
        int intUserApplicationsRecordTo = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);
        int intUserApplicationsTotalRecord;

        #endregion

        #region UserBusinessUnit

        BUDataAccessPolicy objUserBusinessUnit;
        DataTable objDataTableUserBusinessUnit;
        string stringUserBusinessUnitExpression = "";
        string stringUserBusinessUnitShortingColumn = "userId";
        string stringUserBusinessUnitShortingOrder = " ASC";
        int intUserBusinessUnitRecordFrom = 1;
        int intUserBusinessUnitRecordTo = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);
        int intUserBusinessUnitTotalRecord;

        #endregion

        #region UserCustomers

        CusDataAccessPolicy objUserCustomers;
        DataTable objDataTableUserCustomers;
        string stringUserCustomersExpression = "";
        string stringUserCustomersShortingColumn = "userId";
        string stringUserCustomersShortingOrder = " ASC";
        int intUserCustomersRecordFrom = 1;
        int intUserCustomersRecordTo = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);
        int intUserCustomersTotalRecord;

        #endregion

        #region UserWarehouse

        WarDataAccessPolicy objUserWarehouse;
        DataTable objDataTableUserWarehouse;
        string stringUserWarehouseExpression = "";
        string stringUserWarehouseShortingColumn = "userId";
        string stringUserWarehouseShortingOrder = " ASC";
        int intUserWarehouseRecordFrom = 1;
        int intUserWarehouseRecordTo = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);
        int intUserWarehouseTotalRecord;

        #endregion

        #region CheckBoxDataGridHeaderItems

        /// <summary>
        /// One header checkbox for each of the five user-assignment grids.
        /// </summary>
        CheckBox objCheckBoxUserGroupHeader;
        CheckBox objCheckBoxUserApplicationsHeader;
        CheckBox objCheckBoxUserBusinessUnitHeader;
        CheckBox objCheckBoxUserCustomersHeader;
        CheckBox objCheckBoxUserWarehouseHeader;

        #endregion


        /// <summary>
        /// Sets up the window and registers the columns of all ten grids through CommonFunctions.
        /// The window Tag and "id" are passed to AddDataGridColumn together with the grids.
        /// </summary>
        public DataAccessPolicy()
        {
            // Created before the try block so that the catch can report errors through
            // ShowException even if InitializeComponent throws.
            objCommonFunctions = new CommonFunctions(this);
            try
            {
                InitializeComponent();
                this.objCommonFunctions.WindowHeight(this);
                this.objDataGridCurrent = this.datagridGroup;
                // Tag is read with ToString(), so the XAML must set a Tag before this runs or the
                // call throws inside the try.
                this.objCommonFunctions.AddDataGridColumn(this.Tag.ToString(), new DataGrid[] { datagridUserGroup, datagridUserApplication, datagridUserBU, datagridUserCustomers, datagridUserWarehouse,
                                                                datagridGroup, datagridApplication, datagridBusinessUnit, datagridCustomer, datagridWarehouse}, "id", this);
            }
            catch (Exception Ex)
            {
                this.objCommonFunctions.ShowException(Ex);
            }
        }

        /// <summary>
        /// Loads the group, application and business unit lists and the user-application list (entering
        /// the Groups tab loads only the users of the selected group, so its list is loaded here too).
        /// After that the application grid becomes current, matching the tab that is shown.
        /// </summary>
        private void WindowSecurity_Loaded(object sender, RoutedEventArgs e)
        {
            // The wait cursor is restored in finally, even when one of the loads throws part way
            // through.
            this.Cursor = Cursors.Wait;
            try
            {
                this.Topmost = false;
                LoadGroupList();
                LoadApplicationList();
                LoadBusinessUnitList();
                LoadUserApplicationList();
                this.objDataGridCurrent = this.datagridApplication;
                objCommonFunctions.ShowTaskbar(this);
            }
            catch (Exception Ex)
            {
                this.objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Decides whether the window may close by setting e.Cancel. An editor that fails
        /// validation or unsaved edits can keep the window open.
        /// </summary>
        private void WindowSecurity_Closing(object sender, CancelEventArgs e)
        {
            bool boolValidation = false;
            try
            {
                // Only a GsTextBox current editor is validated. For any other element
                // boolValidation stays false and the save checks below decide.
                if (objFrameworkElementCurrent is GsTextBox)
                {
                    boolValidation = ValidateValues(objFrameworkElementCurrent as GsTextBox);
                }

                if (!boolValidation)
                {
                    // Focus() is called before boolSave is tested, so focus moves to the Save
                    // button on every close attempt. With pending edits and focus taken,
                    // SaveConfirmation's result decides whether the close is cancelled.
                    if (btnSave.Focus() && boolSave)
                    {
                        e.Cancel = SaveConfirmation();
                    }
                    else if (!boolSave)
                    {
                        e.Cancel = false;
                    }
                    else if (!boolSearch)
                    {
                        // Reached when edits are pending but the Save button did not take focus.
                        // Outside search mode the close is cancelled. In search mode e.Cancel is
                        // left as it was.
                        e.Cancel = true;
                    }
                }
                else
                {
                    e.Cancel = true;
                }
                // Runs for every outcome, after e.Cancel has been set, so the helper can see
                // whether the close goes ahead.
                objCommonFunctions.ParentShowInTaskbar(this, e);
            }
            catch (Exception Ex)
            {
                this.objCommonFunctions.ShowException(Ex);
            }
        }

        private void WindowSecurity_Closed(object sender, EventArgs e)
        { }

        /// <summary>
        /// Opens the shortcut-key dialog when the configured App.objShortcutKey is released. The
        /// dialog is not opened when ShowSingleWindow returns true for its name.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            ShortCutKeys objShortCutKeys;
            try
            {
                this.Cursor = Cursors.Wait;
                if (e.Key == App.objShortcutKey && !CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                {
                    objShortCutKeys = new ShortCutKeys();
                    // Hands this window's command bindings to the dialog before it is shown.
                    objShortCutKeys._objCommandBindingCol = this.CommandBindings;
                    objShortCutKeys.Owner = this;
                    objShortCutKeys.Topmost = true;
                    // ShowDialog blocks until the dialog closes. The finally block then drops the
                    // reference and restores the cursor.
                    objShortCutKeys.ShowDialog();
                }
            }
            catch (Exception Ex)
            {
                this.objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                objShortCutKeys = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.WindowState == WindowState.Minimized)
                {
                    if (this.Owner != null)
                    { }
                }
                else if (this.WindowState == WindowState.Normal)
                {
                    // A restore to Normal is turned straight into Maximized, so the window moves
                    // only between maximized and minimized.
                    this.WindowState = WindowState.Maximized;
                }
            }
            catch (Exception Ex)
            {
                this.objCommonFunctions.ShowException(Ex);
            }
        }

        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (!boolSearch && btnNew.Focus())
                {
                }
            }
            catch (Exception Ex)
            {
                this.objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Saves pending user-assignment rows in this order: groups, applications, business units,
        /// customers, warehouses. Each stage runs only if every earlier stage returned true. The
        /// business unit, customer and warehouse stages also need earlier grids to pass
        /// DAPEmptyVerification. If the group save returns false, every later stage is skipped, no
        /// success message appears and boolSave stays true.
        /// </summary>
        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            bool boolResult = true;
            bool boolNextResult = true;
            bool boolUserBusinessUnitResult = true;
            bool boolUserCustomersResult = true;
            bool boolUserWarehouseResult = true;
            bool boolUserBusinessUnitEmptyResult = false;
            bool boolUserCustomersEmptyResult = false;
            bool boolUserWarehouseEmptyResult = false;
            try
            {
                if (!boolSearch)
                {
                    // Focus() is called before boolSave is tested, so focus leaves the current
                    // editor on every click. The save only proceeds if the Save button took focus
                    // and edits are pending.
                    if (btnSave.Focus() && boolSave)
                    {
                        // Only rows marked 'I' or 'U' in DML_INDICATOR count as pending. A table
                        // with no such rows is skipped, and its result flag keeps its initial
                        // true.
                        if ((objDataTableUserGroups != null) && (objDataTableUserGroups.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0) && boolSave)
                        {
                            boolResult = this.objUserGroups.Save(objDataTableUserGroups, out stringStatus, out stringResult);
                            // The status string is checked apart from the returned bool. A
                            // non-SUCCESS status shows stringResult, while the returned bool alone
                            // gates the later stages.
                            if (stringStatus != "SUCCESS")
                            {
                                objCommonFunctions.ShowErrorMessage(stringResult);
                            }
                        }
                        if (boolResult && (objDataTableUserApplications != null) && (objDataTableUserApplications.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0) && boolSave)
                        {
                            boolNextResult = this.objUserApplications.Save(objDataTableUserApplications, out stringStatus, out stringResult);
                            if (stringStatus != "SUCCESS")
                            {
                                objCommonFunctions.ShowErrorMessage(stringResult);
                            }
                        }

                        // This stage and the two after it check the grid with DAPEmptyVerification
                        // before saving. A true result skips this save and also blocks every later
                        // stage and the success message.
                        if (boolResult && (boolNextResult) && (objDataTableUserBusinessUnit != null) && (objDataTableUserBusinessUnit.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0))
                        {
                            boolUserBusinessUnitEmptyResult = objCommonFunctions.DAPEmptyVerification(datagridUserBU);
                            if (boolSave && !boolUserBusinessUnitEmptyResult)
                            {
                                boolUserBusinessUnitResult = this.objUserBusinessUnit.Save(objDataTableUserBusinessUnit, out stringStatus, out stringResult);
                                if (stringStatus != "SUCCESS")
                                {
                                    objCommonFunctions.ShowErrorMessage(stringResult);
                                }
                            }
                        }
                        if (boolResult && (boolNextResult) && (boolUserBusinessUnitResult) && (objDataTableUserCustomers != null) && (objDataTableUserCustomers.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0) && (!boolUserBusinessUnitEmptyResult))
                        {
                            boolUserCustomersEmptyResult = objCommonFunctions.DAPEmptyVerification(datagridUserCustomers);
                            if (boolSave && !boolUserCustomersEmptyResult)
                            {
                                boolUserCustomersResult = this.objUserCustomers.Save(objDataTableUserCustomers, out stringStatus, out stringResult);
                                if (stringStatus != "SUCCESS")
                                {
                                    objCommonFunctions.ShowErrorMessage(stringResult);
                                }
                            }
                        }
                        if (boolResult && (boolNextResult) && (boolUserBusinessUnitResult) && (boolUserCustomersResult) && (objDataTableUserWarehouse != null) && (objDataTableUserWarehouse.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U'").Length > 0) && (!boolUserBusinessUnitEmptyResult) && (!boolUserCustomersEmptyResult))
                        {
                            boolUserWarehouseEmptyResult = objCommonFunctions.DAPEmptyVerification(datagridUserWarehouse);
                            if (boolSave && !boolUserWarehouseEmptyResult)
                            {
                                boolUserWarehouseResult = this.objUserWarehouse.Save(objDataTableUserWarehouse, out stringStatus, out stringResult);
                                if (stringStatus != "SUCCESS")
                                {
                                    objCommonFunctions.ShowErrorMessage(stringResult);
                                }
                            }
                        }
                        // The success message and reload happen only when every stage succeeded
                        // and no emptiness check failed. Otherwise boolSave stays true, so the
                        // pending rows can be saved again.
                        if (boolResult && (boolNextResult) && (boolUserBusinessUnitResult) && (boolUserCustomersResult) && (boolUserWarehouseResult) && (!boolUserBusinessUnitEmptyResult) && (!boolUserCustomersEmptyResult) && (!boolUserWarehouseEmptyResult))
                        {
                            objCommonFunctions.ShowWindowMessage(MessageWindowTypes.SaveTransaction);
                            // Only the user-assignment list on the selected tab (indexes 0–4) is
                            // reloaded. The other tabs keep their current table contents.
                            if (tabUserDAP.SelectedIndex == 0)
                            {
                                LoadUserGroupList();
                            }
                            else if (tabUserDAP.SelectedIndex == 1)
                            {
                                LoadUserApplicationList();
                            }
                            else if (tabUserDAP.SelectedIndex == 2)
                            {
                                LoadUserBusinessUnitList();
                            }
                            else if (tabUserDAP.SelectedIndex == 3)
                            {
                                LoadUserCustomersList();
                            }
                            else if (tabUserDAP.SelectedIndex == 4)
                            {
                                LoadUserWarehouseList();
                            }
                            boolSave = false;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                this.objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (!boolSearch)
                {
                }
            }
            catch (Exception Ex)
            {
                this.objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// On the first click, the current grid and its dependent user grid are cleared and one
        /// blank query row is added for entering criteria. On the second click, with boolSearch
        /// true, the values in that row are turned into a LIKE filter and the lists are reloaded
        /// from the first page.
        /// </summary>
        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            DataRow objDataRow;
            string stringExpression = "";
            try
            {
                if (!boolSearch)
                {
                    if (btnSearch.Focus() && boolSave)
                    {
                        // A true result from SaveConfirmation is stored in e.Handled, and the
                        // check below then skips entering search mode.
                        e.Handled = SaveConfirmation();
                    }
                    if (!e.Handled)
                    {
                        if (this.objDataGridCurrent == this.datagridGroup)
                        {
                            // Clearing a master grid also clears its user-assignment grid, so no
                            // stale assignments stay visible while criteria are entered.
                            this.objDataTableGroups.Clear();
                            this.objDataTableUserGroups.Clear();
                            objDataRow = this.objDataTableGroups.NewRow();
                            // The blank query row gets audit values from FillAuditrialInfo like a
                            // new row. Some columns are then set to empty strings so they start
                            // blank.
                            objCommonFunctions.FillAuditrialInfo(true, objDataRow);
                            objDataRow["delmark"] = "";
                            this.objDataTableGroups.Rows.Add(objDataRow);
                        }
                        else if (this.objDataGridCurrent == this.datagridApplication)
                        {
                            this.objDataTableApplications.Clear();
                            this.objDataTableUserApplications.Clear();
                            objDataRow = this.objDataTableApplications.NewRow();
                            objCommonFunctions.FillAuditrialInfo(true, objDataRow);
                            objDataRow["delmark"] = "";
                            this.objDataTableApplications.Rows.Add(objDataRow);
                        }
                        else if (this.objDataGridCurrent == this.datagridBusinessUnit)
                        {
                            this.objDataTableBusinessUnit.Clear();
                            this.objDataTableUserBusinessUnit.Clear();
                            objDataRow = this.objDataTableBusinessUnit.NewRow();
                            objCommonFunctions.FillAuditrialInfo(true, objDataRow);
                            objDataRow["delmark"] = "";
                            this.objDataTableBusinessUnit.Rows.Add(objDataRow);
                        }
                        else if (this.objDataGridCurrent == this.datagridCustomer)
                        {
                            this.objDataTableCustomers.Clear();
                            this.objDataTableUserCustomers.Clear();
                            objDataRow = this.objDataTableCustomers.NewRow();
                            objCommonFunctions.FillAuditrialInfo(true, objDataRow);
                            this.objDataTableCustomers.Rows.Add(objDataRow);
                        }
                        else if (this.objDataGridCurrent == this.datagridWarehouse)
                        {
                            this.objDataTableWarehouse.Clear();
                            this.objDataTableUserWarehouse.Clear();
                            objDataRow = this.objDataTableWarehouse.NewRow();
                            objCommonFunctions.FillAuditrialInfo(true, objDataRow);
                            this.objDataTableWarehouse.Rows.Add(objDataRow);
                        }
                        else if (this.objDataGridCurrent == this.datagridUserGroup)
                        {
                            this.objDataTableUserGroups.Clear();
                            objDataRow = this.objDataTableUserGroups.NewRow();
                            objCommonFunctions.FillAuditrialInfo(true, objDataRow);
                            objDataRow["delmark"] = "";
                            objDataRow["access"] = "";
                            this.objDataTableUserGroups.Rows.Add(objDataRow);
                        }
                        else if (this.objDataGridCurrent == this.datagridUserApplication)
                        {
                            this.objDataTableUserApplications.Clear();
                            objDataRow = this.objDataTableUserApplications.NewRow();
                            objCommonFunctions.FillAuditrialInfo(true, objDataRow);
                            objDataRow["delmark"] = "";
                            objDataRow["access"] = "";
                            this.objDataTableUserApplications.Rows.Add(objDataRow);
                        }
                        else if (this.objDataGridCurrent == this.datagridUserBU)
                        {
                            this.objDataTableUserBusinessUnit.Clear();
                            objDataRow = this.objDataTableUserBusinessUnit.NewRow();
                            objCommonFunctions.FillAuditrialInfo(true, objDataRow);
                            objDataRow["delmark"] = "";
                            objDataRow["accessRights"] = "";
                            this.objDataTableUserBusinessUnit.Rows.Add(objDataRow);
                        }
                        else if (this.objDataGridCurrent == this.datagridUserCustomers)
                        {
                            this.objDataTableUserCustomers.Clear();
                            objDataRow = this.objDataTableUserCustomers.NewRow();
                            objCommonFunctions.FillAuditrialInfo(true, objDataRow);
                            objDataRow["delmark"] = "";
                            objDataRow["accessRights"] = "";
                            this.objDataTableUserCustomers.Rows.Add(objDataRow);
                        }
                        else if (this.objDataGridCurrent == this.datagridUserWarehouse)
                        {
                            this.objDataTableUserWarehouse.Clear();
                            objDataRow = this.objDataTableUserWarehouse.NewRow();
                            objCommonFunctions.FillAuditrialInfo(true, objDataRow);
                            objDataRow["delmark"] = "";
                            objDataRow["accessRights"] = "";
                            this.objDataTableUserWarehouse.Rows.Add(objDataRow);
                        }
                        // Selects the single query row and forces a layout pass so its row exists
                        // in the grid before focus is moved into it.
                        objDataGridCurrent.SelectedIndex = 0;
                        objDataGridCurrent.UpdateLayout();
                        this.objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                        // The next Find click now takes the filter-building branch below.
                        this.boolSearch = true;
                    }
                }
                else if (this.objDataGridCurrent.SelectedItem is DataRowView)
                {
                    // All ten filters are reset, so only the grid being searched keeps a filter.
                    // The other lists load unfiltered the next time they are loaded.
                    stringGroupExpression = "";
                    stringApplicationsExpression = "";
                    stringBusinessUnitExpression = "";
                    stringCustomersExpression = "";
                    stringWarehouseExpression = "";
                    stringUserGroupExpression = "";
                    stringUserApplicationsExpression = "";
                    stringUserBusinessUnitExpression = "";
                    stringUserCustomersExpression = "";
                    stringUserWarehouseExpression = "";
                    objDataRow = (this.objDataGridCurrent.SelectedItem as DataRowView).Row;
                    // Each column's SortMemberPath names both the row field to read and the column
                    // used in the filter.
                    foreach (DataGridColumn objDataGridColumn in this.objDataGridCurrent.Columns)
                    {
                        // Blank criteria are skipped, so only filled cells add conditions.
                        if (objDataRow[objDataGridColumn.SortMemberPath].ToString().Trim().Length > 0)
                        {
                            // A value without % gets one appended for a prefix match, and the
                            // change is written back into the query row. For example, "AB" becomes
                            // "AB%" and gives "groupId Like 'AB%' OR ". A value the user already
                            // gave a % keeps its own pattern.
                            if (!(objDataRow[objDataGridColumn.SortMemberPath].ToString().Trim().Contains("%")))
                            {
                                objDataRow[objDataGridColumn.SortMemberPath] = objDataRow[objDataGridColumn.SortMemberPath] + "%";
                            }
                            // Single quotes are doubled so a value such as O'Neil stays inside the
                            // quoted literal.
                            stringExpression = stringExpression + objDataGridColumn.SortMemberPath + " Like '" + objDataRow[objDataGridColumn.SortMemberPath].ToString().Replace("'", "''") + "' OR ";
                        }
                    }
                    // Removes the final "OR " left by the loop, leaving one trailing space. If no
                    // cell was filled the expression stays empty, which means no filter.
                    if (stringExpression.Length > 0)
                    {
                        stringExpression = stringExpression.Remove(stringExpression.Length - 3);
                    }

                    // The finished expression goes to the matching grid's filter field, and its
                    // paging window is reset to the first page before reloading.
                    if (this.objDataGridCurrent == this.datagridGroup)
                    {
                        stringGroupExpression = stringExpression;
                        intGroupRecordFrom = 1;
                        intGroupRecordTo = intMaxRow;
                        LoadGroupList();
                        // Searching a master list also reloads its user-assignment list, so both
                        // grids show results from the same search.
                        LoadUserGroupList();
                        // Ends search mode and discards the pending-edit flag, since the reload
                        // replaces the tables.
                        boolSave = boolSearch = false;
                    }
                    else if (this.objDataGridCurrent == this.datagridApplication)
                    {
                        stringApplicationsExpression = stringExpression;
                        intApplicationsRecordFrom = 1;
                        intApplicationsRecordTo = intMaxRow;
                        LoadApplicationList();
                        LoadUserApplicationList();
                        boolSave = boolSearch = false;
                    }
                    else if (this.objDataGridCurrent == this.datagridBusinessUnit)
                    {
                        stringBusinessUnitExpression = stringExpression;
                        intBusinessUnitRecordFrom = 1;
                        intBusinessUnitRecordTo = intMaxRow;
                        LoadBusinessUnitList();
                        LoadUserBusinessUnitList();
                        boolSave = boolSearch = false;
                    }
                    else if (this.objDataGridCurrent == this.datagridCustomer)
                    {
                        stringCustomersExpression = stringExpression;
                        intCustomersRecordFrom = 1;
                        intCustomersRecordTo = intMaxRow;
                        LoadCustomersList();
                        LoadUserCustomersList();
                        boolSave = boolSearch = false;
                    }
                    else if (this.objDataGridCurrent == this.datagridWarehouse)
                    {
                        stringWarehouseExpression = stringExpression;
                        intWarehouseRecordFrom = 1;
                        intWarehouseRecordTo = intMaxRow;
                        LoadWarehouseList();
                        LoadUserWarehouseList();
                        boolSave = boolSearch = false;
                    }

                    else if (this.objDataGridCurrent == this.datagridUserGroup)
                    {
                        stringUserGroupExpression = stringExpression;
                        intUserGroupRecordFrom = 1;
                        intUserGroupRecordTo = intMaxRow;
                        LoadUserGroupList();
                        boolSave = boolSearch = false;
                    }
                    else if (this.objDataGridCurrent == this.datagridUserApplication)
                    {
                        stringUserApplicationsExpression = stringExpression;
                        intUserApplicationsRecordFrom = 1;
                        intUserApplicationsRecordTo = intMaxRow;
                        LoadUserApplicationList();
                        boolSave = boolSearch = false;
                    }
                    else if (this.objDataGridCurrent == this.datagridUserBU)
                    {
                        stringUserBusinessUnitExpression = stringExpression;
                        intUserBusinessUnitRecordFrom = 1;
                        intUserBusinessUnitRecordTo = intMaxRow;
                        LoadUserBusinessUnitList();
                        boolSave = boolSearch = false;
                    }
                    else if (this.objDataGridCurrent == this.datagridUserCustomers)
                    {
                        stringUserCustomersExpression = stringExpression;
                        intUserCustomersRecordFrom = 1;
                        intUserCustomersRecordTo = intMaxRow;
                        LoadUserCustomersList();
                        boolSave = boolSearch = false;
                    }
                    else if (this.objDataGridCurrent == this.datagridUserWarehouse)
                    {
                        stringUserWarehouseExpression = stringExpression;
                        intUserWarehouseRecordFrom = 1;
                        intUserWarehouseRecordTo = intMaxRow;
                        LoadUserWarehouseList();
                        boolSave = boolSearch = false;
                    }
                }
            }
            catch (Exception Ex)
            {
                this.objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Does nothing while no editor is tracked as current. Otherwise the current element is
        /// passed to ListReferenceLOV.
        /// </summary>
        private void BtnLOV_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (objFrameworkElementCurrent != null)
                {
                    ListReferenceLOV(objFrameworkElementCurrent, true);
                }
            }
            catch (Exception Ex)
            {
                this.objCommonFunctions.ShowException(Ex);
            }
        }
    }
}
