using System;
using System.Windows.Controls;

namespace App.Export
{
    public sealed partial class DiagramCanvas : Canvas
    {
        /// <summary>
        /// Holds the ID of a function group; fju lets through only its entries.
        /// </summary>
        private sealed class NoteFilter
        {
            public Guid fjt;

            public bool fju(CategoryRecord record)
            {
                return record.GetId() == fjt.ToString();
            }
        }
    }
}
