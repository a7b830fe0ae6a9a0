using System;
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

        public GraphicItem(Guid id)
            : base(id)
        {
        }

        public GraphicItem()
        {
        }

        public Path PathData
        {
            get { return pathData; }
            set { pathData = value; }
        }
    }
}
