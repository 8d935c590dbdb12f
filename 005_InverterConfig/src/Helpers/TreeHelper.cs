using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace InverterConfig.Helpers
{
    /// <summary>
    /// Walks the WPF element trees.
    /// </summary>
    public static class TreeHelper
    {
        /// <summary>
        /// The window that hosts the element, or null.
        /// </summary>
        public static Window GetParentWindow(DependencyObject child)
        {
            return Window.GetWindow(child);
        }

        /// <summary>
        /// The logical children of the element, and its visual children where it has no logical ones.
        /// </summary>
        public static IEnumerable<DependencyObject> GetChildObjects(DependencyObject parent)
        {
            var logicalChildren = LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>().ToList();
            if (logicalChildren.Count > 0 || !(parent is Visual))
            {
                return logicalChildren;
            }

            return Enumerable.Range(0, VisualTreeHelper.GetChildrenCount(parent)).Select(i => VisualTreeHelper.GetChild(parent, i));
        }

        /// <summary>
        /// The nearest ancestor of type T in the visual tree (the logical tree above content
        /// elements), or null.
        /// </summary>
        public static T TryFindParent<T>(DependencyObject child) where T : DependencyObject
        {
            var parent = child is Visual ? VisualTreeHelper.GetParent(child) : LogicalTreeHelper.GetParent(child);
            while (parent != null && !(parent is T))
            {
                parent = parent is Visual ? VisualTreeHelper.GetParent(parent) : LogicalTreeHelper.GetParent(parent);
            }

            return parent as T;
        }
    }
}
