using System.Windows.Controls;

namespace Evtaren.UserControls
{
    /// <summary>
    /// The forms' label. It adds nothing to Label and keeps the Label look.
    /// </summary>
    public class GsLabel : Label
    {
    }
}
