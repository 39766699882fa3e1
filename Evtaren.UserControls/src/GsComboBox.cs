using System.Windows.Controls;

namespace Evtaren.UserControls
{
    /// <summary>
    /// A combo box with the field name the validator puts in its "should not be empty" message.
    /// </summary>
    public class GsComboBox : ComboBox
    {
        #region Properties
        public string GsFieldName { get; set; }
        #endregion Properties
    }
}
