using System.Windows.Controls;

namespace App.Export
{
    public sealed partial class DiagramCanvas : Canvas
    {
        /// <summary>
        /// Holds a symbol; IsSinkBlock lets through only the block where the symbol ends.
        /// </summary>
        private sealed class EquipmentClosure
        {
            public ApparatusSymbol Symbol;

            public bool IsSinkBlock(BlockElement block)
            {
                return Symbol.Sink != null && Symbol.Sink.ParentDesignerItem != null && Symbol.Sink.ParentDesignerItem.ID == block.ID;
            }
        }
    }
}
