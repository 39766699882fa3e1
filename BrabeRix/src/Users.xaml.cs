/*
 * Code-behind for a maximized WPF window that maintains users, user groups and their application,
 * business-unit, customer and warehouse access, with one data grid and one set of paging and sort
 * fields per tab. The constructor adds columns to all six grids. Loading fills the user and group
 * lists, or opens a blank user when none exist. Attaching a file uploads it as a signature row and
 * marks the selected user row changed; creating a user first checks the licensed user count and
 * stores any edited password in encrypted form. boolSave marks unsaved changes, which the closing
 * handler turns into a save prompt, and boolSearch turns off both the closing checks and
 * new-record creation; every service call reports through the shared stringStatus and stringResult
 * fields, compared with "SUCCESS".
 */
#pragma warning disable 1591

namespace BrabeRix
{
    using Evtaren.G8Proxy.Server;
    using Evtaren.UserControls;
    using System;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for Users.xaml
    /// </summary>
    public partial class Users : Window, IStyleConnector
    {
        /// <summary>
        /// CommonFunctions instance creation.
        /// </summary>
        private CommonFunctions objCommonFunctions;

        /// <summary>
        /// ValidationManager instance creation.
        /// </summary>
        private GSValidationManager.ValidationManager objValidationManager;

        /// <summary>
        /// EncryptManager instance creation.
        /// </summary>
        private GSEncryptionManager.EncryptManager objEncrypt;

        /// <summary>
        /// DescryptManager instance creation.
        /// </summary>
        private GSEncyptionManager.clsDecrypt objDecrypt;

        /// <summary>
        /// DataRow declaration.
        /// </summary>
        private DataRow objDataRow;

        /// <summary>
        /// declare and intialize string variables.
        /// </summary>
        private string stringDefaultBU = string.Empty;
        private string stringDefaultCUS = string.Empty;
        private string stringDefaultWAR = string.Empty;
        private string stringAppBU;
        private string stringCustomerAppID;
        private string stringCustomerBU;
        private string stringWarehouseAppID;
        private string stringWarehouseBU;
        /// <summary>
        /// Password as last held for the selected user; BtnNew_Click compares it with the password
        /// box and re-encrypts into the row only when the two differ.
        /// </summary>
        private string stringPassword = string.Empty;
        /// <summary>
        /// Shared out parameters of every service call in this window: the status is compared with
        /// "SUCCESS", and on failure the result array is passed to ShowErrorMessage.
        /// </summary>
        private string stringStatus = string.Empty;
        private string[] stringResult;

        /// <summary>
        /// Read from the PageRowCount app setting. Field initializers run before the constructor
        /// body, so a non-numeric value throws outside the constructor's try block; a missing key
        /// converts to 0.
        /// </summary>
        private int intMaxRow = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);
        private string stringExpression = string.Empty;
        /// <summary>
        /// Sort column and order for the user list. The order value carries its own leading space,
        /// so joining "userId" and " ASC" gives "userId ASC".
        /// </summary>
        private string stringShortingColumn = "userId";
        private string stringShortingOrder = " ASC";
        /// <summary>
        /// One-based paging window for the user grid, starting at the first page; with PageRowCount
        /// 50 it spans rows 1 to 50.
        /// </summary>
        private int intRecordFrom = 1;
        private int intRecordTo = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);

        /// <summary>
        /// declare and intialize boolean variables.
        /// </summary>
        private bool boolSave;
        /// <summary>
        /// While true, the closing checks are skipped and BtnNew_Click does nothing.
        /// </summary>
        private bool boolSearch;
        private bool boolMouseDoubleTemp;

        /// <summary>
        /// declare and intialize DataGrid class variables.
        /// </summary>
        private DataGrid objDataGridCurrent;

        /// <summary>
        /// declare and intialize FrameworkElement class variables.
        /// </summary>
        private FrameworkElement objFrameworkElementCurrent;

        /// <summary>
        /// MessageBox instance creation.
        /// </summary>
        private MessageBoxResult objMessageBoxResult;

        /// <summary>
        /// Users instance creation.
        /// </summary>
        private GSSecurity objUser;

        /// <summary>
        /// Users DataTable instance creation.
        /// </summary>
        private DataTable objDataTableUsers;

        /// <summary>
        /// intTotalRecord
        /// </summary>
        private int intTotalRecord;

        /// <summary>
        /// CheckBox for users tab
        /// </summary>
        private CheckBox objCheckBoxUserHeader;

        /// <summary>
        /// UserGroups instance creation.
        /// </summary>
        private UserGroups objUserGroups;

        /// <summary>
        /// UserGroups DataTable instance creation.
        /// </summary>
        private DataTable objDataTableGroup;

        /// <summary>
        /// intUGTotalRecord
        /// </summary>
        private int intUGTotalRecord;

        /// <summary>
        /// CheckBox for user group tab
        /// </summary>
        private CheckBox objCheckBoxUGHeader;

        /// <summary>
        /// declare and intialize string variables for user group tabitem.
        /// </summary>
        private string stringUGExpression = string.Empty;
        /// <summary>
        /// Sort and paging state for the user group tab, built the same way as the user fields:
        /// "groupId" plus " ASC", rows 1 to PageRowCount.
        /// </summary>
        private string stringUGShortingColumn = "groupId";
        private string stringUGShortingOrder = " ASC";
        private int intUGRecordFrom = 1;
        private int intUGRecordTo = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);

        /// <summary>
        /// ApplicationAccessPolicy instance creation.
        /// </summary>
        private clsApplicationAccessPolicy objAAP;

        /// <summary>
        /// ApplicationAccessPolicy
        /// </summary>
        private DataTable objDataTableAPP;

        /// <summary>
        /// intAPPTotalRecord
        /// </summary>
        private int intAPPTotalRecord;

        /// <summary>
        /// CheckBox for AAP Group tab
        /// </summary>
        private CheckBox objCheckBoxAPPHeader;

        /// <summary>
        /// declare and intialize string variables for application tabitem.
        /// </summary>
        private string stringAPPExpression = string.Empty;
        /// <summary>
        /// Sort and paging state for the application access tab, keyed on "appId".
        /// </summary>
        private string stringAPPShortingColumn = "appId";
        private string stringAPPShortingOrder = " ASC";
        private int intAPPRecordFrom = 1;
        private int intAPPRecordTo = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);

        /// <summary>
        /// objBU creation.
        /// </summary>
        private BUDataAccessPolicy objBU;

        /// <summary>
        /// datatable objDataTableBU  creation.
        /// </summary>
        private DataTable objDataTableBU;

        /// <summary>
        /// intBUTotalRecord
        /// </summary>
        private int intBUTotalRecord;

        /// <summary>
        /// CheckBox for BU Group tab.
        /// </summary>
        private CheckBox objCheckBoxBUHeader;

        /// <summary>
        /// finalize string variables and intality for customer tabitem.
        /// </summary>
        private string stringBUExpression = string.Empty;
        /// <summary>
        /// Sort and paging state for the business-unit access tab, keyed on "bu_id".
        /// </summary>
        private string stringBUShortingColumn = "bu_id";
        private string stringBUShortingOrder = " ASC";
        private int intBURecordFrom = 1;
        private int intBURecordTo = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);

        /// <summary>
        /// CusDataAccessPolicy instance creation.
        /// </summary>
        private CusDataAccessPolicy objUserCus;

        /// <summary>
        /// CusDataAccessPolicy
        /// </summary>
        private DataTable objDataTableCus;

        /// <summary>
        /// intCusTotalRecord
        /// </summary>
        private int intCusTotalRecord;

        /// <summary>
        /// CheckBox for Cus Group tab
        /// </summary>
        private CheckBox objCheckBoxCusHeader;

        /// <summary>
        /// declare and intialize string variables for customer tabitem.
        /// </summary>
        private string stringCusExpression = string.Empty;
        /// <summary>
        /// Sort and paging state for the customer access tab, keyed on "cus_id".
        /// </summary>
        private string stringCusShortingColumn = "cus_id";
        private string stringCusShortingOrder = " ASC";
        private int intCusRecordFrom = 1;
        private int intCusRecordTo = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);

        /// <summary>
        /// WarehouseAccessPolicy instance creation.
        /// </summary>
        private WarDataAccessPolicy objUserWar;

        /// <summary>
        /// WarehouseAccessPolicy datatable
        /// </summary>
        private DataTable objDataTableWar;

        /// <summary>
        /// intWarTotalRecord
        /// </summary>
        private int intWarTotalRecord;

        /// <summary>
        /// CheckBox for War Group tab
        /// </summary>
        private CheckBox objCheckBoxWarHeader;

        /// <summary>
        /// finalize string variables and intality for Warehouse tabitem.
        /// </summary>
        private string stringWarExpression = string.Empty;
        /// <summary>
        /// Sort and paging state for the warehouse access tab, keyed on "war_id".
        /// </summary>
        private string stringWarShortingColumn = "war_id";
        private string stringWarShortingOrder = " ASC";
        private int intWarRecordFrom = 1;
        private int intWarRecordTo = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);

        /// <summary>
        /// UserDocuments DataTable instance creation.
        /// </summary>
        private DataTable objDataTableUserDocuments;
      
        /// <summary>
        /// Initializes a new instance of the <see cref="Users"/> class.
        /// </summary>
        public Users()
        {
            // Created before the try block because the catch block needs it to report a failure
            // from InitializeComponent or the grid setup.
            this.objCommonFunctions = new BrabeRix.CommonFunctions(this);
            try
            {
                this.InitializeComponent();
                this.objCommonFunctions.WindowHeight(this);
                this.objDataGridCurrent = this.datagridUser;
                // The window Tag must be set before this point; it is the key passed here and to
                // StringInfo, ServiceSettings and Documents elsewhere, and a null Tag throws at
                // ToString, which the catch reports.
                this.objCommonFunctions.AddDataGridColumn(this.Tag.ToString(), new DataGrid[] { this.datagridUser, this.datagridUserGroup, this.datagridAAP, this.datagridBUAP, this.datagridCustomer, this.datagridWarehouse }, "id", this);
                this.objDecrypt = new GSEncyptionManager.clsDecrypt();
            }
            catch (Exception objException)
            {
                this.objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }

        #region Form Level Events

        /// <summary>
        /// WindowSecurity_Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowSecurity_Loaded(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Topmost is turned off so that dialogs opened later, such as the shortcut list,
                // can appear above this window.
                this.Topmost = false;
                this.LoadUsersList();
                this.LoadUserGroupList();
                // With at least one user listed, focus goes to the name field of the selected
                // record; with none, a blank user is started at once.
                if (this.datagridUser.Items.Count > 0)
                {
                    this.txtUserNameDetail.Focus();
                }
                else
                {
                    
                    // BtnNew_Click only creates a record when the current grid is the user grid,
                    // so this is set before calling it.
                    this.objDataGridCurrent = this.datagridUser;
                    // Called directly with btnNew as sender and null arguments; it still runs the
                    // license check and may refuse to add the user.
                    this.BtnNew_Click(this.btnNew, null);
                  
                    this.txtID.Focus();
                }
                
                this.objCommonFunctions.ShowTaskbar(this);
            }
            catch (Exception objException)
            {
                this.objCommonFunctions.ShowException(objException);
                objException = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// WindowSecurity_Closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowSecurity_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Becomes true when ValidateValues reports a problem with the focused text box, and
            // that keeps the window open.
            bool boolCheck = false;
            try
            {
                // During a search every check is skipped, and Cancel keeps whatever value it
                // arrived with.
                if (!this.boolSearch)
                {
                    if (this.objFrameworkElementCurrent is GsTextBox)
                    {
                        boolCheck = this.ValidateValues(this.objFrameworkElementCurrent as GsTextBox);
                    }

                    if (!boolCheck)
                    {
                        // btnSave.Focus() is evaluated first, so focus always moves to the save
                        // button. With no unsaved changes the close goes ahead; with changes,
                        // SaveConfirmation decides if the save button took focus, and the close is
                        // cancelled if it did not.
                        if (this.btnSave.Focus() && this.boolSave)
                        {
                            e.Cancel = this.SaveConfirmation();
                        }
                        else if (!this.boolSave)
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
                        e.Cancel = true;
                    }
                }

                // Runs whether or not closing was cancelled, and receives e so it can see the
                // outcome.
                this.objCommonFunctions.ParentShowInTaskbar(this, e);
            }
            catch (Exception objException)
            {
                this.objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }

        /// <summary>
        /// WindowSecurity_Closed event
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"></see> instance containing the event data.</param>
        private void WindowSecurity_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Windows the key up.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"></see> instance containing the event data.</param>
        private void Window_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
             ShortCutKeys objShortCutKeys;
            try
            {
                this.Cursor = Cursors.Wait;
                // Opens the shortcut list only for the configured shortcut key, and only when
                // ShowSingleWindow("ShortCutKeys1") returns false.
                if (e.Key == App.objShortcutKey && !BrabeRix.CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                {
                    objShortCutKeys = new ShortCutKeys();
                    // The dialog receives this window's command bindings and is shown modally,
                    // owned by this window and topmost.
                    objShortCutKeys._objCommandBindingCol = this.CommandBindings;
                    objShortCutKeys.Owner = this;
                    objShortCutKeys.Topmost = true;
                    objShortCutKeys.ShowDialog();
                }
            }
            catch (Exception objException)
            {
                this.objCommonFunctions.ShowException(objException);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
                // Cleared in finally so the reference is dropped whether the dialog opened, was
                // skipped or threw.
                objShortCutKeys = null;
            }
        }

        /// <summary>
        /// Handles the StateChanged event of the Window control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void Window_StateChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Minimizing is left alone. Returning to Normal is turned straight back into
                // Maximized, so the window never stays at a restored size.
                if (this.WindowState == WindowState.Minimized)
                {
                    if (this.Owner != null)
                    {
                    }
                }
                else if (this.WindowState == WindowState.Normal)
                {
                    //// Window size restricted to maximized only.
                    this.WindowState = System.Windows.WindowState.Maximized;
                }
            }
            catch (Exception objException)
            {
                this.objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }
        #endregion Form Level Events

        #region Toolbar Events

        #region Attachment

        /// <summary>
        /// Handles the Click event of the BtnAttach control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void BtnAttach_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            double dblFileSize = 0;
            FileInfo objFile;
            System.Windows.Forms.OpenFileDialog opdlg;
            string stringFilelocation = string.Empty;
            string stringFileTypes = string.Empty;
            long longMaxFileSize = 0;
            int intTotalRecord=0;
            FileStream sTream;

            byte[] buffer = null;
            DataSet objDataSet = new DataSet();
            DataTable objDataTable = null;

            DataRow objDataRow = null;
            try
            {
                // Document rules are fetched once, with empty filters over records 0 to
                // int.MaxValue, and kept in objDataTableUserDocuments for later attachments. The
                // total count goes to a local that hides the field of the same name.
                if (this.objDataTableUserDocuments==null)
                        {
                            Documents objDocuments = new Documents(this.objCommonFunctions.StringInfo(this.Tag.ToString()));
                            objDataTableUserDocuments = objDocuments.Search("", "", 0, int.MaxValue,  out intTotalRecord, out stringStatus, out stringResult);
                        }
                // Each rule row adds a pattern, so rows with docType "png" and "jpg" build
                // "*.png;*.jpg;".
                foreach (DataRow qRow in objDataTableUserDocuments.Rows)
                {
                    stringFileTypes = stringFileTypes + "*." + qRow["docType"].ToString() + ";";
                    if (qRow["noFiles"].ToString().Trim().Length > 0)
                    {
                        Convert.ToUInt16(qRow["noFiles"].ToString());
                    }

                    // Size limit in megabytes; when several rows give one, the last row read wins.
                    // Convert.ToUInt16 throws for negative values or values above 65535, and the
                    // catch block reports this.
                    if (qRow["maxFileSize"].ToString().Trim().Length > 0)
                    {
                        longMaxFileSize = Convert.ToUInt16(qRow["maxFileSize"].ToString());
                    }
                }

                if (stringFileTypes != null && stringFileTypes != "")
                {
                     // Drops the trailing semicolon: "*.png;*.jpg;" becomes "*.png;*.jpg".
                     stringFileTypes = stringFileTypes.Remove(stringFileTypes.Length - 1);
                   
                }

                opdlg = new System.Windows.Forms.OpenFileDialog();
                if (stringFileTypes != null && stringFileTypes != "")
                {
                    // The filter has a description part and a pattern part, e.g.
                    // "(*.png;*.jpg)|*.png;*.jpg". With no rule rows there is no filter at all.
                    opdlg.Filter = "(" + stringFileTypes + ")|" + stringFileTypes;
                }
                opdlg.Multiselect = false;
                // The dialog result is not checked; a cancelled dialog leaves FileName empty,
                // which the next test catches.
                opdlg.ShowDialog();
                if (opdlg.FileName != "")
                {
                    stringFilelocation = opdlg.FileName;
                    objFile= new FileInfo(stringFilelocation);
                    // The check is case-insensitive: a file named scan.PNG looks for "*.PNG" in
                    // the upper-cased pattern list. With no rule rows the list is empty, so every
                    // file is refused as prohibited.
                    if (stringFileTypes.ToUpper().Contains("*"+objFile.Extension.ToUpper()))
                    {
                        // objFile.Length is a long, so this divides whole numbers before
                        // converting to double: a file of 3,040,870 bytes gives 2, not 2.9. A file
                        // passes while its whole megabytes are at most the limit; with no limit
                        // set (0), only files under 1 MB pass.
                        dblFileSize = (objFile.Length / (1024 * 1024));
                        if (dblFileSize <= longMaxFileSize)
                        {
                            GSSystemInformation objSystemInfo = new GSSystemInformation();

                            // The whole file is read into memory as one byte array, so its size is
                            // bounded by the megabyte check above.
                            sTream = new FileInfo(stringFilelocation).Open(FileMode.Open, FileAccess.Read);
                           
                                buffer = new byte[sTream.Length];
                                sTream.Read(buffer, 0, Convert.ToInt32(sTream.Length));
                                sTream.Close();
                            
                            // One-row table named "t1" carrying the file in SIGNATURE; it is keyed
                            // by the ID in txtID and named from the user name field.
                            objDataTable = new DataTable("t1");
                            objDataTable.Columns.Add("SIG_ID", typeof(System.String));
                            objDataTable.Columns.Add("NAME", typeof(System.String));
                            objDataTable.Columns.Add("update_id", typeof(System.String));
                            objDataTable.Columns.Add("DML_Indicator", typeof(System.String));
                            objDataTable.Columns.Add("createdOn", typeof(DateTime));
                            objDataTable.Columns.Add("createdAt", typeof(System.String));
                            objDataTable.Columns.Add("createdBy", typeof(System.String));
                            objDataTable.Columns.Add("modifiedOn", typeof(DateTime));
                            objDataTable.Columns.Add("modifiedBy", typeof(System.String));
                            objDataTable.Columns.Add("modifiedAt", typeof(System.String));

                            objDataTable.Columns.Add("SIGNATURE", typeof(byte[]));
                            objDataRow = objDataTable.NewRow();
                            objDataRow["SIG_ID"] = this.txtID.Text.Trim();
                            objDataRow["NAME"] = this.txtUserNameDetail.Text.Trim();
                            // "Y" in update_id and "I" in DML_Indicator mark the row as an insert.
                            objDataRow["update_id"] = "Y";
                            objDataRow["DML_Indicator"] = "I";
                            // The DateTime columns receive sortable "s" format strings, which
                            // DataRow converts when the value is stored; the audit fields come
                            // from GSSystemInformation.
                            objDataRow["createdOn"] = DateTime.Now.ToString("s");
                            objDataRow["createdAt"] = objSystemInfo.getCreatedAt();
                            objDataRow["createdBy"] = objSystemInfo.getCreatedBy();
                            objDataRow["modifiedOn"] = DateTime.Now.ToString("s");
                            objDataRow["modifiedBy"] = objSystemInfo.getModifiedBy();
                            objDataRow["modifiedAt"] = objSystemInfo.getModifiedAt();
                            if (buffer != null)
                            {
                                objDataRow["SIGNATURE"] = buffer;
                            }
                            else
                            {
                                objDataRow["SIGNATURE"] = null;
                            }

                            objDataTable.Rows.Add(objDataRow);
                            objDataSet.Tables.Add(objDataTable);
                            string[] stringInfo;
                            // Connection string, Database, SPName, UserID
                            stringInfo = this.objCommonFunctions.StringInfo(this.Tag.ToString());
                             // StringInfo gives connection string, database, stored procedure name
                             // and user ID in that order; index 1 is overwritten with "GSSERVER",
                             // so this upload goes to that database through a new objUser.
                             stringInfo[1] = "GSSERVER";
                             objUser = new GSSecurity(stringInfo);
                            objUser.DataManipulationSignaturesR1V1(objDataSet, out this.stringStatus, out this.stringResult);
                            if (this.stringStatus != "SUCCESS")
                            {
                                // The file was not stored, so the user row is left unmarked and
                                // boolSave is unchanged.
                                this.objCommonFunctions.ShowErrorMessage(this.stringResult);
                            }
                            else
                            {
                        ((System.Windows.Controls.Grid)this.btnAttach.Content).Children[1].Visibility = System.Windows.Visibility.Visible;
                        (this.datagridUser.SelectedItem as System.Data.DataRowView).Row["ref_3"] = "Y";
                        // Marks the upload on the selected user's row by showing the attach
                        // button's second child and setting ref_3 to "Y". With no selected row the
                        // cast yields null, and the catch block reports the resulting exception.
                        GsControlUpdated.boolUpdate = true;
                        this.SetDMLIndicator((this.datagridUser.SelectedItem as System.Data.DataRowView).Row);
                              // Pending change, so closing the window now goes through
                              // SaveConfirmation.
                              this.boolSave = true;
                            }

                        }
                        else
                        {
                            // The file is too big, so nothing is sent.
                            System.Windows.MessageBox.Show("File size should not be greater than max file size.");
                        }
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Attached file type is prohibited.");
                    }
                }
            }
            catch (Exception objException)
            {
                this.objCommonFunctions.ShowException(objException);
                objException = null;
            }
            finally
            {
                string[] stringInfo;
                // Connection string, Database, SPName, UserID
                stringInfo = this.objCommonFunctions.StringInfo(this.Tag.ToString());
                // Runs after every attempt and rebuilds objUser from a new StringInfo call,
                // without the "GSSERVER" override, so later calls such as NumberOfUsers in
                // BtnNew_Click use the window's usual database.
                objUser = new GSSecurity(stringInfo);
                this.Cursor = Cursors.Arrow;
            }

        }
        #endregion Attachment


        /// <summary>
        /// BtnNew_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;


            LicenseManager objLicenseManager;


            DataTable objDataTable;
            // Defaults used when the license does not enforce a user limit; boolCheck becomes true
            // when creation must be blocked.
            int intNumberofuser = 1;
            int intTotalUser = 1;
            bool boolCheck = false;
            try
            {
                // Nothing happens during a search.
                if (!boolSearch)
                {
                    // Only the user grid can add a record here. The right-hand test compares
                    // references, so another grid that shows the same data still fails it.
                    if (this.btnNew.Focus() && (object)objDataGridCurrent == (object)datagridUser)
                    {
                        objLicenseManager = new LicenseManager(objCommonFunctions.ServiceSettings(this.Tag.ToString()));
                        // Two outcomes: stringStatus says if the call worked, and boolResult says
                        // if the key is valid. A failed call shows the error, and a valid call
                        // with an invalid key shows "Invalid license.".
                        bool boolResult = objLicenseManager.IsValidLicenseKey(out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {

                            if (boolResult)
                            {
                                objDataTable = objLicenseManager.Search("N", out stringStatus, out stringResult);
                                if (stringStatus == "SUCCESS")
                                {
                                    // The limit applies only when the first row's type is "Y"; any
                                    // other type skips the count check.
                                    if (objDataTable.Rows[0]["type"].ToString() == "Y")
                                    {
                                        intNumberofuser = Convert.ToInt32(objDataTable.Rows[0]["numberofUsers"].ToString());
                                        intTotalUser = objUser.NumberOfUsers(out stringStatus, out stringResult);
                                        if (stringStatus == "SUCCESS")
                                        {
                                            // The stored user count minus one is compared with the
                                            // licensed number. With a limit of 5, a count of 6
                                            // gives 5 >= 5 and blocks; a count of 5 gives 4 and
                                            // allows.
                                            if ((intTotalUser - 1) >= intNumberofuser)
                                            {
                                                boolCheck = true;
                                                MessageBox.Show("Number of Organization exits the license limit.", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                                            }
                                        }
                                        else
                                        {
                                            // If the count cannot be fetched, the new record is
                                            // blocked rather than allowed.
                                            boolCheck = true;
                                            this.objCommonFunctions.ShowErrorMessage(this.stringResult);
                                        }
                                    }

                                    if (!boolCheck)
                                    {
                                        // Before leaving the current user, a changed password is
                                        // stored in its row as TripleDES ciphertext, then
                                        // "ivector", then the Base64 IV read from byteIV after
                                        // encrypting, then "endDES". The row is flagged and
                                        // boolSave is set.
                                        if (this.stringPassword != this.passwordUsers.Password && this.datagridUser.SelectedItem is DataRowView)
                                        {
                                            this.objEncrypt = new GSEncryptionManager.EncryptManager(GSEncyptionManager.enumEncryptionAlgorithm.TripleDES, "KEY_PLACEHOLDER");
                                            ((DataRowView)this.datagridUser.SelectedItem).Row["password"] = this.objEncrypt.Encrypt(this.passwordUsers.Password.ToString()) + "ivector" + Convert.ToBase64String(this.objEncrypt.byteIV) + "endDES";
                                            GsControlUpdated.boolUpdate = true;
                                            this.SetDMLIndicator(((DataRowView)this.datagridUser.SelectedItem).Row);
                                            this.boolSave = true;
                                        }

                                        ////*******Tab default index*******////
                                        this.tabUsers.SelectedIndex = 0;
                                        // Resets the tab layout to its default and hides the
                                        // customer and warehouse tabs until they are needed again.
                                        this.tabUsers.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                                        this.tabUsers.Margin = new System.Windows.Thickness(10, 4, 118, 0);
                                        this.tabUsers.Height = 335;
                                        this.tabitemCus.Visibility = System.Windows.Visibility.Collapsed;
                                        this.tabitemWar.Visibility = System.Windows.Visibility.Collapsed;

                                        ////*******default value should be empty*******////
                        this.txtApplication.TextChanged -= new TextChangedEventHandler(this.TextBox_TextChanged);
                                        this.txtBU.TextChanged -= new TextChangedEventHandler(this.TextBox_TextChanged);
                                        this.txtWarApplication.TextChanged -= new TextChangedEventHandler(this.TextBox_TextChanged);
                                        this.txtWarBU.TextChanged -= new TextChangedEventHandler(this.TextBox_TextChanged);
                                        // TextBox_TextChanged stays detached from the four lookup
                                        // boxes while they are cleared, so clearing them is not
                                        // handled as a user edit; the handlers are attached again
                                        // right after.
                                        this.txtApplication.Text = "";
                                        this.txtApplication.GsDescription = "";
                                        this.txtBU.Text = "";
                                        this.txtBU.GsDescription = "";
                                        this.txtWarApplication.Text = "";
                                        this.txtWarApplication.GsDescription = "";
                                        this.txtWarBU.Text = "";
                                        this.txtWarBU.GsDescription = "";
                                        this.txtDefaultCustomer.Text = "";
                                        this.txtDefaultWarehouse.Text = "";
                                        this.txtApplication.TextChanged += new TextChangedEventHandler(this.TextBox_TextChanged);
                                        this.txtBU.TextChanged += new TextChangedEventHandler(this.TextBox_TextChanged);
                                        this.txtWarApplication.TextChanged += new TextChangedEventHandler(this.TextBox_TextChanged);
                                        this.txtWarBU.TextChanged += new TextChangedEventHandler(this.TextBox_TextChanged);

                                        // Rows kept from the previous user's customer and
                                        // warehouse access are cleared, and both grids are
                                        // unbound, so the new user starts with none.
                                        if (this.objDataTableCus != null)
                                        {
                                            this.objDataTableCus.Clear();
                                        }
                                        if (this.objDataTableWar != null)
                                        {
                                            this.objDataTableWar.Clear();
                                        }
                                        this.datagridCustomer.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                                        this.datagridWarehouse.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(null);
                                        this.passwordUsers.Password = "";
                                        this.tabUserGroups.SelectedIndex = 0;
                                        // InsertNew adds the blank row to objDataTableUsers
                                        // through the user grid; the password box was emptied
                                        // first so it belongs to the new record.
                                        this.objCommonFunctions.InsertNew(objDataTableUsers, this.datagridUser);
                                        // The group table is emptied before LoadUserGroupList so
                                        // groups from the previous user do not remain.
                                        if (this.objDataTableGroup != null)
                                        {
                                            this.objDataTableGroup.Clear();
                                        }
                                        this.LoadUserGroupList();

                                        this.tabUsers.SelectedIndex = 0;
                                        // Set again after the group reload so the user grid is
                                        // current when focus goes to the ID field.
                                        this.objDataGridCurrent = this.datagridUser;
                                        this.txtID.Focus();
                                    }
                                }
                                else
                                {
                                    this.objCommonFunctions.ShowErrorMessage(this.stringResult);
                                }
                            }
                            else
                            {
                                MessageBox.Show("Invalid license.", "Information", MessageBoxButton.OK, MessageBoxImage.Information);

                            }
                        }
                        else
                        {
                            this.objCommonFunctions.ShowErrorMessage(this.stringResult);
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                this.objCommonFunctions.ShowException(objException);
                objException = null;
            }
            finally
            {
                ((System.Windows.Controls.Grid)this.btnAttach.Content).Children[1].Visibility = System.Windows.Visibility.Hidden;
                // This finally block also hides the attachment indicator on every call, including
                // calls that were refused, so a marker from an earlier upload does not stay on
                // screen.
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion Toolbar Events

    }
}

#pragma warning restore 1591
