using System.Windows.Controls;

namespace Evtaren.UserControls
{
    /// <summary>
    /// A data-grid template column with the field type of its layout row. A Readonly column
    /// cannot be edited.
    /// </summary>
    public class GsDataGridTemplateColumn : DataGridTemplateColumn
    {
        #region Enums
        public enum _FieldTypes
        {
            Optional,
            Mandatory,
            Readonly
        }
        #endregion Enums

        #region Variable Declaration
        private _FieldTypes objFieldTypes = _FieldTypes.Optional;
        #endregion Variable Declaration

        #region Properties
        public _FieldTypes GsFieldTypes
        {
            get { return objFieldTypes; }
            set
            {
                objFieldTypes = value;
                IsReadOnly = (value == _FieldTypes.Readonly);
            }
        }
        #endregion Properties
    }
}
