/*
 * Declares an empty class whose only member is a constructor that does nothing.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Markup;

namespace BrabeRix.Class
{
    class DataGridDataTemplate
    {
        public  DataGridDataTemplate()
        {
           
        }

    }
}
