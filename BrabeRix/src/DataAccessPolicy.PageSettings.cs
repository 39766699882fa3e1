/*
 * Works out and shows the pager state for several paged grids on the DataAccessPolicy window. Each
 * *PageSettings method turns a total record count and a starting record value into page numbers,
 * using intMaxRow as the page size. It then writes "current/total" into its numbered page text box
 * and enables or disables that pager's First, Previous, Next and Last buttons. The three
 * user-assignment pagers also clear objFrameworkElementCurrent when its Tag reads "default".
 * ControlVisibility shows one user grid and its panel, and CommandBinding_CanExecute ties a
 * command to imgLOV's visibility. Each method catches exceptions and hands them to
 * objCommonFunctions.ShowException.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace BrabeRix
{
    public partial class DataAccessPolicy : Window
    {
        /// <summary>
        /// Refreshes the customer pager, the controls ending in 2, from intCustomersTotalRecord and
        /// intCustomersRecordFrom. It reads only those fields and intMaxRow, so they must be
        /// updated before this is called. Otherwise the label and buttons show the previous page.
        /// </summary>
        private void CustomerPageSettings()
        {
            try
            {
                // Ceiling division of the total by the page size, with a floor of one page. With
                // intMaxRow 20 and a total of 45: 45/20 = 2, and 45 % 20 = 5 adds one, giving 3
                // pages. A total of 40 gives 2 pages because the remainder is 0. A total of zero
                // or below still gives 1 page.
                int intTotalNo = (intCustomersTotalRecord <= intMaxRow ? 1 : ((intCustomersTotalRecord / intMaxRow) + (intCustomersTotalRecord % intMaxRow == 0 ? 0 : 1)));
                // The same ceiling formula applied to the starting record. With intMaxRow 20, a
                // value of 21 gives 21/20 = 1 plus one for the remainder, so page 2. A value of 41
                // gives page 3, and any value up to 20 gives page 1.
                int intCurrentNo = (intCustomersRecordFrom <= intMaxRow ? 1 : ((intCustomersRecordFrom / intMaxRow) + (intCustomersRecordFrom % intMaxRow == 0 ? 0 : 1)));

                // With the numbers above, the label reads "2/3". The current page is not clamped
                // to the total, so a starting value past the last record can show a figure such as
                // "4/3".
                txtPageNo2.Text = intCurrentNo + "/" + intTotalNo;
                // First and Previous start disabled. The single-page branch keeps them disabled,
                // and the multi-page branch sets them again from intCurrentNo.
                btnFirst2.IsEnabled = false;
                btnPrevious2.IsEnabled = false;

                // One page, which includes an empty or negative total, disables all four
                // navigation buttons whatever the current page works out to.
                if (intTotalNo == 1)
                {
                    btnNext2.IsEnabled = false;
                    btnLast2.IsEnabled = false;
                    btnFirst2.IsEnabled = false;
                    btnPrevious2.IsEnabled = false;
                }
                else
                {
                    // Next and Last are disabled only when the current page exactly equals the
                    // total. Any other value, including a current page above the total, enables
                    // them.
                    if (intCurrentNo == intTotalNo)
                    {
                        btnNext2.IsEnabled = false;
                        btnLast2.IsEnabled = false;
                    }
                    else
                    {
                        btnNext2.IsEnabled = true;
                        btnLast2.IsEnabled = true;
                    }
                    // First and Previous depend only on whether the current page is 1, independent
                    // of the Next/Last check above.
                    if (intCurrentNo == 1)
                    {
                        btnFirst2.IsEnabled = false;
                        btnPrevious2.IsEnabled = false;
                    }
                    else
                    {
                        btnFirst2.IsEnabled = true;
                        btnPrevious2.IsEnabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // If intMaxRow is zero while a count above zero is being divided,
                // DivideByZeroException is raised and caught here. It is raised before the label
                // or buttons are touched, so they keep their earlier state.
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }
        /// <summary>
        /// Same page arithmetic as the customer pager, fed by intWarehouseTotalRecord and
        /// intWarehouseRecordFrom. It drives txtPageNo3 and the buttons ending in 3.
        /// </summary>
        private void WarehousePageSettings()
        {
            try
            {
                // Ceiling division with a one-page floor. A total of 45 with a page size of 20
                // yields 3 pages.
                int intTotalNo = (intWarehouseTotalRecord <= intMaxRow ? 1 : ((intWarehouseTotalRecord / intMaxRow) + (intWarehouseTotalRecord % intMaxRow == 0 ? 0 : 1)));
                int intCurrentNo = (intWarehouseRecordFrom <= intMaxRow ? 1 : ((intWarehouseRecordFrom / intMaxRow) + (intWarehouseRecordFrom % intMaxRow == 0 ? 0 : 1)));

                txtPageNo3.Text = intCurrentNo + "/" + intTotalNo;
                btnFirst3.IsEnabled = false;
                btnPrevious3.IsEnabled = false;

                if (intTotalNo == 1)
                {
                    btnNext3.IsEnabled = false;
                    btnLast3.IsEnabled = false;
                    btnFirst3.IsEnabled = false;
                    btnPrevious3.IsEnabled = false;
                }
                else
                {
                    if (intCurrentNo == intTotalNo)
                    {
                        btnNext3.IsEnabled = false;
                        btnLast3.IsEnabled = false;
                    }
                    else
                    {
                        btnNext3.IsEnabled = true;
                        btnLast3.IsEnabled = true;
                    }
                    if (intCurrentNo == 1)
                    {
                        btnFirst3.IsEnabled = false;
                        btnPrevious3.IsEnabled = false;
                    }
                    else
                    {
                        btnFirst3.IsEnabled = true;
                        btnPrevious3.IsEnabled = true;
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
        /// Pager for the user group grid. It uses intUserGroupTotalRecord and
        /// intUserGroupRecordFrom and drives txtPageNo4 and the buttons ending in 4, with the same
        /// enable rules as the customer pager.
        /// </summary>
        private void UserGroupPageSettings()
        {
            try
            {
                int intTotalNo = (intUserGroupTotalRecord <= intMaxRow ? 1 : ((intUserGroupTotalRecord / intMaxRow) + (intUserGroupTotalRecord % intMaxRow == 0 ? 0 : 1)));
                int intCurrentNo = (intUserGroupRecordFrom <= intMaxRow ? 1 : ((intUserGroupRecordFrom / intMaxRow) + (intUserGroupRecordFrom % intMaxRow == 0 ? 0 : 1)));

                txtPageNo4.Text = intCurrentNo + "/" + intTotalNo;
                btnFirst4.IsEnabled = false;
                btnPrevious4.IsEnabled = false;

                if (intTotalNo == 1)
                {
                    btnNext4.IsEnabled = false;
                    btnLast4.IsEnabled = false;
                    btnFirst4.IsEnabled = false;
                    btnPrevious4.IsEnabled = false;
                }
                else
                {
                    if (intCurrentNo == intTotalNo)
                    {
                        btnNext4.IsEnabled = false;
                        btnLast4.IsEnabled = false;
                    }
                    else
                    {
                        btnNext4.IsEnabled = true;
                        btnLast4.IsEnabled = true;
                    }
                    if (intCurrentNo == 1)
                    {
                        btnFirst4.IsEnabled = false;
                        btnPrevious4.IsEnabled = false;
                    }
                    else
                    {
                        btnFirst4.IsEnabled = true;
                        btnPrevious4.IsEnabled = true;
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
        /// Pager for the user application grid. It uses intUserApplicationsTotalRecord and
        /// intUserApplicationsRecordFrom and drives txtPageNo5 and the buttons ending in 5.
        /// </summary>
        private void UserApplicationPageSettings()
        {
            try
            {
                int intTotalNo = (intUserApplicationsTotalRecord <= intMaxRow ? 1 : ((intUserApplicationsTotalRecord / intMaxRow) + (intUserApplicationsTotalRecord % intMaxRow == 0 ? 0 : 1)));
                int intCurrentNo = (intUserApplicationsRecordFrom <= intMaxRow ? 1 : ((intUserApplicationsRecordFrom / intMaxRow) + (intUserApplicationsRecordFrom % intMaxRow == 0 ? 0 : 1)));

                txtPageNo5.Text = intCurrentNo + "/" + intTotalNo;
                btnFirst5.IsEnabled = false;
                btnPrevious5.IsEnabled = false;

                if (intTotalNo == 1)
                {
                    btnNext5.IsEnabled = false;
                    btnLast5.IsEnabled = false;
                    btnFirst5.IsEnabled = false;
                    btnPrevious5.IsEnabled = false;
                }
                else
                {
                    if (intCurrentNo == intTotalNo)
                    {
                        btnNext5.IsEnabled = false;
                        btnLast5.IsEnabled = false;
                    }
                    else
                    {
                        btnNext5.IsEnabled = true;
                        btnLast5.IsEnabled = true;
                    }
                    if (intCurrentNo == 1)
                    {
                        btnFirst5.IsEnabled = false;
                        btnPrevious5.IsEnabled = false;
                    }
                    else
                    {
                        btnFirst5.IsEnabled = true;
                        btnPrevious5.IsEnabled = true;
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
        /// Pager for the user business unit grid. It uses intUserBusinessUnitTotalRecord and
        /// intUserBusinessUnitRecordFrom and drives the controls ending in 6. Unlike the earlier
        /// pagers, it then also checks objFrameworkElementCurrent.
        /// </summary>
        private void UserBUPageSettings()
        {
            try
            {
                int intTotalNo = (intUserBusinessUnitTotalRecord <= intMaxRow ? 1 : ((intUserBusinessUnitTotalRecord / intMaxRow) + (intUserBusinessUnitTotalRecord % intMaxRow == 0 ? 0 : 1)));
                int intCurrentNo = (intUserBusinessUnitRecordFrom <= intMaxRow ? 1 : ((intUserBusinessUnitRecordFrom / intMaxRow) + (intUserBusinessUnitRecordFrom % intMaxRow == 0 ? 0 : 1)));

                txtPageNo6.Text = intCurrentNo + "/" + intTotalNo;
                btnFirst6.IsEnabled = false;
                btnPrevious6.IsEnabled = false;

                if (intTotalNo == 1)
                {
                    btnNext6.IsEnabled = false;
                    btnLast6.IsEnabled = false;
                    btnFirst6.IsEnabled = false;
                    btnPrevious6.IsEnabled = false;
                }
                else
                {
                    if (intCurrentNo == intTotalNo)
                    {
                        btnNext6.IsEnabled = false;
                        btnLast6.IsEnabled = false;
                    }
                    else
                    {
                        btnNext6.IsEnabled = true;
                        btnLast6.IsEnabled = true;
                    }
                    if (intCurrentNo == 1)
                    {
                        btnFirst6.IsEnabled = false;
                        btnPrevious6.IsEnabled = false;
                    }
                    else
                    {
                        btnFirst6.IsEnabled = true;
                        btnPrevious6.IsEnabled = true;
                    }
                }
                // Runs after the buttons are set, and only when an element is held and it has a
                // Tag. The Tag's ToString is compared case-sensitively with "default". A match
                // clears the shared reference, and any other Tag leaves it in place.
                if (objFrameworkElementCurrent != null && objFrameworkElementCurrent.Tag != null)
                {
                    if (objFrameworkElementCurrent.Tag.ToString() == "default")
                    {
                        objFrameworkElementCurrent = null;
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
        /// Pager for the user customer grid. It uses intUserCustomersTotalRecord and
        /// intUserCustomersRecordFrom and drives the controls ending in 7, then applies the same
        /// "default" Tag check.
        /// </summary>
        private void UserCustomerPageSettings()
        {
            try
            {
                int intTotalNo = (intUserCustomersTotalRecord <= intMaxRow ? 1 : ((intUserCustomersTotalRecord / intMaxRow) + (intUserCustomersTotalRecord % intMaxRow == 0 ? 0 : 1)));
                int intCurrentNo = (intUserCustomersRecordFrom <= intMaxRow ? 1 : ((intUserCustomersRecordFrom / intMaxRow) + (intUserCustomersRecordFrom % intMaxRow == 0 ? 0 : 1)));

                txtPageNo7.Text = intCurrentNo + "/" + intTotalNo;
                btnFirst7.IsEnabled = false;
                btnPrevious7.IsEnabled = false;

                if (intTotalNo == 1)
                {
                    btnNext7.IsEnabled = false;
                    btnLast7.IsEnabled = false;
                    btnFirst7.IsEnabled = false;
                    btnPrevious7.IsEnabled = false;
                }
                else
                {
                    if (intCurrentNo == intTotalNo)
                    {
                        btnNext7.IsEnabled = false;
                        btnLast7.IsEnabled = false;
                    }
                    else
                    {
                        btnNext7.IsEnabled = true;
                        btnLast7.IsEnabled = true;
                    }
                    if (intCurrentNo == 1)
                    {
                        btnFirst7.IsEnabled = false;
                        btnPrevious7.IsEnabled = false;
                    }
                    else
                    {
                        btnFirst7.IsEnabled = true;
                        btnPrevious7.IsEnabled = true;
                    }
                }
                // Same rule as in the business unit pager: a held element whose Tag text is
                // exactly "default" is released by setting the field to null.
                if (objFrameworkElementCurrent != null && objFrameworkElementCurrent.Tag != null)
                {
                    if (objFrameworkElementCurrent.Tag.ToString() == "default")
                    {
                        objFrameworkElementCurrent = null;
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
        /// Pager for the user warehouse grid. It uses intUserWarehouseTotalRecord and
        /// intUserWarehouseRecordFrom and drives the controls ending in 8, followed by the shared
        /// Tag check.
        /// </summary>
        private void UserWarehousePageSettings()
        {
            try
            {
                int intTotalNo = (intUserWarehouseTotalRecord <= intMaxRow ? 1 : ((intUserWarehouseTotalRecord / intMaxRow) + (intUserWarehouseTotalRecord % intMaxRow == 0 ? 0 : 1)));
                int intCurrentNo = (intUserWarehouseRecordFrom <= intMaxRow ? 1 : ((intUserWarehouseRecordFrom / intMaxRow) + (intUserWarehouseRecordFrom % intMaxRow == 0 ? 0 : 1)));

                txtPageNo8.Text = intCurrentNo + "/" + intTotalNo;
                btnFirst8.IsEnabled = false;
                btnPrevious8.IsEnabled = false;

                if (intTotalNo == 1)
                {
                    btnNext8.IsEnabled = false;
                    btnLast8.IsEnabled = false;
                    btnFirst8.IsEnabled = false;
                    btnPrevious8.IsEnabled = false;
                }
                else
                {
                    if (intCurrentNo == intTotalNo)
                    {
                        btnNext8.IsEnabled = false;
                        btnLast8.IsEnabled = false;
                    }
                    else
                    {
                        btnNext8.IsEnabled = true;
                        btnLast8.IsEnabled = true;
                    }
                    if (intCurrentNo == 1)
                    {
                        btnFirst8.IsEnabled = false;
                        btnPrevious8.IsEnabled = false;
                    }
                    else
                    {
                        btnFirst8.IsEnabled = true;
                        btnPrevious8.IsEnabled = true;
                    }
                }
                // Clears objFrameworkElementCurrent only for an exact "default" Tag. A missing
                // element or a missing Tag skips the check.
                if (objFrameworkElementCurrent != null && objFrameworkElementCurrent.Tag != null)
                {
                    if (objFrameworkElementCurrent.Tag.ToString() == "default")
                    {
                        objFrameworkElementCurrent = null;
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
        /// Shows one of five user grids together with its matching stack panel and collapses the
        /// other four of each. Collapsed, unlike Hidden, also frees the layout space. The keys are
        /// "Group", "Application", "BU", "Customer" and "Warehouse".
        /// </summary>
        private void ControlVisibility(string stringControl)
        {
            try
            {
                // The string match is case-sensitive and has no default branch. Any other value,
                // including null, falls through and leaves every grid and panel as it was.
                switch (stringControl)
                {
                    case "Group":
                        datagridUserGroup.Visibility = Visibility.Visible;
                        datagridUserApplication.Visibility = Visibility.Collapsed;
                        datagridUserBU.Visibility = Visibility.Collapsed;
                        datagridUserCustomers.Visibility = Visibility.Collapsed;
                        datagridUserWarehouse.Visibility = Visibility.Collapsed;

                        stkpnlUserGroup.Visibility = Visibility.Visible;
                        stkpnlUserApp.Visibility = Visibility.Collapsed;
                        stkpnlUserBU.Visibility = Visibility.Collapsed;
                        stkpnlUserCustomer.Visibility = Visibility.Collapsed;
                        stkpnlUserWarehouse.Visibility = Visibility.Collapsed;

                        break;
                    case "Application":
                        datagridUserGroup.Visibility = Visibility.Collapsed;
                        datagridUserApplication.Visibility = Visibility.Visible;
                        datagridUserBU.Visibility = Visibility.Collapsed;
                        datagridUserCustomers.Visibility = Visibility.Collapsed;
                        datagridUserWarehouse.Visibility = Visibility.Collapsed;

                        stkpnlUserGroup.Visibility = Visibility.Collapsed;
                        stkpnlUserApp.Visibility = Visibility.Visible;
                        stkpnlUserBU.Visibility = Visibility.Collapsed;
                        stkpnlUserCustomer.Visibility = Visibility.Collapsed;
                        stkpnlUserWarehouse.Visibility = Visibility.Collapsed;

                        break;
                    case "BU":
                        datagridUserGroup.Visibility = Visibility.Collapsed;
                        datagridUserApplication.Visibility = Visibility.Collapsed;
                        datagridUserBU.Visibility = Visibility.Visible;
                        datagridUserCustomers.Visibility = Visibility.Collapsed;
                        datagridUserWarehouse.Visibility = Visibility.Collapsed;

                        stkpnlUserGroup.Visibility = Visibility.Collapsed;
                        stkpnlUserApp.Visibility = Visibility.Collapsed;
                        stkpnlUserBU.Visibility = Visibility.Visible;
                        stkpnlUserCustomer.Visibility = Visibility.Collapsed;
                        stkpnlUserWarehouse.Visibility = Visibility.Collapsed;

                        break;
                    case "Customer":
                        datagridUserGroup.Visibility = Visibility.Collapsed;
                        datagridUserApplication.Visibility = Visibility.Collapsed;
                        datagridUserBU.Visibility = Visibility.Collapsed;
                        datagridUserCustomers.Visibility = Visibility.Visible;
                        datagridUserWarehouse.Visibility = Visibility.Collapsed;

                        stkpnlUserGroup.Visibility = Visibility.Collapsed;
                        stkpnlUserApp.Visibility = Visibility.Collapsed;
                        stkpnlUserBU.Visibility = Visibility.Collapsed;
                        stkpnlUserCustomer.Visibility = Visibility.Visible;
                        stkpnlUserWarehouse.Visibility = Visibility.Collapsed;

                        break;
                    case "Warehouse":
                        datagridUserGroup.Visibility = Visibility.Collapsed;
                        datagridUserApplication.Visibility = Visibility.Collapsed;
                        datagridUserBU.Visibility = Visibility.Collapsed;
                        datagridUserCustomers.Visibility = Visibility.Collapsed;
                        datagridUserWarehouse.Visibility = Visibility.Visible;

                        stkpnlUserGroup.Visibility = Visibility.Collapsed;
                        stkpnlUserApp.Visibility = Visibility.Collapsed;
                        stkpnlUserBU.Visibility = Visibility.Collapsed;
                        stkpnlUserCustomer.Visibility = Visibility.Collapsed;
                        stkpnlUserWarehouse.Visibility = Visibility.Visible;

                        break;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }
        /// <summary>
        /// Command availability handler: the command can run only while imgLOV is visible. WPF
        /// reads CanExecute to enable or disable the command's sources, so those controls follow
        /// the image's visibility whenever the command state is queried again.
        /// </summary>
        private void CommandBinding_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            try
            {
                // Only Visible counts. Both Hidden and Collapsed set CanExecute to false.
                if (imgLOV.Visibility == Visibility.Visible)
                {
                    e.CanExecute = true;
                }
                else
                {
                    e.CanExecute = false;
                }
            }
            catch (Exception ex)
            {
                // If reading the visibility throws, the exception is shown and CanExecute is left
                // unchanged by this handler.
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }
    }
}
