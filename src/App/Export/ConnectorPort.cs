namespace App.Export
{
    /// <summary>
    /// Anschluss einer Funktionsgruppe oder eines Blocks, an dem Symbolverbindungen (ApparatusSymbol) enden.
    /// </summary>
    public sealed class ConnectorPort : PortBase<ApparatusSymbol>
    {
        /// <summary>
        /// Der Block, in dessen Vorlage der Anschluss liegt.
        /// </summary>
        public BlockElement ParentDesignerItem
        {
            get { return FindAncestor<BlockElement>(); }
        }

        /// <summary>
        /// Die Funktionsgruppe, in deren Vorlage der Anschluss liegt.
        /// </summary>
        public LabelElement ParentFunkItem
        {
            get { return FindAncestor<LabelElement>(); }
        }
    }
}
