/*
 * An empty internal class; its constructor only calls the base constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace BrabeRix.Class
{
    class DataGridColumnHeaderTemplate
    {
        public DataGridColumnHeaderTemplate()
            : base()
        {

        }
    }
}
