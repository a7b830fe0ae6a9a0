// Stand-in for AvalonDock.Layout.Serialization.XmlLayoutSerializer: writes a manager's layout as
// XML and reads it back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace AvalonDock.Layout.Serialization
{
    /// <summary>
    /// Each layout element is written as an XML element named after its class. On reading, a
    /// content whose ContentId is in the current layout keeps that object and its element; the
    /// callback may set or change the element or drop the content, and a content left without an
    /// element is dropped.
    /// </summary>
    public class XmlLayoutSerializer
    {
        private static readonly GridLengthConverter gridLengthConverter = new GridLengthConverter();
        private readonly DockingManager manager;
        private Dictionary<string, LayoutContent> previousContents;

        public XmlLayoutSerializer(DockingManager manager)
        {
            this.manager = manager;
        }

        public event EventHandler<LayoutSerializationCallbackEventArgs> LayoutSerializationCallback;

        public void Serialize(TextWriter writer)
        {
            // Only the root panel and the hidden anchorables are written in this stub;
            // AvalonDock's LayoutRoot also has side panels and floating windows, which are neither
            // written nor read here.
            XElement root = new XElement("LayoutRoot");
            if (manager.Layout != null)
            {
                if (manager.Layout.RootPanel != null)
                {
                    root.Add(Write(manager.Layout.RootPanel));
                }
                root.Add(new XElement("Hidden", manager.Layout.Hidden.Select(Write)));
            }
            new XDocument(root).Save(writer);
        }

        public void Deserialize(TextReader reader)
        {
            XElement saved = XDocument.Load(reader).Root;
            previousContents = new Dictionary<string, LayoutContent>();
            if (manager.Layout != null)
            {
                foreach (LayoutContent content in manager.Layout.Descendents().OfType<LayoutContent>().Where(content => content.ContentId != null))
                {
                    previousContents[content.ContentId] = content;
                }
            }
            LayoutRoot layout = new LayoutRoot();
            LayoutPanel panel = saved.Elements("LayoutPanel").Select(Read).FirstOrDefault() as LayoutPanel;
            if (panel != null)
            {
                layout.RootPanel = panel;
            }
            XElement hidden = saved.Element("Hidden");
            if (hidden != null)
            {
                foreach (LayoutAnchorable anchorable in hidden.Elements().Select(Read).OfType<LayoutAnchorable>())
                {
                    layout.AddHidden(anchorable);
                }
            }
            manager.Layout = layout;
        }

        private static XElement Write(LayoutElement element)
        {
            XElement node = new XElement(element.GetType().Name);
            LayoutGroup group = element as LayoutGroup;
            if (group != null)
            {
                node.SetAttributeValue("DockWidth", gridLengthConverter.ConvertToInvariantString(group.DockWidth));
                node.SetAttributeValue("DockHeight", gridLengthConverter.ConvertToInvariantString(group.DockHeight));
                LayoutPanel panel = element as LayoutPanel;
                if (panel != null)
                {
                    node.SetAttributeValue("Orientation", panel.Orientation);
                }
                node.Add(group.Children.Select(Write));
            }
            LayoutContent content = element as LayoutContent;
            if (content != null)
            {
                node.SetAttributeValue("ContentId", content.ContentId);
                node.SetAttributeValue("Title", content.Title);
                node.SetAttributeValue("IsSelected", content.IsSelected);
            }
            return node;
        }

        /// <summary>Null for an element that is not read back (unknown, or a dropped content).</summary>
        private LayoutElement Read(XElement node)
        {
            switch (node.Name.LocalName)
            {
                case "LayoutPanel":
                    LayoutPanel panel = new LayoutPanel();
                    panel.Orientation = (Orientation) Enum.Parse(typeof(Orientation), (string) node.Attribute("Orientation") ?? "Horizontal");
                    return ReadGroup(node, panel);
                case "LayoutAnchorablePane":
                    return ReadGroup(node, new LayoutAnchorablePane());
                case "LayoutDocumentPane":
                    return ReadGroup(node, new LayoutDocumentPane());
                case "LayoutAnchorable":
                    return ReadContent(node, typeof(LayoutAnchorable));
                case "LayoutDocument":
                    return ReadContent(node, typeof(LayoutDocument));
                // Other AvalonDock layout classes, such as LayoutAnchorablePaneGroup and
                // LayoutDocumentPaneGroup, are not read in this stub, so such an element and
                // everything under it drop out of the layout.
                default:
                    return null;
            }
        }

        private LayoutGroup ReadGroup(XElement node, LayoutGroup group)
        {
            group.DockWidth = ReadGridLength(node, "DockWidth");
            group.DockHeight = ReadGridLength(node, "DockHeight");
            foreach (LayoutElement child in node.Elements().Select(Read).Where(child => child != null))
            {
                group.Children.Add(child);
            }
            return group;
        }

        private static GridLength ReadGridLength(XElement node, string name)
        {
            string text = (string) node.Attribute(name);
            return text == null ? new GridLength(1.0, GridUnitType.Star) : (GridLength) gridLengthConverter.ConvertFromInvariantString(text);
        }

        private LayoutContent ReadContent(XElement node, Type type)
        {
            string contentId = (string) node.Attribute("ContentId");
            LayoutContent content;
            if (contentId == null || !previousContents.TryGetValue(contentId, out content) || content.GetType() != type)
            {
                content = (LayoutContent) Activator.CreateInstance(type);
                content.ContentId = contentId;
            }
            previousContents.Remove(contentId ?? string.Empty);
            content.Title = (string) node.Attribute("Title") ?? content.Title;
            LayoutSerializationCallbackEventArgs args = new LayoutSerializationCallbackEventArgs(content, content.Content);
            if (LayoutSerializationCallback != null)
            {
                LayoutSerializationCallback(this, args);
            }
            if (args.Cancel || args.Content == null)
            {
                return null;
            }
            content.Content = args.Content;
            content.IsSelected = (bool?) node.Attribute("IsSelected") == true;
            return content;
        }
    }
}
