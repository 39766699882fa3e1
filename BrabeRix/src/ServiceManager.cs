/*
 * A WPF window that reads and switches the interface and process status of a sync service through
 * a clsServerSettings object. The constructor builds that object from values parsed out of the
 * window's Tag. Window_Loaded shows the current status pair in two labels and sets the buttons and
 * the ellipse indicator to match. The Start and Stop buttons write a fixed pair and update the
 * controls only when the call reports "SUCCESS"; otherwise the returned result array is shown
 * through CommonFunctions. If construction fails, objServiceManager stays null and later handlers
 * end in their catch blocks.
 */
using System;
using System.Windows;

namespace BrabeRix {
    
    
    /// <summary>
    /// ServiceManager
    /// </summary>
    public partial class ServiceManager : System.Windows.Window {
        
        private Evtaren.G8Proxy.Server.clsServerSettings objServiceManager;
        private CommonFunctions objCommonFunctions;
        /// <summary>
        /// Replaced by GetSyncStatus; index 0 holds the interface status and index 1 the process
        /// status, as Window_Loaded reads them.
        /// </summary>
        private string[] stringServiceStatus = new string[2];
        /// <summary>
        /// Outcome code of the latest service call; only the exact text "SUCCESS" is treated as
        /// success.
        /// </summary>
        private string stringStatus = string.Empty;
        /// <summary>
        /// Details of the latest call, passed to ShowErrorMessage when the outcome is not
        /// "SUCCESS"; each call replaces the array through its out parameter.
        /// </summary>
        private string[] stringResult = new string[7];

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceManager"></see> class.
        /// </summary>
        public ServiceManager() {
            // Created before the try block so the catch can report any failure through it.
            this.objCommonFunctions = new CommonFunctions();
            try {
                this.InitializeComponent();
                // The Tag is read only after InitializeComponent; if it is null, ToString throws
                // and the catch reports it.
                String[] stringParameter = this.objCommonFunctions.StringInfo(this.Tag.ToString());
                // Removes every occurrence of "Server" from the first value, so "MainServer"
                // becomes "Main".
                stringParameter[0] = stringParameter[0].Replace("Server", "");
                this.objServiceManager = new Evtaren.G8Proxy.Server.clsServerSettings(stringParameter);
            }
            catch (Exception exception) {
                this.objCommonFunctions.ShowException(exception);
                exception = null;
            }
        }

        /// <summary>
        /// Displays the existing values of Interface status and Process status into the respective fields
        /// </summary>
        /// <param name="sender">Window displayed - Service manager</param>
        /// <param name="e">Event to perform action on loading the window</param>
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            try {
                this.stringServiceStatus = this.objServiceManager.GetSyncStatus(out this.stringStatus, out this.stringResult);
                if (this.stringStatus == "SUCCESS") {
                    this.lblStatus.Content = this.stringServiceStatus[0].ToString();
                    this.lblProcess.Content = this.stringServiceStatus[1].ToString();
                    // Compares the label text just assigned; only "Available" together with
                    // "Started" counts as running, and any other pair enables Start instead.
                    if (this.lblStatus.Content.ToString() == "Available" && this.lblProcess.Content.ToString() == "Started") {
                        this.btnStart.IsEnabled = false;
                        this.btnStop.IsEnabled = true;
                    }
                    else {
                        this.btnStart.IsEnabled = true;
                        this.btnStop.IsEnabled = false;
                        // The ellipse marks the running state; it is shown again only by
                        // BtnStart_Click.
                        this.ellipse.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
                else {
                    this.objCommonFunctions.ShowErrorMessage(this.stringResult);
                }
            }
            catch(Exception exception) {
                this.objCommonFunctions.ShowException(exception);
                exception = null;
            }
        }

        /// <summary>
        /// Close the window - Service manager
        /// </summary>
        /// <param name="sender">Service manager window</param>
        /// <param name="e">To close the window on Escape event</param>
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            try {
                if (e.Key == System.Windows.Input.Key.Escape) {
                    this.Close();
                }
            }
            catch (Exception exception) {
                this.objCommonFunctions.ShowException(exception);
                exception = null;
            }
        }

        /// <summary>
        /// Clears the memory while window closing
        /// </summary>
        /// <param name="sender">Window - Service manager</param>
        /// <param name="e">Window closed event</param>
        private void WindowServiceManagers_Closed(object sender, EventArgs e) {
            try {
                // Drops the settings object and status buffers once the window has closed.
                this.objServiceManager = null;
                this.stringServiceStatus = null;
                this.stringStatus = null;
                this.stringResult = null;
            }
            catch (Exception exception) {
                this.objCommonFunctions.ShowException(exception);
                exception = null;
            }
        }

        /// <summary>
        /// Available and started the services
        /// </summary>
        /// <param name="sender">Start button</param>
        /// <param name="e">On click event</param>
        private void BtnStart_Click(object sender, RoutedEventArgs e) {
            // The wait cursor is set outside the try, and the arrow cursor is restored after the
            // catch, so it comes back whether the call succeeds, fails or throws.
            this.Cursor = System.Windows.Input.Cursors.Wait;
            try {
                // The new status is written before the UI changes; on failure the labels and
                // buttons keep the last known state.
                this.objServiceManager.UpdateSyncStatus("Available", "Started", out this.stringStatus, out this.stringResult);
                if (this.stringStatus == "SUCCESS") {
                    this.btnStart.IsEnabled = false;
                    this.btnStop.IsEnabled = true;
                    this.lblStatus.Content = "Available";
                    this.lblProcess.Content = "Started";
                    // Shows the indicator if Window_Loaded hid it.
                    if (this.ellipse.Visibility != System.Windows.Visibility.Visible) {
                        this.ellipse.Visibility = System.Windows.Visibility.Visible;
                    }
                }
                else {
                    this.objCommonFunctions.ShowErrorMessage(this.stringResult);
                }
            }
            catch (Exception exception) {
                this.objCommonFunctions.ShowException(exception);
                exception = null;
            }
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        /// <summary>
        /// Unavailable and Stopped the services
        /// </summary>
        /// <param name="sender">Stop button</param>
        /// <param name="e">On click event</param>
        private void BtnStop_Click(object sender, RoutedEventArgs e) {
            this.Cursor = System.Windows.Input.Cursors.Wait;
            try {
                // "UnAvailable" differs from "Available", so a later Window_Loaded takes its else
                // branch and enables Start.
                this.objServiceManager.UpdateSyncStatus("UnAvailable", "Stopped", out this.stringStatus, out this.stringResult);
                if (this.stringStatus == "SUCCESS") {
                    this.btnStart.IsEnabled = true;
                    this.btnStop.IsEnabled = false;
                    this.lblStatus.Content = "UnAvailable";
                    this.lblProcess.Content = "Stopped";
                    // Hides the indicator, matching the not-running branch of Window_Loaded.
                    this.ellipse.Visibility = System.Windows.Visibility.Hidden;
                }
                else {
                    this.objCommonFunctions.ShowErrorMessage(this.stringResult);
                }
            }
            catch (Exception exception) {
                this.objCommonFunctions.ShowException(exception);
                exception = null;
            }
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }
    }
}
