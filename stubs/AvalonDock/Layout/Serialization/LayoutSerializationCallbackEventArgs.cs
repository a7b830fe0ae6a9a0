// Stand-in for AvalonDock.Layout.Serialization.LayoutSerializationCallbackEventArgs: lets the
// caller give a read content its element, or drop it.
using System.ComponentModel;

namespace AvalonDock.Layout.Serialization
{
    public class LayoutSerializationCallbackEventArgs : CancelEventArgs
    {
        public LayoutSerializationCallbackEventArgs(LayoutContent model, object previousContent)
        {
            Model = model;
            Content = previousContent;
        }

        /// <summary>The content read from the file.</summary>
        public LayoutContent Model { get; private set; }

        /// <summary>The element it shows: the one it had before, if any; the handler may change it.</summary>
        public object Content { get; set; }
    }
}
