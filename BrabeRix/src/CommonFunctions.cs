/*
 * Shared helpers for the WPF windows: message boxes, exception reporting through G8Server,
 * nine-slot service-settings arrays, DataGrid and GridView columns built from server layout rows,
 * visual-tree focus helpers, mandatory-field checks, and .xls export over OLE DB. Static fields
 * hold session values that are copied into every settings array, while instance fields hold the
 * window and the last service status. The Window constructor loads number and date formats into
 * the converters' static fields. Template event handlers forward by reflection to that window's
 * private methods of the same name. Generated DataGrid controls carry Column_Name as their Tag and
 * each column keeps it as SortMemberPath, and the focus, validation and export code match on
 * these.
 */
using System;
using System.IO;
using System.Data;
using System.Windows;
using System.Windows.Media;
using System.Collections;
using System.Collections.Generic;
using Evtaren.G8Proxy.Server;
using Evtaren.ExceptionManager;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Evtaren.UserControls;
using System.Data.OleDb;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.Windows.Automation;
using System.Windows.Input;
using System.Diagnostics;
using System.Security.Cryptography;

namespace BrabeRix
{
    /// <summary>
    /// Instances carry per-window state: the window, the text box under the F3 editor, and the last
    /// service status and result. The public static fields are process-wide and shared by every
    /// instance and window, so changing one affects all later settings arrays and sorts.
    /// </summary>
    public class CommonFunctions
    {
        #region Public Veriables
        public static string stringID;
        /// <summary>
        /// Header that SortByHeader sorted last. A click on the same header object toggles
        /// direction, and a click on any other header restarts at ascending. Being static, it is
        /// shared across every list view in the process.
        /// </summary>
        public static GridViewColumnHeader objHeaderClicked;
        /// <summary>
        /// Direction that SortByHeader applied last. Sorting takes a parameter of the same name
        /// that hides this field, so only SortByHeader reads or writes it.
        /// </summary>
        public static ListSortDirection objSortDirection;
        /// <summary>
        /// Copied into slot 2 of every settings array built by ServiceSettings and StringInfo.
        /// </summary>
        public static string stringUserID;
        /// <summary>
        /// Copied into slot 6 of every settings array, so it travels with each service call made
        /// through those arrays.
        /// </summary>
        public static string stringPassword;
        /// <summary>
        /// Copied into slot 5 of every settings array.
        /// </summary>
        public static string stringImperUserID; 
        /// <summary>
        /// Read only by the parameterless constructor, which pushes it into
        /// ListViewQtyValueConverter, so set it before constructing.
        /// </summary>
        public static string stringListviewNumberFormat;
        /// <summary>
        /// When null, ServiceSettings(string) and StringInfo read the ApplicationID entry from the
        /// app settings instead. The three-argument ServiceSettings has a parameter with this name
        /// that hides the field.
        /// </summary>
        public static string stringApplicationID;
        /// <summary>
        /// Prefixed to the window title by AddDataGridColumn in the form "name - title".
        /// </summary>
        public static string stringApplicationName;
        #endregion

        #region Private Veriables
        /// <summary>
        /// Reassigned with a new G8Server on each ShowException and LogException call, so it holds
        /// the instance from the latest call.
        /// </summary>
        private G8Server objExceptionManager;
        /// <summary>
        /// Window given to the Window constructor. The reflection forwarders invoke its private
        /// handlers, TextBox_KeyUp uses it as the editor's owner, and EmptyVerification reads its
        /// Tag. AddDataGridColumn and the template builders take a parameter of the same name that
        /// hides this field for resources, but the handlers they attach still forward to this
        /// field.
        /// </summary>
        public Window objWindowCurrent;
        /// <summary>
        /// GsTextBox whose F3 press opened the text editor; EditText writes the edited text back
        /// into it.
        /// </summary>
        private GsTextBox objTextBoxCurrent;
        /// <summary>
        /// Value of GsControlUpdated.boolUpdate captured just before the editor opens, so that
        /// EditText can restore it when the text comes back unchanged.
        /// </summary>
        private bool boolEditorChange;
        /// <summary>
        /// Status text from this instance's latest service call. AddDataGridColumn and the first
        /// AddGridviewColumn overload build columns only when it equals "SUCCESS".
        /// </summary>
        private string stringStatus;
        /// <summary>
        /// Result array from this instance's latest service call; ShowErrorMessage reads the error
        /// code and description from it.
        /// </summary>
        private string[] stringResult;

        #endregion

        #region Constructor

        /// <summary>
        /// Copies the static number format into the quantity converter without any service call.
        /// Use it where no window-bound instance is needed, after stringListviewNumberFormat has
        /// been set.
        /// </summary>
        public CommonFunctions()
        {
            try
            {
                // If stringListviewNumberFormat is still null, the converter receives null.
                ListViewQtyValueConverter.strinNumberFormat = stringListviewNumberFormat;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "ERROR", MessageBoxButton.OK,
                   MessageBoxImage.Error, MessageBoxResult.OK);
                exception = null;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Binds the instance to a window and loads display formats from the server. The first
        /// SystemVariables row gives the quantity format and the ID of a date format, which is then
        /// looked up among the CustomDateFormat rows. Failures appear only in a message box, are
        /// not logged, and leave the converters with their earlier values.
        /// </summary>
        public CommonFunctions(Window objWindow)
        {
            try
            {
                objWindowCurrent = objWindow;
                // StringInfo(null) sends neither a form ID nor a business unit with this lookup.
                SystemVariables objSystemVariables = new SystemVariables(StringInfo(null));
                DataTable datasource = objSystemVariables.Search(out stringStatus, out stringResult);
                // With no SystemVariables row, neither converter is touched, so both keep whatever
                // an earlier instance stored in their static fields.
                if (datasource != null && datasource.Rows.Count > 0)
                {
                    // Only the first SystemVariables row is read.
                    ListViewQtyValueConverter.strinNumberFormat = datasource.Rows[0]["qtyFormat"].ToString();
                    CustomDateFormat objCustomDateFormat = new CustomDateFormat(StringInfo(null));

                    DataTable objCustomDateFormatDataTable = objCustomDateFormat.Search("N", out stringStatus, out stringResult);
                    string stringCustomDateFormatID = datasource.Rows[0]["dateTimeFormat"].ToString();
                    // dateTimeFormat holds the ID of a format row and is matched as a quoted
                    // string; a value of 3 becomes the filter ID ='3'.
                    DataRow[] objRow = objCustomDateFormatDataTable.Select("ID ='"+ stringCustomDateFormatID +"'");

                    if (objRow.Length > 0)
                    {
                        // A matching row sets all five date and time converter fields together.
                        DateTimeValueConverter.stringDateFormat = objRow[0]["shortDatePattern"].ToString();
                        DateTimeValueConverter.stringTimeFormat = objRow[0]["timePattern"].ToString();
                        DateTimeValueConverter.stringTimeSeparator = objRow[0]["timeSeparator"].ToString();
                        DateTimeValueConverter.stringAMSymbol = objRow[0]["amSymbol"].ToString();
                        DateTimeValueConverter.stringPMSymbol = objRow[0]["pmSymbol"].ToString();
                    }
                    else
                    {
                        // With no matching format row, only the date pattern falls back: two-digit
                        // day, abbreviated month name, four-digit year. The time pattern,
                        // separator and AM/PM symbols keep their previous static values.
                        DateTimeValueConverter.stringDateFormat = "dd-MMM-yyyy";
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "ERROR", MessageBoxButton.OK,
                   MessageBoxImage.Error, MessageBoxResult.OK);
                exception = null;
            }

        }

        #endregion

        #region ShowException
        /// <summary>
        /// Shows the message to the user, then hands the exception to G8Server together with
        /// TargetSite's declaring type and method name plus "()", for example "Save()". Finally it
        /// asks G8Server to show its own error message. TargetSite is filled in once an exception
        /// has been thrown, so pass only caught exceptions here.
        /// </summary>
        public void ShowException(Exception objException)
        {
            MessageBox.Show(objException.Message, "Exception",
              MessageBoxButton.OK, MessageBoxImage.Error);
            objExceptionManager = new G8Server();
            objExceptionManager.HandleException("Evtaren.G8WMS.Server", objException.TargetSite.DeclaringType.FullName
                   , objException.TargetSite.Name + "()", objException);
            objExceptionManager.ShowErrorMessage(objException.Message.ToString());
            objException = null;
        }
        #endregion

        #region LogException
        /// <summary>
        /// Records the exception through G8Server as ShowException does, but shows nothing.
        /// SelectRecord, SelectDataGridRecord and both Search overloads use it for the
        /// InvalidOperationException that CopyToDataTable raises when no row matched, so an empty
        /// search stays silent.
        /// </summary>
        public void LogException(Exception objException)
        {
            objExceptionManager = new G8Server();
            objExceptionManager.HandleException("Evtaren.G8WMS.Server", objException.TargetSite.DeclaringType.FullName
                   , objException.TargetSite.Name + "()", objException);
            objException = null;
        }
        #endregion

        #region ShowInformationMessage
        /// <summary>
        /// Plain information box; the validators use it for their "should not be null" messages
        /// before moving focus.
        /// </summary>
        public void ShowInformationMessage(string information)
        {
            MessageBox.Show(information, "Information",
              MessageBoxButton.OK, MessageBoxImage.Information);
        }
        #endregion

        #region ShowWindowMessage
        /// <summary>
        /// Maps a message type to a fixed information box; types not handled here show nothing.
        /// </summary>
        public void ShowWindowMessage(MessageWindowTypes objMessageType)
        {
            if (objMessageType == MessageWindowTypes.SaveTransaction)
            {
                // Each success message first clears the shared GsControlUpdated.boolUpdate flag,
                // which EditText sets when an edit changes text, so the just-saved data counts as
                // having no pending change. The noRecordsFound and communication messages leave
                // the flag as it is.
                GsControlUpdated.boolUpdate = false;
                MessageBox.Show("Transaction saved successfully",
                                "Information",
                                MessageBoxButton.OK,
                                MessageBoxImage.Information);
            }
            else if (objMessageType == MessageWindowTypes.save)
            {
                GsControlUpdated.boolUpdate = false;
                MessageBox.Show("Record created successfully",
                                "Information",
                                MessageBoxButton.OK,
                                MessageBoxImage.Information);
            }
            else if (objMessageType == MessageWindowTypes.update)
            {
                GsControlUpdated.boolUpdate = false;
                MessageBox.Show("Record updated successfully",
                                "Information",
                                MessageBoxButton.OK,
                                MessageBoxImage.Information);
            }
            else if (objMessageType == MessageWindowTypes.activate)
            {
                GsControlUpdated.boolUpdate = false;
                MessageBox.Show("Record activated successfully!",
                                "Information",
                                MessageBoxButton.OK,
                                MessageBoxImage.Information);
            }
            else if (objMessageType == MessageWindowTypes.delete)
            {
                GsControlUpdated.boolUpdate = false;
                MessageBox.Show("Record deleted successfully",
                                "Information",
                                MessageBoxButton.OK,
                                MessageBoxImage.Information);
            }
            else if (objMessageType == MessageWindowTypes.noRecordsFound)
            {
                MessageBox.Show("No records found",
                                "Information",
                                MessageBoxButton.OK,
                                MessageBoxImage.Information);
            }
            else if (objMessageType == MessageWindowTypes.communication)
            {
                MessageBox.Show("Unable to communicate with the domain server!",
                                "Information",
                                MessageBoxButton.OK,
                                MessageBoxImage.Information);
            }
        }
        #endregion

        #region ShowWindowMessage
        /// <summary>
        /// Builds the message from the field label and the value; for example ("Code", "A1",
        /// exists) shows Code 'A1' already exists!. Types other than exists and child show nothing.
        /// </summary>
        public void ShowWindowMessage(string stringField, string stringValue, MessageWindowTypes objMessageType)
        {
            if (objMessageType == MessageWindowTypes.exists)
            {
                MessageBox.Show(stringField + " '" + stringValue + "' already exists!",
                                "Information",
                                MessageBoxButton.OK,
                                MessageBoxImage.Information);
            }
            else if (objMessageType == MessageWindowTypes.child)
            {
                MessageBox.Show(stringField + " '" + stringValue + "' having child. Delete child and then proceed!",
                                "Information",
                                MessageBoxButton.OK,
                                MessageBoxImage.Information);
            }
        }
        #endregion

        #region ShowConfirmMessage
        /// <summary>
        /// Returns Yes, No or Cancel, so the caller can save, discard, or abort the action that
        /// prompted the question.
        /// </summary>
        public static MessageBoxResult ShowConfirmMessage()
        {
            return MessageBox.Show("Do you want to save the changes?",
                                "Confirmation",
                                MessageBoxButton.YesNoCancel,
                                MessageBoxImage.Question);

        }

        /// <summary>
        /// Offers only Yes and No, with no cancel choice.
        /// </summary>
        public static MessageBoxResult ShowDeleteConfirmMessage()
        {
            return MessageBox.Show("Do you want to delete the record?",
                                "Confirmation",
                                MessageBoxButton.YesNo,
                                MessageBoxImage.Question);

        }

        /// <summary>
        /// Asks about one named record; delete, activate and exists each get their own wording.
        /// </summary>
        public static MessageBoxResult ShowConfirmMessage(string stringValue, MessageWindowTypes objMessageType)
        {
            if (objMessageType == MessageWindowTypes.delete)
            {
                return MessageBox.Show("Are you sure want to delete '" + stringValue + "'?",
                            "Confirmation",
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Question);

            }
            else if (objMessageType == MessageWindowTypes.activate)
            {
                return MessageBox.Show("Do you want to activate the inactive record '" + stringValue + "'?",
                                 "Confirmation",
                                 MessageBoxButton.YesNo,
                                 MessageBoxImage.Question);

            }
            else if (objMessageType == MessageWindowTypes.exists)
            {
                return MessageBox.Show("Record already exists! Do you want to activate the inactive record '" + stringValue + "'?",
                                  "Confirmation",
                                  MessageBoxButton.YesNo,
                                  MessageBoxImage.Question);

            }
            // Any other type shows no box and returns None, which a caller testing for Yes reads
            // as a refusal.
            return MessageBoxResult.None;
        }
        #endregion


        #region ShowErrorMeassage
        /// <summary>
        /// Turns a service result array into a "Transaction Failed." box. Arrays longer than three
        /// carry the code and description at positions 4 and 5, shorter ones at 1 and 2. A null
        /// array gives only the first line, and any failure while formatting goes to ShowException
        /// instead.
        /// </summary>
        public void ShowErrorMessage(string[] stringMessage)
        {
            try
            {
                string stringErrorMessage = "Transaction Failed.\r\n";
                if (stringMessage != null && stringMessage.Length > 3)
                {
                    stringErrorMessage = stringErrorMessage + "ERROR  CODE: " + stringMessage[4] + "\r\n";
                    stringErrorMessage = stringErrorMessage + "ERROR DESCRIPTION: " + stringMessage[5] + "\r\n";
                }
                else if (stringMessage != null)
                {
                    stringErrorMessage = stringErrorMessage + "ERROR  CODE: " + stringMessage[1] + "\r\n";
                    stringErrorMessage = stringErrorMessage + "ERROR DESCRIPTION: " + stringMessage[2] + "\r\n";
                }
                MessageBox.Show(stringErrorMessage, "ERROR", MessageBoxButton.OK,MessageBoxImage.Error);
            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
            }
        }
        #endregion


        #region ServiceSettings
        /// <summary>
        /// Builds the nine-slot settings array that service proxies take. The slots are: 0
        /// application ID, 1 business unit ID, 2 user ID, 3 computer name, 4 user domain, 5
        /// stringImperUserID, 6 password, 7 an empty string, 8 form ID. Any failure shows a message
        /// box and returns null, so callers must expect a null array.
        /// </summary>
        public string[] ServiceSettings(string stringFormID,string stringApplicationID, string stringBusnissEntityID)
        {
            Int32 intCount = 0;
            try
            {
                string[] stringServiceSetting = new string[9];

                // Blank or whitespace-only IDs count as missing, so "  " triggers the server
                // lookup.
                if (stringApplicationID != null && stringApplicationID.Trim().Length > 0)
                {
                    stringServiceSetting[0] = stringApplicationID;
                }
                else
                {
                    Applications objApplicationID = new Applications(StringInfo(stringFormID));
                    // Prefers the first non-deleted application with both sync directions enabled;
                    // the remaining arguments are passed through to Search as given.
                    DataTable dT = objApplicationID.Search("forwardSinc = 'Enabled' AND backwardSinc = 'Enabled' AND delmark = 'N'", "", 1, 2, out intCount, out stringStatus, out stringResult);
                    if (dT != null && dT.Rows.Count > 0)
                    {
                        stringServiceSetting[0] = dT.Rows[0]["appId"].ToString();
                    }
                    else
                    {
                        // Falls back to the first non-deleted application; if that also finds
                        // nothing, slot 0 stays null.
                        dT = objApplicationID.Search("delmark = 'N'", "", 1, 2, out intCount, out stringStatus, out stringResult);
                        if (dT != null && dT.Rows.Count > 0)
                        {
                            stringServiceSetting[0] = dT.Rows[0]["appId"].ToString();
                        }
                    }

                }

                // This repeats the application-ID test, so a caller that passes an application ID
                // also has slot 1 copied from stringBusnissEntityID exactly as given, null
                // included.
                if (stringApplicationID != null && stringApplicationID.Trim().Length > 0)
                {
                    stringServiceSetting[1] = stringBusnissEntityID;
                }
                else
                {
                    // The BusinessUnit proxy is built with ServiceSettings(null), which itself
                    // queries BusinessUnit to fill its own slot 1, so this branch makes two
                    // business-unit calls. The first row's bu_id is used, and no row leaves slot 1
                    // null.
                    BusinessUnit objBussinessUnit = new BusinessUnit(ServiceSettings(null));
                    DataTable dtBU = objBussinessUnit.Search(out stringStatus, out stringResult);
                    if (dtBU != null && dtBU.Rows.Count > 0)
                    {
                        stringServiceSetting[1] = dtBU.Rows[0]["bu_id"].ToString();
                    }
                }

                stringServiceSetting[2] = stringUserID;
                // Computer name and domain name come from the WinForms SystemInformation class and
                // describe the local machine.
                stringServiceSetting[3] = System.Windows.Forms.SystemInformation.ComputerName.ToString();
                stringServiceSetting[4] = System.Windows.Forms.SystemInformation.UserDomainName.ToString();
                stringServiceSetting[5] = stringImperUserID;
                stringServiceSetting[6] = stringPassword; 
                stringServiceSetting[7] = "";
                // Equivalent to copying the form ID; a null ID stays null.
                stringServiceSetting[8] = stringFormID != null ? stringFormID : null; 
                return stringServiceSetting;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "ERROR", MessageBoxButton.OK,
                   MessageBoxImage.Error, MessageBoxResult.OK);
                exception = null;
                return null;
            }
        }
        #endregion

        #region ServiceSettings
        /// <summary>
        /// Settings array for a form whose business unit must come from the server. Slot 0 holds
        /// the static application ID or, if that is null, the ApplicationID app setting, and slot 1
        /// holds the first bu_id returned for this form. The other slots follow the three-argument
        /// overload.
        /// </summary>
        public string[] ServiceSettings(string stringFormID)
        {
            try
            {
                string[] stringServiceSetting = new string[9];
                // A missing ApplicationID key makes AppSettings return null, and the ToString call
                // then throws; the catch turns that into a null return.
                stringServiceSetting[0] = stringApplicationID == null ? System.Configuration.ConfigurationManager.AppSettings["ApplicationID"].ToString() : stringApplicationID;

                // StringInfo leaves slot 1 null, so this lookup runs without a business unit.
                BusinessUnit objBussinessUnit = new BusinessUnit(StringInfo(stringFormID));
                DataTable dT = objBussinessUnit.Search(out stringStatus, out stringResult);
                // With no business-unit row, slot 1 stays null, as in StringInfo.
                if (dT != null && dT.Rows.Count > 0)
                {
                    stringServiceSetting[1] = dT.Rows[0]["bu_id"].ToString();
                }
                stringServiceSetting[2] = stringUserID;
                stringServiceSetting[3] = System.Windows.Forms.SystemInformation.ComputerName.ToString();
                stringServiceSetting[4] = System.Windows.Forms.SystemInformation.UserDomainName.ToString();
                stringServiceSetting[5] = stringImperUserID;
                stringServiceSetting[6] = stringPassword; 
                stringServiceSetting[7] = "";
                stringServiceSetting[8] = stringFormID != null ? stringFormID : null;
                return stringServiceSetting;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "ERROR", MessageBoxButton.OK,
                   MessageBoxImage.Error, MessageBoxResult.OK);
                exception = null;
                return null;
            }
        }
        #endregion

        #region StringInfo
        /// <summary>
        /// Same nine-slot layout, but with no server call and slot 1 left null. The proxies this
        /// class creates without a business unit receive it: SystemVariables, CustomDateFormat,
        /// Applications, AppPath, and BusinessUnit itself.
        /// </summary>
        public string[] StringInfo(string stringFormID)
        {
            try
            {
                string[] stringServiceSetting = new string[9];
                stringServiceSetting[0] = stringApplicationID == null ? System.Configuration.ConfigurationManager.AppSettings["ApplicationID"].ToString() : stringApplicationID;
                stringServiceSetting[1] = null;
                stringServiceSetting[2] = stringUserID;
                stringServiceSetting[3] = System.Windows.Forms.SystemInformation.ComputerName.ToString();
                stringServiceSetting[4] = System.Windows.Forms.SystemInformation.UserDomainName.ToString();
                stringServiceSetting[5] = stringImperUserID;
                stringServiceSetting[6] = stringPassword;
                stringServiceSetting[7] = "";
                stringServiceSetting[8] = stringFormID != null ? stringFormID : null;
                return stringServiceSetting;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "ERROR", MessageBoxButton.OK,
                   MessageBoxImage.Error, MessageBoxResult.OK);
                exception = null;
                return null;
            }
        }
        #endregion

        #region ChangeInitCaps
        /// <summary>
        /// Lowers the whole string first, because TextInfo.ToTitleCase leaves words that are
        /// entirely upper case unchanged; "hELLO WORLD" becomes "Hello World". A null input throws,
        /// is shown, and yields an empty string.
        /// </summary>
        public string ChangeInitCaps(string stringInput)
        {
            try
            {
                // The culture is fixed to "en", so casing does not follow the user's regional
                // settings.
                System.Globalization.CultureInfo myTIfo = new System.Globalization.CultureInfo("en");

                return myTIfo.TextInfo.ToTitleCase(stringInput.ToLower());
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "ERROR", MessageBoxButton.OK,
                   MessageBoxImage.Error, MessageBoxResult.OK);
                exception = null;
                return "";
            }
        }
        #endregion

        #region SelectRecord
        /// <summary>
        /// Selects the list item for the last row whose column matches the value, ignoring case. It
        /// reads that row's modifiedOn text and takes the last table row with the same modifiedOn,
        /// so among rows sharing a timestamp the later one wins. The index is the row's position in
        /// objDataTable.Rows and lines up with the list only while the list shows the table in row
        /// order. A null table or no match selects the first item.
        /// </summary>
        public void SelectRecord(string stringColumnName, string stringValue, DataTable objDataTable, ListView objListview)
        {
            IEnumerable<DataRow> filteredrows;
            DataRow[] rowsToFind = null;
            DataTable datatable;
            int intIndex;

            try
            {
                if (objDataTable != null)
                {
                    // Field<string> requires a string column. A null cell makes ToLower throw,
                    // which ends in ShowException rather than in the silent fallback below.
                    filteredrows = from rows in objDataTable.AsEnumerable()
                                   where rows.Field<string>(stringColumnName).ToLower() == stringValue.ToLower()
                                   select rows;

                    // CopyToDataTable throws InvalidOperationException when the query returned no
                    // rows; the first catch turns that into a silent log entry and a selection of
                    // item 0.
                    datatable = filteredrows.CopyToDataTable();

                    // Example: rows A (modifiedOn t1) and B (t2) with value "b". B matches, the
                    // filter becomes modifiedOn ='t2', B is found at index 1, and item 1 is
                    // selected.
                    rowsToFind = objDataTable.Select("modifiedOn ='" + datatable.Rows[datatable.Rows.Count - 1]["modifiedOn"].ToString() + "'");
                    if (rowsToFind.Length >= 1)
                    {
                        intIndex = objDataTable.Rows.IndexOf(rowsToFind[rowsToFind.Length - 1]);
                        objListview.SelectedIndex = intIndex;
                    }
                    else
                    {
                        objListview.SelectedIndex = 0;
                    }
                }
                else
                {
                    objListview.SelectedIndex = 0;
                }
            }
            catch (InvalidOperationException exception)
            {
                LogException(exception);
                exception = null;
                objListview.SelectedIndex = 0;
            }
            catch (Exception exception)
            {
                ShowException(exception);
            }

        }
        #endregion

        #region SelectRecord
        /// <summary>
        /// Same row-picking rules as SelectRecord, applied to a DataGrid's SelectedIndex. The grid
        /// must show the table in row order for the index to point at the intended row.
        /// </summary>
        public void SelectDataGridRecord(string stringColumnName, string stringValue, DataTable objDataTable, DataGrid objListview)
        {
            IEnumerable<DataRow> filteredrows;
            DataRow[] rowsToFind = null;
            DataTable datatable;
            int intIndex;

            try
            {
                if (objDataTable != null)
                {
                    filteredrows = from rows in objDataTable.AsEnumerable()
                                   where rows.Field<string>(stringColumnName).ToLower() == stringValue.ToLower()
                                   select rows;

                    datatable = filteredrows.CopyToDataTable();

                    rowsToFind = objDataTable.Select("modifiedOn ='" + datatable.Rows[datatable.Rows.Count - 1]["modifiedOn"].ToString() + "'");
                    if (rowsToFind.Length >= 1)
                    {
                        intIndex = objDataTable.Rows.IndexOf(rowsToFind[rowsToFind.Length - 1]);
                        objListview.SelectedIndex = intIndex;
                    }
                    else
                    {
                        objListview.SelectedIndex = 0;
                    }
                }
                else
                {
                    objListview.SelectedIndex = 0;
                }
            }
            catch (InvalidOperationException exception)
            {
                LogException(exception);
                exception = null;
                objListview.SelectedIndex = 0;
            }
            catch (Exception exception)
            {
                ShowException(exception);
            }

        }
        #endregion

        #region ShowSingle Window
        /// <summary>
        /// Looks for an open window with this Name. If one is found it is activated and made
        /// Topmost, which stays set, and true is returned so the caller can skip creating a second
        /// copy. False means no such window is open.
        /// </summary>
        public static bool ShowSingleWindow(string stringWindowName)
        {
            foreach (Window window in Application.Current.Windows)
            {
                if (window.Name == stringWindowName)
                {
                    window.Activate();
                    window.Topmost = true;
                    return true;
                }
            }

            return false;
        }
        #endregion


        /// <summary>
        /// This methos is used to Search the records for the tree views.
        /// </summary>
        /// <param name="objDataTable">Datatable contains the actual records.</param>
        /// <param name="stringColumnName">ColumnName for which we need to find the values.</param>
        /// <param name="stringValue">Value for searching.</param>
        /// <returns>Datatable with the search records.</returns>
        public DataTable Search(DataTable objDataTable, string stringColumnName, string stringValue)
        {
            // Uses DataTable.Select with an exact, quoted equality: column Code and value A1
            // become the filter Code = 'A1'. Whether the match ignores case follows the table's
            // CaseSensitive setting.
            DataRow[] rowsToFind;
            try
            {
                if (objDataTable != null)
                {
                    rowsToFind = objDataTable.Select(stringColumnName + " = '" + stringValue + "'");
                    // The result is a new table holding copies of the matching rows, not a view
                    // over objDataTable. With no matches CopyToDataTable throws
                    // InvalidOperationException, which is logged silently and returned as null, so
                    // null means either no input table or no match.
                    objDataTable = rowsToFind.CopyToDataTable();
                    return objDataTable;
                }

                return null;

            }
            catch (InvalidOperationException exception)
            {
                LogException(exception);
                exception = null;
                return null;
            }
            catch (Exception exception)
            {
                ShowException(exception);
                return null;
            }
            finally
            {
                rowsToFind = null;
            }
        }

        /// <summary>
        /// This methos is used to Search the records for the tree views.
        /// </summary>
        /// <param name="objDataTable">Datatable contains the actual records.</param>
        /// <param name="stringColumnName">ColumnName for which we need to find the values.</param>
        /// <param name="stringValue">Value for searching.</param>
        /// <returns>Datatable with the search records.</returns>
        public DataTable Search(DataTable objDataTable, string stringColumnName, string stringValue, string stringShortColumn)
        {
            // Filters with a simple % wildcard while ignoring case, and returns a schema copy of
            // the table holding the matches. The copy is sorted through its DefaultView by
            // stringShortColumn, for example "name ASC".
            IEnumerable<DataRow> filteredrows;
            try
            {
                if (objDataTable != null)
                {
                    // Clone copies the columns and constraints but no rows, so the merged matches
                    // keep the source schema.
                    DataTable dt = objDataTable.Clone();

                    // A leading % means "ends with", so "%ab" matches "xAB". The value "%ab%" also
                    // lands here and looks for rows ending in the literal text "ab%".
                    if (stringValue.StartsWith("%"))
                    {
                        if (stringValue.Length > 1)
                        {
                            stringValue = stringValue.Remove(0, 1);
                            filteredrows = from rows in objDataTable.AsEnumerable()
                                           where rows.Field<string>(stringColumnName).ToLower().EndsWith(stringValue.ToLower())
                                           select rows;
                        }
                        else
                        {
                            // A lone "%" returns the input table itself, unfiltered and unsorted,
                            // rather than a copy.
                            return objDataTable;
                        }
                    }
                    else if (stringValue.EndsWith("%"))
                    {
                        // A trailing % means "starts with", so "ab%" matches "Abc".
                        if (stringValue.Length > 1)
                        {
                            stringValue = stringValue.Remove(stringValue.Length - 1);
                        }
                        filteredrows = from rows in objDataTable.AsEnumerable()
                                       where rows.Field<string>(stringColumnName).ToLower().StartsWith(stringValue.ToLower())
                                       select rows;
                    }
                    else
                    {
                        // With no leading or trailing %, a % in the middle is compared literally
                        // along with the rest of the text.
                        filteredrows = from rows in objDataTable.AsEnumerable()
                                       where rows.Field<string>(stringColumnName).ToLower() == stringValue.ToLower()
                                       select rows;
                    }

                    // No match makes CopyToDataTable throw InvalidOperationException, which is
                    // logged silently and returned as null.
                    dt.Merge(filteredrows.CopyToDataTable());

                    // Only the DefaultView is sorted; the rows of dt stay in source order, so
                    // readers must go through the view to see the sort.
                    dt.DefaultView.Sort = stringShortColumn;

                    return dt;
                }

                return null;

            }
            catch (InvalidOperationException exception)
            {
                LogException(exception);
                exception = null;
                return null;
            }
            catch (Exception exception)
            {
                ShowException(exception);
                return null;
            }
            finally
            {
                filteredrows = null;
            }
        }

        #region CheckDoubleClick
        /// <summary>
        /// Tells whether a double-click landed on row content, judged by the element actually hit
        /// (OriginalSource) and by which kind of control raised the event. Anything else, including
        /// a null argument, gives false.
        /// </summary>
        public bool CheckDoubleClick(MouseButtonEventArgs e)
        {
            Border objBorder;
            TextBlock objTextBlock;
            Image objImage;
            try
            {
                #region DataGrid

                if (e != null && e.Source is DataGrid)
                {
                    // In a DataGrid the hit element must be a GsTextBlock, a Border or an Image
                    // before the checks below run.
                    if (e.OriginalSource is GsTextBlock ||
                        e.OriginalSource is Border ||
                        e.OriginalSource is Image)
                    {


                        if (e.OriginalSource is Border)
                        {
                            objBorder = e.OriginalSource as Border;
                            // A Border counts only when it wraps a TextBlock or a
                            // GridViewRowPresenter.
                            if (objBorder.Child is TextBlock || objBorder.Child is GridViewRowPresenter)
                            {
                                return true;
                            }
                        }
                        else if (e.OriginalSource is TextBlock)
                        {
                            // In a DataGrid, any TextBlock that passed the outer test counts as a
                            // hit, whatever its parent.
                            objTextBlock = e.OriginalSource as TextBlock;

                            return true;


                        }
                        else if (e.OriginalSource is Image)
                        {
                            objImage = e.OriginalSource as Image;
                            // An image counts when its logical parent is a Border.
                            if (objImage.Parent is Border)
                            {
                                return true;
                            }
                        }
                    }
                }
                else if (e != null && e.Source is ListView)
                {
                    // In a ListView only TextBlocks and Borders qualify, and a TextBlock counts
                    // only when its logical parent is a Border.
                    if (e.OriginalSource is TextBlock || e.OriginalSource is Border)
                    {

                        if (e.OriginalSource is Border)
                        {
                            objBorder = e.OriginalSource as Border;
                            if (objBorder.Child is TextBlock || objBorder.Child is GridViewRowPresenter)
                            {
                                return true;
                            }
                        }
                        if (e.OriginalSource is TextBlock)
                        {
                            objTextBlock = e.OriginalSource as TextBlock;
                            if (objTextBlock.Parent is Border)
                            {
                                return true;
                            }


                        }
                    }
                }
                #endregion


                return false;
            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
                return false;
            }
            finally
            {
                objImage = null;
                objBorder = null;
                objTextBlock = null;
            }

        }
        #endregion

        #region ScrollIntoViewRecord
        /// <summary>
        /// Moves the selection to the first item, then brings it into view; the index check covers
        /// a list with nothing to select.
        /// </summary>
        public void ScrollIntoViewRecord(ListView objListview)
        {
            try
            {
                objListview.SelectedIndex = 0;

                if (objListview.SelectedIndex >= 0)
                {
                    objListview.ScrollIntoView(objListview.Items[objListview.SelectedIndex]);
                }
            }
            catch (Exception exception)
            {
                ShowException(exception);
            }
        }
        #endregion

        #region Sorting
        /// <summary>
        /// Replaces any existing sort with a single sort on stringColumnName, so only one column
        /// sorts at a time. The objSortDirection parameter hides the static field of the same name.
        /// </summary>
        public void Sorting(ListView objListView, ListSortDirection objSortDirection, string stringColumnName)
        {
            try
            {

             
                if (objSortDirection == ListSortDirection.Ascending)
                {
                    objListView.Items.SortDescriptions.Clear();
                    objListView.Items.SortDescriptions.Add(new SortDescription(stringColumnName, ListSortDirection.Ascending));

                }
                else if (objSortDirection == ListSortDirection.Descending)
                {
                  
                    objListView.Items.SortDescriptions.Clear();
                    objListView.Items.SortDescriptions.Add(new SortDescription(stringColumnName, ListSortDirection.Descending));

                   
                }
                // Reordering can carry the selected item out of sight, so it is scrolled back into
                // view.
                if (objListView.SelectedIndex >= 0)
                {
                    objListView.ScrollIntoView(objListView.Items[objListView.SelectedIndex]);
                }
            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
            }
            finally
            {
                objListView = null;
            }
              
        }
        #endregion

        #region SortByHeader
        /// <summary>
        /// A first click on a header sorts ascending, each further click on that same header flips
        /// direction, and a click on another header starts again at ascending. For example: Name
        /// gives ascending, Name again gives descending, Qty gives ascending, then Name gives
        /// ascending. The state lives in static fields, so every list view shares it.
        /// </summary>
        public void SortByHeader(ListView objListView, object sender, RoutedEventArgs e)
        {

            GridViewColumnHeader column
               = (e.OriginalSource as GridViewColumnHeader);

            // The padding header is the filler shown to the right of the last column. Clicks on
            // it, or on anything that is not a column header, are ignored.
            if (column != null && column.Role != GridViewColumnHeaderRole.Padding)
            {
                ListSortDirection direction;
                if (column != objHeaderClicked)
                {
                    direction = ListSortDirection.Ascending;

                }
                else
                {
                    if (objSortDirection == ListSortDirection.Ascending)
                    {
                        direction = ListSortDirection.Descending;

                    }
                    else
                    {
                        direction = ListSortDirection.Ascending;

                    }

                }

                // The header's column must be a GsGridViewColumn. Any other column type makes this
                // cast throw, and nothing in this method catches it.
                GsGridViewColumn columnProperty = (GsGridViewColumn)column.Column;

                Sorting(objListView, direction, columnProperty.GsColumnName);

                // Stored only after sorting has run, so the next click compares against this
                // header and direction.
                objHeaderClicked = column;

                objSortDirection = direction;

                
            }

            
            
        }
        #endregion

        #region AddGridviewColumn
        /// <summary>
        /// Adds GridView columns described by the layout rows that AppPath.GetServerList returns
        /// for stringName. Each row supplies Width, Column_Name, Header and Type, and may set
        /// CheckBox to Y. Columns are appended, so a second call for the same views adds a second
        /// set. If the call does not report SUCCESS or returns no DataSet, the service result is
        /// shown as an error.
        /// </summary>
        public void AddGridviewColumn(string stringName, GridView[] objGridView)
        {
            AppPath objAppPath = null;
            CreateDataTemplate objCreateDataTemplate;
            GsGridViewColumn objArticleColumn;
            Binding articleBinding;
            DataSet dsServerList;
            string stringDataTable;

            bool boolType = true;

            try
            {
                dsServerList = new DataSet();

                // Unlike the other column builders, these settings carry stringName as the form
                // ID.
                objAppPath = new AppPath(StringInfo(stringName));
                dsServerList = objAppPath.GetServerList(stringName,out stringStatus,out stringResult);
                if (stringStatus == "SUCCESS" && dsServerList != null)
                {
                    for (int intIndex = 0; intIndex < objGridView.Length; intIndex++)
                    {
                        if (objGridView[intIndex] != null)
                        {

                            // A table named exactly stringName is shared by every view. Otherwise
                            // view i reads table stringName_(i+1), so for name X with two views
                            // the first reads X_1 and the second X_2. A missing table makes Tables
                            // return null, the loop then throws, and the error ends in
                            // ShowException.
                            if (dsServerList.Tables.Contains(stringName))
                            {
                                stringDataTable = stringName;
                            }
                            else
                            {
                                stringDataTable = stringName + "_" + (intIndex + 1).ToString();
                            }

                            foreach (DataRow dataRow in dsServerList.Tables[stringDataTable].Rows)
                            {
                                objCreateDataTemplate = new CreateDataTemplate();
                                objArticleColumn = new GsGridViewColumn();
                                objArticleColumn.Width = Convert.ToDouble(dataRow["Width"].ToString());
                                objArticleColumn.GsColumnName = dataRow["Column_Name"].ToString();
                                objArticleColumn.Header = dataRow["Header"].ToString();

                                // boolType is false for Double and Decimal rows and true for all
                                // others, and is handed to every template builder call for that
                                // row.
                                if (dataRow["Type"].ToString() == "Double" || dataRow["Type"].ToString() == "Decimal")
                                {
                                    boolType = false;
                                    objArticleColumn.HeaderTemplate = objCreateDataTemplate.CreateHeadertemplate(dataRow["Header"].ToString(), boolType, "Tahoma");
                                }
                                else
                                {
                                    boolType = true;
                                   
                                    // The CheckBox column is optional in the layout table, so its
                                    // presence is tested before the cell is read.
                                    if (dsServerList.Tables[stringDataTable].Columns.Contains("CheckBox") && dataRow["CheckBox"].ToString() == "Y")
                                    {
                                        objArticleColumn.HeaderTemplate = objCreateDataTemplate.CreateCheckBoxHeadertemplate(dataRow["Header"].ToString(), boolType, "Tahoma");
                                    }
                                    else
                                    {
                                        objArticleColumn.HeaderTemplate = objCreateDataTemplate.CreateHeadertemplate(dataRow["Header"].ToString(), boolType, "Tahoma");
                                    }
                                }

                                // The localization binding path is "gridviewcolumn" plus the
                                // header with spaces and dots removed, so header "Item No." gives
                                // gridviewcolumnItemNo.
                                articleBinding = new Binding("gridviewcolumn" + objArticleColumn.Header.ToString().Replace(" ", "").Replace(".", ""));

                                BindingOperations.SetBinding(objArticleColumn, GsGridViewColumn.Localization_Value, articleBinding);

                                if (dsServerList.Tables[stringDataTable].Columns.Contains("CheckBox") && dataRow["CheckBox"].ToString() == "Y")
                                {
                                    // Check-box cells are given "Enabled" and "Disabled" as their
                                    // two values.
                                    objArticleColumn.CellTemplate = objCreateDataTemplate.CreateCheckboxCelltemplate(dataRow["Column_Name"].ToString(), boolType, "Enabled", "Disabled");
                                }
                                else
                                {
                                    objArticleColumn.CellTemplate = objCreateDataTemplate.CreateSearchCelltemplate(dataRow["Column_Name"].ToString(), boolType, "Tahoma");
                                }

                                objGridView[intIndex].Columns.Add(objArticleColumn);
                            }
                        }
                    }
                }
                else
                {
                    ShowErrorMessage(stringResult);
                }

            }
            catch (Exception exception)
            {
                ShowException(exception);
            }
            finally
            {
                objAppPath = null;
                objCreateDataTemplate = null;
                objArticleColumn = null;
                articleBinding = null;
                dsServerList = null;
            }
        }
        #endregion

        #region AddGridviewColumn
        /// <summary>
        /// Variant of AddGridviewColumn that differs in four ways. The settings carry no form ID,
        /// and columns are built whenever a DataSet comes back, whatever the status. Check-box rows
        /// keep the plain header template. The column named stringColumnName, compared ignoring
        /// case, gets null where the other columns get a font name.
        /// </summary>
        public void AddGridviewColumn(string stringName, GridView[] objGridView, string stringColumnName)
        {
            AppPath objAppPath = null;
            CreateDataTemplate objCreateDataTemplate;
            GsGridViewColumn objArticleColumn;
            Binding articleBinding;
            DataSet dsServerList;
            string stringDataTable;

            bool boolType = true;

            try
            {
                dsServerList = new DataSet();

                objAppPath = new AppPath(StringInfo(null));
                dsServerList = objAppPath.GetServerList(stringName, out stringStatus, out stringResult);
                // There is no status test here and no error message for a null DataSet; the views
                // then stay as they were.
                if (dsServerList != null)
                {
                    for (int intIndex = 0; intIndex < objGridView.Length; intIndex++)
                    {
                        if (objGridView[intIndex] != null)
                        {
                            if (dsServerList.Tables.Contains(stringName))
                            {
                                stringDataTable = stringName;
                            }
                            else
                            {
                                stringDataTable = stringName + "_" + (intIndex + 1).ToString();
                            }

                            foreach (DataRow dataRow in dsServerList.Tables[stringDataTable].Rows)
                            {
                                objCreateDataTemplate = new CreateDataTemplate();
                                objArticleColumn = new GsGridViewColumn();
                                objArticleColumn.Width = Convert.ToDouble(dataRow["Width"].ToString());
                                objArticleColumn.GsColumnName = dataRow["Column_Name"].ToString();
                                objArticleColumn.Header = dataRow["Header"].ToString();

                                if (dataRow["Type"].ToString() == "Double" || dataRow["Type"].ToString() == "Decimal")
                                {
                                    boolType = false;
                                    objArticleColumn.HeaderTemplate = objCreateDataTemplate.CreateHeadertemplate(dataRow["Header"].ToString(), boolType, "Tahoma");
                                }
                                else
                                {
                                    boolType = true;
                                    objArticleColumn.HeaderTemplate = objCreateDataTemplate.CreateHeadertemplate(dataRow["Header"].ToString(), boolType, "Tahoma");
                                }

                                articleBinding = new Binding("gridviewcolumn" + objArticleColumn.Header.ToString().Replace(" ", "").Replace(".", ""));

                                BindingOperations.SetBinding(objArticleColumn, GsGridViewColumn.Localization_Value, articleBinding);

                                if (dsServerList.Tables[stringDataTable].Columns.Contains("CheckBox") && dataRow["CheckBox"].ToString() == "Y")
                                {
                                    objArticleColumn.CellTemplate = objCreateDataTemplate.CreateCheckboxCelltemplate(dataRow["Column_Name"].ToString(), boolType, "Enabled", "Disabled");
                                }
                                else if (stringColumnName.ToUpper() != dataRow["Column_Name"].ToString().ToUpper())
                                {
                                    // Non-check-box rows compare Column_Name with stringColumnName
                                    // ignoring case. A null stringColumnName throws at this
                                    // comparison and ends the build in ShowException.
                                    objArticleColumn.CellTemplate = objCreateDataTemplate.CreateSearchCelltemplate(dataRow["Column_Name"].ToString(), boolType, "Tahoma");
                                }
                                else
                                {
                                    // Reached for the row whose Column_Name equals
                                    // stringColumnName; it differs from the branch above only by
                                    // passing null as the last argument.
                                    objArticleColumn.CellTemplate = objCreateDataTemplate.CreateSearchCelltemplate(dataRow["Column_Name"].ToString(), boolType, null);
                                }

                                objGridView[intIndex].Columns.Add(objArticleColumn);
                            }
                        }
                    }
                }

            }
            catch (Exception exception)
            {
                ShowException(exception);
            }
            finally
            {
                objAppPath = null;
                objCreateDataTemplate = null;
                objArticleColumn = null;
                articleBinding = null;
                dsServerList = null;
            }
        }
        #endregion

        #region GetDescription
        /// <summary>
        /// This method is used to check whether the description is already exists or not.
        /// </summary>
        /// <param name="objDataRowCurrent">The DataRow value to Check</param>
        /// <param name="stringColumnNames">The ColumnName to check</param>
        /// <param name="stringColumnValues">The ColumnValue to check</param>
        /// <returns>Gets bool value true or false</returns>
        public bool GetDescription(DataRow objDataRowCurrent, string[] stringColumnNames,string[] stringColumnValues)
        {
            string stringSearch = "DML_Indicator = 'I' AND ";
            DataRow[] objDataRowArray;
            int intIndex = 0;
            try
            {
                foreach (string stringColumName in stringColumnNames)
                {
                    stringSearch = stringSearch + stringColumName + " = '" + (stringColumnValues[intIndex] ?? "").Replace("'", "''") + "' AND ";
                    intIndex = intIndex + 1;
              }
                if (stringSearch.Length > 0)
                {
                    // Cuts the final "AND " (four characters), leaving a trailing space that
                    // Select ignores.
                    stringSearch = stringSearch.Remove(stringSearch.Length - 4);
                }

                objDataRowArray = objDataRowCurrent.Table.Select(stringSearch);
                // Compares rows by reference, so a single match counts as a duplicate only when it
                // is a different row object.
                if (objDataRowArray.Length > 1 || (objDataRowArray.Length == 1 && objDataRowArray[0] != objDataRowCurrent))
                {
                    return true;
                    
                }
                else
                {
                    return false;
                }

            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
                return true;
            }
            finally
            {
                stringSearch = null;
                objDataRowArray = null;
            }

        }
        #endregion

        #region GetDAPDescription
        /// <summary>
        /// This method is used to check whether the description is already exists or not.
        /// </summary>
        /// <param name="objDataRowCurrent">The DataRow value to Check</param>
        /// <param name="stringColumnNames">The ColumnName to check</param>
        /// <param name="stringColumnValues">The ColumnValue to check</param>
        /// <returns>Gets bool value true or false</returns>
        public bool GetDAPDescription(DataRow objDataRowCurrent, string[] stringColumnNames, string[] stringColumnValues)
        {
            string stringSearch = "accessRights = 'Enabled' AND ";
            DataRow[] objDataRowArray;
            int intIndex = 0;
            try
            {
                foreach (string stringColumName in stringColumnNames)
                {
                    stringSearch = stringSearch + stringColumName + " = '" + stringColumnValues[intIndex] + "' AND ";
                    intIndex = intIndex + 1;
                }
                if (stringSearch.Length > 0)
                {
                    // Drops the final "AND "; with no column names the filter is just accessRights
                    // = 'Enabled'.
                    stringSearch = stringSearch.Remove(stringSearch.Length - 4);
                }

                objDataRowArray = objDataRowCurrent.Table.Select(stringSearch);
                if (objDataRowArray.Length > 0)
                {
                    return true;

                }
                else
                {
                    return false;
                }

            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
                return true;
            }
            finally
            {
                stringSearch = null;
                objDataRowArray = null;
            }

        }
        #endregion

        #region GetKeyValue
        /// <summary>
        /// Duplicate-key check over every row of the current row's table, with no DML_Indicator or
        /// accessRights condition and with values inserted without quote doubling. True means more
        /// than one row matches, or that a single match is a different row. For columns {id} and
        /// value {7}, a table holding only the current row with id 7 gives false, and a second row
        /// with id 7 gives true. An error also gives true.
        /// </summary>
        public bool GetKeyValue(DataRow objDataRowCurrent, string[] stringColumnNames,string[] stringColumnValues)
        {
            string stringSearch = "";
            DataRow[] boltRows;
            int intIndex = 0;
            try
            {
                foreach (string stringColumName in stringColumnNames)
                {
                    stringSearch = stringSearch + stringColumName + " = '" + stringColumnValues[intIndex] + "' AND ";
                    intIndex = intIndex + 1;
                 }
                // With no column names the filter stays empty and Select returns every row, so any
                // table with two or more rows reports true.
                if (stringSearch.Length > 0)
                {
                    stringSearch = stringSearch.Remove(stringSearch.Length - 4);
                }

                boltRows = objDataRowCurrent.Table.Select(stringSearch);
                if (boltRows.Length > 1 || (boltRows.Length == 1 && boltRows[0] != objDataRowCurrent))
                {
                    return true;

                }
                else
                {
                    return false;
                }

            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
                return true;
            }
            finally
            {
                stringSearch = null;
                boltRows = null;
            }

        }
        #endregion

        #region InsertNew
        /// <summary>
        /// Appends a blank row to the table and puts the grid's selection and focus on it. Sorts on
        /// both the grid and the table view are cleared first, because the new row is selected by
        /// its table index, which is its place in the grid only while no sort is applied.
        /// </summary>
        public void InsertNew(DataTable objDataTableToInsert, DataGrid objDataGridCurrent)
        {
            try
            {
                if (objDataTableToInsert != null)
                {
                    objDataGridCurrent.Items.SortDescriptions.Clear();
                    objDataTableToInsert.DefaultView.Sort = "";
                    if (objDataTableToInsert.Columns.Contains("delmark"))
                    {
                        // Setting the column default makes this row and every later new row start
                        // with delmark N.
                        objDataTableToInsert.Columns["delmark"].DefaultValue = "N";
                    }
                    DataRow dataRWNew = objDataTableToInsert.NewRow();

                    if (objDataTableToInsert.Columns.Contains("createdOn"))
                    {
                        // Fills the insert audit fields and marks the row with DML_Indicator I,
                        // the value GetDescription's duplicate filter looks for.
                        FillAuditrialInfo(true, dataRWNew);
                    }

                    // InsertAt with the current count, or InsertAt 0 on an empty table, both place
                    // the row last.
                    if (objDataTableToInsert.Rows.Count > 0)
                    {
                        objDataTableToInsert.Rows.InsertAt(dataRWNew, objDataTableToInsert.Rows.Count);
                    }
                    else
                    {
                        objDataTableToInsert.Rows.InsertAt(dataRWNew, 0);
                    }

                    // Rows.Count - 1 is the appended row's table index, which matches its grid
                    // position because the sorts were just cleared.
                    objDataGridCurrent.SelectedIndex = objDataTableToInsert.Rows.Count - 1;

                    ScrollIntoViewRecord(objDataGridCurrent);
                    // UpdateLayout makes the grid generate the new row's container before the
                    // focus helper looks it up through ItemContainerGenerator.
                    objDataGridCurrent.UpdateLayout();
                    // With no target element, focus goes to the first mandatory text cell of the
                    // new row.
                    DataGridControlRetriveFocus(objDataGridCurrent, null);
                }
            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
            }
             
        }
        #endregion


        #region SearchData
        /// <summary>
        /// Filters the bound table by the search box text using Search's % rules on
        /// stringShotColumn, sorts ascending on that column, and rebinds the grid. Because the
        /// table is passed by ref, the caller's variable is replaced by the filtered copy, or by
        /// null when nothing matched, so later searches run on that result.
        /// </summary>
        public void SearchData(ref DataTable objDataTableToSearch, DataGrid objDataGridCurrent, GsTextBox objTextBoxSearch, string stringShotColumn)
        {
            try
            {

                if (objDataTableToSearch != null)
                {
                    // An empty table is left alone, and the grid keeps its current source.
                    if (objDataTableToSearch.Rows.Count > 0)
                    {
                        // The same column serves for filtering and, with ASC, for sorting; Search
                        // returns null when nothing matches.
                        objDataTableToSearch = Search(objDataTableToSearch, stringShotColumn, objTextBoxSearch.Text.Trim(), stringShotColumn + " ASC");
                        objDataGridCurrent.ItemsSource = CollectionViewSource.GetDefaultView(objDataTableToSearch);

                    }
                  
                }
                // Selection moves to the first row even when the grid was not rebound.
                objDataGridCurrent.SelectedIndex = 0;

                if (objDataGridCurrent.Items.Count > 0)
                {
                        ScrollIntoViewRecord(objDataGridCurrent);
                }
                else
                {
                    // With no rows shown, the user gets the no-records message and focus returns
                    // to the search box.
                    ShowWindowMessage(MessageWindowTypes.noRecordsFound);
                }
                
                objTextBoxSearch.Focus();
            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
            }
        }
        #endregion

        #region SearchData
        /// <summary>
        /// Same search as the ref overload, but only the grid receives the filtered copy; the
        /// caller's table variable keeps the full data.
        /// </summary>
        public void SearchData(DataTable objDataTableToSearch, DataGrid objDataGridCurrent, GsTextBox objTextBoxSearch, string stringShotColumn)
        {
            try
            {

                if (objDataTableToSearch != null)
                {
                    if (objDataTableToSearch.Rows.Count > 0)
                    {
                        objDataTableToSearch = Search(objDataTableToSearch, stringShotColumn, objTextBoxSearch.Text.Trim(), stringShotColumn + " ASC");
                        objDataGridCurrent.ItemsSource = CollectionViewSource.GetDefaultView(objDataTableToSearch);

                    }

                }
                objDataGridCurrent.SelectedIndex = 0;

                if (objDataGridCurrent.Items.Count > 0)
                {
                    ScrollIntoViewRecord(objDataGridCurrent);
                }
                else
                {
                    ShowWindowMessage(MessageWindowTypes.noRecordsFound);
                }

                objTextBoxSearch.Focus();
            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
            }
        }
        #endregion

        #region FillAuditrialInfo
        /// <summary>
        /// Stamps audit columns on a row whose table has a createdOn column; other tables are left
        /// untouched. Timestamps use the sortable "s" pattern, yyyy-MM-ddTHH:mm:ss, which is the
        /// text SelectRecord later compares. The table must also have DML_Indicator and the created
        /// and modified columns, or the write throws and is shown.
        /// </summary>
        public void FillAuditrialInfo(bool boolCreate, DataRow objDataRow)
        {
            GSSystemInformation objGSSystemInformation = null;
            try
            {
                objGSSystemInformation = new GSSystemInformation();

                if (objDataRow.Table.Columns.Contains("createdOn"))
                {


                    if (boolCreate)
                    {
                        // On create, the fields are written only while createdOn is still empty,
                        // so a second call on the same new row keeps the first stamp.
                        if (objDataRow["createdOn"].ToString().Length == 0)
                        {
                            // Marks the row as an insert, which is the value GetDescription
                            // filters on.
                            objDataRow["DML_Indicator"] = "I";
                            objDataRow["createdOn"] = DateTime.Now.ToString("s");
                            objDataRow["createdAt"] = objGSSystemInformation.getCreatedAt();
                            objDataRow["createdBy"] = objGSSystemInformation.getCreatedBy();
                            objDataRow["modifiedOn"] = DateTime.Now.ToString("s");
                            objDataRow["modifiedBy"] = objGSSystemInformation.getModifiedBy();
                            objDataRow["modifiedAt"] = objGSSystemInformation.getModifiedAt();
                        }

                    }
                    else
                    {
                        // Updates touch only the modified fields and leave DML_Indicator as it is.
                        objDataRow["modifiedOn"] = DateTime.Now.ToString("s");
                        objDataRow["modifiedBy"] = objGSSystemInformation.getModifiedBy();
                        objDataRow["modifiedAt"] = objGSSystemInformation.getModifiedAt();
                    }
                }
            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
            }
            finally
            {
                objGSSystemInformation = null;
            }
        }
        #endregion

        #region EmptyVerification
        /// <summary>
        /// Checks every row and column of the grid for blank values; DBNull reads as an empty
        /// string, so nulls count as blank. The first failure shows a message, tries to focus the
        /// offending cell and returns true, while false means everything passed. An error also
        /// returns true, so callers stop.
        /// </summary>
        public bool EmptyVerification(DataGrid objDataGrid)
        {
            try
            {
                foreach (DataRowView objDataRowView in objDataGrid.Items)
                {

                    foreach (DataGridColumn objColumn in objDataGrid.Columns)
                    {
                        // SortMemberPath names the table column each grid column is bound to;
                        // AddDataGridColumn sets it from Column_Name.
                        if (objDataRowView[objColumn.SortMemberPath].ToString().Trim().Length == 0)
                        {
                            // A blank value is an error when the table column disallows DBNull.
                            if (!objDataRowView.Row.Table.Columns[objColumn.SortMemberPath].AllowDBNull)
                            {
                                ShowInformationMessage(objColumn.Header.ToString() + " should not be null");
                                // ContainerFromItem returns null for a row that has not been
                                // generated, for example one scrolled out under virtualization.
                                // DataGridControlFocus then does nothing, so only the message
                                // appears.
                                DataGridControlFocus(objDataGrid, (DataGridRow)objDataGrid.ItemContainerGenerator.ContainerFromItem(objDataRowView), objColumn.SortMemberPath);
                                return true;
                            }
                            // Extra rule for one form: on the window tagged FSE1501R1V1, the words
                            // column may not be blank in inserted or updated rows, even when the
                            // table allows null. objWindowCurrent must be set when this test is
                            // reached.
                            if (objColumn.SortMemberPath == "words" && objWindowCurrent.Tag != null && objWindowCurrent.Tag.ToString() == "FSE1501R1V1")
                            {
                                if (objDataRowView["DML_INDICATOR"].ToString() == "I" || objDataRowView["DML_INDICATOR"].ToString() == "U")
                                {
                                    ShowInformationMessage(objColumn.Header.ToString() + " should not be null");
                                    DataGridControlFocus(objDataGrid, (DataGridRow)objDataGrid.ItemContainerGenerator.ContainerFromItem(objDataRowView), objColumn.SortMemberPath);
                                    return true;
                                }

                            }
                            // Same rule for the languageDescription column of a table named
                            // Message.
                            if (objDataRowView.Row.Table.TableName == "Message")
                            {
                                if (objColumn.SortMemberPath == "languageDescription") 
                                {
                                    if (objDataRowView["DML_INDICATOR"].ToString() == "I" || objDataRowView["DML_INDICATOR"].ToString() == "U")
                                    {
                                        ShowInformationMessage(objColumn.Header.ToString() + " should not be null");
                                        DataGridControlFocus(objDataGrid, (DataGridRow)objDataGrid.ItemContainerGenerator.ContainerFromItem(objDataRowView), objColumn.SortMemberPath);
                                        return true;
                                    }

                                }
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception exception)
            {
                ShowException(exception);
                return true;
            }

        }
        #endregion

        #region EmptyVerification
        /// <summary>
        /// Validates a detail form that shows the grid's selected row by moving the selection
        /// through every row in turn and checking the grid's direct children each time. Only
        /// GsTextBox and GsDatePicker controls marked Mandatory are tested, while every PasswordBox
        /// must be filled. The first blank field shows a message, takes focus and returns true with
        /// that row left selected. When all rows pass, the earlier selection is restored and false
        /// is returned.
        /// </summary>
        public bool EmptyVerification(DataGrid objDataGrid, Grid objGrid)
        {
            Int32 intIndex = 0;
            try
            {
                intIndex = objDataGrid.SelectedIndex;

                for (int i = 0; i < objDataGrid.Items.Count; i++)
                {

                    // Changing the selection is what puts row i's values into the bound form
                    // controls before they are read.
                    objDataGrid.SelectedIndex = i;
                    // Only direct children of objGrid are examined; controls inside nested panels
                    // are not reached.
                    foreach (FrameworkElement objFrameworkElement in objGrid.Children)
                    {
                        if (objFrameworkElement is GsTextBox)
                        {
                            if ((objFrameworkElement as GsTextBox).GsFieldType == GsTextBox._FieldType.Mandatory)
                            {

                                if ((objFrameworkElement as GsTextBox).Text.Trim().Length == 0)
                                {
                                    ShowInformationMessage((objFrameworkElement as GsTextBox).GsFieldName.ToString() + " should not be null");
                                    (objFrameworkElement as GsTextBox).Focus();
                                    return true;
                                }

                            }
                        }
                        else if (objFrameworkElement is PasswordBox)
                        {
                                // Password boxes have no Mandatory flag to test, so any empty
                                // password box fails.
                                if ((objFrameworkElement as  PasswordBox).Password.Trim().Length == 0)
                                {
                                    ShowInformationMessage("Password should not be null");
                                    (objFrameworkElement as PasswordBox).Focus();
                                    return true;
                                }
                        }
                        else if (objFrameworkElement is GsDatePicker)
                        {
                            if ((objFrameworkElement as GsDatePicker).GsFieldType == GsDatePicker._FieldType.Mandatory)
                            {

                                if ((objFrameworkElement as GsDatePicker).Text.Trim().Length == 0)
                                {
                                    ShowInformationMessage((objFrameworkElement as GsDatePicker).GsFieldName.ToString() + " should not be null");
                                    (objFrameworkElement as GsDatePicker).Focus();
                                    return true;
                                }

                            }
                        }
                    }
                }
                objDataGrid.SelectedIndex = intIndex;
                return false;
            }
            catch (Exception exception)
            {
                ShowException(exception);
                return true;
            }

        }
        #endregion

        #region DAPEmptyVerification
        /// <summary>
        /// Like EmptyVerification(DataGrid), without the special cases. A blank value fails only
        /// when its column disallows DBNull and the row's accessRights is Enabled, so disabled rows
        /// may stay blank.
        /// </summary>
        public bool DAPEmptyVerification(DataGrid objDataGrid)
        {
            try
            {
                foreach (DataRowView objDataRowView in objDataGrid.Items)
                {

                    foreach (DataGridColumn objColumn in objDataGrid.Columns)
                    {
                        if (objDataRowView[objColumn.SortMemberPath].ToString().Trim().Length == 0 && !objDataRowView.Row.Table.Columns[objColumn.SortMemberPath].AllowDBNull && objDataRowView["accessRights"].ToString() == "Enabled")
                        {
                            ShowInformationMessage(objColumn.Header.ToString() + " should not be null");
                            DataGridControlFocus(objDataGrid, (DataGridRow)objDataGrid.ItemContainerGenerator.ContainerFromItem(objDataRowView), objColumn.SortMemberPath);
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception exception)
            {
                ShowException(exception);
                return true;
            }

        }
        #endregion

        #region EmptyVerification
        /// <summary>
        /// Single-form check over the grid's direct children that looks only at mandatory GsTextBox
        /// controls; the first blank one gets a message and focus, and true is returned.
        /// </summary>
        public bool EmptyVerification(Grid objGrid)
        {
            try
            {

                foreach (FrameworkElement objFrameworkElement in objGrid.Children)
                {
                    if (objFrameworkElement is GsTextBox)
                    {
                        if ((objFrameworkElement as GsTextBox).GsFieldType == GsTextBox._FieldType.Mandatory)
                        {

                            if ((objFrameworkElement as GsTextBox).Text.Trim().Length == 0)
                            {
                                ShowInformationMessage((objFrameworkElement as GsTextBox).GsFieldName.ToString() + " should not be null");
                                (objFrameworkElement as GsTextBox).Focus();
                                return true;
                            }


                        }
                    }

                }
                return false;
            }
            catch (Exception exception)
            {
                ShowException(exception);
                return true;
            }

        }
        #endregion

        #region ScrollIntoViewRecord
        /// <summary>
        /// Unlike the ListView overload, this keeps the current selection and only scrolls it into
        /// view; with no selection nothing happens.
        /// </summary>
        public void ScrollIntoViewRecord(DataGrid objListview)
        {
            try
            {
                if (objListview.SelectedIndex >= 0)
                {
                    objListview.ScrollIntoView(objListview.Items[objListview.SelectedIndex]);
                }
            }
            catch (Exception exception)
            {
                ShowException(exception);
            }
        }
        #endregion

        #region AddDataGridColumn
        /// <summary>
        /// Adds DataGrid template columns described by layout rows from AppPath.GetServerList, and
        /// prefixes the window title with the application name, so calling it twice on one window
        /// repeats the prefix. The window argument supplies resources and is passed to the template
        /// builders, but the handlers in those templates forward to the instance's own
        /// objWindowCurrent. A status other than SUCCESS shows the service result as an error, and
        /// a SUCCESS with no DataSet adds nothing.
        /// </summary>
        public void AddDataGridColumn(string stringName, DataGrid[] objGridView, string stringColumnName, Window objWindowCurrent)
        {
            GsDataGridTemplateColumn objGsDataGridTemplateColumn;
            AppPath objAppPath = null;
           
            DataSet dsServerList;

            try
            {
                objWindowCurrent.Title = stringApplicationName + " - " + (objWindowCurrent.Title != null? objWindowCurrent.Title :"");
                dsServerList = new DataSet();

                objAppPath = new AppPath(StringInfo(null));
                dsServerList = objAppPath.GetServerList(stringName, out stringStatus, out stringResult);

                if (stringStatus == "SUCCESS")
                {
                    if (dsServerList != null)
                    {


                        string stringDataTable;
                        for (int intIndex = 0; intIndex < objGridView.Length; intIndex++)
                        {
                            if (objGridView[intIndex] != null)
                            {
                                // The grid's place in this call picks the window's header
                                // check-box Loaded handler (see App.HeaderCheckBox_Loaded).
                                objGridView[intIndex].Tag = intIndex;
                                // The layout table is chosen as in AddGridviewColumn: one table
                                // named stringName for all grids, otherwise stringName_1,
                                // stringName_2 and so on by position.
                                if (dsServerList.Tables.Contains(stringName))
                                {
                                    stringDataTable = stringName;
                                }
                                else
                                {
                                    stringDataTable = stringName + "_" + (intIndex + 1).ToString();
                                }

                                foreach (DataRow dataRow in dsServerList.Tables[stringDataTable].Rows)
                                {
                                    objGsDataGridTemplateColumn = new GsDataGridTemplateColumn();

                                    objGsDataGridTemplateColumn.Header = dataRow["Header"].ToString();

                                    // A width of 1 becomes a fixed 75-pixel column.
                                    if (dataRow["Width"].ToString() == "1")
                                    {
                                        objGsDataGridTemplateColumn.Width = new DataGridLength(75);
                                    }
                                    else
                                    {
                                        if (dsServerList.Tables[stringDataTable].Columns.Contains("Extend") && dataRow["Extend"].ToString() == "Y")
                                        { 
                                            // Extend Y sizes the column as the primary screen
                                            // width minus 150 minus the listed width, so a
                                            // 1280-pixel screen with Width 300 gives 830. The
                                            // double converts to a pixel DataGridLength
                                            // implicitly.
                                            objGsDataGridTemplateColumn.Width = SystemParameters.PrimaryScreenWidth - 150 - Convert.ToDouble(dataRow["Width"].ToString()); 
                                        } 
                                        else {
                                            objGsDataGridTemplateColumn.Width = new DataGridLength(Convert.ToDouble(dataRow["Width"].ToString()));                                              
                                        } 
                                        
                                    }
                                    
                                    // SortMemberPath carries Column_Name, which sorting,
                                    // EmptyVerification and the export all use to reach the table
                                    // column.
                                    objGsDataGridTemplateColumn.SortMemberPath = dataRow["Column_Name"].ToString();
                                    objGsDataGridTemplateColumn.CellTemplate = CreateCellTemplate(dataRow, objWindowCurrent);

                                    // Check-box columns get no editing template, since their
                                    // display template already holds a clickable GsCheckBox.
                                    if (!dsServerList.Tables[stringDataTable].Columns.Contains("CheckBox") || dataRow["CheckBox"].ToString().Trim() != "Y")
                                    {
                                        objGsDataGridTemplateColumn.CellEditingTemplate = CreateCellEditingTemplate(dataRow, objWindowCurrent);
                                    }

                                    if (dsServerList.Tables[stringDataTable].Columns.Contains("CheckBox") && dataRow["CheckBox"].ToString().Trim() == "Y")
                                    {
                                        // Header style resources are looked up by name. For these
                                        // three forms the key ends in the table name, so
                                        // FSE1101R1V1_2 gives
                                        // CheckBoxColumnHeaderStyleFSE1101R1V1_2, and for the four
                                        // tables below it ends in the column name. Other tables
                                        // ending in 1 get CheckBoxColumnHeaderStyle and the rest
                                        // get CheckBoxColumnHeaderStyle1. FindResource throws when
                                        // a key is missing, which ends the whole build in
                                        // ShowException.
                                        if (stringDataTable.StartsWith("FSE1101R1V1") || stringDataTable.StartsWith("FSE1002R1V1") || stringDataTable.StartsWith("FSE2601R1V1"))
                                        {
                                            objGsDataGridTemplateColumn.HeaderStyle = (Style)objWindowCurrent.FindResource("CheckBoxColumnHeaderStyle" + stringDataTable);
                                        }
                                        else if (stringDataTable == "FSE1005R1V1_1")
                                        {
                                            objGsDataGridTemplateColumn.HeaderStyle = (Style)objWindowCurrent.FindResource("CheckBoxColumnHeaderStyle" + dataRow["Column_Name"].ToString());
                                        }
                                        else if (stringDataTable == "FSE1701R1V1_1")
                                        {
                                            objGsDataGridTemplateColumn.HeaderStyle = (Style)objWindowCurrent.FindResource("CheckBoxColumnHeaderStyle" + dataRow["Column_Name"].ToString());
                                        }
                                        else if (stringDataTable == "FSE0901R1V1_1")
                                        {
                                            objGsDataGridTemplateColumn.HeaderStyle = (Style)objWindowCurrent.FindResource("CheckBoxColumnHeaderStyle" + dataRow["Column_Name"].ToString());
                                        }
                                        else if (stringDataTable == "FSE2101R1V1_1")
                                        {
                                            objGsDataGridTemplateColumn.HeaderStyle = (Style)objWindowCurrent.FindResource("CheckBoxColumnHeaderStyle" + dataRow["Column_Name"].ToString());
                                        }
                                        else if (stringDataTable.EndsWith("1"))
                                        {
                                            objGsDataGridTemplateColumn.HeaderStyle = (Style)objWindowCurrent.FindResource("CheckBoxColumnHeaderStyle");
                                        }
                                        else
                                        {
                                            objGsDataGridTemplateColumn.HeaderStyle = (Style)objWindowCurrent.FindResource("CheckBoxColumnHeaderStyle1");
                                        }
                                    }

                                    // Description columns are marked Readonly, and any FieldType
                                    // other than the four listed leaves the column's default.
                                    if (dataRow["FieldType"].ToString().ToUpper() == "READONLY" || dataRow["FieldType"].ToString().ToUpper() == "DESCRIPTION")
                                    {
                                        objGsDataGridTemplateColumn.GsFieldTypes = GsDataGridTemplateColumn._FieldTypes.Readonly;
                                    }
                                    else if (dataRow["FieldType"].ToString().ToUpper() == "MANDATORY")
                                    {
                                        objGsDataGridTemplateColumn.GsFieldTypes = GsDataGridTemplateColumn._FieldTypes.Mandatory;
                                    }
                                    else if (dataRow["FieldType"].ToString().ToUpper() == "OPTIONAL")
                                    {
                                        objGsDataGridTemplateColumn.GsFieldTypes = GsDataGridTemplateColumn._FieldTypes.Optional;
                                    }
                                    objGridView[intIndex].Columns.Add(objGsDataGridTemplateColumn);
                                }
                            }
                        }
                    }
                }
                else
                {
                    ShowErrorMessage(stringResult);
                }
            }
            catch (Exception exception)
            {
                ShowException(exception);
            }
            finally
            {
                objAppPath = null; 
                objGsDataGridTemplateColumn = null;
                dsServerList = null;
            }
        }
        #endregion

        #region CreateCellTemplate
        /// <summary>
        /// Builds the display template for one layout row: a GsCheckBox for check-box rows,
        /// otherwise a GsTextBlock. Each control gets Column_Name as its Tag, which the focus
        /// helpers compare against. Setting dataTemplate to null in finally does not change the
        /// result, because the return value is taken before the finally block runs.
        /// </summary>
        public DataTemplate CreateCellTemplate(DataRow objDataRow, Window objWindowCurrent)
        {

            
            DataTemplate dataTemplate;
            FrameworkElementFactory objFrameworkElementFactory;
            FrameworkElementFactory objFrameworkElementFactory1;
            Binding articleBinding;
            try
            {
                dataTemplate = new DataTemplate();
                if (objDataRow.Table.Columns.Contains("CheckBox") && objDataRow["CheckBox"].ToString().Trim() == "Y")
                {
                    objFrameworkElementFactory1 = new FrameworkElementFactory(typeof(GsCheckBox));
                    articleBinding = new Binding(objDataRow["Column_Name"].ToString());
                    // Check-box changes reach the source when the box loses focus.
                    articleBinding.UpdateSourceTrigger = UpdateSourceTrigger.LostFocus;
                    objFrameworkElementFactory1.SetValue(GsCheckBox.Input_Value, articleBinding);
                    // The FSE1501R1V1_1 table stores Y and N. Other tables use the GSCheck and
                    // GSUnCheck columns of the layout row when present, and Enabled and Disabled
                    // otherwise.
                    if (objDataRow.Table.TableName == "FSE1501R1V1_1")
                    {
                        objFrameworkElementFactory1.SetValue(GsCheckBox.ValueToCheck, "Y");
                        objFrameworkElementFactory1.SetValue(GsCheckBox.ValueToUnCheck, "N");
                    }
                    else
                    {
                        if (objDataRow.Table.Columns.Contains("GSCheck"))
                        {
                            objFrameworkElementFactory1.SetValue(GsCheckBox.ValueToCheck, objDataRow["GSCheck"].ToString().Trim());
                        }
                        else
                        {
                            objFrameworkElementFactory1.SetValue(GsCheckBox.ValueToCheck, "Enabled");
                        }

                        if (objDataRow.Table.Columns.Contains("GSUnCheck"))
                        {
                            objFrameworkElementFactory1.SetValue(GsCheckBox.ValueToUnCheck, objDataRow["GSUnCheck"].ToString().Trim());
                        }
                        else
                        {
                            objFrameworkElementFactory1.SetValue(GsCheckBox.ValueToUnCheck, "Disabled");
                        }
                    }
                    objFrameworkElementFactory1.SetValue(GsCheckBox.TagProperty, objDataRow["Column_Name"].ToString());
                    objFrameworkElementFactory1.SetValue(GsCheckBox.BackgroundProperty, Brushes.White);
                   // FindResource throws rather than returning null when the key is missing, so
                   // for a window without GsCheckBoxStyle this method ends in the catch and
                   // returns null.
                   if (objWindowCurrent != null && objWindowCurrent.FindResource("GsCheckBoxStyle") != null)
                        objFrameworkElementFactory1.SetValue(GsCheckBox.StyleProperty, objWindowCurrent.FindResource("GsCheckBoxStyle"));
                    // Clicks go to CheckBox_Click, which forwards them to the window's own
                    // CheckBox_Click.
                    objFrameworkElementFactory1.AddHandler(GsCheckBox.ClickEvent, new RoutedEventHandler(CheckBox_Click));
                    dataTemplate.VisualTree = objFrameworkElementFactory1;
                }
                else
                {
                    objFrameworkElementFactory = new FrameworkElementFactory(typeof(GsTextBlock));

                    articleBinding = new Binding(objDataRow["Column_Name"].ToString());
                    // The displayed text follows the source on every change.
                    articleBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;


                    // Any Type other than STRING, compared ignoring case, is formatted by
                    // ListViewQtyValueConverter, whose format the constructors set, and is
                    // right-aligned.
                    if (objDataRow["Type"].ToString().ToUpper() != "STRING")
                    {
                        articleBinding.Converter = new ListViewQtyValueConverter();
                        objFrameworkElementFactory.SetValue(GsTextBlock.TextAlignmentProperty, TextAlignment.Right);
                    }

                    objFrameworkElementFactory.SetValue(GsTextBlock.TextProperty, articleBinding);
                    objFrameworkElementFactory.SetValue(GsTextBlock.AllowDropProperty, false);
                    objFrameworkElementFactory.SetValue(GsTextBlock.TagProperty, objDataRow["Column_Name"].ToString());
                    // The name is "txtbx" plus the header without spaces, dots, hyphens or
                    // slashes, so "Qty/Unit No." gives txtbxQtyUnitNo.
                    objFrameworkElementFactory.SetValue(GsTextBlock.NameProperty, "txtbx" + objDataRow["Header"].ToString().Replace(" ", "").Replace(".", "").Replace("-","").Replace("/",""));

                    // A non-empty tag in the layout row decides the background and skips the
                    // FieldType branches, so such cells keep the default Field_Type.
                    if (objDataRow.Table.Columns.Contains("tag") && objDataRow["tag"].ToString().Length>0)
                    {
                        if (objDataRow["tag"].ToString().ToUpper() == "READONLY")
                        {
                            // READONLY binds the background to the row's DML_Flag through
                            // BackgroundConverterMandatory, so the colour follows the data.
                            articleBinding = new Binding("DML_Flag");
                            articleBinding.Converter = new BackgroundConverterMandatory();
                            objFrameworkElementFactory.SetValue(GsTextBlock.BackgroundProperty, articleBinding);
                        }
                        else if (objDataRow["tag"].ToString().ToUpper() == "ISREADONLY")
                        {
                            // ISREADONLY does the same with Seq_Type_Flag.
                            articleBinding = new Binding("Seq_Type_Flag");
                            articleBinding.Converter = new BackgroundConverterMandatory();
                            objFrameworkElementFactory.SetValue(GsTextBlock.BackgroundProperty, articleBinding);
                        }
                    }
                    else if (objDataRow["FieldType"].ToString().ToUpper() == "MANDATORY")
                    {
                        // Mandatory cells that have a FieldSource, which the editing template
                        // wires to a double-click lookup, use the appHelpWindow brush instead of
                        // appManTextbox.
                        if (objDataRow.Table.Columns.Contains("FieldSource") && objDataRow["FieldSource"].ToString().Length>0)
                        {
                            objFrameworkElementFactory.SetValue(GsTextBlock.BackgroundProperty, (Brush)objWindowCurrent.FindResource("appHelpWindow"));
                        }
                        else 
                        {
                            objFrameworkElementFactory.SetValue(GsTextBlock.BackgroundProperty, (Brush)objWindowCurrent.FindResource("appManTextbox"));
                        }
                        
                        // Field_Type is what DataGridControlRetriveFocus and DataGridControlFocus
                        // read when they pick or skip a cell.
                        objFrameworkElementFactory.SetValue(GsTextBlock.Field_Type, GsTextBlock._FieldType.Mandatory);
                        
                    }
                    else if (objDataRow["FieldType"].ToString().ToUpper() == "OPTIONAL")
                    {
                        objFrameworkElementFactory.SetValue(GsTextBlock.BackgroundProperty, (Brush)objWindowCurrent.FindResource("appOptionTextbox"));
                        objFrameworkElementFactory.SetValue(GsTextBlock.Field_Type, GsTextBlock._FieldType.Optional);
                    }
                    else if (objDataRow["FieldType"].ToString().ToUpper() == "READONLY")
                    {
                        objFrameworkElementFactory.SetValue(GsTextBlock.BackgroundProperty, (Brush)objWindowCurrent.FindResource("appRoTextbox"));
                        objFrameworkElementFactory.SetValue(GsTextBlock.Field_Type, GsTextBlock._FieldType.Readonly);
                    }
                    else if (objDataRow["FieldType"].ToString().ToUpper() == "DESCRIPTION")
                    {
                        objFrameworkElementFactory.SetValue(GsTextBlock.BackgroundProperty, (Brush)objWindowCurrent.FindResource("appDisTextbox"));
                        objFrameworkElementFactory.SetValue(GsTextBlock.Field_Type, GsTextBlock._FieldType.Description);
                    }
                    
                    dataTemplate.VisualTree = objFrameworkElementFactory;
                }
                return dataTemplate;
            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
                return null;
            }
            finally
            {
                dataTemplate = null;
                objFrameworkElementFactory = null;
                articleBinding = null;
            }
        }
        #endregion

        #region CreateCellEditingTemplate
        /// <summary>
        /// Builds the editing template: a GsDatePicker for date columns, a GsCheckBox for check-box
        /// rows, and a GsTextBox otherwise. Background and field type follow the tag-then-FieldType
        /// rules of CreateCellTemplate, with two differences: DESCRIPTION becomes Readonly here,
        /// and ISREADONLY is not handled for date pickers.
        /// </summary>
        public DataTemplate CreateCellEditingTemplate(DataRow objDataRow, Window objWindowCurrent)
        {

            
            DataTemplate dataTemplate;
            FrameworkElementFactory objFrameworkElementFactory;
            FrameworkElementFactory objFrameworkElementFactory1;
            FrameworkElementFactory objFrameworkElementFactory2;
            Binding articleBinding;
            try
            {
                dataTemplate = new DataTemplate();
                // A column counts as a date when its header contains DATE in upper case (the test
                // is case-sensitive) or when its Column_Name is period.
                if (objDataRow["Header"].ToString().Contains("DATE") || objDataRow["Column_Name"].ToString() == "period")
                {
                    objFrameworkElementFactory1 = new FrameworkElementFactory(typeof(GsDatePicker));

                    articleBinding = new Binding(objDataRow["Column_Name"].ToString());
                    // Two-way binding updated on every change, so a picked date is written to the
                    // row at once.
                    articleBinding.Mode = BindingMode.TwoWay;
                    articleBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

                    objFrameworkElementFactory1.SetValue(GsDatePicker.ValueProperty, articleBinding);

                    // The name is "dtp" plus the header with spaces removed.
                    objFrameworkElementFactory1.SetValue(GsDatePicker.NameProperty, "dtp" + objDataRow["Header"].ToString().Replace(" ", ""));
                    objFrameworkElementFactory1.SetValue(GsDatePicker.DpAdjacentLabel, objDataRow["Header"].ToString());
                    objFrameworkElementFactory1.SetValue(GsDatePicker.TagProperty, objDataRow["Column_Name"].ToString());
                    objFrameworkElementFactory1.SetValue(GsDatePicker.AllowDropProperty, false);
                    objFrameworkElementFactory1.SetValue(GsDatePicker.ContextMenuProperty, null);
                    objFrameworkElementFactory1.SetValue(GsDatePicker.BorderThicknessProperty, new Thickness(0));
                    objFrameworkElementFactory1.SetValue(FocusAttacher.FocusProperty, true);

                    if (objDataRow.Table.Columns.Contains("tag") && objDataRow["tag"].ToString().Length > 0)
                    {
                        if (objDataRow["tag"].ToString().ToUpper() == "READONLY")
                        {                            
                            articleBinding = new Binding("DML_Flag");
                            articleBinding.Converter = new BackgroundConverterMandatory();
                            objFrameworkElementFactory1.SetValue(GsDatePicker.BackgroundProperty, articleBinding);

                            // READONLY also binds Producted_Field to DML_Flag through
                            // FieldTypeConverter, so whether the editor is protected follows the
                            // row data.
                            articleBinding = new Binding("DML_Flag");
                            articleBinding.Converter = new FieldTypeConverter();
                            objFrameworkElementFactory1.SetValue(GsDatePicker.Producted_Field, articleBinding);

                        }
                    }
                    else if (objDataRow["FieldType"].ToString().ToUpper() == "MANDATORY")
                    {
                        objFrameworkElementFactory1.SetValue(GsDatePicker.BackgroundProperty, (Brush)objWindowCurrent.FindResource("appManTextbox"));
                        objFrameworkElementFactory1.SetValue(GsDatePicker.DpField_Type, GsDatePicker._FieldType.Mandatory);

                    }
                    else if (objDataRow["FieldType"].ToString().ToUpper() == "OPTIONAL")
                    {
                        objFrameworkElementFactory1.SetValue(GsDatePicker.BackgroundProperty, (Brush)objWindowCurrent.FindResource("appOptionTextbox"));
                        objFrameworkElementFactory1.SetValue(GsDatePicker.DpField_Type, GsDatePicker._FieldType.Optional);
                    }
                    else if (objDataRow["FieldType"].ToString().ToUpper() == "READONLY")
                    {
                        objFrameworkElementFactory1.SetValue(GsDatePicker.BackgroundProperty, (Brush)objWindowCurrent.FindResource("appRoTextbox"));
                        objFrameworkElementFactory1.SetValue(GsDatePicker.DpField_Type, GsDatePicker._FieldType.Readonly);
                    }
                    else if (objDataRow["FieldType"].ToString().ToUpper() == "DESCRIPTION")
                    {
                        objFrameworkElementFactory1.SetValue(GsDatePicker.BackgroundProperty, (Brush)objWindowCurrent.FindResource("appDisTextbox"));
                        objFrameworkElementFactory1.SetValue(GsDatePicker.DpField_Type, GsDatePicker._FieldType.Readonly);
                    }
                    dataTemplate.VisualTree = objFrameworkElementFactory1;
                }
                else if (objDataRow.Table.Columns.Contains("CheckBox") && objDataRow["CheckBox"].ToString().Trim() == "Y")
                {
                    objFrameworkElementFactory2 = new FrameworkElementFactory(typeof(GsCheckBox));
                    articleBinding = new Binding(objDataRow["Column_Name"].ToString());
                    articleBinding.UpdateSourceTrigger = UpdateSourceTrigger.LostFocus;                    
                    objFrameworkElementFactory2.SetValue(GsCheckBox.Input_Value, articleBinding);                    

                    // Same Y/N and GSCheck/GSUnCheck rules as in the display template.
                    if (objDataRow.Table.TableName == "FSE1501R1V1_1")
                    {
                        objFrameworkElementFactory2.SetValue(GsCheckBox.ValueToCheck, "Y");
                        objFrameworkElementFactory2.SetValue(GsCheckBox.ValueToUnCheck, "N");
                    }
                    else 
                    {
                        if (objDataRow.Table.Columns.Contains("GSCheck"))
                        {
                            objFrameworkElementFactory2.SetValue(GsCheckBox.ValueToCheck, objDataRow["GSCheck"].ToString().Trim());
                        }
                        else 
                        {
                            objFrameworkElementFactory2.SetValue(GsCheckBox.ValueToCheck, "Enabled");
                        }

                        if (objDataRow.Table.Columns.Contains("GSUnCheck"))
                        {
                            objFrameworkElementFactory2.SetValue(GsCheckBox.ValueToUnCheck, objDataRow["GSUnCheck"].ToString().Trim());
                        }
                        else
                        {
                            objFrameworkElementFactory2.SetValue(GsCheckBox.ValueToUnCheck, "Disabled");
                        }
                    }                       

                    objFrameworkElementFactory2.SetValue(GsCheckBox.TagProperty, objDataRow["Column_Name"].ToString());
                    objFrameworkElementFactory2.SetValue(GsCheckBox.BackgroundProperty, Brushes.White);
                    if (objWindowCurrent != null && objWindowCurrent.FindResource("GsCheckBoxStyle") != null)
                        objFrameworkElementFactory2.SetValue(GsCheckBox.StyleProperty, objWindowCurrent.FindResource("GsCheckBoxStyle"));
                    objFrameworkElementFactory2.AddHandler(GsCheckBox.ClickEvent, new RoutedEventHandler(CheckBox_Click));
                    dataTemplate.VisualTree = objFrameworkElementFactory2;

                }
                else
                {
                    objFrameworkElementFactory = new FrameworkElementFactory(typeof(GsTextBox));
                
                    articleBinding = new Binding(objDataRow["Column_Name"].ToString());
                    articleBinding.UpdateSourceTrigger = UpdateSourceTrigger.LostFocus;

                    // Non-string columns get the quantity converter, right alignment, the Integer
                    // validation rule, the forwarded PreviewLostKeyboardFocus handler and a
                    // ceiling of 99999999999999 (fourteen nines).
                    if (objDataRow["Type"].ToString().ToUpper() != "STRING")
                    {
                        articleBinding.Converter = new ListViewQtyValueConverter();
                        objFrameworkElementFactory.SetValue(GsTextBox.TextAlignmentProperty, TextAlignment.Right);

                        objFrameworkElementFactory.SetValue(GsTextBox.ValidationRule, GsTextBox.ValidationTypes.Integer);
                        objFrameworkElementFactory.AddHandler(GsTextBox.PreviewLostKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(TextBox_PreviewLostKeyboardFocus));
                        objFrameworkElementFactory.SetValue(GsTextBox.MaximumValue, Convert.ToInt64(99999999999999));
                    }
                    objFrameworkElementFactory.SetValue(GsTextBox.TextProperty, articleBinding);

                    // Column names containing ID (case-sensitive) are typed in upper case; a
                    // non-empty Upper column in the layout row does the same for any column.
                    if (objDataRow["Column_Name"].ToString().Contains("ID"))
                    {
                        objFrameworkElementFactory.SetValue(GsTextBox.CharacterCasingProperty, CharacterCasing.Upper);
                    }

                    // The name is "txt" plus the header without spaces, dots, hyphens or slashes;
                    // AdjacentLabel carries the full header.
                    objFrameworkElementFactory.SetValue(GsTextBox.NameProperty,"txt" + objDataRow["Header"].ToString().Replace(" ", "").Replace(".","").Replace("-","").Replace("/",""));
                    objFrameworkElementFactory.SetValue(GsTextBox.AdjacentLabel, objDataRow["Header"].ToString());
                    objFrameworkElementFactory.SetValue(GsTextBox.BorderThicknessProperty, new Thickness(0));
                    objFrameworkElementFactory.SetValue(GsTextBox.BorderBrushProperty, Brushes.White);
                    objFrameworkElementFactory.SetValue(GsTextBox.TagProperty, objDataRow["Column_Name"].ToString());
                    objFrameworkElementFactory.SetValue(GsTextBox.AllowDropProperty, false);
                    // An empty ContextMenu takes the place of the default text-box menu.
                    objFrameworkElementFactory.SetValue(GsTextBox.ContextMenuProperty, new ContextMenu());
                    objFrameworkElementFactory.SetValue(FocusAttacher.FocusProperty, true);
                    objFrameworkElementFactory.AddHandler(GsTextBox.GotFocusEvent, new RoutedEventHandler(TextBox_GotFocus));
                    if (objDataRow.Table.Columns.Contains("Upper") && objDataRow["Upper"].ToString().Length > 0)
                    {
                        objFrameworkElementFactory.SetValue(GsTextBox.CharacterCasingProperty, CharacterCasing.Upper);
                    }
                    // KeyUp goes to TextBox_KeyUp, where F3 opens the text editor on this box.
                    objFrameworkElementFactory.AddHandler(GsTextBox.KeyUpEvent, new KeyEventHandler(TextBox_KeyUp));
                    // A non-empty verify value forwards focus loss to the window and sets
                    // DBConnectionProperty.
                    if (objDataRow.Table.Columns.Contains("verify") && objDataRow["verify"].ToString().Length > 0)
                    {
                        objFrameworkElementFactory.AddHandler(GsTextBox.PreviewLostKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(TextBox_PreviewLostKeyboardFocus));
                        objFrameworkElementFactory.SetValue(GsTextBox.DBConnectionProperty, true);
                    }
                    // A FieldSource value forwards double-clicks to the window and is stored in
                    // the box's Table property.
                    if (objDataRow.Table.Columns.Contains("FieldSource") && objDataRow["FieldSource"].ToString().Length > 0)
                    {
                        objFrameworkElementFactory.AddHandler(GsTextBox.MouseDoubleClickEvent, new MouseButtonEventHandler(TextBox_MouseDoubleClick));
                        objFrameworkElementFactory.SetValue(GsTextBox.Table, objDataRow["FieldSource"].ToString());
                    }
                    if (objDataRow.Table.Columns.Contains("tag") && objDataRow["tag"].ToString().Length > 0)
                    {
                        if (objDataRow["tag"].ToString().ToUpper() == "READONLY")
                        {
                            // READONLY binds both the background and Producted_Field to DML_Flag;
                            // ISREADONLY below does the same with Seq_Type_Flag.
                            articleBinding = new Binding("DML_Flag");
                            articleBinding.Converter = new BackgroundConverterMandatory();
                            objFrameworkElementFactory.SetValue(GsTextBox.BackgroundProperty, articleBinding);

                            articleBinding = new Binding("DML_Flag");
                            articleBinding.Converter = new FieldTypeConverter();
                            objFrameworkElementFactory.SetValue(GsTextBox.Producted_Field, articleBinding);
                        }
                        else if (objDataRow["tag"].ToString().ToUpper() == "ISREADONLY")
                        {
                            articleBinding = new Binding("Seq_Type_Flag");
                            articleBinding.Converter = new BackgroundConverterMandatory();
                            objFrameworkElementFactory.SetValue(GsTextBox.BackgroundProperty, articleBinding);

                            articleBinding = new Binding("Seq_Type_Flag");
                            articleBinding.Converter = new FieldTypeConverter();
                            objFrameworkElementFactory.SetValue(GsTextBox.Producted_Field, articleBinding);

                        }
                    }
                    else if (objDataRow["FieldType"].ToString().ToUpper() == "MANDATORY")
                    {
                        if (objDataRow.Table.Columns.Contains("FieldSource") && objDataRow["FieldSource"].ToString().Length > 0)
                        {
                            objFrameworkElementFactory.SetValue(GsTextBox.BackgroundProperty, (Brush)objWindowCurrent.FindResource("appHelpWindow"));
                        }
                        else
                        {
                            objFrameworkElementFactory.SetValue(GsTextBox.BackgroundProperty, (Brush)objWindowCurrent.FindResource("appManTextbox"));
                        }

                        objFrameworkElementFactory.SetValue(GsTextBox.Field_Type, GsTextBox._FieldType.Mandatory);

                    }
                    else if (objDataRow["FieldType"].ToString().ToUpper() == "OPTIONAL")
                    {
                        objFrameworkElementFactory.SetValue(GsTextBox.BackgroundProperty, (Brush)objWindowCurrent.FindResource("appOptionTextbox"));
                        objFrameworkElementFactory.SetValue(GsTextBox.Field_Type, GsTextBox._FieldType.Optional);
                    }
                    else if (objDataRow["FieldType"].ToString().ToUpper() == "READONLY")
                    {
                        objFrameworkElementFactory.SetValue(GsTextBox.BackgroundProperty, (Brush)objWindowCurrent.FindResource("appRoTextbox"));
                        objFrameworkElementFactory.SetValue(GsTextBox.Field_Type, GsTextBox._FieldType.Readonly);
                    }
                    else if (objDataRow["FieldType"].ToString().ToUpper() == "DESCRIPTION")
                    {
                        objFrameworkElementFactory.SetValue(GsTextBox.BackgroundProperty, (Brush)objWindowCurrent.FindResource("appDisTextbox"));
                        objFrameworkElementFactory.SetValue(GsTextBox.Field_Type, GsTextBox._FieldType.Readonly);
                    }
                    dataTemplate.VisualTree = objFrameworkElementFactory;
                }
                return dataTemplate;
            }
            catch (Exception exception)
            {
                ShowException(exception);
                return null;
            }
            finally
            {
                dataTemplate = null;
                objFrameworkElementFactory = null;
                objFrameworkElementFactory1 = null;
                articleBinding = null;
            }
        }
        #endregion

        #region DataGridControlRetriveFocus
        /// <summary>
        /// Focuses a cell in the grid's selected row. With a target element that has a Tag, it
        /// picks the first cell whose GsTextBlock, GsCheckBox or GsTextBox carries the same Tag,
        /// which is the Column_Name. Without one, it picks the first cell whose text block or text
        /// box is Mandatory and passes over check-box cells. In either mode, a cell holding none of
        /// those three controls is focused as soon as it is met. Nothing happens if the row
        /// container has not been generated.
        /// </summary>
        public void DataGridControlRetriveFocus(DataGrid objDataGridCurrent, FrameworkElement objFrameworkElementFocus)
        {
            
            DataGridRow objDataGridRowSelected;
            DataGridCellsPresenter objPresenter;
            DataGridCell objDataGridCell;
            ContentPresenter objContentPresenter;
            GsTextBlock objGsTextBlock;
            try
            {
                // ContainerFromItem gives null for a row that has no container yet, which is why
                // InsertNew calls UpdateLayout first.
                objDataGridRowSelected = (DataGridRow)objDataGridCurrent.ItemContainerGenerator.ContainerFromItem(objDataGridCurrent.SelectedItem);


                if (objDataGridRowSelected != null && objDataGridRowSelected != System.Windows.Data.CollectionView.NewItemPlaceholder)
                {
                    objPresenter = GetVisualChild<DataGridCellsPresenter>(objDataGridRowSelected);

                    if (objPresenter != null)
                    {
                        // Cells are visited by index, and cells without a generated container are
                        // skipped.
                        for (int intColumnIndex = 0; intColumnIndex <= objPresenter.Items.Count; intColumnIndex++)
                        {
                            objDataGridCell = (DataGridCell)objPresenter.ItemContainerGenerator.ContainerFromIndex(intColumnIndex);
                            if (objDataGridCell != null)
                            {

                                // Template columns present their content in a ContentPresenter,
                                // inside which the controls are searched for.
                                objContentPresenter = objDataGridCell.Column.GetCellContent(objDataGridRowSelected) as ContentPresenter;

                                // Controls are tried in the order GsTextBlock, GsCheckBox,
                                // GsTextBox, so each cell is classified by the first one found.
                                objGsTextBlock = GetVisualChild<GsTextBlock>(objContentPresenter);

                                if (objGsTextBlock != null)
                                {


                                    if (objFrameworkElementFocus != null && objFrameworkElementFocus.Tag != null)
                                    {
                                        if (objGsTextBlock.Tag.ToString() == objFrameworkElementFocus.Tag.ToString())
                                        {
                                            objDataGridCell.Focus();
                                            break;
                                        }
                                        else 
                                        { 
                                            continue;
                                        }

                                    }
                                    else
                                    {
                                        if (objGsTextBlock.GsFieldType == GsTextBlock._FieldType.Mandatory)
                                        {
                                            objDataGridCell.Focus();
                                            break;
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                }
                                else
                                {
                                    // Check-box cells are matched only by Tag; in the no-target
                                    // mode they are passed over.
                                    GsCheckBox objGsCheckBox = GetVisualChild<GsCheckBox>(objContentPresenter);
                                    if (objGsCheckBox != null)
                                    {
                                        if (objFrameworkElementFocus != null && objFrameworkElementFocus.Tag != null)
                                        {
                                            if (objGsCheckBox.Tag.ToString() == objFrameworkElementFocus.Tag.ToString())
                                            {

                                                objDataGridCell.Focus();
                                                break;
                                            }
                                            else
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        GsTextBox objGsTextBox = GetVisualChild<GsTextBox>(objContentPresenter);

                                        if (objGsTextBox != null)
                                        {

                                            if (objFrameworkElementFocus != null && objFrameworkElementFocus.Tag != null)
                                            {
                                                if (objGsTextBox.Tag.ToString() == objFrameworkElementFocus.Tag.ToString())
                                                {
                                                    objDataGridCell.Focus();
                                                    break;
                                                }
                                                else
                                                {
                                                    continue;
                                                }

                                            }
                                            else
                                            {
                                                if (objGsTextBox.GsFieldType == GsTextBox._FieldType.Mandatory)
                                                {
                                                    objDataGridCell.Focus();
                                                    break;
                                                }
                                                else
                                                {
                                                    continue;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            objDataGridCell.Focus();
                                            break;
                                        }
                                    
                                    
                                    }
                                }

                                
                            }

                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ShowException(exception);
            }
            finally
            {
                objDataGridRowSelected = null;
                objPresenter = null;
                objDataGridCell = null;
                objContentPresenter = null;
                objGsTextBlock = null;
            }
        }
        #endregion

        #region DataGridControlFocus
        /// <summary>
        /// Focuses the cell of the given row whose GsTextBlock Tag equals stringName, unless that
        /// block is Readonly; cells holding other controls are ignored. EmptyVerification uses it
        /// to point at the blank field, and a null row does nothing.
        /// </summary>
        public void DataGridControlFocus(DataGrid objDataGridCurrent, DataGridRow objDataGridRowSelected, string stringName)
        {
            DataGridCellsPresenter objPresenter;
            DataGridCell objDataGridCell;
            ContentPresenter objContentPresenter;
            GsTextBlock objGsTextBlock;
            try
            {

                if (objDataGridRowSelected != null && objDataGridRowSelected != System.Windows.Data.CollectionView.NewItemPlaceholder)
                {
                    objPresenter = GetVisualChild<DataGridCellsPresenter>(objDataGridRowSelected);

                    if (objPresenter != null)
                    {
                        for (int intColumnIndex = 0; intColumnIndex <= objPresenter.Items.Count; intColumnIndex++)
                        {
                            objDataGridCell = (DataGridCell)objPresenter.ItemContainerGenerator.ContainerFromIndex(intColumnIndex);
                            if (objDataGridCell != null)
                            {

                                objContentPresenter = objDataGridCell.Column.GetCellContent(objDataGridRowSelected) as ContentPresenter;

                                objGsTextBlock = GetVisualChild<GsTextBlock>(objContentPresenter);

                                if (objGsTextBlock != null)
                                {
                                    // Tag holds the Column_Name set by CreateCellTemplate, which
                                    // is also the SortMemberPath that EmptyVerification passes in.
                                    if (objGsTextBlock.Tag.ToString() == stringName)
                                    {
                                        if (objGsTextBlock.GsFieldType != GsTextBlock._FieldType.Readonly)
                                        {
                                            objDataGridCell.Focus();
                                            break;
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ShowException(exception);
            }
            finally
            {
                objDataGridRowSelected = null;
                objPresenter = null;
                objDataGridCell = null;
                objContentPresenter = null;
                objGsTextBlock = null;
            }
        }
        #endregion

        #region DataGridControlFocus
        /// <summary>
        /// Moves focus from the cell named stringName to the next editable cell of the selected
        /// row. Scanning left to right, meeting the named text block or check box arms the search.
        /// After that, the next text block that is neither Readonly nor Description, or the next
        /// check box, gets focus. A cell showing a GsTextBox also arms the search, as does a cell
        /// with no known control and no GsButton. If nothing gets focus, focus moves to the next
        /// element after the row.
        /// </summary>
        public void DataGridControlFocus(DataGrid objDataGridCurrent, string stringName)
        {
            DataGridRow objDataGridRowSelected;
            DataGridCellsPresenter objPresenter;
            DataGridCell objDataGridCell;
            ContentPresenter objContentPresenter;
            GsTextBlock objGsTextBlock;
            GsButton objGsButton;
            GsCheckBox objGsCheckBox;
            bool boolFocus = false;
            bool boolMoveFocus = false;

            try
            {
                objDataGridRowSelected = (DataGridRow)objDataGridCurrent.ItemContainerGenerator.ContainerFromItem(objDataGridCurrent.SelectedItem);
                if (objDataGridRowSelected != null && objDataGridRowSelected != System.Windows.Data.CollectionView.NewItemPlaceholder)
                {
                    objPresenter = GetVisualChild<DataGridCellsPresenter>(objDataGridRowSelected);

                    if (objPresenter != null)
                    {
                        for (int intColumnIndex = 0; intColumnIndex <= objPresenter.Items.Count; intColumnIndex++)
                        {
                            objDataGridCell = (DataGridCell)objPresenter.ItemContainerGenerator.ContainerFromIndex(intColumnIndex);
                            if (objDataGridCell != null)
                            {

                                objContentPresenter = objDataGridCell.Column.GetCellContent(objDataGridRowSelected) as ContentPresenter;

                                objGsTextBlock = GetVisualChild<GsTextBlock>(objContentPresenter);

                                if (objGsTextBlock != null)
                                {
                                    // Example: cells Code (tag code, mandatory), Desc (readonly)
                                    // and Qty (optional) with stringName code. Code arms the flag,
                                    // Desc is skipped, and Qty is focused.
                                    if (boolFocus)
                                    {
                                        if (objGsTextBlock.GsFieldType != GsTextBlock._FieldType.Readonly && objGsTextBlock.GsFieldType != GsTextBlock._FieldType.Description)
                                        {
                                            objDataGridCell.Focus();
                                            boolMoveFocus = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (objGsTextBlock.Tag.ToString() == stringName)
                                        {
                                            boolFocus = true;
                                        }

                                    }

                                    
                                }
                                else
                                {
                                     objGsCheckBox = GetVisualChild<GsCheckBox>(objContentPresenter);

                                     if (objGsCheckBox != null)
                                     {
                                         if (boolFocus)
                                         {
                                             objDataGridCell.Focus();
                                             boolMoveFocus = true;
                                             break;
                                         }
                                         else
                                         {
                                             if (objGsCheckBox.Tag.ToString() == stringName)
                                             {
                                                 boolFocus = true;
                                             }
                                         }
                                     }
                                     else 
                                     {
                                         GsTextBox objGsTextBox = GetVisualChild<GsTextBox>(objContentPresenter);
                                         
                                         if(objGsTextBox != null)
                                         {
                                             boolFocus = true;
                                         }
                                         else
                                         {
                                             // Cells holding a GsButton neither arm the search nor
                                             // take focus.
                                             objGsButton = GetVisualChild<GsButton>(objContentPresenter);

                                             if (objGsButton == null)
                                             {
                                                 boolFocus = true;
                                             }

                                         }
                                    }


                                }

                            }

                        }
                    }

                    if (!boolMoveFocus)
                    {
                        // The Next traversal from the row lets keyboard flow continue past the
                        // last editable cell.
                        objDataGridRowSelected.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    }
                }
            }
            catch (Exception exception)
            {
                ShowException(exception);
            }
            finally
            {
                objDataGridRowSelected = null;
                objPresenter = null;
                objDataGridCell = null;
                objContentPresenter = null;
                objGsTextBlock = null;
                objGsButton = null;
                objGsCheckBox = null;
            }
        }
        #endregion




        #region DataGridControlSelected
        /// <summary>
        /// Paints the GsTextBlocks of one row LightPink when boolCurrent is true and White
        /// otherwise, skipping blocks whose GsBackgroundConvertion is set. The assignment is a
        /// local value, which outranks the background set by the template, so either colour
        /// replaces the field-type brush.
        /// </summary>
        public void DataGridControlSelected(DataGridRow objDataGridRowSelected, bool boolCurrent)
        {
            DataGridCellsPresenter objPresenter;
            DataGridCell objDataGridCell;
            ContentPresenter objContentPresenter;
            GsTextBlock objGsTextBlock;
            try
            {

                if (objDataGridRowSelected != null && objDataGridRowSelected != System.Windows.Data.CollectionView.NewItemPlaceholder)
                {
                    objPresenter = GetVisualChild<DataGridCellsPresenter>(objDataGridRowSelected);

                    if (objPresenter != null)
                    {
                        for (int intColumnIndex = 0; intColumnIndex <= objPresenter.Items.Count; intColumnIndex++)
                        {
                                objDataGridCell = (DataGridCell)objPresenter.ItemContainerGenerator.ContainerFromIndex(intColumnIndex);
                            if (objDataGridCell != null)
                            {

                                objContentPresenter = objDataGridCell.Column.GetCellContent(objDataGridRowSelected) as ContentPresenter;

                                objGsTextBlock = GetVisualChild<GsTextBlock>(objContentPresenter);

                                if (objGsTextBlock != null)
                                {
                                    if (!objGsTextBlock.GsBackgroundConvertion)
                                    {
                                        if (boolCurrent)
                                        {
                                            objGsTextBlock.Background = Brushes.LightPink;
                                        }
                                        else
                                        {
                                            objGsTextBlock.Background = Brushes.White;
                                        }
                                    }

                                }
                                
                            }

                        }


                    }
                }
            }
            catch (Exception exception)
            {
                ShowException(exception);
            }
            finally
            {
                objDataGridRowSelected = null;
                objPresenter = null;
                objDataGridCell = null;
                objContentPresenter = null;
                objGsTextBlock = null;
            }
        }
        #endregion

        #region GetVisualChild
        /// <summary>
        /// Depth-first, pre-order search below objParent: each child is tested, then its own
        /// subtree, before the next sibling, and the first match in that order is returned.
        /// objParent itself is not tested, and no match gives default(T), that is null. An
        /// exception inside a nested call is shown there, and the search continues with the next
        /// sibling.
        /// </summary>
        public T GetVisualChild<T>(Visual objParent) where T : Visual
        {
            try
            {
                Int32 intchildCount;
                Int32 intcount;
                Visual objchildVisual;

                T objchildHostVisual;



                objchildHostVisual = default(T);



                // Both counters are set in the for initializer, so the child count is read once
                // per level.
                for (intchildCount = VisualTreeHelper.GetChildrenCount(objParent), intcount = 0; intcount < intchildCount; intcount++)
                {
                    objchildVisual = VisualTreeHelper.GetChild(objParent, intcount) as Visual;

                    objchildHostVisual = objchildVisual as T;
                    if (objchildHostVisual == null)
                    {
                        objchildHostVisual = GetVisualChild<T>(objchildVisual);
                    }
                    if (objchildHostVisual != null)
                    {

                        break;

                    }
                }
                return objchildHostVisual;
            }
            catch (Exception exception)
            {
                ShowException(exception);
                return default(T);
            }
        }
        #endregion

        #region FindVisualParent
        /// <summary>
        /// Walks up the visual tree starting with objUIElement itself, so an element that already
        /// is a T is returned as is. The walk stops with default(T) at the root or at a parent that
        /// is not a UIElement.
        /// </summary>
        public T FindVisualParent<T>(UIElement objUIElement) where T : UIElement
        {
            try
            {
                UIElement objParentUIElement;
                objParentUIElement = objUIElement;
                while (objParentUIElement != null)
                {
                    T correctlyTyped = objParentUIElement as T;
                    if (correctlyTyped != null)
                    {
                        return correctlyTyped;
                    }
                    objParentUIElement = VisualTreeHelper.GetParent(objParentUIElement) as UIElement;

                }
                return default(T);
            }
            catch (Exception exception)
            {
                ShowException(exception);
                return default(T);
            }
            
        }
        #endregion

        #region TextBox_PreviewLostKeyboardFocus
        /// <summary>
        /// Forwards the event to a method of the same name on the window's runtime type. GetMethod
        /// with DeclaredOnly, Instance and NonPublic finds only a private or protected instance
        /// method declared on that class itself, not an inherited or public one, and if there is
        /// none the event is dropped silently. An exception inside the window's handler arrives
        /// wrapped in TargetInvocationException, and the wrapper is what ShowException reports.
        /// </summary>
        public void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            Type objCurrentWndType = null;
            MethodInfo objMethodInfo;
            try
            {
                objCurrentWndType = objWindowCurrent.GetType();
                objMethodInfo = objCurrentWndType.GetMethod("TextBox_PreviewLostKeyboardFocus", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic);

                if (objMethodInfo != null)
                {
                    // Invoke passes the original sender and event arguments unchanged, so the
                    // window's method must take exactly these two parameters and sees the control
                    // that raised the event.
                    objMethodInfo.Invoke(objWindowCurrent, new object[] { sender, e });
                }
            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
            }
            finally
            {
                objCurrentWndType = null;
                objMethodInfo = null;
            }

        }
        #endregion

        #region TextBox_GotFocus
        /// <summary>
        /// Same forwarding as TextBox_PreviewLostKeyboardFocus, for GotFocus on generated text
        /// boxes.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            Type objCurrentWndType = null;
            MethodInfo objMethodInfo;
            try
            {
                objCurrentWndType = objWindowCurrent.GetType();
                objMethodInfo = objCurrentWndType.GetMethod("TextBox_GotFocus", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic);

                if (objMethodInfo != null)
                {
                    objMethodInfo.Invoke(objWindowCurrent, new object[] { sender, e });
                }
            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
            }
            finally
            {
                objCurrentWndType = null;
                objMethodInfo = null;
            }
        }
        #endregion

        #region TextBox_MouseDoubleClick
        /// <summary>
        /// Same forwarding, for double-clicks on text boxes whose layout row has a FieldSource.
        /// </summary>
        private void TextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Type objCurrentWndType = null;
            MethodInfo objMethodInfo;
            try
            {
                objCurrentWndType = objWindowCurrent.GetType();

                objMethodInfo = objCurrentWndType.GetMethod("TextBox_MouseDoubleClick", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic);

                if (objMethodInfo != null)
                {
                    objMethodInfo.Invoke(objWindowCurrent, new object[] { sender, e });
                }
            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
            }
            finally
            {
                objCurrentWndType = null;
                objMethodInfo = null;
            }
        }
        #endregion

        #region TextBox_KeyUp
        /// <summary>
        /// F3 on a GsTextBox opens the modal text editor on it; if a window named wndEditor is
        /// already open, that window is brought forward instead. The pending-change flag is saved
        /// before the editor opens so that EditText can restore it. Other keys and senders are
        /// ignored.
        /// </summary>
        public void TextBox_KeyUp(object objSender, KeyEventArgs objKeyEventArgs)
        {
            try
            {
                if (objKeyEventArgs.Key == Key.F3)
                {
                    if (objSender != null && objSender is GsTextBox)
                    {
                        objTextBoxCurrent = objSender as GsTextBox;
                        if (!ShowSingleWindow("wndEditor"))
                        {
                            boolEditorChange = GsControlUpdated.boolUpdate;
                            TextEditor objTextEditor = new TextEditor();
                            objTextEditor._objTextbox = objTextBoxCurrent;
                            // The editor hands its text back to EditText through this delegate.
                            objTextEditor.delLoadText = new TextEditor.LoadText(EditText);
                            if (objWindowCurrent != null)
                            {
                                objTextEditor.Owner = objWindowCurrent;
                            }
                            objTextEditor.Topmost = true;
                            // ShowDialog blocks until the editor closes.
                            objTextEditor.ShowDialog();
                        }
                    }                    
                }
            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
            }

        }
        #endregion
        #region EditText
        /// <summary>
        /// Writes the editor's text into the remembered text box and selects it. A changed text
        /// raises the shared pending-change flag. An unchanged text clears the flag again if it was
        /// clear before the editor opened, so a round trip with no edit leaves no pending change,
        /// while a flag that was already set stays set.
        /// </summary>
        private void EditText(string input)
        {
            bool boolTextChange = false;
            try
            {
                // The comparison runs before the assignment, so a changed text can be told apart
                // from a round trip with the same text.
                if (objTextBoxCurrent.Text != input)
                {
                    boolTextChange = true;
                }
                objTextBoxCurrent.Text = input;
                
                objTextBoxCurrent.SelectAll();

                if (boolTextChange)
                {
                    GsControlUpdated.boolUpdate = true;
                }
                else
                {
                    if (!boolEditorChange)
                    {
                        GsControlUpdated.boolUpdate = boolEditorChange;
                    }
                }

            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
            }
        }
        #endregion

        #region CheckBox_Click
        /// <summary>
        /// Same forwarding, for check-box clicks from the generated templates.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            Type objCurrentWndType = null;
            MethodInfo objMethodInfo;
            try
            {
                objCurrentWndType = objWindowCurrent.GetType();
                objMethodInfo = objCurrentWndType.GetMethod("CheckBox_Click", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic);

                if (objMethodInfo != null)
                {
                    objMethodInfo.Invoke(objWindowCurrent, new object[] { sender, e });
                }
            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
            }
            finally
            {
                objCurrentWndType = null;
                objMethodInfo = null;
            }
        }
        #endregion

        #region ExportExcell

        /// <summary>
        /// Exports the table behind the grid's selected row, ordered by the grid's first sort
        /// description. With no row selected, or a selection that is not a DataRowView, nothing is
        /// exported.
        /// </summary>
        public void ExportExcell(DataGrid objDataGrid, string stringTitle)
        {
            try
            {
                if (objDataGrid.SelectedItem is DataRowView)
                {
                    DataTable dataToPrint = (objDataGrid.SelectedItem as DataRowView).Row.Table;
                    DataView dataView = new DataView(dataToPrint);
                    DataTable datacurrent = new DataTable();
                    // Setting Sort on the table's DefaultView changes that shared view, so any
                    // binding to it is re-sorted as well.
                    dataView = dataToPrint.DefaultView;
                    // Only the first sort description is carried over; any later ones are dropped.
                    if (objDataGrid.Items.SortDescriptions.Count > 0)
                    {
                        if (objDataGrid.Items.SortDescriptions[0].Direction == ListSortDirection.Ascending)
                        {
                            dataView.Sort = objDataGrid.Items.SortDescriptions[0].PropertyName + " ASC";
                        }
                        else
                        {
                            dataView.Sort = objDataGrid.Items.SortDescriptions[0].PropertyName + " DESC";
                        }
                    }




                    // ToTable copies the rows in view order and applies the view's current
                    // RowFilter as well as its sort.
                    datacurrent = dataView.ToTable();




                    PrepareExcelByOLEDB(new DataTable[] { datacurrent }, new DataGrid[] { objDataGrid }, stringTitle);
                }
            }
            catch (InvalidOperationException exception)
            {
                ShowException(exception);
                exception = null;
            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
            }

        }


        #region ExportExcell
        /// <summary>
        /// Same as the overload above, for a table passed in directly; setting the sort changes
        /// that table's DefaultView in the same way.
        /// </summary>
        public void ExportExcell(DataTable objDataTableExcel , DataGrid objDataGrid, string stringTitle)
        {
            try
            {
                  
                    DataView dataView = new DataView(objDataTableExcel);
                    DataTable datacurrent = new DataTable();
                    dataView = objDataTableExcel.DefaultView;
                    if (objDataGrid.Items.SortDescriptions.Count > 0)
                    {
                        if (objDataGrid.Items.SortDescriptions[0].Direction == ListSortDirection.Ascending)
                        {
                            dataView.Sort = objDataGrid.Items.SortDescriptions[0].PropertyName + " ASC";
                        }
                        else
                        {
                            dataView.Sort = objDataGrid.Items.SortDescriptions[0].PropertyName + " DESC";
                        }
                    }

                    datacurrent = dataView.ToTable();

                    PrepareExcelByOLEDB(new DataTable[] { datacurrent }, new DataGrid[] { objDataGrid }, stringTitle);
            }
            catch (InvalidOperationException exception)
            {
                ShowException(exception);
                exception = null;
            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
            }

        }
        #endregion
        #endregion

        #region PrepareExcelByOLEDB
        /// <summary>
        /// Merges the tables into a schema copy of the first one, then picks the export columns
        /// from the grids. A column is used when its SortMemberPath exists in the merged table and
        /// is not DOCUMENT_ATTACHED, and its width is positive or prints as NaN. Each used column's
        /// caption becomes its grid header, and its name is recorded with its CLR type name.
        /// Nothing is exported when no column qualifies or either array is null.
        /// </summary>
        public void PrepareExcelByOLEDB(DataTable[] objDataTables, DataGrid[] objGridViews, string stringExportName)
        {
            try
            {
                DataTable dtSource = new DataTable();
                if (objDataTables != null && objGridViews != null)
                {
                    NameValueCollection nameValueCollection = new NameValueCollection();
                    // The first table must be present, since its clone fixes the schema;
                    // MissingSchemaAction.Ignore drops any column found only in later tables.
                    dtSource = objDataTables[0].Clone();
                    foreach (DataTable dtTemp in objDataTables)
                    {
                        if (dtTemp != null)
                            dtSource.Merge(dtTemp, false, MissingSchemaAction.Ignore);
                    }

                    foreach (DataGrid objDataGrid in objGridViews)
                    {
                        foreach (DataGridColumn objGridViewColumn in objDataGrid.Columns)
                        {
                            if (objGridViewColumn.SortMemberPath != null)
                            {

                                // Columns with a zero width are left out of the export.
                                if (!(objGridViewColumn.Width.Value > 0) && objGridViewColumn.Width.ToString() != "NaN")
                                {
                                    continue;
                                }

                                if (objGridViewColumn.SortMemberPath != "DOCUMENT_ATTACHED" && dtSource.Columns.Contains(objGridViewColumn.SortMemberPath))
                                {
                                    dtSource.Columns[objGridViewColumn.SortMemberPath].Caption = objGridViewColumn.Header.ToString();
                                    // NameValueCollection keeps insertion order, which becomes the
                                    // sheet's column order. Adding a name twice, as when two grids
                                    // share a column, joins the type names with a comma, as in
                                    // System.Decimal,System.Decimal, so that column is exported as
                                    // text.
                                    nameValueCollection.Add(objGridViewColumn.SortMemberPath, dtSource.Columns[objGridViewColumn.SortMemberPath].DataType.ToString());
                                }
                            }
                        }
                    }
                    if (nameValueCollection != null && nameValueCollection.Count > 0)
                    {
                        ExportDataToExcel(nameValueCollection, dtSource, stringExportName);
                    }
                }
            }
            catch (Exception exception)
            {
                ShowException(exception);
            }
        }
        #endregion

        #region ExportDataToExcel
        /// <summary>
        /// Writes the columns and rows to ExportPath plus stringExportName plus .xls through the
        /// Jet 4.0 OLE DB provider, then opens the file with its associated program. ExportPath is
        /// joined without a separator, so it must end with one, and the folder is created if
        /// missing.
        /// </summary>
        public void ExportDataToExcel(NameValueCollection objNameValueCollection, DataTable objDataTableFinal, string stringExportName)
        {
            try
            {
                if (!Directory.Exists(System.Configuration.ConfigurationManager.AppSettings["ExportPath"].ToString()))
                {
                    Directory.CreateDirectory(System.Configuration.ConfigurationManager.AppSettings["ExportPath"].ToString());
                }
                OleDbConnection objOleDbConnection;
                OleDbCommand objOleDbCommand;
                OleDbCommand objOleDbCommandCurrent;



                string stringQeury;
                string stringInsert;
                string stringInsertCurrent;
                string stringColumnName;
                string stringDataType;

                string stringFilePath = System.Configuration.ConfigurationManager.AppSettings["ExportPath"].ToString() + stringExportName;

                // An earlier export of the same name is deleted, so each export starts from a
                // fresh workbook.
                if(System.IO.File.Exists(stringFilePath + ".xls"))
                {
                 System.IO.File.Delete(stringFilePath + ".xls");
                }
                
               
                
                objOleDbConnection = new OleDbConnection();

                // The extended properties select the .xls workbook format with HDR=Yes, so the
                // first sheet row holds the column names. The CREATE TABLE below creates both the
                // file and its Sheet0 sheet.
                objOleDbConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + stringFilePath + ".xls; Extended Properties='Excel 8.0;HDR=Yes'";


                objOleDbConnection.Open();

                stringQeury = "CREATE table Sheet0(";
                stringInsert = "INSERT INTO Sheet0 (";
                stringInsertCurrent = "";

                foreach (string stringKey in objNameValueCollection.Keys)
                {
                    stringColumnName = stringKey;
                    stringDataType = objNameValueCollection[stringColumnName];
                    // Sheet column names come from the captions that PrepareExcelByOLEDB set to
                    // the grid headers. FilterColumnConditions renames a few words first, then
                    // spaces, dots, quotes and hyphens are removed and slashes become underscores,
                    // so "Unit Price/Qty." becomes UnitPrice_Qty.
                    stringColumnName = objDataTableFinal.Columns[stringColumnName].Caption.Trim();
                    stringColumnName = FilterColumnConditions(stringColumnName);
                    stringColumnName = stringColumnName.Replace(" ", "").Replace(".", "").Replace("'", "").Replace("/","_").Replace("-","");
                    stringInsert = stringInsert + stringColumnName + ",";
                    // Decimal columns become number columns; all others become varchar(100).
                    if (stringDataType.ToUpper() == "SYSTEM.DECIMAL")
                    {
                        stringQeury = stringQeury + stringColumnName + " number ";
                    }
                    else
                    {
                        stringQeury = stringQeury + stringColumnName + " varchar(100) ";
                    }

                    // A separator follows each non-empty name, and the last one is trimmed off
                    // after the loop.
                    if (stringColumnName.Trim().Length > 0)
                    {
                        stringQeury += ", ";
                    }

                }
                stringQeury = stringQeury.Trim();
                // Removes the comma left after the last column before the column list is closed.
                if (stringQeury.Substring(stringQeury.Length - 1) == ",")
                {
                    stringQeury = stringQeury.Remove(stringQeury.Length - 1, 1);
                }
                stringQeury += ")";
                objOleDbCommand = new OleDbCommand(stringQeury, objOleDbConnection);
                objOleDbCommand.ExecuteNonQuery();
                
                // One INSERT runs per row with positional ? placeholders. OLE DB binds parameters
                // by position, so the @p names only need to be distinct, and values follow the
                // same key order as the column list.
                for (int intRowIndex = 0; intRowIndex <= objDataTableFinal.Rows.Count-1; intRowIndex++)
                {
                    stringInsertCurrent = stringInsert;
                    // Each row starts from the shared column list with its trailing comma removed.
                    stringInsertCurrent = stringInsertCurrent.Remove(stringInsertCurrent.Length - 1, 1);
                    stringInsertCurrent += ") VALUES ( ";
                    DataRow drNewRow = objDataTableFinal.Rows[intRowIndex];
                    objOleDbCommandCurrent = new OleDbCommand();
                    objOleDbCommandCurrent.Connection = objOleDbConnection;
                    foreach (string stringKey in objNameValueCollection.Keys)
                    {
                        stringDataType = objNameValueCollection[stringKey];
                        stringInsertCurrent = stringInsertCurrent + "?,";
                        if (stringDataType.ToUpper() == "SYSTEM.DECIMAL")
                        {
                            // Decimal values are passed with their own type; all others are passed
                            // as trimmed text with single quotes stripped.
                            objOleDbCommandCurrent.Parameters.AddWithValue("@p" + objOleDbCommandCurrent.Parameters.Count.ToString(), drNewRow[stringKey]);
                        }
                        else
                        {
                            objOleDbCommandCurrent.Parameters.AddWithValue("@p" + objOleDbCommandCurrent.Parameters.Count.ToString(), drNewRow[stringKey].ToString().Replace("'", "").Trim());
                        }
                    }
                    stringInsertCurrent = stringInsertCurrent.Remove(stringInsertCurrent.Length - 1, 1);
                    stringInsertCurrent += ")";
                    objOleDbCommandCurrent.CommandText = stringInsertCurrent;
                    objOleDbCommandCurrent.ExecuteNonQuery();
                }
                objOleDbConnection.Close();
                // Process.Start on the file path opens it with the program registered for .xls
                // files.
                Process.Start(stringFilePath + ".xls");
            }
            catch (Exception exception)
            {
                ShowException(exception);
            }
        }
        /// <summary>
        /// Renames three captions, ignoring case: Currency to CurrencyID, Size to StockSize, Delete
        /// to Del. Other text is returned as given, and a null input is shown and gives null.
        /// </summary>
        private string FilterColumnConditions(string stringInput)
        {
            try
            {
                if (stringInput.Trim().Length > 0)
                {
                    if (stringInput.ToUpper() == "CURRENCY")
                    {
                        stringInput = "CurrencyID";
                    }
                    else if (stringInput.ToUpper() == "SIZE")
                    {
                        stringInput = "StockSize";
                    }
                    else if (stringInput.ToUpper() == "DELETE")
                    {
                        stringInput = "Del";
                    }
                }
                return stringInput;
            }
            catch (Exception exception)
            {
                ShowException(exception);
                return null;
            }
        }
        #endregion

        #region LoadData
        /// <summary>
        /// Rebinds the grid to the table's default view with every column editable, then selects
        /// intIndex when it is in range, otherwise the first row if there is one. The header check
        /// box is checked only when the table has rows and all of them have delmark Y: three rows
        /// all Y gives checked, and an empty table gives unchecked. The table needs a delmark
        /// column whenever a check box is passed.
        /// </summary>
        public void LoadData(DataGrid objDataGrid, DataTable objDataTableSave, CheckBox objCheckBoxUserHeader, Int32 intIndex)
        {
            

            try
            {
                foreach (DataGridColumn objColumn in objDataGrid.Columns)
                {
                    objColumn.IsReadOnly = false;
                }
                objDataGrid.ItemsSource = CollectionViewSource.GetDefaultView(objDataTableSave);

                if (intIndex >= 0 && intIndex < objDataGrid.Items.Count)
                {
                    objDataGrid.SelectedIndex = intIndex;
                }
                else if (objDataGrid.Items.Count > 0)
                {
                    objDataGrid.SelectedIndex = 0;
                }

                if (objCheckBoxUserHeader != null)
                {
                    // Select with delmark = 'Y' counts the marked rows; equality with Rows.Count
                    // means every row is marked.
                    if (objDataTableSave.Rows.Count > 0 && objDataTableSave.Rows.Count == objDataTableSave.Select("delmark = 'Y'").Length)
                    {
                        objCheckBoxUserHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxUserHeader.IsChecked = false;
                    }
                }

                ScrollIntoViewRecord(objDataGrid);
            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
            }
        }
        #endregion

        #region LoadData
        /// <summary>
        /// Like LoadData, but the row to select is the first one whose stringColumnID matches
        /// stringValue under a LIKE filter. The value has its quotes doubled, null becomes an empty
        /// pattern, and without * or % in the value LIKE compares for equality. The chosen index is
        /// the row's table position, so it points at the right grid row only while the default view
        /// is unsorted and unfiltered.
        /// </summary>
        public void LoadDatas(DataGrid objDataGrid, DataTable objDataTableSave, CheckBox objCheckBoxUserHeader,string stringColumnID,string stringValue)
        {


            try
            {
                foreach (DataGridColumn objColumn in objDataGrid.Columns)
                {
                    objColumn.IsReadOnly = false;
                }
                objDataGrid.ItemsSource = CollectionViewSource.GetDefaultView(objDataTableSave);
                Int32 Value;
                DataRow[] objRow = objDataTableSave.Select(stringColumnID + " Like '" + (stringValue ?? "").Replace("'", "''") + "'");



                if (objRow.Length > 0)
                {
                    Value = objDataTableSave.Rows.IndexOf(objRow[0]);

                    objDataGrid.SelectedIndex = Value;
                }
                else if (objDataGrid.Items.Count > 0)
                {
                    objDataGrid.SelectedIndex = 0;
                }

                // UpdateLayout generates the row containers before the check box is updated and
                // the selection is scrolled into view.
                objDataGrid.UpdateLayout();

                if (objCheckBoxUserHeader != null)
                {
                    if (objDataTableSave.Rows.Count > 0 && objDataTableSave.Rows.Count == objDataTableSave.Select("delmark = 'Y'").Length)
                    {
                        objCheckBoxUserHeader.IsChecked = true;
                    }
                    else
                    {
                        objCheckBoxUserHeader.IsChecked = false;
                    }
                }

                ScrollIntoViewRecord(objDataGrid);
            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
            }
        }
        #endregion

        #region WindowHeight
        /// <summary>
        /// Caps the window height at the maximized primary-screen height when the OS version string
        /// contains "Windows NT 5", and at 10 less on any other system.
        /// </summary>
        public void WindowHeight(Window objCurrentWindow)
        {
            try
            {
                if (Environment.OSVersion.VersionString.Contains("Microsoft Windows NT 5"))
                {
                    objCurrentWindow.MaxHeight = SystemParameters.MaximizedPrimaryScreenHeight;
                    
                }
                else
                {
                    objCurrentWindow.MaxHeight = SystemParameters.MaximizedPrimaryScreenHeight  - 10;                     
                }

            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
            }
        }
        #endregion

        #region ShowTaskbar
        /// <summary>
        /// Hides the owner and moves the taskbar entry from it to this window; a window without an
        /// owner is left alone. Pair it with ParentShowInTaskbar in the window's Closing handler so
        /// that the owner comes back.
        /// </summary>
        public void ShowTaskbar(Window objCurrentWindow)
        {
            try
            {
                if (objCurrentWindow.Owner != null)
                {
                    objCurrentWindow.Owner.Hide();
                    // While the owner is hidden, only this window shows in the taskbar.
                    objCurrentWindow.Owner.ShowInTaskbar = false;
                    objCurrentWindow.ShowInTaskbar = true;
                }
            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
            }
        }
        #endregion

        #region ParentShowInTaskbar
        /// <summary>
        /// Shows the owner and its taskbar entry again when this window is really closing. A
        /// cancelled close leaves the owner hidden, so the still-open window keeps the taskbar
        /// entry.
        /// </summary>
        public void ParentShowInTaskbar(Window objCurrentWindow, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (objCurrentWindow.Owner != null && !e.Cancel)
                {
                    objCurrentWindow.Owner.Show();
                    objCurrentWindow.Owner.ShowInTaskbar = true;
                }
            }
            catch (Exception exception)
            {
                ShowException(exception);
                exception = null;
            }
        }
        #endregion
    }
}
