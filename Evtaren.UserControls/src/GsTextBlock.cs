using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Evtaren.UserControls
{
    /// <summary>
    /// The display cell of the data grids. GsFieldType tells the focus code which cells can be
    /// edited.
    /// </summary>
    public class GsTextBlock : TextBlock
    {
        #region Enums
        /// <summary>
        /// Optional comes first, so a cell without a field type is not mandatory.
        /// </summary>
        public enum _FieldType
        {
            Optional,
            Mandatory,
            Readonly,
            Description
        }
        #endregion Enums

        #region Variable Declaration
        public static readonly DependencyProperty Field_Type;
        #endregion Variable Declaration

        #region Depedency Properties
        public _FieldType GsFieldType
        {
            get { return (_FieldType)GetValue(Field_Type); }
            set { SetValue(Field_Type, value); }
        }
        #endregion Depedency Properties

        #region Properties
        /// <summary>
        /// True while Background comes from a binding (the row-state converter), so the row
        /// highlight does not overwrite it.
        /// </summary>
        public bool GsBackgroundConvertion
        {
            get { return BindingOperations.IsDataBound(this, BackgroundProperty); }
        }
        #endregion Properties

        #region Constructor
        static GsTextBlock()
        {
            try
            {
                Field_Type = DependencyProperty.Register("GsFieldType",
                                                         typeof(_FieldType),
                                                         typeof(GsTextBlock),
                                                         new FrameworkPropertyMetadata(_FieldType.Optional));
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }
        #endregion Constructor
    }
}
