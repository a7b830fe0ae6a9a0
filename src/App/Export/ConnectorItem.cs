using System;

namespace App.Export
{
    /// <summary>
    /// Free connector point on the canvas; moved with the selection like blocks and
    /// markers.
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
