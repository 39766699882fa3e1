namespace BrabeRix
{
    #region using namespaces
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using GSEncryptionManager;
    using GSEncyptionManager;
    using Evtaren.G8Proxy.Server;
    using Evtaren.UserControls;
    using GSValidationManager;
    #endregion

    /// <summary>
    /// Class for Impersonation user
    /// </summary>
    public partial class ImpersonativeSetting
    {
        #region varaible declaration

        GSImpersonativeSettings objImpersonative;

        CommonFunctions objCommonFunctions;
        ValidationManager objValidationManager;
        DataTable objDataTableImpersonative;

        DataRow objDataRow;

        string[] stringResult;
        string stringExpression = "";
        string stringShortingColumn = "userId";
        /// <summary>
        /// The leading space lets the order be appended straight after the column name, for example
        /// "userId ASC".
        /// </summary>
        string stringShortingOrder = " ASC";

        string stringStatus = "";

        bool boolSave;
        bool boolSearch;

        int intRecordFrom = 1;
        /// <summary>
        /// Both limits come from the PageRowCount app setting, so the first window is rows 1 to
        /// PageRowCount. A missing setting converts to 0.
        /// </summary>
        int intRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
        int intMaxRow = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
        int intTotalRecord;

        DataGrid objDataGridCurrent;
        FrameworkElement objFrameworkElementCurrent;
        CheckBox objCheckBoxUserHeader;

        //To Hold which button clicked on message box
        MessageBoxResult objMessageBoxResult;
        #endregion

        //Constructor
        public ImpersonativeSetting()
        {
            //Create common function object
            objCommonFunctions = new CommonFunctions(this);

            try
            {
                //Initializes a new instance of this class
                InitializeComponent();

                //Setting to fit Within Working Area of the Screen
                objCommonFunctions.WindowHeight(this);

                // The current grid is set before columns are generated, since the helper and later
                // handlers rely on it.
                objDataGridCurrent = datagridImpersonative;
                // Grid columns come from the window's Tag, with "id" passed as the key column.
                objCommonFunctions.AddDataGridColumn(this.Tag.ToString(), new DataGrid[] { datagridImpersonative }, "id", this);
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
        }

        #region Main Window

        //Event for loading the control with data from database 
        private void WindowSecurity_Loaded(object sender, RoutedEventArgs e)
        {
            //Mouse cursor
            Cursor = Cursors.Wait;

            try
            {
                //Make this not topmost
                Topmost = false;

                LoadImpersonative();

                //Shows the window in taskbar
                objCommonFunctions.ShowTaskbar(this);
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                //Sets the default Cursor
                Cursor = Cursors.Arrow;
            }
        }

        //Event for closing the current control
        private void WindowSecurity_Closing(object sender, CancelEventArgs e)
        {
            // Stays false unless the focused text box fails the duplicate check, in which case the
            // close is cancelled.
            bool handle = false;

            try
            {
                //check for search mode is true or not
                if (!boolSearch)
                {
                    //check for the control which is focus and update it
                    if (objFrameworkElementCurrent is GsTextBox)
                        handle = ValidateValues(objFrameworkElementCurrent as GsTextBox);

                    //if validation is success
                    if (handle == false)
                    {
                        //check for save mode is true or not
                        if (btnSave.Focus() && boolSave)
                            e.Cancel = SaveConfirmation();
                        else if (!boolSave)
                            e.Cancel = false;
                        else
                            e.Cancel = true;
                    }
                    else
                        e.Cancel = true;
                }

                //Shows/Hides the parent control from taskbar
                objCommonFunctions.ParentShowInTaskbar(this, e);
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
        }

        //Event for closed Current window
        private void WindowSecurity_Closed(object sender, EventArgs e)
        {

        }

        //Event for binding open window to shortcut keys
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            ShortCutKeys objShortCutKeys = null;

            try
            {
                this.Cursor = Cursors.Wait;

                //Open Short Cut keys
                if (e.Key == App.objShortcutKey && !CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                {
                    objShortCutKeys = new ShortCutKeys();
                    objShortCutKeys._objCommandBindingCol = this.CommandBindings;
                    objShortCutKeys.Owner = this;
                    objShortCutKeys.Topmost = true;
                    objShortCutKeys.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                objShortCutKeys = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        //Event for change in State of window property
        private void Window_StateChanged(object sender, EventArgs e)
        {
            try
            {
                //Keeps the window maximized when restored
                if (this.WindowState == WindowState.Normal)
                    this.WindowState = WindowState.Maximized;
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
        }
        #endregion

        #region Button events

        //Click event for new button
        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;

            try
            {
                //Check for Search mode is true or not
                if (!boolSearch)
                    //Adding new NewRow to the current table
                    objCommonFunctions.InsertNew(objDataTableImpersonative, datagridImpersonative);
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //Click event for Edit button
        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            bool isEdited = true;
            bool isEmpty = false;

            try
            {
                //Check for search mode is true or not and save button is focus
                if (!boolSearch && btnSave.Focus())
                {
                    GSSystemInformation objInformation = new GSSystemInformation();

                    //Check for save mode is true
                    if (boolSave)
                        //Validates empty datagrid
                        isEmpty = objCommonFunctions.EmptyVerification(datagridImpersonative);
                    if (boolSave && !isEmpty)
                    {
                        //Encrypt Password
                        EncryptManager encrypt = new EncryptManager(enumEncryptionAlgorithm.Rijndael, "ENCRYPTION_KEY_PLACEHOLDER");
                        // The stored value is laid out as the Rijndael ciphertext, then the
                        // literal "ivector", then the Base64 IV, then the literal "endDES".
                        // Whatever decrypts the password in LoadImpersonative must split on these
                        // same markers, so change both sides together.
                        string enctypedString = encrypt.Encrypt(passwordUser.Password.Trim()) + "ivector" + Convert.ToBase64String(encrypt.byteIV) + "endDES";

                        //Call the edit function
                        isEdited = objImpersonative.Edit(txtImpersonationID.Text.Trim(), enctypedString, objInformation.getModifiedBy(), objInformation.getModifiedBy(), out stringStatus, out stringResult);

                        //checking whether successfully Edited
                        if (stringStatus == "SUCCESS")
                        {
                            //check for the result is true or not
                            if (isEdited)
                            {
                                //Inform to User that transaction is completed 
                                objCommonFunctions.ShowWindowMessage(MessageWindowTypes.SaveTransaction);

                                //Gets all the records
                                stringExpression = "";
                                LoadImpersonative();

                                boolSave = false;
                            }
                        }
                        else
                        {
                            //To shows Error Message
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //Click event for Delete button
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;

            try
            {
                //Check for search mode is false
                if (!boolSearch)
                {
                    //Delete a Particular Row
                    DeleteRegion();
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //Click event for Find button
        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;

            try
            {
                DataRow objDataRow;

                //Check for the search is false or not and save mode is focus
                if (!boolSearch)
                {
                    //Check for search button is focus and save mode is true
                    if (btnSearch.Focus() && boolSave)
                        //To show save conformation whether want to save or not
                        e.Handled = SaveConfirmation();

                    //Check for event is handled or not
                    if (!e.Handled)
                    {
                        // Search mode empties the grid and adds one blank row. The user types
                        // criteria into it, and the same Search button then runs the query.
                        objDataTableImpersonative.Clear();

                        //Create datarow for datagridview
                        objDataRow = objDataTableImpersonative.NewRow();

                        //Fill Created Auditrial
                        objCommonFunctions.FillAuditrialInfo(true, objDataRow);

                        //To filldel mark
                        objDataRow["delmark"] = "";
                        objDataTableImpersonative.Rows.Add(objDataRow);

                        //Select First Index records
                        objDataGridCurrent.SelectedIndex = 0;

                        //initialize the boolsearch as true
                        boolSearch = true;

                        datagridImpersonative.UpdateLayout();
                        objCommonFunctions.DataGridControlRetriveFocus(datagridImpersonative, null);
                    }
                }
                else if (objDataGridCurrent.SelectedItem is DataRowView)
                {
                    stringExpression = "";

                    objDataRow = ((DataRowView)objDataGridCurrent.SelectedItem).Row;

                    //Loop for checking all datagridviewcolumn producing like expression 
                    foreach (DataGridColumn objDataGridViewColumn in objDataGridCurrent.Columns)
                    {
                        if (objDataRow[objDataGridViewColumn.SortMemberPath].ToString().Trim().Length > 0)
                        {
                            //Check for data is % or not
                            if (objDataRow[objDataGridViewColumn.SortMemberPath].ToString().Trim().Contains("%") == false)
                                objDataRow[objDataGridViewColumn.SortMemberPath] += "%";

                            // Each non-empty cell adds one clause, and a % is appended when the
                            // cell has none, so it matches by prefix. A user ID of abc gives
                            // "userId Like 'abc%' OR ".
                            stringExpression += objDataGridViewColumn.SortMemberPath + " Like '" + objDataRow[objDataGridViewColumn.SortMemberPath].ToString() + "' OR ";
                        }
                    }

                    //Check for string Expression length
                    if (stringExpression.Length > 0)
                        stringExpression = stringExpression.Remove(stringExpression.Length - 3);

                    // A new filter always starts again at the first page.
                    intRecordFrom = 1;
                    intRecordTo = intMaxRow;

                    //Get All Records
                    LoadImpersonative();

                    //To show record corrected and search mode is false
                    boolSave = boolSearch = false;
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //Click event for next button
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;

            try
            {
                //Check for focus is next and the save mode is true
                if (btnNext.Focus() && boolSave)
                    //To show save conformation whether want to save or not
                    e.Handled = SaveConfirmation();

                //Check for handled is false and Total record with max row number should be greater than record To
                if (!e.Handled && intTotalRecord + intMaxRow > intRecordTo)
                {
                    intRecordFrom += intMaxRow;
                    intRecordTo += intMaxRow;

                    //Get All Records
                    LoadImpersonative();
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //Click event for previous button
        private void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;

            try
            {
                //Check for focus is previous and the save mode is true
                if (btnPrevious.Focus() && boolSave)
                    //To show save conformation whether want to save or not
                    e.Handled = SaveConfirmation();

                //Check for handled and record From should be > 1
                if (!e.Handled && intRecordFrom > 1)
                {
                    intRecordFrom -= intMaxRow;
                    intRecordTo -= intMaxRow;

                    //Get All Records
                    LoadImpersonative();
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //Click event for first button
        private void BtnFirst_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;

            try
            {
                //Check for focus is first and the save mode is true
                if (btnFirst.Focus() && boolSave)
                    //To show save conformation whether want to save or not
                    e.Handled = SaveConfirmation();

                //Check for the event is handled is false
                if (!e.Handled)
                {
                    intRecordFrom = 1;
                    intRecordTo = intMaxRow;

                    //Get All Records
                    LoadImpersonative();
                }
            }
            catch (Exception ex)
            {
                //Shows system Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //Click event for last button
        private void BtnLast_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;

            try
            {
                //Check for focus is last and the save mode is true
                if (btnLast.Focus() && boolSave)
                    //To show save conformation whether want to save or not
                    e.Handled = SaveConfirmation();

                //Check for window is handled is false
                if (!e.Handled)
                {
                    //Calculate the last record no to view
                    if (intTotalRecord % intMaxRow == 0)
                    {
                        // When the total divides evenly, the last page is full. With PageRowCount
                        // 10 and 30 records, From is 21 and To is 30.
                        intRecordFrom = ((intTotalRecord / intMaxRow) * intMaxRow) - (intMaxRow - 1);
                        intRecordTo = (intTotalRecord / intMaxRow) * intMaxRow;
                    }
                    else
                    {
                        // Otherwise the last page is partial, but To still covers a whole page.
                        // With 10 per page and 35 records, From is 31 and To is 40.
                        intRecordFrom = ((intTotalRecord / intMaxRow) * intMaxRow) + 1;
                        intRecordTo = ((intTotalRecord / intMaxRow) + 1) * intMaxRow;
                    }

                    //Get All Records
                    LoadImpersonative();
                }
            }
            catch (Exception ex)
            {
                //Shows system Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //Click event for close button
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;

            try
            {
                //Close this window
                this.Close();
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //Click event for AuditTrial
        private void BtnAuditTrial_Click(object sender, RoutedEventArgs e)
        {
            Audit objAudit;

            try
            {
                this.Cursor = Cursors.Wait;

                //To Open Audit Screen
                if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1") && objDataGridCurrent.SelectedItem is DataRowView)
                {
                    objAudit = new Audit();
                    objAudit._objDataRowView = ((DataRowView)(objDataGridCurrent.SelectedItem));
                    objAudit.Owner = this;
                    objAudit.Topmost = true;
                    objAudit.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //Click event for for Toolsbar next button
        private void BtnNextRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //Check for focus is home
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;

                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        //Check for selected Index Is -1 and not last datagrid Index
                        if (objDataGridCurrent.SelectedIndex != -1 && objDataGridCurrent.SelectedIndex != objDataGridCurrent.Items.Count - 1)
                        {
                            objDataGridCurrent.SelectedIndex = objDataGridCurrent.SelectedIndex + 1; objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem);
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                        }
                        //check for selected index equal to data pager row count
                        else if (objDataGridCurrent.SelectedIndex == objDataGridCurrent.Items.Count - 1)
                            objCommonFunctions.ShowInformationMessage("You are in last record");
                    }
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //Click event for for Toolbar previous button
        private void BtnPreviousRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //Check for focus is home
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        //Check for selected Index Is Not -1 and first record  
                        if (objDataGridCurrent.SelectedIndex != -1 && objDataGridCurrent.SelectedIndex != 0)
                        {
                            objDataGridCurrent.SelectedIndex = objDataGridCurrent.SelectedIndex - 1;
                            objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem);
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                        }
                        else if (objDataGridCurrent.SelectedIndex == 0)
                            objCommonFunctions.ShowInformationMessage("You are in first record.");
                    }
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //Click event for for tool bar first button
        private void BtnFirstRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //Check for focus is home
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;

                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        //Check for selected Index Is Not first record  
                        if (objDataGridCurrent.SelectedIndex != 0)
                        {
                            objDataGridCurrent.SelectedIndex = 0;
                            objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem); objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                        }
                        else if (objDataGridCurrent.SelectedIndex == 0)
                            objCommonFunctions.ShowInformationMessage("You are in first record.");
                    }
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //Click event for for tool bar last button
        private void BtnLastRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //Check for focus is home
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;

                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        //check for selected index is last data pager row count
                        if (objDataGridCurrent.SelectedIndex != objDataGridCurrent.Items.Count - 1)
                        {
                            objDataGridCurrent.SelectedIndex = objDataGridCurrent.Items.Count - 1;
                            objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem);
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                        }
                        //check for selected index equal to data pager row count
                        else if (objDataGridCurrent.SelectedIndex == objDataGridCurrent.Items.Count - 1)
                            objCommonFunctions.ShowInformationMessage("You are in last record");
                    }
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region Controls
        #region Datagrid

        //Event for getting current datagrid In Focus
        private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;

                if (objDataGridCurrent == null)
                    objDataGridCurrent = sender as DataGrid;

                // Clicking into a cell puts it straight into edit mode.
                if (e.OriginalSource is DataGridCell)
                    (sender as DataGrid).BeginEdit();

                //Gets current control from the reference and selects all the content
                if (objFrameworkElementCurrent is GsTextBox)
                    (objFrameworkElementCurrent as GsTextBox).SelectAll();
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //Event fires once editing for a certain cell completed. It fires only if we change data by editing
        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            DataRow objDataRowCurrent;

            try
            {
                //Check for datarowview is exist or not
                if ((sender as DataGrid).SelectedItem != null && (sender as DataGrid).SelectedItem is DataRowView)
                {
                    //Get Update setting from the control
                    bool boolSetting = GsControlUpdated.boolUpdate;

                    objDataRowCurrent = ((DataRowView)(sender as DataGrid).SelectedItem).Row;
                    //Commit the current row
                    objDataRowCurrent.EndEdit();

                    //check for row state changed or not
                    if (objDataRowCurrent.RowState != DataRowState.Unchanged)
                    {
                        //check for the editng record to set DML Indicator 
                        if (boolSetting)
                        {
                            // boolUpdate must be set before SetDMLIndicator runs, or the modified
                            // row will not be marked "U" and will not trigger the save prompt.
                            GsControlUpdated.boolUpdate = true;
                            SetDMLIndicator(objDataRowCurrent);
                            objDataGridCurrent.UpdateLayout();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                objDataRowCurrent = null;
            }
        }

        //Event sorts the current datagrid by descending and ascending order
        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;

                //Check for search mode is true or not
                if (!boolSearch)
                {
                    if (btnSave.Focus() && boolSave)
                        //To show save conformation whether want to save or not
                        e.Handled = SaveConfirmation();

                    //Check for window is handled is false
                    if (!e.Handled)
                    {
                        // Sorting is done by reloading from the server. The grid's own sort is
                        // cleared and the event is marked handled so the view does not reorder the
                        // rows itself.
                        datagridImpersonative.Items.SortDescriptions.Clear();

                        //To prevent the default sorting
                        e.Handled = true;

                        //When user click on the Already Sorted Column sort Column sort in descending order or ascending order
                        if (e.Column.SortMemberPath == stringShortingColumn)
                        {
                            //Gets the current shorting order
                            if (stringShortingOrder == " ASC")
                                stringShortingOrder = " DESC";
                            else
                                stringShortingOrder = " ASC";

                            //Gets all the records
                            LoadImpersonative();
                        }
                        else
                        {
                            //Changes the sort column to the new one
                            stringShortingColumn = e.Column.SortMemberPath.ToString();

                            // A new sort column starts ascending on page 1.
                            stringShortingOrder = " ASC";
                            intRecordFrom = 1;
                            intRecordTo = intMaxRow;

                            //Gets all the records
                            LoadImpersonative();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //Event for checking current control is loss the focus then validate the current control
        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GsTextBox ctrlCurrent = null;

            try
            {
                //Check for datagrid validation
                if (objFrameworkElementCurrent != null && e.OriginalSource.GetType().FullName != "System.Windows.Controls.TextBoxView")
                {
                    //check for gstextbox or not
                    if (objFrameworkElementCurrent is GsTextBox)
                        ctrlCurrent = objFrameworkElementCurrent as GsTextBox;

                    objValidationManager = new ValidationManager();

                    //Validating the current control
                    if (!objValidationManager.Validator(objFrameworkElementCurrent))
                    {
                        //Sets the focus back to current control
                        objFrameworkElementCurrent.Focus();
                        // Handled stops the grid from changing the selected row while the current
                        // value is invalid.
                        e.Handled = true;
                    }

                    //Check for the event is handled is false or not
                    if (!e.Handled && ctrlCurrent != null)
                        //check for the values is empty or not
                        e.Handled = ValidateValues(ctrlCurrent);
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                ctrlCurrent = null;
            }
        }

        //Event for checking current control is loss the focus then validate the current control
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                //Check for key is up key 
                if (e.Key == Key.Up && (sender as DataGrid).SelectedIndex > 0)
                {
                    // Validation runs before the selection moves, so an invalid or duplicate value
                    // keeps the row selected.
                    ValidatePreviewKeyDown(e);

                    //Check for the key code is not zero
                    if (!e.Handled)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex - 1;
                        objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                    }
                }
                else if (e.Key == Key.Down && (sender as DataGrid).SelectedIndex <= (sender as DataGrid).Items.Count)
                {
                    ValidatePreviewKeyDown(e);

                    //Check for the key code is not zero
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
        /// After arrow-key navigation, the focused text box's content is selected again so that
        /// typing replaces it.
        /// </summary>
        private void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                //Check for key is up key 
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    //Gets current control from the reference and selects all the content
                    if (objFrameworkElementCurrent is GsTextBox)
                        (objFrameworkElementCurrent as GsTextBox).SelectAll();
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
        }
        #endregion

        #region TextBox

        //Event for passing the current control into a refrence
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;

                //check for whether the control is form's Texbox and tag() matched then change the select all property
                if (sender is GsTextBox && !((GsTextBox)sender).GsDBConnection)
                {
                    //To get the AttributeValue ,From the text box
                    CommonFunctions.stringID = ((GsTextBox)sender).Text.Trim();
                    ((GsTextBox)sender).SelectAll();
                }

                // Every focused text box becomes the current element. Grid navigation and
                // validation use it to send focus back.
                objFrameworkElementCurrent = (FrameworkElement)sender;
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //Event for control loss the focus
        private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;

                //check for whether the control is form's Texbox and tag() matched then change the select all property
                objValidationManager = new ValidationManager();

                // A failed format check keeps focus in the text box. Setting Handled cancels the
                // focus change.
                if (!objValidationManager.Validator((GsTextBox)e.OldFocus))
                {
                    //Gets current control from the reference and selects all the content
                    ((GsTextBox)e.OldFocus).SelectAll();
                    e.Handled = true;
                }

                //check for handled is false or not
                if (!e.Handled)
                {
                    // Validation is skipped only when focus is moving to Delete and the selected
                    // row is still unsaved (Added). A new row with a duplicate or partial ID can
                    // therefore be removed without being blocked.
                    if (!(e.NewFocus is Button) || (e.NewFocus as Button) != btnDelete ||
                                            !(objDataGridCurrent.SelectedItem is DataRowView) ||
                                            (objDataGridCurrent.SelectedItem as DataRowView).Row.RowState != DataRowState.Added)
                    {
                        //check for the values is empty or not
                        e.Handled = ValidateValues(sender as GsTextBox);
                    }
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //Event for moving to the entered page number
        private void TxtPageNo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;

                //Check for key is Enter Key and page number is exist or not
                if (e.Key == Key.Return)
                {
                    int intResult;

                    //Parsing the string to integer
                    if (int.TryParse(txtPageNo.Text.Trim(), out intResult))
                    {
                        //Check for intResult is exist or not
                        if (intResult >= 1 && intResult <= (intTotalRecord / intMaxRow) + 1)
                        {
                            // Turns a 1-based page number into a row window. Page 3 at 10 rows
                            // gives From 21 and To 30.
                            intRecordFrom = ((intResult - 1) * intMaxRow) + 1;
                            intRecordTo = intRecordFrom + (intMaxRow - 1);

                            //Gets all the records
                            LoadImpersonative();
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
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //Event for Text Changed
        private void TextBoxSystemVariable_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Any typing marks the screen as dirty, so the save prompt appears before leaving.
                boolSave = true;
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
        }
        #endregion

        #region Password Box

        //Event for change in text
        private void PasswordImpersonateUser_PasswordChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // A password change also marks the screen as dirty.
                boolSave = true;
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
        }

        #endregion
        #region Checkbox

        //Click event for datagridview header checkbox
        private void CheckBoxHeader_Click(object sender, RoutedEventArgs e)
        {
            DataGridColumnHeader objDataGridColumnHeader;
            CheckBox objUpdateColumnCheckBox;
            DataTable objDataTable;

            try
            {
                this.Cursor = Cursors.Wait;

                //Check for datagridview is having item source or not
                if (objDataGridCurrent != null)
                    DataGrid_CellEditEnding(objDataGridCurrent, null);

                //Get the cast object of the sender
                objUpdateColumnCheckBox = sender as CheckBox;

                //FindVisualParent Method used to find a parent object from within the visual tree of a dependency object
                objDataGridColumnHeader = objCommonFunctions.FindVisualParent<DataGridColumnHeader>(sender as UIElement);

                if (objDataGridColumnHeader != null)
                {
                    string stringSortMemberPath = objDataGridColumnHeader.Column.SortMemberPath;

                    //Check for datarowview is exist or not
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        objDataTable = ((DataRowView)objDataGridCurrent.SelectedItem).Row.Table;

                        //Loop for checking the check box clicked and click all check the .. row and uncheck the ... row
                        foreach (DataRow objDataRow in objDataTable.Rows)
                        {
                            // Set inside the loop so that each row's change reaches RowChanged as
                            // a user update while the handler is attached.
                            GsControlUpdated.boolUpdate = true;

                            //Check for header check box is checked
                            if (objUpdateColumnCheckBox.IsChecked == true)
                                objDataRow[stringSortMemberPath] = "Y";
                            else
                                objDataRow[stringSortMemberPath] = "N";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                objDataGridColumnHeader = null;
                objUpdateColumnCheckBox = null;
                objDataTable = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        //Loaded event for check box header
        private void HeaderCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                //Check if header CheckBox already exist in collection
                //so that we are avoiding looping of code.
                if (objCheckBoxUserHeader == null)
                {
                    //Assign header check box to check box
                    objCheckBoxUserHeader = sender as CheckBox;

                    //Check for the collection is exist and rows count from the collection with update indicator is equal all the rows then change header checkbox
                    if (objDataTableImpersonative != null && objDataTableImpersonative.Rows.Count > 0 &&
                                              objDataTableImpersonative.Rows.Count == objDataTableImpersonative.Select("delmark = 'Y'").Length)
                    {
                        //Set to true value
                        objCheckBoxUserHeader.IsChecked = true;
                    }
                    else
                    {
                        //Set to false value
                        objCheckBoxUserHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
        }

        //Click event for check box
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            int intRecordCount;

            try
            {
                this.Cursor = Cursors.Wait;

                //Generating focus to save and sender
                btnSave.Focus();
                (sender as CheckBox).Focus();

                //Get total number of rows
                intRecordCount = ((DataRowView)(datagridImpersonative.SelectedItem)).Row.Table.Select("delmark = 'Y'").Length;

                //Check for the clicked control is checked and header check box is not null
                if ((sender as CheckBox).IsChecked == true && objCheckBoxUserHeader != null)
                {
                    //Check for the intrecordcount is equal to datagridview itemsource items count
                    if (intRecordCount == ((DataRowView)(datagridImpersonative.SelectedItem)).Row.Table.Rows.Count)
                    {
                        objCheckBoxUserHeader.IsChecked = true;
                    }
                }
                else if (objCheckBoxUserHeader != null)
                {
                    objCheckBoxUserHeader.IsChecked = false;
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion
        #endregion
        #region Functions

        //To Load Impersonative User
        private void LoadImpersonative()
        {
            string stringDataGridCurrentRow = "";

            try
            {
                // A new settings proxy is created on every load, using the window's Tag as its
                // key.
                objImpersonative = new GSImpersonativeSettings(objCommonFunctions.StringInfo(this.Tag.ToString()));

                //clear the table if already have values
                if (objDataTableImpersonative != null)
                {
                    // Detach the handler from the outgoing table before replacing it, so the old
                    // table no longer feeds SetDMLIndicator. The selected userId is kept so
                    // LoadDatas can reselect the same row afterwards.
                    objDataTableImpersonative.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                    // Keeps the selected row's userId so the reloaded grid can select the same row
                    // again.
                    if (datagridImpersonative.SelectedItem is DataRowView)
                        stringDataGridCurrentRow = ((DataRowView)(datagridImpersonative.SelectedItem)).Row["userId"].ToString();
                    objDataTableImpersonative = null;
                }

                //Load all Impersonative in to datatable
                objDataTableImpersonative = objImpersonative.Search("N", out stringStatus, out stringResult);

                //Check for the status is success or not
                if (stringStatus == "SUCCESS")
                {
                    //Adding table's columns in to the datagrid and check for the particular row, we need to the focus based on user update row number 
                    objCommonFunctions.LoadDatas(datagridImpersonative, objDataTableImpersonative, objCheckBoxUserHeader, "userId", stringDataGridCurrentRow);
                    // The handler is attached only after the table has been bound, so rows filled
                    // during loading are not marked as user changes.
                    objDataTableImpersonative.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);

                    if (objDataTableImpersonative.Rows.Count > 0)
                    {
                        //Set first record to the form
                        txtImpersonationID.Text = objDataTableImpersonative.Rows[0]["userId"].ToString();

                        //Decrypt the ecrypted password from server and fill to form user information
                        GSEncyptionManager.clsDecrypt objceaser = new GSEncyptionManager.clsDecrypt();
                        passwordUser.Password = (objceaser.Decrypt(objDataTableImpersonative.Rows[0]["password"].ToString()));
                    }

                    //event is not handled
                    boolSave = false;

                    //Retaining focus to Datagrid
                    objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);

                    PageSettings();
                }
                else
                {
                    //To shows Error Message
                    objCommonFunctions.ShowErrorMessage(stringResult);

                    //Clearing the itemsource of datagridview
                    datagridImpersonative.ItemsSource = CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                // Reset on every exit, success or failure. Later row changes then count as user
                // edits only when an editing path sets the flag again.
                GsControlUpdated.boolUpdate = false;
            }
        }

        //To Delete a Particular Row
        private void DeleteRegion()
        {
            try
            {
                //Intialize the current DataRow
                objDataRow = ((DataRowView)(datagridImpersonative.SelectedItem)).Row;

                //Check for rowstate is added or not ,then remove the new row
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableImpersonative.Rows.Remove(objDataRow);

                    //Check for the Impersonative record count is 0 then set false to edit and delete
                    if (objDataTableImpersonative.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                        boolSave = false;
                }
                else
                {
                    // Rows that are already saved are only marked for deletion and stay visible
                    // until the next save.
                    objDataRow["delmark"] = "Y";

                    //Check for this is editing row so we need to make DML indicator as Dirty row
                    GsControlUpdated.boolUpdate = true;
                    SetDMLIndicator(objDataRow);

                    //To show next msg willl ask conformation to save before closing
                    boolSave = true;
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
        }

        //Update datatable when the key press up or down
        private void ValidatePreviewKeyDown(KeyEventArgs e)
        {
            GsTextBox objGsTextBox = null;

            try
            {
                //Check for datagrid validation
                if (objFrameworkElementCurrent != null)
                {
                    //check for gstextbox or not
                    if (objFrameworkElementCurrent is GsTextBox)
                        objGsTextBox = objFrameworkElementCurrent as GsTextBox;

                    objValidationManager = new ValidationManager();

                    //Validating the current control
                    if (!objValidationManager.Validator(objFrameworkElementCurrent))
                    {
                        //Sets the focus back to current control
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }

                    //Check for the event is handled is false or not
                    if (!e.Handled && objGsTextBox != null)
                        //check for the values is empty or not
                        e.Handled = ValidateValues(objGsTextBox);
                }
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                objGsTextBox = null;
            }
        }

        //For validating the duplication of datas for textbox in the datagridview
        private bool ValidateValues(GsTextBox objGsTextBox)
        {
            bool boolIsDuplicate = false;

            try
            {
                //To find whether the value type is empty or not , comming from database or not ,datagrid validaton
                if (!boolSearch && (objGsTextBox).Text.Trim().Length > 0 &&
                                  objGsTextBox.GsDBConnection &&
                                  objDataGridCurrent.SelectedItem is DataRowView &&
                                  !(boolIsDuplicate))
                {
                    //Check for tag is not equl to null and equal to userId
                    if (objGsTextBox.Tag != null && objGsTextBox.Tag.ToString() == "userId" && (objDataGridCurrent.SelectedItem as DataRowView).Row["DML_Indicator"].ToString() == "I")
                    {
                        //Checks with the server whether the value already exist or not
                        string stringDescription = objImpersonative.GetDescription(objGsTextBox.Text.Trim(), "", out stringStatus, out stringResult);

                        //checking whether successfully validated with the server
                        if (stringStatus == "SUCCESS")
                        {
                            // A value is a duplicate if another row in the local table already has
                            // this userId, or if the server returns a description for it.
                            if (objCommonFunctions.GetDescription((objDataGridCurrent.SelectedItem as DataRowView).Row, new string[] { "userId" }, new string[] { objGsTextBox.Text.Trim() }) || stringDescription != null)
                            {
                                objCommonFunctions.ShowInformationMessage("Duplicate " + objGsTextBox.GsFieldName + " not allowed");

                                //Gets current control from the reference and selects all the content
                                ((GsTextBox)objGsTextBox).SelectAll();

                                //Then handled we will make true
                                boolIsDuplicate = true;
                            }
                        }
                        else
                        {
                            //To shows Error Message
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                }

                //Return Result
                return boolIsDuplicate;
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);

                // A failure during the duplicate check is reported as a duplicate. The caller then
                // blocks the focus change or close rather than letting an unchecked value through.
                return true;
            }
        }

        //For Asking Confirmation for saving
        private bool SaveConfirmation()
        {
            try
            {
                objMessageBoxResult = CommonFunctions.ShowConfirmMessage();

                //for confirmation from user to Save
                if (objMessageBoxResult == MessageBoxResult.Yes)
                {
                    //To save current info
                    BtnEdit_Click(null, null);

                    // for checking save value
                    if (boolSave == true)
                        return true;
                }
                    //for confirmation from user to not Save
                else if (objMessageBoxResult == MessageBoxResult.No)
                {
                    //To undo all the changes sets back to default
                    objDataTableImpersonative.RejectChanges();

                    //Select First Index records
                    datagridImpersonative.SelectedIndex = 0;

                    //initialize the boolSave and Datatable as false
                    boolSave = false;

                    //New Option not selected
                    return false;
                }

                //for confirmation from user to Cancel Operation 
                else if (objMessageBoxResult == MessageBoxResult.Cancel)
                {
                    objCommonFunctions.DataGridControlRetriveFocus(datagridImpersonative, null);
                    // Cancel returns true so the caller sets Cancel or Handled and keeps the user
                    // on the unsaved data.
                    return true;
                }

                //New Option not selected
                return false;
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);

                // Any failure while confirming is treated as a cancel, so unsaved edits are not
                // dropped by accident.
                return true;
            }
        }

        //To set DML Indicator when insert and update
        private void Datatable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                SetDMLIndicator(e.Row);
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
        }

        //To set DML Indicator when insert and update
        private void SetDMLIndicator(DataRow objDataRowCurrent)
        {
            try
            {
                //stop after detecting datarow changed in data table so we can avoid unwanted updates
                objDataRowCurrent.Table.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);

                //check for row in added state or not
                if (objDataRowCurrent.RowState == DataRowState.Added)
                {
                    boolSave = true;
                    // Added rows only get the flag. Their DML_Indicator is left as it is, and
                    // ValidateValues relies on it being "I" for new rows.
                    objDataRowCurrent["DML_Flag"] = true;
                }
                //check for the row is editing row and not already marked as update
                else if (objDataRowCurrent.RowState == DataRowState.Modified && objDataRowCurrent["DML_Indicator"].ToString() != "U")
                {
                    //check for the row is cell editing row so we can change the DML indicator and set update to true
                    if (GsControlUpdated.boolUpdate)
                    {
                        boolSave = true;
                        objDataRowCurrent["DML_Indicator"] = "U";
                        objCommonFunctions.FillAuditrialInfo(false, objDataRowCurrent);
                    }

                    //We entry into the method when new data come from the database so we need to assign DMLFlag as false
                    //it tell as only this is data from database but not to delete or update to other table .
                    objDataRowCurrent["DML_Flag"] = false;
                }

                //restablish change event row after code
                objDataRowCurrent.Table.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
            }
            catch (Exception ex)
            {
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
        }

        //To set page number and record status 
        private void PageSettings()
        {
            try
            {
                int intTotalPageNo;
                int intCurrentPageNo;

                // Page count rounds up. 35 records at 10 per page gives 3 + 1 = 4 pages, and 30
                // records gives 3. Any total up to one page, zero included, counts as a single
                // page.
                if (intTotalRecord <= intMaxRow)
                    intTotalPageNo = 1;
                else
                    intTotalPageNo = (intTotalRecord / intMaxRow) + ((intTotalRecord % intMaxRow) == 0 ? 0 : 1);

                // The current page comes from intRecordFrom rounded up. From 21 at 10 per page
                // gives page 3, because 21 / 10 = 2 with a remainder.
                if (intRecordFrom <= intMaxRow)
                    intCurrentPageNo = 1;
                else
                    intCurrentPageNo = (intRecordFrom / intMaxRow) + ((intRecordFrom % intMaxRow) == 0 ? 0 : 1);

                // Shown as "current/total", for example "3/4". TxtPageNo_KeyDown parses this box,
                // so it expects the user to overwrite it with a plain number.
                txtPageNo.Text = intCurrentPageNo.ToString() + "/" + intTotalPageNo.ToString();

                // Both backward buttons are cleared first. The branches below then only need to
                // re-enable what applies.
                btnFirst.IsEnabled = false;
                btnPrevious.IsEnabled = false;

                if (intTotalPageNo == 1)
                {
                    btnNext.IsEnabled = false;
                    btnLast.IsEnabled = false;
                    btnFirst.IsEnabled = false;
                    btnPrevious.IsEnabled = false;
                }
                else
                {
                    if (intCurrentPageNo == intTotalPageNo)
                    {
                        btnNext.IsEnabled = false;
                        btnLast.IsEnabled = false;
                    }
                    else
                    {
                        btnNext.IsEnabled = true;
                        btnLast.IsEnabled = true;
                    }

                    if (intCurrentPageNo == 1)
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
                //Shows System Exception
                objCommonFunctions.ShowException(ex);
            }
        }
        #endregion
    }
}
