using System.Linq;
using AvalonDock.Layout;
using AvalonDock.Layout.Serialization;

namespace App.Export
{
    /// <summary>
    /// Holds the contents of the live layout while a saved layout is read, and gives each read
    /// entry the content object that has its ContentId.
    /// </summary>
    public sealed class LayoutContentHolder
    {
        public LayoutContent[] Contents;

        public void OnLayoutSerializationCallback(object sender, LayoutSerializationCallbackEventArgs e)
        {
            if (Contents == null || e.Model == null)
                return;
            LayoutContent live = Contents.FirstOrDefault(content => content.ContentId == e.Model.ContentId);
            if (live != null)
                e.Content = live.Content;
        }
    }
}
