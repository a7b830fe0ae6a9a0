using System;
using System.Windows.Controls;

namespace App.Export
{
    public sealed partial class DiagramCanvas : Canvas
    {
        /// <summary>
        /// Hält die ID einer Funktionsgruppe; fju lässt nur deren Einträge durch.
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
