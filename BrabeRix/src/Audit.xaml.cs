/*
 * A WPF window that shows the creation and modification audit fields of one data row. The caller
 * hands it a DataRowView through _objDataRowView. When the window loads, it copies the six audit
 * column values into its text boxes. When the window closes, it drops its references to the row.
 * Exceptions are passed to CommonFunctions.ShowException.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for Audit.xaml
    /// </summary>
    public partial class Audit : Window
    {
        private CommonFunctions objCommonFunctions = null;
        private DataRowView objDataRowView = null;
        private DataRow objDataRow = null;
        
        /// <summary>
        /// Write-only. Set this before the window loads, because the load handler reads it once and
        /// a later assignment won't refresh the text boxes.
        /// </summary>
        public DataRowView _objDataRowView
        {
            set { this.objDataRowView = value; }
        }
        public Audit()
        {
            try
            {
                InitializeComponent();

                objCommonFunctions = new CommonFunctions();
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        private void WndAudit_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no row view set, the window opens with its text boxes left as they are.
                if (objDataRowView != null)
                {
                    objDataRow = objDataRowView.Row;

                    // All six audit columns must be present. If even one is missing, none of the
                    // boxes are filled, so a table with only the CREATED columns shows nothing at
                    // all.
                    if (objDataRow.Table.Columns.Contains("CREATEDON") == true && objDataRow.Table.Columns.Contains("CREATEDAT") == true && objDataRow.Table.Columns.Contains("CREATEDBY") == true
                        && objDataRow.Table.Columns.Contains("MODIFIEDON") == true && objDataRow.Table.Columns.Contains("MODIFIEDAT") == true && objDataRow.Table.Columns.Contains("MODIFIEDBY") == true)
                    {
                        // A DBNull cell's ToString returns an empty string, so null audit values
                        // appear as blank boxes.
                        txtCreatedOn.Text = objDataRow["CREATEDON"].ToString();
                        txtCreatedAt.Text = objDataRow["CREATEDAT"].ToString();
                        txtCreatedBy.Text = objDataRow["CREATEDBY"].ToString();

                        txtModifiedOn.Text = objDataRow["MODIFIEDON"].ToString();
                        txtModifiedAt.Text = objDataRow["MODIFIEDAT"].ToString();
                        txtModifiedBy.Text = objDataRow["MODIFIEDBY"].ToString();
                    }
                }
            }
            catch (OutOfMemoryException ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            catch (ArgumentNullException ex)
            {
                // This handler comes ahead of ArgumentException, from which ArgumentNullException
                // derives. Like each handler here, it only passes the exception to ShowException.
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            catch (ArgumentException ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            catch (System.Security.SecurityException ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            catch (TimeZoneNotFoundException ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            catch (InvalidTimeZoneException ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            catch (FormatException ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        private void WndAudit_Closed(object sender, EventArgs e)
        {
            try
            {
                // Clears the references to the caller's row so the closed window no longer holds
                // it.
                objDataRowView = null;
                objDataRow = null;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }
    }
}
