namespace App.Export
{
    /// <summary>
    /// Connection point of a block or housing (Klemme) where lines (ConnectionElement) end.
    /// </summary>
    public sealed class ContactRef : PortBase<ConnectionElement>
    {
        /// <summary>
        /// The block whose template holds the connection point.
        /// </summary>
        public BlockElement ParentDesignerItem
        {
            get { return FindAncestor<BlockElement>(); }
        }

        /// <summary>
        /// The housing (Klemmleiste) whose template holds the connection point.
        /// </summary>
        public GraphicItem ParentDataPointItem
        {
            get { return FindAncestor<GraphicItem>(); }
        }
    }
}
