/*
 * A window that lists keyboard shortcuts taken from a command binding collection the caller
 * supplies. The caller assigns the collection through the write-only _objCommandBindingCol
 * property before the window loads. On Loaded, each bound command that has a key gesture becomes
 * one row of a two-column DataTable: a display name and the key text of its first gesture. The
 * table is bound to the list view through its default collection view. Closing the window drops
 * the reference to the collection, and every error is passed to CommonFunctions.ShowException.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Data;
using System.Windows.Data;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for ShortCutKeys.xaml
    /// </summary>
    public partial class ShortCutKeys : Window
    {
        #region Variables
        /// <summary>
        /// Shared helper that each handler in this window uses to show exceptions.
        /// </summary>
        CommonFunctions objCommonFunctions;
        /// <summary>
        /// Bindings whose commands become the rows of the list. It is set by the caller through
        /// _objCommandBindingCol and cleared when the window closes.
        /// </summary>
        CommandBindingCollection objCommandBindingCol;
        #endregion
        #region constructor
        public ShortCutKeys()
        {
            try
            {
                InitializeComponent();
                objCommonFunctions = new CommonFunctions();
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }
        #endregion
        #region PublicMethods
        /// <summary>
        /// Write-only, and it must be assigned before the Loaded handler runs, because that handler
        /// iterates the collection. If it is left null, the foreach throws, the general catch shows
        /// the error, and the list stays empty.
        /// </summary>
        public CommandBindingCollection _objCommandBindingCol
        {
            set
            {
                objCommandBindingCol = value;
            }
        }
        #endregion
        #region ControlEvents
        /// <summary>
        /// Handles the Loaded event of the WndKeys control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void WndKeys_Loaded(object sender, RoutedEventArgs e)
        {
            DataTable objDataTable = null;
            RoutedCommand objRoutedCommand = null;
            DataRow objDataRow = null;
            Binding objBinding = null;
            string strKeys = "";
            try
            {
                // Both columns hold strings. The grid columns bind to these exact names further
                // down, so renaming a column here means changing those bindings too.
                objDataTable = new DataTable();
                objDataTable.Columns.Add("Function");
                objDataTable.Columns.Add("Keys");
                foreach (CommandBinding objCommandBinding in objCommandBindingCol)
                {
                    // The cast assumes every bound command is a RoutedCommand. Any other ICommand
                    // throws InvalidCastException, which the general catch shows, and the handler
                    // then ends before any rows are displayed.
                    objRoutedCommand = (RoutedCommand)objCommandBinding.Command;
                    // A command with no key gesture, such as Close or the page commands that the
                    // screens bind, has no shortcut to list.
                    if (objRoutedCommand.InputGestures.Count == 0)
                    {
                        continue;
                    }
                    // NewRow gives a row with the table's schema, but the row is not part of the
                    // table until Rows.Add below.
                    objDataRow = objDataTable.NewRow();                    
                    // Four command names are given spaced display text. Every other command shows
                    // its Name unchanged.
                    if (objRoutedCommand.Name == "PrintPreview")
                    {
                        objDataRow[0] = "Print Preview";
                    }
                    else if (objRoutedCommand.Name == "ListValue")
                    {
                        objDataRow[0] = "List Value";
                    }
                    else if (objRoutedCommand.Name == "NextBlock")
                    {
                        objDataRow[0] = "Next Block";
                    }
                    else if (objRoutedCommand.Name == "AuditTrial")
                    {
                        objDataRow[0] = "Audit Trial";
                    }
                    else
                    {
                        objDataRow[0] = objRoutedCommand.Name;
                    }
                    // Only the first gesture is listed. Control shows as "Ctrl", no modifier shows
                    // the key alone (F5), and other sets use the enum text, e.g. "Control,
                    // Shift+S".
                    if (((KeyGesture)(objRoutedCommand.InputGestures[0])).Modifiers == ModifierKeys.Control)
                    {
                        strKeys = "Ctrl";
                    }
                    else if (((KeyGesture)(objRoutedCommand.InputGestures[0])).Modifiers == ModifierKeys.None)
                    {
                        strKeys = "";
                    }
                    else
                    {
                        strKeys = ((KeyGesture)(objRoutedCommand.InputGestures[0])).Modifiers.ToString();
                    }
                    // The casts assume the first gesture is a KeyGesture. For example, Ctrl with
                    // key P gives "Ctrl+P", while Alt with F4 takes the enum text and gives
                    // "Alt+F4".
                    if (strKeys != "")
                    {
                        objDataRow[1] = strKeys + "+" + (((KeyGesture)(objRoutedCommand.InputGestures[0])).Key).ToString();
                    }
                    else
                    {
                        objDataRow[1] = ((KeyGesture)(objRoutedCommand.InputGestures[0])).Key.ToString();
                    }
                    // The row is added only after both columns are filled, so a failure above
                    // leaves no half-filled row.
                    objDataTable.Rows.Add(objDataRow);
                }
                // Each list item is a DataRowView, which exposes the table's columns by name, so
                // these path bindings read the "Function" and "Keys" cells.
                objBinding = new Binding("Function");
                gridViewColumnFuction.DisplayMemberBinding = objBinding;
                objBinding = new Binding("Keys");
                gridViewColumnKey.DisplayMemberBinding = objBinding;
                // This is set only after the table is complete. Rows keep the order of the binding
                // collection because nothing sorts the view.
                listviewHelp.ItemsSource = CollectionViewSource.GetDefaultView(objDataTable);
            }
            catch (DuplicateNameException objException)
            {
                // Each specific catch does the same as the general one: it shows the exception.
                // Because ItemsSource is assigned last, any failure leaves the list without items.
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            catch (ArgumentNullException objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            catch (ArgumentException objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            catch (ConstraintException objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            catch (NoNullAllowedException objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
            finally
            {
                // Clearing these locals does not free the table, which stays reachable through the
                // list view's ItemsSource.
                objDataTable = null;
                objRoutedCommand = null;
                objDataRow = null;
                objBinding = null;
            }
        }
        /// <summary>
        /// Handles the Closed event of the WndKeys control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void WndKeys_Closed(object sender, EventArgs e)
        {
            try
            {
                // Releases the caller's binding collection once the window is closed.
                objCommandBindingCol = null;
            }
            catch (Exception objException)
            {
                objCommonFunctions.ShowException(objException);
                objException = null;
            }
        }
        #endregion
   }
}
