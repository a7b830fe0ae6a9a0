using System.Windows.Controls;
using System.Windows.Media;

namespace App.Export
{
    /// <summary>
    /// Symbol connection from a function group (LabelElement) to a block: shows which Betriebsmittel belong to the group.
    /// </summary>
    public sealed class ApparatusSymbol : LineElement<ConnectorPort, ApparatusSymbol>
    {
        /// <summary>
        /// The function group the connection belongs to; its layer decides that of the
        /// connection.
        /// </summary>
        private readonly LabelElement group;

        public ApparatusSymbol(ConnectorPort source, ConnectorPort sink, LabelElement group)
        {
            this.group = group;
            Source = source;
            Sink = sink;
        }

        /// <summary>
        /// Recomputes the line, e.g. after loading, once the ports know their position.
        /// </summary>
        public void RefreshPath()
        {
            UpdatePathGeometry();
        }

        /// <summary>
        /// Takes the layer of the function group, so the connection moves with it to the front or
        /// back.
        /// </summary>
        public void UpdateZIndex()
        {
            if (group != null)
            {
                Panel.SetZIndex(this, Panel.GetZIndex(group));
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (PathGeometry != null)
            {
                Brush brush = IsSelected ? Brushes.DodgerBlue : Brushes.Gray;
                Pen pen = new Pen(brush, 1.0);
                pen.DashStyle = DashStyles.Dash;
                drawingContext.DrawGeometry(null, pen, PathGeometry);
            }
        }
    }
}
