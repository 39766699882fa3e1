using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Configuration;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;
using Evtaren.UserControls;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for Currencies.xaml
    /// </summary>
    public partial class Currencies : Window
    {
        Evtaren.G8Proxy.Server.Currency objCurrency;
        CommonFunctions objCommonFunctions;
        private GSValidationManager.ValidationManager objValidationManager;
        private DataTable objDataTableCurrency;
        private DataRow objDataRow;
        private string[] stringResult;
        private bool boolSave = false;
        private bool boolSearch = false;
        private int intTotalRecord = 0;
        private string stringExpression = "";
        /// <summary>
        /// The default server sort is id ascending. The order keeps its leading space because it is
        /// appended straight after the column name.
        /// </summary>
        private string stringShortingColumn = "id";
        private string stringShortingOrder = " ASC";
        private string stringStatus = "";
        private int intRecordFrom = 1;
        /// <summary>
        /// Page size comes from the PageRowCount app setting. It must be a positive integer because
        /// all paging divides by it. From and To together mark the inclusive row range of the
        /// current page.
        /// </summary>
        private int intRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
        private int intMaxRow = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);

        /// <summary>
        /// Object of DataGrid control which is cuurently focussed.
        /// </summary>
        private DataGrid objDataGridCurrent;
        private FrameworkElement objFrameworkElementCurrent;
        private CheckBox objCheckBoxUserHeader;
        private MessageBoxResult objMessageBoxResult;

        /// <summary>
        /// This method performs initialization function.
        /// </summary>
        public Currencies()
        {
            objCommonFunctions = new CommonFunctions(this);
            try
            {
                InitializeComponent();
                objCommonFunctions.WindowHeight(this);

                objDataGridCurrent = datagridCurrency;
                // Grid columns are built from the window's Tag, with "id" as the key column.
                objCommonFunctions.AddDataGridColumn(this.Tag.ToString(), new DataGrid[] { datagridCurrency }, "id", this);
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
        }

        /// <summary>
        /// This method calls when user selects  window.
        /// User control's height is adjusted as par window size
        /// </summary>
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void WindowSecurity_Loaded(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                Topmost = false;
                LoadCurrency();
                objCommonFunctions.ShowTaskbar(this);
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method calls when user close the  window.
        /// This method set taskbar and menu for the background window and 
        /// Also save the details if it is required
        /// </summary>
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void WindowSecurity_Closing(object sender, CancelEventArgs e)
        {
            bool boolValidateValue = false;
            try
            {
                // In search mode the grid holds only the criteria row, so no validation or save
                // prompt applies to it.
                if (!boolSearch)
                {
                    // A failed duplicate check on the active text box cancels the close so the
                    // value can be corrected.
                    if (objFrameworkElementCurrent is GsTextBox)
                        boolValidateValue = ValidateValues(objFrameworkElementCurrent as GsTextBox);
                    if (!boolValidateValue)
                    {
                        // Moving focus to the Save button ends the current cell edit and runs the
                        // lost-focus validation. Focus() returns false while validation holds
                        // focus in the cell, and then closing with unsaved edits is cancelled.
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
                objCommonFunctions.ParentShowInTaskbar(this, e);
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
        }

        /// <summary>
        /// This method calls when  window is closed.
        /// </summary>
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void WindowSecurity_Closed(object sender, EventArgs e)
        {
          
        }

        /// <summary>
        /// This method calls when user clicks a key: Keyboard event
        /// </summary>
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            ShortCutKeys objShortcutKeys;
            try
            {
                this.Cursor = Cursors.Wait;
                // Opens the shortcut list with this window's command bindings, unless one is
                // already open.
                if (e.Key == App.objShortcutKey && !CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                {
                    objShortcutKeys = new ShortCutKeys();
                    objShortcutKeys._objCommandBindingCol = this.CommandBindings;
                    objShortcutKeys.Owner = this;
                    objShortcutKeys.Topmost = true;
                    objShortcutKeys.ShowDialog();
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
            }
            finally
            {
                objShortcutKeys = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method calls when window state is changed.
        /// </summary>
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            try
            {
                // The window is kept maximized and is never left in the normal state.
                if (this.WindowState == WindowState.Normal)
                    this.WindowState = WindowState.Maximized;
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
        }

        /// <summary>
        /// This method will create new row in the datatable.
        /// It fires when user selects New button.
        /// </summary>
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // New is ignored in search mode, and when the current field will not let focus
                // move to the button.
                if (!boolSearch && btnNew.Focus())
                    objCommonFunctions.InsertNew(objDataTableCurrency, datagridCurrency);
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method will save the record into database.
        /// It fires when user selects Save button.
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            bool boolReturn = true;
            bool boolEmptyVerification = false;
            try
            {
                if (!boolSearch && btnSave.Focus())
                {
                    if (boolSave)
                    {
                        // Rate is required when saving. BtnFind_Click relaxes the same column so
                        // the criteria row may leave it empty.
                        objDataTableCurrency.Columns["rate"].AllowDBNull = false;
                        boolEmptyVerification = objCommonFunctions.EmptyVerification(datagridCurrency);
                    }
                    if (boolSave && !boolEmptyVerification)
                    {
                        boolReturn = objCurrency.Save(objDataTableCurrency, out stringStatus, out stringResult);
                        // A status other than "SUCCESS" means the call itself failed and
                        // stringResult carries the messages. On success, boolReturn still decides
                        // whether the save went through.
                        if (stringStatus == "SUCCESS")
                        {
                            if (boolReturn)
                            {
                                objCommonFunctions.ShowWindowMessage(MessageWindowTypes.SaveTransaction);
                                // After a save the filter is cleared, so the reload shows the
                                // unfiltered records on the current page range.
                                stringExpression = "";
                                LoadCurrency();
                                boolSave = false;
                            }
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringResult);
                        }
                    }
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method will delete the record from datatable/database.
        /// It fires when user selects Delete button.
        /// </summary>
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (!boolSearch)
                    DeleteCurrency();
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method will enable search features and disable insert,save and delete features.
        /// It fires when user selects Search button.
        /// </summary>
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            DataRow objDataRow;
            try
            {
                if (!boolSearch)
                {
                    // Before the grid is turned into a search form, pending edits must be saved or
                    // discarded, because the table is about to be cleared.
                    if (btnSearch.Focus() && boolSave)
                        e.Handled = SaveConfirmation();
                    else if (boolSave)
                        e.Handled = true;
                    if (!e.Handled)
                    {
                        objDataTableCurrency.Clear();

                        // The criteria row leaves rate empty, so nulls must be allowed while
                        // searching.
                        objDataTableCurrency.Columns["rate"].AllowDBNull = true;

                        // Search mode uses a single blank row as the form for entering criteria.
                        // Audit info and an empty delmark are filled in so required fields do not
                        // block it.
                        objDataRow = objDataTableCurrency.NewRow();
                        objCommonFunctions.FillAuditrialInfo(true, objDataRow);
                        objDataRow["delmark"] = "";
                        objDataRow["rate"] = DBNull.Value;
                        objDataTableCurrency.Rows.Add(objDataRow);

                        // Selects the criteria row and focuses it so the user can start typing.
                        objDataGridCurrent.SelectedIndex = 0;
                        boolSearch = true;
                        objDataGridCurrent.UpdateLayout();
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                    }
                }
                else
                {
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        stringExpression = "";
                        objDataRow = (objDataGridCurrent.SelectedItem as DataRowView).Row;
                        foreach (DataGridColumn objDataGridColumn in objDataGridCurrent.Columns)
                        {
                            // Only columns with a value become criteria, and they are joined with
                            // OR. For example, id "US" and description "Dol" give "id Like 'US%'
                            // OR description Like 'Dol%'".
                            if (objDataRow[objDataGridColumn.SortMemberPath].ToString().Trim().Length > 0)
                            {
                                if (objDataGridColumn.SortMemberPath != "rate")
                                {
                                    // A value without a wildcard becomes a prefix match by adding
                                    // "%". A value that already contains "%" is used as typed.
                                    if (!objDataRow[objDataGridColumn.SortMemberPath].ToString().Trim().Contains("%"))
                                        objDataRow[objDataGridColumn.SortMemberPath] += "%";
                                    // Single quotes are doubled so a value like O'Neil stays
                                    // inside the string literal.
                                    stringExpression += objDataGridColumn.SortMemberPath + " Like '" + objDataRow[objDataGridColumn.SortMemberPath].ToString().Replace("'", "''") + "' OR ";
                                }
                                else
                                    stringExpression += objDataGridColumn.SortMemberPath + " = '" + objDataRow[objDataGridColumn.SortMemberPath].ToString().Replace("'", "''") + "' OR ";
                            }
                        }
                        if (stringExpression.Length > 0)
                            stringExpression = stringExpression.Remove(stringExpression.Length - 3);
                        // A new filter always starts again at page one.
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        LoadCurrency();
                        // Leaving search mode also clears boolSave, because the criteria row was
                        // never a real edit.
                        boolSave = boolSearch = false;
                    }
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method fetch next set of records as per page size and display in the datagrid.
        /// It fires when user selects Next button.
        /// </summary>
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if(btnNext.Focus() && boolSave)
                    e.Handled = SaveConfirmation();
                // Next is allowed while intRecordTo is less than intTotalRecord + intMaxRow. With
                // 45 records and a page size of 20, pages end at 20, 40 and 60, and the next step
                // after 60 is refused because 45 + 20 = 65 is not greater than 80.
                if (!e.Handled && ((intTotalRecord + intMaxRow) > intRecordTo))
                {
                    intRecordFrom += intMaxRow;
                    intRecordTo += intMaxRow;
                    LoadCurrency();
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method fetch previous set of records as per page size and display in the datagrid.
        /// It fires when user selects Previous button.
        /// </summary>
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if(btnPrevious.Focus() && boolSave)
                    e.Handled = SaveConfirmation();
                // The page window only moves back while it does not start at record 1, so
                // intRecordFrom never falls below 1.
                if (!e.Handled && (intRecordFrom > 1))
                {
                    intRecordFrom -= intMaxRow;
                    intRecordTo -= intMaxRow;
                    LoadCurrency();
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method fetch first set of records as per page size and display in the datagrid.
        /// It fires when user selects First button.
        /// </summary>
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void BtnFirst_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if(btnFirst.Focus() && boolSave)
                    e.Handled = SaveConfirmation();
                if (!e.Handled)
                {
                    intRecordFrom = 1;
                    intRecordTo = intMaxRow;
                    LoadCurrency();
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method fetch last set of records as per page size and display in the datagrid.
        /// It fires when user selects Last button.
        /// </summary>
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void BtnLast_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if(btnLast.Focus() && boolSave)
                    e.Handled = SaveConfirmation();
                if (!e.Handled)
                {
                    // The last page is worked out from the total. With 40 records and a page size
                    // of 20, 40 % 20 is 0, giving rows 21 to 40. With 45 records, 45 % 20 is 5,
                    // giving rows 41 to 60, and the server returns the 5 rows that exist.
                    if ((intTotalRecord % intMaxRow) == 0)
                    {
                        intRecordFrom = (((intTotalRecord / intMaxRow) * intMaxRow) - (intMaxRow - 1));
                        intRecordTo = ((intTotalRecord / intMaxRow) * intMaxRow);
                    }
                    else
                    {
                        intRecordFrom = (((intTotalRecord / intMaxRow) * intMaxRow) + 1);
                        intRecordTo = (((intTotalRecord / intMaxRow) + 1) * intMaxRow);
                    }
                    LoadCurrency();
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method will exit the window.
        /// It fires when user selects Close button.
        /// </summary>
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                Close();
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method will show audit information.
        /// It fires when user selects AuditTrail button.
        /// </summary>
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void BtnAuditTrial_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Audit details need a selected data row and are not shown while the shortcut
                // window is open.
                if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1") && objDataGridCurrent.SelectedItem is DataRowView)
                {
                    Audit objAudit = new Audit();
                    objAudit._objDataRowView = objDataGridCurrent.SelectedItem as DataRowView;
                    objAudit.Owner = this;
                    objAudit.Topmost = true;
                    objAudit.ShowDialog();
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method will Move to next record.
        /// It fires when user selects NextRecord button.
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void BtnNextRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Focus must leave the current cell first so its edit is committed and validated.
                // If validation keeps focus, record navigation is abandoned.
                if (!btnHome.Focus())
                    return;
                this.Cursor = Cursors.Wait;
                if (objDataGridCurrent.Items.Count > 0)
                {
                    if (objDataGridCurrent.SelectedIndex != -1 && objDataGridCurrent.SelectedIndex != (objDataGridCurrent.Items.Count - 1))
                    {
                        objDataGridCurrent.SelectedIndex = objDataGridCurrent.SelectedIndex + 1;
                        objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem);
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                    }
                    else if (objDataGridCurrent.SelectedIndex == (objDataGridCurrent.Items.Count - 1))
                        objCommonFunctions.ShowInformationMessage("You are in last record");
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method will move to the previous record.
        /// It fires when user selects PreviousRecord button.
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void BtnPreviousRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!btnHome.Focus())
                    return;
                this.Cursor = Cursors.Wait;
                if (objDataGridCurrent.Items.Count > 0)
                {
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
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method will move to first record.
        /// It fires when user selects FirstRecord button.
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void BtnFirstRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!btnHome.Focus())
                    return;
                this.Cursor = Cursors.Wait;
                if (objDataGridCurrent.Items.Count > 0)
                {
                    if (objDataGridCurrent.SelectedIndex != 0)
                    {
                        objDataGridCurrent.SelectedIndex = 0;
                        objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem);
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                    }
                    else if (objDataGridCurrent.SelectedIndex == 0)
                        objCommonFunctions.ShowInformationMessage("You are in first record.");
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method will move to last record.
        /// It fires when user selects LastRecord button.
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void BtnLastRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!btnHome.Focus())
                    return;
                this.Cursor = Cursors.Wait;
                if (objDataGridCurrent.Items.Count > 0)
                {
                    if (objDataGridCurrent.SelectedIndex != (objDataGridCurrent.Items.Count - 1))
                    {
                        objDataGridCurrent.SelectedIndex = objDataGridCurrent.Items.Count - 1;
                        objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem);

                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                    }
                    else if (objDataGridCurrent.SelectedIndex == (objDataGridCurrent.Items.Count - 1))
                        objCommonFunctions.ShowInformationMessage("You are in last record");
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method calls when user clicks on DataGrid: GotFocus event.
        /// System move to the DataGridCell when this event fires.
        /// </summary>
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (objDataGridCurrent == null)
                    objDataGridCurrent = sender as DataGrid;
                // Focusing a cell puts it straight into edit mode, so typing goes into the editor.
                if (e.OriginalSource is DataGridCell)
                    (sender as DataGrid).BeginEdit();
                if (objFrameworkElementCurrent is GsTextBox)
                    (objFrameworkElementCurrent as GsTextBox).SelectAll();
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method raises after ending of cell edit.
        /// /<param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            DataRow objDataRow = null;
            try
            {
                if ((sender as DataGrid).SelectedItem != null && (sender as DataGrid).SelectedItem is DataRowView)
                {
                    // The flag is read before EndEdit. EndEdit raises RowChanged, which reaches
                    // SetDMLIndicator, so the value seen there is the one from before this edit
                    // ended.
                    bool boolUpdateValue = GsControlUpdated.boolUpdate;
                    objDataRow = ((DataRowView)(sender as DataGrid).SelectedItem).Row;
                    objDataRow.EndEdit();                    
                    // Unchanged rows are skipped, so a cell that is only entered and left does not
                    // mark the record for saving.
                    if (objDataRow.RowState != DataRowState.Unchanged)
                        if (boolUpdateValue)
                        {
                            GsControlUpdated.boolUpdate = true;
                            SetDMLIndicator(objDataRow);

                            objDataGridCurrent.UpdateLayout();
                        }
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                objDataRow = null;
            }
        }

        /// <summary>
        /// This method calls when user clicks on DataGrid column header: Sorting event.
        /// </summary>
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // A sort reloads from the server, so pending edits are confirmed first.
                if (!boolSearch && btnSave.Focus() && boolSave == true)
                    e.Handled = SaveConfirmation();
                if (!boolSearch && !e.Handled)
                {
                    datagridCurrency.Items.SortDescriptions.Clear();
                    // Marking the event handled stops the DataGrid from sorting the current page
                    // locally. Sorting is done on the server over the whole result instead.
                    e.Handled = true;
                    // Clicking the same column flips the direction and keeps the current page.
                    // Clicking a new column sorts it ascending from page one.
                    if (e.Column.SortMemberPath == stringShortingColumn)
                    {
                        if (stringShortingOrder == " ASC")
                            stringShortingOrder = " DESC";
                        else
                            stringShortingOrder = " ASC";
                        LoadCurrency();
                    }
                    else
                    {
                        stringShortingColumn = e.Column.SortMemberPath.ToString();
                        stringShortingOrder = " ASC";
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        LoadCurrency();
                    }
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method calls when mouse is clicked on datagrid:PreviewMouseLeftButtonDown event.
        /// Validation of the value is done when this event fires.
        /// </summary>
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GsTextBox objGsTextBox = null;
            try
            {
                // Clicks inside the text box's own text area are ignored, so moving the caret does
                // not trigger validation.
                if (objFrameworkElementCurrent != null && e.OriginalSource.GetType().FullName != "System.Windows.Controls.TextBoxView")
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                        objGsTextBox = objFrameworkElementCurrent as GsTextBox;
                    objValidationManager = new GSValidationManager.ValidationManager();
                    // A field that fails validation keeps focus, and the click is swallowed so the
                    // selection does not move to another row.
                    if (!objValidationManager.Validator(objFrameworkElementCurrent))
                    {
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }
                    if (!e.Handled && objGsTextBox != null)
                        e.Handled = ValidateValues(objGsTextBox);
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                objGsTextBox = null;
            }
        }

        /// <summary>
        /// This method calls when keyboard key is pressed down.
        /// It is used to navigate/selectindex from datagrid.
        /// </summary>
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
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
                else if (e.Key == Key.Down && (sender as DataGrid).SelectedIndex <= (sender as DataGrid).Items.Count)
                {
                    ValidatePreviewKeyDown(e);
                    if (!e.Handled)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex + 1;
                        objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                    }
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
        }

        /// <summary>
        /// This method calls when keyboard key is released.
        /// It is used to navigate/select index from datagrid.
        /// </summary>
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                        (objFrameworkElementCurrent as GsTextBox).SelectAll();
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
            }
        }

        /// <summary>
        /// This method calls when user clicks on TextBox: GotFocus event.
        /// /<param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // For text boxes not tied to the server, the current text is stored in
                // CommonFunctions.stringID as the box gains focus.
                if (sender is GsTextBox && !(sender as GsTextBox).GsDBConnection)
                {
                    CommonFunctions.stringID = (sender as GsTextBox).Text.Trim();
                    (sender as GsTextBox).SelectAll();
                }
                // The element that last had focus is remembered. Validation and refocusing after
                // navigation both work on it.
                objFrameworkElementCurrent = (FrameworkElement)sender;
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method calls when focus of TextBox is lost at window level: PreviewLostKeyboardFocus
        /// Validation of the value is done when this event fires.
        /// /<param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        /// </summary>
        private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                objValidationManager = new GSValidationManager.ValidationManager();
                // If the field's own validation fails, focus stays in the box and its text is
                // selected for correction.
                if (!objValidationManager.Validator((GsTextBox)e.OldFocus))
                {
                    ((GsTextBox)e.OldFocus).SelectAll();
                    e.Handled = true;
                }
                if (!e.Handled)
                    if (!(e.NewFocus is Button && e.NewFocus as Button == btnDelete && objDataGridCurrent.SelectedItem is DataRowView && (objDataGridCurrent.SelectedItem as DataRowView).Row.RowState == DataRowState.Added))
                        e.Handled = ValidateValues(sender as GsTextBox);
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method calls when keyboard key is pressed down: KeyDown event
        /// It used to fetch records from the pg page specified.
        /// /<param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void TxtPageNo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (e.Key == Key.Return)
                {
                    int intPageNo = 0;
                    if (Int32.TryParse(txtPageNo.Text.Trim(), out intPageNo))
                    {
                        // Valid page numbers run from 1 to intTotalRecord / intMaxRow + 1. With 45
                        // records and a page size of 20, that is 1 to 3.
                        if (intPageNo >= 1 && intPageNo <= ((intTotalRecord / intMaxRow) + 1))
                        {
                            // Page n covers rows (n - 1) * size + 1 through (n - 1) * size + size.
                            // Page 3 with a size of 20 gives rows 41 to 60.
                            intRecordFrom = ((intPageNo - 1) * intMaxRow) + 1;
                            intRecordTo = intRecordFrom + (intMaxRow - 1);
                            LoadCurrency();
                        }
                        else
                            MessageBox.Show("Invalid Window number");
                    }
                    else
                        MessageBox.Show("Invalid Integer format");
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method calls when user clicks on check box: click event
        /// It used to update the values for appliaction operation table.
        /// /<param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void CheckBoxHeader_Click(object sender, RoutedEventArgs e)
        {
            DataGridColumnHeader objDataGridColumn;
            CheckBox objCheckBoxCurrent;
            DataTable objDataTable;
            try
            {
                this.Cursor = Cursors.Wait;
                if(objDataGridCurrent != null)
                    DataGrid_CellEditEnding(objDataGridCurrent, null);
                objCheckBoxCurrent = sender as CheckBox;
                objDataGridColumn = objCommonFunctions.FindVisualParent<DataGridColumnHeader>(sender as UIElement);
                if (objDataGridColumn != null)
                {
                    string stringColumnName = objDataGridColumn.Column.SortMemberPath;
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        objDataTable = (objDataGridCurrent.SelectedItem as DataRowView).Row.Table;
                        // Every row on the current page is set to "Y" or "N" for the header's
                        // column. The update flag makes each change count as a user edit.
                        foreach (DataRow objDataRow in objDataTable.Rows)
                        {
                            GsControlUpdated.boolUpdate = true;
                            if (objCheckBoxCurrent.IsChecked == true)
                                objDataRow[stringColumnName] = "Y";
                            else
                                objDataRow[stringColumnName] = "N";
                        }
                    }
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                objDataGridColumn = null;
                objCheckBoxCurrent = null;
                objDataTable = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method calls when a check box checking is loaded: load event
        /// It used to update the values for appliaction operation table.
        /// /<param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void HeaderCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (objCheckBoxUserHeader == null)
                {
                    objCheckBoxUserHeader = sender as CheckBox;
                    // The header box starts checked only when every loaded row is marked. An empty
                    // or missing table leaves it unchecked.
                    if (objDataTableCurrency != null && objDataTableCurrency.Rows.Count > 0 && objDataTableCurrency.Rows.Count == objDataTableCurrency.Select("delmark = 'Y'").Length)
                        objCheckBoxUserHeader.IsChecked = true;
                    else
                        objCheckBoxUserHeader.IsChecked = false;
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
        }

        /// <summary>
        /// This method calls when user clicks on chek box: click event.
        /// /<param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Focus moves away and back so the checkbox value is committed to the row before
                // the marked rows are counted.
                btnSave.Focus();
                (sender as CheckBox).Focus();
                int intSelectedRecords = (datagridCurrency.SelectedItem as DataRowView).Row.Table.Select("delmark = 'Y'").Length;
                // The header is checked only once every row is marked. Unchecking any row always
                // unchecks the header.
                if (((CheckBox)sender).IsChecked == true)
                {
                    if (objCheckBoxUserHeader != null)
                        if (intSelectedRecords == (datagridCurrency.SelectedItem as DataRowView).Row.Table.Rows.Count)
                            objCheckBoxUserHeader.IsChecked = true;
                }
                else
                {
                    if (objCheckBoxUserHeader != null)
                        objCheckBoxUserHeader.IsChecked = false;
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This method will load records from datatable to datagrid.
        /// </summary>
        private void LoadCurrency()
        {
            string stringId = "";
            try
            {
                objCurrency = new Evtaren.G8Proxy.Server.Currency(objCommonFunctions.StringInfo(this.Tag.ToString()));
                if (objDataTableCurrency != null)
                {
                    // Detach the row-change handler before the old table is dropped so it raises
                    // no more DML updates. Keep the selected id so LoadDatas can reselect the same
                    // record after reloading.
                    objDataTableCurrency.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                    if (datagridCurrency.SelectedItem is DataRowView)
                        stringId = (datagridCurrency.SelectedItem as DataRowView).Row["id"].ToString();
                    objDataTableCurrency = null;
                }
                // The server returns only the rows from intRecordFrom to intRecordTo, both
                // inclusive, filtered by stringExpression and ordered by column plus direction,
                // such as "id ASC". intTotalRecord comes back as the count of all matching rows,
                // and every page calculation in this class depends on it.
                objDataTableCurrency = objCurrency.Search(stringExpression, (stringShortingColumn + stringShortingOrder), intRecordFrom, intRecordTo, out intTotalRecord, out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    objCommonFunctions.LoadDatas(datagridCurrency, objDataTableCurrency, objCheckBoxUserHeader, "id", stringId);
                    objDataTableCurrency.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
                    objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                    PageSettings();
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                    (datagridCurrency.ItemsSource) = CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                // Loading refills the rows, so the update flag is cleared here. Otherwise the rows
                // just loaded would be treated as user edits the next time a row changes.
                GsControlUpdated.boolUpdate = false;
            }
        }

        /// <summary>
        /// This method will delete the rows from datatable and change the indicator to database.
        /// </summary>
        private void DeleteCurrency()
        {
            try
            {
                objDataRow = (datagridCurrency.SelectedItem as DataRowView).Row;
                // A row that has never been saved is simply removed. If no inserted or updated
                // rows remain, there is nothing left to save.
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableCurrency.Rows.Remove(objDataRow);
                    if (objDataTableCurrency.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                        boolSave = false;
                }
                else
                {
                    // Saved rows are not removed. They are marked with delmark "Y" and their
                    // indicator is set, so the server receives the deletion at save time.
                    objDataRow["delmark"] = "Y";
                    GsControlUpdated.boolUpdate = true;
                    SetDMLIndicator(objDataRow);
                    boolSave = true;
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
        }

        /// <summary>
        /// This method validates the current FrameWorkElement objects based on keypress.
        /// </summary>
        ///<param name="e">Parameter of the event</param>
        private void ValidatePreviewKeyDown(KeyEventArgs e)
        {
            GsTextBox objGsTextBox = null;
            try
            {
                if (objFrameworkElementCurrent != null)
                {
                    if (objFrameworkElementCurrent is GsTextBox)
                        objGsTextBox = objFrameworkElementCurrent as GsTextBox;
                    objValidationManager = new GSValidationManager.ValidationManager();
                    // The same checks as a mouse click. Arrow keys must not move the selection
                    // away from an invalid field.
                    if (!objValidationManager.Validator(objFrameworkElementCurrent))
                    {
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }
                    if (!e.Handled && objGsTextBox != null)
                        e.Handled = ValidateValues(objGsTextBox);
                }
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
            finally
            {
                objGsTextBox = null;
            }
        }

        /// <summary>
        /// This method validates the record against repision rule.
        /// /<param name="objGsTextBox">Object of the GsTextBox based on which Validation is performed.</param>
        /// </summary>
        private bool ValidateValues(GsTextBox objGsTextBox)
        {
            bool boolReturn = false;
            try
            {
                // The criteria row in search mode is never checked for duplicates.
                if (!boolSearch)
                    if (!(objGsTextBox.Text.Trim().Length == 0) && objGsTextBox.GsDBConnection && objDataGridCurrent.SelectedItem is DataRowView && boolReturn == false && objGsTextBox.Tag != null)
                    {
                        // Duplicates are checked only for the id column and only on rows not yet
                        // saved, indicator "I". Saved rows keep their id.
                        if (objGsTextBox.Tag.ToString() == "id" && (objDataGridCurrent.SelectedItem as DataRowView).Row["DML_Indicator"].ToString() == "I")
                        {
                            // A non-null description from the server means the id already exists
                            // there.
                            string stringCheckId = objCurrency.GetDescription(objGsTextBox.Text.Trim(), "", out stringStatus, out stringResult);
                            if (stringStatus == "SUCCESS")
                            {
                                // The id is rejected if it is already on the server or in another
                                // row of the current table, which covers two unsaved new rows with
                                // the same code.
                                if (objCommonFunctions.GetDescription((objDataGridCurrent.SelectedItem as DataRowView).Row, new string[] { "id" }, new string[] { objGsTextBox.Text.Trim() }) || stringCheckId != null)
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
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
                // An exception counts as a failed check, so callers keep focus in the field.
                return true;
            }
        }

        /// <summary>
        /// This method shows messages.
        /// </summary>
        private bool SaveConfirmation()
        {
            try
            {
                // The return value tells the caller whether to stop its action. True means stop:
                // the save failed or the user cancelled. False means go on: the save succeeded or
                // the changes were discarded.
                objMessageBoxResult = CommonFunctions.ShowConfirmMessage();
                if (objMessageBoxResult == MessageBoxResult.Yes)
                {
                    BtnEdit_Click(null, null);
                    // BtnEdit_Click clears boolSave only after a successful save. If it is still
                    // set here, the save failed and the caller must not continue.
                    if (boolSave)
                        return true;
                }
                else if (objMessageBoxResult == MessageBoxResult.No)
                {
                    // Choosing No throws away every unsaved change in the current table before the
                    // caller moves on.
                    objDataTableCurrency.RejectChanges();
                    datagridCurrency.SelectedIndex = 0;
                    boolSave = false;
                    return false;
                }
                else if (objMessageBoxResult == MessageBoxResult.Cancel)
                {
                    objCommonFunctions.DataGridControlRetriveFocus(datagridCurrency, null);
                    return true;
                }
                return false;
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
                // If the confirmation throws, the caller's action is stopped rather than risk
                // losing edits.
                return true;
            }
        }

        /// <summary>
        /// This method will work when a row of the table is changed.
        /// </summary>
        /// <param name="sender">Object which rises the event</param>
        /// <param name="e">Parameter of the event</param>
        private void Datatable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                SetDMLIndicator(e.Row);
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
        }

        /// <summary>
        /// This method will set the DML_Indicator for datarow.
        /// /<param name="objDataRowCurrent">DataRow object</param>
        /// </summary>
        private void SetDMLIndicator(DataRow objDataRowCurrent)
        {
            try
            {
                // Writing DML_Flag or DML_Indicator below raises RowChanged again. The handler is
                // detached first so this method does not call itself over and over.
                objDataRowCurrent.Table.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                if (objDataRowCurrent.RowState == DataRowState.Added)
                {
                    boolSave = true;
                    // Added rows keep the indicator they were created with; only the flag is set.
                    // Modified rows are marked "U" once, and the check on "U" keeps the audit info
                    // from being filled again on later edits.
                    objDataRowCurrent["DML_Flag"] = true;
                }
                else if (objDataRowCurrent.RowState == DataRowState.Modified && objDataRowCurrent["DML_Indicator"].ToString() != "U")
                {
                    // A modification only counts as a user edit when GsControlUpdated.boolUpdate
                    // is set. Changes made by the program leave the row without a "U" indicator
                    // and do not switch on boolSave.
                    if (GsControlUpdated.boolUpdate)
                    {
                        boolSave = true;
                        objDataRowCurrent["DML_Indicator"] = "U";
                        objCommonFunctions.FillAuditrialInfo(false, objDataRowCurrent);
                    }
                    objDataRowCurrent["DML_Flag"] = false;
                }
                // Reattach the handler only after every write is done. The handler then stays
                // attached exactly once.
                objDataRowCurrent.Table.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
            }
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
        }

        /// <summary>
        /// This method pages related operation.
        /// It shows page no. and also check weather the next and previous button 
        /// should be enabled or not based on current page no and the total no. of records.
        /// </summary>
        private void PageSettings()
        {
            try
            {
                int intTotalPage;
                // The total is rounded up to whole pages, with at least one page. 45 records at a
                // size of 20 give 2 + 1 = 3 pages, and 40 records give 2.
                if (intTotalRecord <= intMaxRow)
                    intTotalPage = 1;
                else
                    intTotalPage = (intTotalRecord / intMaxRow) + ((intTotalRecord % intMaxRow) == 0 ? 0 : 1);

                int intCurrentPage;
                // The page number is worked out from the first row. Row 41 with a size of 20 gives
                // 41 / 20 = 2, plus 1 for the remainder, which is page 3. Row 21 gives page 2.
                if (intRecordFrom <= intMaxRow)
                    intCurrentPage = 1;
                else
                    intCurrentPage = (intRecordFrom / intMaxRow) + ((intRecordFrom % intMaxRow) == 0 ? 0 : 1);
                // Shown as "current/total", for example "3/3". The Enter handler parses this same
                // text box.
                txtPageNo.Text = intCurrentPage.ToString() + "/" + intTotalPage.ToString();

                // First and Previous start disabled, and each branch below sets all four buttons,
                // so none keeps its state from the previous page.
                btnFirst.IsEnabled = false;
                btnPrevious.IsEnabled = false;
                if (intTotalPage == 1)
                {
                    btnNext.IsEnabled = false;
                    btnLast.IsEnabled = false;
                    btnFirst.IsEnabled = false;
                    btnPrevious.IsEnabled = false;
                }
                else
                {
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
            catch (Exception excep)
            {
                objCommonFunctions.ShowException(excep);
                excep = null;
            }
        }
    }
}
