namespace App.Export
{
    /// <summary>
    /// Port of a connection point where colored lines (ColoredLine) end.
    /// </summary>
    public sealed class ConnectionPoint : PortBase<ColoredLine>
    {
        /// <summary>
        /// The connection point whose template holds the port.
        /// </summary>
        public ColoredElement ParentDesignerItem
        {
            get { return FindAncestor<ColoredElement>(); }
        }
    }
}
