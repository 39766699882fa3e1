using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

namespace Evtaren.UserControls
{
    /// <summary>
    /// Builds the header and cell templates of list-view (GridView) columns. boolType is true for
    /// text columns, which are left-aligned, and false for numeric columns, which are
    /// right-aligned. A null font family keeps the inherited font.
    /// </summary>
    public class CreateDataTemplate
    {
        #region Header Templates
        /// <summary>
        /// A text block showing the column header. It is bound to the header content, so a header
        /// changed later (GsGridViewColumn.GsLocalization) shows too.
        /// </summary>
        public DataTemplate CreateHeadertemplate(string header, bool boolType, string fontFamily)
        {
            DataTemplate dataTemplate = new DataTemplate();
            FrameworkElementFactory objFrameworkElementFactory = new FrameworkElementFactory(typeof(TextBlock));
            Binding headerBinding = new Binding();
            headerBinding.FallbackValue = header;
            objFrameworkElementFactory.SetValue(TextBlock.TextProperty, headerBinding);
            objFrameworkElementFactory.SetValue(TextBlock.TextAlignmentProperty, boolType ? TextAlignment.Left : TextAlignment.Right);
            SetLayout(objFrameworkElementFactory, boolType, fontFamily);
            dataTemplate.VisualTree = objFrameworkElementFactory;
            return dataTemplate;
        }

        /// <summary>
        /// A check box whose content is the column header, for check-box columns.
        /// </summary>
        public DataTemplate CreateCheckBoxHeadertemplate(string header, bool boolType, string fontFamily)
        {
            DataTemplate dataTemplate = new DataTemplate();
            FrameworkElementFactory objFrameworkElementFactory = new FrameworkElementFactory(typeof(CheckBox));
            Binding headerBinding = new Binding();
            headerBinding.FallbackValue = header;
            objFrameworkElementFactory.SetValue(ContentControl.ContentProperty, headerBinding);
            SetLayout(objFrameworkElementFactory, boolType, fontFamily);
            dataTemplate.VisualTree = objFrameworkElementFactory;
            return dataTemplate;
        }
        #endregion Header Templates

        #region Cell Templates
        /// <summary>
        /// A GsCheckBox bound two-way to the column: checkValue means checked, uncheckValue
        /// unchecked.
        /// </summary>
        public DataTemplate CreateCheckboxCelltemplate(string columnName, bool boolType, string checkValue, string uncheckValue)
        {
            DataTemplate dataTemplate = new DataTemplate();
            FrameworkElementFactory objFrameworkElementFactory = new FrameworkElementFactory(typeof(GsCheckBox));
            // GsCheck and GsUnCheck come first, so the bound value is compared with them.
            objFrameworkElementFactory.SetValue(GsCheckBox.ValueToCheck, checkValue);
            objFrameworkElementFactory.SetValue(GsCheckBox.ValueToUnCheck, uncheckValue);
            objFrameworkElementFactory.SetValue(GsCheckBox.Input_Value, new Binding(columnName));
            objFrameworkElementFactory.SetValue(FrameworkElement.TagProperty, columnName);
            SetLayout(objFrameworkElementFactory, boolType, null);
            dataTemplate.VisualTree = objFrameworkElementFactory;
            return dataTemplate;
        }

        /// <summary>
        /// A text block showing the column's value.
        /// </summary>
        public DataTemplate CreateSearchCelltemplate(string columnName, bool boolType, string fontFamily)
        {
            DataTemplate dataTemplate = new DataTemplate();
            FrameworkElementFactory objFrameworkElementFactory = new FrameworkElementFactory(typeof(TextBlock));
            objFrameworkElementFactory.SetValue(TextBlock.TextProperty, new Binding(columnName));
            objFrameworkElementFactory.SetValue(TextBlock.TextAlignmentProperty, boolType ? TextAlignment.Left : TextAlignment.Right);
            objFrameworkElementFactory.SetValue(FrameworkElement.TagProperty, columnName);
            SetLayout(objFrameworkElementFactory, boolType, fontFamily);
            dataTemplate.VisualTree = objFrameworkElementFactory;
            return dataTemplate;
        }
        #endregion Cell Templates

        #region SetLayout
        private void SetLayout(FrameworkElementFactory objFrameworkElementFactory, bool boolType, string fontFamily)
        {
            objFrameworkElementFactory.SetValue(FrameworkElement.HorizontalAlignmentProperty, boolType ? HorizontalAlignment.Left : HorizontalAlignment.Right);
            if (!string.IsNullOrEmpty(fontFamily))
            {
                objFrameworkElementFactory.SetValue(TextElement.FontFamilyProperty, new FontFamily(fontFamily));
            }
        }
        #endregion SetLayout
    }
}
