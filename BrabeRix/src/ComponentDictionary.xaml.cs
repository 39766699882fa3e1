/*
 * Edits the component dictionary entries for one language, component and level, shown as a grid
 * that is paged and sorted on the server. On load the window fills the language, service,
 * component and level boxes with the first matching records, then calls LoadComponentDic. Every
 * later page change, sort, search or header change resets the shared paging, sort and filter
 * fields and calls LoadComponentDic again. Row edits pass through Datatable_RowChanged and
 * SetDMLIndicator, which stamp DML columns and raise boolSave. While boolSave is set, navigation,
 * sorting, header changes and closing go through SaveConfirmation, which saves through
 * BtnEdit_Click, discards, or cancels the action.
 */
using System;
using System.Windows;
using System.Data;
using Evtaren.G8Proxy.Server;
using Evtaren.UserControls;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Input;
using System.Windows.Data;
using System.Configuration;
using GSValidationManager;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for ComponentDictionary.xaml
    /// </summary>
    public partial class ComponentDictionary : Window
    {
        #region Private Variables

        /// <summary>
        /// Created anew on every LoadComponentDic call. BtnEdit_Click also uses it for Save, so a
        /// save is only possible after at least one load has run with all three header boxes
        /// filled.
        /// </summary>
        SystemComponentDictionary objComponentDictionary;
        CommonFunctions objCommonFunctions;
        ValidationManager objValidationManager;
        /// <summary>
        /// Holds the rows of the current page returned by the last successful Search.
        /// LoadComponentDic replaces it on every reload, and the grid, BtnFind_Click,
        /// DeleteComponentDic and SaveConfirmation all work on this same instance.
        /// </summary>
        DataTable objDataTableComponentDic;
        DataRow objDataRow;
        /// <summary>
        /// The four Temp strings keep the header box values captured in TextBox_GotFocus.
        /// Lost-focus, list-of-values and TextChanged handling compare against them or restore from
        /// them. stringExpression is the extra filter for the next load; LoadComponentDic prefixes
        /// it with the level filter and clears it in its finally block.
        /// </summary>
        string stringComponentTemp, stringServiceTemp, stringLevelTemp, stringLanguageTemp, stringExpression = "";
        /// <summary>
        /// Receives the message list from each service call. Every call overwrites it, and
        /// ShowErrorMessage is passed the most recent value.
        /// </summary>
        string[] stringResult;
        /// <summary>
        /// boolSave marks unsaved row changes, and every guarded action checks it. boolSearch is
        /// true between the first and second click of BtnFind_Click, while the grid holds a blank
        /// criteria row instead of data. Most actions do nothing in that state, and closing skips
        /// all checks.
        /// </summary>
        bool boolSave = false, boolSearch = false;
        /// <summary>
        /// stringShortingOrder keeps its leading space so that it can be appended straight to the
        /// column name. The default gives "key ASC" as the sort passed to Search.
        /// </summary>
        string stringShortingColumn = "key", stringShortingOrder = " ASC", stringStatus = "";
        /// <summary>
        /// intRecordFrom and intRecordTo form a 1-based, inclusive row window sent to Search.
        /// intTotalRecord is filled by Search with the full match count and drives every paging
        /// calculation.
        /// </summary>
        int intRecordFrom = 1, intTotalRecord;
        /// <summary>
        /// Page size comes from the PageRowCount setting. Convert.ToInt32 on a null string yields
        /// 0, so a missing setting leaves a zero page size, and the paging divisions then throw
        /// into ShowException.
        /// </summary>
        int intRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
        /// <summary>
        /// Fixed page size used to move the window. It is read separately from intRecordTo, which
        /// changes as the user pages.
        /// </summary>
        int intMaxRow = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
        /// <summary>
        /// The grid that row navigation, search and audit act on. DataGrid_GotFocus updates it, and
        /// it starts as datagridDictionary.
        /// </summary>
        DataGrid objDataGridCurrent;
        /// <summary>
        /// The last text box that got focus, set in TextBox_GotFocus. Validation before grid clicks
        /// and arrow keys, the list-of-values button and the reload logic all read it.
        /// </summary>
        FrameworkElement objFrameworkElementCurrent;
        MessageBoxResult objMessageBoxResult;

        #endregion Private Variables

        #region Constructor
        public ComponentDictionary()
        {
            // Created before the try block so that the catch block can report constructor failures
            // through ShowException.
            objCommonFunctions = new CommonFunctions(this);
            try
            {
                InitializeComponent();
                objCommonFunctions.WindowHeight(this);// to set the window hieght //
                //Sets the common functions for  manupulating common tasks in the datagrid//
                objDataGridCurrent = datagridDictionary;
                // The window Tag is passed as the key for column setup, and "key" is named as the
                // grid's key column. The same Tag is used in every service connection call below.
                objCommonFunctions.AddDataGridColumn(this.Tag.ToString(), new DataGrid[] { datagridDictionary }, "key", this);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        #endregion Constructor

        #region Form Events and Delegate Methods

        /// <summary>
        /// Seeds the header boxes in a fixed order: language, service, component, then level. The
        /// component query filters on the service id just placed in txtServices, so reordering
        /// these steps would filter by an empty service. The final LoadComponentDic only queries
        /// when language, component and level all came back non-empty.
        /// </summary>
        private void WindowSecurity_Loaded(object sender, RoutedEventArgs e)
        {
            int intRecordCount = 0;
            try
            {
                this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
                this.Topmost = false;

                Language objLanguage = new Language(objCommonFunctions.ServiceSettings(this.Tag.ToString()));
                // Only the first row is used, so rows 1 to 2 are requested. intRecordCount is
                // required by the signature and not used afterwards.
                DataTable objDatatlb = objLanguage.Search("delmark = 'N'", "", 1, 2, out intRecordCount, out stringStatus, out stringResult);

                // A non-success status only shows the messages and lets the remaining lookups run,
                // so a failed language lookup still leaves the other boxes filled.
                if (stringStatus == "SUCCESS")
                {
                    if (objDatatlb != null && objDatatlb.Rows.Count > 0)
                    {
                        txtLanguage.Text = objDatatlb.Rows[0]["id"].ToString();//Sets the language text box to the first language id from the returned datatable//
                        txtLanguage.GsDescription = objDatatlb.Rows[0]["languageName"].ToString();//Sets the language description from the returned datatable//
                    }
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                }

                SystemServices objServices = new SystemServices(objCommonFunctions.ServiceSettings(this.Tag.ToString()));
                objDatatlb = objServices.Search("delmark = 'N'", "", 1, 2, out intRecordCount, out stringStatus, out stringResult);

                if (stringStatus == "SUCCESS")
                {
                    if (objDatatlb != null && objDatatlb.Rows.Count > 0)
                    {
                        txtServices.Text = objDatatlb.Rows[0]["serviceId"].ToString();//Sets the service Id text box to the first service id from the returned datatable//
                        txtServices.GsDescription = objDatatlb.Rows[0]["description"].ToString();//Sets the service description from the returned datatable//
                    }
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                }

                ServerComponents objComponent = new ServerComponents(objCommonFunctions.ServiceSettings(this.Tag.ToString()));
                // Single quotes in the service id are doubled so that the value stays inside the
                // quoted filter literal. An empty service yields serviceId ='' and usually no
                // component.
                objDatatlb = objComponent.Search("delmark = 'N' AND serviceId ='" + txtServices.Text.Trim().Replace("'", "''")
                    + "'", "", 1, 2, out intRecordCount, out stringStatus, out stringResult);

                if (stringStatus == "SUCCESS")
                {
                    if (objDatatlb != null && objDatatlb.Rows.Count > 0)
                    {
                        txtComponentID.Text = objDatatlb.Rows[0]["componentId"].ToString();//Sets the component Id text box  to the first component id from the returned datatable//
                        txtComponentID.GsDescription = objDatatlb.Rows[0]["title"].ToString();//Sets the component title from the returned datatable//
                    }
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                }

                Reference objReference = new Reference(objCommonFunctions.ServiceSettings(this.Tag.ToString()));
                // The reference group is the window Tag, a dot, and the upper-cased Tag of
                // txtLevel. ValidateValues builds the same group name when it checks a typed
                // level.
                objDatatlb = objReference.Search("groupId ='" + this.Tag.ToString() + "." + txtLevel.Tag.ToString().ToUpper()
                    + "'", "", 1, 2, out intRecordCount, out stringStatus, out stringResult);

                if (stringStatus == "SUCCESS")
                {
                    if (objDatatlb != null && objDatatlb.Rows.Count > 0)
                    {
                        txtLevel.Text = objDatatlb.Rows[0]["refId"].ToString();//Sets the Level Type Reference text box to the first reference id from the returned datatable//
                    }
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                }

                // After this load the focus goes to the component box, so TextBox_GotFocus records
                // its value as the baseline for change detection.
                LoadComponentDic();

                txtComponentID.Focus();

                objCommonFunctions.ShowTaskbar(this);// to show window in taskbar
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Decides whether the window may close. In search mode it closes with no checks. Otherwise
        /// an invalid current lookup box cancels the close. With unsaved changes, SaveConfirmation
        /// decides, and a save button that cannot take focus also cancels.
        /// </summary>
        private void WindowSecurity_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool boolEmpty = false;
            try
            {
                if (!boolSearch)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        // ValidateValues returns true when the value is invalid, so a true result
                        // here blocks the close below.
                        boolEmpty = ValidateValues(objFrameworkElementCurrent as GsTextBox);
                    }
                    if (!boolEmpty)
                    {
                        // Focus() returns false when a text box's PreviewLostKeyboardFocus handler
                        // refuses to let focus go. Moving focus to the save button is therefore a
                        // validation step as well as a test.
                        if (btnSave.Focus() && boolSave)
                        {
                            e.Cancel = SaveConfirmation();
                        }
                        else if (boolSave == false)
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
                // Runs even when the close is cancelled; the event args are passed so the helper
                // can see e.Cancel.
                objCommonFunctions.ParentShowInTaskbar(this, e);// to show Parent window in taskbar if no other child windows are open
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void WindowSecurity_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the shortcut list when the configured key is released. It hands over this window's
        /// CommandBindings so that the dialog can list or run them, and ShowSingleWindow keeps a
        /// second copy from opening.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            ShortCutKeys objShortCutKeys = null;
            try
            {
                this.Cursor = Cursors.Wait; //Sets the Cursor Symbol to WAIT
                if (e.Key == App.objShortcutKey) // Checks for the shortcut keys configured// 
                {
                    if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                    {
                        objShortCutKeys = new ShortCutKeys();
                        objShortCutKeys._objCommandBindingCol = this.CommandBindings;
                        objShortCutKeys.Owner = this;
                        objShortCutKeys.Topmost = true;
                        objShortCutKeys.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                objShortCutKeys = null;
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Turns any restore to Normal into Maximized, so the window is only ever maximized or
        /// minimized.
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.WindowState == System.Windows.WindowState.Normal)
                {
                    this.WindowState = System.Windows.WindowState.Maximized;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        #endregion Form Events and Delegate Methods

        #region Button Events

        /// <summary>
        /// Sets the default "key" prefix for the new row from the level box before InsertNew adds
        /// it. For "LEVEL1", removing "EVEL" gives "L1" and the default becomes "L1_". For any
        /// value starting with "SEARCH" it is "LS_". For other levels the previous default stays.
        /// </summary>
        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
            try
            {
                // btnNew.Focus() runs the lost-focus validation of the current box first, so a new
                // row cannot be added while a lookup value is invalid.
                if (!boolSearch && btnNew.Focus())//Creates a new dataset row in the dataset//
                {
                    if (txtLevel.Text.Trim().StartsWith("LEVEL"))
                    {
                        objDataTableComponentDic.Columns["key"].DefaultValue = (txtLevel.Text.Trim().Replace("EVEL", "") + "_");
                    }
                    else if (txtLevel.Text.Trim().StartsWith("SEARCH"))
                    {
                        objDataTableComponentDic.Columns["key"].DefaultValue = ("LS_");
                    }
                    objCommonFunctions.InsertNew(objDataTableComponentDic, datagridDictionary);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Saves pending rows and reloads. It is also called with null arguments from
        /// SaveConfirmation, which then reads this.boolSave to see if the save finished.
        /// </summary>
        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
            // These locals shadow the field names. Inside this method the unqualified boolSave is
            // the local, always true, while this.boolSave is the unsaved-changes field.
            bool boolSystemSaved = true, boolSave = true;
            bool boolBackOut = false, boolEmpty = false;
            try
            {
                // Runs only outside search mode, when focus can move to the save button, and when
                // the field marks unsaved changes.
                if (!boolSearch && btnSave.Focus() && this.boolSave) //Checks if any new row is added or any of the old rows are edited then saved the changes in the database accordingly//
                {
                    // Rows flagged I, U or D are sent to Save. When none are flagged, nothing is
                    // saved, but the success message and reload below still run.
                    if (objDataTableComponentDic.Select("DML_INDICATOR = 'I' OR DML_INDICATOR = 'U' OR DML_INDICATOR = 'D'").Length > 0)
                    {
                        // EmptyVerification returning true stops the save; the rows stay flagged
                        // and this.boolSave stays true.
                        boolEmpty = objCommonFunctions.EmptyVerification(datagridDictionary);
                        if (this.boolSave && !boolEmpty)
                        {
                            // The whole page table goes to Save along with the language and
                            // component ids taken from the header boxes. Save's result decides
                            // whether the reload below happens.
                            boolSystemSaved = objComponentDictionary.Save(objDataTableComponentDic, txtLanguage.Text.Trim(), txtComponentID.Text.Trim(), out stringStatus, out stringResult); //Save the data in the system's database//
                            if (stringStatus != "SUCCESS")
                            {
                                objCommonFunctions.ShowErrorMessage(stringResult);
                            }
                        }
                    }
                    // If Save returned false, the message, reload and flag reset are skipped, so
                    // this.boolSave stays true and SaveConfirmation reports the action as blocked.
                    if (boolSystemSaved == true)
                    {
                        if (boolSave == true)
                        {
                            if (boolBackOut == false && !boolEmpty)
                            {
                                objCommonFunctions.ShowWindowMessage(MessageWindowTypes.SaveTransaction);// Calls the Save Message from Common Funcitons//
                                // Clearing the filter before reloading means the reload shows only
                                // the level filter for the current page window, not an earlier
                                // search.
                                stringExpression = "";
                                LoadComponentDic();//Loads the datatable with the Component Dictionary search results//
                                this.boolSave = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Deletion only removes rows added in this session that were never saved;
        /// DeleteComponentDic ignores other rows.
        /// </summary>
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
            try
            {
                if (!boolSearch)
                {
                    DeleteComponentDic();//Call the delete function//
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Works as a two-step query by example. The first click, outside search mode, empties the
        /// grid and adds one blank criteria row. The second click turns the filled cells into a
        /// LIKE filter and loads page 1.
        /// </summary>
        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
            DataRow objDataRow;
            DataTable objDataTable;
            string stringTempExpression = "";

            try
            {
                if (!boolSearch)
                {
                    //Enables the search paramenters and the functionality to enter the search paramters//
                    if (btnSearch.Focus())
                    {
                        if (boolSave == true)
                        {
                            e.Handled = SaveConfirmation();
                        }
                    }

                    if (e.Handled != true)
                    {
                        objDataTable = objDataTableComponentDic;// The datatable dataset is assigned to the new data table type string is declared above for further use//
                        // Clear drops the loaded rows from the shared table. The table now holds
                        // only the blank criteria row, so the data must be reloaded to come back.
                        objDataTable.Clear();// Sets the dataset to null to clean up the records in the dataset assigned//
                        objDataRow = objDataTable.NewRow();// creates a new row in dataset assigned with data table//
                        // Passing true fills the new row's audit columns the same way a new record
                        // is filled; the columns are unshown.
                        objCommonFunctions.FillAuditrialInfo(true, objDataRow);
                        objDataTable.Rows.Add(objDataRow);// Adds the new row to the dataset assigned with data table
                        objDataGridCurrent.SelectedIndex = 0;
                        boolSearch = true; // Set to true to use for searching//
                        objDataGridCurrent.UpdateLayout();
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                    }

                }
                else
                {
                    //Execute the search based on the parameters entered//
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        stringExpression = "";
                        objDataRow = ((DataRowView)objDataGridCurrent.SelectedItem).Row;
                        foreach (DataGridColumn objDataGridColumn in objDataGridCurrent.Columns)
                        {
                            if (objDataRow[objDataGridColumn.SortMemberPath].ToString().Trim().Length > 0)
                            {
                                if (!objDataRow[objDataGridColumn.SortMemberPath].ToString().Trim().Contains("%"))
                                {
                                    // The "%" is written back into the criteria row itself, so it
                                    // remains in the cell if the row is used again.
                                    objDataRow[objDataGridColumn.SortMemberPath] = objDataRow[objDataGridColumn.SortMemberPath] + "%";
                                }
                                stringTempExpression = stringTempExpression + objDataGridColumn.SortMemberPath + " Like '" + objDataRow[objDataGridColumn.SortMemberPath].ToString().Replace("'", "''") + "' OR ";
                            }
                        }
                        if (stringTempExpression.Length > 0)
                        {
                            // Removing the last three characters drops the trailing "OR " and
                            // keeps one space, which still parses as a filter.
                            stringTempExpression = stringTempExpression.Remove(stringTempExpression.Length - 3);
                        }

                        stringExpression = stringTempExpression;
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        LoadComponentDic();
                        // Leaves search mode and clears the unsaved flag. Edits typed into the
                        // criteria row through RowChanged therefore never count as pending
                        // changes.
                        boolSave = boolSearch = false;
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Opens the list of values for the last focused box. That box may still be a grid cell
        /// editor, in which case ListReferenceLOV uses the reference id and description columns.
        /// </summary>
        private void BtnLOV_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (objFrameworkElementCurrent != null)
                {
                    ListReferenceLOV(objFrameworkElementCurrent);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
        }

        /// <summary>
        /// Moves the row window forward one page after any pending save decision. With 45 records,
        /// a page size of 20 and intRecordTo 20, 65 &gt; 20 holds, so the window moves to rows 21
        /// to 40. PageSettings disables this button on the last page.
        /// </summary>
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
            try
            {
                //Calls the next set of data after checking for any unsaved values from the datatable//
                if (btnNext.Focus())
                {
                    if (boolSave == true)
                    {
                        e.Handled = SaveConfirmation();
                    }
                }

                if (e.Handled == false)
                {
                    if ((intTotalRecord + intMaxRow) > intRecordTo)
                    {
                        intRecordFrom = intRecordFrom + intMaxRow;
                        intRecordTo = intRecordTo + intMaxRow;
                        LoadComponentDic();
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Moves the row window back one page. From 21 to 40 with a page size of 20 the window
        /// becomes 1 to 20. On the first page intRecordFrom is 1 and nothing happens.
        /// </summary>
        private void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
            try
            {
                if (btnPrevious.Focus())
                {
                    if (boolSave == true)
                    {
                        e.Handled = SaveConfirmation();
                    }
                }

                //Calls the previous set of data after checking for any unsaved values from the datatable//
                if (e.Handled == false)
                {
                    if (intRecordFrom > 1)
                    {
                        intRecordFrom = intRecordFrom - intMaxRow;
                        intRecordTo = intRecordTo - intMaxRow;
                        LoadComponentDic();
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Resets the window to rows 1 through the page size and reloads. Sorting and the current
        /// header selection are kept.
        /// </summary>
        private void BtnFirst_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
            try
            {
                //Calls the first set of data after checking for any unsaved values from the datatable//
                if (btnFirst.Focus())
                {
                    if (boolSave == true)
                    {
                        e.Handled = SaveConfirmation();
                    }
                }

                if (e.Handled != true)
                {
                    intRecordFrom = 1;
                    intRecordTo = intMaxRow;
                    LoadComponentDic();
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Works out the window of the last page from intTotalRecord. With 45 records and a page
        /// size of 20, 45 % 20 is 5, so the window is 41 to 60. With 40 records the remainder is 0,
        /// so the window is 21 to 40.
        /// </summary>
        private void BtnLast_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
            try
            {
                //Calls the Last set of data after checking for any unsaved values from the datatable//
                if (btnLast.Focus())
                {
                    if (boolSave == true)
                    {
                        e.Handled = SaveConfirmation();
                    }
                }

                if (e.Handled != true)
                {
                    if (intTotalRecord % intMaxRow == 0)
                    {
                        // An exact multiple has a full last page: it starts page-size minus one
                        // rows before the total and ends at the total.
                        intRecordFrom = ((intTotalRecord / intMaxRow) * intMaxRow) - (intMaxRow - 1);
                        intRecordTo = ((intTotalRecord / intMaxRow) * intMaxRow);
                    }
                    else
                    {
                        intRecordFrom = ((intTotalRecord / intMaxRow) * intMaxRow) + 1;
                        // The end runs one whole page past the last full page. The extra range
                        // holds no rows; Search returns only what exists.
                        intRecordTo = ((intTotalRecord / intMaxRow) + 1) * intMaxRow;
                    }
                    LoadComponentDic();
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Closing goes through WindowSecurity_Closing, so the unsaved-changes and validation
        /// checks apply here too.
        /// </summary>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
            try
            {
                //Closes the Current Window on the Close button Click//
                this.Close();
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Shows the audit dialog for the selected row. It is guarded by the same single-window
        /// name check as the shortcut dialog, and it does nothing when no data row is selected, as
        /// in an empty grid.
        /// </summary>
        private void BtnAuditTrial_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
                if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                {
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        Audit objAudit = new Audit();
                        objAudit._objDataRowView = objDataGridCurrent.SelectedItem as DataRowView;
                        objAudit.Owner = this;
                        objAudit.Topmost = true;
                        objAudit.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Moves the selection down one row within the loaded page and gives focus back to the same
        /// column control. btnHome.Focus() first runs the lost-focus validation of the current box.
        /// </summary>
        private void BtnNextRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT

                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // With no row selected (index -1) nothing moves, and the last-record
                        // message appears only when the last row is selected.
                        if (objDataGridCurrent.SelectedIndex != -1 && objDataGridCurrent.SelectedIndex != (objDataGridCurrent.Items.Count - 1))
                        {
                            objDataGridCurrent.SelectedIndex += 1;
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
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Moves the selection up one row within the loaded page. It does not move when nothing is
        /// selected and shows a message on the first row.
        /// </summary>
        private void BtnPreviousRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        if (objDataGridCurrent.SelectedIndex != -1 && objDataGridCurrent.SelectedIndex != 0)
                        {
                            objDataGridCurrent.SelectedIndex -= 1;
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
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Jumps to the first loaded row of the current page, not to the first record overall. A
        /// message appears if that row is already selected.
        /// </summary>
        private void BtnFirstRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
                    if (objDataGridCurrent.Items.Count > 0)
                    {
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
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Jumps to the last loaded row of the current page. A message appears if that row is
        /// already selected.
        /// </summary>
        private void BtnLastRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        if (objDataGridCurrent.SelectedIndex != (objDataGridCurrent.Items.Count - 1))
                        {
                            objDataGridCurrent.SelectedIndex = objDataGridCurrent.Items.Count - 1;
                            objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem);
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                        }
                        else if (objDataGridCurrent.SelectedIndex == (objDataGridCurrent.Items.Count - 1))
                        {
                            objCommonFunctions.ShowInformationMessage("You are in last record");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        #endregion Button Events

        #region DataGrid Events

        /// <summary>
        /// Records the grid that got focus as the current one. When focus lands on a cell, editing
        /// starts at once, so a single click is enough to start typing.
        /// </summary>
        private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
                objDataGridCurrent = sender as DataGrid;
                if (e.OriginalSource is DataGridCell)
                {
                    (sender as DataGrid).BeginEdit();//On gotfocus start editing the datagrid
                }

                if (objFrameworkElementCurrent is GsTextBox)
                {
                    (objFrameworkElementCurrent as GsTextBox).SelectAll();//Textbox select all
                }

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Commits the selected row's pending edit when a cell edit ends. When the row is not
        /// Unchanged and a control has marked a user update, the row gets its DML indicator.
        /// </summary>
        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            DataRow objDataRowCurrent;

            try
            {
                if ((sender as DataGrid).SelectedItem != null && (sender as DataGrid).SelectedItem is DataRowView)
                {
                    // The flag is read before EndEdit, so the decision below uses the state from
                    // before the commit.
                    bool boolUpdate = GsControlUpdated.boolUpdate;
                    objDataRowCurrent = ((DataRowView)(sender as DataGrid).SelectedItem).Row;
                    objDataRowCurrent.EndEdit();
                    if (objDataRowCurrent.RowState != DataRowState.Unchanged)
                    {
                        if (boolUpdate)
                        {
                            GsControlUpdated.boolUpdate = true;
                            SetDMLIndicator(objDataRowCurrent);
                            objDataGridCurrent.UpdateLayout();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                objDataRowCurrent = null;
            }
        }

        /// <summary>
        /// Replaces the grid's own sort with a server sort across all records. Handled is set true
        /// so the grid does not also sort the current page. Clicking the active column flips the
        /// order and keeps the page; clicking another column starts ascending from page 1.
        /// </summary>
        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
                //Checks for any unsaved changes and asks user confirmation on saving the changes or discarding them//
                if (btnSave.Focus())
                {
                    if (boolSave == true)
                    {
                        e.Handled = SaveConfirmation();
                    }
                }

                //Calls the function for sorting based on the column header on the current page only,i.e(order by desc)//
                if (e.Handled != true)
                {
                    objDataGridCurrent.Items.SortDescriptions.Clear();
                    e.Handled = true;
                    if (sender == datagridDictionary)
                    {
                        if (e.Column.SortMemberPath == stringShortingColumn)
                        {
                            // The value toggles between " ASC" and " DESC", keeping the leading
                            // space. Clicking "key" twice from the default sends "key DESC".
                            if (stringShortingOrder == " ASC")
                            {
                                stringShortingOrder = " DESC";
                            }
                            else
                            {
                                stringShortingOrder = " ASC";
                            }
                            LoadComponentDic();
                        }
                        else
                        {
                            stringShortingColumn = e.Column.SortMemberPath.ToString();
                            stringShortingOrder = " ASC";
                            intRecordFrom = 1;
                            intRecordTo = intMaxRow;
                            LoadComponentDic();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Validates the current box before a mouse click reaches the grid, and an invalid value
        /// swallows the click. Clicks inside a text box's own text area (TextBoxView) are let
        /// through so the user can still fix the value.
        /// </summary>
        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GsTextBox objGsTextBox = null;
            try
            {
                if (objFrameworkElementCurrent != null && e.OriginalSource.GetType().FullName != "System.Windows.Controls.TextBoxView")
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                    {
                        objGsTextBox = objFrameworkElementCurrent as GsTextBox;
                    }
                    // The ValidationManager check runs first. ValidateValues runs only when it
                    // passes and the current element is a GsTextBox.
                    objValidationManager = new ValidationManager();
                    if (!objValidationManager.Validator(objFrameworkElementCurrent))
                    {
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }

                    if (e.Handled != true && objGsTextBox != null)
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
        /// Handles Up and Down itself so that the current value is validated before the row
        /// changes. After moving, focus goes back to the same column control in the new row.
        /// </summary>
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Up is handled only above the first row; at index 0 the key gets default
                // handling.
                if (e.Key == Key.Up && ((DataGrid)sender).SelectedIndex > 0)
                {
                    ValidatePreviewKeyDown(e);
                    if (e.Handled != true)
                    {
                        ((DataGrid)sender).SelectedIndex = ((DataGrid)sender).SelectedIndex - 1;
                        objCommonFunctions.DataGridControlRetriveFocus((DataGrid)sender, objFrameworkElementCurrent);
                    }
                }
                else if (e.Key == Key.Down && (((DataGrid)sender).SelectedIndex <= ((DataGrid)sender).Items.Count))
                {
                    ValidatePreviewKeyDown(e);
                    if (e.Handled != true)
                    {
                        ((DataGrid)sender).SelectedIndex = ((DataGrid)sender).SelectedIndex + 1;
                        objCommonFunctions.DataGridControlRetriveFocus((DataGrid)sender, objFrameworkElementCurrent);
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Selects the whole text of the current box after arrow navigation, so typing replaces the
        /// value in the new row.
        /// </summary>
        private void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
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

        #endregion DataGrid Events

        #region Text Box Events

        /// <summary>
        /// Records the element that got focus and, for the four header lookup boxes, the value to
        /// compare against when focus leaves. The list-of-values button and image are shown only
        /// while one of those boxes has focus.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
                if (sender is GsTextBox)
                {
                    // Only boxes not bound to a lookup publish their text to the shared
                    // CommonFunctions.stringID and select all on focus.
                    if (((GsTextBox)sender).GsDBConnection == false)
                    {
                        CommonFunctions.stringID = ((GsTextBox)sender).Text.Trim();
                        ((GsTextBox)sender).SelectAll();
                    }
                }

                objFrameworkElementCurrent = (FrameworkElement)sender;

                if (sender == txtComponentID)
                {
                    // An empty box keeps the earlier baseline. Clearing the box and leaving it
                    // then counts as a change against the last non-empty value.
                    if (txtComponentID.Text.Trim().Length > 0)
                    {
                        stringComponentTemp = txtComponentID.Text.Trim();
                    }
                    btnLOV.IsEnabled = true;
                    imgLOV.Visibility = Visibility.Visible;
                }
                else if (sender == txtServices)
                {
                    if (txtServices.Text.Trim().Length > 0)
                    {
                        stringServiceTemp = txtServices.Text.Trim();
                    }
                    btnLOV.IsEnabled = true;
                    imgLOV.Visibility = Visibility.Visible;
                }
                else if (sender == txtLevel)
                {
                    if (txtLevel.Text.Trim().Length > 0)
                    {
                        stringLevelTemp = txtLevel.Text.Trim();
                    }
                    btnLOV.IsEnabled = true;
                    imgLOV.Visibility = Visibility.Visible;
                }
                else if (sender == txtLanguage)
                {
                    if (txtLanguage.Text.Trim().Length > 0)
                    {
                        stringLanguageTemp = txtLanguage.Text.Trim();
                    }
                    btnLOV.IsEnabled = true;
                    imgLOV.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Focus leaves a box only after ValidationManager and ValidateValues accept it. Setting
        /// Handled cancels the focus change, which makes Focus() return false for the button checks
        /// elsewhere. For header boxes, leaving with a changed value reloads the grid from page 1
        /// and clears the boxes that depend on it.
        /// </summary>
        private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
                objValidationManager = new ValidationManager();
                if (!objValidationManager.Validator((GsTextBox)e.OldFocus))
                {
                    ((GsTextBox)e.OldFocus).SelectAll();
                    e.Handled = true;
                }
                if (e.Handled != true)
                {
                    // The lookup check is skipped only when focus moves to the delete button while
                    // a row added in this session is selected. An unsaved new row with a bad value
                    // can therefore still be deleted.
                    if (!(e.NewFocus is Button) || e.NewFocus as Button != btnDelete)
                    {
                        e.Handled = ValidateValues(sender as GsTextBox);
                    }
                    else if ((e.NewFocus is Button) && (e.NewFocus) == btnDelete)
                    {
                        if (!(objDataGridCurrent.SelectedItem is DataRowView) || (((DataRowView)objDataGridCurrent.SelectedItem).Row).RowState != DataRowState.Added)
                        {
                            e.Handled = ValidateValues(sender as GsTextBox);
                        }
                    }
                }

                if (e.Handled != true)
                {
                    if (sender == txtComponentID)
                    {
                        // Moving to the list-of-values button keeps the button enabled and skips
                        // the reload; ListReferenceLOV handles the change after the dialog closes.
                        if (!(e.NewFocus is Button) || e.NewFocus as Button != btnLOV)
                        {
                            btnLOV.IsEnabled = false;
                            imgLOV.Visibility = Visibility.Hidden;

                            // A new component clears the level box and its baseline, because level
                            // descriptions depend on the component. LoadComponentDic then shows an
                            // empty grid until a level is chosen.
                            if (stringComponentTemp != txtComponentID.Text.Trim())
                            {
                                intRecordFrom = 1;
                                intRecordTo = intMaxRow;
                                txtLevel.Text = "";
                                txtLevel.GsDescription = "";
                                stringLevelTemp = "";
                                stringExpression = "";
                                LoadComponentDic();
                            }
                        }
                    }
                    else if (sender == txtServices)
                    {
                        if (!(e.NewFocus is Button) || e.NewFocus as Button != btnLOV)
                        {
                            btnLOV.IsEnabled = false;
                            imgLOV.Visibility = Visibility.Hidden;
                            // A service change is acted on only when the new value is non-empty.
                            // It clears the component id and name, and with no component the
                            // reload shows an empty grid.
                            if (stringServiceTemp != txtServices.Text.Trim() && txtServices.Text.Trim().Length > 0)
                            {
                                intRecordFrom = 1;
                                intRecordTo = intMaxRow;
                                txtComponentID.Text = "";
                                txtComponentName.Text = "";
                                stringExpression = "";
                                LoadComponentDic();
                            }
                        }
                    }
                    else if (sender == txtLevel)
                    {
                        if (!(e.NewFocus is Button) || e.NewFocus as Button != btnLOV)
                        {
                            btnLOV.IsEnabled = false;
                            imgLOV.Visibility = Visibility.Hidden;
                            if (stringLevelTemp != txtLevel.Text.Trim())
                            {
                                intRecordFrom = 1;
                                intRecordTo = intMaxRow;
                                stringExpression = "";
                                LoadComponentDic();
                            }
                        }
                    }
                    else if (sender == txtLanguage)
                    {
                        if (!(e.NewFocus is Button) || e.NewFocus as Button != btnLOV)
                        {
                            btnLOV.IsEnabled = false;
                            imgLOV.Visibility = Visibility.Hidden;
                            // Language and level changes keep the other boxes and reload page 1
                            // with only the level filter.
                            if (stringLanguageTemp != txtLanguage.Text.Trim())
                            {
                                intRecordFrom = 1;
                                intRecordTo = intMaxRow;
                                stringExpression = "";
                                LoadComponentDic();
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
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Opens the list of values for a box without first asking about unsaved changes.
        /// </summary>
        private void TextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
                ListReferenceLOV(sender);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Opens the service list of values. btnSearch.Focus() validates first, and unsaved changes
        /// must be saved or discarded before a new service can be chosen.
        /// </summary>
        private void TxtServiceID_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
                //Checks for any unsaved changes and asks user confirmation on saving the changes or discarding them//
                if (btnSearch.Focus())
                {
                    if (boolSave == true)
                    {
                        e.Handled = SaveConfirmation();
                    }
                }
                if (e.Handled != true)
                {
                    ListReferenceLOV(sender);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// The same pattern is used for the component, level and language boxes. Any text change
        /// while boolSave is set asks the user to save or discard. If the action is cancelled or
        /// the save fails, the text is put back to the baseline from TextBox_GotFocus.
        /// </summary>
        private void TxtServiceID_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (boolSave == true)
                {
                    e.Handled = SaveConfirmation();
                }
                if (e.Handled == true)
                {
                    // The handler is detached while the text is put back, because setting Text
                    // would raise TextChanged again and ask a second time.
                    txtServices.TextChanged -= new TextChangedEventHandler(TxtServiceID_TextChanged);
                    txtServices.Text = stringServiceTemp;
                    txtServices.TextChanged += new TextChangedEventHandler(TxtServiceID_TextChanged);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Puts back the component id when the save prompt for the pending changes is cancelled or
        /// the save fails.
        /// </summary>
        private void TxtComponentID_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (boolSave == true)
                {
                    e.Handled = SaveConfirmation();
                }
                if (e.Handled == true)
                {
                    txtComponentID.TextChanged -= new TextChangedEventHandler(TxtComponentID_TextChanged);
                    txtComponentID.Text = stringComponentTemp;
                    txtComponentID.TextChanged += new TextChangedEventHandler(TxtComponentID_TextChanged);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }


        /// <summary>
        /// Opens the component list of values after validation and the save decision.
        /// ListReferenceLOV filters the list by the current service.
        /// </summary>
        private void TxtComponentID_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
                //Checks for any unsaved changes and asks user confirmation on saving the changes or discarding them//
                if (btnSearch.Focus())
                {
                    if (boolSave == true)
                    {
                        e.Handled = SaveConfirmation();
                    }
                }
                if (e.Handled != true)
                {
                    ListReferenceLOV(sender);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Puts back the level when the save prompt is cancelled or the save fails.
        /// </summary>
        private void TxtLevel_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (boolSave == true)
                {
                    e.Handled = SaveConfirmation();
                }
                if (e.Handled == true)
                {
                    txtLevel.TextChanged -= new TextChangedEventHandler(TxtLevel_TextChanged);
                    txtLevel.Text = stringLevelTemp;
                    txtLevel.TextChanged += new TextChangedEventHandler(TxtLevel_TextChanged);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }


        /// <summary>
        /// Opens the level list of values after validation and the save decision; the level uses
        /// reference id and description columns.
        /// </summary>
        private void TxtLevel_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
                //Checks for any unsaved changes and asks user confirmation on saving the changes or discarding them//
                if (btnSearch.Focus())
                {
                    if (boolSave == true)
                    {
                        e.Handled = SaveConfirmation();
                    }
                }
                if (e.Handled != true)
                {
                    ListReferenceLOV(sender);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }


        /// <summary>
        /// Puts back the language when the save prompt is cancelled or the save fails.
        /// </summary>
        private void TxtLanguage_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (boolSave == true)
                {
                    e.Handled = SaveConfirmation();
                }
                if (e.Handled == true)
                {
                    txtLanguage.TextChanged -= new TextChangedEventHandler(TxtLanguage_TextChanged);
                    txtLanguage.Text = stringLanguageTemp;
                    txtLanguage.TextChanged += new TextChangedEventHandler(TxtLanguage_TextChanged);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }


        /// <summary>
        /// Opens the language list of values after validation and the save decision.
        /// </summary>
        private void TxtLanguage_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
                //Checks for any unsaved changes and asks user confirmation on saving the changes or discarding them//
                if (btnSearch.Focus())
                {
                    if (boolSave == true)
                    {
                        e.Handled = SaveConfirmation();
                    }
                }
                if (e.Handled != true)
                {
                    ListReferenceLOV(sender);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Jumps to a typed page number when Enter is pressed. With a page size of 20, page 3 gives
        /// rows 41 to 60. The upper bound is the total divided by the page size plus one, so with
        /// 45 records pages 1 to 3 are accepted.
        /// </summary>
        private void TxtPageNo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
                //On Enter press go to the page number of the data set the user enter in the page no field//
                if (e.Key == Key.Return)
                {
                    int intPageNo;
                    if (int.TryParse(txtPageNo.Text.Trim(), out intPageNo))
                    {
                        // Because the bound always adds one, an exact multiple also allows one
                        // page past the end. With 40 records and a page size of 20, page 3 is
                        // accepted and loads an empty range.
                        if (intPageNo >= 1 && intPageNo <= ((intTotalRecord / intMaxRow) + 1))
                        {
                            intRecordFrom = (intPageNo - 1) * intMaxRow + 1;
                            intRecordTo = intRecordFrom + (intMaxRow - 1);
                            LoadComponentDic();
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
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        #endregion Text Box Events

        #region CheckBoxes

        /// <summary>
        /// A header check box sets its column to "Y" or "N" in every row of the loaded page. It
        /// runs only when a data row is selected, since the table is reached through the selected
        /// row.
        /// </summary>
        private void CheckBoxHeader_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Primitives.DataGridColumnHeader objHeader;
            CheckBox ControlSender;
            try
            {
                this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
                ControlSender = sender as CheckBox;
                objHeader = objCommonFunctions.FindVisualParent<System.Windows.Controls.Primitives.DataGridColumnHeader>(sender as UIElement);

                if (objHeader != null)
                {
                    String ColumnPath = objHeader.Column.SortMemberPath;
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        DataTable dtDataTable = ((DataRowView)objDataGridCurrent.SelectedItem).Row.Table;
                        foreach (DataRow drDataRow in dtDataTable.Rows)
                        {
                            // Marking a user update before each write lets the RowChanged handler
                            // flag rows that were already loaded as "U" and raise boolSave.
                            GsControlUpdated.boolUpdate = true;
                            if (ControlSender.IsChecked == true)
                            {
                                drDataRow[ColumnPath] = "Y";
                            }
                            else
                            {
                                drDataRow[ColumnPath] = "N";
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                objHeader = null;
                ControlSender = null;
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        private void HeaderCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Only resets the cursor; the cell check box needs no extra handling here.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {

            }
            finally
            {
                this.Cursor = Cursors.Arrow;//Resets the cursor//
            }
        }
        #endregion CheckBoxes

        #region Functions

        /// <summary>
        /// Loads one page of dictionary rows for the header language and component, using the level
        /// filter, stringExpression, the current sort and the row window. When any header box is
        /// empty, the grid is unbound instead. In every case the finally block clears
        /// stringExpression and the update flag, so each caller sets the filter just before
        /// calling.
        /// </summary>
        private void LoadComponentDic()
        {
            string stringKeepCurrentRow = "";
            try
            {
                if (txtLanguage.Text.Trim().Length > 0 && txtComponentID.Text.Trim().Length > 0 && txtLevel.Text.Trim().Length > 0)
                {
                    this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
                    objComponentDictionary = new SystemComponentDictionary(objCommonFunctions.StringInfo(this.Tag.ToString()));
                    if (objDataTableComponentDic != null)
                    {
                        // The RowChanged handler is detached from the old table before it is
                        // dropped. Only the new table receives edits, and that happens after it is
                        // bound.
                        objDataTableComponentDic.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                        if (datagridDictionary.SelectedItem is DataRowView)
                        {
                            // The key of the selected row is passed to LoadDatas together with the
                            // "key" column name.
                            stringKeepCurrentRow = ((DataRowView)datagridDictionary.SelectedItem).Row["key"].ToString();
                        }
                        objDataTableComponentDic = null;
                    }

                    string stringLevelWhere;
                    if (txtLevel.Text.Trim().StartsWith("LEVEL"))
                    {
                        // "LEVEL2" becomes "L2", giving key LIKE 'L2%', which matches the "L2_"
                        // prefix that BtnNew_Click puts on new keys.
                        stringLevelWhere = "key LIKE '" + txtLevel.Text.Trim().Replace("EVEL", "").Replace("'", "''") + "%'";
                    }
                    else if (txtLevel.Text.Trim().StartsWith("SEARCH"))
                    {
                        stringLevelWhere = "key LIKE 'LS%'";
                    }
                    else if (stringExpression.Length > 0)
                    {
                        // With a search filter, a filter that starts with "lbl" gets only the
                        // non-L condition. Otherwise the non-L-or-lbl condition is wrapped in
                        // parentheses so that the AND below binds around it.
                        if (stringExpression.StartsWith("lbl"))
                        {
                            stringLevelWhere = "key NOT LIKE 'L%'";
                        }
                        else
                        {
                            stringLevelWhere = "(key NOT LIKE 'L%' OR key LIKE 'lbl%')";
                        }
                    }
                    else
                    {
                        // No search filter: keys not starting with L, plus keys starting with lbl.
                        stringLevelWhere = "key NOT LIKE 'L%' OR key LIKE 'lbl%'";
                    }

                    if (stringExpression.Length > 0)
                    {
                        // A search "key Like 'ab%' " with level "LEVEL1" becomes "key LIKE 'L1%'
                        // AND (key Like 'ab%' )".
                        stringExpression = stringLevelWhere + " AND (" + stringExpression + ")";
                    }
                    else
                    {
                        stringExpression = stringLevelWhere;
                    }

                    objDataTableComponentDic = objComponentDictionary.Search(txtLanguage.Text.Trim(), txtComponentID.Text.Trim(), stringExpression,
                        stringShortingColumn + stringShortingOrder, intRecordFrom, intRecordTo, out intTotalRecord, out stringStatus, out stringResult);

                    //Binds the search results to the datagrid//
                    if (stringStatus == "SUCCESS")
                    {
                        objCommonFunctions.LoadDatas(datagridDictionary, objDataTableComponentDic, null, "key", stringKeepCurrentRow);
                        // The handler is attached only after LoadDatas, so row changes made while
                        // binding do not mark rows or set boolSave.
                        objDataTableComponentDic.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
                        // Focus returns to the grid, except when the level box started the reload.
                        // In that case the level baseline is refreshed so that the next focus loss
                        // does not reload again.
                        if (objFrameworkElementCurrent != txtLevel)
                        {
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                        }
                        else
                        {
                            stringLevelTemp = txtLevel.Text.Trim();
                        }
                        PageSettings();
                        GetLabelDesv();
                    }
                    else
                    {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                        // After a failed search the grid is unbound, and objDataTableComponentDic
                        // keeps whatever Search returned.
                        datagridDictionary.ItemsSource = CollectionViewSource.GetDefaultView(null);
                    }
                }
                else
                {
                    datagridDictionary.ItemsSource = CollectionViewSource.GetDefaultView(null);
                }

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                GsControlUpdated.boolUpdate = false;
                stringExpression = "";
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        private void DeleteComponentDic()
        {
            try
            {
                if (objDataGridCurrent != null)
                {
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        objDataRow = ((DataRowView)objDataGridCurrent.SelectedItem).Row;
                        if (objDataRow.RowState == DataRowState.Added)
                        {
                            objDataRow.Table.Rows.Remove(objDataRow);
                            if (objDataRow.Table.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                            {
                                boolSave = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Opens the list-of-values dialog for a lookup box and writes the chosen value back
        /// through _objGsTextBox. For header boxes, which sit directly in a Grid, a changed value
        /// clears the boxes that depend on it and reloads. The language check is a separate if, so
        /// it runs alongside whichever of the other branches matched.
        /// </summary>
        private void ListReferenceLOV(object sender)
        {
            bool boolWindowOpenCheck = false;
            ListOfValues objListOfValues;
            try
            {
                this.Cursor = Cursors.Wait;//Sets the Cursor Symbol to WAIT
                //Check for duplicate LOV windows//
                boolWindowOpenCheck = CommonFunctions.ShowSingleWindow("wndHelpWindow");

                if (!boolWindowOpenCheck)
                {
                    objListOfValues = new ListOfValues();
                    objListOfValues.Owner = this;
                    if (sender == txtComponentID)
                    {
                        objListOfValues._stringID = "componentId";
                        objListOfValues._stringName = "title";
                        // Components are listed only for the service currently in the service box,
                        // with quotes doubled for the filter literal.
                        objListOfValues._stringParentExpression = "serviceId = '" + txtServices.Text.Trim().Replace("'", "''") + "'";
                        (sender as GsTextBox).GsFieldSource = "Components";
                    }
                    else if (sender == txtServices)
                    {
                        objListOfValues._stringID = "serviceId";
                        objListOfValues._stringName = "description";
                        (sender as GsTextBox).GsFieldSource = "Services";
                    }
                    else if (sender == txtLanguage)
                    {
                        objListOfValues._stringID = "id";
                        objListOfValues._stringName = "languageName";
                        (sender as GsTextBox).GsFieldSource = "Language";
                    }
                    else
                    {
                        // Any other sender, such as the level box or a grid cell editor, is listed
                        // by reference id and description. No field source is set here.
                        objListOfValues._stringID = "refId";
                        objListOfValues._stringName = "description";
                    }
                    objListOfValues._objGsTextBox = sender as GsTextBox;
                    objListOfValues.ShowDialog();

                    if ((sender as FrameworkElement).Parent is Grid)
                    {
                        // Choosing a different service clears the component, its name and the
                        // level, and then reloads; with no component the reload shows an empty
                        // grid.
                        if (objFrameworkElementCurrent == txtServices && stringServiceTemp != txtServices.Text.Trim())
                        {
                            txtComponentID.Text = "";
                            txtComponentName.Text = "";
                            txtLevel.Text = "";
                            txtLevel.GsDescription = "";
                            LoadComponentDic();
                        }
                        else if (objFrameworkElementCurrent == txtComponentID && stringComponentTemp != txtComponentID.Text.Trim())
                        {
                            // A new component clears the level and its baseline, as in the
                            // lost-focus path.
                            txtLevel.Text = "";
                            txtLevel.GsDescription = "";
                            stringLevelTemp = "";
                            LoadComponentDic();
                        }
                        else if (objFrameworkElementCurrent == txtLevel && stringLevelTemp != txtLevel.Text.Trim())
                        {
                            intRecordFrom = 1;
                            intRecordTo = intMaxRow;
                            stringExpression = "";
                            LoadComponentDic();
                        }
                        if (objFrameworkElementCurrent == txtLanguage && stringLanguageTemp != txtLanguage.Text.Trim())
                        {
                            intRecordFrom = 1;
                            intRecordTo = intMaxRow;
                            stringExpression = "";
                            LoadComponentDic();
                        }
                        // The button is turned off and focus moves to the next control, so the
                        // usual lost-focus validation runs on the chosen value.
                        btnLOV.IsEnabled = false;
                        imgLOV.Visibility = Visibility.Hidden;
                        (sender as GsTextBox).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    }
                    // Runs for grid editors as well, after the dialog closes. The cast requires a
                    // GsTextBox sender; any other type throws into the catch block.
                    CommonFunctions.stringID = ((GsTextBox)sender).Text.Trim();
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                objListOfValues = null;
                this.Cursor = Cursors.Arrow; //Resets the cursor//
            }
        }

        /// <summary>
        /// Shared by the Up and Down key handling: it sets e.Handled when the current element fails
        /// ValidationManager or ValidateValues, and that stops the row move.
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
                    objValidationManager = new ValidationManager();
                    if (!objValidationManager.Validator(objFrameworkElementCurrent))
                    {
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }

                    if (e.Handled != true && objGsTextBox != null)
                    {
                        e.Handled = ValidateValues(objGsTextBox);
                    }
                }

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);//Passes the Exception the common datagrid for tracking the Errors//
            }
            finally
            {
                objGsTextBox = null;
            }
        }

        /// <summary>
        /// Checks a lookup box against its service and returns true when the value must be
        /// rejected. Empty boxes, search mode, unconnected boxes and a grid with no selected data
        /// row are not checked and return false. A failed service call shows its messages but still
        /// returns false, and an exception returns true.
        /// </summary>
        private bool ValidateValues(GsTextBox objGsTextBox)
        {
            bool boolValidateCurrent = false;
            string stringDesc = null;
            string stringdesc;
            string stringlevel;
            SystemComponentDictionary objCompDic;
            try
            {
                // The cast to TextBox reads the plain Text property of the GsTextBox.
                if (boolSearch == false && ((TextBox)objGsTextBox).Text.Trim().Length > 0 && objGsTextBox.GsDBConnection == true
                    && objDataGridCurrent.SelectedItem is DataRowView)
                {
                    if (boolValidateCurrent == false && objGsTextBox == txtComponentID)
                    {
                        ServerComponents objComponent = new ServerComponents(objCommonFunctions.StringInfo(this.Tag.ToString()));
                        stringDesc = objComponent.GetDescription(txtComponentID.Text.Trim(), "N", out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            // A successful call with a null description means the id does not
                            // exist. The box keeps focus with its text selected.
                            if (stringDesc == null)
                            {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                boolValidateCurrent = true;
                            }
                            else
                            {
                                objGsTextBox.GsDescription = stringDesc;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                    else if (boolValidateCurrent == false && objGsTextBox == txtServices)
                    {
                        SystemServices objService = new SystemServices(objCommonFunctions.StringInfo(this.Tag.ToString()));
                        stringDesc = objService.GetDescription(txtServices.Text.Trim(), "N", out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (stringDesc == null)
                            {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                boolValidateCurrent = true;
                            }
                            else
                            {
                                objGsTextBox.GsDescription = stringDesc;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                    else if (boolValidateCurrent == false && objGsTextBox == txtLanguage)
                    {
                        Language objLanguage = new Language(objCommonFunctions.StringInfo(this.Tag.ToString()));
                        stringDesc = objLanguage.GetDescription(txtLanguage.Text.Trim(), "N", out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (stringDesc == null)
                            {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                boolValidateCurrent = true;
                            }
                            else
                            {
                                objGsTextBox.GsDescription = stringDesc;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                    else if (boolValidateCurrent == false && objGsTextBox.Tag != null && objGsTextBox.Tag.ToString() == "LEVELS")
                    {
                        Reference objReference = new Reference(objCommonFunctions.StringInfo(this.Tag.ToString()));
                        stringDesc = objReference.GetDescription(this.Tag.ToString() + "." + objGsTextBox.Tag.ToString().ToUpper(), ((TextBox)objGsTextBox).Text.Trim().ToUpper(),
                            "N", out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (stringDesc == null)
                            {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                boolValidateCurrent = true;
                            }
                            else
                            {
                                stringlevel = "tabitem" + objCommonFunctions.ChangeInitCaps(((TextBox)objGsTextBox).Text.Trim()) + "1";
                                objCompDic = new SystemComponentDictionary(objCommonFunctions.StringInfo(this.Tag.ToString()));
                                stringdesc = objCompDic.GetLevelDesc(txtComponentID.Text.Trim(), stringlevel, out stringStatus, out stringResult);
                                if (stringStatus == "SUCCESS")
                                {
                                    // A missing dictionary label blanks the description; it does
                                    // not reject the level.
                                    if (stringdesc != null && stringdesc.Length > 0)
                                    {
                                        objGsTextBox.GsDescription = stringdesc;
                                    }
                                    else
                                    {
                                        objGsTextBox.GsDescription = "";
                                    }
                                }
                                else if (stringStatus != "SUCCESS")
                                {
                                    objCommonFunctions.ShowErrorMessage(stringResult);
                                }
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                }
                return boolValidateCurrent;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                return true;
            }
        }

        /// <summary>
        /// Asks whether to save pending changes and returns true when the calling action must stop.
        /// Yes runs BtnEdit_Click and stops only if boolSave is still set, meaning the save did not
        /// finish. No rolls back every change since the last load and lets the action go on. Cancel
        /// returns focus to the grid and stops.
        /// </summary>
        private bool SaveConfirmation()
        {
            try
            {
                objMessageBoxResult = CommonFunctions.ShowConfirmMessage();
                if (objMessageBoxResult == MessageBoxResult.Yes)
                {
                    BtnEdit_Click(null, null);
                    if (boolSave == true)
                        return true;
                }
                else if (objMessageBoxResult == MessageBoxResult.No)
                {
                    // RejectChanges also drops rows added since the last load, and the selection
                    // goes back to the first row.
                    objDataTableComponentDic.RejectChanges();
                    datagridDictionary.SelectedIndex = 0;
                    boolSave = false;
                    return false;
                }
                else if (objMessageBoxResult == MessageBoxResult.Cancel)
                {
                    objCommonFunctions.DataGridControlRetriveFocus(datagridDictionary, null);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                return true;
            }
        }

        /// <summary>
        /// Every row change in the loaded table goes to SetDMLIndicator, including changes made by
        /// the header check box and by cell edits.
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

        /// <summary>
        /// Marks a row for the next save. Added rows raise boolSave and set DML_Flag. Modified rows
        /// not yet marked "U" are marked "U" with audit data only when a control reported a user
        /// update; otherwise they just get DML_Flag false.
        /// </summary>
        private void SetDMLIndicator(DataRow objDataRowCurrent)
        {
            try
            {
                // Writing DML columns raises RowChanged again, so the handler is detached first.
                // Without this, each write would call back into this method.
                objDataRowCurrent.Table.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                if (objDataRowCurrent.RowState == DataRowState.Added)//Checks if the row is a new added row// 
                {
                    boolSave = true;// Sets the boolSave Bool to true to know that the screen contains unsaved data to deny any further process without saving first//
                    objDataRowCurrent["DML_Flag"] = true;// Sets the DML Flag of the data set text box to true for the control to trigger the overall save//

                }
                else if (objDataRowCurrent.RowState == DataRowState.Modified && objDataRowCurrent["DML_Indicator"].ToString() != "U")//Checks if the row is a modified row// 
                {
                    if (GsControlUpdated.boolUpdate == true)
                    {
                        boolSave = true;// Sets the boolSave Bool to true to know that the screen contains unsaved data to deny any further process without saving first//
                        objDataRowCurrent["DML_Indicator"] = "U";
                        objCommonFunctions.FillAuditrialInfo(false, objDataRowCurrent);
                    }
                    // Rows already marked "U" skip this branch, so later edits leave their
                    // indicator and audit data unchanged.
                    objDataRowCurrent["DML_Flag"] = false;// Resets the DML Flag of the row//
                }
                objDataRowCurrent.Table.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Shows "current/total" pages and enables the paging buttons. With 45 records and a page
        /// size of 20 the total is 2 + 1 = 3. intRecordFrom 41 gives page 2 + 1 = 3, shown as
        /// "3/3", with Next and Last off and First and Previous on.
        /// </summary>
        private void PageSettings()
        {
            int PageNoTotal, intCurrentPage;
            try
            {
                if (intTotalRecord <= intMaxRow)
                {
                    PageNoTotal = 1;
                }
                else
                {
                    // Pages are counted by rounding up. Exact multiples add nothing: 40 records
                    // give 2 pages.
                    PageNoTotal = (intTotalRecord / intMaxRow) + (intTotalRecord % intMaxRow == 0 ? 0 : 1);
                }
                if (intRecordFrom <= intMaxRow)
                {
                    intCurrentPage = 1;
                }
                else
                {
                    // Also rounds up: any first row from 21 to 40 gives page 2 when the page size
                    // is 20.
                    intCurrentPage = (intRecordFrom / intMaxRow) + (intRecordFrom % intMaxRow == 0 ? 0 : 1);
                }
                txtPageNo.Text = intCurrentPage.ToString() + "/" + PageNoTotal.ToString();

                btnFirst.IsEnabled = false;
                btnPrevious.IsEnabled = false;
                if (PageNoTotal == 1)
                {
                    btnNext.IsEnabled = false;
                    btnLast.IsEnabled = false;
                    btnFirst.IsEnabled = false;
                    btnPrevious.IsEnabled = false;
                }
                else
                {
                    if (intCurrentPage == PageNoTotal)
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
        }

        /// <summary>
        /// The commands bound to this window are enabled only while the list-of-values image is
        /// visible. That is from the time a header lookup box gets focus until it loses focus to
        /// something other than the list-of-values button.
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
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Refreshes the level box description from the dictionary entry "tabitem" +
        /// ChangeInitCaps(level) + "1" for the current component, after each successful load. A
        /// missing entry leaves the description blank.
        /// </summary>
        private void GetLabelDesv()
        {
            try
            {
                string stringlevel = "tabitem" + objCommonFunctions.ChangeInitCaps(txtLevel.Text.Trim()) + "1";
                string stringlbl;
                SystemComponentDictionary ObjCompDic = new SystemComponentDictionary(objCommonFunctions.StringInfo(this.Tag.ToString()));
                stringlbl = ObjCompDic.GetLevelDesc(txtComponentID.Text.Trim(), stringlevel, out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    if (stringlbl != null && stringlbl.Length > 0)
                    {
                        txtLevel.GsDescription = stringlbl;
                    }
                    else
                    {
                        txtLevel.GsDescription = "";
                    }
                }
                else if (stringStatus != "SUCCESS")
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }

        }

        #endregion Functions
    }
}
