using System.Windows.Controls;

namespace App.Export
{
    public sealed partial class DiagramCanvas : Canvas
    {
        /// <summary>
        /// Hält ein Symbol; fkr lässt nur den Block durch, an dem das Symbol endet.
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
