/*
 * Shows a pick list for a GsTextBox and writes the chosen row back into it. It runs in one of two
 * modes: if the caller supplies a DataTable, that table is shown whole and filtered in memory,
 * with page navigation hidden. Otherwise LoadData fetches one page at a time from a server object
 * chosen by the text box's GsFieldSource, and the Find, paging and page-number handlers first set
 * the shared stringExpression and intRecordFrom/intRecordTo before calling it. The caller sets the
 * write-only properties before the window loads. Picking a row copies its values into the text
 * box, runs delPassDataRow and closes the window.
 */
using Evtaren.G8Proxy.Server;
using Evtaren.UserControls;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for ListOfValues.xaml
    /// </summary>
    public partial class ListOfValues : Window
    {
        #region Fields
        /// <summary>
        /// Helper for grid columns, sorting, messages, error display and audit fields. The
        /// constructor creates it before its try block so the catch can use it.
        /// </summary>
        CommonFunctions objCommonFunctions;
        /// <summary>
        /// Target of the pick. LoadData reads its GsFieldSource and Tag without a null check, so it
        /// must be set whenever no DataTable is supplied.
        /// </summary>
        GsTextBox objGsTextBox;
        /// <summary>
        /// Source column names that are renamed to ID and Name before display. stringID must name
        /// an existing column. stringName takes precedence over stringDes, and if both are null the
        /// second grid column is removed.
        /// </summary>
        string stringID;
        string stringName;
        string stringDes;
        /// <summary>
        /// Callback run after the picked values are written into the text box and before the window
        /// closes. WindowHelp_Closed clears it.
        /// </summary>
        public delegate void PassDataRow();
        public ListOfValues.PassDataRow delPassDataRow;
        /// <summary>
        /// When set, the window works in memory: no paging, and Find filters this table with Select
        /// instead of calling LoadData.
        /// </summary>
        DataTable objDataTable;
        /// <summary>
        /// Caller's pending rows, merged into results only in the BUDAP, CUSDAP and WARDUP branches
        /// of LoadData.
        /// </summary>
        DataTable objDataTableAccess;
        /// <summary>
        /// The size captured on load, used by WindowHelp_SizeChanged as the baseline for growing
        /// the last column.
        /// </summary>
        double doubleWindowWidth;
        double doubleWindowHeight;
        /// <summary>
        /// When non-blank, a pick also copies the row's symbol and rate columns into the text box.
        /// </summary>
        string stringCurrencySymbol = "";
        /// <summary>
        /// Caller-supplied filter that some LoadData branches put in front of the search filter or
        /// AND with it.
        /// </summary>
        string stringParentExpression;
        /// <summary>
        /// Filter text built by Find. LoadData prefixes and combines a copy of it, so each load
        /// starts from what Find set.
        /// </summary>
        string stringExpression = "";
        /// <summary>
        /// Passed to the GSSecurity calls for RTTableNames, PACKAGE_NAMES and FUNCTION_NAMES.
        /// </summary>
        string stringApplicationID = "";
        /// <summary>
        /// Current page as an inclusive, 1-based record range. With PageRowCount at 20, the first
        /// page is 1 to 20.
        /// </summary>
        int intRecordFrom = 1;
        int intRecordTo = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);
        /// <summary>
        /// Page size. It never changes, while intRecordFrom and intRecordTo move by this amount.
        /// </summary>
        int intMaxRow = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PageRowCount"]);
        /// <summary>
        /// Filled by the out parameter of the paged server searches, and read by the paging
        /// handlers and PageSettings.
        /// </summary>
        int intTotalRecord;
        #endregion

        #region Properties
        /// <summary>
        /// To set the GsTextBox object 
        /// </summary>
        public GsTextBox _objGsTextBox
        {
            set
            {
                // Write-only properties like this one only store the value; they must be set
                // before the window loads to take effect.
                objGsTextBox = value;
            }
        }

        /// <summary>
        /// To set the DataTable object
        /// </summary>
        public DataTable _objDataTable
        {
            set
            {
                objDataTable = value;
            }
        }

        /// <summary>
        /// Supplies the pending rows merged into the access-policy search results.
        /// </summary>
        public DataTable _objDataTableAccess
        {
            set
            {
                objDataTableAccess = value;
            }
        }

        /// <summary>
        /// To set the ID value
        /// </summary>
        public string _stringID
        {
            set
            {
                stringID = value;
            }
        }

        /// <summary>
        /// To set the Name value
        /// </summary>
        public string _stringName
        {
            set
            {
                stringName = value;
            }
        }

        /// <summary>
        /// Used only when _stringName is not set: that column is renamed to Name and the second
        /// header reads Description.
        /// </summary>
        public string _stringDes
        {
            set
            {
                stringDes = value;
            }
        }

        /// <summary>
        /// To set the currency symbol
        /// </summary>
        public string _stringCurrencySymbol
        {
            set
            {
                stringCurrencySymbol = value;
            }
        }

        /// <summary>
        /// To set the parent expression
        /// </summary>
        public string _stringParentExpression
        {
            set
            {
                stringParentExpression = value;
            }
        }

        /// <summary>
        /// Application ID forwarded to the GSSecurity lookups.
        /// </summary>
        public string _stringApplicationId
        {
            set
            {
                stringApplicationID = value;
            }
        }
        #endregion

        #region "Constructor"
        /// <summary>
        /// Constructor
        /// </summary>
        public ListOfValues()
        {
            // Created before the try so that a failure in InitializeComponent or in column setup
            // can still be reported.
            objCommonFunctions = new CommonFunctions();
            try
            {
                // Must run first, because gridviewHelpWindow exists only after the markup loads.
                // Tag is this window's own Tag; if it is null, the ToString call throws and the
                // catch reports it.
                InitializeComponent();

                // Add columns to the GridView.
                objCommonFunctions.AddGridviewColumn(Tag.ToString(), new GridView[] { this.gridviewHelpWindow });
            }
            catch (Exception ex)
            {
                //// Exception manager
                objCommonFunctions.ShowException(ex);
                // Clearing the local reference has no further effect; the error has already been
                // shown.
                ex = null;
            }
        }
        #endregion


        #region "Events"

        /// <summary>
        /// load all the records form available table 
        /// </summary>
        private void WindowHelp_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Baseline for WindowHelp_SizeChanged, captured before any resize.
                doubleWindowWidth = this.Width;
                doubleWindowHeight = this.Height;
                // The title set from the error message is replaced below whenever GsFieldName is
                // set, so the field name wins.
                if (objGsTextBox != null)
                {
                    if (objGsTextBox.GsFieldErrorMsg != null)
                    {
                        this.Title = objGsTextBox.GsFieldErrorMsg;
                    }
                }
                //// To Set the DataSource
                if (objDataTable != null)
                {
                    // Renames the column in the caller's own table, so the caller sees ID and Name
                    // afterwards. A name that is not found makes the indexer return null and this
                    // line throw.
                    objDataTable.Columns[stringID].ColumnName = "ID";

                    if (stringName != null)
                    {
                        objDataTable.Columns[stringName].ColumnName = "Name";
                    }
                    else if (stringDes != null)
                    {
                        // The column is still renamed to Name, as in the stringName case; only the
                        // header text differs.
                        gridviewHelpWindow.Columns[1].Header = "Description";
                        objDataTable.Columns[stringDes].ColumnName = "Name";
                    }
                    else
                    {
                        // With no name or description column, the first column is widened to 434
                        // and the second grid column is dropped.
                        gridviewHelpWindow.Columns[0].Width = 434;
                        gridviewHelpWindow.Columns.RemoveAt(1);
                    }

                    // In memory mode all rows are shown at once, so OK is enabled and page
                    // navigation is hidden.
                    btnOk.IsEnabled = true;
                    listviewHelp.ItemsSource = CollectionViewSource.GetDefaultView(objDataTable);
                    stkpnlPageNavigation.Visibility = Visibility.Collapsed;
                }
                else
                {                    
                    // Server mode: navigation is shown, and LoadData fetches the first page with
                    // the initial range and an empty filter.
                    stkpnlPageNavigation.Visibility = Visibility.Visible; 
                    LoadData();
                }

                if (objGsTextBox != null)
                {
                    if (objGsTextBox.GsFieldName != null)
                    {
                        this.Title = objGsTextBox.GsFieldName;
                    }
                }
                // Focus goes to the find box with its text selected, so typing replaces it.
                txtFind.Focus();
                txtFind.SelectAll();
            }
            catch (Exception ex)
            {
                //// Exception manager
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// release the table objects if the close the window
        /// </summary>
        private void WindowHelp_Closed(object sender, EventArgs e)
        {
            try
            {
                // Drops references to the caller's objects. Clearing delPassDataRow stops the
                // callback from running after close.
                objGsTextBox = null;
                stringID = null;
                stringName = null;
                stringDes = null;
                delPassDataRow = null;
                objDataTable = null;
            }
            catch (Exception ex)
            {
                //// Exception manager
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// window size of the help window
        /// </summary>
        private void WindowHelp_SizeChanged(object sender, SizeChangedEventArgs e)
        {

            // The last column grows only when both the width and the height exceed the original
            // size. Shrinking never reduces it.
            Size sizeWindow = e.NewSize;
            // The growth is added to the column's current width, so successive events add up. From
            // 450 wide with a 200 column: at 500 it becomes 250, then at 600 it becomes 400.
            double lastColWidth = gridviewHelpWindow.Columns[gridviewHelpWindow.Columns.Count - 1].Width;
            if (sizeWindow.Width > doubleWindowWidth && sizeWindow.Height > doubleWindowHeight)
            {
                double increasedWidth = sizeWindow.Width - doubleWindowWidth;
                gridviewHelpWindow.Columns[gridviewHelpWindow.Columns.Count - 1].Width = lastColWidth + increasedWidth;
            }
        }

        /// <summary>
        /// Assign selected value to source TextBox
        /// </summary>
        private void ListviewUser_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A null sender or e is how BtnOk_Click reaches this code, which bypasses the
                // double-click check.
                if ((objCommonFunctions.CheckDoubleClick(e)) || sender == null || e == null)
                {
                    // An empty list means there is nothing to pick. The code below also expects
                    // SelectedItem to be set; LoadData and Find select row 0 when they show rows.
                    if (listviewHelp.Items.Count > 0)
                    {
                        // Saved so the global update flag is set only when the ID really changes.
                        string stringPrevioisValue = objGsTextBox.Text;
                        // The ID column holds the value written into the text box; for rows shown
                        // by this window it is the renamed stringID column.
                        objGsTextBox.Text = ((DataRowView)listviewHelp.SelectedItem).Row["ID"].ToString();
                        if (stringName != null)
                        {
                            objGsTextBox.GsDescription = ((DataRowView)listviewHelp.SelectedItem).Row["Name"].ToString();
                        }
                        else if (stringDes != null)
                        {
                            objGsTextBox.GsDescription = ((DataRowView)listviewHelp.SelectedItem).Row["Description"].ToString();
                        }
                        // Currency lookups carry two extra values: symbol goes into Tag and rate
                        // into GsFieldSource.
                        if (stringCurrencySymbol.Trim().Length > 0)
                        {
                            objGsTextBox.Tag = ((DataRowView)listviewHelp.SelectedItem).Row["symbol"].ToString();
                            objGsTextBox.GsFieldSource = ((DataRowView)listviewHelp.SelectedItem).Row["rate"].ToString();
                        }
                        // Runs after the text box holds the new values, so the callback can read
                        // them.
                        if (delPassDataRow != null)
                        {
                            delPassDataRow();
                        }
                        // GsControlUpdated.boolUpdate is a static flag; picking the same ID again
                        // leaves it unchanged.
                        if (stringPrevioisValue != objGsTextBox.Text)
                        {
                            GsControlUpdated.boolUpdate = true;
                        }
                        this.Close();
                    }
                }
            }

            catch (Exception ex)
            {
                //// Exception manager
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// To sort the column
        /// </summary>
        private void GridViewColumnHeaderClickedHandler(object sender, RoutedEventArgs e)
        {
            // The sender is cast to ListView, so this handler must be attached to the ListView
            // that raises the header click.
            objCommonFunctions.SortByHeader(((ListView)sender), sender, e);
        }

        /// <summary>
        /// To call ListviewUser_MouseDoubleClick method
        /// </summary>
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nulls make the double-click handler skip its double-click test and pick the
                // selected row directly.
                ListviewUser_MouseDoubleClick(null, null);
            }
            catch (Exception ex)
            {
                //// Exception manager
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// To find record based on the given criteria 
        /// </summary>
        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // In memory mode the caller's table is filtered here and LoadData is never called.
                if (objDataTable != null)
                {
                    // With an empty table the current view is kept, and the count check below
                    // reports no records.
                    if (objDataTable.Rows.Count > 0)
                    {
                        DataRow[] drFilter;
                        // DataColumnCollection.Contains ignores case, so this finds the column
                        // renamed to Name on load.
                        if (objDataTable.Columns.Contains("NAME"))
                        {
                            // Text containing % is used as the pattern; otherwise % is appended
                            // for a prefix match. Single quotes are doubled to stay inside the
                            // literal. For the text ab the filter is "ID Like 'ab%' OR NAME Like
                            // 'ab%'"; for an empty box it is Like '%'.
                            drFilter = objDataTable.Select("ID Like '" + ((txtFind.Text.Trim().Contains("%")) ? txtFind.Text.Trim().Replace("'", "''") : txtFind.Text.Trim().Replace("'", "''") + "%") + "' OR NAME Like '" + ((txtFind.Text.Trim().Contains("%")) ? txtFind.Text.Trim().Replace("'", "''") : txtFind.Text.Trim().Replace("'", "''") + "%") + "'");
                        }
                        else
                        {
                            drFilter = objDataTable.Select("ID Like '" + ((txtFind.Text.Trim().Contains("%")) ? txtFind.Text.Trim().Replace("'", "''") : txtFind.Text.Trim().Replace("'", "''") + "%") + "'");
                        }
                        // CopyToDataTable throws on an empty row array, so no matches clears the
                        // list instead.
                        if (drFilter.Length > 0)
                        {
                            DataTable dtFilteredData = drFilter.CopyToDataTable();
                            listviewHelp.ItemsSource = CollectionViewSource.GetDefaultView(dtFilteredData);
                        }
                        else
                        {
                            listviewHelp.ItemsSource = CollectionViewSource.GetDefaultView(null);
                        }
                    }

                    // Selecting row 0 lets OK pick a row without a click.
                    if (listviewHelp.Items.Count > 0)
                    {
                        btnOk.IsEnabled = true;
                        listviewHelp.SelectedIndex = 0;
                    }
                    else
                    {
                        // No matches: a message is shown, focus returns to the find box and OK is
                        // disabled.
                        objCommonFunctions.ShowWindowMessage(MessageWindowTypes.noRecordsFound);
                        txtFind.Focus();
                        txtFind.SelectAll();
                        btnOk.IsEnabled = false;
                    }
                }
                else
                {
                    // Server mode: the filter is rebuilt from scratch using the original source
                    // column names, since server tables are renamed only after they are fetched.
                    stringExpression = "";
                    if (stringID != null)
                    {
                        if (txtFind.Text.Contains("%"))
                        {
                            // With stringID code, stringName descr and the text ab, the filter
                            // becomes "code Like 'ab%' OR descr Like 'ab%'".
                            stringExpression = stringExpression + stringID + " Like '" + txtFind.Text.Trim().Replace("'", "''") + "'";
                        }
                        else
                        {
                            stringExpression = stringExpression + stringID + " Like '" + txtFind.Text.Trim().Replace("'", "''") + "%'";
                        }
                    }
                    if (stringName != null)
                    {
                        if (stringExpression.Length > 0)
                        {
                            stringExpression = stringExpression + " OR ";
                        }
                        if (txtFind.Text.Contains("%"))
                        {
                            stringExpression = stringExpression + stringName + " Like '" + txtFind.Text.Trim().Replace("'", "''") + "'";
                        }
                        else
                        {
                            stringExpression = stringExpression + stringName + " Like '" + txtFind.Text.Trim().Replace("'", "''") + "%'";
                        }
                    }
                    // A new filter changes the result count, so the search restarts at the first
                    // page.
                    intRecordFrom = 1;
                    intRecordTo = intMaxRow;
                    LoadData();
                }
            }
            catch (Exception ex)
            {
                //// Exception manager
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }
        /// <summary>
        /// To Load Data Onto Pages
        /// </summary>
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // With 20 per page and 45 records, on 1 to 20 the test is 65 > 20, so the range
                // moves to 21 to 40. On the last page, PageSettings has already disabled this
                // button.
                if (intTotalRecord + intMaxRow > intRecordTo)
                {
                    intRecordFrom = intRecordFrom + intMaxRow;
                    intRecordTo = intRecordTo + intMaxRow;
                    LoadData();
                }
            }
            catch (Exception ex)
            {
                //// Exception manager
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// To load the previous page
        /// </summary>
        private void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Shifts both ends down one page, so 21 to 40 becomes 1 to 20. The test stops it
                // from moving below the first page.
                if (intRecordFrom > 1)
                {
                    intRecordFrom = intRecordFrom - intMaxRow;
                    intRecordTo = intRecordTo - intMaxRow;
                    LoadData();
                }
            }
            catch (Exception ex)
            {
                //// Exception manager
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// To load the first page
        /// </summary>
        private void BtnFirst_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                intRecordFrom = 1;
                intRecordTo = intMaxRow;
                LoadData();
            }
            catch (Exception ex)
            {
                //// Exception manager
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// To load the Last page
        /// </summary>
        private void BtnLast_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // An exact fit ends on a full page: 40 records at 20 per page give 21 to 40.
                if (intTotalRecord % intMaxRow == 0)
                {
                    intRecordFrom = (intTotalRecord / intMaxRow) * intMaxRow - (intMaxRow - 1);
                    intRecordTo = (intTotalRecord / intMaxRow) * intMaxRow;
                }
                else
                {
                    // A partial last page keeps a full-width range: 45 records at 20 per page give
                    // 41 to 60.
                    intRecordFrom = (intTotalRecord / intMaxRow) * intMaxRow + 1;
                    intRecordTo = ((intTotalRecord / intMaxRow) + 1) * intMaxRow;
                }
                LoadData();
            }
            catch (Exception ex)
            {
                //// Exception manager
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// If pressed Enter key then load the new records
        /// </summary>
        private void TxtPageNo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Only Enter triggers a load; other keys just set and reset the cursor.
                if (e.Key == Key.Return)
                {
                    int intPageNo;
                    if (int.TryParse(txtPageNo.Text.Trim(), out intPageNo))
                    {
                        // The upper bound uses integer division plus one, so 45 records at 20 per
                        // page allow pages 1 to 3.
                        if (intPageNo >= 1 && intPageNo <= (intTotalRecord / intMaxRow) + 1)
                        {
                            // Page 3 at 20 per page gives records 41 to 60.
                            intRecordFrom = ((intPageNo - 1) * intMaxRow) + 1;
                            intRecordTo = intRecordFrom + (intMaxRow - 1);
                            LoadData();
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
                //// Exception manager
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region "User Methods"

        /// <summary>
        /// To Load records based on CurrentPage
        /// </summary>      
        private void LoadData()
        {
            string stringExpression = this.stringExpression;
            DataTable objTableTem = null;

            string stringErrorMsg = "";
            string[] stringCurrentErrorMsg;

            try
            {
                // Every load filters on delmark. An empty filter becomes "delmark ='N'", while
                // "code Like 'ab%'" becomes "delmark ='N' AND (code Like 'ab%')". The parentheses
                // keep Find's OR inside the AND.
                if (stringExpression.Length == 0)
                {
                    stringExpression = "delmark ='N'";
                }
                else
                {
                    stringExpression = "delmark ='N' AND (" + stringExpression + ")";
                }

                // The text box's GsFieldSource picks the data source. Each branch builds its
                // server object from StringInfo of the Owner's Tag, so Owner must be set and have
                // a Tag. Paged calls return rows intRecordFrom to intRecordTo and report the total
                // through intTotalRecord.
                if ((objGsTextBox.GsFieldSource == "Language"))
                {
                    Language objLanguage = new Language(objCommonFunctions.StringInfo(this.Owner.Tag.ToString()));
                    objTableTem = objLanguage.Search(stringExpression, "",intRecordFrom, intRecordTo, out intTotalRecord, out stringErrorMsg, out stringCurrentErrorMsg);
                }
                else if ((objGsTextBox.GsFieldSource == "Region"))
                {
                    Region objRegion = new Region(objCommonFunctions.StringInfo(this.Owner.Tag.ToString()));
                    objTableTem = objRegion.Search(stringExpression, "",intRecordFrom, intRecordTo, out intTotalRecord, out stringErrorMsg, out stringCurrentErrorMsg);
                }
                else if ((objGsTextBox.GsFieldSource == "Country"))
                {
                    Country objCountry = new Country(objCommonFunctions.StringInfo(this.Owner.Tag.ToString()));
                    // The parent expression is placed directly before the filter with nothing
                    // between them; a null parent adds nothing.
                    objTableTem = objCountry.Search(stringParentExpression + stringExpression, "",intRecordFrom, intRecordTo, out intTotalRecord, out stringErrorMsg, out stringCurrentErrorMsg);
                }
                else if ((objGsTextBox.GsFieldSource == "Currency"))
                {
                    Currency objCurrency = new Currency(objCommonFunctions.StringInfo(this.Owner.Tag.ToString()));
                    objTableTem = objCurrency.Search(stringExpression, "",intRecordFrom, intRecordTo, out intTotalRecord, out stringErrorMsg, out stringCurrentErrorMsg);
                }
                else if ((objGsTextBox.GsFieldSource == "TimeZone"))
                {
                    GSTimeZone objTimeZone = new GSTimeZone(objCommonFunctions.StringInfo(this.Owner.Tag.ToString()));
                    objTableTem = objTimeZone.Search(stringExpression, "",intRecordFrom, intRecordTo, out intTotalRecord, out stringErrorMsg, out stringCurrentErrorMsg);
                }
                else if ((objGsTextBox.GsFieldSource == "TableNames"))
                {
                    // The whole list is fetched and filtered locally. This call does not set
                    // intTotalRecord, so paging keeps the previous count.
                    LOVUserSettings objLOVUserSettings = new LOVUserSettings(objCommonFunctions.StringInfo(this.Owner.Tag.ToString()));
                    objTableTem = objLOVUserSettings.LOVTableName(out stringErrorMsg, out stringCurrentErrorMsg);
                    string stringTableName;
                    stringTableName = objTableTem.TableName;
                    // The delmark part is stripped: "delmark ='N' AND (TABLE_NAME Like 'ab%')"
                    // becomes "(TABLE_NAME Like 'ab%')". With no find text it becomes empty, and
                    // Select with an empty filter returns every row.
                    DataRow[] drTemp = objTableTem.Select(stringExpression.Replace("delmark ='N'", "").Replace(" AND ", ""));
                    if (drTemp.Length > 0)
                    {
                        objTableTem = drTemp.CopyToDataTable();
                        // CopyToDataTable creates a new table, so the original table name is
                        // restored on it.
                        objTableTem.TableName = stringTableName;
                    }
                    else
                    {
                        // Clearing instead of copying avoids CopyToDataTable throwing when nothing
                        // matched.
                        objTableTem.Clear();
                    }
                }
                else if ((objGsTextBox.GsFieldSource == "DateTimeFormat"))
                {
                    CustomDateFormat objCustomDateFormat = new CustomDateFormat(objCommonFunctions.StringInfo(this.Owner.Tag.ToString()));
                    // Here the full filter, including delmark ='N', is applied locally to the
                    // fetched rows.
                    objTableTem = objCustomDateFormat.Search("N", out stringErrorMsg, out stringCurrentErrorMsg);
                    string stringTableName;
                    stringTableName = objTableTem.TableName;
                    DataRow[] drTemp = objTableTem.Select(stringExpression);
                    if (drTemp.Length > 0)
                    {
                        objTableTem = drTemp.CopyToDataTable();
                        objTableTem.TableName = stringTableName;
                    }
                    else
                    {
                        objTableTem.Clear();
                    }
                }
                else if ((objGsTextBox.GsFieldSource == "BusinessUnitnit"))
                {
                    BusinessUnit objOffice = new BusinessUnit(objCommonFunctions.StringInfo(this.Owner.Tag.ToString()));
                    objTableTem = objOffice.Search(stringExpression, "",intRecordFrom, intRecordTo, out intTotalRecord, out stringErrorMsg, out stringCurrentErrorMsg);
                }
                else if ((objGsTextBox.GsFieldSource == "Users"))
                {
                    if (stringExpression.Length == 0)
                    {
                        stringExpression = stringParentExpression;
                    }
                    else
                    {
                        // Users get an extra condition: "accountEnabled = 'ENABLED' AND (delmark
                        // ='N')" when no find text was entered.
                        stringExpression = "accountEnabled = 'ENABLED' AND (" + stringExpression + ")";
                    }

                    GSSecurity objGSSecurity = new GSSecurity(objCommonFunctions.StringInfo(this.Owner.Tag.ToString()));
                    objTableTem = objGSSecurity.Search(stringExpression, "",intRecordFrom, intRecordTo, out intTotalRecord, out stringErrorMsg, out stringCurrentErrorMsg);
                }
                else if ((objGsTextBox.GsFieldSource == "Groups"))
                {
                    Groups objGroups = new Groups(objCommonFunctions.StringInfo(this.Owner.Tag.ToString()));
                    objTableTem = objGroups.Search(stringExpression, "", intRecordFrom, intRecordTo, out intTotalRecord, out stringErrorMsg, out stringCurrentErrorMsg);
                }
                else if ((objGsTextBox.GsFieldSource == "Services"))
                {
                    SystemServices objSystemServices = new SystemServices(objCommonFunctions.StringInfo(Owner.Tag.ToString()));
                    objTableTem = objSystemServices.Search(stringExpression, "",intRecordFrom, intRecordTo, out intTotalRecord, out stringErrorMsg, out stringCurrentErrorMsg);
                }
                else if ((objGsTextBox.GsFieldSource == "Components"))
                {
                    // In this branch and the matching branches below, the parent filter goes in
                    // front. A parent of P with filter F gives "P AND (F)"; a null parent leaves F
                    // unchanged.
                    if (stringExpression.Length == 0)
                    {
                        stringExpression = stringParentExpression;
                    }
                    else if (stringParentExpression != null)
                    {
                        stringExpression = stringParentExpression + " AND (" + stringExpression + ")";
                    }

                    ServerComponents objServerComponents = new ServerComponents(objCommonFunctions.StringInfo(Owner.Tag.ToString()));
                    objTableTem = objServerComponents.Search(stringExpression, "",intRecordFrom, intRecordTo, out intTotalRecord, out stringErrorMsg, out stringCurrentErrorMsg);
                }
                else if ((objGsTextBox.GsFieldSource == "Applications"))
                {
                    Applications objApplications = new Applications(objCommonFunctions.StringInfo(Owner.Tag.ToString()));
                    objTableTem = objApplications.Search(stringExpression, "",intRecordFrom, intRecordTo, out intTotalRecord, out stringErrorMsg, out stringCurrentErrorMsg);
                }
                else if ((objGsTextBox.GsFieldSource == "APPDAP"))
                {
                    if (stringExpression.Length == 0)
                    {
                        stringExpression = stringParentExpression;
                    }
                    else if (stringParentExpression != null)
                    {
                        stringExpression = stringParentExpression + " AND (" + stringExpression + ")";
                    }
                    clsApplicationAccessPolicy objclsApplicationAccessPolicy = new clsApplicationAccessPolicy(objCommonFunctions.StringInfo(this.Owner.Tag.ToString()));
                    objTableTem = objclsApplicationAccessPolicy.AppLOV(stringExpression, intRecordFrom, intRecordTo, out intTotalRecord, out stringErrorMsg, out stringCurrentErrorMsg);
                }
                else if ((objGsTextBox.GsFieldSource == "BUDAP"))
                {
                    if (stringExpression.Length == 0)
                    {
                        stringExpression = stringParentExpression;
                    }
                    else if (stringParentExpression != null)
                    {
                        stringExpression = stringParentExpression + " AND (" + stringExpression + ")";
                    }
                    BUDataAccessPolicy objBUDataAccessPolicy = new BUDataAccessPolicy(objCommonFunctions.StringInfo(this.Owner.Tag.ToString()));
                    objTableTem = objBUDataAccessPolicy.BULOV(stringExpression, intRecordFrom, intRecordTo, out intTotalRecord, out stringErrorMsg, out stringCurrentErrorMsg);
                    // The caller's pending rows are merged into the fetched page. Rows marked
                    // DML_INDICATOR = 'U' that also pass the current filter are checked by userId
                    // and bu_id. An Enabled row that is missing is imported; any other row removes
                    // the first matching fetched row.
                    if (objDataTableAccess != null)
                    {
                        if (stringExpression.Length > 0)
                        {
                            // The pending rows are selected with the same filter plus the
                            // DML_INDICATOR condition, so "delmark ='N'" becomes "delmark ='N' AND
                            // DML_INDICATOR = 'U'".
                            stringExpression += " AND DML_INDICATOR = 'U'";
                        }
                        else
                        {
                            stringExpression = "DML_INDICATOR = 'U'";
                        }
                        DataRow[] drAccessControl = objDataTableAccess.Select(stringExpression);
                        foreach (DataRow DR in drAccessControl)
                        {
                            if (DR["accessRights"].ToString() == "Enabled")
                            {
                                if (objTableTem.Select("userId = '" + DR["userId"].ToString() + "' AND bu_id = '" + DR["bu_id"].ToString() + "'").Length == 0)
                                {
                                    // appId is cleared on the imported copy of these rows before
                                    // audit info is filled in; the caller's row is left as it was.
                                    objTableTem.ImportRow(DR);
                                    DataRow DRImported = objTableTem.Rows[objTableTem.Rows.Count - 1];
                                    DRImported["appId"] = "";
                                    objCommonFunctions.FillAuditrialInfo(true, DRImported);
                                    DRImported["DML_Indicator"] = "U";
                                }
                            }
                            else if (objTableTem.Select("userId = '" + DR["userId"].ToString() + "' AND bu_id = '" + DR["bu_id"].ToString() + "'").Length > 0)
                            {
                                (objTableTem).Rows.Remove((objTableTem).Select("userId = '" + DR["userId"].ToString() + "' AND bu_id = '" + DR["bu_id"].ToString() + "'")[0]);
                            }
                        }

                    }
                }

                else if ((objGsTextBox.GsFieldSource == "CUSDAP"))
                {
                    if (stringExpression.Length == 0)
                    {
                        stringExpression = stringParentExpression;
                    }
                    else if (stringParentExpression != null)
                    {
                        stringExpression = stringParentExpression + " AND (" + stringExpression + ")";
                    }
                    CusDataAccessPolicy objCusDataAccessPolicy = new CusDataAccessPolicy(objCommonFunctions.StringInfo(this.Owner.Tag.ToString()));
                    objTableTem = objCusDataAccessPolicy.CusLOV(stringExpression, intRecordFrom, intRecordTo, out intTotalRecord, out stringErrorMsg, out stringCurrentErrorMsg);
                    // Same merge as BUDAP, keyed on userId, BeId and cus_id. Imported rows keep
                    // their appId here.
                    if (objDataTableAccess != null)
                    {
                        if (stringExpression.Length > 0)
                        {
                            stringExpression += " AND DML_INDICATOR = 'U'";
                        }
                        else
                        {
                            stringExpression = "DML_INDICATOR = 'U'";
                        }
                        DataRow[] drAccessControl = objDataTableAccess.Select(stringExpression);
                        foreach (DataRow DR in drAccessControl)
                        {
                            if (DR["accessRights"].ToString() == "Enabled")
                            {
                                if (objTableTem.Select("userId = '" + DR["userId"].ToString() + "' AND BeId = '" + DR["BeId"].ToString() + "' AND cus_id ='" + DR["cus_id"].ToString()
                                    + "'").Length == 0)
                                {
                                    // ImportRow appends at the end, so the last row is the
                                    // imported copy, which gets audit info and the U indicator.
                                    objTableTem.ImportRow(DR);
                                    DataRow DRImported = objTableTem.Rows[objTableTem.Rows.Count - 1];
                                    objCommonFunctions.FillAuditrialInfo(true, DRImported);
                                    DRImported["DML_Indicator"] = "U";
                                }
                            }
                            else if (objTableTem.Select("userId = '" + DR["userId"].ToString() + "' AND BeId = '" + DR["BeId"].ToString() + "' AND cus_id ='" + DR["cus_id"].ToString()
                                                                    + "'").Length > 0)
                            {
                                (objTableTem).Rows.Remove((objTableTem).Select("userId = '" + DR["userId"].ToString() + "' AND BeId = '" + DR["BeId"].ToString() + "' AND cus_id ='" + DR["cus_id"].ToString()
                                    + "'")[0]);
                            }
                        }

                    }
                }
                else if ((objGsTextBox.GsFieldSource == "WARDUP"))
                {
                    if (stringExpression.Length == 0)
                    {
                        stringExpression = stringParentExpression;
                    }
                    else if (stringParentExpression != null)
                    {
                        stringExpression = stringParentExpression + " AND (" + stringExpression + ")";
                    }
                    WarDataAccessPolicy objWarDataAccessPolicy = new WarDataAccessPolicy(objCommonFunctions.StringInfo(this.Owner.Tag.ToString()));
                    objTableTem = objWarDataAccessPolicy.WarLOV(stringExpression, intRecordFrom, intRecordTo, out intTotalRecord, out stringErrorMsg, out stringCurrentErrorMsg);
                    // Same merge again, keyed on userId, BeId and war_id.
                    if (objDataTableAccess != null)
                    {
                        if (stringExpression.Length > 0)
                        {
                            stringExpression += " AND DML_INDICATOR = 'U'";
                        }
                        else
                        {
                            stringExpression = "DML_INDICATOR = 'U'";
                        }
                        DataRow[] drAccessControl = objDataTableAccess.Select(stringExpression);
                        foreach (DataRow DR in drAccessControl)
                        {
                            if (DR["accessRights"].ToString() == "Enabled")
                            {
                                if (objTableTem.Select("userId = '" + DR["userId"].ToString() + "' AND BeId = '" + DR["BeId"].ToString() + "' AND war_id ='" + DR["war_id"].ToString()
                                    + "'").Length == 0)
                                {
                                    objTableTem.ImportRow(DR);
                                    DataRow DRImported = objTableTem.Rows[objTableTem.Rows.Count - 1];
                                    objCommonFunctions.FillAuditrialInfo(true, DRImported);
                                    DRImported["DML_Indicator"] = "U";
                                }
                            }
                            else if (objTableTem.Select("userId = '" + DR["userId"].ToString() + "' AND BeId = '" + DR["BeId"].ToString() + "' AND war_id ='" + DR["war_id"].ToString()
                                                                    + "'").Length > 0)
                            {
                                (objTableTem).Rows.Remove((objTableTem).Select("userId = '" + DR["userId"].ToString() + "' AND BeId = '" + DR["BeId"].ToString() + "' AND war_id ='" + DR["war_id"].ToString()
                                    + "'")[0]);
                            }
                        }

                    }
                }
                else if ((objGsTextBox.GsFieldSource == "RTTableNames")) //for object access
                {
                    // This lookup does not filter on delmark, so that text is removed. With no
                    // find text the filter becomes empty and the parent filter, or an empty
                    // string, is used instead.
                    if (stringExpression != null && stringExpression.Contains("delmark ='N'"))
                    {
                        stringExpression = stringExpression.Replace("delmark ='N'", "");
                    }

                    if (stringExpression != null && stringExpression.Length == 0)
                    {
                        stringExpression = stringParentExpression ?? "";
                    }
                    else if (stringParentExpression != null)
                    {
                        stringExpression = stringParentExpression + " AND (" + stringExpression + ")";
                    }

                    if (stringExpression != null && stringExpression.Length > 0)
                    {
                        // The server lists these names under object_name, so the TABLE_NAME column
                        // in the filter is renamed.
                        stringExpression = stringExpression.Replace("TABLE_NAME", "object_name");
                    }

                    GSSecurity objGSSecurity = new GSSecurity(objCommonFunctions.StringInfo(this.Owner.Tag.ToString()));
                    objTableTem = objGSSecurity.GetRepotingToolsTableNames(stringApplicationID,
                        stringExpression, intRecordFrom,
                        intRecordTo, out intTotalRecord, out stringErrorMsg, out stringCurrentErrorMsg);
                }

                else if ((objGsTextBox.GsFieldSource == "PACKAGE_NAMES"))
                {
                    if (stringExpression != null && stringExpression.Contains("delmark ='N'"))
                    {
                        stringExpression = stringExpression.Replace("delmark ='N'", "");
                    }

                    if (stringExpression != null && stringExpression.Length == 0)
                    {
                        stringExpression = stringParentExpression;
                    }
                    else if (stringParentExpression != null)
                    {
                        stringExpression = stringParentExpression + " AND (" + stringExpression + ")";
                    }

                    GSSecurity objGSSecurity = new GSSecurity(objCommonFunctions.StringInfo(this.Owner.Tag.ToString()));
                    // The find text is sent directly instead of stringExpression. A lone % is sent
                    // as empty, and any other text is trimmed and upper-cased. This branch does
                    // not set intTotalRecord.
                    objTableTem = objGSSecurity.LoadPackagesName(stringApplicationID, txtFind.Text.Trim() == "%" ? "" : txtFind.Text.Trim().ToUpper(), out stringErrorMsg, out stringCurrentErrorMsg);
                }

                else if ((objGsTextBox.GsFieldSource == "FUNCTION_NAMES"))
                {
                    if (stringExpression != null && stringExpression.Contains("delmark ='N'"))
                    {
                        stringExpression = stringExpression.Replace("delmark ='N'", "");
                    }

                    if (stringExpression != null && stringExpression.Length == 0)
                    {
                        stringExpression = stringParentExpression;
                    }

                    // Only the application ID and the parent filter reach this lookup; the find
                    // text does not.
                    GSSecurity objGSSecurity = new GSSecurity(objCommonFunctions.StringInfo(this.Owner.Tag.ToString()));
                    objTableTem = objGSSecurity.LoadFunctionsName(stringApplicationID,
                        stringParentExpression,
                        out stringErrorMsg, out stringCurrentErrorMsg);
                }

                else //for reference tables                
                {
                    // Reference codes are grouped by owner and field. With an owner Tag of A and a
                    // text box Tag of status, the filter becomes "groupId ='A.STATUS' AND (delmark
                    // ='N')".
                    Reference objReferenceCode = new Reference(objCommonFunctions.StringInfo(this.Owner.Tag.ToString()));
                    if (stringExpression.Length == 0)
                    {
                        stringExpression = "groupId ='" + Owner.Tag.ToString() + "." + objGsTextBox.Tag.ToString().ToUpper() + "'";
                    }
                    else
                    {
                        stringExpression = "groupId ='" + Owner.Tag.ToString() + "." + objGsTextBox.Tag.ToString().ToUpper() + "' AND (" + stringExpression + ")";
                    }

                    objTableTem = objReferenceCode.Search(stringExpression, "",intRecordFrom, intRecordTo, out intTotalRecord, out stringErrorMsg, out stringCurrentErrorMsg);
                }



                // Results are shown only when the status is exactly SUCCESS. Otherwise the detail
                // messages are shown and the list keeps its previous rows.
                if (stringErrorMsg == "SUCCESS")
                {
                    // Same renaming as in WindowHelp_Loaded, done on every fetched table because
                    // each load returns a fresh one.
                    objTableTem.Columns[stringID].ColumnName = "ID";
                    if (stringName != null)
                    {
                        objTableTem.Columns[stringName].ColumnName = "Name";
                    }
                    else if (stringDes != null)
                    {
                        gridviewHelpWindow.Columns[1].Header = "Description";
                        objTableTem.Columns[stringDes].ColumnName = "Name";
                    }
                    else
                    {
                        gridviewHelpWindow.Columns[0].Width = 434;
                        // LoadData runs on every page change, so the check stops later loads from
                        // removing another column after the second one is gone.
                        if (gridviewHelpWindow.Columns.Count > 1)
                        {
                            gridviewHelpWindow.Columns.RemoveAt(1);
                        }
                    }

                    // Row 0 is selected so OK works at once, and then PageSettings updates the
                    // page label and the navigation buttons.
                    listviewHelp.ItemsSource = CollectionViewSource.GetDefaultView(objTableTem);
                    listviewHelp.SelectedIndex = 0;
                    PageSettings();
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringCurrentErrorMsg);
                }
            }
            catch (Exception ex)
            {
                //// Exception manager
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                // Clears only the local reference; the list view still holds the view of the
                // table.
                objTableTem = null;
            }

        }

        /// <summary>
        /// To disable the Button for next or previous page
        /// </summary>
        private void PageSettings()
        {
            try
            {
                int intTotalPage;
                int intCurrentPage;
                // Rounds up to whole pages: 45 records at 20 per page give 2 + 1 = 3 pages, while
                // 40 give exactly 2.
                if (intTotalRecord <= intMaxRow)
                {
                    intTotalPage = 1;
                }
                else
                {
                    intTotalPage = (intTotalRecord / intMaxRow) + ((intTotalRecord % intMaxRow == 0) ? 0 : 1);
                }
                if (intRecordFrom <= intMaxRow)
                {
                    intCurrentPage = 1;
                }
                else
                {
                    // Derives the page from the first record: 41 at 20 per page gives 2 + 1 = 3,
                    // and 21 gives 2.
                    intCurrentPage = (intRecordFrom / intMaxRow) + ((intRecordFrom % intMaxRow == 0) ? 0 : 1);

                }
                // Shown as current/total, for example 3/3. TxtPageNo_KeyDown later parses this
                // same box.
                txtPageNo.Text = intCurrentPage.ToString() + "/" + intTotalPage.ToString();
                // Back buttons start disabled and are enabled below only when the page is past the
                // first.
                btnFirst.IsEnabled = false;
                btnPrevious.IsEnabled = false;
                // A single page disables all four navigation buttons.
                if (intTotalPage == 1)
                {
                    btnNext.IsEnabled = false;
                    btnLast.IsEnabled = false;
                    btnFirst.IsEnabled = false;
                    btnPrevious.IsEnabled = false;
                }
                else
                {
                    // On the last page Next and Last are disabled; on the first page First and
                    // Previous are disabled.
                    if (intCurrentPage == intTotalPage)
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
                //// Exception manager
                objCommonFunctions.ShowException(ex);
                ex = null;
            }

        }

        #endregion

    }
}
