/*
 * Drives a WPF window that pages, sorts, filters, edits, soft-deletes and saves technical log rows
 * for one server component, chosen through a service box and a component box. Every load goes
 * through LoadTechHelpList, which asks TechLogs.Search for a window of rows given by
 * intRecordFrom/intRecordTo, the Find filter in stringExpression and the sort column and order.
 * Edits reach SetDMLIndicator through the table's RowChanged event, which marks rows and sets
 * boolSave. Any action that would drop pending changes first calls SaveConfirmation, which can
 * save through BtnEdit_Click, discard or cancel. Focus moves to buttons (btnSave, btnHome,
 * btnSearch) so that text box validation in the preview focus handlers runs before the action.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

using GSValidationManager;
using Evtaren.G8Proxy;
using Evtaren.UserControls;
using Evtaren.G8Proxy.Server;

namespace BrabeRix
{
    public partial class TechnicalLogs
    {
        /// <summary>
        /// Server-side log accessor, rebuilt on every LoadTechHelpList; BtnEdit_Click and the
        /// duplicate check in ValidateValues use whichever instance the last load created.
        /// </summary>
        private TechLogs objTechLogs;
        private CommonFunctions objCommonFunctions;
        private ValidationManager objValidationManager;
        /// <summary>
        /// Rows currently bound to datagridTechHelp; replaced on each load, with
        /// Datatable_RowChanged moved from the old table to the new one.
        /// </summary>
        private DataTable objDataTableTechLogs;
        /// <summary>
        /// Row that DeleteTechHelp last acted on.
        /// </summary>
        private DataRow objDataRow;
        /// <summary>
        /// Filter passed to TechLogs.Search; empty means no filter, otherwise a chain of "column
        /// Like 'value%'" terms joined by OR, built by the second Find click.
        /// </summary>
        private string stringExpression = "";
        /// <summary>
        /// Service id held when txtServices got focus, compared on leaving to decide whether the
        /// component and the grid must be reset.
        /// </summary>
        private string stringServiceTemp;
        /// <summary>
        /// Sort column and order are concatenated into the sort argument of Search, e.g. "info" + "
        /// ASC" gives "info ASC"; the leading space in the order string is what separates the two.
        /// </summary>
        private string stringShortingColumn = "info";
        private string stringShortingOrder = " ASC";
        /// <summary>
        /// Status and result messages are shared out-parameters for every service call in the
        /// window; each call overwrites them, and only "SUCCESS" counts as success.
        /// </summary>
        private string stringStatus = "";
        /// <summary>
        /// Component id held when txtComponentID got focus; also the value restored when a text
        /// change is refused.
        /// </summary>
        private string stringComponentTemp;
        private string[] stringResult;
        /// <summary>
        /// Current page as a 1-based inclusive record window, e.g. with PageRowCount 10 the second
        /// page is 11..20.
        /// </summary>
        private int intRecordFrom = 1;
        private int intRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
        /// <summary>
        /// Total number of matching records reported by the last LoadTechHelpList search; drives
        /// the Last button, the page box and PageSettings.
        /// </summary>
        private int intTotalRecord;
        /// <summary>
        /// Page size from the PageRowCount app setting; a missing value converts to 0, which makes
        /// the paging divisions throw and land in their catch blocks.
        /// </summary>
        private int intMaxRow = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
        /// <summary>
        /// True while the grid holds unsaved inserts, updates or deletes; set by SetDMLIndicator
        /// and DeleteTechHelp, cleared after a save, a discard or a search.
        /// </summary>
        private bool boolSave;
        /// <summary>
        /// True between the first and second Find click, while the grid holds a single criteria
        /// row; most edit actions and validations are skipped in that state.
        /// </summary>
        private bool boolSearch;
        private DataGrid objDataGridCurrent;
        /// <summary>
        /// Control that last had focus, used by the LOV button and re-validated before grid clicks
        /// and arrow keys.
        /// </summary>
        private FrameworkElement objFrameworkElementCurrent;
        /// <summary>
        /// Header check box of the delete-mark column, captured once when it loads.
        /// </summary>
        private CheckBox objCheckBoxUserHeader;
        private MessageBoxResult objMessageBoxResult;

        #region Constructor
        /// <summary>
        /// Sets the window height and builds the grid columns from the Tag key that every later
        /// service call also uses.
        /// </summary>
        public TechnicalLogs()
        {
            // Created outside the try so that the catch block can report through it.
            objCommonFunctions = new CommonFunctions(this);
            try
            {
                InitializeComponent();
                objCommonFunctions.WindowHeight(this);
                objDataGridCurrent = datagridTechHelp;
                objCommonFunctions.AddDataGridColumn(Tag.ToString(), new DataGrid[] { datagridTechHelp }, "id", this);
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }
        #endregion

        // WindowSecurity Window Events

        #region Window Loaded
        private void WindowSecurity_Loaded(object sender, RoutedEventArgs e)
        {
            // Fills the service and component boxes with the first active records, then loads
            // their logs. Both searches ask only for records 1..2, and the local intTotalRecord
            // receives their counts so the field used for paging is left untouched. If the service
            // search finds nothing, txtServices stays as it was and the component search filters
            // on that text; an empty component id leaves the grid with no rows in
            // LoadTechHelpList.
            this.Cursor = Cursors.Wait;
            try
            {
                this.Topmost = false;
                int intTotalRecord;
                SystemServices objSystemServices = new SystemServices(objCommonFunctions.ServiceSettings(Tag.ToString()));
                DataTable tableDepartments = objSystemServices.Search("delmark = 'N'", "", 1, 2, out intTotalRecord, out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    if ((tableDepartments != null) && (tableDepartments.Rows.Count > 0))
                    {
                        txtServices.Text = tableDepartments.Rows[0]["serviceId"].ToString();
                        txtServices.GsDescription = tableDepartments.Rows[0]["description"].ToString();
                    }
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                }

                ServerComponents objServerComponents = new ServerComponents(this.objCommonFunctions.ServiceSettings(this.Tag.ToString()));
                // The service id is quoted with single quotes doubled, so an id like O'X becomes
                // 'O''X' in the filter.
                tableDepartments = objServerComponents.Search("delmark = 'N' AND serviceId ='" + txtServices.Text.Trim().Replace("'", "''") + "'", "", 1, 2, out intTotalRecord, out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    if (tableDepartments.Rows.Count > 0)
                    {
                        txtComponentID.Text = tableDepartments.Rows[0]["componentId"].ToString();
                        txtComponentID.GsDescription = tableDepartments.Rows[0]["description"].ToString();
                    }
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                }
                // Runs after both boxes are filled because LoadTechHelpList reads txtComponentID.
                LoadTechHelpList();

                txtServices.Focus();
                // Marks the component box as current without giving it focus, so the LOV button
                // and grid validation act on it.
                objFrameworkElementCurrent = txtComponentID;
                objCommonFunctions.ShowTaskbar(this);

            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region Window Closing
        private void WindowSecurity_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // In search mode the window closes without any check. Otherwise the focused text box
            // is validated first, and a failure cancels closing. With pending changes, focus is
            // moved to Save: if it gets focus the user is asked and SaveConfirmation's result
            // becomes Cancel; if it cannot get focus because validation kept focus in place,
            // closing is cancelled. With no pending changes closing goes ahead.
            bool boolError = false;
            try
            {
                if (!this.boolSearch)
                {
                    if (this.objFrameworkElementCurrent is GsTextBox)
                    {
                        boolError = this.ValidateValues(this.objFrameworkElementCurrent as GsTextBox);
                    }

                    if (!boolError)
                    {
                        if (this.btnSave.Focus() && this.boolSave)
                        {
                            e.Cancel = SaveConfirmation();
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
                // Runs whether or not closing was cancelled, with the same event args.
                this.objCommonFunctions.ParentShowInTaskbar(this, e);
            }
            catch (Exception objException)
            {
                this.objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }
        #endregion

        #region Widnow Closed
        private void WindowSecurity_Closed(object sender, EventArgs e)
        {
        }
        #endregion

        #region Window Re-size
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            ShortCutKeys objShortCutKeys = null;
            try
            {
                this.Cursor = Cursors.Wait;
                // The shortcut key opens a dialog listing this window's command bindings, unless
                // CommonFunctions.ShowSingleWindow returns true for that window name.
                if (e.Key == App.objShortcutKey && !CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                {
                    objShortCutKeys = new ShortCutKeys();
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
                objShortCutKeys = null;
                this.Cursor = Cursors.Arrow;
            }
        }
        private void Window_StateChanged(object sender, EventArgs e)
        {
            try
            {
                // A minimized window is left alone; a restored one is forced back to maximized, so
                // the window only ever shows maximized or minimized.
                if (this.WindowState == WindowState.Minimized)
                {
                    if (this.Owner != null)
                    {
                    }
                }
                else if (this.WindowState == WindowState.Normal)
                {
                    this.WindowState = WindowState.Maximized;

                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }
        #endregion

        // Common Button Events

        #region New Button Clicked
        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Ignored during a search. The New button must take focus first, which runs
                // validation of the box being left; a refusal keeps focus there and no row is
                // added.
                if (!this.boolSearch)
                {
                    if (this.btnNew.Focus())
                    {
                        this.objCommonFunctions.InsertNew(this.objDataTableTechLogs, this.datagridTechHelp);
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
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region Edit Button Clicked
        /// <summary>
        /// Saves the pending rows under the current component; SaveConfirmation also calls it, with
        /// null sender and args. Nothing happens unless Save can take focus (the current box
        /// validates) and boolSave is set.
        /// </summary>
        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            bool boolSaved = true;
            bool boolEmptyRow = false;
            try
            {
                if (!this.boolSearch)
                {
                    if (this.btnSave.Focus() && this.boolSave)
                    {
                        ServerComponents objServerComponents = new ServerComponents(this.objCommonFunctions.StringInfo(this.Tag.ToString()));
                        // Checks that the component id still exists on the server with an active
                        // mark of "N"; a null description means it does not, and the save is
                        // refused.
                        string componentDesc = objServerComponents.GetDescription(this.txtComponentID.Text.Trim(), "N", out stringStatus, out stringResult);
                        if ((stringStatus == "SUCCESS") && (componentDesc != null))
                        {
                            // Rows flagged by EmptyVerification block the save with no further
                            // message from this method.
                            boolEmptyRow = this.objCommonFunctions.EmptyVerification(this.datagridTechHelp);
                            if (this.boolSave && !boolEmptyRow)
                            {
                                // On success the filter is cleared and the page reloaded, so the
                                // grid shows server state. boolSave is cleared last because the
                                // reload itself can change rows.
                                boolSaved = this.objTechLogs.Save(this.txtComponentID.Text.Trim(), this.objDataTableTechLogs, out stringStatus, out stringResult);
                                if (stringStatus == "SUCCESS")
                                {
                                    if (boolSaved)
                                    {
                                        this.objCommonFunctions.ShowWindowMessage(MessageWindowTypes.SaveTransaction);
                                        this.stringExpression = "";
                                        LoadTechHelpList();
                                        this.boolSave = false;
                                    }
                                }
                                else
                                {
                                    this.objCommonFunctions.ShowErrorMessage(this.stringResult);
                                }
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowInformationMessage("Invalid " + txtComponentID.GsFieldName);
                            txtComponentID.SelectAll();
                            e.Handled = true;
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
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region Delete Button Clicked
        /// <summary>
        /// Ignored during a search, when the only row is the criteria row.
        /// </summary>
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (!this.boolSearch)
                {
                    this.DeleteTechHelp();
                }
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
        #endregion

        #region Find Button Clicked
        /// <summary>
        /// Two-step search. The first click (after any save prompt) empties the table and adds one
        /// blank criteria row, switching to search mode. Adding that row raises RowChanged, and
        /// SetDMLIndicator sets boolSave, which is why the second step clears boolSave. The second
        /// click turns each non-empty cell of the selected criteria row into a filter term, goes
        /// back to page 1, reloads and leaves search mode. If no row is selected on the second
        /// click, search mode stays on.
        /// </summary>
        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                DataRow dataRow;
                if (!boolSearch)
                {
                    if (btnSearch.Focus() && this.boolSave)
                    {
                        e.Handled = SaveConfirmation();
                    }

                    if (!e.Handled)
                    {
                        this.objDataTableTechLogs.Clear();
                        dataRow = this.objDataTableTechLogs.NewRow();
                        // The criteria row gets the same audit fields a new row gets, and delmark
                        // is blanked so it adds no term to the filter.
                        objCommonFunctions.FillAuditrialInfo(true, dataRow);
                        dataRow["delmark"] = "";
                        this.objDataTableTechLogs.Rows.Add(dataRow);
                        this.objDataGridCurrent.SelectedIndex = 0;
                        this.boolSearch = true;
                        this.objDataGridCurrent.UpdateLayout();
                        this.objCommonFunctions.DataGridControlRetriveFocus(this.objDataGridCurrent, null);
                    }
                }
                else
                {
                    if (this.objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        this.stringExpression = "";
                        dataRow = (this.objDataGridCurrent.SelectedItem as DataRowView).Row;

                        foreach (DataGridColumn objDataGridColumn in this.objDataGridCurrent.Columns)
                        {
                            // Example: a cell "disk" in column info becomes "disk%" in the row
                            // itself and adds "info Like 'disk%' OR "; a cell that already holds %
                            // is used as typed. Quotes in the value are doubled.
                            if (dataRow[objDataGridColumn.SortMemberPath].ToString().Trim().Length > 0)
                            {
                                if (!dataRow[objDataGridColumn.SortMemberPath].ToString().Trim().Contains("%"))
                                {
                                    dataRow[objDataGridColumn.SortMemberPath] += "%";
                                }
                                this.stringExpression += objDataGridColumn.SortMemberPath + " Like '" + dataRow[objDataGridColumn.SortMemberPath].ToString().Replace("'", "''") + "'" + " OR ";
                            }
                        }

                        // Strips the last joiner so the expression does not end in a dangling OR.
                        if (this.stringExpression.Length > 0)
                        {
                            if (this.stringExpression.EndsWith(" AND "))
                            {
                                this.stringExpression = this.stringExpression.Remove(this.stringExpression.Length - 4);
                            }
                            else
                            {
                                this.stringExpression = this.stringExpression.Remove(this.stringExpression.Length - 3);
                            }
                        }
                        this.intRecordFrom = 1;
                        this.intRecordTo = this.intMaxRow;
                        this.LoadTechHelpList();
                        // Clears the pending flag the criteria row set, since that row is not data
                        // to save.
                        this.boolSave = this.boolSearch = false;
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
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region List Of Values Clicked
        private void BtnLOV_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the list of values for whichever control last had focus.
                if (objFrameworkElementCurrent != null)
                {
                    this.ListReferenceLOV(objFrameworkElementCurrent);
                }
            }
            catch (Exception objException)
            {
                this.objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }
        #endregion

        #region Export to Excel Clicked
        private void BtnExportToExcel_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Exports the rows currently in the grid, that is the current page only.
                objCommonFunctions.ExportExcell(this.datagridTechHelp, "TechnicalLogs");
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region Next Clicked
        /// <summary>
        /// Page navigation: each button first moves focus to itself, which runs validation of the
        /// box being left, and offers to save pending changes; a refused save or Cancel stops the
        /// move.
        /// </summary>
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (btnNext.Focus() && this.boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // Advances one page while the next window may still hold records; PageSettings
                    // disables this button on the last page. Example with page size 10 and 25
                    // records: from 1..10 the check 25+10 > 10 holds and the window becomes
                    // 11..20.
                    if (this.intTotalRecord + this.intMaxRow > this.intRecordTo)
                    {
                        this.intRecordFrom = this.intRecordFrom + this.intMaxRow;
                        this.intRecordTo = this.intRecordTo + this.intMaxRow;
                        this.LoadTechHelpList();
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
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region Previous Button Clicked
        private void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (btnPrevious.Focus() && this.boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // Only moves back when not already on the first window; from 21..30 with page
                    // size 10 it goes to 11..20.
                    if (this.intRecordFrom > 1)
                    {
                        this.intRecordFrom = this.intRecordFrom - this.intMaxRow;
                        this.intRecordTo = this.intRecordTo - this.intMaxRow;
                        this.LoadTechHelpList();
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
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region Head Clicked
        private void BtnFirst_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (btnFirst.Focus() && this.boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // Resets the window to records 1..page size.
                    this.intRecordFrom = 1;
                    this.intRecordTo = this.intMaxRow;
                    this.LoadTechHelpList();
                }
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
        #endregion

        #region Last Button Clicked
        private void BtnLast_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (btnLast.Focus() && this.boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // Computes the last window from the total. Example with page size 10: 30
                    // records gives 30 % 10 = 0, so the window is 3*10-9 = 21 to 30; 25 records
                    // gives 2*10+1 = 21 to (2+1)*10 = 30, and the search returns only the 5 that
                    // exist.
                    if (this.intTotalRecord % this.intMaxRow == 0)
                    {
                        this.intRecordFrom = ((this.intTotalRecord / this.intMaxRow) * this.intMaxRow) - (this.intMaxRow - 1);
                        this.intRecordTo = (this.intTotalRecord / this.intMaxRow) * this.intMaxRow;
                    }
                    else
                    {
                        this.intRecordFrom = ((this.intTotalRecord / this.intMaxRow) * this.intMaxRow) + 1;
                        this.intRecordTo = ((this.intTotalRecord / this.intMaxRow) + 1) * this.intMaxRow;
                    }
                    this.LoadTechHelpList();
                }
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
        #endregion

        #region Close Button Clicked
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Closing goes through WindowSecurity_Closing, where the save prompt and
                // validation run.
                this.Close();
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region Audit Clicked
        private void BtnAuditTrial_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Opens the audit dialog for the selected row, unless
                // CommonFunctions.ShowSingleWindow returns true for the name it is given; nothing
                // opens when no row is selected.
                if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                {
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        Audit objAuditWindow = new Audit();
                        objAuditWindow._objDataRowView = this.objDataGridCurrent.SelectedItem as DataRowView;
                        objAuditWindow.Owner = this;
                        objAuditWindow.Topmost = true;
                        objAuditWindow.ShowDialog();
                    }
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        #endregion

        // Navigation Button (Waybar) Events

        #region Next Record Button Clicked
        private void BtnNextRecord_Click(object sender, RoutedEventArgs e)
        {
            // Row navigation inside the current page. Focus first moves to btnHome so the box
            // being left is validated; a refusal keeps focus there and nothing moves. With no
            // selection (index -1) this button does nothing.
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (this.objDataGridCurrent.Items.Count > 0)
                    {
                        if (this.objDataGridCurrent.SelectedIndex != -1 && this.objDataGridCurrent.SelectedIndex != (this.objDataGridCurrent.Items.Count - 1))
                        {
                            this.objDataGridCurrent.SelectedIndex = this.objDataGridCurrent.SelectedIndex + 1;
                            this.objDataGridCurrent.ScrollIntoView(this.objDataGridCurrent.SelectedItem);
                            // Puts focus back into the same column of the newly selected row.
                            this.objCommonFunctions.DataGridControlRetriveFocus(this.objDataGridCurrent, this.objFrameworkElementCurrent);
                        }
                        else if (this.objDataGridCurrent.SelectedIndex == (this.objDataGridCurrent.Items.Count - 1))
                        {
                            this.objCommonFunctions.ShowInformationMessage("You are in last record");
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
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region Previous Record Button Clicked
        private void BtnPreviousRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (this.objDataGridCurrent.Items.Count > 0)
                    {
                        // Steps back one row; at index 0 it only reports that the first row is
                        // selected, and with no selection it does nothing.
                        if (this.objDataGridCurrent.SelectedIndex != -1 && this.objDataGridCurrent.SelectedIndex != 0)
                        {
                            this.objDataGridCurrent.SelectedIndex = this.objDataGridCurrent.SelectedIndex - 1;
                            this.objDataGridCurrent.ScrollIntoView(this.objDataGridCurrent.SelectedItem);
                            this.objCommonFunctions.DataGridControlRetriveFocus(this.objDataGridCurrent, this.objFrameworkElementCurrent);
                        }
                        else if (this.objDataGridCurrent.SelectedIndex == 0)
                        {
                            this.objCommonFunctions.ShowInformationMessage("You are in first record.");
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
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region First Record Button Clicked
        private void BtnFirstRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (this.objDataGridCurrent.Items.Count > 0)
                    {
                        // Also selects row 0 when nothing is selected, since -1 is not 0.
                        if (this.objDataGridCurrent.SelectedIndex != 0)
                        {
                            this.objDataGridCurrent.SelectedIndex = 0;
                            this.objDataGridCurrent.ScrollIntoView(this.objDataGridCurrent.SelectedItem);
                            this.objCommonFunctions.DataGridControlRetriveFocus(this.objDataGridCurrent, this.objFrameworkElementCurrent);
                        }
                        else if (this.objDataGridCurrent.SelectedIndex == 0)
                        {
                            this.objCommonFunctions.ShowInformationMessage("You are in first record.");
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
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region Last Record Button Clicked
        private void BtnLastRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (this.objDataGridCurrent.Items.Count > 0)
                    {
                        // Also selects the last row when nothing is selected, since -1 is never
                        // the last index.
                        if (this.objDataGridCurrent.SelectedIndex != (this.objDataGridCurrent.Items.Count - 1))
                        {
                            this.objDataGridCurrent.SelectedIndex = this.objDataGridCurrent.Items.Count - 1;
                            this.objDataGridCurrent.ScrollIntoView(this.objDataGridCurrent.SelectedItem);
                            this.objCommonFunctions.DataGridControlRetriveFocus(this.objDataGridCurrent, this.objFrameworkElementCurrent);
                        }
                        else if (this.objDataGridCurrent.SelectedIndex == (this.objDataGridCurrent.Items.Count - 1))
                        {
                            this.objCommonFunctions.ShowInformationMessage("You are in last record");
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
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        // DataGrid Events

        #region DataGrid Got Focus
        private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Adopts the grid that received focus only if none is recorded yet; the
                // constructor already sets datagridTechHelp.
                if (this.objDataGridCurrent == null)
                {
                    this.objDataGridCurrent = (sender as DataGrid);
                }
                // Focus landing on a cell starts editing it at once, so typing goes straight into
                // the cell editor.
                if (e.OriginalSource is DataGridCell)
                {
                    (sender as DataGrid).BeginEdit();
                }
                if (this.objFrameworkElementCurrent is GsTextBox)
                {
                    (this.objFrameworkElementCurrent as GsTextBox).SelectAll();
                }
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
        #endregion

        #region DataGrid Cell Edit Ending
        /// <summary>
        /// Commits the row being edited and marks it for saving. GsControlUpdated.boolUpdate is
        /// read before EndEdit, so only edits that control flagged are marked; a commit that leaves
        /// the row Unchanged marks nothing. CheckBoxHeader_Click calls this with null args, which
        /// is harmless because the args are never read.
        /// </summary>
        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            DataRow dataRow;
            try
            {
                if ((sender as DataGrid).SelectedItem != null && (sender as DataGrid).SelectedItem is DataRowView)
                {
                    bool boolUpdate = GsControlUpdated.boolUpdate;
                    dataRow = ((DataRowView)(sender as DataGrid).SelectedItem).Row;
                    DataRowState objDataRowState = dataRow.RowState;
                    // Committing here raises RowChanged, so Datatable_RowChanged may already have
                    // marked the row before the explicit SetDMLIndicator below.
                    dataRow.EndEdit();
                    if (dataRow.RowState != DataRowState.Unchanged)
                    {
                        if (boolUpdate)
                        {
                            GsControlUpdated.boolUpdate = true;
                            this.SetDMLIndicator(dataRow);
                            this.objDataGridCurrent.UpdateLayout();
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
                dataRow = null;
            }
        }
        #endregion

        #region DataGrid Sorting
        /// <summary>
        /// Sorting is done by the server, not by the grid. The event is marked handled and the
        /// grid's own sort descriptions cleared, then the page is reloaded with the chosen column.
        /// Clicking the current sort column flips ASC and DESC and keeps the page; a new column
        /// starts ascending from page 1. A refused save prompt cancels the sort.
        /// </summary>
        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (btnSave.Focus() && this.boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    this.datagridTechHelp.Items.SortDescriptions.Clear();
                    e.Handled = true;
                    if (e.Column.SortMemberPath == this.stringShortingColumn)
                    {
                        if (this.stringShortingOrder == " ASC")
                        {
                            this.stringShortingOrder = " DESC";
                        }
                        else
                        {
                            this.stringShortingOrder = " ASC";
                        }
                        this.LoadTechHelpList();
                    }
                    else
                    {
                        this.stringShortingColumn = e.Column.SortMemberPath.ToString();
                        this.stringShortingOrder = " ASC";
                        this.intRecordFrom = 1;
                        this.intRecordTo = this.intMaxRow;
                        this.LoadTechHelpList();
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
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region DataGrid Preview Mouse Left ButtonDown
        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GsTextBox objGsTextBox = null;
            try
            {
                // Clicks inside a text box's text area are let through; any other click in the
                // grid first validates the control last focused. A failure puts focus back on that
                // control and swallows the click, so the selection cannot move away from an
                // invalid value.
                if (this.objFrameworkElementCurrent != null && e.OriginalSource.GetType().FullName != "System.Windows.Controls.TextBoxView")
                {
                    if (this.objFrameworkElementCurrent is GsTextBox)
                    {
                        objGsTextBox = this.objFrameworkElementCurrent as GsTextBox;
                    }
                    // A basic check by ValidationManager runs first, then the database check in
                    // ValidateValues, only if the first passed.
                    this.objValidationManager = new ValidationManager();
                    if (!this.objValidationManager.Validator(this.objFrameworkElementCurrent))
                    {
                        this.objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }

                    if (!e.Handled && objGsTextBox != null)
                    {
                        e.Handled = this.ValidateValues(objGsTextBox);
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
                objGsTextBox = null;
            }
        }
        #endregion

        #region DataGrid Preview KeyDown
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Up and Down move the selection only after the current control validates, then
                // focus goes back into the same column of the new row.
                if (e.Key == Key.Up && (sender as DataGrid).SelectedIndex > 0)
                {
                    bool boolUpdate = GsControlUpdated.boolUpdate;
                    this.ValidatePreviewKeyDown(e);
                    if (!e.Handled)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex - 1;
                        this.objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, this.objFrameworkElementCurrent);
                    }
                }
                else if (e.Key == Key.Down && (sender as DataGrid).SelectedIndex <= (sender as DataGrid).Items.Count)
                {
                    bool boolUpdate = GsControlUpdated.boolUpdate;
                    this.ValidatePreviewKeyDown(e);
                    if (!e.Handled)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex + 1;
                        this.objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, this.objFrameworkElementCurrent);
                    }
                }
            }
            catch (Exception objException)
            {
                this.objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }
        #endregion

        #region DataGrid KeyUp
        private void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // After arrow-key navigation the focused text box's content is selected, so typing
                // replaces it.
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    if (this.objFrameworkElementCurrent is GsTextBox)
                    {
                        (this.objFrameworkElementCurrent as GsTextBox).SelectAll();
                    }
                }
            }
            catch (Exception objException)
            {
                this.objCommonFunctions.ShowException(objException);
            }
        }
        #endregion

        // TextBox Events

        #region TextBox Got Focus
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Text boxes without a database lookup publish their text through the static
                // CommonFunctions.stringID before selecting it.
                if (sender is GsTextBox)
                {
                    if (!(sender as GsTextBox).GsDBConnection)
                    {
                        CommonFunctions.stringID = (sender as GsTextBox).Text.Trim();
                        (sender as GsTextBox).SelectAll();
                    }
                }

                this.objFrameworkElementCurrent = sender as FrameworkElement;
                // The service and component boxes remember their value on entry, so leaving them
                // can tell whether it changed, and they make the LOV button and image available.
                // CommandBinding_CanExecute reads the image visibility.
                if (sender == this.txtComponentID || sender == this.txtServices)
                {
                    if (sender == this.txtComponentID)
                    {
                        this.stringComponentTemp = this.txtComponentID.Text.Trim();
                    }
                    if (sender == this.txtServices)
                    {
                        this.stringServiceTemp = this.txtServices.Text.Trim();
                    }
                    this.btnLOV.IsEnabled = true;
                    this.imgLOV.Visibility = Visibility.Visible;
                }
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
        #endregion

        #region TextBox Preview Lost Keyboard Focus
        /// <summary>
        /// Setting Handled here stops focus from leaving the box, which is what makes the Focus()
        /// calls elsewhere return false on invalid input. The check order is the ValidationManager
        /// rules, then the database check, then for the service or component box the reaction to a
        /// changed value.
        /// </summary>
        private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                this.objValidationManager = new ValidationManager();
                if (!this.objValidationManager.Validator((Evtaren.UserControls.GsTextBox)e.OldFocus))
                {
                    (e.OldFocus as GsTextBox).SelectAll();
                    e.Handled = true;
                }

                if (!e.Handled)
                {
                    // The database check is skipped when focus moves to Delete while the selected
                    // row is a new, unsaved row, so such a row can still be removed even if this
                    // box holds an invalid value.
                    if (!(e.NewFocus is Button && (e.NewFocus as Button) == this.btnDelete && this.objDataGridCurrent.SelectedItem is DataRowView && (this.objDataGridCurrent.SelectedItem as DataRowView).Row.RowState == DataRowState.Added))
                    {
                        e.Handled = this.ValidateValues((sender as GsTextBox));
                    }
                }

                if (!e.Handled)
                {

                    if (sender == this.txtComponentID || sender == this.txtServices)
                    {
                        // Moving to the LOV button keeps the LOV enabled and defers the change
                        // check; ListReferenceLOV does it after the dialog closes.
                        if (!(e.NewFocus is Button && (e.NewFocus as Button) == this.btnLOV))
                        {
                            this.btnLOV.IsEnabled = false;
                            this.imgLOV.Visibility = Visibility.Collapsed;
                            // A new component id restarts at page 1 with no filter.
                            if (sender == this.txtComponentID && this.stringComponentTemp != this.txtComponentID.Text.Trim())
                            {
                                this.intRecordFrom = 1;
                                this.intRecordTo = this.intMaxRow;
                                this.stringExpression = "";
                                this.LoadTechHelpList();
                            }
                            // A new service clears the component and both descriptions; the reload
                            // then finds an empty component id and empties the grid.
                            if (sender == this.txtServices && this.stringServiceTemp != this.txtServices.Text.Trim())
                            {
                                this.txtComponentID.Text = "";
                                this.txtComponentID.GsDescription = "";
                                this.txtServicesDesc.GsDescription = "";
                                this.LoadTechHelpList();
                            }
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
                this.Cursor = Cursors.Arrow;
            }

        }
        #endregion

        #region TextBox Mouse DoubleClick
        private void TextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                this.ListReferenceLOV(sender);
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
        #endregion

        #region TxtComponentID Text Changed
        private void TxtComponentID_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // With pending changes, the user is asked before the component id may change.
                if (this.boolSave)
                {
                    // The old id is shown while saving, so the pending rows are stored under it.
                    string stringComponentNew = txtComponentID.Text;
                    // The caret position is kept so that, if the change is allowed, the typed text
                    // and cursor come back exactly as they were.
                    int intCaretIndex = txtComponentID.CaretIndex;
                    // The handler is detached around every programmatic text change so that
                    // setting Text does not re-enter this method.
                    txtComponentID.TextChanged -= new TextChangedEventHandler(TxtComponentID_TextChanged);
                    txtComponentID.Text = this.stringComponentTemp;
                    e.Handled = SaveConfirmation();
                    if (!e.Handled)
                    {
                        // Reached after a save or after No: focus returns to the box and the new
                        // text is put back.
                        txtComponentID.Focus();
                        txtComponentID.Text = stringComponentNew;
                        txtComponentID.CaretIndex = intCaretIndex;
                    }
                    txtComponentID.TextChanged += new TextChangedEventHandler(TxtComponentID_TextChanged);
                }
                // A refused change (Cancel or failed save) restores the id held on entry.
                if (e.Handled)
                {
                    txtComponentID.TextChanged -= new TextChangedEventHandler(TxtComponentID_TextChanged);
                    txtComponentID.Text = this.stringComponentTemp;
                    txtComponentID.TextChanged += new TextChangedEventHandler(TxtComponentID_TextChanged);

                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }
        #endregion

        #region TxtComponentID Mouse DoubleClick
        private void TxtComponentID_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Focus is first moved to the Find button, which runs validation of the box being
                // left and returns false if it is refused; only with that focus and pending
                // changes is the save prompt shown. Cancel keeps the list from opening.
                if (btnSearch.Focus() && this.boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    this.ListReferenceLOV(sender);
                }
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
        #endregion

        #region TxtServiceID Mouse Double Click
        private void TxtServiceID_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (btnSearch.Focus() && this.boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    this.ListReferenceLOV(sender);
                }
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
        #endregion

        #region TxtServiceID Text Changed
        private void TxtServiceID_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Unlike the component box, the old service id is not put back during the prompt,
                // because the save only uses txtComponentID.
                if (this.boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                // A refused change restores the service id held on entry, with the handler
                // detached so the restore does not prompt again.
                if (e.Handled)
                {
                    txtServices.TextChanged -= new TextChangedEventHandler(TxtServiceID_TextChanged);
                    txtServices.Text = this.stringServiceTemp;
                    txtServices.TextChanged += new TextChangedEventHandler(TxtServiceID_TextChanged);

                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }
        #endregion

        #region TxtPageNo Key Down
        private void TxtPageNo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (e.Key == Key.Return)
                {
                    int intPage;
                    // Enter jumps to the typed page. Valid pages run from 1 to total / page size +
                    // 1; example with page size 10 and 25 records: pages 1..3, and page 2 gives
                    // the window 11..20.
                    if (int.TryParse(this.txtPageNo.Text.Trim(), out intPage))
                    {
                        if ((intPage >= 1 && intPage <= ((this.intTotalRecord / this.intMaxRow) + 1)))
                        {
                            this.intRecordFrom = ((intPage - 1) * this.intMaxRow) + 1;
                            this.intRecordTo = this.intRecordFrom + (this.intMaxRow - 1);
                            this.LoadTechHelpList();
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
        #endregion

        // CheckBox Events

        #region CheckBoxHeader Click
        private void CheckBoxHeader_Click(object sender, RoutedEventArgs e)
        {
            // Sets the header's column to "Y" or "N" in every row of the table behind the selected
            // row, not only the selected row. Any cell being edited is committed first. Each write
            // raises RowChanged with boolUpdate set, so SetDMLIndicator marks each changed row
            // "U". Nothing changes when no row is selected.
            DataGridColumnHeader objDataGridHeaders = null;
            CheckBox objCheckBox = null;
            DataTable objDataTable;
            try
            {
                this.Cursor = Cursors.Wait;
                if (this.objDataGridCurrent != null)
                {
                    this.DataGrid_CellEditEnding(this.objDataGridCurrent, null);
                }
                objCheckBox = sender as CheckBox;
                objDataGridHeaders = objCommonFunctions.FindVisualParent<DataGridColumnHeader>(sender as UIElement);
                if (objDataGridHeaders != null)
                {
                    string stringColumnPath = objDataGridHeaders.Column.SortMemberPath;
                    if (this.objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        objDataTable = (this.objDataGridCurrent.SelectedItem as DataRowView).Row.Table;

                        foreach (DataRow objDataRow in objDataTable.Rows)
                        {
                            // Set before each write because SetDMLIndicator only marks rows as
                            // updated while this flag is on.
                            GsControlUpdated.boolUpdate = true;
                            if (objCheckBox.IsChecked == true)
                            {
                                objDataRow[stringColumnPath] = "Y";
                            }
                            else
                            {
                                objDataRow[stringColumnPath] = "N";
                            }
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
                objDataGridHeaders = null;
                objCheckBox = null;
                objDataTable = null;
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region CheckBox Header Loaded
        private void HeaderCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Captures the header box only once; it starts checked only when the table has
                // rows and every one is marked delmark 'Y'.
                if (this.objCheckBoxUserHeader == null)
                {
                    this.objCheckBoxUserHeader = sender as CheckBox;
                    if (this.objDataTableTechLogs != null && this.objDataTableTechLogs.Rows.Count > 0 && (this.objDataTableTechLogs.Rows.Count == this.objDataTableTechLogs.Select("delmark = 'Y'").Length))
                    {
                        this.objCheckBoxUserHeader.IsChecked = true;
                    }
                    else
                    {
                        this.objCheckBoxUserHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception objException)
            {
                this.objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }
        #endregion

        #region CheckBox Click
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Focus goes to Save and back to the clicked box before the marks are counted.
                this.btnSave.Focus();
                (sender as CheckBox).Focus();
                // Counts rows marked for deletion in the whole table. A checked box checks the
                // header only when that count equals the row count; an unchecked box always clears
                // the header. A checked box leaves the header unchanged while other rows are
                // unmarked.
                int intSelectLength = ((this.datagridTechHelp.SelectedItem as DataRowView).Row.Table.Select("delmark = 'Y'")).Length;
                if ((sender as CheckBox).IsChecked == true && this.objCheckBoxUserHeader != null)
                {
                    if (intSelectLength == (this.datagridTechHelp.SelectedItem as DataRowView).Row.Table.Rows.Count)
                    {
                        this.objCheckBoxUserHeader.IsChecked = true;
                    }
                }
                else if (this.objCheckBoxUserHeader != null)
                {
                    this.objCheckBoxUserHeader.IsChecked = false;
                }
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
        #endregion

        // Custom Functions

        #region Load Help List
        private void LoadTechHelpList()
        {
            // Reloads the current page for the component in txtComponentID. With an empty id the
            // grid is only cleared; no search is made.
            string objSelectedInfo = "";
            try
            {
                if (this.txtComponentID.Text.Trim().Length > 0)
                {
                    objTechLogs = new TechLogs(objCommonFunctions.StringInfo(Tag.ToString()));
                    if (objDataTableTechLogs != null)
                    {
                        // The old table is detached from Datatable_RowChanged before it is
                        // dropped, and the selected row's info value is kept so LoadDatas can
                        // select the same entry again after the reload.
                        objDataTableTechLogs.RowChanged -= Datatable_RowChanged;
                        if (this.datagridTechHelp.SelectedItem is DataRowView)
                        {
                            objSelectedInfo = (datagridTechHelp.SelectedItem as DataRowView).Row["info"].ToString();

                        }
                        objDataTableTechLogs = null;
                    }
                    // The search also writes the total match count straight into intTotalRecord,
                    // which PageSettings and the paging buttons read.
                    objDataTableTechLogs = objTechLogs.Search(this.txtComponentID.Text.Trim(), this.stringExpression, this.stringShortingColumn + this.stringShortingOrder, this.intRecordFrom, this.intRecordTo, out this.intTotalRecord, out stringStatus, out stringResult);
                    if (stringStatus == "SUCCESS")
                    {
                        objCommonFunctions.LoadDatas(datagridTechHelp, objDataTableTechLogs, this.objCheckBoxUserHeader, "info", objSelectedInfo);
                        // The handler is attached only after LoadDatas has bound the rows, so
                        // filling the grid does not mark rows as changed.
                        objDataTableTechLogs.RowChanged += Datatable_RowChanged;
                        // Focus goes back into the grid unless the user is working in the service
                        // or component box.
                        if (this.objFrameworkElementCurrent != txtComponentID && this.objFrameworkElementCurrent != txtServices)
                        {
                            objCommonFunctions.DataGridControlRetriveFocus(this.objDataGridCurrent, this.objFrameworkElementCurrent);
                        }
                        this.PageSettings();
                    }
                    else
                    {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                        this.datagridTechHelp.ItemsSource = CollectionViewSource.GetDefaultView(null);
                    };
                }
                else
                {
                    datagridTechHelp.ItemsSource = CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception objException)
            {
                this.objCommonFunctions.ShowException(objException);
                objException = null;

            }
            finally
            {
                // Always clears the update flag, so row changes after a load count as user edits
                // only once a control sets it again.
                GsControlUpdated.boolUpdate = false;
            }
        }
        #endregion

        #region DeleteTechHelp
        private void DeleteTechHelp()
        {
            try
            {
                // The selected item is cast directly; a selection that is not a row throws and
                // ends in the catch.
                this.objDataRow = ((DataRowView)this.datagridTechHelp.SelectedItem).Row;
                if (this.objDataRow.RowState == DataRowState.Added)
                {
                    this.objDataTableTechLogs.Rows.Remove(this.objDataRow);
                    if (objDataTableTechLogs.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    this.objDataRow["delmark"] = "Y";
                    GsControlUpdated.boolUpdate = true;
                    this.SetDMLIndicator(this.objDataRow);
                    this.boolSave = true;
                }
            }
            catch (Exception objException)
            {
                this.objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }
        #endregion

        #region List Reference LOV
        /// <summary>
        /// Opens the list of values for a text box and applies the result. Component lookups are
        /// limited to the current service, e.g. service S1 gives the filter "serviceId = 'S1'".
        /// Service and component boxes get their field source; any other box uses refId and
        /// description. After the dialog, a box whose parent is a Grid runs the same change check
        /// as leaving focus, hides the LOV and moves focus on. Nothing opens when
        /// CommonFunctions.ShowSingleWindow("wndHelpWindow") returns true.
        /// </summary>
        private void ListReferenceLOV(object sender)
        {
            bool boolSingleWindow = false;
            ListOfValues objListOfValues;
            try
            {
                this.Cursor = Cursors.Wait;
                boolSingleWindow = CommonFunctions.ShowSingleWindow("wndHelpWindow");
                if (!boolSingleWindow)
                {
                    objListOfValues = new ListOfValues();
                    objListOfValues.Owner = this;
                    if (sender == txtComponentID)
                    {
                        objListOfValues._stringID = "componentId";
                        objListOfValues._stringName = "title";
                        objListOfValues._stringParentExpression = "serviceId = '" + txtServices.Text.Trim().Replace("'", "''") + "'";
                        (sender as Evtaren.UserControls.GsTextBox).GsFieldSource = "Components";
                    }
                    else if (sender == txtServices)
                    {
                        objListOfValues._stringID = "serviceId";
                        objListOfValues._stringName = "description";
                        (sender as Evtaren.UserControls.GsTextBox).GsFieldSource = "Services";
                    }
                    else
                    {
                        objListOfValues._stringID = "refId";
                        objListOfValues._stringName = "description";
                    }
                    objListOfValues._objGsTextBox = (sender as Evtaren.UserControls.GsTextBox);
                    objListOfValues.ShowDialog();
                    if ((sender as FrameworkElement).Parent is Grid)
                    {
                        if (sender == txtComponentID && this.stringComponentTemp != this.txtComponentID.Text.Trim())
                        {
                            this.intRecordFrom = 1;
                            this.intRecordTo = this.intMaxRow;
                            this.stringExpression = "";
                            this.LoadTechHelpList();
                        }
                        else if (sender == txtServices && this.stringServiceTemp != this.txtServices.Text.Trim())
                        {
                            this.txtComponentID.Text = "";
                            this.txtComponentID.GsDescription = "";
                            this.txtServicesDesc.GsDescription = "";
                            this.LoadTechHelpList();
                        }
                        this.btnLOV.IsEnabled = false;
                        this.imgLOV.Visibility = Visibility.Collapsed;
                        (sender as Evtaren.UserControls.GsTextBox).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    }
                    // Publishes the chosen value through the static CommonFunctions.stringID, as
                    // TextBox_GotFocus does for plain boxes.
                    CommonFunctions.stringID = (sender as Evtaren.UserControls.GsTextBox).Text.Trim();
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            finally
            {
                objListOfValues = null;
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region ValidatePreviewKeyDown
        /// <summary>
        /// Shared by the arrow-key handler: sets e.Handled, which stops the row change, when the
        /// control last focused fails the ValidationManager rules or the database check.
        /// </summary>
        private void ValidatePreviewKeyDown(KeyEventArgs e)
        {
            GsTextBox objGsTextBoxCurrent = null;
            try
            {
                if (this.objFrameworkElementCurrent != null)
                {
                    if (this.objFrameworkElementCurrent is GsTextBox)
                    {
                        objGsTextBoxCurrent = this.objFrameworkElementCurrent as GsTextBox;
                    }
                    this.objValidationManager = new ValidationManager();

                    if (!this.objValidationManager.Validator(this.objFrameworkElementCurrent))
                    {
                        this.objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }

                    if (!e.Handled && objGsTextBoxCurrent != null)
                    {
                        e.Handled = this.ValidateValues(objGsTextBoxCurrent);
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
                objGsTextBoxCurrent = null;
            }
        }
        #endregion

        #region ValidateValues
        /// <summary>
        /// Returns true when the value must be rejected, including when any exception occurs.
        /// Checks run only outside search mode, for a non-empty box with GsDBConnection set, while
        /// a grid row is selected. A box tagged "info" in a newly inserted row (DML_Indicator "I")
        /// must not match an existing entry, whether found by CommonFunctions.GetDescription on the
        /// row or by the server search. The service and component boxes must resolve to an active
        /// record, and the description found is shown on the box.
        /// </summary>
        private bool ValidateValues(Evtaren.UserControls.GsTextBox objGsTextBox)
        {
            bool boolError = false;
            string objDescription = null;
            try
            {
                if (!this.boolSearch && (objGsTextBox.Text.Trim().Length > 0) && objGsTextBox.GsDBConnection && this.objDataGridCurrent.SelectedItem is DataRowView)
                {
                    ServerComponents objServerComponents;
                    if (!boolError && (objGsTextBox.Tag != null) && (objGsTextBox.Tag.ToString()) == "info" && (this.objDataGridCurrent.SelectedItem as DataRowView).Row["DML_Indicator"].ToString() == "I")
                    {
                        int intTotalRecord;
                        // Asks only for records 1..2 because any hit at all means a duplicate.
                        DataTable dataTable = this.objTechLogs.Search(this.txtComponentID.Text.Trim(), "info ='" + objGsTextBox.Text.Trim().Replace("'", "''") + "'", "", 1, 2, out intTotalRecord, out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (this.objCommonFunctions.GetDescription((this.objDataGridCurrent.SelectedItem as DataRowView).Row, new string[] { "info" }, new string[] { objGsTextBox.Text.Trim() }) || (dataTable != null && dataTable.Rows.Count > 0))
                            {
                                this.objCommonFunctions.ShowInformationMessage("Duplicate " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                boolError = true;
                            }
                        }
                        else
                        {
                            // A failed lookup only reports the error; boolError stays false, so
                            // the value is accepted.
                            this.objCommonFunctions.ShowErrorMessage(this.stringResult);
                        }
                    }

                    else if (!boolError && (objGsTextBox == this.txtServices))
                    {
                        SystemServices objSystemServices = new SystemServices(objCommonFunctions.StringInfo(Tag.ToString()));
                        objDescription = objSystemServices.GetDescription(this.txtServices.Text.Trim(), "N", out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (objDescription == null)
                            {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                boolError = true;
                            }
                            else
                            {
                                objGsTextBox.GsDescription = objDescription;
                            }
                        }
                        else
                        {
                            this.objCommonFunctions.ShowErrorMessage(this.stringResult);
                        }
                    }
                    else if (!boolError && (objGsTextBox == this.txtComponentID))
                    {
                        objServerComponents = new ServerComponents(this.objCommonFunctions.StringInfo(Tag.ToString()));

                        objDescription = objServerComponents.GetDescription(this.txtComponentID.Text.Trim(), "N", out stringStatus, out stringResult);
                        if (stringStatus == "SUCCESS")
                        {
                            if (objDescription == null)
                            {
                                objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                                objGsTextBox.SelectAll();
                                boolError = true;
                            }
                            else
                            {
                                objGsTextBox.GsDescription = objDescription;
                            }
                        }
                        else
                        {
                            this.objCommonFunctions.ShowErrorMessage(this.stringResult);
                        }
                    }
                }
                return boolError;
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
                return true;
            }

        }
        #endregion

        #region SaveConfirmation
        /// <summary>
        /// Asks whether to save pending changes and returns true when the caller must stop what it
        /// was doing. Yes saves through BtnEdit_Click and blocks only if changes are still pending
        /// afterwards, i.e. the save did not succeed. No rolls back every edit, selects the first
        /// row and lets the caller continue. Cancel puts focus back in the grid and blocks. Any
        /// other result lets the caller continue.
        /// </summary>
        private bool SaveConfirmation()
        {

            try
            {
                this.objMessageBoxResult = CommonFunctions.ShowConfirmMessage();
                if (this.objMessageBoxResult == MessageBoxResult.Yes)
                {
                    this.BtnEdit_Click(null, null);
                    if (this.boolSave)
                    {
                        return true;
                    }
                }
                else if (this.objMessageBoxResult == MessageBoxResult.No)
                {
                    // RejectChanges restores every row to its last loaded state and drops rows
                    // added since then.
                    this.objDataTableTechLogs.RejectChanges();
                    this.datagridTechHelp.SelectedIndex = 0;
                    this.boolSave = false;
                    return false;
                }
                else if (this.objMessageBoxResult == MessageBoxResult.Cancel)
                {
                    this.objCommonFunctions.DataGridControlRetriveFocus(this.datagridTechHelp, null);
                    return true;
                }
                return false;
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
                return true;
            }
        }
        #endregion

        #region Datatable RowChanged
        /// <summary>
        /// Fires for every change to a row of the bound table, including rows added by New or Find.
        /// </summary>
        private void Datatable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                this.SetDMLIndicator(e.Row);
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }
        #endregion

        #region SetDMLIndicator
        /// <summary>
        /// Marks a row for saving. The handler is detached while the row is written to, because
        /// writing DML_Flag or DML_Indicator raises RowChanged again and would call this method
        /// recursively. An added row sets the pending flag and DML_Flag true. A modified row not
        /// yet marked "U" gets "U", fresh audit fields and the pending flag, but only while
        /// GsControlUpdated.boolUpdate is on; either way its DML_Flag becomes false. Rows already
        /// marked "U" are left as they are.
        /// </summary>
        private void SetDMLIndicator(DataRow objDataRowCurrent)
        {
            try
            {
                objDataRowCurrent.Table.RowChanged -= this.Datatable_RowChanged;
                if (objDataRowCurrent.RowState == DataRowState.Added)
                {
                    boolSave = true;
                    objDataRowCurrent["DML_Flag"] = true;
                }
                else if (objDataRowCurrent.RowState == DataRowState.Modified && (objDataRowCurrent["DML_Indicator"].ToString() != "U"))
                {
                    if (GsControlUpdated.boolUpdate)
                    {
                        this.boolSave = true;
                        objDataRowCurrent["DML_Indicator"] = "U";
                        this.objCommonFunctions.FillAuditrialInfo(false, objDataRowCurrent);
                    }
                    objDataRowCurrent["DML_Flag"] = false;
                }
                objDataRowCurrent.Table.RowChanged += this.Datatable_RowChanged;
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }
        #endregion

        #region PageSettings
        /// <summary>
        /// Shows "current/total" in the page box and enables the paging buttons to match. Example
        /// with page size 10 and 25 records: total pages 25/10 + 1 = 3; a window starting at 11 is
        /// page 11/10 + 1 = 2, giving "2/3" with all four buttons enabled. At a start of 21 the
        /// page is 3 of 3, so Next and Last are disabled.
        /// </summary>
        private void PageSettings()
        {
            try
            {
                int tempTotalPages;
                int intTotalPages;
                // A total of at most one page, zero included, still counts as one page.
                if (this.intTotalRecord <= this.intMaxRow)
                {
                    intTotalPages = 1;
                }
                else
                {
                    intTotalPages = (this.intTotalRecord / this.intMaxRow) + ((this.intTotalRecord % this.intMaxRow == 0) ? 0 : 1);
                }
                // The current page is derived from the window start rounded up, so a start of
                // 1..10 with page size 10 is page 1.
                if (this.intRecordFrom <= this.intMaxRow)
                {
                    tempTotalPages = 1;
                }
                else
                {
                    tempTotalPages = (this.intRecordFrom / this.intMaxRow) + ((this.intRecordFrom % this.intMaxRow == 0) ? 0 : 1);
                }

                this.txtPageNo.Text = tempTotalPages.ToString() + "/" + intTotalPages.ToString();
                this.btnFirst.IsEnabled = false;
                this.btnPrevious.IsEnabled = false;
                if (intTotalPages == 1)
                {
                    this.btnNext.IsEnabled = false;
                    this.btnLast.IsEnabled = false;
                    this.btnFirst.IsEnabled = false;
                    this.btnPrevious.IsEnabled = false;
                }
                else
                {
                    if (tempTotalPages == intTotalPages)
                    {
                        this.btnNext.IsEnabled = false;
                        this.btnLast.IsEnabled = false;
                    }
                    else
                    {
                        this.btnNext.IsEnabled = true;
                        this.btnLast.IsEnabled = true;
                    }
                    if (tempTotalPages == 1)
                    {
                        this.btnFirst.IsEnabled = false;
                        this.btnPrevious.IsEnabled = false;
                    }
                    else
                    {
                        this.btnFirst.IsEnabled = true;
                        this.btnPrevious.IsEnabled = true;
                    }
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }
        #endregion

        // Other Events
        #region Command Binding CanExecute
        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                // LOV commands are available only while the LOV image is shown, i.e. while the
                // service or component box has focus or its list is open.
                if (this.imgLOV.Visibility == Visibility.Visible)
                {
                    e.CanExecute = true;
                }
                else
                {
                    e.CanExecute = false;
                }
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }
        #endregion
    }
}
