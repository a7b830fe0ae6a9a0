namespace App.Export
{
    /// <summary>
    /// Anschluss einer Funktionsgruppe oder eines Blocks, an dem Symbolverbindungen (ApparatusSymbol) enden.
    /// </summary>
    public sealed class ConnectorPort : PortBase<ApparatusSymbol>
    {
        /// <summary>
        /// Das Element (Block oder Funktionsgruppe), in dessen Vorlage der Anschluss liegt.
        /// </summary>
        public DiagramElement ParentDesignerItem
        {
            get { return FindAncestor<DiagramElement>(); }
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
