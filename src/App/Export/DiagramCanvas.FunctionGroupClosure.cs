using System.Windows.Controls;

namespace App.Export
{
    public sealed partial class DiagramCanvas : Canvas
    {
        /// <summary>
        /// Hält eine Funktionsgruppe; fkk lässt nur die Symbole durch, die von ihr ausgehen.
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
