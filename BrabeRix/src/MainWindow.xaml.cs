/*
 * Runs the main window of a WPF client. The window is a maximized home screen of tiles. Each tile
 * opens either a pop-up panel of further tiles or a modal settings dialog. When the window loads,
 * it sets shared converter formats and then queries two server proxies for the header details,
 * putting the application name into the Title. Each tile has one click handler, which its Enter
 * key handler also calls, and focus on a tile's text passes an index to LoadSelectionDetails.
 * Dialogs are looked up by type in OwnedWindows, and the boolClose flag decides whether closing
 * this window ends the application or hands control to a new login window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Configuration;
using System.ComponentModel;
using System.Net.NetworkInformation;
using System.Data;
using System;
using Evtaren.G8Proxy.Server;
using System.Windows.Media.Animation;
namespace BrabeRix
{
    public partial class MainWindow : Window
    {
        #region "Variables"

        /// <summary>
        /// Created in the constructor from the shared connection information. It is set back to
        /// null in the finally blocks of the Security panel handler and of several dialog handlers,
        /// so after the first of those runs, the field no longer holds the proxy.
        /// </summary>
        private GSSecurity objSecurity = null;
        /// <summary>
        /// Assigned in LoadBusinessOrganizationDetails, which builds it from the same connection
        /// information and then calls its Search method for the header row. Each call of that
        /// method replaces the instance held here.
        /// </summary>
        private BusinessOrganization objBusinessOrg = null;
        /// <summary>
        /// Every catch block in this window calls ShowException on this object, and the load and
        /// proxy steps also use it for connection information. It therefore has to be set before
        /// any handler runs.
        /// </summary>
        private CommonFunctions objCommonFunctions = null;
        /// <summary>
        /// Receives the status out value from both Search calls in LoadBusinessOrganizationDetails.
        /// The second call overwrites the value left by the first, and only that second value is
        /// compared with "SUCCESS".
        /// </summary>
        private string stringStatus = "";
        /// <summary>
        /// Receives the result details out value from the same two Search calls. The four-element
        /// array created here is replaced whenever a call assigns the out parameter. After a status
        /// other than "SUCCESS", the current value is passed to ShowErrorMessage.
        /// </summary>
        private string[] stringResult = new string[4];
        /// <summary>
        /// False by default, so any close of this window ends the whole application through
        /// Window_Closing. BtnLog_Click sets it to true just before it hands over to a new login
        /// window, so that path closes only this window.
        /// </summary>
        private bool boolClose = false;
        /// <summary>
        /// When this field is set, Window_Closing asks the worker to cancel if it is busy, and then
        /// drops the reference. Nothing else in this window reads it.
        /// </summary>
        private BackgroundWorker objBackgroundWorker = null;
        #endregion

        #region "Implementation"
        /// <summary>
        /// objCommonFunctions is created before InitializeComponent so the catch block can always
        /// report a failure, including one thrown by the markup.
        /// </summary>
        public MainWindow()
        {
            // Any exception from the markup, the security proxy or the configuration read lands in
            // the single catch block below. Construction still completes with whatever steps had
            // finished before the failure.
            try
            {
                objCommonFunctions = new CommonFunctions();

                // Builds the named elements from the markup: tiles, panels, labels and close
                // images. Every later handler uses those fields, which stay null until this call
                // has run.
                InitializeComponent();
                // The window is passed to the shared helper once its content exists, before any
                // proxy is created or any setting is read.
                objCommonFunctions.WindowHeight(this);

                // The security proxy is built from the same connection information that the other
                // proxies in this window receive.
                objSecurity = new GSSecurity(objCommonFunctions.StringInfo(null));
                // This throws if "DateFormat" is missing from appSettings. The catch then shows
                // the error, and the later converter settings in this block are skipped.
                Evtaren.UserControls.DateTimeValueConverter.stringDateFormat = ConfigurationManager.AppSettings["DateFormat"].ToString();
                // The converter settings are static, so they apply to every window in the
                // application that uses DateTimeValueConverter, not just this one.
                Evtaren.UserControls.DateTimeValueConverter.stringTimeFormat = "hh:mm:ss";
                // The separator and the AM/PM symbols are set together with the time format, so
                // that all of the converter's time settings come from this one block.
                Evtaren.UserControls.DateTimeValueConverter.stringTimeSeparator = ":";
                Evtaren.UserControls.DateTimeValueConverter.stringAMSymbol = "AM";
                Evtaren.UserControls.DateTimeValueConverter.stringPMSymbol = "PM";
            }
            catch (Exception ex)
            {
                // No exception is rethrown from here, so the caller still gets a window object
                // even when a constructor step has failed.
                objCommonFunctions.ShowException(ex);
            }
        }

        #endregion

        /// <summary>
        /// Loaded runs after the visual tree exists, so the labels and Title can be filled in here.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // LoadBusinessOrganizationDetails catches its own errors, so this catch mainly covers
            // the static converter assignment just before it.
            try
            {
                // This is static, so it sets the quantity format for every list view in the
                // application that uses this converter.
                Evtaren.UserControls.ListViewQtyValueConverter.strinNumberFormat = "999900.00";                
                // The header load runs on the UI thread and makes its Search calls in sequence, so
                // the window does not respond to input until both calls return.
                this.LoadBusinessOrganizationDetails();
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Closing runs for every close path. Unless BtnLog_Click has set boolClose first, closing
        /// this window shuts the whole application down, so no owned or hidden window keeps the
        /// process alive.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // CancelAsync only asks the worker to stop; the work loop has to check
                // CancellationPending itself. The reference is dropped either way, so this window
                // never touches it again.
                if (objBackgroundWorker != null)
                {
                    // Cancellation is requested only while the worker reports that it is running.
                    // An idle worker is simply released.
                    if (objBackgroundWorker.IsBusy == true)
                    {
                        objBackgroundWorker.CancelAsync();
                    }
                    objBackgroundWorker = null;
                }

                // Log-off sets boolClose to true before it calls Close, which keeps the
                // application running for the new login window.
                if (boolClose == false)
                {
                    Application.Current.Shutdown();
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// The console is meant to stay on screen: a minimize is turned straight back into a
        /// maximize, which matches the WindowState set in the markup.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // Only the Minimized state is acted on. A window the user has switched to Normal
                // keeps that state.
                if (this.WindowState == WindowState.Minimized)
                {
                    // Setting WindowState raises another size change. That call finds the state is
                    // Maximized and does nothing, so the handler does not loop.
                    this.WindowState = WindowState.Maximized;
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Shared close handler for the four pop-up panels. It hides every panel and the dimming
        /// overlay, re-enables the tile grid and the user bar, and then moves focus back to the
        /// tile that opened the panel, chosen by which close image was clicked.
        /// </summary>
        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Visibility.Hidden keeps each panel's layout space reserved, so hiding the panels
                // does not shift the tiles behind them.
                borderReginalSettings.Visibility = Visibility.Hidden;
                borderSecurity.Visibility = Visibility.Hidden;
                borderOrganization.Visibility = Visibility.Hidden;
                borderSystem.Visibility = Visibility.Hidden;

                // rect dims the whole window while a panel is open. It must be hidden again or the
                // tiles stay covered.
                rect.Visibility = Visibility.Hidden;

                // The tile grid and the user bar were disabled when the panel opened. They are
                // re-enabled here so the home screen takes input again.
                uigrdIcons.IsEnabled = true;
                borderUserInfo.IsEnabled = true;
                // sender is compared by reference with the four close images. Any other sender
                // skips all four branches and leaves focus where it was.
                if (sender == imgSystemClose)
                {
                    // The focus calls come after the IsEnabled lines because WPF does not give
                    // keyboard focus to an element that is disabled or has a disabled parent.
                    // Moving them above the re-enabling would leave focus unchanged.
                    txtbSystem.Focus();
                }
                else if (sender == imgOrganizationClose)
                {
                    txtbOrg.Focus();
                }
                else if (sender == imgRegionalClose)
                {
                    txtbReginalSettings.Focus();
                }
                else if (sender == imgSecurityClose)
                {
                    txtbSecurity.Focus();
                }
                // The event is left unhandled so it still bubbles to any parent handlers.
                e.Handled = false;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                // This handler never sets the wait cursor itself. Resetting it here clears any
                // wait cursor left over from an earlier handler when a panel closes.
                this.Cursor = Cursors.Arrow;
            }
        }

        #region "USER SECURITY"

        /// <summary>
        /// Opens the Regional Settings panel. Only one panel is visible at a time, so the other
        /// three are hidden explicitly. The tile grid and user bar are disabled until the panel's
        /// close image is clicked.
        /// </summary>
        private void GrdRegionalSettings_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // All five visibility settings are made on every open, so opening this panel from
                // any state leaves exactly one panel and the overlay showing.
                this.rect.Visibility = Visibility.Visible;
                this.borderReginalSettings.Visibility = Visibility.Visible;
                this.borderSecurity.Visibility = Visibility.Hidden;
                this.borderOrganization.Visibility = Visibility.Hidden;
                this.borderSystem.Visibility = Visibility.Hidden;
                // With the tile grid and the user bar disabled, clicks and Enter presses cannot
                // reach the home tiles while the panel is up. The panel's close image is the only
                // way back.
                uigrdIcons.IsEnabled = false;
                borderUserInfo.IsEnabled = false;
                // Focus goes to the first tile inside the panel, so keyboard users can press Enter
                // on it straight away.
                txtbLanguage.Focus();
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                // The arrow cursor is restored on both the normal and the exception path, the same
                // as in the other panel openers.
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Enter on a focused tile acts like a click. The click handler receives null arguments, so
        /// click handlers must not read sender or e without checking for null first.
        /// </summary>
        private void GrdRegionalSettings_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only Enter is acted on. The key event is not marked handled, so it keeps routing
                // up to parent elements after the panel opens.
                if (e.Key == Key.Enter)
                {
                    this.GrdRegionalSettings_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// GotFocus bubbles up from the focusable TextBlock inside the tile, so this also fires
        /// when a click handler focuses that text.
        /// </summary>
        private void GrdRegionalSettings_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The index selects the tile's entry in LoadSelectionDetails: 7 is Regional
                // Settings.
                this.LoadSelectionDetails(7);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }
        /// <summary>
        /// Opens the System panel using the same show-one, hide-the-rest pattern as the other
        /// panels.
        /// </summary>
        private void GrdSystem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Uses the same five visibility settings as the other panel openers, with
                // borderSystem as the only visible panel.
                this.rect.Visibility = Visibility.Visible;
                this.borderReginalSettings.Visibility = Visibility.Hidden;
                this.borderSecurity.Visibility = Visibility.Hidden;
                this.borderOrganization.Visibility = Visibility.Hidden;
                this.borderSystem.Visibility = Visibility.Visible;
                uigrdIcons.IsEnabled = false;
                borderUserInfo.IsEnabled = false;

                // Focus goes into the System panel's Application Variables tile text. The panel
                // has already been made visible above, which is required for the focus call to
                // succeed.
                txtbApplicationVariables.Focus();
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
        /// Enter on the System tile opens the panel through the click handler, which reads neither
        /// of its null arguments.
        /// </summary>
        private void GrdSystem_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdSystem_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Index 12 selects the System entry in LoadSelectionDetails.
        /// </summary>
        private void GrdSystem_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.LoadSelectionDetails(12);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Opens the Security panel using the same show-one, hide-the-rest pattern as the other
        /// panels.
        /// </summary>
        private void GrdSecurity_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.rect.Visibility = Visibility.Visible;
                this.borderReginalSettings.Visibility = Visibility.Hidden;
                this.borderSecurity.Visibility = Visibility.Visible;
                this.borderOrganization.Visibility = Visibility.Hidden;
                this.borderSystem.Visibility = Visibility.Hidden;
                uigrdIcons.IsEnabled = false;
                borderUserInfo.IsEnabled = false;
                // txtbGroup is also the text that GrdGroup_MouseLeftButtonUp focuses before it
                // opens the Group dialog. The Security panel therefore opens with its Group tile
                // selected.
                txtbGroup.Focus();
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                // objSecurity is cleared after the panel opens. No code in this window reads it
                // after the constructor.
                objSecurity = null;
                this.Cursor = Cursors.Arrow;
            }

        }

        /// <summary>
        /// Enter on the Security tile opens the panel by the same route as a mouse click.
        /// </summary>
        private void GrdSecurity_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdSecurity_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Index 8 selects the Security entry in LoadSelectionDetails.
        /// </summary>
        private void GrdSecurity_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.LoadSelectionDetails(8);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        #endregion

        #region "SERVER SETTINGS"
        /// <summary>
        /// Opens the Organization panel using the same show-one, hide-the-rest pattern as the other
        /// panels.
        /// </summary>
        private void GrdOrganization_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.rect.Visibility = Visibility.Visible;
                this.borderReginalSettings.Visibility = Visibility.Hidden;
                this.borderSecurity.Visibility = Visibility.Hidden;
                this.borderOrganization.Visibility = Visibility.Visible;
                this.borderSystem.Visibility = Visibility.Hidden;
                uigrdIcons.IsEnabled = false;
                borderUserInfo.IsEnabled = false;

                // txtbOrganization is the same text that GrdOrg_MouseLeftButtonUp focuses, so the
                // panel opens with its Organization tile selected.
                txtbOrganization.Focus();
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
        /// Enter opens the Organization panel through the click handler with null arguments.
        /// </summary>
        private void GrdOrganization_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdOrganization_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Index 6 selects the Organization entry in LoadSelectionDetails.
        /// </summary>
        private void GrdOrganization_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.LoadSelectionDetails(6);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Focus moves first, so the tile's GotFocus text loads before the dialog blocks. The
        /// e.Handled check lets another handler suppress the open. A null e, passed in by the
        /// keyboard path, always opens.
        /// </summary>
        private void GrdLiencseManager_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            txtbLicenses.Focus();
            // Declared outside the try block so that finally can clear it on every exit: the early
            // return, the normal end and an exception.
            License_Manager wndLicenseManager = null;
            try
            {
                this.Cursor = Cursors.Wait;
                // A null e comes from GrdLiencseManager_KeyDown, and that path must always open
                // the dialog.
                if (e == null || e.Handled == false)
                {
                    // OwnedWindows is searched so at most one instance of each dialog exists. An
                    // existing instance is shown again rather than a second one being created.
                    foreach (Window window in this.OwnedWindows)
                    {
                        // The as-cast returns null for an owned window of any other type, so the
                        // loop stops only on a License_Manager.
                        wndLicenseManager = window as License_Manager;
                        if (wndLicenseManager != null)
                        {
                            // ShowDialog is modal and blocks until the dialog closes, so the Focus
                            // call below runs only afterwards.
                            wndLicenseManager.ShowDialog();
                            window.Focus();
                            return;
                        }
                    }
                    wndLicenseManager = new License_Manager();
                    // Setting Owner places the dialog in OwnedWindows, which is what the search
                    // above relies on to find it next time.
                    wndLicenseManager.Owner = this;
                    // Topmost keeps the dialog above the maximized console.
                    wndLicenseManager.Topmost = true;
                    // Execution stops here until the licence dialog closes. Because finally runs
                    // only afterwards, this window shows the wait cursor for as long as the dialog
                    // is open.
                    wndLicenseManager.ShowDialog();
                }

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndLicenseManager = null;
                // The cursor is reset in finally so that the early return and any exception both
                // restore it.
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Enter passes null arguments, and the null e takes the open path of the Handled check in
        /// the click handler.
        /// </summary>
        private void GrdLiencseManager_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdLiencseManager_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Index 14 selects the licence entry in LoadSelectionDetails.
        /// </summary>
        private void GrdLiencseManager_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.LoadSelectionDetails(14);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        #endregion

        #region "SYSTEM INFORMATION"
        /// <summary>
        /// Same single-instance, modal pattern as the licence tile: search OwnedWindows for an
        /// existing dialog, otherwise create one owned by this window.
        /// </summary>
        private void GrdApplications_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Focus moves to the tile text before the dialog opens. Unlike the licence tile, this
            // handler has no e.Handled check, so every call reaches the owned-window search.
            txtApplication.Focus();
            GsApplications wndApplications = null;
            try
            {
                this.Cursor = Cursors.Wait;
                // If an owned GsApplications window exists, it is shown again and the method
                // returns. The finally block still clears the local and restores the cursor.
                foreach (Window window in this.OwnedWindows)
                {
                    wndApplications = window as GsApplications;
                    if (wndApplications != null)
                    {
                        wndApplications.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                wndApplications = new GsApplications();
                wndApplications.Owner = this;
                wndApplications.Topmost = true;
                // Modal, so control returns here only after the user closes the Applications
                // dialog.
                wndApplications.ShowDialog();


            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndApplications = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void GrdApplications_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdApplications_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Index 17 selects the Applications entry in LoadSelectionDetails.
        /// </summary>
        private void GrdApplications_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.LoadSelectionDetails(17);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdSequences_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // txtbSequences takes focus before the Sequences dialog is looked up or created.
            txtbSequences.Focus();
            Sequences wndSequences = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndSequences = window as Sequences;
                    if (wndSequences != null)
                    {
                        wndSequences.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                wndSequences = new Sequences();
                wndSequences.Owner = this;
                wndSequences.Topmost = true;
                // Topmost together with Owner keeps the Sequences dialog in front of this
                // maximized console while it is open.
                wndSequences.ShowDialog();


            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndSequences = null;
                this.Cursor = Cursors.Arrow;
            }

        }

        private void GrdSequences_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdSequences_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdSequences_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Index 9 selects the Sequences entry in LoadSelectionDetails.
                this.LoadSelectionDetails(9);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdUserSettings_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            txtbUserSettings.Focus();
            // The User Settings tile opens a ComponentSettings window. The as-cast below reuses an
            // existing owned window of that type.
            ComponentSettings wndComponents = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndComponents = window as ComponentSettings;
                    if (wndComponents != null)
                    {
                        wndComponents.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                wndComponents = new ComponentSettings();
                wndComponents.Owner = this;
                wndComponents.Topmost = true;
                wndComponents.ShowDialog();


            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndComponents = null;
                this.Cursor = Cursors.Arrow;
            }

        }

        private void GrdUserSettings_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdUserSettings_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdUserSettings_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Index 15 selects the component settings entry in LoadSelectionDetails.
                this.LoadSelectionDetails(15);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdListReference_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // txtbLstRef takes focus first, and then a ListReferences dialog is reused or created.
            txtbLstRef.Focus();
            ListReferences wndListReferences = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndListReferences = window as ListReferences;
                    if (wndListReferences != null)
                    {
                        wndListReferences.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                wndListReferences = new ListReferences();
                wndListReferences.Owner = this;
                wndListReferences.Topmost = true;
                wndListReferences.ShowDialog();


            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndListReferences = null;
                this.Cursor = Cursors.Arrow;
            }

        }

        private void GrdListReference_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdListReference_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdListReference_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Index 4 selects the List References entry in LoadSelectionDetails.
                this.LoadSelectionDetails(4);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdSynchronization_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            txtbSync.Focus();
            // The Synchronization window follows the same pattern: reuse an owned instance if one
            // exists, otherwise create one owned by this window and show it modally.
            Synchronization wndSync = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndSync = window as Synchronization;
                    if (wndSync != null)
                    {
                        wndSync.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                wndSync = new Synchronization();
                wndSync.Owner = this;
                wndSync.Topmost = true;
                wndSync.ShowDialog();


            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndSync = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void GrdSynchronization_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdSynchronization_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdSynchronization_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Index 16 selects the Synchronization entry in LoadSelectionDetails.
                this.LoadSelectionDetails(16);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdDictionary_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            txtbDictionary.Focus();
            // Dictionary here is the window class of that name. System.Collections.Generic is not
            // imported in this file, so the name does not refer to the collection type.
            Dictionary wndWIzardDic = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndWIzardDic = window as Dictionary;
                    if (wndWIzardDic != null)
                    {
                        wndWIzardDic.ShowDialog();
                        window.Focus();
                        return;
                    }
                }

                wndWIzardDic = new Dictionary();
                wndWIzardDic.Owner = this;
                wndWIzardDic.Topmost = true;
                wndWIzardDic.ShowDialog();

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndWIzardDic = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void GrdDictionary_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdDictionary_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdDictionary_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Index 0 selects the Dictionary entry in LoadSelectionDetails.
                this.LoadSelectionDetails(0);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdSystemMessages_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            txtbErrorReproting.Focus();
            // The System Messages tile focuses txtbErrorReproting, and the dialog it opens is of
            // type SystemMessages.
            SystemMessages wndErrorReporting = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndErrorReporting = window as SystemMessages;
                    if (wndErrorReporting != null)
                    {
                        wndErrorReporting.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                wndErrorReporting = new SystemMessages();
                wndErrorReporting.Owner = this;
                wndErrorReporting.Topmost = true;
                wndErrorReporting.ShowDialog();

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndErrorReporting = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void GrdSystemMessages_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdSystemMessages_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdSystemMessages_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Index 2 selects the System Messages entry in LoadSelectionDetails.
                this.LoadSelectionDetails(2);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdDocumentSettings_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            txtbDoc.Focus();
            // Document is the window class that the Document Settings tile opens.
            Document wndDocViewer = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndDocViewer = window as Document;
                    if (wndDocViewer != null)
                    {
                        wndDocViewer.ShowDialog();
                        window.Focus();
                        return;
                    }
                }

                wndDocViewer = new Document();
                wndDocViewer.Owner = this;
                wndDocViewer.Topmost = true;
                wndDocViewer.ShowDialog();

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndDocViewer = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void GrdDocumentSettings_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdDocumentSettings_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdDocumentSettings_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Index 1 selects the document settings entry in LoadSelectionDetails.
                this.LoadSelectionDetails(1);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }


        #endregion

        #region "GENERAL"
        private void GrdMailSettings_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            txtbMail.Focus();
            // The Mail Settings tile opens an Email window, found in OwnedWindows or created new.
            Email wndMail = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndMail = window as Email;
                    if (wndMail != null)
                    {
                        wndMail.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                wndMail = new Email();
                wndMail.Owner = this;
                wndMail.Topmost = true;
                wndMail.ShowDialog();

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndMail = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void GrdMailSettings_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdMailSettings_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdMailSettings_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Index 5 selects the Mail entry in LoadSelectionDetails.
                this.LoadSelectionDetails(5);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdAuditTrailSettings_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            txtbAuditTrail.Focus();
            // The AuditTrail dialog uses the same single-instance, Topmost, modal pattern as the
            // other tiles.
            AuditTrail wndAuditTrail = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndAuditTrail = window as AuditTrail;
                    if (wndAuditTrail != null)
                    {
                        wndAuditTrail.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                wndAuditTrail = new AuditTrail();
                wndAuditTrail.Owner = this;
                wndAuditTrail.Topmost = true;
                wndAuditTrail.ShowDialog();

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndAuditTrail = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void GrdAuditTrailSettings_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdAuditTrailSettings_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Nothing is loaded when the Audit Trail tile gains focus.
        /// </summary>
        private void GrdAuditTrailSettings_GotFocus(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// The click handler it calls is declared just below. Member order inside a class has no
        /// effect on the call.
        /// </summary>
        private void GrdApproval_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdApproval_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }
        private void GrdApproval_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            txtbApproval.Focus();
            // The Approval tile opens an Approvals window, reused from OwnedWindows when one is
            // found.
            Approvals wndWFApproval = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndWFApproval = window as Approvals;
                    if (wndWFApproval != null)
                    {
                        wndWFApproval.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                wndWFApproval = new Approvals();
                wndWFApproval.Owner = this;
                wndWFApproval.Topmost = true;
                wndWFApproval.ShowDialog();

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndWFApproval = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Enter on the Technical Logs tile runs the click handler with null arguments.
        /// </summary>
        private void GrdTechHelp_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdTechHelp_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdTechHelp_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            txtbTechHelp.Focus();
            // The Technical Logs tile focuses txtbTechHelp and then shows a TechnicalLogs window.
            TechnicalLogs wndTechHelp = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndTechHelp = window as TechnicalLogs;
                    if (wndTechHelp != null)
                    {
                        wndTechHelp.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                wndTechHelp = new TechnicalLogs();
                wndTechHelp.Owner = this;
                wndTechHelp.Topmost = true;
                wndTechHelp.ShowDialog();

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndTechHelp = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Enter runs the LOV Settings click handler, which reads neither of its null arguments.
        /// </summary>
        private void GrdLOVSettings_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdLOVSettings_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// This handler focuses txtbTechHelp, the same text that the Technical Logs tile focuses.
        /// </summary>
        private void GrdLOVSettings_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            txtbTechHelp.Focus();
            // The local keeps the name wndTechHelp but holds an LOVSettings window. The type in
            // the as-cast, not the variable name, decides which owned dialog is reused.
            LOVSettings wndTechHelp = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndTechHelp = window as LOVSettings;
                    if (wndTechHelp != null)
                    {
                        wndTechHelp.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                wndTechHelp = new LOVSettings();
                wndTechHelp.Owner = this;
                wndTechHelp.Topmost = true;
                wndTechHelp.ShowDialog();

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndTechHelp = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// The focused text here is named txtbLicense, but in the markup it is the Event Viewer
        /// tile's caption.
        /// </summary>
        private void GrdEventViewer_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            txtbLicense.Focus();
            // The Event Viewer dialog is looked up by its EventViewer type and is otherwise
            // created Topmost and owned by this window.
            EventViewer wndEventViewer = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndEventViewer = window as EventViewer;
                    if (wndEventViewer != null)
                    {
                        wndEventViewer.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                wndEventViewer = new EventViewer();
                wndEventViewer.Owner = this;
                wndEventViewer.Topmost = true;
                wndEventViewer.ShowDialog();

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndEventViewer = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void GrdEventViewer_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdEventViewer_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdEventViewer_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Index 3 selects the Event Viewer entry in LoadSelectionDetails.
                this.LoadSelectionDetails(3);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }
        #endregion
        #region "SYSTEM SERVICES"
        private void GrdServiceManager_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            txtbServiceManager.Focus();
            // The ServiceManager window uses the same reuse-or-create pattern. Its cursor and
            // local are reset in finally.
            ServiceManager wndServiceManager = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndServiceManager = window as ServiceManager;
                    if (wndServiceManager != null)
                    {
                        wndServiceManager.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                wndServiceManager = new ServiceManager();
                wndServiceManager.Owner = this;
                wndServiceManager.Topmost = true;
                wndServiceManager.ShowDialog();

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndServiceManager = null;
                this.Cursor = Cursors.Arrow;
            }

        }

        private void GrdServiceManager_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdServiceManager_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdServiceManager_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Index 10 selects the Service Manager entry in LoadSelectionDetails.
                this.LoadSelectionDetails(10);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// This handler is empty, so clicking or pressing Enter on the Sessions tile opens nothing.
        /// </summary>
        private void GrdSessions_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
         
        }

        /// <summary>
        /// Enter reaches the empty click handler, so pressing it on the Sessions tile has no
        /// effect.
        /// </summary>
        private void GrdSessions_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdSessions_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdSessions_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Index 11 selects the Sessions entry in LoadSelectionDetails.
                this.LoadSelectionDetails(11);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// This handler is empty, so clicking or pressing Enter on the Themes tile opens nothing.
        /// </summary>
        private void GrdThemes_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            
        }

        /// <summary>
        /// Enter reaches the empty click handler, so pressing it on the Themes tile has no effect.
        /// </summary>
        private void GrdThemes_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdThemes_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdThemes_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Index 13 selects the Themes entry in LoadSelectionDetails.
                this.LoadSelectionDetails(13);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }



        #endregion

        #region User Details

        /// <summary>
        /// Change Password is modal and not Topmost. BringIntoView runs only after the dialog has
        /// closed.
        /// </summary>
        private void BtnChangePassword_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    // The cast result is scoped to the loop body, so each owned window is tested
                    // on its own.
                    ChangePassword wndChangePW = window as ChangePassword;
                    if (wndChangePW != null)
                    {
                        wndChangePW.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                // Unlike the tile handlers, this button focuses no tile text first, so
                // LoadSelectionDetails is not called.
                ChangePassword wndChangePassword = new ChangePassword();
                wndChangePassword.Owner = this;
                wndChangePassword.ShowDialog();
                wndChangePassword.BringIntoView();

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
        /// Log off. boolClose is set before anything else so the Close call below does not shut the
        /// application down. The new login window is shown before this one closes, so the
        /// application always has an open window.
        /// </summary>
        private void BtnLog_Click(object sender, RoutedEventArgs e)
        {
            // Created further down when no owned login window is found: a login window built here and
            // never shown would stay in Application.Windows and keep the process alive once the shown
            // one is closed.
            LogInPage wndLog = null;
            try
            {
                this.Cursor = Cursors.Wait;
                boolClose = true;
                foreach (Window window in this.OwnedWindows)
                {
                    LogInPage wndLogInPage = window as LogInPage;
                    if (wndLogInPage != null)
                    {
                        // When a login window is already owned here, it is shown modally and the
                        // method returns without closing this window. boolClose stays true, so a
                        // later close of this window also skips Shutdown.
                        wndLogInPage.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                // The cached application ID is cleared so the next login starts without the
                // previous session's value.
                CommonFunctions.stringApplicationID = null;
                wndLog = new LogInPage();
                // Show is non-modal, so execution goes straight on to Close. No Owner is set,
                // because WPF closes owned windows together with their owner, and this window is
                // about to close.
                wndLog.Show();
                wndLog.BringIntoView();

                // Close raises Window_Closing, which sees boolClose set to true and skips
                // Shutdown.
                this.Close();
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                // After Close has run, this resets the cursor only on the closed window.
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        /// <summary>
        /// Same single-instance modal pattern as the other tiles. Like the licence and country
        /// tiles, it also honours e.Handled.
        /// </summary>
        private void GrdGroup_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            txtbGroup.Focus();
            Group wndGroups = null;
            try
            {
                this.Cursor = Cursors.Wait;
                // A mouse event reaches this check with Handled false unless an earlier handler on
                // the route has marked it. An Enter press passes null and takes the open path.
                if (e == null || e.Handled == false)
                {
                    foreach (Window window in this.OwnedWindows)
                    {
                        wndGroups = window as Group;
                        if (wndGroups != null)
                        {
                            wndGroups.ShowDialog();
                            window.Focus();
                            return;
                        }
                    }
                    wndGroups = new Group();
                    wndGroups.Owner = this;
                    wndGroups.Topmost = true;
                    wndGroups.ShowDialog();
                }

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndGroups = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void GrdGroup_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdGroup_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Nothing is loaded when the Group tile gains focus.
        /// </summary>
        private void GrdGroup_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        private void GrdUser_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            txtbUsers.Focus();
            // The Users window is reused from OwnedWindows or created owned, Topmost and modal.
            Users wndUsers = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndUsers = window as Users;
                    if (wndUsers != null)
                    {
                        wndUsers.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                wndUsers = new Users();
                wndUsers.Owner = this;
                wndUsers.Topmost = true;
                wndUsers.ShowDialog();


            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndUsers = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void GrdUser_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdUser_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Nothing is loaded when the Users tile gains focus.
        /// </summary>
        private void GrdUser_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        private void GrdSAP_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            txtbSystemAccessPolicy.Focus();
            // The System Access Policy tile opens a SysAccessPolicy window with the same
            // single-instance pattern.
            SysAccessPolicy wndSysAccessPolicy = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndSysAccessPolicy = window as SysAccessPolicy;
                    if (wndSysAccessPolicy != null)
                    {
                        wndSysAccessPolicy.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                wndSysAccessPolicy = new SysAccessPolicy();
                wndSysAccessPolicy.Owner = this;
                wndSysAccessPolicy.Topmost = true;
                wndSysAccessPolicy.ShowDialog();


            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndSysAccessPolicy = null;
                this.Cursor = Cursors.Arrow;
            }

        }

        private void GrdSAP_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdSAP_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Nothing is loaded when the System Access Policy tile gains focus.
        /// </summary>
        private void GrdSAP_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        private void GrdDAP_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            txtbDataAccessPolicy.Focus();
            // The Data Access Policy tile opens a DataAccessPolicy window with the same
            // single-instance pattern.
            DataAccessPolicy wndDataAccessPolicy = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndDataAccessPolicy = window as DataAccessPolicy;
                    if (wndDataAccessPolicy != null)
                    {
                        wndDataAccessPolicy.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                wndDataAccessPolicy = new DataAccessPolicy();
                wndDataAccessPolicy.Owner = this;
                wndDataAccessPolicy.Topmost = true;
                wndDataAccessPolicy.ShowDialog();

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                // Here the cursor is reset before the local is cleared. The order of these two
                // steps does not matter.
                this.Cursor = Cursors.Arrow;
                wndDataAccessPolicy = null;
            }
        }

        private void GrdDAP_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdDAP_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Nothing is loaded when the Data Access Policy tile gains focus.
        /// </summary>
        private void GrdDAP_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        private void GrdIU_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // txtbIpersonate is the text this tile focuses before the ImpersonativeSetting window
            // is reused or created.
            txtbIpersonate.Focus();
            ImpersonativeSetting wndImpersonativeSetting = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndImpersonativeSetting = window as ImpersonativeSetting;
                    if (wndImpersonativeSetting != null)
                    {
                        wndImpersonativeSetting.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                // This dialog is not set Topmost, unlike most other tiles.
                wndImpersonativeSetting = new ImpersonativeSetting();
                wndImpersonativeSetting.Owner = this;
                wndImpersonativeSetting.ShowDialog();
                // BringIntoView runs only after ShowDialog has returned, that is, once the dialog
                // has closed.
                wndImpersonativeSetting.BringIntoView();


            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndImpersonativeSetting = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void GrdIU_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdIU_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        /// <summary>
        /// Nothing is loaded when this tile gains focus.
        /// </summary>
        private void GrdIU_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        #region "Regional Settings"

        private void GrdRegional_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The Regions dialog opens from inside the Regional Settings panel, while the home
            // tiles are still disabled.
            txtbRegion.Focus();
            Regions wndRegion = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndRegion = window as Regions;
                    if (wndRegion != null)
                    {
                        wndRegion.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                wndRegion = new Regions();
                wndRegion.Owner = this;
                wndRegion.Topmost = true;
                wndRegion.ShowDialog();


            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndRegion = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void GrdRegional_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdRegional_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdCountry_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            txtbCountry.Focus();
            Countries wndCountries = null;
            try
            {
                this.Cursor = Cursors.Wait;
                // This uses the same e.Handled check as the Group and licence tiles. Enter passes
                // null, which takes the open path.
                if (e == null || e.Handled == false)
                {
                    foreach (Window window in this.OwnedWindows)
                    {
                        wndCountries = window as Countries;
                        if (wndCountries != null)
                        {
                            wndCountries.ShowDialog();
                            window.Focus();
                            return;
                        }
                    }
                    wndCountries = new Countries();
                    wndCountries.Owner = this;
                    wndCountries.Topmost = true;
                    wndCountries.ShowDialog();
                }

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndCountries = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void GrdCountry_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdCountry_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdLanguage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // txtbLanguage is also the text the Regional Settings panel focuses when it opens, so
            // the Languages tile is selected first.
            txtbLanguage.Focus();
            Languages wndLanguages = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndLanguages = window as Languages;
                    if (wndLanguages != null)
                    {
                        wndLanguages.ShowDialog();
                        window.Focus();
                        return;
                    }
                }

                wndLanguages = new Languages();
                wndLanguages.Owner = this;
                wndLanguages.Topmost = true;
                wndLanguages.ShowDialog();


            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                wndLanguages = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void GrdLanguage_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdLanguage_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdCurrency_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            txtbCurrency.Focus();
            Currencies wndCurrencies = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndCurrencies = window as Currencies;
                    if (wndCurrencies != null)
                    {
                        wndCurrencies.ShowDialog();
                        window.Focus();
                        return;
                    }
                }

                wndCurrencies = new Currencies();
                wndCurrencies.Owner = this;
                wndCurrencies.Topmost = true;
                wndCurrencies.ShowDialog();

            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                // The cursor is reset before the local is cleared, which has the same effect as
                // the reverse order used elsewhere.
                this.Cursor = Cursors.Arrow;
                wndCurrencies = null;
            }
        }

        private void GrdCurrency_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdCurrency_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdTimeZone_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            txtbTimeZone.Focus();
            TimeZones wndTimeZone = null;
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    wndTimeZone = window as TimeZones;
                    if (wndTimeZone != null)
                    {
                        wndTimeZone.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                wndTimeZone = new TimeZones();
                wndTimeZone.Owner = this;
                wndTimeZone.Topmost = true;
                wndTimeZone.ShowDialog();
                // BringIntoView is reached only after the Time Zones dialog has closed, because
                // ShowDialog blocks until then.
                wndTimeZone.BringIntoView();


            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                // objSecurity is cleared here as in several other handlers. No code in this window
                // reads it after the constructor.
                objSecurity = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void GrdTimeZone_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdTimeZone_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        #endregion

        /// <summary>
        /// Enter on the Organization tile inside the panel opens the BusOrganization dialog through
        /// the click handler.
        /// </summary>
        private void GrdOrg_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdOrg_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        #region "Organization"

        private void GrdOrg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The locals below are declared inside try, so finally has only objSecurity and the
            // cursor to reset.
            txtbOrganization.Focus();
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    BusOrganization wndBusinessOrg = window as BusOrganization;
                    if (wndBusinessOrg != null)
                    {
                        wndBusinessOrg.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                BusOrganization wndBusinessOrganization = new BusOrganization();
                wndBusinessOrganization.Owner = this;
                wndBusinessOrganization.Topmost = true;
                wndBusinessOrganization.ShowDialog();
                // This runs after the modal BusOrganization dialog has been closed.
                wndBusinessOrganization.BringIntoView();


            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                objSecurity = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Enter on the Business Unit tile runs the click handler with null arguments.
        /// </summary>
        private void GrdBusUnit_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdBusUnit_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdBusUnit_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // txtbBusinessUnit takes focus, and then a BusinessUnits window is reused or created.
            txtbBusinessUnit.Focus();
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    BusinessUnits wndBusinessUnit = window as BusinessUnits;
                    if (wndBusinessUnit != null)
                    {
                        wndBusinessUnit.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                BusinessUnits wndBusinessUnits = new BusinessUnits();
                wndBusinessUnits.Owner = this;
                wndBusinessUnits.Topmost = true;
                wndBusinessUnits.ShowDialog();
                wndBusinessUnits.BringIntoView();


            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                objSecurity = null;
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region "System"

        /// <summary>
        /// Enter on the Application Variables tile runs the click handler with null arguments.
        /// </summary>
        private void GrdAppVariables_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdAppVariables_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdAppVariables_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // txtbApplicationVariables is also what the System panel focuses when it opens and
            // what the Reporting Tools tile focuses.
            txtbApplicationVariables.Focus();
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    ApplicationVariables wndAppVariables = window as ApplicationVariables;
                    if (wndAppVariables != null)
                    {
                        wndAppVariables.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                ApplicationVariables wndAppVariables1 = new ApplicationVariables();
                wndAppVariables1.Owner = this;
                wndAppVariables1.Topmost = true;
                wndAppVariables1.ShowDialog();
                wndAppVariables1.BringIntoView();


            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                objSecurity = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Enter on the Services tile runs the click handler with null arguments.
        /// </summary>
        private void GrdServices_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdServices_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdServices_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The Services tile opens a SysServices window with the same reuse-or-create pattern.
            txtbServices.Focus();
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    SysServices wndSysServices = window as SysServices;
                    if (wndSysServices != null)
                    {
                        wndSysServices.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                SysServices wndSysServices1 = new SysServices();
                wndSysServices1.Owner = this;
                wndSysServices1.Topmost = true;
                wndSysServices1.ShowDialog();
                wndSysServices1.BringIntoView();


            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                objSecurity = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Enter on the Components tile runs the click handler with null arguments.
        /// </summary>
        private void GrdComponent_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdComponent_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdComponent_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The Components tile opens a SystemComponents window, which is Topmost and owned by
            // this window.
            txtbComponents.Focus();
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    SystemComponents wndSysComponent = window as SystemComponents;
                    if (wndSysComponent != null)
                    {
                        wndSysComponent.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                SystemComponents wndSysComponents = new SystemComponents();
                wndSysComponents.Owner = this;
                wndSysComponents.Topmost = true;
                wndSysComponents.ShowDialog();
                wndSysComponents.BringIntoView();


            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                objSecurity = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Enter on the Component Dictionary tile runs the click handler with null arguments.
        /// </summary>
        private void GrdComponentDic_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdComponentDic_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdComponentDic_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The Component Dictionary tile opens a ComponentDictionary window, reused when one is
            // already owned.
            txtbComponentsDictionary.Focus();
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    ComponentDictionary wndSysCompDictionary = window as ComponentDictionary;
                    if (wndSysCompDictionary != null)
                    {
                        wndSysCompDictionary.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                ComponentDictionary wndComponentsDictionary = new ComponentDictionary();
                wndComponentsDictionary.Owner = this;
                wndComponentsDictionary.Topmost = true;
                wndComponentsDictionary.ShowDialog();
                wndComponentsDictionary.BringIntoView();


            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                objSecurity = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Enter on the Scheduler tile runs the click handler with null arguments.
        /// </summary>
        private void GrdScheduler_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdScheduler_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdScheduler_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The Scheduler tile opens a GsSchedulers window with the same single-instance, modal
            // pattern.
            txtbScheduler.Focus();
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    GsSchedulers wndGsScheduler = window as GsSchedulers;
                    if (wndGsScheduler != null)
                    {
                        wndGsScheduler.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                GsSchedulers wndGsSchedulers = new GsSchedulers();
                wndGsSchedulers.Owner = this;
                wndGsSchedulers.Topmost = true;
                wndGsSchedulers.ShowDialog();
                wndGsSchedulers.BringIntoView();


            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                objSecurity = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Enter on the Reporting Tools tile runs the click handler with null arguments.
        /// </summary>
        private void GrdReportingTools_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    this.GrdReportingTools_MouseLeftButtonUp(null, null);
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
        }

        private void GrdReportingTools_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Focus goes to txtbApplicationVariables, the same text the Application Variables tile
            // focuses, before the Reporting Tools dialog is looked up.
            txtbApplicationVariables.Focus();
            try
            {
                this.Cursor = Cursors.Wait;
                foreach (Window window in this.OwnedWindows)
                {
                    ReportingTools wndReportingTools = window as ReportingTools;
                    if (wndReportingTools != null)
                    {
                        wndReportingTools.ShowDialog();
                        window.Focus();
                        return;
                    }
                }
                ReportingTools wndReportingTools1 = new ReportingTools();
                wndReportingTools1.Owner = this;
                wndReportingTools1.Topmost = true;
                wndReportingTools1.ShowDialog();
                wndReportingTools1.BringIntoView();


            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
            }
            finally
            {
                objSecurity = null;
                this.Cursor = Cursors.Arrow;
            }
        }

        #endregion

        /// <summary>
        /// This method is used to load the business organization details from the database
        /// </summary>
        private void LoadBusinessOrganizationDetails()
        {
            // Loads the header data. Any failure is shown to the user instead of stopping the
            // window from loading.
            try
            {
                // A new proxy is built from the shared connection information on each call,
                // replacing any earlier instance in objBusinessOrg.
                objBusinessOrg = new Evtaren.G8Proxy.Server.BusinessOrganization(objCommonFunctions.StringInfo(null));
                // The user name comes from CommonFunctions.stringUserID, not from the returned
                // row. The row count only decides whether the label is filled at all.
                System.Data.DataTable dtbl = objBusinessOrg.Search("N", out stringStatus, out stringResult);
                // Both the null check and the row count guard the label. An empty result leaves
                // lblUserName with its markup content.
                if (dtbl != null && dtbl.Rows.Count > 0)
                {
                      DataRow dRow = dtbl.Rows[0];
                      // A single leading space is placed before the user ID, so a user ID of admin
                      // shows as " admin" in the label.
                      lblUserName.Content = " " + CommonFunctions.stringUserID;
                }

                // A second proxy, built from the same connection information, looks up this
                // application's own record by its configured ID.
                Evtaren.G8Proxy.Server.Applications objApplication = new Evtaren.G8Proxy.Server.Applications(objCommonFunctions.StringInfo(null));
                int intRequestedRowPosition = 0;
                // Single quotes are doubled so the configured ID stays inside the string literal
                // of the filter. For example, O'Neil becomes 'O''Neil'. This throws if
                // "ApplicationID" is missing from appSettings.
                System.Data.DataTable dTble = objApplication.Search("appId = '" + ConfigurationManager.AppSettings["ApplicationID"].ToString().Replace("'", "''") + "'", "", 1, 2, out intRequestedRowPosition, out stringStatus, out stringResult);
                // The Title and the shared application name change only on "SUCCESS" with at least
                // one row. Otherwise the markup title "Application Server" stays in place.
                if (stringStatus == "SUCCESS")
                {
                    // A "SUCCESS" status with no rows changes nothing and shows no error, so the
                    // markup title stays in place.
                    if (dTble != null && dTble.Rows.Count > 0)
                    {
                        DataRow drow = dTble.Rows[0];
                        // The appName column must exist in the returned table. The same value is
                        // stored in the static CommonFunctions.stringApplicationName, which is
                        // shared across the application.
                        this.Title = drow["appName"].ToString();
                        CommonFunctions.stringApplicationName = drow["appName"].ToString();
                    }
                }
                else
                {
                    // stringResult holds the status details returned by Search and is passed on as
                    // the error text.
                    objCommonFunctions.ShowErrorMessage(stringResult);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from either proxy or from the configuration read are reported here,
                // and the window keeps its markup title.
                objCommonFunctions.ShowException(ex);
            }
        }

        #region Tool Tip

        /// <summary>
        /// Maps a tile index to its description text and a VisualBrush of the tile image. The
        /// current mapping is 0 Dictionary, 1 Documents, 2 System Messages, 3 Event Viewer, 4 List
        /// References, 5 Mail, 6 Organization, 7 Regional, 8 Security, 9 Sequences, 10 Service
        /// Manager, 11 Sessions, 12 System, 13 Themes, 14 Licences, 15 Component Settings, 16
        /// Synchronization and 17 Applications. Any other index leaves the message empty.
        /// </summary>
        private void LoadSelectionDetails(int intIndex)
        {
            string stringMessage = "";
            switch (intIndex)
            {
                // Reached from GrdDictionary_GotFocus.
                case 0:
                    stringMessage = "Dictionary is used to collect the commonly used words and can reuse the words when they need ";
                    stringMessage += "in the component dictionary for different languages.we can use the words in the component dictionary for assign the language labels content.";
                    // A VisualBrush paints from the live imgDictionary element, so it shows that
                    // image as it is currently rendered.
                    VisualBrush brushVSD = new VisualBrush(imgDictionary);
                    break;

                // Reached from GrdDocumentSettings_GotFocus.
                case 1:
                    stringMessage = "Document settings is used for what are all the file extentions are allowed ";
                    stringMessage += "for file upload and download in client application and also we can configure the ";
                    stringMessage += "maximum  file size  and number of files allowed to upload and download.";
                    VisualBrush brushVSDoc = new VisualBrush(imgDocSettings);
                    break;

                // Reached from GrdSystemMessages_GotFocus.
                case 2:
                    stringMessage = "System Messages is used to configure the messages displayed in the client application ";
                    stringMessage += "like records saved ,updated successfully,etc... based on the language which is configured for the respective customer in this window.";
                    VisualBrush brushVSErr = new VisualBrush(imgSystemMessage);
                    break;

                // Reached from GrdEventViewer_GotFocus. This is the only case whose text is built
                // from four parts.
                case 3:
                    stringMessage = "Event viewer is used to view the errors are thrown by the client application are saved as a ";
                    stringMessage += " Event files(*.event).It shows the error details such as user, computer, Domain, source, method name etc.,";
                    stringMessage += "created on the current day.You can always view the previous events by using ";
                    stringMessage += "the previous log button by browse the event files from the physical location. ";
                    VisualBrush brushVSEv = new VisualBrush(imgViewer);
                    break;
                // Reached from GrdListReference_GotFocus.
                case 4:
                    stringMessage = "List References is used to configure the list of values used by the client application. ";
                    stringMessage += "like transaction status,stock out methods etc., based on the form name with column name as group id in this window.";
                    VisualBrush brushVSLstRef = new VisualBrush(imgListRef);
                    break;
                // Reached from GrdMailSettings_GotFocus.
                case 5:
                    stringMessage = "Mail settings is used to configure the incoming and outgoing mail server informations ";
                    stringMessage += "to send the mail from the client application.";
                    VisualBrush brushVSMail = new VisualBrush(imgMail);
                    break;
                // Reached from GrdOrganization_GotFocus, the home tile that opens the Organization
                // panel.
                case 6:
                    stringMessage = "Organization is used to configure the Business organization and their corresponding ";
                    stringMessage += "business units are configured in this window to set the access policy based on the business unit in the security window.";
                    VisualBrush brushVSOrg = new VisualBrush(imgOrganization);
                    break;
                // Reached from GrdRegionalSettings_GotFocus, the home tile that opens the Regional
                // Settings panel.
                case 7:
                    stringMessage = "Regional settings is used to configure the regions,countries,locations and the languages and currencies  ";
                    stringMessage += "used in the whole application is configured in this window.";
                    VisualBrush brushVSReginal = new VisualBrush(imgreginalSettings);
                    break;
                // Reached from GrdSecurity_GotFocus, the home tile that opens the Security panel.
                case 8:
                    stringMessage = "Security is used to assign the access rules based on the user for the client application ";
                    stringMessage += "is configured under the security window.Here we can assign the component(page) based access rights and ";
                    stringMessage += "user group based application access policy.For an example,We can configure that the user can access the ";
                    stringMessage += "window application or web or mobile is configured under this window";
                    VisualBrush brushVSSecur = new VisualBrush(imgSecurity);
                    break;
                // Reached from GrdSequences_GotFocus.
                case 9:
                    stringMessage = "Sequence is used to manage the sequence id generations based on the configurations in this window.For an example, ";
                    stringMessage = "Here, we can configure the sequence length,format mask,prefix,suffix,etc... in this window. ";
                    VisualBrush brushVSSeq = new VisualBrush(imgSequences);
                    break;
                // Reached from GrdServiceManager_GotFocus.
                case 10:
                    stringMessage = "Service manager is used to synchronize the server datas with the client application database. ";
                    VisualBrush brushVSService = new VisualBrush(imgServiceManager);
                    break;

                // Reached from GrdSessions_GotFocus, although the Sessions tile's click handler
                // opens nothing.
                case 11:
                    stringMessage = "Session is used to maintain the current users loged on in the client application and the logon history are maintained ";
                    stringMessage += "in the sessions window and provide the information about the last logon time and the logoff time.we can connect and ";
                    stringMessage += "disconect the connected user from this window.we can also see the logon history and session details by daywise using the previous sessions and history buttons respectively.";
                    VisualBrush brushVSSessions = new VisualBrush(imgSessions);
                    break;
                // Reached from GrdSystem_GotFocus, the home tile that opens the System panel.
                case 12:
                    stringMessage = "System is used to configure the application variables and the services,components,component dictionary used by the client application. ";
                    stringMessage += "In application variables we can configure the default time zone , currency and language, date time format and the decimal format mask used by the client application and by the ";
                    stringMessage += " document report and BI reports used by the client application.You can add the services and the components used by the client application and their corresponding language label's  content are configured ";
                    stringMessage += "under this system window based on the language. ";
                    VisualBrush brushVSSystems = new VisualBrush(imgSystem);
                    break;
                // Reached from GrdThemes_GotFocus, although the Themes tile's click handler opens
                // nothing.
                case 13:
                    stringMessage = "Themes is used to customize the look and feel of the client appliaction for each user. ";
                    stringMessage += "We have some pre-defined themes and also you can choose a theme from this for every individual user.";
                    VisualBrush brushVSThemes = new VisualBrush(imgThemes);
                    break;
                // Indices 14 to 17 have no description text, only the brush.
                case 14:
                    // Reached from GrdLiencseManager_GotFocus.
                    stringMessage = "";
                    VisualBrush brushVSLic = new VisualBrush(imgLicenses);
                    break;
                case 15:
                    // Reached from GrdUserSettings_GotFocus.
                    stringMessage = "";
                    VisualBrush brushVSUser = new VisualBrush(imgUserSettings);
                    break;
                case 16:
                    // Reached from GrdSynchronization_GotFocus.
                    stringMessage = "";
                    VisualBrush brushVSync = new VisualBrush(imgSync);
                    break;
                case 17:
                    // Reached from GrdApplications_GotFocus, the highest index that any handler in
                    // this window passes.
                    stringMessage = "";
                    VisualBrush brushVSLApp = new VisualBrush(imgApplication);

                    break;
            }
        }

        #endregion

    }
}
