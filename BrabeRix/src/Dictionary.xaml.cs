/*
 * Code-behind for a WPF window that lists, edits, soft-deletes, searches and pages the dictionary
 * entries of one language through a Dictionaries server proxy. The language in txtLanguageID
 * drives LoadDictionaryList. It fetches one page of rows into objDataTableDictionary using the
 * shared filter (stringExpression), the sort column and order, and the intRecordFrom to
 * intRecordTo range. PageSettings then refreshes the page label and the paging buttons. Grid edits
 * reach the table, and its RowChanged event together with the GsControlUpdated.boolUpdate flag
 * feeds SetDMLIndicator, which marks rows as changed and sets boolSave. Many handlers first move
 * focus to a button so the current text box runs its lost-focus validation, then call
 * SaveConfirmation while boolSave is set. boolSearch turns the Find button into a two-step query
 * and makes New, Save and Delete do nothing in between.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Evtaren.ExceptionManager;
using Evtaren.UserControls;
using System.Configuration;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for Dictionary.xaml
    /// </summary>
    public partial class Dictionary
    {
        #region Variables

        /// <summary>
        /// Dictionaries proxy that LoadDictionaryList creates anew on each load with a non-empty
        /// language; BtnEdit_Click saves through whichever instance the last such load created.
        /// </summary>
        private Evtaren.G8Proxy.Server.Dictionaries objDictionaries;
        private CommonFunctions objCommonFunctions;
        /// <summary>
        /// A new validation manager is created before each validation call, so this field only
        /// holds the most recent one.
        /// </summary>
        private GSValidationManager.ValidationManager objValidationManager;
        /// <summary>
        /// Rows of the page currently shown. Each load replaces the table, and Datatable_RowChanged
        /// is attached only to the current instance.
        /// </summary>
        private DataTable objDataTableDictionary;
        private DataRow objDataRow;

        /// <summary>
        /// stringExpression is the filter sent to the server search, with "" meaning no filter; the
        /// second Find click builds it, and a save or a language change clears it. stringLagTemp is
        /// the language ID captured when txtLanguageID gains focus; it is compared later to detect
        /// a language change and restored when a change is cancelled.
        /// </summary>
        private string stringExpression = "", stringLagTemp;
        /// <summary>
        /// The sort is sent as column plus order, and the order carries its own leading space. For
        /// example, "Word" + " ASC" gives "Word ASC". The first load sorts by Word ascending.
        /// </summary>
        private string stringShortingColumn = "Word", stringShortingOrder = " ASC";
        /// <summary>
        /// Status and result of the last proxy call. Only "SUCCESS" counts as success; otherwise
        /// stringResult goes to ShowErrorMessage.
        /// </summary>
        private string stringStatus = "";
        private string[] stringResult;

        /// <summary>
        /// boolSave is true while the page holds unsaved changes. SetDMLIndicator and
        /// DeleteDictionary set it; a successful save, a discard in SaveConfirmation or a finished
        /// search clears it. boolSearch is true between the two Find clicks, while the grid holds
        /// only the search row.
        /// </summary>
        private bool boolSave = false, boolSearch = false;
        /// <summary>
        /// Paging uses a 1-based, inclusive range from intRecordFrom to intRecordTo, and intMaxRow
        /// is the page size read from the PageRowCount app setting. With PageRowCount 20, the first
        /// page is records 1 to 20 and the second is 21 to 40. intTotalRecord receives the total
        /// match count from each search.
        /// </summary>
        private int intRecordFrom = 1, intRecordTo = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]), intTotalRecord, intMaxRow = Convert.ToInt32(ConfigurationManager.AppSettings["PageRowCount"]);
        /// <summary>
        /// Grid used by record navigation, Find, the audit view and focus restoring.
        /// </summary>
        private DataGrid objDataGridCurrent;
        /// <summary>
        /// Control that last got focus through TextBox_GotFocus. The validation steps and focus
        /// restoring work on it.
        /// </summary>
        private FrameworkElement objFrameworkElementCurrent;
        /// <summary>
        /// Header CheckBox captured on its first Loaded event. It is passed to LoadDatas and kept
        /// in step by row CheckBox clicks.
        /// </summary>
        private CheckBox objCheckBoxUserHeader;
        private MessageBoxResult objMessageBoxResult;

        #endregion Variables

        #region Constructor

        /// <summary>
        /// This is a constructor. It initializes the window and adds the columns to the datagrid.
        /// </summary>
        public Dictionary()
        {
            // Created before the try block so the catch block can use it to show an exception from
            // InitializeComponent or the steps after it.
            objCommonFunctions = new CommonFunctions(this);
            try
            {
                InitializeComponent();

                objCommonFunctions.WindowHeight(this);

                // Assigned here because DataGrid_GotFocus only fills this field when it is null,
                // while the navigation handlers use it directly.
                objDataGridCurrent = datagridDictionary;
                // Columns are built from the window Tag text, with "Word" passed along. A window
                // without a Tag throws at ToString, and the exception is shown by the catch block.
                objCommonFunctions.AddDataGridColumn(this.Tag.ToString(), new[] { datagridDictionary }, "Word", this);
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
        }

        #endregion Constructor

        #region Event Handlers

        #region WindowSecurity Event

        /// <summary>
        /// This function loads the first active language and its dictionary list and shows the window on the taskbar.
        /// </summary>
        private void WindowSecurity_Loaded(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                Topmost = false;
                int intLanguageTotal;
                Evtaren.G8Proxy.Server.Language objLanguage = new Evtaren.G8Proxy.Server.Language(objCommonFunctions.ServiceSettings(this.Tag.ToString()));
                // Asks for languages not marked deleted (delmark 'N') in record range 1 to 2. Only
                // the first row returned becomes the default language.
                DataTable objDataTable = objLanguage.Search("delmark = 'N'", "", 1, 2, out intLanguageTotal, out stringStatus, out stringResult);
                if (stringStatus == "SUCCESS")
                {
                    // When no language comes back, txtLanguageID stays empty, and
                    // LoadDictionaryList below clears the grid instead of searching.
                    if (objDataTable != null && objDataTable.Rows.Count > 0)
                    {
                        txtLanguageID.Text = objDataTable.Rows[0]["id"].ToString();
                        txtLanguageID.GsDescription = objDataTable.Rows[0]["languageName"].ToString();
                    }
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringResult);
                }
                // Runs even when the language search failed. With an empty language it only
                // empties the grid.
                LoadDictionaryList();
                txtLanguageID.Focus();

                objCommonFunctions.ShowTaskbar(this);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This function validates the current value and asks to save pending changes before the window closes.
        /// </summary>
        private void WindowSecurity_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool objBoolValidation = false;
            try
            {
                // In query mode, nothing is validated or prompted and e.Cancel is left untouched,
                // so the window closes.
                if (!boolSearch)
                {
                    //Validation required if Querry button is not clicked either.
                    if (objFrameworkElementCurrent as GsTextBox != null)
                    {
                        // ValidateValues returns true for an invalid value, and that true cancels
                        // the close at the else branch below.
                        objBoolValidation = ValidateValues(objFrameworkElementCurrent as GsTextBox);
                    }
                    if (!objBoolValidation)
                    {
                        // Moving focus to btnSave makes the current text box validate on losing
                        // focus; if the box keeps focus, Focus returns false. With unsaved changes
                        // and a successful move, SaveConfirmation decides, and true keeps the
                        // window open. With no changes the window closes; with changes but a
                        // refused focus move, closing is cancelled.
                        if (btnSave.Focus() && boolSave)
                        {
                            e.Cancel = SaveConfirmation();
                        }
                        else if (!boolSave)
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
                // Called on every path, including a cancelled close, and it receives the event
                // args.
                objCommonFunctions.ParentShowInTaskbar(this, e);
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
        }

        /// <summary>
        /// This function handles the closed event of the window.
        /// </summary>
        private void WindowSecurity_Closed(object sender, EventArgs e)
        {
        }
        #endregion WindowSecurity Event

        #region Window Event

        /// <summary>
        /// This function opens the shortcut keys window when the shortcut key is released.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            ShortCutKeys objShortCutKeys = null;
            this.Cursor = Cursors.Wait;
            try
            {
                // Opens only when the released key equals App.objShortcutKey and ShowSingleWindow
                // reports false for "ShortCutKeys1".
                if (e.Key == App.objShortcutKey && (!CommonFunctions.ShowSingleWindow("ShortCutKeys1")))
                {
                    {
                        objShortCutKeys = new ShortCutKeys();
                        // Hands this window's command bindings to the dialog.
                        objShortCutKeys._objCommandBindingCol = CommandBindings;
                        objShortCutKeys.Owner = this;
                        objShortCutKeys.Topmost = true;
                        objShortCutKeys.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                objShortCutKeys = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This function keeps the window maximized when it is restored.
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            try
            {
                if (WindowState == WindowState.Minimized)
                {
                    if (Owner != null)
                    {
                    }
                }
                else if (WindowState == WindowState.Normal)
                {
                    // A restore to normal size is turned straight back into maximized; the
                    // minimized branch does nothing.
                    WindowState = WindowState.Maximized;
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
        }

        #endregion Window Event

        #region Button Event

        /// <summary>
        /// This function is for inserting a new row into the grid.
        /// </summary>
        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Ignored while in query mode.
                if (!boolSearch)
                {
                    // Focus moves to btnNew first so the current text box validates. A new row is
                    // inserted only when the focus move succeeds.
                    if (btnNew.Focus())
                    {
                        objCommonFunctions.InsertNew(objDataTableDictionary, datagridDictionary);
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This function is for editing and saving value into database
        /// </summary>
        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            // timeout starts true and is replaced by the return value of Save. The window confirms
            // and reloads only when that value is true and the status is SUCCESS. If Save returns
            // false, nothing is shown and boolSave stays set.
            Boolean timeout = true;
            Boolean haveEmptyRecord = false;

            try
            {
                if (!boolSearch)
                {
                    // Requires a successful focus move and pending changes. The same checks apply
                    // when SaveConfirmation calls this method with null arguments.
                    if (btnSave.Focus() && boolSave)
                    {
                        Evtaren.G8Proxy.Server.Language objLangReference = new Evtaren.G8Proxy.Server.Language(objCommonFunctions.StringInfo(this.Tag.ToString()));
                        // Re-checks the language ID before saving. A null description is treated
                        // as an unknown language and leads to the else branch.
                        string stringLanguageDescription = objLangReference.GetDescription(txtLanguageID.Text.Trim(), "N", out stringStatus, out stringResult);

                        if (stringStatus == "SUCCESS" && stringLanguageDescription!=null)
                        {
                            // From here on the table rejects a null NewWord. Setting this while
                            // some row already holds null in NewWord throws, and the catch block
                            // shows the error instead of saving.
                            objDataTableDictionary.Columns["NewWord"].AllowDBNull = false;
                            // A true result means an empty record was found. In that case nothing
                            // is saved and boolSave stays true, which makes SaveConfirmation
                            // cancel the pending action.
                            haveEmptyRecord = objCommonFunctions.EmptyVerification(datagridDictionary);
                            if (boolSave && !haveEmptyRecord)
                            {
                                // Only the rows returned by GetChanges are sent, together with the
                                // language ID. The status variables are overwritten by this call.
                                timeout = objDictionaries.Save(objDataTableDictionary.GetChanges(), txtLanguageID.Text.Trim(), out stringStatus, out stringResult);
                                if (stringStatus == "SUCCESS")
                                {
                                    if (timeout)
                                    {
                                        objCommonFunctions.ShowWindowMessage(MessageWindowTypes.SaveTransaction);
                                        // The filter is dropped and the same record range reloads,
                                        // so after a save the page shows the unfiltered list.
                                        // boolSave is cleared only after the reload.
                                        stringExpression = "";
                                        LoadDictionaryList();
                                        boolSave = false;
                                    }
                                }
                                else
                                {
                                    objCommonFunctions.ShowErrorMessage(stringResult);
                                }
                            }
                        }
                        else
                        {
                            // With an invalid language, the text is selected for correction. The
                            // click is marked handled only when there is an event, since
                            // SaveConfirmation passes null.
                            objCommonFunctions.ShowInformationMessage("Invalid " + txtLanguageID.GsFieldName);
                            txtLanguageID.SelectAll();
                            if (e != null)
                            {
                                e.Handled = true;
                            }
                        }
                      
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This function removes a new row or marks the selected row as deleted.
        /// </summary>
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (!boolSearch)
                {
                    DeleteDictionary();
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This function is for find field of window. The first click opens an empty row for the search values, the second click searches with them.
        /// </summary>
        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (!boolSearch)
                {
                    // Pending changes are offered for saving first. A true result cancels the
                    // switch into query mode.
                    if (btnSearch.Focus() && boolSave)
                    {
                        e.Handled = SaveConfirmation();
                    }
                    if (!e.Handled)
                    {
                        // Clearing the table empties the page; the single row added below is where
                        // the user types the search values.
                        objDataTableDictionary.Clear();
                        DataRow objDataRow = objDataTableDictionary.NewRow();
                        objDataRow["DML_Flag"] = true;
                        objCommonFunctions.FillAuditrialInfo(true, objDataRow);

                        objDataTableDictionary.Rows.Add(objDataRow);
                        // The search row is selected and the grid focused so typing goes straight
                        // into it.
                        objDataGridCurrent.SelectedIndex = 0;
                        // Set after the row is added. From now on New, Save and Delete do nothing,
                        // and the next Find click runs the query.
                        boolSearch = true;
                        objDataGridCurrent.UpdateLayout();
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, null);
                    }
                }
                else
                {
                    // The second click acts only when a data row is selected; otherwise the window
                    // stays in query mode.
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        stringExpression = "";
                        DataRow objDataRowTemp = ((DataRowView)objDataGridCurrent.SelectedItem).Row;
                        // Each grid column's SortMemberPath names the table column read from the
                        // search row. Blank values, including DBNull, are skipped.
                        foreach (DataGridColumn objDataGridColumn in objDataGridCurrent.Columns)
                        {
                            if (objDataRowTemp[objDataGridColumn.SortMemberPath].ToString().Trim().Length > 0)
                            {
                                if (!objDataRowTemp[objDataGridColumn.SortMemberPath].ToString().Trim().Contains("%"))
                                {
                                    // A value without "%" gets one appended and so becomes a
                                    // prefix match. The search row itself is changed, but the
                                    // reload below replaces it.
                                    objDataRowTemp[objDataGridColumn.SortMemberPath] = objDataRowTemp[objDataGridColumn.SortMemberPath] + "%";
                                }
                                // Conditions are joined with OR, so a row matching any filled
                                // column is returned, and single quotes are doubled inside the
                                // literal. For example, Word "ab" and NewWord "x%y" give "Word
                                // Like 'ab%' OR NewWord Like 'x%y' OR ".
                                stringExpression = stringExpression + objDataGridColumn.SortMemberPath + " Like " + "'" + objDataRowTemp[objDataGridColumn.SortMemberPath].ToString().Replace("'", "''") + "'" + " OR ";
                            }
                        }
                        if (stringExpression.Length > 0)
                        {
                            // Removing the last three characters drops "OR " and leaves a trailing
                            // space, for example "Word Like 'ab%' OR NewWord Like 'x%y' ". With no
                            // filled column the expression stays "" and the full list loads.
                            stringExpression = stringExpression.Remove(stringExpression.Length - 3);
                        }
                        // Search results always start on the first page.
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        LoadDictionaryList();
                        // Both flags are cleared after the load, so edits typed into the search
                        // row never count as unsaved data and query mode ends.
                        boolSave = boolSearch = false;
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This function opens the language list of values and reloads the list when the language changed.
        /// </summary>
        private void BtnLOV_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Acts only when the language box was the last focused control.
                if (objFrameworkElementCurrent == txtLanguageID)
                {
                    ListReferenceLOV(txtLanguageID);
                    // Reloads from the first page without a filter only when the text differs from
                    // the value captured at focus.
                    if (stringLagTemp != txtLanguageID.Text.Trim())
                    {
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        stringExpression = "";
                        LoadDictionaryList();
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
        }

        /// <summary>
        /// This function loads the next page of the list.
        /// </summary>
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // The save prompt appears only when focus moved to btnNext and changes are
                // pending. A true result marks the click handled and stops the paging.
                if (btnNext.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }

                if (!e.Handled)
                {
                    // Advances while intRecordTo is below intTotalRecord + intMaxRow. With page
                    // size 20 and 45 records on page 21-40, 65 > 40, so the range becomes 41-60.
                    // PageSettings disables btnNext on the last page.
                    if ((intTotalRecord + intMaxRow) > intRecordTo)
                    {
                        intRecordFrom = intRecordFrom + intMaxRow;
                        intRecordTo = intRecordTo + intMaxRow;
                        LoadDictionaryList();
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This function loads the previous page of the list.
        /// </summary>
        private void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (btnPrevious.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }

                if (!e.Handled)
                {
                    // Steps back one page unless the range already starts at record 1. For
                    // example, 41-60 becomes 21-40.
                    if (intRecordFrom > 1)
                    {
                        intRecordFrom = intRecordFrom - intMaxRow;
                        intRecordTo = intRecordTo - intMaxRow;
                        LoadDictionaryList();
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This function loads the first page of the list.
        /// </summary>
        private void BtnFirst_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (btnFirst.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // Resets the range to the first page. The filter and sort are kept.
                    intRecordFrom = 1;
                    intRecordTo = intMaxRow;
                    LoadDictionaryList();
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This function loads the last page of the list.
        /// </summary>
        private void BtnLast_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                if (btnLast.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // If the total divides evenly, the last page is full. For example, 40 records
                    // at size 20 give 21 to 40. Otherwise it is a partial page: 45 records at size
                    // 20 give 41 to 60, and the server returns only 41 to 45.
                    if (intTotalRecord % intMaxRow == 0)
                    {
                        intRecordFrom = ((intTotalRecord / intMaxRow) * intMaxRow) - (intMaxRow - 1);
                        intRecordTo = (intTotalRecord / intMaxRow) * intMaxRow;
                    }
                    else
                    {
                        intRecordFrom = ((intTotalRecord / intMaxRow) * intMaxRow) + 1;
                        intRecordTo = ((intTotalRecord / intMaxRow) + 1) * intMaxRow;
                    }

                    LoadDictionaryList();
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This function closes the window.
        /// </summary>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Close raises the Closing event, whose handler may cancel it.
                this.Close();
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
        }

        /// <summary>
        /// This function shows the audit details of the selected row.
        /// </summary>
        private void BtnAuditTrial_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Checks ShowSingleWindow with the same name the shortcut dialog uses. The audit
                // view opens only when that check reports false and a data row is selected.
                if (!CommonFunctions.ShowSingleWindow("ShortCutKeys1"))
                {
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        Audit objWindow = new Audit();
                        // The audit dialog receives the selected row view.
                        objWindow._objDataRowView = objDataGridCurrent.SelectedItem as DataRowView;
                        objWindow.Owner = this;
                        objWindow.Topmost = true;
                        objWindow.ShowDialog();
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This function is for next record button. It can move to next record from the selected record.
        /// </summary>
        private void BtnNextRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Focusing btnHome first makes the current text box validate. Nothing moves if the
                // focus move is refused.
                if (btnHome.Focus())
                {
                    this.Cursor = Cursors.Wait;
                    if (objDataGridCurrent.Items.Count > 0)
                    {
                        // Moves only from a selected row that is not the last one. With no
                        // selection (-1) nothing happens; on the last row a message is shown.
                        if (objDataGridCurrent.SelectedIndex != -1 && objDataGridCurrent.SelectedIndex != objDataGridCurrent.Items.Count - 1)
                        {
                            objDataGridCurrent.SelectedIndex = objDataGridCurrent.SelectedIndex + 1;
                            objDataGridCurrent.ScrollIntoView(objDataGridCurrent.SelectedItem);
                            // Puts focus back into the same control on the newly selected row.
                            objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                        }
                        else if (objDataGridCurrent.SelectedIndex == objDataGridCurrent.Items.Count - 1)
                        {
                            objCommonFunctions.ShowInformationMessage("You are in last record");
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This function is for previous record button. It can move to previous record from the selected record.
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
                        // Moves only from a selected row past the first. With no selection nothing
                        // happens; on row 0 a message is shown.
                        if (objDataGridCurrent.SelectedIndex != -1 && objDataGridCurrent.SelectedIndex != 0)
                        {
                            objDataGridCurrent.SelectedIndex = objDataGridCurrent.SelectedIndex - 1;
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
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This function is for first record button. It can move to first record from the selected record.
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
                        // Any index other than 0, including -1 for no selection, jumps to the
                        // first row.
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
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This function is for last record button. It can move to last record from the previous record.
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
                        // Any index other than the last, including -1, jumps to the last row.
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
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        #endregion Button Event

        #region DataGrid Event

        /// <summary>
        /// This function starts editing the focused cell and selects the text of the current textbox.
        /// </summary>
        private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Fallback only. The constructor already sets this field, so it stays
                // datagridDictionary there.
                if (objDataGridCurrent == null)
                {
                    objDataGridCurrent = sender as DataGrid;
                }

                // When focus lands on a cell, editing starts at once so typing goes into the cell
                // editor.
                if (e.OriginalSource is DataGridCell)
                {
                    (sender as DataGrid).BeginEdit();
                }
                if ((objFrameworkElementCurrent as GsTextBox) != null)
                {
                    ((TextBox)(objFrameworkElementCurrent as GsTextBox)).SelectAll();
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This function commits the edited row and marks it as changed.
        /// </summary>
        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            DataRow objDataRowCurrent = null;
            try
            {
                // Works on the grid's selected row rather than the row carried by e.
                if ((sender as DataGrid).SelectedItem != null && (sender as DataGrid).SelectedItem is DataRowView)
                {
                    // The flag is read before EndEdit, which commits the row and raises
                    // RowChanged.
                    bool boolUpdateTemp = GsControlUpdated.boolUpdate;
                    objDataRowCurrent = ((DataRowView)(sender as DataGrid).SelectedItem).Row;
                    DataRowState objDataRowState = objDataRowCurrent.RowState;
                    objDataRowCurrent.EndEdit();
                    // The row is marked and boolSave set only when the row holds changes and a
                    // control had reported an update. The flag is set again so SetDMLIndicator
                    // writes "Changed".
                    if (objDataRowCurrent.RowState != DataRowState.Unchanged && boolUpdateTemp == true)
                    {
                        GsControlUpdated.boolUpdate = true;
                        SetDMLIndicator(objDataRowCurrent);
                        objDataGridCurrent.UpdateLayout();
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                objDataRowCurrent = null;
            }
        }

        /// <summary>
        /// This function sorts the list on the server by the clicked column.
        /// </summary>
        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Pending changes are offered for saving. A true result stops the sort.
                if (btnSave.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // Clearing the grid's own sort and marking the event handled keeps sorting on
                    // the server. The grid just shows rows in the order returned.
                    datagridDictionary.Items.SortDescriptions.Clear();
                    e.Handled = true;
                    // Clicking the current sort column toggles the order and reloads the same
                    // range. For example, "Word ASC" becomes "Word DESC".
                    if (e.Column.SortMemberPath == stringShortingColumn)
                    {
                        if (stringShortingOrder == " ASC")
                        {
                            stringShortingOrder = " DESC";
                        }
                        else
                        {
                            stringShortingOrder = " ASC";
                        }

                        LoadDictionaryList();
                    }
                    else
                    {
                        // A new column sorts ascending and restarts at the first page.
                        stringShortingColumn = e.Column.SortMemberPath.ToString();
                        stringShortingOrder = " ASC";
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        LoadDictionaryList();
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This function validates the current control before a click into the datagrid is handled.
        /// </summary>
        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GsTextBox objGsTextBox = null;
            try
            {
                // Clicks on a TextBoxView, the text area inside a text box, are not checked, so
                // clicking within the box being edited is never blocked.
                if (objFrameworkElementCurrent != null && e.OriginalSource.GetType().FullName != "System.Windows.Controls.TextBoxView")
                {
                    if (objFrameworkElementCurrent as GsTextBox != null)
                    {
                        objGsTextBox = objFrameworkElementCurrent as GsTextBox;
                    }

                    objValidationManager = new GSValidationManager.ValidationManager();
                    // When the current control fails validation, focus returns to it and the click
                    // is swallowed, so the selection does not change.
                    if (!objValidationManager.Validator(objFrameworkElementCurrent))
                    {
                        objFrameworkElementCurrent.Focus();
                        e.Handled = true;
                    }
                    if (!e.Handled && objGsTextBox != null)
                    {
                        // Next, the language ID is checked against the database; a true result
                        // also swallows the click.
                        e.Handled = ValidateValues(objGsTextBox);
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                objGsTextBox = null;
            }
        }

        /// <summary>
        /// This function moves the selection up or down after validating the current control.
        /// </summary>
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Up moves the selection only when it is below the first row.
                if (e.Key == Key.Up && (sender as DataGrid).SelectedIndex > 0)
                {
                    bool boolUpdateTemp = GsControlUpdated.boolUpdate;
                    // ValidatePreviewKeyDown marks the key handled when the current control fails,
                    // and then the selection stays.
                    ValidatePreviewKeyDown(e);
                    if (!e.Handled)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex - 1;

                        // Keeps editing the same column on the new row.
                        objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                    }
                }
                else if (e.Key == Key.Down && (sender as DataGrid).SelectedIndex <= (sender as DataGrid).Items.Count)
                {
                    bool boolUpdateTemp = GsControlUpdated.boolUpdate;
                    ValidatePreviewKeyDown(e);
                    if (!e.Handled)
                    {
                        (sender as DataGrid).SelectedIndex = (sender as DataGrid).SelectedIndex + 1;

                        objCommonFunctions.DataGridControlRetriveFocus(sender as DataGrid, objFrameworkElementCurrent);
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
        }

        /// <summary>
        /// This function selects the text of the current textbox after moving up or down in the datagrid.
        /// </summary>
        private void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // After an arrow key has moved the row, the current text is selected so typing
                // replaces it.
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    if ((objFrameworkElementCurrent as GsTextBox) != null)
                    {
                        (objFrameworkElementCurrent as GsTextBox).SelectAll();
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
        }

        #endregion DataGrid Event

        #region TextBox Event

        /// <summary>
        /// This function identifies which texbox is selected by the user.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // For a GsTextBox without a database link, the text is copied to the static
                // CommonFunctions.stringID and selected.
                if (sender is GsTextBox && !((GsTextBox)sender).GsDBConnection)
                {
                    CommonFunctions.stringID = ((GsTextBox)sender).Text.Trim();
                    ((GsTextBox)sender).SelectAll();
                }
                // Every focused text box, database-linked or not, becomes the current element used
                // by validation and focus restoring.
                objFrameworkElementCurrent = (FrameworkElement)sender;
                if (sender == txtLanguageID)
                {
                    // An empty box does not overwrite stringLagTemp. The last non-empty language
                    // is kept for change detection and restore.
                    if (txtLanguageID.Text.Trim().Length > 0)
                    {
                        stringLagTemp = txtLanguageID.Text.Trim();
                    }
                    // Showing imgLOV also makes the command executable through
                    // CommandBinding_CanExecute.
                    btnLOV.IsEnabled = true;
                    imgLOV.Visibility = Visibility.Visible;
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This function validates the textbox when it loses focus and reloads the list when the language changed.
        /// </summary>
        private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                objValidationManager = new GSValidationManager.ValidationManager();
                // e.OldFocus is cast to GsTextBox, so this handler expects to sit on GsTextBoxes.
                // A failed check selects the text and marks the change handled, which keeps focus
                // in the box and makes Focus calls in other handlers return false.
                if (!objValidationManager.Validator((GsTextBox)e.OldFocus))
                {
                    ((GsTextBox)e.OldFocus).SelectAll();
                    e.Handled = true;
                }
                if (!e.Handled)
                {
                    // The database check is skipped when focus goes to btnDelete while a newly
                    // added row is selected. An unsaved new row can then be deleted even with an
                    // invalid value.
                    if (!(e.NewFocus is Button && (Button)e.NewFocus == btnDelete && objDataGridCurrent.SelectedItem is DataRowView && ((DataRowView)objDataGridCurrent.SelectedItem).Row.RowState == DataRowState.Added))
                    {
                        e.Handled = ValidateValues(sender as GsTextBox);
                    }
                }
                if (!e.Handled && sender == txtLanguageID)
                {
                    // Moving to btnLOV keeps the lookup enabled so its click can open the list.
                    // Any other target hides the lookup and reloads the first page unfiltered if
                    // the language differs from the captured one.
                    if (!(e.NewFocus is Button && (Button)e.NewFocus == btnLOV))
                    {
                        btnLOV.IsEnabled = false;
                        imgLOV.Visibility = Visibility.Collapsed;
                        //The language changed, so the list is reloaded
                        if (stringLagTemp != txtLanguageID.Text.Trim())
                        {
                            intRecordFrom = 1;
                            intRecordTo = intMaxRow;
                            stringExpression = "";
                            LoadDictionaryList();
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This function asks to save pending changes when the language changes and restores the previous language when the change is cancelled.
        /// </summary>
        private void TxtLanguageID_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Runs on every text change but prompts only while changes are pending. After a No
                // answer boolSave is false, so later keystrokes do not prompt.
                if (boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                // A true result, from Cancel or a failed save, restores the captured language. The
                // handler is detached during the assignment so the reset does not re-enter it and
                // prompt again.
                if (e.Handled)
                {
                    txtLanguageID.TextChanged -= new TextChangedEventHandler(TxtLanguageID_TextChanged);
                    ((TextBox)txtLanguageID).Text = stringLagTemp;
                    txtLanguageID.TextChanged += new TextChangedEventHandler(TxtLanguageID_TextChanged);
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
        }

        /// <summary>
        /// This function opens the language list of values on double click and reloads the list when the language changed.
        /// </summary>
        private void TxtLanguageID_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Same save prompt as elsewhere, gated on focusing btnSearch.
                if (btnSearch.Focus() && boolSave)
                {
                    e.Handled = SaveConfirmation();
                }
                if (!e.Handled)
                {
                    // Opens the language list, then reloads from the first page without a filter
                    // if the language changed.
                    ListReferenceLOV(txtLanguageID);
                    if (stringLagTemp != txtLanguageID.Text.Trim())
                    {
                        intRecordFrom = 1;
                        intRecordTo = intMaxRow;
                        stringExpression = "";
                        LoadDictionaryList();
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This function loads the page whose number is entered when Return is pressed.
        /// </summary>
        private void TxtPageNo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                // Only Return acts. PageSettings writes the label as "page/total", and that text
                // fails to parse, so the user must type a plain page number.
                if (e.Key == Key.Return)
                {
                    int intPageNo;
                    if (int.TryParse(txtPageNo.Text.Trim(), out intPageNo))
                    {
                        // The upper bound is intTotalRecord / intMaxRow + 1 in integer division.
                        // For 45 records at size 20 this is 3, and page 3 loads records 41 to 60.
                        if (intPageNo >= 1 && intPageNo <= intTotalRecord / intMaxRow + 1)
                        {
                            intRecordFrom = ((intPageNo - 1) * intMaxRow) + 1;
                            intRecordTo = intRecordFrom + (intMaxRow - 1);
                            LoadDictionaryList();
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
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        #endregion TextBox Event

        #region CheckBox Event

        /// <summary>
        /// This function sets the column of the header CheckBox in all rows to the checked state of the header.
        /// </summary>
        private void CheckBoxHeader_Click(object sender, RoutedEventArgs e)
        {
            DataGridColumnHeader objDataGridColumnHeader;
            CheckBox objCheckBox;
            DataTable objDataTable;
            try
            {
                this.Cursor = Cursors.Wait;
                objCheckBox = sender as CheckBox;
                // Finds the column header hosting the clicked CheckBox to learn which column it
                // controls.
                objDataGridColumnHeader = objCommonFunctions.FindVisualParent<DataGridColumnHeader>(sender as UIElement);
                if (objDataGridColumnHeader != null)
                {
                    string stringColumnName = objDataGridColumnHeader.Column.SortMemberPath;

                    // The table is reached through the selected row, so with no data row selected
                    // nothing changes.
                    if (objDataGridCurrent.SelectedItem is DataRowView)
                    {
                        objDataTable = ((DataRowView)objDataGridCurrent.SelectedItem).Row.Table;
                        foreach (DataRow objDataRow in objDataTable.Rows)
                        {
                            // The flag is set before each write, so the RowChanged handling of
                            // that write marks the row Changed and sets boolSave.
                            GsControlUpdated.boolUpdate = true;
                            if (objCheckBox.IsChecked == true)
                            {
                                // Checked writes "Y" and unchecked writes "N" into that column of
                                // every row on the page, new rows included.
                                objDataRow[stringColumnName] = "Y";
                            }
                            else
                            {
                                objDataRow[stringColumnName] = "N";
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                objDataGridColumnHeader = null;
                objCheckBox = null;
                objDataTable = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This function checks the header CheckBox when all rows are marked as deleted.
        /// </summary>
        private void HeaderCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only the first Loaded event captures the header; later Loaded events keep the
                // existing reference.
                if (objCheckBoxUserHeader == null)
                {
                    objCheckBoxUserHeader = sender as CheckBox;
                    // Checked only when the table has rows and every row has delmark 'Y'. An empty
                    // or missing table leaves it unchecked.
                    if (objDataTableDictionary != null && objDataTableDictionary.Rows.Count > 0 && objDataTableDictionary.Rows.Count == objDataTableDictionary.Select("delmark = 'Y'").Length)
                    {
                        objCheckBoxUserHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxUserHeader.IsChecked = false;
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
        }

        /// <summary>
        /// This function updates the header CheckBox from the CheckBoxes of the rows.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // Focus goes to btnSave and back to the clicked CheckBox, so lost-focus handling
                // of the previously focused control runs before the count.
                btnSave.Focus();
                (sender as CheckBox).Focus();
                // Counts rows with delmark 'Y' in the selected row's table. With no selected row
                // this line throws, and the exception is shown.
                int intCheckCount = (datagridDictionary.SelectedItem as DataRowView).Row.Table.Select("delmark = 'Y'").Length;
                if ((sender as CheckBox).IsChecked == true)
                {
                    if (objCheckBoxUserHeader != null)
                    {
                        // The header is checked only when every row is marked. For example, 5 rows
                        // all 'Y' check it, while unchecking any row clears it.
                        if (intCheckCount == (datagridDictionary.SelectedItem as DataRowView).Row.Table.Rows.Count)
                        {
                            objCheckBoxUserHeader.IsChecked = true;
                        }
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
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        #endregion CheckBox Event

        #endregion Event Handlers

        #region UDF

        /// <summary>
        /// This function loads the dictionary list of the selected language into the datagrid.
        /// </summary>
        private void LoadDictionaryList()
        {
            string stringWord = "";
            try
            {
                // An empty language skips the search and empties the grid.
                if (txtLanguageID.Text.Trim().Length > 0)
                {
                    objDictionaries = new Evtaren.G8Proxy.Server.Dictionaries(objCommonFunctions.StringInfo(this.Tag.ToString()));
                    if (objDataTableDictionary != null)
                    {
                        // The old table's handler is removed so that table no longer marks rows or
                        // sets boolSave.
                        objDataTableDictionary.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                        if (datagridDictionary.SelectedItem is DataRowView)
                        {
                            // NewWord of the selected row is remembered and passed to LoadDatas
                            // together with the column name.
                            stringWord = ((DataRowView)datagridDictionary.SelectedItem).Row["NewWord"].ToString();
                        }
                        objDataTableDictionary = null;
                    }
                    // Fetches one page using the language, the filter, the "column order" sort
                    // text and the range; intTotalRecord gets the total for PageSettings.
                    objDataTableDictionary = objDictionaries.Search(txtLanguageID.Text.Trim(), stringExpression, stringShortingColumn + stringShortingOrder, intRecordFrom, intRecordTo, out intTotalRecord, out stringStatus, out stringResult);
                    if (stringStatus == "SUCCESS")
                    {
                        objCommonFunctions.LoadDatas(datagridDictionary, objDataTableDictionary, objCheckBoxUserHeader, "NewWord", stringWord);
                        // Attached after LoadDatas, so only later row changes reach
                        // Datatable_RowChanged.
                        objDataTableDictionary.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
                        objCommonFunctions.DataGridControlRetriveFocus(objDataGridCurrent, objFrameworkElementCurrent);
                        // The page label and buttons update only after a successful search.
                        PageSettings();
                    }
                    else
                    {
                        objCommonFunctions.ShowErrorMessage(stringResult);
                        // On failure the grid is emptied and the page label keeps its previous
                        // value.
                        datagridDictionary.ItemsSource = CollectionViewSource.GetDefaultView(null);
                    }
                }
                else
                {
                    datagridDictionary.ItemsSource = CollectionViewSource.GetDefaultView(null);
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                // Cleared on every path, so after a load no row change is marked as changed until
                // some control sets the flag again.
                GsControlUpdated.boolUpdate = false;
            }
        }

        /// <summary>
        /// This function removes a new selected row or marks the selected row as deleted.
        /// </summary>
        private void DeleteDictionary()
        {
            try
            {
                // With nothing selected this line throws, and the exception is shown.
                objDataRow = ((DataRowView)datagridDictionary.SelectedItem).Row;

                // A row added but never saved is removed from the table outright.
                if (objDataRow.RowState == DataRowState.Added)
                {
                    objDataTableDictionary.Rows.Remove(objDataRow);
                    // boolSave is cleared once no row with DML_Indicator 'I' or 'U' remains.
                    if (objDataTableDictionary.Select("DML_Indicator = 'I' OR DML_Indicator = 'U'").Length == 0)
                    {
                        boolSave = false;
                    }
                }
                else
                {
                    // A stored row is not removed. delmark 'Y' is set instead, and the row goes to
                    // the server with the next save.
                    objDataRow["delmark"] = "Y";
                    // The flag is set after the assignment, whose RowChanged may have seen it
                    // false, so the row is marked explicitly here.
                    GsControlUpdated.boolUpdate = true;
                    SetDMLIndicator(objDataRow);
                    boolSave = true;
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
        }

        /// <summary>
        /// This function shows the list of languages and puts the chosen one into the textbox.
        /// </summary>
        private void ListReferenceLOV(GsTextBox objGsTextBox)
        {
            bool boolReturn = false;
            ListOfValues objWindow = null;
            this.Cursor = Cursors.Wait;
            try
            {
                // The list opens only when ShowSingleWindow reports false for "wndHelpWindow".
                boolReturn = CommonFunctions.ShowSingleWindow("wndHelpWindow");
                if (!boolReturn)
                {
                    objWindow = new ListOfValues();

                    objWindow.Owner = this;
                    // The dialog reads the id and languageName columns, uses field source
                    // "Language", and gets the text box itself to write the choice into.
                    objWindow._stringID = "id";
                    objWindow._stringName = "languageName";
                    objGsTextBox.GsFieldSource = "Language";
                    objWindow._objGsTextBox = objGsTextBox;
                    objWindow.ShowDialog();
                    // When the box sits directly in a Grid, the lookup is hidden and focus moves
                    // to the next control, which runs the box's lost-focus handling.
                    if (objGsTextBox.Parent is Grid)
                    {
                        btnLOV.IsEnabled = false;
                        imgLOV.Visibility = Visibility.Collapsed;
                        objGsTextBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    }
                    // The chosen text is copied to the static CommonFunctions.stringID.
                    CommonFunctions.stringID = ((TextBox)objGsTextBox).Text.Trim();
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                objWindow = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// This function validates the current control before the selection moves to another row with the arrow keys.
        /// </summary>
        private void ValidatePreviewKeyDown(KeyEventArgs e)
        {
            GsTextBox objGsTextBox = null;
            try
            {
                // Runs the same two steps as the mouse handler, without its TextBoxView exception.
                // The general validator runs first, then the database check for a GsTextBox, and
                // either failure sets e.Handled.
                if (objFrameworkElementCurrent != null)
                {
                    if (objFrameworkElementCurrent as GsTextBox != null)
                    {
                        objGsTextBox = objFrameworkElementCurrent as GsTextBox;
                    }

                    objValidationManager = new GSValidationManager.ValidationManager();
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
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
            finally
            {
                objGsTextBox = null;
            }
        }

        /// <summary>
        /// This function validates the language id against the database. It returns true when the value is invalid.
        /// </summary>
        private bool ValidateValues(GsTextBox objGsTextBox)
        {
            bool boolValidationResult = false;
            try
            {
                // Checks only a non-empty, database-linked txtLanguageID, and only while a data
                // row is selected. Any other box, empty text or no selection returns false.
                if (((TextBox)objGsTextBox).Text.Trim().Length > 0 && objGsTextBox.GsDBConnection && objDataGridCurrent.SelectedItem is DataRowView && (objGsTextBox == txtLanguageID && !boolValidationResult))
                {

                    Evtaren.G8Proxy.Server.Language objLangReference = new Evtaren.G8Proxy.Server.Language(objCommonFunctions.StringInfo(this.Tag.ToString()));
                    string stringLanguageDescription = objLangReference.GetDescription(txtLanguageID.Text.Trim(), "N", out stringStatus, out stringResult);
                    if (stringStatus == "SUCCESS")
                    {
                        // A null description means the ID is unknown. The text is selected and
                        // true is returned so the caller blocks the action.
                        if (stringLanguageDescription == null)
                        {
                            objCommonFunctions.ShowInformationMessage("Invalid " + objGsTextBox.GsFieldName + " not allowed");
                            ((TextBox)objGsTextBox).SelectAll();
                            boolValidationResult = true;
                        }
                        else
                        {
                            // A valid ID gets its description shown in the box.
                            objGsTextBox.GsDescription = stringLanguageDescription;
                        }
                    }
                    else
                    {
                        // A failed lookup shows the error but returns false, so it does not block.
                        objCommonFunctions.ShowErrorMessage(stringResult);
                    }
                }
                return boolValidationResult;
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                // An exception returns true, so the caller blocks the action.
                return true;
            }
        }

        /// <summary>
        /// This function asks whether pending changes are saved. It returns true when the current action must be cancelled.
        /// </summary>
        private bool SaveConfirmation()
        {
            try
            {
                objMessageBoxResult = CommonFunctions.ShowConfirmMessage();
                if (objMessageBoxResult == MessageBoxResult.Yes)
                {
                    // Yes saves through BtnEdit_Click with null arguments, subject to its own
                    // focus and boolSave checks. If boolSave is still set afterwards, nothing was
                    // saved, and true cancels the action.
                    BtnEdit_Click(null, null);
                    if (boolSave)
                    {
                        return true;
                    }
                }
                else if (objMessageBoxResult == MessageBoxResult.No)
                {
                    // No discards every unsaved edit on the page: added rows are removed, and
                    // edited or delete-marked rows return to their loaded values. boolSave is
                    // cleared after RejectChanges, so any marking during the rollback does not
                    // leave it set.
                    objDataTableDictionary.RejectChanges();
                    datagridDictionary.SelectedIndex = 0;
                    boolSave = false;
                    return false;
                }
                else if (objMessageBoxResult == MessageBoxResult.Cancel)
                {
                    // Cancel puts focus back on the grid and cancels the action.
                    objCommonFunctions.DataGridControlRetriveFocus(datagridDictionary, null);
                    return true;
                }
                // A successful Yes and any other result let the action continue.
                return false;
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
                // An exception cancels the action.
                return true;
            }
        }

        /// <summary>
        /// This function marks a changed row.
        /// </summary>
        private void Datatable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                // Every change to a row of the current table, from commits and from code writes
                // alike, goes through SetDMLIndicator.
                SetDMLIndicator(e.Row);
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
        }

        /// <summary>
        /// This function marks the row as changed when a control was updated.
        /// </summary>
        private void SetDMLIndicator(DataRow objDataRowCurrent)
        {
            try
            {
                // Writing "Change" raises RowChanged again, so the handler is detached first to
                // stop re-entry and attached again after the write.
                objDataRowCurrent.Table.RowChanged -= new DataRowChangeEventHandler(Datatable_RowChanged);
                // The row is marked and boolSave set only when a control reported an update;
                // otherwise nothing changes.
                if (GsControlUpdated.boolUpdate)
                {
                    objDataRowCurrent["Change"] = "Changed";
                    boolSave = true;
                }
                objDataRowCurrent.Table.RowChanged += new DataRowChangeEventHandler(Datatable_RowChanged);
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
        }

        /// <summary>
        /// This function shows the current page number and enables the paging buttons.
        /// </summary>
        private void PageSettings()
        {
            try
            {
                //Total page changes
                int intPageTotal;
                // One page when the total is at most the page size, zero included; otherwise the
                // count is rounded up. For example, 45 records at size 20 give 2 + 1 = 3 pages,
                // while 40 give 2.
                if (intTotalRecord <= intMaxRow)
                {
                    intPageTotal = 1;
                }
                else
                {
                    intPageTotal = intTotalRecord / intMaxRow + (intTotalRecord % intMaxRow == 0 ? 0 : 1);
                }

                //Current page number change
                int intPageNo;
                // The current page comes from intRecordFrom rounded up. For example, 41 at size 20
                // gives 2 + 1 = 3, and 21 gives 2.
                if (intRecordFrom <= intMaxRow)
                {
                    intPageNo = 1;
                }
                else
                {
                    intPageNo = intRecordFrom / intMaxRow + (intRecordFrom % intMaxRow == 0 ? 0 : 1);
                }
                //Finally set above two value into window
                txtPageNo.Text = intPageNo + "/" + intPageTotal;
                // The label reads "page/total", for example "3/3". First and Previous start
                // disabled and are decided below.
                btnFirst.IsEnabled = false;
                btnPrevious.IsEnabled = false;
                //if Total = 1
                if (intPageTotal == 1)
                {
                    // With a single page all four paging buttons stay disabled.
                    btnNext.IsEnabled = false;
                    btnLast.IsEnabled = false;
                    btnFirst.IsEnabled = false;
                    btnPrevious.IsEnabled = false;
                }
                else
                {
                    //Not last page
                    if (intPageNo != intPageTotal)
                    {
                        // Next and Last are enabled everywhere except the last page, and First and
                        // Previous everywhere except the first page.
                        btnNext.IsEnabled = true;
                        btnLast.IsEnabled = true;
                    }
                    else
                    {
                        btnNext.IsEnabled = false;
                        btnLast.IsEnabled = false;
                    }
                    //No PageNo Beyond Start.
                    if (intPageNo != 1)
                    {
                        btnFirst.IsEnabled = true;
                        btnPrevious.IsEnabled = true;
                    }
                    else
                    {
                        btnFirst.IsEnabled = false;
                        btnPrevious.IsEnabled = false;
                    }
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
        }

        /// <summary>
        /// This is CommandBinding  CanExecute Event. It enables the list of values command while the lookup image is visible.
        /// </summary>
        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                // The lookup command follows imgLOV visibility, which the focus handlers and
                // ListReferenceLOV toggle together with btnLOV.
                if (imgLOV.Visibility == Visibility.Visible)
                {
                    e.CanExecute = true;
                }
                else
                {
                    e.CanExecute = false;
                }
            }
            catch (Exception Ex)
            {
                objCommonFunctions.ShowException(Ex);
            }
        }

        #endregion UDF
    }
}
