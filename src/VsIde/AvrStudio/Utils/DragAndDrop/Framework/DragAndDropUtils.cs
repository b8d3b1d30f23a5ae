/*
 * Helpers for finding the mouse and walking WPF element trees during drag and drop. The cursor
 * position comes either from the Win32 GetCursorPos call in screen coordinates or from WPF's Mouse
 * class relative to an element. Other helpers convert between screen and element coordinates. Two
 * generic searches climb to the nearest ancestor of a given type, using the visual tree for Visual
 * objects and the logical Parent for content elements.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace Teltarex.VsIde.AvrStudio.Utils.DragAndDrop.Framework
{
    public class DragAndDropUtils
    {
        /// <summary>
        /// The layout matches the Win32 POINT structure of two 32-bit integers, which GetCursorPos
        /// fills in through the ref parameter.
        /// </summary>
        struct Win32Point
        {
            public Int32 X;
            public Int32 Y;
        };
        [DllImport("user32.dll")]
        static extern bool GetCursorPos(ref Win32Point pos);


        public static Point Win32GetCurrentCursorPosition()
        {
            Win32Point win32Point = new Win32Point();
            GetCursorPos(ref win32Point);
            return new Point(win32Point.X, win32Point.Y);
        }

        /// <summary>
        /// Converts the Win32 screen position into coordinates of relativeTo; PointFromScreen
        /// requires relativeTo to be connected to a presentation source.
        /// </summary>
        public static Point CorrectGetPosition(Visual relativeTo)
        {
            Win32Point w32Mouse = new Win32Point();
            GetCursorPos(ref w32Mouse);
            return relativeTo.PointFromScreen(new Point(w32Mouse.X, w32Mouse.Y));
        }

        public static Point GetPointRelativeToElement(UIElement element, Point point)
        {
            return element.PointFromScreen(point);
        }

        public static Point GetMousePositionRelativeToElement(UIElement element)
        {
            return Mouse.GetPosition(element);
        }

        public static Point GetAbsolutePositionOfElement(UIElement element, Point point)
        {
            return element.PointToScreen(point);
        }

        /// <summary>
        /// Tests depObject itself first, so a T passed in is returned as is. It returns null when
        /// the walk passes the root or reaches an object that is neither a Visual nor a
        /// FrameworkContentElement.
        /// </summary>
        public static T FindParentControlIncludingMe<T>(DependencyObject depObject) where T : DependencyObject
        {
            while (depObject != null)
            {
                if (depObject is T)
                    return depObject as T;

                if (depObject is Visual)
                    depObject = VisualTreeHelper.GetParent(depObject);
                else if (depObject is FrameworkContentElement)
                    depObject = ((FrameworkContentElement)depObject).Parent;
                else
                    depObject = null;
            }

            return default(T);
        }

        /// <summary>
        /// Same walk as FindParentControlIncludingMe, but it steps to the parent before testing, so
        /// depObject itself is never returned even when it is a T.
        /// </summary>
        public static T FindParentControlExcludingMe<T>(DependencyObject depObject) where T : DependencyObject
        {
            while (depObject != null)
            {
                if (depObject is Visual)
                    depObject = VisualTreeHelper.GetParent(depObject);
                else if (depObject is FrameworkContentElement)
                    depObject = ((FrameworkContentElement)depObject).Parent;
                else
                    depObject = null;

                if (depObject is T)
                    return depObject as T;
            }

            return default(T);
        }
    }
}
