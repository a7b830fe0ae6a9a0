/*
 * Matches records of six types to one frame. Each BelongsToFrame overload returns true when the
 * record's GetId string equals FrameId's text, so FrameId must be set before any overload is
 * called.
 */
using System;
using System.Windows.Controls;

namespace App.Export
{
    public sealed partial class DiagramCanvas : Canvas
    {
        /// <summary>
        /// Holds the ID of a frame; the BelongsToFrame overloads let through only records that belong to
        /// this frame.
        /// </summary>
        private sealed class GuidFilter
        {
            /// <summary>
            /// Converted to text with ToString on every call rather than compared as a Guid.
            /// </summary>
            public Guid FrameId;

            public bool BelongsToFrame(Cable record)
            {
                // The string == operator is an exact, case-sensitive comparison, so it only
                // matches IDs in Guid.ToString()'s lowercase hyphenated form; an uppercase or
                // braced ID returns false.
                return record.GetId() == FrameId.ToString();
            }

            public bool BelongsToFrame(DataPoint record)
            {
                return record.GetId() == FrameId.ToString();
            }

            public bool BelongsToFrame(Article record)
            {
                return record.GetId() == FrameId.ToString();
            }

            public bool BelongsToFrame(AdditionalArticle record)
            {
                return record.GetId() == FrameId.ToString();
            }

            public bool BelongsToFrame(CounterRecord record)
            {
                return record.GetId() == FrameId.ToString();
            }

            public bool BelongsToFrame(DocumentItem record)
            {
                return record.GetId() == FrameId.ToString();
            }
        }
    }
}
