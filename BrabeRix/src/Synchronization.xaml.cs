/*
 * Runs a one-shot synchronization of server data with the application database from a WPF window,
 * and reports the outcome in a status label and a message box. Pressing Start first sets the label
 * in the preview mouse handler; the Click handler then calls StartSyncronization on the UI thread,
 * so the window stays busy until every step returns. StartSyncronization loads the active
 * applications and business units and runs a fixed sequence of clsSyncProcess steps for each
 * enabled application paired with each business unit. Every step result is folded into the shared
 * stringSycStatus field, and the gateway status is updated only while that field is still
 * "SUCCESS". The background worker completion handler reads the same field to report a result.
 */
using System.Windows;
using System.Windows.Input;
using System.Data;
using Evtaren.G8Proxy.Server;
using SystemInformation = System.Windows.Forms.SystemInformation;
using System;
using System.ComponentModel;

namespace BrabeRix
{
    public partial class Synchronization : Window
    {
        #region Global Declaration

        /// <summary>
        /// Instantiating CommonFunctions 
        /// </summary>
        CommonFunctions objCommonFunctions = new CommonFunctions();

        /// <summary>
        /// Instantiating BackgroundWorker for Synchronization
        /// </summary>
        private BackgroundWorker objBackgroundWorker;

        /// <summary>
        /// Status string of the window
        /// </summary>
        private string stringStatus = string.Empty;

        /// <summary>
        /// Result set returned by the synchronization operations
        /// </summary>
        private string[] stringOutputResult = new string[7];

        /// <summary>
        /// Syncronization status string declaration
        /// </summary>
        private string stringSycStatus = "SUCCESS";

        #endregion

        #region Constructors
        /// <summary>
        /// For generic application this constructor has been used 
        /// </summary>
        public Synchronization()
        {
            // Any failure while building the XAML content is shown through CommonFunctions instead
            // of escaping the constructor, so the window object is still created.
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        #endregion

        #region Initial Event handling methods

        /// <summary>
        /// Designer loaded event will be triggered when the page is loaded
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The label starts as "Not Started" and is changed by the Start button handlers to
                // "Started", "Finished" or "Error".
                lblStatus.Content = "Not Started";
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// Closes the window when Escape is pressed
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only Escape is handled; every other key passes through unchanged.
                if (e.Key == Key.Escape)
                {
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }
        #endregion

        #region WindowServiceManagers window Event handling methods

        /// <summary>
        /// On Close of WindowServiceManagers pop up second time also saved data as old, (when user close and open the master first time)
        /// To avoid unwanted attempt to update with old data
        /// </summary>
        private void WindowServiceManagers_Closed(object sender, EventArgs e)
        {
            try
            {
                // Clearing these fields drops the results of an earlier run. stringOutputResult is
                // always reassigned through an out parameter before it is read in
                // StartSyncronization, so a null value here does no harm to the next run.
                stringStatus = null;
                stringOutputResult = null;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        #endregion

        /// <summary>
        /// Start button mouse pointer cursor is set to wait
        /// </summary>
        /// <param name="sender">reference to the button that raised the event.</param>
        /// <param name="e">parameter that includes data about the event.</param>
        private void BtnStart_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // This handler runs on mouse down, before Click fires on release, so the label already
            // reads "Started" when the synchronous work begins. The wait cursor here lasts only
            // for the label assignment.
            this.Cursor = Cursors.Wait;
            try
            {
                lblStatus.Content = "Started";
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            this.Cursor = Cursors.Arrow;
        }


        #region Sync

        /// <summary>
        /// Callback method for start button to perform some operation in web service 
        /// Once process is completed then sends information back to the user
        /// </summary>
        /// <param name="sender">system generated parameter</param>
        /// <param name="e">For informamtion</param>
        private void BtnStart_Click(object sender, RoutedEventArgs e)
        {
            // The synchronization runs on the UI thread inside this call, so the wait cursor stays
            // in place for the whole run and is restored afterwards. StartSyncronization catches
            // its own exceptions, so the line that restores the arrow is reached after a normal
            // run.
            this.Cursor = Cursors.Wait;
            try
            {
                StartSyncronization();
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            this.Cursor = Cursors.Arrow;
        }


        /// <summary>
        /// Starts the Syncronization process
        /// </summary>
        private void StartSyncronization()
        {
            Applications objApplications;
            BusinessUnit objBusinessUnit;
            GSSecurity objGSSecurity;
            clsSyncProcess objclsSyncProcess;
            DataTable objDataTableApplicationListSecond;
            DataTable objDataTableBusinessUnit;
            string stringOutResult;
            string[] stringResultSet;
            int intTableRows;

            try
            {
                // Each run starts as a success, so an earlier run's failure is not reported again.
                stringSycStatus = "SUCCESS";
                // Both clients are built from the same ServiceSettings entry, so applications and
                // business units are read through one configuration.
                objApplications = new Applications(objCommonFunctions.ServiceSettings("FSE1601R1V1"));
                objBusinessUnit = new BusinessUnit(objCommonFunctions.ServiceSettings("FSE1601R1V1"));

                // Query for Application , to get list of ApplicationsId
                objDataTableApplicationListSecond = objApplications.Search("delmark = 'N'", string.Empty, 1, int.MaxValue,
                                                     out intTableRows, out stringOutResult, out stringResultSet);

                // The business unit search runs only after a successful application search. Each
                // failed search stops the run at once and shows that search's stringResultSet as
                // the error, without updating the gateway.
                if (stringOutResult == "SUCCESS")
                {
                    // Get All the Business Unit Id's
                    objDataTableBusinessUnit = objBusinessUnit.Search("delmark = 'N'", string.Empty, 1, int.MaxValue,
                                                                      out intTableRows, out stringOutResult, out stringResultSet);
                    // With no enabled applications, or no active business units, nothing is
                    // synchronized and stringSycStatus stays "SUCCESS".
                    if (stringOutResult == "SUCCESS")
                    {
                        // According to the application Sync will be doen 
                        foreach (DataRow drApplications in objDataTableApplicationListSecond.Rows)
                        {
                            #region Region sync

                            // Only applications whose forwardSinc column holds exactly "Enabled"
                            // are synchronized. The work grows with both lists: for example, 2
                            // enabled applications and 3 business units give 6 clsSyncProcess
                            // instances and 54 step calls.
                            if (drApplications["forwardSinc"].ToString() == "Enabled")
                            {
                                foreach (DataRow drBusinessUnitID in objDataTableBusinessUnit.Rows)
                                {
                                    // A fresh parameter array is built for each application and
                                    // business unit pair. Position 0 holds the application id and
                                    // position 1 the business unit id; the other values are the
                                    // same for every pair except the machine and domain names,
                                    // which come from the local system.
                                    stringResultSet = new string[9] { drApplications["appId"].ToString(), drBusinessUnitID["bu_id"].ToString(), "ADMIN", SystemInformation.ComputerName.ToString(), 
                                                                       SystemInformation.UserDomainName.ToString(), string.Empty, string.Empty, string.Empty, "SVR7W12V1" };

                                    // Each pair gets its own clsSyncProcess, so no state carries
                                    // over from one business unit to the next.
                                    objclsSyncProcess = new clsSyncProcess(stringResultSet);
                                    // The string the method returns replaces whatever it wrote to
                                    // the out parameter, so the check below tests the returned
                                    // value. The out array then replaces the parameter array in
                                    // stringResultSet.
                                    stringOutResult = objclsSyncProcess.DataManipulationBusinessUnit(out stringOutResult, out stringResultSet);
                                    // An empty result counts as success, so only a non-empty value
                                    // other than "SUCCESS" marks the run as failed. A failure does
                                    // not stop the loop: every later step and pair still runs, and
                                    // the status cannot return to "SUCCESS" within this run.
                                    if (stringOutResult != "SUCCESS" && stringOutResult != "")
                                    {
                                        stringSycStatus = "FAILED";
                                    }

                                    // Data sync of regions
                                    stringOutResult = objclsSyncProcess.DataManipulationRegions(out stringOutResult, out stringOutputResult);
                                    if (stringOutResult != "SUCCESS" && stringOutResult != "")
                                    {
                                        stringSycStatus = "FAILED";
                                    }

                                    stringOutResult = objclsSyncProcess.DeleteRegion(out stringOutResult, out stringOutputResult);
                                    if (stringOutResult != "SUCCESS" && stringOutResult != "")
                                    {
                                        stringSycStatus = "FAILED";
                                    }

                                    stringOutResult = objclsSyncProcess.DataManipulationCountries(out stringOutResult, out stringOutputResult);
                                    if (stringOutResult != "SUCCESS" && stringOutResult != "")
                                    {
                                        stringSycStatus = "FAILED";
                                    }

                                    stringOutResult = objclsSyncProcess.DeleteCountries(out stringOutResult, out stringOutputResult);
                                    if (stringOutResult != "SUCCESS" && stringOutResult != "")
                                    {
                                        stringSycStatus = "FAILED";
                                    }


                                    stringOutResult = objclsSyncProcess.DataManipulationCurrencies(out stringOutResult, out stringOutputResult);
                                    if (stringOutResult != "SUCCESS" && stringOutResult != "")
                                    {
                                        stringSycStatus = "FAILED";
                                    }

                                    stringOutResult = objclsSyncProcess.DeleteCurrency(out stringOutResult, out stringOutputResult);
                                    if (stringOutResult != "SUCCESS" && stringOutResult != "")
                                    {
                                        stringSycStatus = "FAILED";
                                    }


                                    stringOutResult = objclsSyncProcess.DataManipulationSequences(out stringOutResult, out stringOutputResult);
                                    if (stringOutResult != "SUCCESS" && stringOutResult != "")
                                    {
                                        stringSycStatus = "FAILED";
                                    }

                                    stringOutResult = objclsSyncProcess.DeleteSequence(out stringOutResult, out stringOutputResult);
                                    if (stringOutResult != "SUCCESS" && stringOutResult != "")
                                    {
                                        stringSycStatus = "FAILED";
                                    }
                                }
                            }

                            #endregion
                        }

                        // The gateway is updated only if every step of every pair passed. With no
                        // enabled applications or no business units, the loops do nothing and the
                        // gateway is still updated.
                        if (stringSycStatus == "SUCCESS")
                        {
                            // Update Gateway status
                            objGSSecurity = new GSSecurity(objCommonFunctions.ServiceSettings("FSE1601R1V1"));
                            // This overwrites stringOutResult and stringResultSet, so an error
                            // shown below carries the gateway call's result set and not one from
                            // the sync steps.
                            objGSSecurity.UpdateGateWayStatus(out stringOutResult, out stringResultSet);
                            if (stringOutResult == "SUCCESS")
                            {
                                lblStatus.Content = "Finished";
                                objCommonFunctions.ShowInformationMessage("Syncronization of Server DB with Application DB is completed successfully. ");
                            }
                            else
                            {
                                lblStatus.Content = "Error";
                                objCommonFunctions.ShowErrorMessage(stringResultSet);
                            }
                        }
                        else
                        {
                            lblStatus.Content = "Error";
                            // Failed steps are reported only in summary; their individual result
                            // strings are not shown.
                            objCommonFunctions.ShowInformationMessage("Syncronization of Server DB with Application DB is with Errors, please view the log or contact administrator for further details. ");
                        }
                    }
                    else
                    {
                        lblStatus.Content = "Error";
                        // This error array comes from the business unit search.
                        objCommonFunctions.ShowErrorMessage(stringResultSet);
                    }
                }
                else
                {
                    lblStatus.Content = "Error";
                    // This error array comes from the application search.
                    objCommonFunctions.ShowErrorMessage(stringResultSet);
                }
            }
            catch (InvalidOperationException exadde1)
            {
                // Both handlers mark the run as "FAILED" but leave the label as it was before the
                // exception, usually "Started".
                objCommonFunctions.ShowException(exadde1);
                exadde1 = null;
                stringSycStatus = "FAILED";
            }
            catch (Exception e)
            {
                objCommonFunctions.ShowException(e);
                e = null;
                stringSycStatus = "FAILED";
            }
        }
        #endregion

        #region Background worker reand run worker completed

        /// <summary>
        /// The body is empty, so a worker running this handler completes at once and goes straight
        /// to RunWorkerCompleted.
        /// </summary>
        private void BackgroundWorkerSync_DoWork(object sender, DoWorkEventArgs e)  //Syncronization Start
        {
        }

        private void BackgroundWorkerSync_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)  //Syncronization End
        {
            try
            {
                // Reports the same outcome and messages as the end of StartSyncronization, based
                // only on the shared stringSycStatus field as it stands when the worker completes.
                if (stringSycStatus == "SUCCESS")
                {
                    lblStatus.Content = "Finished";
                    objCommonFunctions.ShowInformationMessage("Syncronization of Server DB with Application DB is completed successfully. ");

                }
                else
                {
                    lblStatus.Content = "Error";
                    objCommonFunctions.ShowInformationMessage("Syncronization of Server DB with Application DB is with Errors, please view the log or contact administrator for further details. ");
                }
            }
            catch (InvalidOperationException exadde)
            {
                objCommonFunctions.ShowException(exadde);
                exadde = null;
            }
            catch (Exception e1)
            {
                objCommonFunctions.ShowException(e1);
                e1 = null;
            }
            finally
            {
                // The reference is cleared whether or not reporting threw, so a later run must
                // create a new worker.
                objBackgroundWorker = null;
            }
        }

        #endregion
    }
}
