using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Renmevik.Windows
{
    /// <summary>
    /// Places elements on their parent canvas (SetX also as element.SetX(x), as 010 calls it) and
    /// finds the focused element.
    /// </summary>
    public static class UIHelper
    {
        public static void SetX(this UIElement element, double x)
        {
            Canvas.SetLeft(element, x);
        }

        public static void SetY(UIElement element, double y)
        {
            Canvas.SetTop(element, y);
        }

        /// <summary>
        /// An element never placed stands at 0 (WPF reports NaN for an unset Canvas.Left).
        /// </summary>
        public static double GetX(UIElement element)
        {
            double x = Canvas.GetLeft(element);
            return (double.IsNaN(x) ? 0 : x);
        }

        public static double GetY(UIElement element)
        {
            double y = Canvas.GetTop(element);
            return (double.IsNaN(y) ? 0 : y);
        }

        public static void SetZIndex(UIElement element, int zIndex)
        {
            Panel.SetZIndex(element, zIndex);
        }

        public static object GetFocusedElement()
        {
            return Keyboard.FocusedElement;
        }
    }
}
