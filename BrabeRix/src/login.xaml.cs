/*
 * A WPF login window that checks a typed user ID and password against a stored record. On load it
 * fills the ID box with a default ID and focuses the password box. The OK handler looks up the
 * user's row, decrypts the stored password and compares it with the typed one. On a match it sets
 * the public boolValidate flag, hides an owner-window button if one is found, and closes.
 * Otherwise it shows a message and moves focus, and Cancel closes with the flag left false.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using GSEncyptionManager;
using Evtaren.G8Proxy.Server;
namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for Login.xaml
    /// </summary>
    public partial class LogIn : Window
    {

        #region "Variables"
        String stringUserName;
        CommonFunctions objCommonFunctions;
        /// <summary>
        /// Starts false and becomes true only on a successful password match in BtnOk_Click.
        /// </summary>
        public bool boolValidate;
        /// <summary>
        /// Receives an out value from the Search call, but the code here never reads it.
        /// </summary>
        string stringStatus;
        string[] stringResult;
        #endregion
        #region "Constructor and destructor"
        public LogIn()
        {
            // Created before InitializeComponent so that the event handlers can always report
            // exceptions through it.
            this.objCommonFunctions = new CommonFunctions();
            try
            {
                this.InitializeComponent();
            }
            catch (Exception exception)
            {
                // If loading the XAML fails, the message is shown and the window object is still
                // constructed.
                System.Windows.MessageBox.Show(exception.Message, "Exception", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                exception = null;
            }
        }
        #endregion

        #region "User defined functions"

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // This field is reset here but is not read elsewhere in this class.
                stringUserName = "";
                txtID.Text = "SYSTEM";
                // The ID box is pre-filled, so focus goes straight to the password box.
                passwordUser.Focus();
               

            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
                exception = null;
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void Window_Closed(object sender, EventArgs e)
        {
            
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            int intErrorIndex = 0;
            try
            {


                // Both fields must be non-empty before any lookup. When both are empty, the ID
                // message is shown first.
                if (txtID.Text.Trim().Length > 0 && passwordUser.Password.Length > 0)
                {


                    // Owner must be set before the window is shown. Otherwise this line throws,
                    // and the catch below reports the error.
                    Button btnNewForm = this.Owner.FindName("btnEditTerms") as Button;

                    GSEncyptionManager.clsDecrypt clsDec = new clsDecrypt();
                    GSSecurity objGSSecurity = new GSSecurity(objCommonFunctions.StringInfo(null));
                    // Doubling each apostrophe keeps the ID inside the quoted filter literal. For
                    // example, O'Neil becomes O''Neil.
                    string stringEscapedId = txtID.Text.Trim().Replace("'", "''");
                    DataTable dtblUserPassword = objGSSecurity.Search("userId ='" + stringEscapedId + "'", "", 1, 2, out intErrorIndex, out stringStatus, out stringResult);
                    // When Search returns null, no message is shown and focus does not move.
                    if (dtblUserPassword != null)
                    {
                        // The same filter is applied again to the returned table, and only the
                        // first matching row is used.
                        DataRow[] drwUserPassword = dtblUserPassword.Select("userId ='" + stringEscapedId + "'");
                        if (drwUserPassword.Length > 0)
                        {
                            string strPassword = clsDec.Decrypt(drwUserPassword[0]["password"].ToString());
                            // Only the typed password is trimmed. For example, a typed "abc "
                            // matches a stored "abc", but a stored "abc " never matches.
                            if (strPassword == passwordUser.Password.Trim())
                            {
                                {
                                    boolValidate = true;

                                    if (btnNewForm != null)
                                    {

                                        btnNewForm.Visibility = System.Windows.Visibility.Hidden;


                                    }

                                    // boolValidate is already true here, so the flag is set before
                                    // the window closes.
                                    this.Close();
                                }


                            }
                            else
                            {
                                objCommonFunctions.ShowInformationMessage("Invalid User ID or Password");
                                txtID.Focus();
                            }

                        }
                        else
                        {

                            objCommonFunctions.ShowInformationMessage("Invalid User ID or Password");
                            txtID.Focus();
                        }
                    }
                }

                else if (txtID.Text.Trim().Length == 0)
                {
                    objCommonFunctions.ShowInformationMessage("User ID should not be null");
                    txtID.Focus();
                }

                else
                {
                    objCommonFunctions.ShowInformationMessage("Password should not be null");
                    passwordUser.Focus();
                }

            }

            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
                exception = null;
            }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closing here leaves boolValidate false.
                this.Close();
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
                exception = null;
            }
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // sender must be a GsTextBox. Any other sender throws an InvalidCastException, which
            // the catch reports.
            try
            {
                ((Evtaren.UserControls.GsTextBox)sender).SelectAll();
            }
            catch (Exception exception)
            {
                objCommonFunctions.ShowException(exception);
                exception = null;
            }
        }
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {


        }
        private void LoadValues()
        {

        }

        private void CtrlsEnabled(int intIndex)
        {

        }

        private void ClearValues()
        {

        }
        #endregion

    }
}
