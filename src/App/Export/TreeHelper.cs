/*
 * Finds the parent of a WPF tree node, trying the logical tree first and falling back to the
 * visual tree, so a caller can walk upward from any element, including content elements inside
 * text. It gives null for null input and at the top of the tree.
 */
using System.Windows;
using System.Windows.Media;

namespace App.Export
{
    /// <summary>
    /// Walks up the element tree: the logical parent where there is one, else the visual one.
    /// </summary>
    public static class TreeHelper
    {
        public static DependencyObject GetParentObject(DependencyObject child)
        {
            if (child == null)
                return null;
            ContentElement contentElement = child as ContentElement;
            if (contentElement != null)
            {
                DependencyObject parent = ContentOperations.GetParent(contentElement);
                if (parent != null)
                    return parent;
                // A ContentElement is never a Visual, so VisualTreeHelper is never tried for it;
                // the logical Parent of a FrameworkContentElement is its last resort.
                FrameworkContentElement frameworkContentElement = contentElement as FrameworkContentElement;
                return frameworkContentElement != null ? frameworkContentElement.Parent : null;
            }
            FrameworkElement frameworkElement = child as FrameworkElement;
            if (frameworkElement != null && frameworkElement.Parent != null)
                return frameworkElement.Parent;
            if (child is Visual || child is System.Windows.Media.Media3D.Visual3D)
                return VisualTreeHelper.GetParent(child);
            return null;
        }
    }
}
