using System;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace App.Export
{
    /// <summary>
    /// Gehäuse (Klemmleiste) aus einer ISP-Gruppe. Die Umrisslinie wird als Pfad mitgeführt und
    /// mit der Seite gespeichert.
    /// </summary>
    public sealed class GraphicItem : DiagramElement
    {
        private Path pathData;

        /// <summary>
        /// Vorlage mit der Klemme, an der ConfirmAndArrangeMarkers die Leitung vom Block enden lässt.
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
