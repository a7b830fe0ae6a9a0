namespace App.Export
{
    /// <summary>
    /// Anschluss eines Verbindungspunkts, an dem farbige Linien (ColoredLine) enden.
    /// </summary>
    public sealed class ConnectionPoint : PortBase<ColoredLine>
    {
        /// <summary>
        /// Der Verbindungspunkt, in dessen Vorlage der Anschluss liegt.
        /// </summary>
        public ColoredElement ParentDesignerItem
        {
            get { return FindAncestor<ColoredElement>(); }
        }
    }
}
