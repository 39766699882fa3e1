using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Releasing this key in a window opens the list of its shortcut keys (ShortCutKeys). F1 to F4
        /// are taken already: Help (list of values), F2 in ReportingTools, F3 (text editor), Properties.
        /// </summary>
        public static Key objShortcutKey = Key.F12;

        /// <summary>
        /// Hands the header check box to the window's own handler for its grid: the n-th of
        /// HeaderCheckBox_Loaded, HeaderCheckBox1_Loaded, ... that the window declares, where n is the
        /// grid's place in its AddDataGridColumn call (kept in the grid's Tag).
        /// </summary>
        private void HeaderCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            Window objWindow = Window.GetWindow(sender as DependencyObject);
            DataGrid objDataGrid = new CommonFunctions().FindVisualParent<DataGrid>(sender as UIElement);
            if (objWindow != null && objDataGrid != null && objDataGrid.Tag is int)
            {
                MethodInfo objMethodInfo = Enumerable.Range(0, 10)
                    .Select(intIndex => objWindow.GetType().GetMethod("HeaderCheckBox" + (intIndex == 0 ? "" : intIndex.ToString()) + "_Loaded", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic))
                    .Where(objMethod => objMethod != null).ElementAtOrDefault((int)objDataGrid.Tag);
                if (objMethodInfo != null)
                {
                    objMethodInfo.Invoke(objWindow, new object[] { sender, e });
                }
            }
        }

        /// <summary>
        /// Hands a header check box click to the window's CheckBoxHeader_Click.
        /// </summary>
        private void CheckBoxHeader_Click(object sender, RoutedEventArgs e)
        {
            Window objWindow = Window.GetWindow(sender as DependencyObject);
            MethodInfo objMethodInfo = objWindow == null ? null : objWindow.GetType().GetMethod("CheckBoxHeader_Click", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic);
            if (objMethodInfo != null)
            {
                objMethodInfo.Invoke(objWindow, new object[] { sender, e });
            }
        }
    }
}
