using System.Windows.Controls;

namespace Evtaren.UserControls
{
    /// <summary>
    /// The forms' button. It adds nothing to Button and keeps the Button look.
    /// </summary>
    public class GsButton : Button
    {
    }
}
