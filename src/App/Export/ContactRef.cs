namespace App.Export
{
    /// <summary>
    /// Anschluss eines Blocks oder Gehäuses (Klemme), an dem Leitungen (ConnectionElement) enden.
    /// </summary>
    public sealed class ContactRef : PortBase<ConnectionElement>
    {
        /// <summary>
        /// Der Block, in dessen Vorlage der Anschluss liegt.
        /// </summary>
        public BlockElement ParentDesignerItem
        {
            get { return FindAncestor<BlockElement>(); }
        }

        /// <summary>
        /// Das Gehäuse (Klemmleiste), in dessen Vorlage der Anschluss liegt.
        /// </summary>
        public GraphicItem ParentDataPointItem
        {
            get { return FindAncestor<GraphicItem>(); }
        }
    }
}
