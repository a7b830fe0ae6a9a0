using System.Windows.Controls;

namespace App.Export
{
    public sealed partial class DiagramCanvas : Canvas
    {
        /// <summary>
        /// Holds a symbol; fkr lets through only the block where the symbol ends.
        /// </summary>
        private sealed class EquipmentClosure
        {
            public ApparatusSymbol fkp;

            public bool fkr(BlockElement block)
            {
                return fkp.Sink != null && fkp.Sink.ParentDesignerItem != null && fkp.Sink.ParentDesignerItem.ID == block.ID;
            }
        }
    }
}
