using System.Windows.Controls;
using System.Windows.Media;

namespace App.Export
{
    /// <summary>
    /// Symbolverbindung von einer Funktionsgruppe (LabelElement) zu einem Block: zeigt, welche Betriebsmittel zur Gruppe gehören.
    /// </summary>
    public sealed class ApparatusSymbol : LineElement<ConnectorPort, ApparatusSymbol>
    {
        /// <summary>
        /// Die Funktionsgruppe, zu der die Verbindung gehört; ihre Ebene bestimmt die der
        /// Verbindung.
        /// </summary>
        private readonly LabelElement group;

        public ApparatusSymbol(ConnectorPort source, ConnectorPort sink, LabelElement group)
        {
            this.group = group;
            Source = source;
            Sink = sink;
        }

        /// <summary>
        /// Berechnet die Linie neu, etwa nach dem Laden, wenn die Anschlüsse ihre Lage kennen.
        /// </summary>
        public void eqz()
        {
            UpdatePathGeometry();
        }

        /// <summary>
        /// Übernimmt die Ebene der Funktionsgruppe, damit die Verbindung mit ihr nach vorn oder
        /// hinten wandert.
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
