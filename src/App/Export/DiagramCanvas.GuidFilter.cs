using System;
using System.Windows.Controls;

namespace App.Export
{
    public sealed partial class DiagramCanvas : Canvas
    {
        /// <summary>
        /// Holds the ID of a frame; the fka overloads let through only records that belong to
        /// this frame.
        /// </summary>
        private sealed class GuidFilter
        {
            public Guid FrameId;

            public bool fka(Cable record)
            {
                return record.GetId() == FrameId.ToString();
            }

            public bool fka(DataPoint record)
            {
                return record.GetId() == FrameId.ToString();
            }

            public bool fka(Article record)
            {
                return record.GetId() == FrameId.ToString();
            }

            public bool fka(AdditionalArticle record)
            {
                return record.GetId() == FrameId.ToString();
            }

            public bool fka(CounterRecord record)
            {
                return record.GetId() == FrameId.ToString();
            }

            public bool fka(DocumentItem record)
            {
                return record.GetId() == FrameId.ToString();
            }
        }
    }
}
