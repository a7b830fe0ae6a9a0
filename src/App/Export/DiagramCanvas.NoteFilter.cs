using System;
using System.Windows.Controls;

namespace App.Export
{
    public sealed partial class DiagramCanvas : Canvas
    {
        /// <summary>
        /// Holds the ID of a function group; BelongsToGroup lets through only its entries.
        /// </summary>
        private sealed class NoteFilter
        {
            public Guid GroupId;

            public bool BelongsToGroup(CategoryRecord record)
            {
                return record.GetId() == GroupId.ToString();
            }
        }
    }
}
