namespace App.Export
{
    /// <summary>
    /// Port of a function group or a block where symbol connections (ApparatusSymbol) end.
    /// </summary>
    public sealed class ConnectorPort : PortBase<ApparatusSymbol>
    {
        /// <summary>
        /// The element (block or function group) whose template holds the port.
        /// </summary>
        public DiagramElement ParentDesignerItem
        {
            get { return FindAncestor<DiagramElement>(); }
        }

        /// <summary>
        /// The function group whose template holds the port.
        /// </summary>
        public LabelElement ParentFunkItem
        {
            get { return FindAncestor<LabelElement>(); }
        }
    }
}
