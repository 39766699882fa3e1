/*
 * Declares a control with no code of its own; its look comes from the theme style keyed to this
 * type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtaren.UserControls
{
    public class GsMonthCalendarTitle : Control
    {
        #region Constructor
        static GsMonthCalendarTitle()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GsMonthCalendarTitle), new FrameworkPropertyMetadata(typeof(GsMonthCalendarTitle)));
        }
        #endregion
    }
}
