using System;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace App.Export
{
    /// <summary>
    /// Housing (terminal strip) from an ISP group. The outline is kept as a path and
    /// saved with the page.
    /// </summary>
    public sealed class GraphicItem : DiagramElement
    {
        private Path pathData;

        /// <summary>
        /// Template with the Klemme where ConfirmAndArrangeMarkers ends the wire from the block.
        /// </summary>
        private static readonly ControlTemplate ContactTemplate = WithContact(1641614943);

        public GraphicItem(Guid id)
            : base(id)
        {
            Template = ContactTemplate;
        }

        public GraphicItem()
        {
            Template = ContactTemplate;
        }

        public Path PathData
        {
            get { return pathData; }
            set { pathData = value; }
        }
    }
}
