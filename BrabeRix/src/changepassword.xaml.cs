/*
 * Dialog window that takes a new password twice and, when both entries are non-empty and equal,
 * passes the confirmed value with CommonFunctions.stringUserID to
 * clsServerSettings.ChangePassword. On load the OK button is enabled and focus goes to the
 * new-password box, and pressing Return in a password box moves focus to OK, so the click handler
 * does all the work. The settings object is built on each click from the array that
 * CommonFunctions.StringInfo returns, with "Server" removed from its first element. Exceptions in
 * every handler are passed to CommonFunctions.ShowException.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Evtaren.G8Proxy.Server;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for ChangePassword.xaml
    /// </summary>
    public partial class ChangePassword : Window
    {
        public PassNormalSort objPassNormalSort;
        public PassAdvancedSort objPassAdvancedSort;
        GridViewColumnCollection objGridviewColumnCollection;
        CommonFunctions objCommonFunctions;

        public GridViewColumnCollection _GridviewColumnCollection
        {
            set
            {
                objGridviewColumnCollection = value;
            }
        }

        public delegate void PassNormalSort();
        public delegate void PassAdvancedSort();

        public ChangePassword()
        {
            try
            {
                InitializeComponent();
                // Every handler below relies on objCommonFunctions being created here.
                objCommonFunctions = new CommonFunctions();
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        

        private void WndChangePassword_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.btnOk.IsEnabled = true;
                this.passwordNew.Focus();
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        /// <summary>
        /// Return only moves focus to btnOk and does not submit by itself, so the user still has to
        /// activate OK.
        /// </summary>
        private void Password_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                {
                    this.btnOk.Focus();
                }

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            string strSERVERCONFIGPATH = "";
            string strReturnValue = "";
            string[] arrstrUSERSDetails;
            clsServerSettings objclsServerSettings = null;
            
         
            try
            {
                // The wait cursor stays until the finally block restores the arrow, whether the
                // call succeeds, fails or throws.
                this.Cursor = Cursors.Wait;

                string[] astrInfo = objCommonFunctions.StringInfo("");
                // Removes every occurrence of "Server" from the first element before the array
                // configures clsServerSettings.
                astrInfo[0] = astrInfo[0].Replace("Server", "");
                objclsServerSettings = new clsServerSettings(astrInfo);
                // Example: "abc" and "abc" reach the server call, while "abc" and "abd" hit the
                // mismatch branch. If either box is empty, neither branch runs and no message is
                // shown.
                if (this.passwordNew.Password.Length > 0 && this.passwordConfirm.Password.Length > 0 && this.passwordNew.Password == this.passwordConfirm.Password)
                    {
                        // The out path and user array are not read afterwards; only the returned
                        // string decides the outcome.
                        strReturnValue = objclsServerSettings.ChangePassword(CommonFunctions.stringUserID, this.passwordConfirm.Password, out strSERVERCONFIGPATH, out arrstrUSERSDetails);

                        // Only the exact string "SUCCESS" closes the window. Any other result
                        // leaves it open without a message.
                        if (strReturnValue == "SUCCESS")
                        {
                            MessageBox.Show("Password changed successfully", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                            this.Close();
                        }
                    }
                    else if (this.passwordNew.Password.Length > 0 && this.passwordConfirm.Password.Length > 0 && this.passwordNew.Password != this.passwordConfirm.Password)
                    {
                        MessageBox.Show("Confirm Password mismatch", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                // This runs after a mismatch, an empty box or an unsuccessful result, and returns
                // focus to the first box for another try.
                this.passwordNew.Focus();
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }

            finally
            {
                this.Cursor = Cursors.Arrow;

                strSERVERCONFIGPATH = null;
                strReturnValue = null;
                arrstrUSERSDetails = null;
                objclsServerSettings = null;

            }

        }
    }
}
