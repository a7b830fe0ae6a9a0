using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace App.Export
{
    /// <summary>
    /// Calls from the main window (shortcuts, print, template library).
    /// </summary>
    public sealed partial class DiagramCanvas : Canvas
    {
        /// <summary>
        /// Show markers and function groups according to the current switches and finish the layout
        /// before the page is printed.
        /// </summary>
        public void RefreshLayout()
        {
            UpdateMarkerVisibility();
            UpdateCommandVisibility();
            UpdateLayout();
        }

        /// <summary>
        /// Contract pages are refreshed just like Anlage pages.
        /// </summary>
        public void RefreshContractLayout()
        {
            RefreshLayout();
        }

        /// <summary>
        /// Key E: copy the properties of the templates in the selection to the other blocks.
        /// </summary>
        public void EditSelection()
        {
            GroupCommand.Execute(null, this);
        }

        /// <summary>
        /// Ctrl+B: show or hide the ports of the selected blocks.
        /// </summary>
        public void ToggleSelectionStyle()
        {
            foreach (BlockElement block in GetModelManager().GetSelection().OfType<BlockElement>())
            {
                block.ConnectorVisibility = block.ConnectorVisibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
            }
        }

        /// <summary>
        /// Saves the selection as a template (XML and image) in the library; the main window
        /// then reloads its preview images.
        /// </summary>
        public void ClearThumbnails()
        {
            ExportDiagram();
        }
    }
}
