/*
 * Reports whether reference is node itself or one of its ancestors, climbing from node one parent
 * at a time and preferring the logical parent over the visual one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Evtaren.UserControls
{
    internal static class DatePickerHelper
    {
        #region IsDescendant
        internal static bool IsDescendant(Visual reference, Visual node)
        {
            bool isDescendant = false;

            Visual current = node;
            while (current != null)
            {
                if (current == reference)
                {
                    isDescendant = true;
                    break;
                }

                FrameworkElement element = current as FrameworkElement;
                Visual parent = null;

                if (element != null)
                {
                    parent = element.Parent as Visual;
                }

                // The visual parent is used only when the logical parent is missing or not a
                // Visual; the walk ends with false once a null parent is reached.
                if (parent != null)
                {
                    current = parent;
                }
                else
                {
                    current = VisualTreeHelper.GetParent(current) as Visual;
                }
            }

            return isDescendant;
        }
        #endregion
    }
}
