using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace App.Export
{
    /// <summary>
    /// Gemeinsame Basis aller Elemente auf der Zeichenfläche (Blöcke, Markierungen, Punkte,
    /// Funktionsgruppen, Gehäuse). Trägt ID, Gruppenzugehörigkeit, Auswahl und Position.
    /// </summary>
    public class DiagramElement : ContentControl, ICanvasItem, IHierarchyItem, INotifyPropertyChanged
    {
        private Guid id;

        private Guid parentID;

        private bool isGroup;

        private bool isSelected;

        private Point position;

        /// <summary>
        /// Vorlage, die ein Symbol (Inhalt) für seinen Anschlussrahmen mitbringt.
        /// </summary>
        public static readonly DependencyProperty ConnectorDecoratorTemplateProperty = DependencyProperty.RegisterAttached("ConnectorDecoratorTemplate", typeof(ControlTemplate), typeof(DiagramElement));

        /// <summary>
        /// Vorlage, die ein Symbol (Inhalt) für seinen Ziehgriff mitbringt.
        /// </summary>
        public static readonly DependencyProperty DragThumbTemplateProperty = DependencyProperty.RegisterAttached("DragThumbTemplate", typeof(ControlTemplate), typeof(DiagramElement));

        /// <summary>
        /// Grundvorlage aller Elemente: Ziehgriff (SnapThumb) unter dem Inhalt, darüber der
        /// Anschlussrahmen und die beiden Anschlussleisten. Die Teile tragen die Namen, unter
        /// denen DiagramCanvas sie sucht. Die Leisten sind hier leer; die Elemente bringen ihre
        /// Anschlüsse mit (WithContact, PortXaml). contentAttributes kommen an den Inhalt.
        /// </summary>
        private static readonly ControlTemplate DefaultTemplate = CreateTemplate(string.Empty, string.Empty, string.Empty);

        protected static ControlTemplate CreateTemplate(string leftPorts, string rightPorts, string contentAttributes)
        {
            return (ControlTemplate)XamlReader.Parse(
                "<ControlTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:s='clr-namespace:App.Export;assembly=App' TargetType='ContentControl'>" +
                "<Grid DataContext='{Binding RelativeSource={RelativeSource TemplatedParent}}'>" +
                "<s:SnapThumb x:Name='PART_DragThumb' Cursor='SizeAll'><s:SnapThumb.Template><ControlTemplate TargetType='s:SnapThumb'><Rectangle Fill='Transparent'/></ControlTemplate></s:SnapThumb.Template></s:SnapThumb>" +
                "<ContentPresenter Content='{TemplateBinding Content}' IsHitTestVisible='False'" + contentAttributes + "/>" +
                "<Control x:Name='PART_ConnectorDecorator'/>" +
                "<Control x:Name='PART_LeftConnectorsGrid'><Control.Template><ControlTemplate><Grid>" + leftPorts + "</Grid></ControlTemplate></Control.Template></Control>" +
                "<Control x:Name='PART_RightConnectorsGrid'><Control.Template><ControlTemplate><Grid>" + rightPorts + "</Grid></ControlTemplate></Control.Template></Control>" +
                "</Grid></ControlTemplate>");
        }

        /// <summary>
        /// Grundvorlage mit einem Leitungsanschluss (ContactRef) in der linken Leiste
        /// (FindPortControl, FindPortControlOnHousing).
        /// </summary>
        protected static ControlTemplate WithContact(int key)
        {
            return CreateTemplate(PortXaml("ContactRef", key, string.Empty), string.Empty, string.Empty);
        }

        /// <summary>
        /// Ein Anschluss vom Typ type (ContactRef, ConnectorPort, ConnectionPoint). Er heißt wie der
        /// Schlüssel, unter dem DiagramCanvas ihn sucht und speichert, und sitzt an der Seite, die
        /// die Ausrichtungskonverter diesem Namen geben.
        /// </summary>
        protected static string PortXaml(string type, int key, string attributes)
        {
            string name = StringTable.Get(key);
            object horizontal = new AlignmentConverter().Convert(name, typeof(HorizontalAlignment), null, CultureInfo.InvariantCulture);
            object vertical = new VerticalAlignmentConverter().Convert(name, typeof(VerticalAlignment), null, CultureInfo.InvariantCulture);
            return "<s:" + type + " x:Name='" + name + "' Width='8' Height='8' HorizontalAlignment='" + horizontal + "' VerticalAlignment='" + vertical + "'" + attributes + "/>";
        }

        public static ControlTemplate GetConnectorDecoratorTemplate(UIElement element)
        {
            return (ControlTemplate)element.GetValue(ConnectorDecoratorTemplateProperty);
        }

        public static ControlTemplate DragThumbTemplate(UIElement element)
        {
            return (ControlTemplate)element.GetValue(DragThumbTemplateProperty);
        }

        public DiagramElement(Guid id)
        {
            this.id = id;
            // Als lokaler Wert, damit die Vorlage vor dem Designstil für ContentControl gilt.
            Template = DefaultTemplate;
        }

        /// <summary>
        /// Ohne Angabe bekommt das Element eine neue ID.
        /// </summary>
        public DiagramElement()
            : this(Guid.NewGuid())
        {
        }

        public Guid ID
        {
            get { return id; }
        }

        public Guid GetId()
        {
            return id;
        }

        /// <summary>
        /// Guid.Empty heißt: das Element gehört zu keiner Gruppe.
        /// </summary>
        public Guid ParentID
        {
            get { return parentID; }
            set { parentID = value; }
        }

        public bool IsGroup
        {
            get { return isGroup; }
            set { isGroup = value; }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    OnPropertyChanged("IsSelected");
                    InvalidateVisual();
                }
            }
        }

        /// <summary>
        /// Position auf der Zeichenfläche; wird neben Canvas.Left/Top mitgeführt, damit
        /// Verbindungen (ConnectorPath) neu gezeichnet werden.
        /// </summary>
        public Point Position
        {
            get { return position; }
            set
            {
                position = value;
                OnPropertyChanged("Position");
            }
        }

        /// <summary>
        /// Rang für die Ebenenreihenfolge der Auswahl: der Z-Index des Elements.
        /// </summary>
        public int Order
        {
            get { return Panel.GetZIndex(this); }
        }

        public UIElement UIElement
        {
            get { return this; }
        }

        /// <summary>
        /// Auswahl per Klick: mit Strg oder Umschalt wird umgeschaltet, sonst nur dieses Element
        /// ausgewählt.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);
            SelectOnClick(this, this);
            e.Handled = false;
        }

        /// <summary>
        /// Klickauswahl für Elemente und Verbindungen: nur direkt auf der Zeichenfläche; Strg oder
        /// Umschalt schaltet item um, sonst wird nur item ausgewählt. Danach hat element den Fokus.
        /// </summary>
        internal static void SelectOnClick(UIElement element, ISelectable item)
        {
            DiagramCanvas canvas = VisualTreeHelper.GetParent(element) as DiagramCanvas;
            if (canvas != null)
            {
                if ((Keyboard.Modifiers & (ModifierKeys.Shift | ModifierKeys.Control)) != ModifierKeys.None)
                {
                    if (item.IsSelected)
                    {
                        canvas.GetModelManager().RemoveFromSelection(item);
                    }
                    else
                    {
                        canvas.GetModelManager().AddToSelection(item);
                    }
                }
                else if (!item.IsSelected)
                {
                    canvas.GetModelManager().SelectItem(item);
                }
                element.Focus();
            }
        }

        /// <summary>
        /// Ausgewählte Elemente bekommen einen gestrichelten Rahmen.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (isSelected)
            {
                Pen pen = new Pen(Brushes.DodgerBlue, 1.0);
                pen.DashStyle = DashStyles.Dash;
                drawingContext.DrawRectangle(null, pen, new Rect(-2, -2, ActualWidth + 4, ActualHeight + 4));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
