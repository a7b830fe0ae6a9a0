using System.Windows.Controls;

namespace App.Export
{
    public sealed partial class DiagramCanvas : Canvas
    {
        /// <summary>
        /// Holds a function group; StartsAtGroup lets through only the symbols that start from it.
        /// </summary>
        private sealed class FunctionGroupClosure
        {
            public LabelElement Group;

            public bool StartsAtGroup(ApparatusSymbol symbol)
            {
                return symbol.Source != null && symbol.Source.ParentFunkItem != null && symbol.Source.ParentFunkItem.ID == Group.ID;
            }
        }
    }
}
