/*
 * Defines ten named message kinds with fixed integer values 0 through 9, so each kind maps to a
 * stable number.
 */
namespace BrabeRix
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    public enum MessageWindowTypes
    {
        SaveTransaction=0,
        save = 1,
        update= 2,
        activate=3,
        delete=4,
        exists=5,
        child =6,
        noRecordsFound=7,
        communication=8,
        gatwayStatus=9
    }
}
