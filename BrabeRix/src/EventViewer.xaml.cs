/*
 * Shows the error-log entries recorded for a chosen date in a WPF window. On load, the date picker
 * is set to today, and the date, formatted as ddMMyyyy, goes to EventViewers.Search. A successful
 * search fills the rich text box, and a failed one shows the returned messages. Selecting a grid
 * row copies its columns into the detail labels and a tab-aligned text block, and the export menu
 * writes the same fields to a text file the user picks. Most handlers set the wait cursor and pass
 * exceptions to CommonFunctions.ShowException. FontFamilyItem wraps a font family so that it
 * displays as its Source name.
 */
using System;
using System.Windows;
using System.Data;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.IO;
using Evtaren.G8Proxy.Server;
using Microsoft.Win32;

namespace BrabeRix
{
    /// <summary>
    /// Interaction logic for EventViewer.xaml
    /// </summary>
    public partial class EventViewer : Window
    {
        /// <summary>
        /// Created before InitializeComponent so the constructor's catch block can already use it
        /// to report a failure.
        /// </summary>
        CommonFunctions objCommonFunctions;
        DataSet objDataSetEventViewer;
        DataTable objDatatableEventviewer;
        EventViewers objEventViewers;
        AppPath objPath;
        FileStream objFileStream;
        System.Windows.Forms.OpenFileDialog objDialog;
        /// <summary>
        /// Rebuilt on each row selection, with the same field order and labels as the exported
        /// file.
        /// </summary>
        string stringContent;
        public EventViewer()
        {

            objCommonFunctions = new CommonFunctions();
            try
            {
                // Must run before the next two calls, which read the window's Tag and the
                // datagridEventViewer control that the XAML creates.
                InitializeComponent();
                objCommonFunctions.WindowHeight(this);
                // The Tag is converted with ToString, so a window without a Tag throws
                // NullReferenceException here, and the catch below reports it.
                objCommonFunctions.AddDataGridColumn(this.Tag.ToString(), new DataGrid[] { datagridEventViewer }, "DateTime", this);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }

        #region Events


        private void WindowEventViewer_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Topmost = false;
                this.Cursor = Cursors.Wait;
                dtpEvent.Value = DateTime.Now; //To set current date to the date picker
                // Value was assigned on the previous line, so the nullable date has a value here;
                // ddMMyyyy gives a two-digit day, a two-digit month and a four-digit year with no
                // separators.
                LoadEventViewerList(dtpEvent.Value.Value.ToString("ddMMyyyy"));
                objCommonFunctions.ShowTaskbar(this);
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            
            // Reset after the try/catch, so the arrow cursor returns even when loading fails.
            this.Cursor = Cursors.Arrow;
            
        }
        private void WindowEventViewer_Closed(object sender, EventArgs e)
        {
            try
            {
                // Drops the references held by the window so the data set, table and stream can be
                // collected once it closes.
                objDataSetEventViewer = null;
                objDatatableEventviewer = null;
                objFileStream = null;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }
        private void WindowEventViewer_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The cancel arguments are passed on, so the helper can see and act on the close
            // request.
            objCommonFunctions.ParentShowInTaskbar(this, e);
        }
        private void BtnBrowse_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                // An empty date picker makes the button do nothing rather than searching with no
                // date.
                if (dtpEvent.Value.HasValue) //Search with selected date
                {
                    LoadEventViewerList(dtpEvent.Value.Value.ToString("ddMMyyyy"));
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            this.Cursor = Cursors.Arrow;
        }
        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                DataRowView dr1;
                // Only a DataRowView is read; any other first item leaves the previously shown
                // details unchanged.
                if (datagridEventViewer.SelectedItems.Count > 0 && datagridEventViewer.SelectedItems[0] is DataRowView)
                {
                    dr1 = (DataRowView)datagridEventViewer.SelectedItems[0];
                    // Each column name must exist in the row's table, or the indexer throws
                    // ArgumentException, which the catch below reports.
                    txtDescription.Text = dr1.Row["ErrorDescription"].ToString();
                    lblUser.Content = dr1.Row["User"].ToString();
                    lblDomain.Content = dr1.Row["Domain"].ToString();
                    lblSource.Content = dr1.Row["Source"].ToString();
                    lblCategory.Content = dr1.Row["Category"].ToString();
                    lblDatetime.Content = dr1.Row["DateTime"].ToString();
                    lblClassName.Content = dr1.Row["ClassName"].ToString();
                    lblMethodName.Content = dr1.Row["MethodName"].ToString();
                    lblNamespace.Content = dr1.Row["NamespaceName"].ToString();
                    lblError.Content = dr1.Row["Error"].ToString();
                    stringContent = string.Concat("Error:\t\t", dr1.Row["Error"].ToString(), "\nUser:\t\t", dr1.Row["User"].ToString(),
                                    "\nDatetime:\t", dr1.Row["DateTime"].ToString(), "\nDomain:\t\t", dr1.Row["Domain"].ToString(),
                                    "\nSource:\t\t", dr1.Row["Source"].ToString(), "\nCategory:\t", dr1.Row["Category"].ToString(),
                                    "\nNameSpace:\t", dr1.Row["NamespaceName"].ToString(), "\nClassName:\t", dr1.Row["ClassName"].ToString(),
                                    "\nMethodName:\t", dr1.Row["MethodName"].ToString(), "\nErrorDescription:\t", dr1.Row["ErrorDescription"].ToString());

                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            this.Cursor = Cursors.Arrow;
        }
        private void MnuitemExport_Click(object sender, RoutedEventArgs e)
        {

            this.Cursor = Cursors.Wait;
            try
            {
                // Both checks are needed; only the first selected row is exported, even when
                // several are selected.
                if (datagridEventViewer.Items.Count > 0 && datagridEventViewer.SelectedItems.Count > 0)
                {
                    // Unlike the selection handler, this cast is not type-checked, so a non-row
                    // item throws InvalidCastException, which is then reported.
                    DataRowView dr1 = (DataRowView)datagridEventViewer.SelectedItems[0];
                    System.Windows.Forms.SaveFileDialog saveDialog = new System.Windows.Forms.SaveFileDialog();
                    // The Error text becomes the suggested file name.
                    saveDialog.FileName = dr1.Row["Error"].ToString();
                    saveDialog.Filter = "Text Files|*.txt";
                    // The empty-name check guards against writing a file with no name.
                    if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && (saveDialog.FileName != ""))
                    {
                        // SaveFileDialog returns the full chosen name, with the filter's .txt
                        // extension added when needed; File.CreateText overwrites an existing
                        // file of that name.
                        using (StreamWriter output = File.CreateText(saveDialog.FileName))
                        {

                            // The lines follow the same order as stringContent, with one field per
                            // line.
                            output.WriteLine("Error:\t\t{0}", dr1.Row["Error"].ToString());
                            output.WriteLine("User:\t\t{0}", dr1.Row["User"].ToString());
                            output.WriteLine("Datetime:\t{0}", dr1.Row["DateTime"].ToString());
                            output.WriteLine("Domain:\t\t{0}", dr1.Row["Domain"].ToString());
                            output.WriteLine("Source:\t\t{0}", dr1.Row["Source"].ToString());
                            output.WriteLine("Category:\t{0}", dr1.Row["Category"].ToString());
                            output.WriteLine("NameSpace:\t{0}", dr1.Row["NamespaceName"].ToString());
                            output.WriteLine("ClassName:\t{0}", dr1.Row["ClassName"].ToString());
                            output.WriteLine("MethodName:\t{0}", dr1.Row["MethodName"].ToString());
                            output.WriteLine("ErrorDescription:{0}", dr1.Row["ErrorDescription"].ToString());

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
            this.Cursor = Cursors.Arrow;
        }
        private void GridViewColumnHeaderClickedHandler(object sender, RoutedEventArgs e)
        {
            // The sender is cast to ListView, so this handler works only when attached to a
            // ListView; no try/catch surrounds the call.
            objCommonFunctions.SortByHeader((System.Windows.Controls.ListView)sender, sender, e);
        }


        #endregion Events

        #region PrivateMethod

        /// <summary>
        /// Method to load the Errrorlogs in the Errror Log Page 
        /// </summary>
        /// <param name="stringPath">Date for which event viewer is required.</param>
        private void LoadEventViewerList(string stringPath)
        {
            
            string stringConvertedData;
            string strStatus = "";
            
            try
            {
                string[] strLogs;
                this.Cursor = Cursors.Wait;
                // A new EventViewers is built on every load from the StringInfo result for the
                // window's Tag, so no search state carries over between dates.
                objEventViewers = new EventViewers(objCommonFunctions.StringInfo(this.Tag.ToString()));
                // Search returns the log text and reports its outcome through strStatus and
                // strLogs.
                stringConvertedData= objEventViewers.Search(stringPath, out strStatus, out strLogs);

                // The comparison is exact and case-sensitive; any other status, including an empty
                // one, shows strLogs instead of the log.
                if (strStatus == "SUCCESS")
                {
                    // The whole log goes into one Run inside one Paragraph, and the new document
                    // replaces whatever the box showed before.
                    System.Windows.Documents.FlowDocument flowDoc = new System.Windows.Documents.FlowDocument(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(stringConvertedData)));
                    richtxtErrorLog.Document = flowDoc;
                }
                else
                {
                    objCommonFunctions.ShowErrorMessage(strLogs);
                }

                // Reached only on success; if an exception is thrown, the calling handler restores
                // the cursor.
                this.Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                objCommonFunctions.ShowException(ex);
                ex = null;
            }
        }
        #endregion PrivateMethod
    }

    #region FontFamily

    /// <summary>
    /// ToString returns the font's Source name, so a list that shows this item displays the font
    /// name rather than the type name.
    /// </summary>
    class FontFamilyItem
    {

        System.Windows.Media.FontFamily objFontFamily;
        public FontFamilyItem(System.Windows.Media.FontFamily objFontFamilyParam)
        {
            objFontFamily = objFontFamilyParam;
        }
        public System.Windows.Media.FontFamily _FontFamily
        {
            get
            {
                return objFontFamily;
            }
        }

        public override string ToString()
        {
            // A null font passed to the constructor throws here, not when the item is created.
            return objFontFamily.Source;
        }
    }

    #endregion FontFamily
}
