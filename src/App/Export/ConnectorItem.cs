using System;

namespace App.Export
{
    /// <summary>
    /// Freier Anschlusspunkt auf der Zeichenfläche; wird mit der Auswahl verschoben wie Blöcke und
    /// Markierungen.
    /// </summary>
    public sealed class ConnectorItem : DiagramElement
    {
        public ConnectorItem(Guid id)
            : base(id)
        {
        }

        public ConnectorItem()
        {
        }
    }
}
