/*
 * Defines an attached string property, HelpString, that any WPF element can carry. The getter and
 * setter use the element's own dependency-property store, and an element that never set it returns
 * null.
 */
using System.Windows;

namespace Teltarex.VsIde.AvrStudio.Utils
{
    public static class HelpProvider
    {
        public static readonly DependencyProperty HelpStringProperty = DependencyProperty.RegisterAttached(
            "HelpString", 
            typeof (string),
            typeof (HelpProvider)
            );

        public static string GetHelpString(DependencyObject obj)
        {
            return (string) obj.GetValue(HelpStringProperty);
        }

        public static void SetHelpString(DependencyObject obj, string value)
        {
            obj.SetValue(HelpStringProperty, value);
        }
    }
}
