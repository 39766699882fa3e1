/*
 * Shows, saves and activates a product licence through the server LicenseManager proxy, which each
 * handler builds fresh from the window Tag. On load it searches for a stored record; if one exists
 * it fills the fields, shows a valid or invalid key icon and locks the form, and otherwise it
 * prepares an empty, editable form. Accept checks the mandatory fields, asks the proxy whether the
 * key is valid, then creates or edits the record and locks the form when the key is valid. Decline
 * writes a "Not Activated" status and closes. Edit Terms asks for a login before unlocking the
 * fields. boolUpdate and stringID carry the record's state from load to later Accept clicks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Data;
using System.ComponentModel;
using Evtaren.G8Proxy.Server;

namespace BrabeRix
{
    public partial class License_Manager : Window
    {
        #region Usable variables
        /// <summary>
        /// Created first in the constructor, before InitializeComponent, so the catch there can
        /// already use it to show an error raised while building the window.
        /// </summary>
        private CommonFunctions objCommonFunctions;
        /// <summary>
        /// Rebuilt in Accept, Decline and Edit Terms before its getters supply the created and
        /// modified values passed to the proxy.
        /// </summary>
        private GSSystemInformation objSystemInformation;
        /// <summary>
        /// Created for a single focus change in TextBox_PreviewLostKeyboardFocus and set back to
        /// null in that handler's finally block.
        /// </summary>
        private GSValidationManager.ValidationManager objValidationManager;
        /// <summary>
        /// False until load finds a stored record or CreateNew succeeds; once it is true, Accept
        /// calls Edit instead of CreateNew.
        /// </summary>
        private Boolean boolUpdate;
        private MessageBoxResult objMessageBoxResult;
        /// <summary>
        /// Key of the stored record passed to Edit. It comes from the licenseTo column on load, or
        /// from the trimmed Licence To text after a successful create.
        /// </summary>
        private String stringID;
        /// <summary>
        /// stringStatus and stringResult are shared out targets for every proxy call, so each call
        /// overwrites what the previous one left.
        /// </summary>
        private String stringStatus = "";
        private string[] stringResult;
        #endregion

        #region Constructor
        public License_Manager()
        {
            objCommonFunctions = new CommonFunctions(this); //Inntialize the common function object   
            // InitializeComponent runs inside the try, so a failure is shown through
            // objCommonFunctions instead of escaping the constructor.
            try
            {
                InitializeComponent();
                objSystemInformation = new GSSystemInformation();
            }
            catch (System.Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }
        #endregion
        #region Events

        // Loaded event of the form
        private void WindowDictionary_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Tag is set in the XAML. A null Tag would throw here, the catch would show the
                // error, and the form would keep its XAML defaults.
                Evtaren.G8Proxy.Server.LicenseManager objLicenseManager = new Evtaren.G8Proxy.Server.LicenseManager(objCommonFunctions.StringInfo(this.Tag.ToString()));
                // Only the first row of the search result is read; any further rows are ignored.
                DataTable objdrsResult = objLicenseManager.Search("N", out stringStatus, out stringResult);              
                if (objdrsResult.Rows.Count > 0)
                {                                   
                    boolUpdate = true;
                    stringID = txtLicenseTo.Text = objdrsResult.Rows[0]["licenseTo"].ToString();
                    // A type value of "Y" selects Limited and any other value, including an empty
                    // one, selects Unlimited; Accept writes back the same mapping.
                    if (objdrsResult.Rows[0]["type"].ToString() == "Y")
                        radioLimited.IsChecked = true;
                    else
                        radioUnLimited.IsChecked = true;
                    txtBusinessOrg.Text = objdrsResult.Rows[0]["numberOfBO"].ToString();
                    txtUsers.Text = objdrsResult.Rows[0]["numberofUsers"].ToString();
                    txtLicenseKey.Text = objdrsResult.Rows[0]["licenseKey"].ToString();
                    // This overload is given no key text; the icon reflects only the proxy's
                    // answer about the stored licence.
                    Boolean boolResult = objLicenseManager.IsValidLicenseKey(out stringStatus, out stringResult);
                    if (boolResult)
                        imgRight.Visibility = Visibility.Visible;
                    else
                        imgError.Visibility = Visibility.Visible;
                    // This locks every field and sets the status label to "Activated", so the
                    // stored status is shown after it.
                    ActivateControls(true);
                    lblCurrentStatus.Content = objdrsResult.Rows[0]["status"].ToString();
                }
                else
                {
                    // With no record, the count boxes are enabled only for Limited. Blank counts
                    // become "0" whichever option is checked, so a later switch to Limited starts
                    // with a value.
                    lblCurrentStatus.Content = "Not Activated";
                    if (radioLimited.IsChecked == true)
                    {
                        txtBusinessOrg.IsEnabled = true;
                        txtUsers.IsEnabled = true;
                    }
                    else
                    {
                        txtBusinessOrg.IsEnabled = false;
                        txtUsers.IsEnabled = false;
                    }
                    if (txtBusinessOrg.Text.Trim().Length == 0)
                    {
                        txtBusinessOrg.Text = "0";
                    }
                    if (txtUsers.Text.Trim().Length == 0)
                    {
                        txtUsers.Text = "0";
                    }
                }
            }
            catch (System.Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }

        // Closing event of the form
        private void WindowDictionary_Closing(object sender, CancelEventArgs e)
        {

        }

        // Closed event of the form
        private void WindowDictionary_Closed(object sender, EventArgs e)
        {

        }

        // SizeChanged event of the form
        private void WindowDictionary_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }

        //Accept button click event
        private void BtnAccept_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Evtaren.G8Proxy.Server.LicenseManager objLicenseManager = new Evtaren.G8Proxy.Server.LicenseManager(objCommonFunctions.StringInfo(this.Tag.ToString()));
                Boolean boolResult;
                // The key check runs before the mandatory-field check, and its result decides the
                // stored status text: a valid key is saved as "Activated", any other result as
                // "Not Activated".
                Boolean boolValidKey = objLicenseManager.IsValidLicenseKey(out stringStatus, out stringResult);
                objSystemInformation = new GSSystemInformation();
                if (EmptyVerfication())
                {
                    // A second proxy replaces the one built above and is the one used for the save
                    // call.
                    objLicenseManager = new Evtaren.G8Proxy.Server.LicenseManager(objCommonFunctions.StringInfo(this.Tag.ToString()));
                    // boolUpdate is set in WindowDictionary_Loaded when a record exists and here
                    // once the record is created. With no record the licence is created, otherwise
                    // the record found by stringID is edited.
                    if (!boolUpdate)
                    { 
                        // Type is sent as "Y" for Limited and "N" otherwise; the counts and key
                        // are trimmed, followed by the fixed "Y" and the status text chosen from
                        // boolValidKey.
                        boolResult = objLicenseManager.CreateNew(txtLicenseTo.Text.Trim().ToString(), (radioLimited.IsChecked == true) ? "Y" : "N", txtBusinessOrg.Text.Trim(), txtUsers.Text.Trim(), txtLicenseKey.Text.Trim(),
                                  "Y", (boolValidKey) ? "Activated" : "Not Activated", objSystemInformation.getCreatedAt(),objSystemInformation.getCreatedBy(),objSystemInformation.getModifiedBy(),objSystemInformation.getModifiedAt(),
                                  out stringStatus, out stringResult);
                        if (boolResult)
                        {
                            boolUpdate = true;
                            stringID = txtLicenseTo.Text.Trim();
                        }
                    }
                    else
                    {
                        // stringID comes first, so the stored record is found by its saved name
                        // even when the Licence To text has been changed.
                        boolResult = objLicenseManager.Edit(stringID, txtLicenseTo.Text.Trim().ToString(), (radioLimited.IsChecked == true) ? "Y" : "N", txtBusinessOrg.Text.Trim(), txtUsers.Text.Trim(), txtLicenseKey.Text.Trim(),
                                   "Y", (boolValidKey) ? "Activated" : "Not Activated",objSystemInformation.getModifiedBy(),objSystemInformation.getModifiedAt(), out stringStatus, out stringResult);
                    }

                    // The form is locked only when the save succeeded and the key is valid; a
                    // saved but invalid key leaves the fields editable so the key can be
                    // corrected.
                    if (boolResult)
                    {                        
                        if (boolValidKey)
                        {
                            ActivateControls(true);
                        }
                    }
                }                
            }
            catch (System.Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }
                                 
        // Decline button click event
        private void BtnDecline_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                objSystemInformation = new GSSystemInformation();
                Evtaren.G8Proxy.Server.LicenseManager objLicenseManager = new Evtaren.G8Proxy.Server.LicenseManager(objCommonFunctions.StringInfo(this.Tag.ToString()));
                // This Edit overload takes the current Licence To text rather than stringID and
                // writes "Not Activated". The window closes after the call whatever it returns;
                // only an exception keeps it open, with the error shown by the catch.
                objLicenseManager.Edit(txtLicenseTo.Text.Trim().ToString(),"Not Activated",objSystemInformation.getModifiedBy(),objSystemInformation.getModifiedAt(), 
                                       out stringStatus, out stringResult);
                this.Close();
            }
            catch (System.Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }

        //Edit terms click event
        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When ShowSingleWindow returns false, a modal LogIn dialog owned by this window
                // is opened. A failed login sets e.Handled, which skips the unlock step below.
                // When it returns true, no login is run here and the fields are unlocked.
                Boolean boolShown = CommonFunctions.ShowSingleWindow("wndLogin");
                if (!(boolShown))
                {
                    this.Cursor = Cursors.Wait;
                    LogIn objLogIn = new LogIn();
                    objLogIn.Owner = this;
                    objLogIn.ShowDialog();
                    if (!objLogIn.boolValidate)
                    {
                        e.Handled = true;
                    }
                    this.Cursor = Cursors.Arrow;
                }
                // e.Handled is used here only as a flag from the login step above; the fields are
                // unlocked only when it is still false.
                if (!e.Handled)
                {                  
                    objSystemInformation = new GSSystemInformation();
                    Evtaren.G8Proxy.Server.LicenseManager objLicenseManager = new Evtaren.G8Proxy.Server.LicenseManager(objCommonFunctions.StringInfo(this.Tag.ToString()));
                    ActivateControls(false);
                }
            }
            catch (System.Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }

        // PreviewLost keyboard event
        private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                Evtaren.G8Proxy.Server.LicenseManager objLicenseManager = new Evtaren.G8Proxy.Server.LicenseManager(objCommonFunctions.StringInfo(this.Tag.ToString()));
                // Every box except the licence key goes through the ValidationManager. On failure
                // its text is selected and e.Handled cancels the focus change, so the user stays
                // in the box until the value passes.
                if (sender != txtLicenseKey)
                {
                    objValidationManager = new GSValidationManager.ValidationManager();
                    if (!objValidationManager.Validator(sender))
                    {
                        ((Evtaren.UserControls.GsTextBox)sender).SelectAll();
                        e.Handled = true;
                    }
                }
                else
                {
                    // A non-empty key is checked with the overload that takes the typed text, and
                    // exactly one icon is shown; a blank key hides both icons.
                    if (txtLicenseKey.Text.Trim().Length > 0)
                    {
                        Boolean boolResult = objLicenseManager.IsValidLicenseKey(txtLicenseKey.Text.Trim(), out stringStatus, out stringResult);
                        if (boolResult)
                        {
                            imgRight.Visibility = Visibility.Visible;
                            imgError.Visibility = Visibility.Hidden;
                        }
                        else
                        {
                            imgError.Visibility = Visibility.Visible;
                            imgRight.Visibility = Visibility.Hidden;
                        }
                    }
                    else
                    {
                        imgError.Visibility = Visibility.Hidden;
                        imgRight.Visibility = Visibility.Hidden;
                    }
                }

            }
            catch (System.Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }

            finally
            {
                objValidationManager = null;
            }
        }

        // Text changed event
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The try block is empty, so the handler only clears objValidationManager in its
            // finally block.
            try
            {

            }
            finally
            {
                objValidationManager = null;
            }
        }

        // CheckBox Click event
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Follows the Limited/Unlimited rule used on load, but here blank counts become
                // "0" only for Unlimited. For Limited the boxes stay blank, and EmptyVerfication
                // then requires a value.
                if (radioLimited.IsChecked == true)
                {
                    txtBusinessOrg.IsEnabled = true;
                    txtUsers.IsEnabled = true;
                }
                else
                {
                    txtBusinessOrg.IsEnabled = false;
                    txtUsers.IsEnabled = false;
                    if (txtBusinessOrg.Text.Trim().Length == 0)
                    {
                        txtBusinessOrg.Text = "0";
                    }
                    if (txtUsers.Text.Trim().Length == 0)
                    {
                        txtUsers.Text = "0";
                    }
                }
            }
            catch (System.Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }

        //Textblock mouse left click event
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Evtaren.G8Proxy.FileTransfer.clsFileTransfer objFileTransferM = new Evtaren.G8Proxy.FileTransfer.clsFileTransfer();
                // The agreement is downloaded from the LicenseAgreementPath setting plus a fixed
                // file name to a fixed local path. It is opened with the default program only if
                // the file exists there, so a failed download opens nothing. A missing setting
                // makes ToString throw, and the catch shows the error.
                objFileTransferM.DownloadLicenseAgreement(System.Configuration.ConfigurationManager.AppSettings["LicenseAgreementPath"].ToString() + "EvtarenLicenseAgreement.pdf", @"C:\Evtaren\EvtarenLicenseAgreement.pdf", objCommonFunctions.StringInfo(this.Tag.ToString()), out stringStatus, out stringResult);
                if(System.IO.File.Exists(@"C:\Evtaren\EvtarenLicenseAgreement.pdf"))
                    System.Diagnostics.Process.Start(@"C:\Evtaren\EvtarenLicenseAgreement.pdf");
            }
            catch (System.Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }

        #endregion

        #region Functions

        //Function for checking whether the mandantory feaields are null or not
        private Boolean EmptyVerfication()
        {
            // Checks run in a fixed order: Licence To, business organisation count, user count,
            // licence key. The first blank field, with whitespace counted as blank, shows a
            // message, takes focus and returns false. The two counts are required only for
            // Limited. An exception also returns false, so Accept saves nothing.
            try
            {
                if (txtLicenseTo.Text.Trim().Length == 0)
                {
                    objCommonFunctions.ShowInformationMessage("License To should not be null");
                    txtLicenseTo.Focus();
                    return false;
                }
                if (radioLimited.IsChecked == true)
                {
                    if (txtBusinessOrg.Text.Trim().Length == 0)
                    {
                        objCommonFunctions.ShowInformationMessage(txtBusinessOrg.GsFieldName + " should not be null");
                        txtBusinessOrg.Focus();
                        return false;
                    }                    
                }
                if (radioLimited.IsChecked == true)
                {
                    if (txtUsers.Text.Trim().Length == 0)
                    {
                        objCommonFunctions.ShowInformationMessage(txtUsers.GsFieldName + " should not be null");
                        txtUsers.Focus();
                        return false;
                    }
                }               
                if (txtLicenseKey.Text.Trim().Length ==0)
                {
                    objCommonFunctions.ShowInformationMessage("License key should not be null");
                    txtLicenseKey.Focus();
                    return false;
                }
                return true;
            }
            catch (System.Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
                return false;
            }
        }

        // Function for activating and desativating the controls
        private void ActivateControls(Boolean boolActivated)
        {
            try
            {
                // Unlocking shows Accept and Decline, hides Edit Terms and enables every input. It
                // then reapplies the Limited rule, so for Unlimited the count boxes just enabled
                // are disabled again, and blank counts become "0".
                if (!boolActivated)
                {
                    btnAccept.Visibility = Visibility.Visible;
                    btnDecline.Visibility = Visibility.Visible;
                    btnEditTerms.Visibility = Visibility.Hidden;
                    lblCurrentStatus.Content = "Not Activated";
                    txtLicenseTo.IsEnabled = true;
                    radioLimited.IsEnabled = true;
                    radioUnLimited.IsEnabled = true;
                    txtBusinessOrg.IsEnabled = true;
                    txtUsers.IsEnabled = true;
                    txtLicenseKey.IsEnabled = true;
                    if (radioLimited.IsChecked == true)
                    {
                        txtBusinessOrg.IsEnabled = true;
                        txtUsers.IsEnabled = true;
                    }
                    else
                    {
                        txtBusinessOrg.IsEnabled = false;
                        txtUsers.IsEnabled = false;
                        if (txtBusinessOrg.Text.Trim().Length == 0)
                        {
                            txtBusinessOrg.Text = "0";
                        }
                        if (txtUsers.Text.Trim().Length == 0)
                        {
                            txtUsers.Text = "0";
                        }
                    
                    }
                
                }
                else
                {
                    // Locking does the reverse: it hides Accept and Decline, shows only Edit
                    // Terms, sets the label to "Activated" and disables every input, whichever
                    // option is checked.
                    btnAccept.Visibility = Visibility.Hidden;
                    btnDecline.Visibility = Visibility.Hidden;
                    btnEditTerms.Visibility = Visibility.Visible;
                    lblCurrentStatus.Content = "Activated";
                    txtLicenseTo.IsEnabled = false;
                    radioLimited.IsEnabled =  false;
                    radioUnLimited.IsEnabled = false;
                    txtBusinessOrg.IsEnabled = false;
                    txtUsers.IsEnabled = false;
                    txtLicenseKey.IsEnabled = false;
                }
            }
            catch (System.Exception exc)
            {
                objCommonFunctions.ShowException(exc);
                exc = null;
            }
        }
        #endregion

    }
}
