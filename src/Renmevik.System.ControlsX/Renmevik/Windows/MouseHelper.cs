using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Renmevik.Windows
{
    /// <summary>
    /// Positions of elements and of the mouse. Absolute positions are in the coordinates of the
    /// application's root visual, the page given to SetRootVisual (the main window until then).
    /// </summary>
    public static class MouseHelper
    {
        private static UIElement s_rootVisual;

        public static void SetRootVisual(UIElement rootVisual)
        {
            s_rootVisual = rootVisual;
        }

        private static Visual RootVisual
        {
            get { return (s_rootVisual != null ? (Visual)s_rootVisual : System.Windows.Application.Current.MainWindow); }
        }

        public static Point GetAbsolutePosition(UIElement element)
        {
            return GetAbsolutePosition(element, new Point(0, 0));
        }

        /// <summary>
        /// A point given relative to the element, in root visual coordinates.
        /// </summary>
        public static Point GetAbsolutePosition(UIElement element, Point pointRelativeToElement)
        {
            return element.TransformToVisual(RootVisual).Transform(pointRelativeToElement);
        }

        /// <summary>
        /// The element's top-left corner relative to the reference element; both coordinates are
        /// negative infinity when the two are not in one visual tree (not loaded yet).
        /// </summary>
        public static Point GetRelativePosition(UIElement reference, UIElement element)
        {
            if (reference != null && element != null && element.IsDescendantOf(reference))
            {
                return element.TransformToAncestor(reference).Transform(new Point(0, 0));
            }
            return new Point(double.NegativeInfinity, double.NegativeInfinity);
        }

        public static Point GetMousePositionRelativeTo(IInputElement element)
        {
            return Mouse.GetPosition(element);
        }

        public static bool IsMouseOver(UIElement element)
        {
            return IsMouseOver(element, 0, 0, 0, 0);
        }

        /// <summary>
        /// Whether the mouse is within the element's bounds widened by the margins (a negative
        /// margin narrows them: 0, 0, -1, -1 leaves out the right and bottom edge lines).
        /// </summary>
        public static bool IsMouseOver(UIElement element, double leftMargin, double topMargin, double rightMargin, double bottomMargin)
        {
            Point position = Mouse.GetPosition(element);
            return (position.X >= -leftMargin && position.Y >= -topMargin
                && position.X <= element.RenderSize.Width + rightMargin
                && position.Y <= element.RenderSize.Height + bottomMargin);
        }
    }
}
