using System;
using System.Windows;

namespace Evtaren.UserControls
{
    /// <summary>
    /// Attached Focus property: an element with Focus set to true takes keyboard focus as soon as
    /// it is loaded (used by the data-grid cell editors).
    /// </summary>
    public static class FocusAttacher
    {
        #region Variable Declaration
        public static readonly DependencyProperty FocusProperty = DependencyProperty.RegisterAttached("Focus",
                                                                                                      typeof(bool),
                                                                                                      typeof(FocusAttacher),
                                                                                                      new PropertyMetadata(false, new PropertyChangedCallback(Focus_Changed)));
        #endregion Variable Declaration

        #region Attached Property
        public static bool GetFocus(DependencyObject d)
        {
            return (bool)d.GetValue(FocusProperty);
        }
        #endregion Attached Property

        #region EventHandlers
        private static void Focus_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = d as FrameworkElement;
            if (element == null || !(bool)e.NewValue)
                return;
            // Values from a template are set before the element is loaded, when it cannot take
            // focus yet.
            if (element.IsLoaded)
                element.Focus();
            else
                element.Loaded += Element_Loaded;
        }

        private static void Element_Loaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = (FrameworkElement)sender;
            try
            {
                element.Loaded -= Element_Loaded;
                if (GetFocus(element))
                    element.Focus();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }
        #endregion EventHandlers
    }
}
