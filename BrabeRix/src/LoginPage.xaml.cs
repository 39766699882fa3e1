/*
 * Runs a WPF login window in which the user picks an application, enters a user ID and password,
 * and presses OK to have a server settings proxy validate them. On success the handler stores the
 * user ID and two values from the returned array in static fields of CommonFunctions. It then
 * reads system variables to set a list-view number format and the date and time fields of
 * DateTimeValueConverter, creates MainWindow by reflection and closes itself. Attempts are counted
 * in a static counter, and the application shuts down once an unsuccessful press finds it above
 * two. The application box is checked against a server directory list when it loses focus, and a
 * double-click offers a pick list from the same list; both map the chosen name to an application
 * ID through appSettings.
 */
using System;
using System.CodeDom.Compiler;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Evtaren.UserControls;

namespace BrabeRix
{
    public partial class LogInPage : Window
    {
        /// <summary>
        /// Static, so it is shared by every LogInPage instance; the constructor resets it to zero,
        /// so each new login window starts with a fresh allowance of attempts.
        /// </summary>
        static int intPasswordCount;
        /// <summary>
        /// Created in the constructor and used by every handler for window sizing, message display
        /// and turning the window's Tag string into connection settings.
        /// </summary>
        CommonFunctions objCommonFunctions;

        /// <summary>
        /// InitializeComponent must run before any named control is touched. An
        /// InvalidOperationException is shown directly in a message box, while other exceptions go
        /// through ShowException.
        /// </summary>
        public LogInPage()
		{
            try
            {
                InitializeComponent();
                intPasswordCount = 0;
                objCommonFunctions = new CommonFunctions();
                objCommonFunctions.WindowHeight(this);
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message, "Exception", MessageBoxButton.OK, MessageBoxImage.Stop);
                ex = null;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }
        #region Page Event Handlers
        /// <summary>
        /// Clears the static user ID and password so that values from an earlier login do not carry
        /// into this one, then puts the caret in the user name box.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                CommonFunctions.stringUserID = null;
                CommonFunctions.stringPassword = null;
                this.txtUserName.Focus();
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }
        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
        }
        private void Page_StateChanged(object sender, EventArgs e)
        {
        }
        #endregion
        #region Control Event Handlers
        /// <summary>
        /// Validates the entered credentials against the server and, on success, loads display
        /// formats and opens the main window; every outcome ends with the shutdown check and the
        /// cursor reset in finally.
        /// </summary>
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            string stringServerLoginStatus = "";
            string stringServerLoginRemarks;
            string[] stringArrayErrorMessages, stringArrayMachineCache;
            Evtaren.G8Proxy.Server.clsServerSettings objclsServerSettings = null;
            Type typeMainWindow;
            object objMainWindow;
            bool blLogin = false;
            try
            {
                this.Cursor = Cursors.Wait;
                // All three fields must be non-blank. User name and application ID are trimmed,
                // but the password is not, so a password made only of spaces still counts as
                // entered.
                if (txtUserName.Text.Trim().Length > 0 && password.Password.Length > 0 && txtApplicationID.Text.Trim().Length > 0)
                {
                    // The Tag string is turned into an array by StringInfo, and the word "Server"
                    // is removed from its first element before the settings object is built from
                    // it.
                    stringArrayMachineCache = objCommonFunctions.StringInfo(this.Tag.ToString());
                    stringArrayMachineCache[0] = stringArrayMachineCache[0].Replace("Server", "");
                    objclsServerSettings = new Evtaren.G8Proxy.Server.clsServerSettings(stringArrayMachineCache);
                    // The counter rises before the server call, so attempts that fail to connect
                    // or throw still count toward the limit.
                    intPasswordCount++;
                    // A missing AuthenticationID key makes ToString throw a
                    // NullReferenceException, which ends in the catch block below after the
                    // attempt has already been counted.
                    stringServerLoginRemarks = objclsServerSettings.ValidateLoginServer(txtUserName.Text.Trim(), password.Password, System.Configuration.ConfigurationManager.AppSettings["AuthenticationID"].ToString(), out stringServerLoginStatus, out stringArrayErrorMessages);
                    // The outcome is chosen from the remarks string together with the first
                    // entries of the returned array; a null remark with no first entry is treated
                    // as a failed connection.
                    if (stringServerLoginRemarks == null && stringArrayErrorMessages[0] == null)
                    {
                        MessageBox.Show("connection to server failed", "Error", MessageBoxButton.OK, MessageBoxImage.Stop);
                        txtUserName.Focus();
                    }
                    else if (stringServerLoginRemarks == "SUCCESS" && stringArrayErrorMessages[0] == null)
                    {
                        // A SUCCESS remark with an empty first entry cannot proceed, because the
                        // success path needs the impersonation user from that entry.
                        MessageBox.Show("Error in accessing through impersonate account", "Error", MessageBoxButton.OK, MessageBoxImage.Stop);
                        txtUserName.Focus();
                    }
                    else if (stringServerLoginRemarks == "SUCCESS" && stringArrayErrorMessages[0] != null)
                    {
                        // On success, entries 0 and 1 carry the impersonation user and its
                        // password rather than errors. The counter is reset, and the flag is set
                        // so the shutdown check below is skipped.
                        intPasswordCount = 0;
                        blLogin = true;
                        CommonFunctions.stringUserID = txtUserName.Text.Trim();
                        CommonFunctions.stringImperUserID = stringArrayErrorMessages[0];
                        CommonFunctions.stringPassword = stringArrayErrorMessages[1];
                        Evtaren.G8Proxy.Server.SystemVariables objSystemVariables = new Evtaren.G8Proxy.Server.SystemVariables(objCommonFunctions.StringInfo(null));
                        DataTable dataTableSystemVariables = objSystemVariables.Search(out stringServerLoginRemarks, out stringArrayErrorMessages);
                        if (dataTableSystemVariables != null && dataTableSystemVariables.Rows.Count > 0)
                        {
                            // The row whose id equals AuthenticationID is preferred, with the
                            // first row as fallback. With rows A and B and AuthenticationID B, row
                            // B's qtyFormat is used; with AuthenticationID C, row A's is used.
                            DataRow[] dataRowSystemVariables = dataTableSystemVariables.Select("id ='" + System.Configuration.ConfigurationManager.AppSettings["AuthenticationID"].ToString() + "'");
                            if (dataRowSystemVariables.Length > 0)
                            {
                                CommonFunctions.stringListviewNumberFormat = dataRowSystemVariables[0]["qtyFormat"].ToString();
                            }
                            else
                            {
                                CommonFunctions.stringListviewNumberFormat = dataTableSystemVariables.Rows[0]["qtyFormat"].ToString();
                            }
                            if (dataRowSystemVariables.Length > 0)
                            {
                                // The dateTimeFormat from the same chosen row is passed to
                                // GetDateTimeFormats. The table variable and the out variables are
                                // reused for its result.
                                dataTableSystemVariables = objclsServerSettings.GetDateTimeFormats(dataRowSystemVariables[0]["dateTimeFormat"].ToString(), out stringServerLoginRemarks, out stringArrayErrorMessages);
                            }
                            else
                            {
                                dataTableSystemVariables = objclsServerSettings.GetDateTimeFormats(dataTableSystemVariables.Rows[0]["dateTimeFormat"].ToString(), out stringServerLoginRemarks, out stringArrayErrorMessages);
                            }
                            if (dataTableSystemVariables != null && dataTableSystemVariables.Rows.Count > 0)
                            {
                                // Copies the patterns from the first returned row into static
                                // converter fields; if the lookup returns no rows, the converter
                                // keeps whatever values it already had.
                                DateTimeValueConverter.stringDateFormat = dataTableSystemVariables.Rows[0]["shortDatePattern"].ToString();
                                DateTimeValueConverter.stringTimeFormat = dataTableSystemVariables.Rows[0]["timePattern"].ToString();
                                DateTimeValueConverter.stringTimeSeparator = dataTableSystemVariables.Rows[0]["timeSeparator"].ToString();
                                DateTimeValueConverter.stringAMSymbol = dataTableSystemVariables.Rows[0]["amSymbol"].ToString();
                                DateTimeValueConverter.stringPMSymbol = dataTableSystemVariables.Rows[0]["pmSymbol"].ToString();
                            }
                            // Type.GetType with a bare name only searches the calling assembly and
                            // the core library. If it returns null, no main window opens, yet this
                            // window still closes.
                            typeMainWindow = Type.GetType("BrabeRix.MainWindow");
                            if (typeMainWindow != null)
                            {
                                objMainWindow = Activator.CreateInstance(typeMainWindow);
                                ((Window)objMainWindow).Show();
                            }
                            objMainWindow = null;
                            // Closing happens only inside the branch where system variables
                            // returned rows; otherwise the credentials stay stored and the login
                            // window remains open.
                            this.Close();
                        }
                    }
                    else if (stringServerLoginRemarks == "FAILED" && stringArrayErrorMessages[1] != null)
                    {
                        // Shows the server's message from entry 1. Only the exact text "Invalid
                        // Password." sends focus to the password box with its text selected; any
                        // other message sends it to the user name box.
                        MessageBox.Show(stringArrayErrorMessages[1].ToString(), "Error", MessageBoxButton.OK, MessageBoxImage.Stop);
                        if (stringArrayErrorMessages[1].ToString() == "Invalid Password.")
                        {
                            password.Focus();
                            password.SelectAll();
                        }
                        else
                        {
                            txtUserName.Focus();
                        }
                    }
                    else if (stringServerLoginRemarks == null && stringArrayErrorMessages[0] != null)
                    {
                        // These two WCF exception type names, reported in entry 0, are mapped to a
                        // single connection message; any other error array goes to
                        // ShowErrorMessage.
                        if (stringArrayErrorMessages[0] == "System.ServiceModel.EndpointNotFoundException" || stringArrayErrorMessages[0] == "System.ServiceModel.ServiceActivationException")
                        {
                            MessageBox.Show("Connection to the Application Server is Failed", "Error", MessageBoxButton.OK, MessageBoxImage.Stop);
                        }
                        else
                        {
                            objCommonFunctions.ShowErrorMessage(stringArrayErrorMessages);
                        }
                        txtUserName.Focus();
                    }
                }
                else if (txtApplicationID.Text.Trim().Length == 0)
                {
                    // Blank fields are checked in the order application, user ID, password, so
                    // only the first missing one is reported per press.
                    MessageBox.Show("Application should not be null", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtApplicationID.Focus();
                }
                else if (txtUserName.Text.Trim().Length == 0)
                {
                    MessageBox.Show("User ID should not be null", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtUserName.Focus();
                }
                else
                {
                    MessageBox.Show("Password should not be null", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    password.Focus();
                }
                // Runs after every press, including blank-field warnings. For example, two failed
                // attempts leave the count at 2, and a third failed attempt raises it to 3 and
                // shuts the application down.
                if (!blLogin && intPasswordCount > 2)
                {
                    MessageBox.Show("You have reached the maximum number of retry; Application will be closed in another few seconds.", "Error", MessageBoxButton.OK, MessageBoxImage.Stop);
                    Application.Current.Shutdown();
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                // Restores the arrow cursor on every exit path, including after an exception.
                this.Cursor = Cursors.Arrow;
                stringServerLoginStatus = null;
                stringArrayErrorMessages = null;
                stringServerLoginRemarks = null;
                objclsServerSettings = null;
                typeMainWindow = null;
                objMainWindow = null;
            }
        }
        /// <summary>
        /// Refreshes the Caps Lock warning on each key pressed in the password box. Return moves
        /// focus to the application box instead of submitting.
        /// </summary>
        private void Password_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (sender != null && sender == password)
                {
                    if (Console.CapsLock)
                    {
                        txtblkCapsIndicator.Text = "Caps Lock is on ! ";
                    }
                    else
                    {
                        txtblkCapsIndicator.Text = "";
                    }
                }
                if (e.Key == Key.Return)
                {
                    txtApplicationID.Focus();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Exception", MessageBoxButton.OK, MessageBoxImage.Stop);
                ex = null;
            }
        }
        /// <summary>
        /// Applies the same Caps Lock check when a box gains focus, so the warning is current on
        /// entering the password box; other senders are ignored.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender != null && sender == password)
                {
                    if (Console.CapsLock)
                    {
                        txtblkCapsIndicator.Text = "Caps Lock is on ! ";
                    }
                    else
                    {
                        txtblkCapsIndicator.Text = "";
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }
        /// <summary>
        /// Fetches the application directory from the server and shows it in a ListOfValues pick
        /// list, using "name" as the ID column and "AppName" as the display column. The pick list
        /// writes into txtApplicationID.
        /// </summary>
        private void TxtApplicationID_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            bool blHelpWindow = false;
            ListOfValues objListOfValues;
            DataTable dataTableApplication = null;
            Evtaren.G8Proxy.Server.AppPath objAppPath;
            string stringTemporaryApplication;
            string stringLOVStatus;
            string[] stringaryErrorMessages;
            try
            {
                this.Cursor = Cursors.Wait;
                // Keeps the text from before the pick list so that focus moves to the user name
                // box only when the selection actually changed it.
                stringTemporaryApplication = txtApplicationID.Text.Trim();
                objAppPath = new Evtaren.G8Proxy.Server.AppPath(objCommonFunctions.StringInfo(this.Tag.ToString()));
                dataTableApplication = objAppPath.GetDirectoryInfo(out stringLOVStatus, out stringaryErrorMessages);
                if (stringLOVStatus == "SUCCESS")
                {
                    //To avoid multiple instance of help window
                    blHelpWindow = CommonFunctions.ShowSingleWindow("wndHelpWindow");
                    // The list opens only if no help window is already showing and the server
                    // returned a table.
                    if (!blHelpWindow && dataTableApplication != null)
                    {
                        objListOfValues = new ListOfValues();
                        objListOfValues.Owner = this;
                        objListOfValues._objDataTable = dataTableApplication;
                        objListOfValues._stringID = "name";
                        objListOfValues._stringName = "AppName";
                        objListOfValues._objGsTextBox = txtApplicationID;
                        objListOfValues.Width = 400;
                        objListOfValues.Height = 300;
                        objListOfValues.ShowDialog();

                        // appSettings is keyed by the application name itself; a name with no
                        // matching key leaves stringApplicationID unchanged.
                        if (System.Configuration.ConfigurationManager.AppSettings[txtApplicationID.Text.Trim()] != null)
                        {
                            CommonFunctions.stringApplicationID = System.Configuration.ConfigurationManager.AppSettings[txtApplicationID.Text.Trim()].ToString();
                        }
                        if (stringTemporaryApplication != txtApplicationID.Text.Trim())
                        {
                            txtUserName.Focus();
                        }
                    }
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(stringaryErrorMessages);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            finally
            {
                objListOfValues = null;
                dataTableApplication = null;
                objAppPath = null;
                stringTemporaryApplication = null;
                stringLOVStatus = null;
                stringaryErrorMessages = null;
                this.Cursor = Cursors.Arrow;
            }
        }
        private void TextBlock_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }
        /// <summary>
        /// Checks the application name as focus leaves its box, skipping the check when the box is
        /// blank. Marking the event handled cancels the focus change, so focus stays until a listed
        /// name is entered.
        /// </summary>
        private void TxtApplicationID_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            DataTable dataTableApplication = null;
            Evtaren.G8Proxy.Server.AppPath objAppPath;
            string stringLOVStatus;
            string[] stringaryErrorMessages;
            try
            {
                this.Cursor = Cursors.Wait;
                if (txtApplicationID.Text.Trim().Length > 0)
                {
                    txtApplicationID.Text.Trim();
                    objAppPath = new Evtaren.G8Proxy.Server.AppPath(objCommonFunctions.StringInfo(this.Tag.ToString()));
                    dataTableApplication = objAppPath.GetDirectoryInfo(out stringLOVStatus, out stringaryErrorMessages);
                    if (stringLOVStatus == "SUCCESS")
                    {
                        // Single quotes are doubled for DataTable.Select filter syntax, so O'Brien
                        // becomes 'O''Brien'. A null table skips the check and falls through to
                        // the appSettings lookup.
                        if (dataTableApplication != null && dataTableApplication.Select("name ='" + txtApplicationID.Text.Trim().Replace("'", "''") + "'").Length == 0)
                        {
                            objCommonFunctions.ShowInformationMessage("Invalid Application");
                            e.Handled = true;
                        }
                        else
                        {
                            if (System.Configuration.ConfigurationManager.AppSettings[txtApplicationID.Text.Trim()] != null)
                            {
                                CommonFunctions.stringApplicationID = System.Configuration.ConfigurationManager.AppSettings[txtApplicationID.Text.Trim()].ToString();
                            }                           
                        }
                    }
                    else
                    {
                        // When the directory lookup fails, the error is shown but focus is not
                        // held, so the user can still leave the box.
                        objCommonFunctions.ShowErrorMessage(stringaryErrorMessages);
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
                dataTableApplication = null;
                objAppPath = null;
                stringLOVStatus = null;
                stringaryErrorMessages = null;
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion
    }
}
