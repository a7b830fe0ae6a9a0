using System.Windows.Controls;

namespace App.Export
{
    public sealed partial class DiagramCanvas : Canvas
    {
        /// <summary>
        /// Holds a function group; fkk lets through only the symbols that start from it.
        /// </summary>
        private sealed class FunctionGroupClosure
        {
            public LabelElement fki;

            public bool fkk(ApparatusSymbol symbol)
            {
                return symbol.Source != null && symbol.Source.ParentFunkItem != null && symbol.Source.ParentFunkItem.ID == fki.ID;
            }
        }
    }
}
